/*
 * User control for a date-time overlay, working through the OperationViewModel in its DataContext.
 * It copies the time picked in its date-time control into that view model. On preview, it shows
 * the current bitmap and that time in a modal preview window. Both handlers do nothing when the
 * DataContext is not an OperationViewModel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Soft.Utils;
using VideoEditCommon;

namespace QuabeFen.Views
{
    /// <summary>
    /// OperationControlApe.xaml 的交互逻辑
    /// </summary>
    public partial class OperationControlApe : System.Windows.Controls.UserControl
    {
        public OperationControlApe()
        {
            InitializeComponent();
            // Gives the control its own XAML name scope, so names inside it are resolved locally
            // rather than in the hosting window's scope.
            NameScope.SetNameScope(this, new NameScope());
        }
        /// <summary>
        /// 时间控件中，当点击"确定"时所触发的事件
        /// </summary>
        private void DateTimeEx1_OnGetControlValue(object sender, EventArgs e)
        {
            var vm = DataContext as OperationViewModel;
            if (vm == null)
                return;
            // The event passes the chosen DateTime itself as sender; any other sender type throws
            // InvalidCastException here.
            var dt = (DateTime)sender;
            vm.DateTimer = dt;
        }
        /// <summary>
        /// 当点击"预览"按钮所触发的事件
        /// </summary>
        private void dateTimeEx1_PreviewEventHandler(object sender, EventArgs e)
        {
            var vm = DataContext as OperationViewModel;
            if (vm == null)
                return;
            // Preview needs a playing file and then a bitmap from the view model. If either is
            // missing, a message is shown and preview stops; the WinForms box is used when
            // Common.UseId is 1 and the WPF box otherwise.
            if (!vm.IsPlaying())
            {
                if (Common.UseId == 1)
                {
                    MessageBoxEx.Show(Strings.SelectFile, Strings.Information, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else
                {
                    Soft.Controls.Wpf.CMessageBox.Show(Strings.SelectFile, Strings.Information,
                                                       Soft.Controls.Wpf.CMessageBoxButton.OK,
                                                       Soft.Controls.Wpf.CMessageBoxImage.Information);
                    return;
                }
            }
            var bmp = vm.GetCurrentBmp();
            if (bmp == null)
            {
                if (Common.UseId == 1)
                {
                    MessageBoxEx.Show(Strings.AddOsdFirst, Strings.Information, MessageBoxButtons.OK,
                                  MessageBoxIcon.Question);
                    return;
                }
                else
                {
                    Soft.Controls.Wpf.CMessageBox.Show(Strings.AddOsdFirst, Strings.Information,
                                                       Soft.Controls.Wpf.CMessageBoxButton.OK,
                                                       Soft.Controls.Wpf.CMessageBoxImage.Information);
                    return;
                }
            }
            // The time is formatted to seconds on a 24-hour clock; for example, fourteen minutes
            // past one in the afternoon appears as 13:14:00 after the date.
            var msg = vm.DateTimer.ToString("yyyy-MM-dd HH:mm:ss");
            var prev = new DateTimePreviewWindow();
            var vmPreview = new DateTimePreviewViewModel(prev, bmp, msg, prev.ImgPreview, prev.OsdImg);
            prev.DataContext = vmPreview;
            // ShowDialog blocks this handler until the preview window is closed.
            prev.ShowDialog();
        }
    }
}
