/*
 * Code-behind for the editing window, which also serves as the view model's IWindow. The
 * constructor sets the static Common.UseId, merges the style dictionaries into application
 * resources and picks the marker colours for that id. After InitializeComponent it builds the view
 * model around the container's display control, adds the view model's hotkey bindings and hands it
 * callbacks. Through these the view model reads slider fragments, clears rectangles and resets
 * markers when a file opens. The constructor path is played on Loaded, and AcceptVideoMessage
 * plays a path passed in through a temp file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Shapes;
using VideoEditCommon;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace QuabeFen.Ape
{
    /// <summary>
    /// WindowApe.xaml 的交互逻辑
    /// </summary>
    public partial class WindowApe : Window, IWindow
    {
        private readonly MainWindowViewModel _mainViewModel;
        private readonly string _videoPath = string.Empty;
        public WindowApe(string videoPath)
        {
            // UseId has to be set before LoadDotColor, which switches on it. The styles are merged
            // before InitializeComponent so the XAML can resolve them.
            Common.UseId = 1;
            _videoPath = videoPath;
            LoadStyleResource();
            LoadDotColor();
            InitializeComponent();
            // Container exists only after InitializeComponent, so the view model cannot be created
            // earlier.
            _mainViewModel = new MainWindowViewModel(Container.VideoshowControl.DisplayControl, this, new Views.ConfigWindow());
            //加入了快捷键绑定
            CommandBindings.AddRange(_mainViewModel.VideoControl.HotKeyCtrl.Bindings);
            DataContext = _mainViewModel;
            // The view model pulls slider fragments through this delegate instead of holding the
            // slider itself.
            _mainViewModel.VideoControlModel.FragmentsCallbackEvent = FragmentCallBack;
            // The slider binds to VideoControlModel directly, not to the whole MainWindowViewModel
            // set as the window's DataContext.
            Container.markerSlider1.DataContext = _mainViewModel.VideoControlModel;            
            _mainViewModel.VideControlModel.OpenFileEvent = OpenFileCallBack;
            _mainViewModel.VideControlModel.ClearSelectedRectangle = ClearSelectedRectangle;
        }

        private void ClearSelectedRectangle(Rectangle rec)
        {
            Container.markerSlider1.Clear(rec);
        }

        /// <summary>
        /// When the caller is off the UI thread, Dispatcher.Invoke runs the read synchronously, so
        /// fs is assigned before it is returned.
        /// </summary>
        private List<Fragment> FragmentCallBack()
        {
            List<Fragment> fs = null;
            if (this.CheckAccess())
            {
                fs = Container.markerSlider1.Fragments;
            }
            else
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    fs = Container.markerSlider1.Fragments;
                }));
            }

            return fs;
        }

        public void AcceptVideoMessage()
        {
            // The temp-folder text file holds a single path. Deleting it right after reading means
            // each message is consumed once.
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), BaseUtil.VideoEditTxt);
            if (File.Exists(path))
            {
                var filepath = File.ReadAllText(path);
                File.Delete(path);
                // An empty path, or one naming a file that does not exist, is dropped after the
                // message file is already deleted.
                if (!string.IsNullOrEmpty(filepath) && File.Exists(filepath))
                {
                    // Invoke moves OpenPlay onto the UI thread, since this method may run
                    // elsewhere.
                    Dispatcher.Invoke(new Action(() =>
                    {
                        _mainViewModel.OperationModel.OpenPlay(filepath);
                    }));
                }
            }
        }

        private void OpenFileCallBack(string url)
        {
            // The url is not used; opening any file just clears every marker from the slider.
            Container.markerSlider1.Clear();
        }

        private void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Only the exact empty string skips playback; any other value, null included, goes to
            // OpenPlay.
            if (_videoPath != string.Empty)
            {
                _mainViewModel.OperationModel.OpenPlay(_videoPath);
            }
        }

        private void LoadStyleResource()
        {
            var dicList = new List<string>
            {
                "Resource/ControlStyle.xaml",//要放在前面
                "Resource/Scrollbar.xaml",
                "Resource/ButtonStyle.xaml",
                "Resource/ChoiceButtonStyle.xaml",
                "Resource/ZoomBarStyle.xaml",
                "Resource/TabItemStyle.xaml",
                "Resource/RectangleLine.xaml",
                "Resource/BulkTagOperationStyle.xaml",
                "Resource/FrameReviewApeStyle.xaml",
                "Resource/ConfigWindowStyle.xaml",
                "Resource/AppDialogStyle.xaml",
                "Resource/AppMessageBoxStyle.xaml",
                "Resource/XWindow.xaml",
                "Resource/SwitchStyle.xaml",
                "Resource/ScrollBarStyle.xaml"
            };
            // Dictionaries are merged in list order, and a later one overrides an earlier one on
            // duplicate keys. Each new window adds them again to the application-wide collection.
            foreach (
                var dic in
                    dicList.Select(
                        dic => Application.LoadComponent(new System.Uri(dic, System.UriKind.Relative)) as ResourceDictionary))
            {
                Application.Current.Resources.MergedDictionaries.Add(dic);
            }
            dicList.Clear();
        }

        private void LoadDotColor()
        {
            // An id matching no case leaves the BaseUtil colours at their current values. The last
            // two cases set identical colours.
            switch (Common.UseId)
            {
                case (int)UserId.配置0:
                    BaseUtil.ThumbColor = System.Windows.Media.Color.FromArgb(255, 30, 33, 45);
                    BaseUtil.ThumbDownColor = System.Windows.Media.Color.FromArgb(255, 251, 41, 92);
                    BaseUtil.ConcernColor = System.Windows.Media.Color.FromArgb(255, 53, 129, 189);
                    break;
                case (int)UserId.Id延光:
                    BaseUtil.ThumbColor = System.Windows.Media.Color.FromArgb(255, 250, 161, 45);
                    BaseUtil.ThumbDownColor = System.Windows.Media.Color.FromArgb(225, 250, 161, 45);
                    BaseUtil.ConcernColor = System.Windows.Media.Color.FromArgb(255, 250, 161, 45);
                    break;
                case (int)UserId.Idtorvevan:
                    BaseUtil.ThumbColor = System.Windows.Media.Color.FromArgb(255, 250, 161, 45);
                    BaseUtil.ThumbDownColor = System.Windows.Media.Color.FromArgb(225, 250, 161, 45);
                    BaseUtil.ConcernColor = System.Windows.Media.Color.FromArgb(255, 250, 161, 45);
                    break;
                default:
                    break;
            }
        }

        #region IWindow Member

        /// <summary>
        /// These explicit members forward to the Window's own, so the view model can drive the
        /// window only through IWindow.
        /// </summary>
        System.Windows.Threading.Dispatcher IWindow.Dispatcher
        {
            get
            {
                return Dispatcher;
            }
        }

        void IWindow.Close()
        {
            Close();
        }

        void IWindow.Hide()
        {
            Hide();
        }

        WindowState IWindow.WindowState
        {
            get
            {
                return WindowState;
            }
            set
            {
                WindowState = value;
            }
        }

        bool? IWindow.ShowDialog()
        {
            // Blocks until the window closes and returns its DialogResult.
            return ShowDialog();
        }

        #endregion
    }
}
