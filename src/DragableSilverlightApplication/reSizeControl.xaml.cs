/*
 * Lets the user resize a Border by dragging its edges. Pointer moves pick the edge under the
 * pointer and set a matching resize cursor. Pressing the left button captures the mouse, and while
 * captured each move changes the width or height by the pointer's movement since the previous
 * move. Releasing the button resets the state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace DragableSilverlightApplication
{
    public partial class reSizeControl : UserControl
    {
        public reSizeControl()
        {
            InitializeComponent();
        }
        private bool captured = false;
        /// <summary>
        /// -1 marks that no previous pointer position is stored yet.
        /// </summary>
        private double ox = -1;
        private double oy = -1;
        private State currentstate;
        enum State
        {
            None, Left,Buttom, Top, Right
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Border b = (Border )sender;
            b.CaptureMouse();
            captured = true;
        }

        private void Border_MouseMove(object sender, MouseEventArgs e)
        {
            // The edge is rechecked on every move, even while resizing, so the edge being resized
            // can change during a drag.
            CheckCursor(sender, e);
            if (captured)
            {
                Border b = (Border)sender;
                // The position is taken relative to the whole app, not the border, so the border's
                // own size changes do not skew the deltas.
                Point p = e.GetPosition(null);
                // The first move after a press only records the position. Later changes are
                // doubled: moving the right edge 5 px right adds 10 to Width, and moving the left
                // edge 5 px left does the same.
                if (ox != -1)
                {
                    switch (currentstate)
                    {
                        case State.Right:
                            b.Width += (p.X - ox) * 2;
                         break;
                        case State.Buttom:
                            b.Height += (p.Y - oy) * 2;
                            break;
                        case State.Top:
                            b.Height += (oy - p.Y) * 2;
                            break;
                        case State.Left:
                            b.Width += (ox - p.X) * 2;
                            break;
                    }
                }
                ox = p.X;
                oy = p.Y;
            }
        }

        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Cursor = Cursors.Arrow; 
            Border b = (Border)sender;
            b.ReleaseMouseCapture();
            captured = false;
            currentstate = State.None;
            ox = -1;
            oy = -1;
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            // While captured, the resize cursor stays when the pointer leaves the border.
            if(!captured)
            this.Cursor = Cursors.Arrow;
        }

        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            CheckCursor(sender, e);
        }

        private void CheckCursor(object sender, MouseEventArgs e)
        {
            Border b = (Border)sender;
            Point p = e.GetPosition(b);
            // A point is on an edge when it lies within that side's border thickness. Left and
            // right are tested first, so a corner counts as a horizontal resize.
            if (p.X >= (b.ActualWidth - b.BorderThickness.Right) || p.X <= b.BorderThickness.Left)
            {
                this.Cursor = Cursors.SizeWE;
                if (p.X >= (b.ActualWidth - b.BorderThickness.Right))
                {
                    currentstate = State.Right;
                }
                else
                {
                    currentstate = State.Left;
                }
            }
            else if (p.Y >= (b.ActualHeight - b.BorderThickness.Bottom) || p.Y <= b.BorderThickness.Top)
            {
                this.Cursor = Cursors.SizeNS;
                if (p.Y >= (b.ActualHeight - b.BorderThickness.Bottom))
                {
                    currentstate = State.Buttom;
                }
                else
                {
                    currentstate = State.Top;
                }
            }
            else if (!captured)
            {
                // Reached only without a capture; during a capture an interior point keeps the
                // previous state, so the resize goes on if the pointer slips inside.
                this.Cursor = Cursors.Arrow;
                currentstate = State.None;
            }
        }
    }
}
