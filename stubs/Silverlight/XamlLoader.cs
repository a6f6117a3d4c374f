// Stand-in for Silverlight 2's XAML parser behind Application.LoadComponent: applies a XAML file
// to the component, as DESIGN.md's "XAML loading" sets out.
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        internal static void Apply(object target, XElement element, object root)
        {
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != X + "Class"))
            {
                string[] name = attribute.Name.LocalName.Split('.');
                EventInfo e = target.GetType().GetEvent(name[0]);
                if (attribute.Name == X + "Name")
                {
                    ((FrameworkElement)target).Name = attribute.Value;
                    ((FrameworkElement)root).Names[attribute.Value] = target;
                }
                else if (name.Length == 2)
                {
                    DependencyProperty property = (DependencyProperty)TypeOf(element.GetDefaultNamespace() + name[0], root).GetField(name[1] + "Property").GetValue(null);
                    ((DependencyObject)target).SetValue(property, Convert(attribute.Value, property.DefaultValue.GetType()));
                }
                else if (e != null)
                {
                    e.AddEventHandler(target, Delegate.CreateDelegate(e.EventHandlerType, root, attribute.Value));
                }
                else
                {
                    PropertyInfo property = target.GetType().GetProperty(name[0]);
                    property.SetValue(target, Convert(attribute.Value, property.PropertyType));
                }
            }
            foreach (XElement child in element.Elements())
            {
                string[] name = child.Name.LocalName.Split('.');
                if (name.Length == 2)
                {
                    // Every property element is taken as a collection to add to. Silverlight also
                    // sets single-valued ones, such as a Border.Background given as a brush
                    // element.
                    foreach (XElement item in child.Elements())
                        ((IList)target.GetType().GetProperty(name[1]).GetValue(target)).Add(Create(item, root));
                }
                else if (target is Panel)
                {
                    ((Panel)target).Children.Add((UIElement)Create(child, root));
                }
                else
                {
                    ((UserControl)target).Content = (UIElement)Create(child, root);
                }
            }
        }

        static object Create(XElement element, object root)
        {
            object created = Activator.CreateInstance(TypeOf(element.Name, root));
            Apply(created, element, root);
            return created;
        }

        static Type TypeOf(XName name, object root)
        {
            if (name.NamespaceName.StartsWith("clr-namespace:"))
                return root.GetType().Assembly.GetType(name.NamespaceName.Substring(14) + "." + name.LocalName);
            Assembly runtime = typeof(UIElement).Assembly;
            return runtime.GetType("System.Windows.Controls." + name.LocalName) ?? runtime.GetType("System.Windows." + name.LocalName);
        }

        static object Convert(string text, Type type)
        {
            // A brush value must name a field of Colors, whereas Silverlight's parser also takes
            // #RRGGBB and #AARRGGBB hex colours.
            if (type == typeof(Brush))
                return new SolidColorBrush((Color)typeof(Colors).GetField(text).GetValue(null));
            if (type != typeof(Thickness))
                return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            double[] v = text.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return v.Length == 1 ? new Thickness(v[0], v[0], v[0], v[0]) : new Thickness(v[0], v[1], v[2], v[3]);
        }
    }
}
