// Stand-in for Silverlight 2's System.Windows (the runtime can't be had here): the members that
// DragableSilverlightApplication calls, and what the plug-in stand-in needs to lay the tree out.
using System.Collections.Generic;
using System.IO;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            using (Stream stream = component.GetType().Assembly.GetManifestResourceStream(path.Substring(path.IndexOf(";component/") + 11)))
            {
                XamlLoader.Apply(component, XElement.Load(stream), component);
            }
        }

        internal void RaiseStartup(IDictionary<string, string> initParams)
        {
            // These events are invoked with no null check, so an application with no Startup, Exit
            // or UnhandledException handler gets a NullReferenceException here. Silverlight simply
            // raises nothing.
            this.Startup(this, new StartupEventArgs { InitParams = initParams });
        }

        internal void RaiseExit()
        {
            this.Exit(this, EventArgs.Empty);
        }

        internal bool RaiseUnhandledException(Exception exception)
        {
            ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
            this.UnhandledException(this, e);
            return e.Handled;
        }
    }

    public class StartupEventArgs : EventArgs
    {
        public IDictionary<string, string> InitParams { get; internal set; }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }
        public bool Handled { get; set; }
    }

    public class Deployment
    {
        public static readonly Deployment Current = new Deployment();

        public Dispatcher Dispatcher = new Dispatcher();
    }

    public class DependencyObject
    {
        Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();

        public void SetValue(DependencyProperty property, object value)
        {
            this._values[property] = value;
        }

        public object GetValue(DependencyProperty property)
        {
            object value;
            return this._values.TryGetValue(property, out value) ? value : property.DefaultValue;
        }
    }

    public class DependencyProperty
    {
        internal readonly object DefaultValue;

        /// <summary>
        /// Made directly with a default value. Silverlight's DependencyProperty has no public
        /// constructor and is created through Register or RegisterAttached.
        /// </summary>
        internal DependencyProperty(object defaultValue)
        {
            this.DefaultValue = defaultValue;
        }
    }

    public class UIElement : DependencyObject
    {
        internal static UIElement Captured;

        public event MouseButtonEventHandler MouseLeftButtonDown;
        public event MouseButtonEventHandler MouseLeftButtonUp;
        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseEnter;
        public event MouseEventHandler MouseLeave;

        /// <summary>
        /// Returns nothing and always takes capture. Silverlight's CaptureMouse returns a bool and
        /// grants capture only while the left button is pressed.
        /// </summary>
        public void CaptureMouse()
        {
            Captured = this;
        }

        public void ReleaseMouseCapture()
        {
            Captured = null;
        }

        internal void RaiseMouse(string command, MouseButtonEventArgs e)
        {
            MouseButtonEventHandler button = command == "down" ? this.MouseLeftButtonDown : command == "up" ? this.MouseLeftButtonUp : null;
            MouseEventHandler handler = command == "move" ? this.MouseMove : command == "enter" ? this.MouseEnter : command == "leave" ? this.MouseLeave : null;
            if (button != null)
                button(this, e);
            if (handler != null)
                handler(this, e);
        }
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();
        internal double X, Y;

        public event RoutedEventHandler Loaded;

        public string Name { get; set; }
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public Thickness Margin { get; set; }
        public double ActualWidth { get; private set; }
        public double ActualHeight { get; private set; }
        public DependencyObject Parent { get; internal set; }
        public Cursor Cursor { get; set; }

        public object FindName(string name)
        {
            object element;
            this.Names.TryGetValue(name, out element);
            return element;
        }

        internal void RaiseLoaded()
        {
            if (this.Loaded != null)
                this.Loaded(this, new RoutedEventArgs());
        }

        internal virtual IList<UIElement> VisualChildren()
        {
            return new UIElement[0];
        }

        internal void Arrange(double x, double y, double width, double height)
        {
            width -= this.Margin.Left + this.Margin.Right;
            height -= this.Margin.Top + this.Margin.Bottom;
            this.ActualWidth = double.IsNaN(this.Width) ? width : this.Width;
            this.ActualHeight = double.IsNaN(this.Height) ? height : this.Height;
            this.X = x + this.Margin.Left + (width - this.ActualWidth) / 2;
            this.Y = y + this.Margin.Top + (height - this.ActualHeight) / 2;
            this.ArrangeChildren();
        }

        internal virtual void ArrangeChildren()
        {
            foreach (FrameworkElement child in this.VisualChildren())
                child.Arrange(this.X, this.Y, this.ActualWidth, this.ActualHeight);
        }

        internal double DesiredHeight()
        {
            return (double.IsNaN(this.Height) ? this.ContentHeight() : this.Height) + this.Margin.Top + this.Margin.Bottom;
        }

        internal virtual double ContentHeight()
        {
            double height = 0;
            foreach (FrameworkElement child in this.VisualChildren())
                height = Math.Max(height, child.DesiredHeight());
            return height;
        }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public record struct Point(double X, double Y);

    public record struct Thickness(double Left, double Top, double Right, double Bottom);
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        Queue<Action> _actions = new Queue<Action>();

        public void BeginInvoke(Action a)
        {
            this._actions.Enqueue(a);
        }

        internal void Run()
        {
            while (this._actions.Count > 0)
                this._actions.Dequeue()();
        }
    }
}
