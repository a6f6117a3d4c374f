// Stand-in for Silverlight 2's System.Windows.Controls: the members that DragableSilverlightApplication
// and its XAML use, each with the plain layout that DESIGN.md sets out for the plug-in stand-in.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class UIElementCollection : Collection<UIElement>
    {
        FrameworkElement _owner;

        internal UIElementCollection(FrameworkElement owner)
        {
            this._owner = owner;
        }

        protected override void InsertItem(int index, UIElement item)
        {
            base.InsertItem(index, item);
            ((FrameworkElement)item).Parent = this._owner;
        }

        protected override void RemoveItem(int index)
        {
            ((FrameworkElement)this[index]).Parent = null;
            base.RemoveItem(index);
        }
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            this.Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; private set; }
        public Brush Background { get; set; }

        internal override IList<UIElement> VisualChildren()
        {
            return this.Children;
        }
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty ColumnProperty = new DependencyProperty(0);
        public static readonly DependencyProperty ColumnSpanProperty = new DependencyProperty(1);

        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();

        internal override void ArrangeChildren()
        {
            // Columns all get an equal share and every child gets the full height. A real Grid
            // sizes each column from its ColumnDefinition Width and has rows.
            double width = this.ActualWidth / Math.Max(1, this.ColumnDefinitions.Count);
            foreach (FrameworkElement child in this.Children)
                child.Arrange(this.X + width * (int)child.GetValue(ColumnProperty), this.Y, width * (int)child.GetValue(ColumnSpanProperty), this.ActualHeight);
        }
    }

    public class ColumnDefinition
    {
    }

    /// <summary>
    /// Stacks vertically only. Silverlight's StackPanel also has an Orientation property for
    /// horizontal stacking.
    /// </summary>
    public class StackPanel : Panel
    {
        internal override void ArrangeChildren()
        {
            double top = this.Y;
            foreach (FrameworkElement child in this.Children)
            {
                double height = child.DesiredHeight();
                child.Arrange(this.X, top, this.ActualWidth, height);
                top += height;
            }
        }

        internal override double ContentHeight()
        {
            double height = 0;
            foreach (FrameworkElement child in this.Children)
                height += child.DesiredHeight();
            return height;
        }
    }

    public class Control : FrameworkElement
    {
        public Brush Background { get; set; }
    }

    public class UserControl : Control
    {
        UIElement _content;

        public UIElement Content
        {
            get { return this._content; }
            set
            {
                this._content = value;
                ((FrameworkElement)value).Parent = this;
            }
        }

        internal override IList<UIElement> VisualChildren()
        {
            return new UIElement[] { this.Content };
        }
    }

    public class Border : FrameworkElement
    {
        public Brush Background { get; set; }
        public Brush BorderBrush { get; set; }
        public Thickness BorderThickness { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }

        /// <summary>
        /// Every TextBlock measures 16 high whatever its text, whereas Silverlight measures the
        /// text and font.
        /// </summary>
        internal override double ContentHeight()
        {
            return 16;
        }
    }
}
