/*
 * Builds the drag demo. It registers three panels and the layout root with DragManager before any
 * tile exists, then fills each panel with three colored tiles.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace DragableSilverlightApplication
{
    public partial class Page : UserControl
    {
        public Page()
        {
            InitializeComponent();
            // List position is the horizontal index Drag steps through, so the order follows the
            // panels' left-to-right columns.
            DragManager.ContainerPanels = new List<Panel>() { LeftPanel, CenterPanel, RightPanel };
            DragManager.ContainerGrid = LayoutRoot;
            Thickness th = new Thickness(5, 5, 5, 5);
            for (int i = 0; i < 3; i++)
            {
                // In the custom format "L_0" the letter and underscore are literal and 0 is the
                // digit, so i from 0 to 2 gives L_0, L_1, L_2.
                LeftPanel.Children.Add(new DragableGrid() { Text = i.ToString("L_0"), Margin = th, Background = new SolidColorBrush(Colors.Red) });
                CenterPanel.Children.Add(new DragableGrid() { Text = i.ToString("C_0"), Margin = th, Background = new SolidColorBrush(Colors.Green) });
                RightPanel.Children.Add(new DragableGrid() { Text = i.ToString("R_0"), Margin = th, Background = new SolidColorBrush(Colors.Yellow) });
            }
        }
    }
}
