/*
 * Sends clicks on the mark thumbnail list to the bound MarkListViewModel's SelectCmd. Clicks on
 * the control's grid return focus to the main window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VideoEditCommon;

namespace QuabeFen.Views
{
    /// <summary>
    /// MarkListControl.xaml 的交互逻辑
    /// </summary>
    public partial class MarkListControl : UserControl
    {

        public MarkListControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 单击标记缩略图列表中的标记图片时【对标记进行选中,然后跳转到指定位置】
        /// </summary>        
        private void UIElement_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            MarkListViewModel viewModel = this.DataContext as MarkListViewModel;
            if (viewModel == null)
            {
                return;
            }
            // Passes whatever listImage reports as selected at mouse-down, which may be null if
            // nothing is selected.
            viewModel.SelectCmd.Execute(listImage.SelectedItem);
        }

        /// <summary>
        /// 点击整个控件的区域,且鼠标弹起时,其焦点重新获得
        /// 主要用于ListBox滑动条左右滑动
        /// </summary>
        private void ControlGrid_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Focus goes to the main window rather than staying on the list.
            Application.Current.MainWindow.Focus();
        }    
    }
}
