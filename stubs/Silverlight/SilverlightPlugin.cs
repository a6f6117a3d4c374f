// Stand-in for the Silverlight browser plug-in: it starts the application, lays the visual tree out,
// raises Loaded and shows the tree as text. It draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Silverlight
{
    public class SilverlightPlugin
    {
        Application _application;
        double _width, _height;
        FrameworkElement _root;
        HashSet<UIElement> _loaded = new HashSet<UIElement>();

        public SilverlightPlugin(Application application, IDictionary<string, string> initParams, double width, double height)
        {
            this._application = application;
            this._width = width;
            this._height = height;
            this.Update(delegate { application.RaiseStartup(initParams); });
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
            deliver();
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
    }
}
