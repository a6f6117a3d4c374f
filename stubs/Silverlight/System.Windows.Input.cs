// Stand-in for Silverlight 2's System.Windows.Input: the mouse events' arguments and the cursors
// that DragableSilverlightApplication uses. The plug-in stand-in raises the events.
namespace System.Windows.Input
{
    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class MouseEventArgs : RoutedEventArgs
    {
        Point _point;

        internal MouseEventArgs(Point point)
        {
            this._point = point;
        }

        /// <summary>
        /// Offsets only by the element's laid-out corner. Silverlight also applies any render
        /// transforms on the way.
        /// </summary>
        public Point GetPosition(UIElement relativeTo)
        {
            FrameworkElement element = relativeTo as FrameworkElement;
            return element == null ? this._point : new Point(this._point.X - element.X, this._point.Y - element.Y);
        }
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        internal MouseButtonEventArgs(Point point)
            : base(point)
        {
        }

        public bool Handled { get; set; }
    }

    public sealed class Cursor
    {
        internal string Name;

        public override string ToString()
        {
            return this.Name;
        }
    }

    public static class Cursors
    {
        public static readonly Cursor Arrow = new Cursor { Name = "Arrow" };
        public static readonly Cursor SizeWE = new Cursor { Name = "SizeWE" };
        public static readonly Cursor SizeNS = new Cursor { Name = "SizeNS" };
    }
}
