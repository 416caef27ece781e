using System.Windows;
using System.Windows.Controls;

namespace WPFCtl.Simple
{
    /// <summary>
    /// A grid splitter that can dock the panel in the grid column before it: IsDock collapses
    /// that column, and clearing it gives the column back its width.
    /// </summary>
    public class DockSplitter : GridSplitter
    {
        public static readonly DependencyProperty IsDockProperty = DependencyProperty.Register("IsDock",
            typeof(bool), typeof(DockSplitter), new PropertyMetadata(false, IsDockChanged));

        private GridLength _undockedWidth = GridLength.Auto;

        public DockSplitter()
        {
            Width = 6;
        }

        public bool IsDock
        {
            get { return (bool)GetValue(IsDockProperty); }
            set { SetValue(IsDockProperty, value); }
        }

        private static void IsDockChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DockSplitter splitter = (DockSplitter)d;
            Grid grid = splitter.Parent as Grid;
            int column = Grid.GetColumn(splitter) - 1;
            if (grid == null || column < 0 || column >= grid.ColumnDefinitions.Count)
                return;
            ColumnDefinition docked = grid.ColumnDefinitions[column];
            if ((bool)e.NewValue)
            {
                splitter._undockedWidth = docked.Width;
                docked.Width = new GridLength(0);
            }
            else
            {
                docked.Width = splitter._undockedWidth;
            }
        }
    }
}
