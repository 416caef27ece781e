/*
 * Code-behind for the annotation toolbar; a right-click on its text item opens a font dialog and
 * passes the chosen font to the bound ShapeCommandViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TalvaFen
{
    /// <summary>
    /// UcShapeCommand.xaml 的交互逻辑
    /// </summary>
    public partial class UcShapeCommand : UserControl
    {
        public UcShapeCommand()
        {
            InitializeComponent();
        }

        private void Text_OnMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Does nothing unless the DataContext is a ShapeCommandViewModel.
            var vm = this.DataContext as ShapeCommandViewModel;
            if (vm != null)
            {
                var f = new System.Windows.Forms.FontDialog();
                if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    vm.SetFont(f.Font);
                    // SetFont copies only the name and size, so the font can be disposed once it
                    // returns.
                    f.Font.Dispose();
                }
            }
        }
    }
}
