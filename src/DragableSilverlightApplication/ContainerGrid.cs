using System.Windows.Controls;
using System.Windows.Input;

namespace DragableSilverlightApplication
{
    public class ContainerGrid : Grid
    {
        public ContainerGrid()
        {
            this.MouseLeftButtonUp += new MouseButtonEventHandler(DragableGrid_MouseLeftButtonUp);
            this.MouseMove += new MouseEventHandler(DragableGrid_MouseMove);
            this.MouseLeave += new MouseEventHandler(DragableGrid_MouseLeave);
        }

        void DragableGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DragManager.End();
        }

        void DragableGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            DragManager.End();
        }

        void DragableGrid_MouseMove(object sender, MouseEventArgs e)
        {
            DragManager.Drag(e);
        }
    }
}
