/*
 * Runs drag-and-drop of elements among a row of panels. Begin lifts the pressed element into the
 * container across all columns and leaves a gray placeholder in its slot. Drag moves the element
 * with the pointer and steps the placeholder one panel sideways or one slot up or down. End drops
 * the element where the placeholder is. State is static and shared, so ContainerGrid and
 * ContainerPanels must be set before Begin.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Collections.Generic;

namespace DragableSilverlightApplication
{
    /// <summary>
    /// 鼠标控制类
    /// </summary>
    public static class DragManager
    {
        /// <summary>
        /// 号码面板载体
        /// </summary>
        public static Panel ContainerGrid;
        /// <summary>
        /// 号码区集合
        /// </summary>
        public static List<Panel> ContainerPanels;
        /// <summary>
        /// 阴影区
        /// </summary>
        static Grid _shadowGrid = null;
        /// <summary>
        /// 起点
        /// </summary>
        static Point _beginPoint = new Point();
        /// <summary>
        /// 被拖动的控件
        /// </summary>
        static FrameworkElement _draggingGrid;
        /// <summary>
        /// 面板数量
        /// </summary>
        static int PanelCount { get { return ContainerPanels.Count; } }
        /// <summary>
        /// 面板宽度
        /// </summary>
        static double PanelWidth { get { return ContainerGrid.ActualWidth / PanelCount; } }
        /// <summary>
        /// 横向索引
        /// </summary>
        static int _hIndex = 0;
        /// <summary>
        /// 纵向索引
        /// </summary>
        static int _vIndex = 0;
        /// <summary> 
        /// 启用拖动功能
        /// </summary>
        public static void Begin(object sender, MouseButtonEventArgs e)
        {
            _isDragging = true;
            _draggingGrid = sender as FrameworkElement;
            _beginPoint = e.GetPosition(_draggingGrid);
            Point mousePoint = e.GetPosition(ContainerGrid);
            Panel panel = _draggingGrid.Parent as Panel;
            // The placeholder is made before the element is removed, because CreateShadow reads
            // the element's index in its panel and copies its size and margin.
            CreateShadow(panel);
            // Margins that keep the element where it is once it spans the container. Example:
            // container 600 wide, element 200 wide, pointer X 250, press offset 30 gives left 220
            // and right 600 - 200 - 250 + 30 = 180, so the width stays 200.
            Thickness t = new Thickness(mousePoint.X - _beginPoint.X, mousePoint.Y - _beginPoint.Y, ContainerGrid.ActualWidth - _draggingGrid.ActualWidth - mousePoint.X + _beginPoint.X, ContainerGrid.ActualHeight - _draggingGrid.ActualHeight - mousePoint.Y + _beginPoint.Y);
            panel.Children.Remove(_draggingGrid);
            if (_draggingGrid.Parent == null)
            {
                ContainerGrid.Children.Add(_draggingGrid);
            }
            // Spanning every panel column measures the margins from the container's left edge,
            // which the horizontal test in Drag relies on.
            _draggingGrid.SetValue(Grid.ColumnSpanProperty, PanelCount);
            _draggingGrid.Margin = t;
        }
        /// <summary>
        /// 创建阴影区
        /// </summary>
        static void CreateShadow(Panel parentPanel)
        {
            _shadowGrid = new Grid();
            _shadowGrid.Width = _draggingGrid.ActualWidth;
            _shadowGrid.Height = _draggingGrid.ActualHeight;
            _shadowGrid.Margin = _draggingGrid.Margin;
            _shadowGrid.Background = new SolidColorBrush(Colors.Gray);
            // The placeholder goes right after the element; when Begin then removes the element,
            // the placeholder slides back to index _vIndex.
            _vIndex = parentPanel.Children.IndexOf(_draggingGrid);
            _hIndex = ContainerPanels.IndexOf(parentPanel);
            parentPanel.Children.Insert(_vIndex + 1, _shadowGrid);
        }
        /// <summary>
        /// 拖动功能
        /// </summary>
        public static void Drag(MouseEventArgs e)
        {
            if (_isDragging)
            {
                Point mousePoint = e.GetPosition(ContainerGrid);
                _draggingGrid.Margin = new Thickness(mousePoint.X - _beginPoint.X, mousePoint.Y - _beginPoint.Y, ContainerGrid.ActualWidth - _draggingGrid.ActualWidth - mousePoint.X + _beginPoint.X, ContainerGrid.ActualHeight - _draggingGrid.ActualHeight - mousePoint.Y + _beginPoint.Y);
                Panel panel;
                // Panels are treated as equal columns. With a container 600 wide and three panels,
                // a drag from panel 1 moves left when the left margin drops below 100 and right
                // when it passes 300. Each mouse move makes at most one step.
                if (_draggingGrid.Margin.Left < PanelWidth * (_hIndex - 0.5))
                {
                    if (_hIndex > 0)
                    {
                        panel = ContainerPanels[_hIndex - 1];
                        MoveShadowTo(panel);
                    }
                }
                else if (_draggingGrid.Margin.Left > PanelWidth * (_hIndex + 0.5))
                {
                    if (_hIndex < PanelCount - 1)
                    {
                        panel = ContainerPanels[_hIndex + 1];
                        MoveShadowTo(panel);
                    }
                }
                bool IsMoveShadowTo = false;
                if (_vIndex > 0)
                {
                    panel = _shadowGrid.Parent as Panel;
                    // upControlP.Y - _beginPoint.Y is the dragged element's top measured from the
                    // top of the element above the placeholder; above that element's middle, the
                    // placeholder moves up.
                    Control upControl = panel.Children[_vIndex - 1] as Control;
                    Point upControlP = e.GetPosition(upControl);
                    if (upControlP.Y - _beginPoint.Y < upControl.ActualHeight / 2)
                    {
                        MoveShadowTo(_vIndex - 1);
                        IsMoveShadowTo = true;
                    }
                }
                // The flag allows only one vertical step per move, so the placeholder never moves
                // up and straight back down.
                if (!IsMoveShadowTo)
                {
                    panel = _shadowGrid.Parent as Panel;
                    if (_vIndex < panel.Children.Count - 1)
                    {
                        Control downControl = panel.Children[_vIndex + 1] as Control;
                        Point downControlP = e.GetPosition(downControl);
                        // _beginPoint.Y - downControlP.Y is the distance from the dragged
                        // element's top to the top of the element below; under half the dragged
                        // height, the placeholder swaps down.
                        if (_beginPoint.Y - downControlP.Y < _draggingGrid.ActualHeight / 2)
                        {
                            MoveShadowTo(_vIndex + 1);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 结束拖动
        /// </summary>
        public static void End()
        {
            if (_isDragging)
            {
                ContainerGrid.Children.Remove(_draggingGrid);
                if (_shadowGrid != null)
                {
                    // The placeholder holds the element's original margin from CreateShadow, which
                    // replaces the drag margins.
                    _draggingGrid.Margin = _shadowGrid.Margin;
                    Panel panel = _shadowGrid.Parent as Panel;
                    panel.Children.Remove(_shadowGrid);
                    panel.Children.Insert(_vIndex, _draggingGrid);
                }
                _draggingGrid = null;
                _shadowGrid = null;
                _isDragging = false;
            }
        }
        /// <summary>
        /// 移动阴影区到指定面板
        /// </summary>
        static void MoveShadowTo(Panel panel)
        {
            Panel nowPanel = _shadowGrid.Parent as Panel;
            nowPanel.Children.Remove(_shadowGrid);
            // The placeholder keeps its vertical index when the target panel has enough children.
            // Otherwise it is appended and _vIndex is clamped: with _vIndex 2 and one child, it
            // becomes 1.
            if (panel.Children.Count > _vIndex)
                panel.Children.Insert(_vIndex, _shadowGrid);
            else
            {
                _vIndex = panel.Children.Count;
                panel.Children.Add(_shadowGrid);
            }
            _hIndex = ContainerPanels.IndexOf(panel);
        }
        /// <summary>
        /// 移动阴影区到指定纵向索引
        /// </summary>
        public static void MoveShadowTo(int newVIndex)
        {
            Panel nowPanel = _shadowGrid.Parent as Panel;
            // Removing first shifts later children down, so inserting at _vIndex + 1 lands after
            // the former next element: [A, S, B] becomes [A, B, S].
            nowPanel.Children.Remove(_shadowGrid);
            _vIndex = newVIndex;
            nowPanel.Children.Insert(_vIndex, _shadowGrid);
        }
        /// <summary>
        /// 是否正在拖动
        /// </summary>
        static bool _isDragging;
    }
}
