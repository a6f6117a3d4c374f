/*
 * A colored tile with a text label that starts a DragManager drag when the left button is pressed
 * on it. Text writes through to the label, and the control's Background is copied to its inner
 * layout root on load.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DragableSilverlightApplication
{
    public partial class DragableGrid : UserControl
    {

        private string _text;
        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                SignTextBlock.Text = _text;
            }
        }
        bool _isLoaded = false;
        public DragableGrid()
        {
            InitializeComponent();
            this.MouseLeftButtonDown += new MouseButtonEventHandler(DragableGrid_MouseLeftButtonDown);
            this.Loaded += new RoutedEventHandler(DragableGrid_Loaded);
        }

        void DragableGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // The flag limits the copy to the first Loaded, since a drag removes the control from
            // its panel and adds it back.
            if (!_isLoaded)
            {
                LayoutRoot.Background = this.Background;
                _isLoaded = true;
            }
        }

        void DragableGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragManager.Begin(sender, e);
        }
    }
}
