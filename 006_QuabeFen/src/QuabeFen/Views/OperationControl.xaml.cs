/*
 * Provides the save and preview actions for the editing screen and exposes its guide images to
 * Wizard. The constructor gives the control its own name scope, registers eight named elements,
 * hands itself to Wizard.Container and syncs the checkbox with Local.IsShowAdjustTime. Saving asks
 * OperationViewModel for merge arguments, shows VideoMarkWindow modally, then sets
 * MainWindowViewModel.SaveVideoFlag from whether the target file exists. Preview requires a
 * playing video and a current frame before opening DateTimePreviewWindow with that frame and the
 * view model's time.
 */
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Soft.Controls.Wpf;
using Soft.Utils;
using VideoEditCommon;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using NameScope = System.Windows.NameScope;

namespace QuabeFen.Views
{
    /// <summary>
    /// OperationControl.xaml 的交互逻辑
    /// </summary>
    public partial class OperationControl : UserControl
    {
        public OperationControl()
        {
            InitializeComponent();

            // A fresh name scope lets the images below be found by name from this control,
            // for Wizard to look them up.
            NameScope.SetNameScope(this, new NameScope());
            this.RegisterName(saveOKImage.Name, saveOKImage);
            this.RegisterName(saveOkTest.Name, saveOkTest);
            this.RegisterName(SaveVideo.Name, SaveVideo);
            this.RegisterName(SaveText.Name, SaveText);
            this.RegisterName(completedYImage.Name, completedYImage);
            this.RegisterName(completedXImage.Name, completedXImage);
            this.RegisterName(saveVideoImage.Name, saveVideoImage);
            this.RegisterName(saveVideoTextImage.Name, saveVideoTextImage);
            // Done after all eight names are registered, so the container already holds them when
            // handed over.
            Wizard.Container = this;
            // The checkbox starts from the stored setting, and CheckBox_Click writes every change
            // back.
            chkSave.IsChecked = Local.IsShowAdjustTime;
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // A null (indeterminate) state is stored as false, the same as unchecked.
            Local.IsShowAdjustTime = chkSave.IsChecked.HasValue && chkSave.IsChecked.Value;
        }
          
        /// <summary>
        /// 嵌入标记，保存视频
        /// </summary>
        private void BtnSave_OnClick(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as OperationViewModel;
            if (viewModel == null)
            {
                return;
            }
            // A null result abandons the save without any message.
            VideoMarkMergerEventArgs mergerEventArgs = viewModel.GetVideoMarkMergerArgs();
            if (mergerEventArgs == null)
            {
                return;
            }
            VideoMarkWindow markWindow = new VideoMarkWindow(mergerEventArgs, viewModel.DateTimer);
            markWindow.ShowDialog();
            // The flag depends only on the file existing after the dialog closes. A cancelled save
            // therefore leaves it false, unless the target file was already there.
            MainWindowViewModel.SaveVideoFlag = File.Exists(viewModel.TargetUrl);
        }

        /// <summary>
        /// 点击预览按钮时
        /// </summary>
        private void BtnPre_OnClick(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as OperationViewModel;
            if (viewModel == null)
            {
                return;
            }
            // Both branches show the same text. Common.UseId == 1 selects the WinForms-style
            // MessageBoxEx, and any other value selects CMessageBox.
            if (!viewModel.IsPlaying())
            {
                if (Common.UseId == 1)
                {                
                    MessageBoxEx.Show(NpLanguage.GetText("您选择的不是视频文件！"), NpLanguage.GetText("提示"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }    
                CMessageBox.Show(NpLanguage.GetText("您选择的不是视频文件！"), NpLanguage.GetText("提示"), CMessageBoxButton.OK, CMessageBoxImage.Information);
                return;   
            }
            
            Bitmap bitmap = viewModel.GetCurrentBmp();
            // A null frame means nothing is available to preview yet, so the user is told to start
            // playback first.
            if (bitmap == null)
            {
                if (Common.UseId == 1)
                {
                    MessageBoxEx.Show(NpLanguage.GetText("请先按播放按钮播放视频"), NpLanguage.GetText("提示"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }        
                CMessageBox.Show(NpLanguage.GetText("请先按播放按钮播放视频"), NpLanguage.GetText("提示"), CMessageBoxButton.OK, CMessageBoxImage.Information);
                return;        
            }
            // Formatted with a 24-hour clock and seconds, and passed to the preview as text.
            string time = viewModel.DateTimer.ToString("yyyy-MM-dd HH:mm:ss");
            var preWindow = new DateTimePreviewWindow();
            // The preview view model receives the window and both of its image elements, so it can
            // draw the frame and the time overlay.
            var previewViewModel = new DateTimePreviewViewModel(preWindow, bitmap, time, preWindow.ImgPreview,preWindow.OsdImg);
            preWindow.DataContext = previewViewModel;
            preWindow.ShowDialog();
        }
    }
}
