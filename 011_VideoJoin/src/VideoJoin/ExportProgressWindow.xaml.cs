/*
 * Shows export progress for a MainOperator and decides what closing the window means. MainOper
 * must be set before the window loads: the Loaded handler then binds it as DataContext and resets
 * Progress to 0 and IsComplete to false, so the view starts from an empty state. The close, cancel
 * and complete buttons all run one routine. Below 100 percent it asks the user and stops the
 * combine on Yes. At 100 percent it hands over to the wizard when one is active, and in every
 * other case it just closes.
 */
using System.Windows;
using System.Windows.Input;
using Soft.Controls.Wpf;

namespace VideoJoin
{
    /// <summary>
    /// ExportProgressWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ExportProgressWindow 
    {
        /// <summary>
        /// 绑定的视频拼接操作类
        /// </summary>
        private MainOperator _mainOper;
        public MainOperator MainOper
        {
            get { return _mainOper; }
            set { _mainOper = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ExportProgressWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗口装载完成事件
        /// </summary>
        /// <param name="sender">发生此事件的对象(常为指向该类的指针)</param>
        /// <param name="e">事件参数</param>
        private void ExportProgressWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            // If no operator was set beforehand, the window shows with no DataContext and nothing
            // is reset.
            if (_mainOper != null)
            {
                DataContext = _mainOper;
                _mainOper.Progress = 0;
                _mainOper.IsComplete = false;
            }
        }

        /// <summary>
        /// 窗口鼠标操作可以拖动窗口
        /// </summary>
        /// <param name="sender">发生此事件的对象(常为指向该类的指针)</param>
        /// <param name="e">事件参数</param>
        private void ExportProgressWindow_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is started only while the left button is held, so the whole window surface
            // acts as a drag handle.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        /// <summary>
        /// 单击了关闭按钮的事件
        /// </summary>
        /// <param name="sender">发生此事件的对象(常为指向该类的指针)</param>
        /// <param name="e">事件参数</param>
        private void BtnClose_OnClick_(object sender, RoutedEventArgs e)
        {
            if (_mainOper != null)
            {
                // An unfinished export needs confirmation; answering No returns before Close, so
                // both the window and the export stay.
                if (_mainOper.Progress < 100)
                {
                    if (CMessageBox.Show(NpLanguage.GetText("Exit?"), NpLanguage.GetText("Tips"),
                            CMessageBoxButton.YesNo, CMessageBoxImage.Warning) == CMessageBoxResult.Yes)
                    {
                        // On Yes the combine is stopped, then control falls through to Close
                        // below.
                        _mainOper.CloseVideoCombine();
                    }
                    else
                    {
                        return;
                    }
                }
                //拼接完，弹出此窗口并且有Wizard，弹出Wizard打开文件的窗口
                else if (Wizard.IsWizard)
                {
                    // Both wizard calls run only once Progress has reached 100.
                    Wizard.JoinClick_Completed();
                    Wizard.OpenFileClick();
                }
            }
            // Also reached when no operator is set, so the window can always be closed.
            Close();
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender">发生此事件的对象(常为指向该类的指针)</param>
        /// <param name="e">事件参数</param>
        private void btnCancel_OnClick(object sender, RoutedEventArgs e)
        {
            // Passes null arguments because the shared routine never reads sender or e.
            BtnClose_OnClick_(null, null);
        }

        /// <summary>
        /// 完成
        /// </summary>
        /// <param name="sender">发生此事件的对象(常为指向该类的指针)</param>
        /// <param name="e">事件参数</param>
        private void btnComplete_OnClick(object sender, RoutedEventArgs e)
        {
            BtnClose_OnClick_(null, null);
        }
    }
}
