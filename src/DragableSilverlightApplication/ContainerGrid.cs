/*
 * A Grid that forwards mouse events to the static DragManager. Each move updates an active drag,
 * and releasing the left button or leaving the grid ends it, so a drag also finishes when the
 * pointer exits the area.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace DragableSilverlightApplication
{
    public class ContainerGrid : Grid
    {
        public ContainerGrid()
        {
            this.MouseLeftButtonUp += new MouseButtonEventHandler(ContainerGrid_MouseLeftButtonUp);
            this.MouseMove += new MouseEventHandler(ContainerGrid_MouseMove);
            this.MouseLeave += new MouseEventHandler(ContainerGrid_MouseLeave);
        }

        void ContainerGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DragManager.End();
        }

        void ContainerGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            DragManager.End();
        }

        void ContainerGrid_MouseMove(object sender, MouseEventArgs e)
        {
            DragManager.Drag(e);
        }
    }
}
