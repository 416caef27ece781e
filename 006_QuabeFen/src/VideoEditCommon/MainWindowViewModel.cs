/*
 * Creates the editor's sub-view-models and connects them around one display control. The figure,
 * video, filter, mark-list and operation models all receive that same control. The video model and
 * the filter model are linked to each other after both exist. The minimize, exit and settings
 * commands are set up here. Exit runs Close, which stops playback, clears the marks, removes
 * temporary folders, then either ends the process or closes the window, depending on Common.UseId.
 * Window state and dispatcher are forwarded to the wrapped window, and ShowDialog/Hide go to the
 * optional config window, so this class can stand in as an IWindow.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Soft.Language.Controls;
using System.Diagnostics;
using Soft.Drawings;
using Soft.Utils;

namespace VideoEditCommon
{
    public class MainWindowViewModel : ViewModelBase, IWindow
    {
        public static string SaveVideoName = string.Empty;

        public static bool SaveVideoFlag = false;

        #region 成员变量

        /// <summary>
        /// 视频控制
        /// </summary>
        private VideoControlViewModel _videoControlModel;
        /// <summary>
        /// 标记列表
        /// </summary>
        private readonly MarkListViewModel _markListViewModel;
        /// <summary>
        /// 形状绘画
        /// </summary>
        private FigureShapeViewModel _figureShapeViewModel;
        /// <summary>
        /// 滤镜
        /// </summary>
        private FrameFilterViewModel _frameFilterViewModel;
        /// <summary>
        /// 操作控制
        /// </summary>
        private readonly OperationViewModel _operationViewModel;
        /// <summary>
        /// 界面控制
        /// </summary>
        private readonly IWindow _windowControl;
        /// <summary>
        /// 显示界面控制
        /// </summary>
        private readonly IDisplayControl _displayControl;
        /// <summary>
        /// 配置窗体
        /// </summary>
        private IWindow _configWnd;
        #endregion

        #region 属性变量

        /// <summary>
        /// The same video model instance is also exposed as VideoControlModel and VideControlModel,
        /// so all three return one object.
        /// </summary>
        public IVideoControl VideoControl
        {
            get { return _videoControlModel; }
        }

        /// <summary>
        /// 视频控制
        /// </summary>
        public VideoControlViewModel VideoControlModel
        {
            get { return _videoControlModel; }
        }

        /// <summary>
        /// 形状操作界面
        /// </summary>
        private IFigureControl FigureControl
        {
            get { return _figureShapeViewModel; }
        }
       
        /// <summary>
        /// 滤镜操作界面
        /// </summary>
        private IFrameFilter FrameFilterControl
        {
            get { return _frameFilterViewModel; }
        }

        /// <summary>
        /// 操作控制界面
        /// </summary>
        public OperationViewModel OperationViewControl
        {
            get { return _operationViewModel; }
        }

        /// <summary>
        /// 标记部分可视化界面
        /// </summary>
        public IMarkView MarkViewControl
        {
            get { return _markListViewModel; }
        }

        /// <summary>
        /// 窗体控制
        /// </summary>
        public IWindow WindowControl
        {
            get { return _windowControl; }
        }

        /// <summary>
        /// 显示界面控制
        /// </summary>
        public IDisplayControl DisplayControl
        {
            get { return _displayControl; }
        }
        #endregion

        #region 构造函数

        /// <summary>
        /// The display control is checked before anything is built; no sub-model is created when it
        /// is null.
        /// </summary>
        public MainWindowViewModel(IDisplayControl control,IWindow windowControl,IWindow configWnd)
        {
            if (control == null)
                throw new NullReferenceException(DictionaryHelper.Translate("打开失败，初始化显示控制失败"));
            this._configWnd = configWnd;
            _displayControl = control;
            _figureShapeViewModel = new FigureShapeViewModel(control);
            // The video model is given this instance, so it reaches the window through the IWindow
            // members below.
            _videoControlModel = new VideoControlViewModel(this, control);
            _frameFilterViewModel = new FrameFilterViewModel(_videoControlModel, control);
            // The filter model needs the video model to exist first, so the back link from the
            // video model to the filter model can only be set afterwards.
            _videoControlModel.FrameFilterModel = _frameFilterViewModel;
            _markListViewModel = new MarkListViewModel(control, _videoControlModel);
            // The operation model shares the same video, figure and mark-list instances held here,
            // so changes made through either side are seen by both.
            _operationViewModel = new OperationViewModel(windowControl, control, _videoControlModel, _figureShapeViewModel, _markListViewModel);
            if (windowControl == null)
                throw new NullReferenceException(DictionaryHelper.Translate("打开失败，获取操作窗体失败！"));
            this._windowControl = windowControl;

            // Commands are created last; until this runs, MinCmd, ExitCmd and SettingCmd return
            // null.
            InitCommand();
        }

        #endregion

        #region 内部函数

        private void InitCommand()
        {
            _minCmd = new DelegateCommand(MinCommand);
            _exitCmd = new DelegateCommand(ExitCommand);
            _settingCmd = new DelegateCommand(SettingCommand);
        }

        #endregion

        #region 属性
        public VideoControlViewModel VideControlModel
        {
            get { return _videoControlModel; }
        }

        public FigureShapeViewModel FigureShapeModel
        {
            get { return _figureShapeViewModel; }
        }

        public FrameFilterViewModel FrameFilterModel
        {
            get { return _frameFilterViewModel; }
        }

        public OperationViewModel OperationModel
        {
            get { return _operationViewModel; }
        }

        public MarkListViewModel MarkListModel
        {
            get { return _markListViewModel; }
        }
        #endregion

        #region 命令

        private ICommand _minCmd;
        private ICommand _exitCmd;
        private ICommand _settingCmd;

        public ICommand MinCmd
        {
            get { return _minCmd; }
        }

        public ICommand ExitCmd
        {
            get { return _exitCmd; }
        }

        public ICommand SettingCmd
        {
            get { return _settingCmd; }
        }


        private void MinCommand(object sender)
        {
            // Minimizing goes straight to the wrapped window, the same as setting WindowState
            // below.
            _windowControl.WindowState = WindowState.Minimized;
        }

        private void ExitCommand(object sender)
        {
            Close();
        }
        #endregion

        /// <summary>
        /// Opens the config dialog; its result is not used here.
        /// </summary>
        private void SettingCommand(object obj)
        {
            ShowDialog();
        }

        #region 终结函数
        /// <summary>
        /// Order matters: playback stops first, then the mark list is emptied, before the temp
        /// folders are removed and the window or process goes away.
        /// </summary>
        public void Close()
        {
            _videoControlModel.Stop();
            // The collection is cleared in place rather than replaced, so anything bound to
            // BitsSource sees the items removed.
            MarkListModel.BitsSource.Clear();

            // A failure while deleting the temp folders is only logged at Info level and does not
            // stop the shutdown.
            try
            {
                if (Directory.Exists(OperationModel.TempDir))
                    Directory.Delete(OperationModel.TempDir, true);

                if (Directory.Exists(OperationModel.TempOriDir))
                    Directory.Delete(OperationModel.TempOriDir, true);

            }
            catch (Exception ex)
            {
                Soft.Logging.SoftLogger.Logger.Info(ex.Message);
            }

            // When Common.UseId is 0, the whole process is killed, falling back to
            // Environment.Exit(0) if Kill throws. Any other value only closes the window.
            if (Common.UseId == 0)
            {
                try
                {
                    Process curPro = Process.GetCurrentProcess();
                    curPro.Kill();
                }
                catch (Exception)
                {
                    Environment.Exit(0);
                }
            }
            else
            {
                _windowControl.Close();
            }


        }

        #endregion



        #region windows 接口

        /// <summary>
        /// These IWindow members forward to the wrapped window, reading and writing its state
        /// directly.
        /// </summary>
        public WindowState WindowState
        {
            get { return _windowControl.WindowState; }
            set { _windowControl.WindowState = value; }
        }

        public System.Windows.Threading.Dispatcher Dispatcher
        {
            get { return _windowControl.Dispatcher; }
        }

        #endregion

        #region  config 接口

        /// <summary>
        /// Returns false when there is no config window; otherwise it returns whatever the dialog
        /// returns, which may be null.
        /// </summary>
        public Nullable<bool> ShowDialog()
        {
            if (_configWnd != null)
                return _configWnd.ShowDialog();
            return false;
        }

        /// <summary>
        /// Does nothing when there is no config window.
        /// </summary>
        public void Hide()
        {
            if (_configWnd != null)
                _configWnd.Hide();
        }
        #endregion
    }
}
