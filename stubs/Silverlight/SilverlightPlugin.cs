// Stand-in for the Silverlight browser plug-in: it starts the application, lays the visual tree out,
// raises Loaded, delivers the mouse typed as commands and shows the tree as text. It draws nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Silverlight
{
    public class SilverlightPlugin
    {
        Application _application;
        double _width, _height;
        FrameworkElement _root;
        Point? _mouse;
        HashSet<UIElement> _loaded = new HashSet<UIElement>();

        public SilverlightPlugin(Application application, IDictionary<string, string> initParams, double width, double height)
        {
            this._application = application;
            this._width = width;
            this._height = height;
            this.Update(delegate { application.RaiseStartup(initParams); });
        }

        /// <summary>down X Y, move X Y, up X Y (the left button) or leave.</summary>
        public void Send(string command)
        {
            string[] words = command.Split(' ');
            Point? point = null;
            if (words.Length == 3)
                point = new Point(double.Parse(words[1], CultureInfo.InvariantCulture), double.Parse(words[2], CultureInfo.InvariantCulture));
            this.Update(delegate
            {
                List<FrameworkElement> before = this.Route(this._mouse), after = this.Route(point);
                MouseButtonEventArgs e = new MouseButtonEventArgs(point ?? this._mouse ?? new Point());
                foreach (FrameworkElement element in before.Except(after))
                    element.RaiseMouse("leave", e);
                foreach (FrameworkElement element in after.Except(before))
                    element.RaiseMouse("enter", e);
                this._mouse = point;
                foreach (FrameworkElement element in after.TakeWhile(_ => !e.Handled))
                    element.RaiseMouse(words[0], e);
            });
        }

        public void Exit()
        {
            this._application.RaiseExit();
        }

        public string Tree()
        {
            return Print(this._root, "");
        }

        static string Print(FrameworkElement element, string indent)
        {
            string line = indent + element.GetType().Name + " " + element.Name + " at " + element.X + "," + element.Y + " size " + element.ActualWidth + "x" + element.ActualHeight;
            foreach (string name in new[] { "Background", "Text", "Cursor" })
                line += element.GetType().GetProperty(name)?.GetValue(element) is object value ? " " + name + "=" + value : "";
            return line + "\n" + string.Concat(element.VisualChildren().Select(child => Print((FrameworkElement)child, indent + "  ")));
        }

        void Update(Action deliver)
        {
            try
            {
                deliver();
            }
            catch (Exception exception)
            {
                if (!this._application.RaiseUnhandledException(exception))
                    throw;
            }
            Deployment.Current.Dispatcher.Run();
            this._root = (FrameworkElement)this._application.RootVisual;
            this._root.Arrange(0, 0, this._width, this._height);
            this.RaiseLoaded(this._root);
        }

        void RaiseLoaded(FrameworkElement element)
        {
            if (this._loaded.Add(element))
                element.RaiseLoaded();
            foreach (FrameworkElement child in element.VisualChildren())
                this.RaiseLoaded(child);
        }

        List<FrameworkElement> Route(Point? point)
        {
            List<FrameworkElement> route = new List<FrameworkElement>();
            for (FrameworkElement element = point == null ? null : (FrameworkElement)UIElement.Captured ?? Hit(this._root, point.Value); element != null; element = element.Parent as FrameworkElement)
                route.Add(element);
            return route;
        }

        /// <summary>
        /// Any element whose box holds the point is hit, even with no background. In Silverlight a
        /// panel or border with a null Background is not hit-testable in its empty area.
        /// </summary>
        static FrameworkElement Hit(FrameworkElement element, Point point)
        {
            foreach (FrameworkElement child in element.VisualChildren().Reverse())
            {
                FrameworkElement hit = Hit(child, point);
                if (hit != null)
                    return hit;
            }
            bool holds = point.X >= element.X && point.X < element.X + element.ActualWidth && point.Y >= element.Y && point.Y < element.Y + element.ActualHeight;
            return holds ? element : null;
        }
    }
}
