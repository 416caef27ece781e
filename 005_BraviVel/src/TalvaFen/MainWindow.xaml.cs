/*
 * Hosts the main window: it builds a view model over the mark image controls, shows a configured
 * logo, and adapts the layout to the current language. When App.ProgramStarted is signaled, a
 * thread-pool callback reads a file path from marks.txt in the temp folder, passes an existing
 * file to the view model on the UI thread, and brings the window to the front. DelegateCommand
 * turns delegates into an ICommand, and VideoAddedEventArgs carries a sequence of media paths.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using BraviVel.Model.Common;
using BraviVel.Model.Data;
using Soft.Controls.Wpf;
using Application = System.Windows.Application;
using UserControl = System.Windows.Controls.UserControl;
using Window = System.Windows.Window;

namespace TalvaFen
{
    public partial class MainWindow : IWindowBase, IControlBase
    {
        private MainWindowViewModel _mainWindowModel;
        /// <summary>
        /// Applied to the view model only in the Loaded handler, not in the constructor.
        /// </summary>
        private readonly bool _isMax;
        private bool _isZh;
        #region override

        public MainWindow():this(false)
        {

        }

        public MainWindow(bool max)
        {
            _isMax = max;
            _isZh = false;
            InitializeComponent();
            // The view model receives this window plus the image and list controls, and is also
            // the data context of the list.
            _mainWindowModel = new MainWindowViewModel(this, picImageMark, markImageList) {UcMarkType = ucMarkType};
            DataContext = _mainWindowModel;
            markImageList.DataContext = _mainWindowModel;
            // bool.Parse throws if the stored text is not a boolean string.
            if (bool.Parse(CustomConfig.CustomModle["CanChangeLogo", bool.FalseString, false]))
            {
                string path = Gl.LogoLocation;
                Imagelogo.Source = ImageCom.BitmapToBitmapSource(path);
            }
            // A timeout of -1 waits forever, and executeOnlyOnce false keeps the registration, so
            // the callback runs on a pool thread every time the handle is signaled.
            ThreadPool.RegisterWaitForSingleObject(App.ProgramStarted, OnProgramStarted, null, -1, false);
            Loaded += MainWindow_Loaded;
            StructuredDataLib.NpLanguage.GetInstance().LanguageChanged += MainWindow_LanguageChanged;
            // Applies the current language at once, since the event only reports later changes.
            LanguageChanged();
        }

        private void MainWindow_LanguageChanged(object sender, EventArgs e)
        {
            LanguageChanged();
        }

        private void LanguageChanged()
        {
            _isZh = StructuredDataLib.NpLanguage.IsLanguageZh;
            // For a non-Chinese language the mark type panel is hidden and the splitter docked.
            if (!_isZh)
            {
                ucMarkType.Visibility = Visibility.Hidden;
                dockSpliter.IsDock = true;
            }
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The splitter is hidden only if the language at load time is not Chinese.
            if (!_isZh)
                dockSpliter.Visibility = Visibility.Hidden;
            this.SetWindowNoCoverToolbar();
            _mainWindowModel.IsMaxState = _isMax;
        }

        /// <summary>
        ///     双击最大最小化
        /// </summary>
        private void TitleGrid_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A ClickCount of 2 marks a double click; flipping the toggle is the whole response.
            if (e.ClickCount == 2)
            {
                btnWindowState.IsChecked = !btnWindowState.IsChecked;
            }
        }

        #endregion

        #region 更改Marker图片路径

        private void OnProgramStarted(object state, bool timeout)
        {
            AcceptImageMessage();
        }

        /// <summary>
        /// 接收更改图片路径的请求
        /// </summary>
        public void AcceptImageMessage()
        {
            // The request file is deleted right after reading, so one request is handled once.
            var path = Path.Combine(Path.GetTempPath(), "marks.txt");
            if (File.Exists(path))
            {
                var filepath = File.ReadAllText(path);
                File.Delete(path);
                if (!string.IsNullOrEmpty(filepath))
                {
                    if (File.Exists(filepath))
                    {
                        var temp = new[] {filepath};
                        // Invoke blocks the pool thread until the view model has added the file on
                        // the UI thread.
                        Dispatcher.Invoke(new Action(() => _mainWindowModel.AddFiles(temp, filepath)), new object[]{});
                    }
                }
            }
            // Runs even when no request file exists, so every signal restores and activates the
            // window.
            Dispatcher.Invoke(new Action(NormalWinState), new object[] { });
        }

        private void NormalWinState()
        {
            if (Visibility == Visibility.Hidden)
                Visibility = Visibility.Visible;
            // Queued with BeginInvoke, so leaving the minimized state happens after the current
            // dispatcher work.
            Dispatcher.BeginInvoke(new Action((() =>
            {
                if (WindowState == WindowState.Minimized)
                {
                    WindowState = WindowState.Normal;
                }
            })));
            // Covers Collapsed, which the Hidden check above does not.
            if (Visibility != Visibility.Visible)
            {
                Visibility = Visibility.Visible;
                Show();
            }
            Activate();
        }

        #endregion

        #region 实现MainWindowModel

        /// <summary>
        /// These explicit members forward to the window so the view model can drive it through
        /// IWindowBase and IControlBase.
        /// </summary>
        WindowState IWindowBase.WindowState
        {
            get { return WindowState; }
            set { WindowState = (value); }
        }

        Dispatcher IWindowBase.Dispatcher
        {
            get { return Dispatcher; }
        }

        void IControlBase.Close()
        {
            Close();
        }

        #endregion
    }

    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public DelegateCommand(Action<Object> execute) : this(execute, null)
        {
        }

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null) throw new ArgumentNullException("execute is null");
            _execute = execute;
            _canExecute = canExecute;
        }

        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // A null predicate means the command can always run.
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // WPF raises RequerySuggested on its own, so callers never raise this event by hand.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }

    /// <summary>
    /// 添加视频事件的消息
    /// </summary>
    public class VideoAddedEventArgs : EventArgs
    {
        private readonly System.Collections.Generic.IEnumerable<string> _videoList;

        public System.Collections.Generic.IEnumerable<string> VideoList
        {
            get { return _videoList; }
        }

        /// <summary>
        /// 实例化 VideoAddedEventArgs.
        /// </summary>
        /// <param name="mediaUrls">mediaUrls.</param>
        public VideoAddedEventArgs(System.Collections.Generic.IEnumerable<string> mediaUrls)
        {
            // The sequence is kept as passed, without a null check.
            _videoList = mediaUrls;
        }
    }
}
