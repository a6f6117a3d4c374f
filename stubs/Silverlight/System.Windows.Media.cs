// Stand-in for Silverlight 2's System.Windows.Media: the brushes and colours that
// DragableSilverlightApplication and its XAML name. Nothing is drawn; the plug-in stand-in prints the colour's name.
using System.Linq;

namespace System.Windows.Media
{
    public class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            this.Color = color;
        }

        public Color Color { get; set; }

        public override string ToString()
        {
            return this.Color.ToString();
        }
    }

    public record struct Color(byte A, byte R, byte G, byte B)
    {
        public override string ToString()
        {
            Color color = this;
            // Gives the name of the matching Colors field, where Silverlight gives #AARRGGBB; a
            // colour with no field throws.
            return typeof(Colors).GetFields().First(f => color.Equals(f.GetValue(null))).Name;
        }
    }

    public static class Colors
    {
        public static readonly Color Black = new Color(255, 0, 0, 0);
        public static readonly Color Gray = new Color(255, 128, 128, 128);
        public static readonly Color Green = new Color(255, 0, 128, 0);
        public static readonly Color Red = new Color(255, 255, 0, 0);
        public static readonly Color White = new Color(255, 255, 255, 255);
        public static readonly Color Yellow = new Color(255, 255, 255, 0);
    }
}

namespace System.Windows.Media.Animation
{
    // The project's files name this namespace and use nothing in it.
    internal static class NamespaceMarker
    {
    }
}

namespace System.Windows.Documents
{
    // The project's files name this namespace and use nothing in it.
    internal static class NamespaceMarker
    {
    }
}
