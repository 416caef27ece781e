/*
 * Acts as the data source for the main video-editing window: it builds the video, figure, filter,
 * mark-list and operation view models around one display control and exposes each of them for
 * binding. The constructor wires them in dependency order, because later models take earlier ones
 * as arguments and the video and filter models refer to each other. Window-level work such as
 * minimising, window state and the dispatcher is forwarded to the supplied IWindow. Close tears
 * down playback, marks and temporary folders before ending the process.
 */
using System;
using System.Windows.Input;
using System.Windows;
using System.IO;
using System.Diagnostics;
using System.Windows.Threading;

namespace QuabeFen
{
    /// <summary>
    /// MainWindow的数据源类
    /// 处理视频剪辑需要用到的数据
    /// </summary>
    public class MainWindowViewModel:ViewModelBase, IWindow
    {
        private VideoControlViewModel _videoControlModel;
        private FigureShapeViewModel _figureShapeViewModel;
        private FrameFilterViewModel _frameFilterViewModel;
        private OperationViewModel _operationViewModel;
        private MarkListViewModel _markListViewModel;
        private IWindow _windowControl;
        private IDisplayControl _displayControl;

        private ICommand _minCmd;
        private ICommand _exitCmd;
        private ICommand _settingCmd;


        public IVideoControl VideoControl 
        { 
            get
            {
                return _videoControlModel;
            }
        }

        /// <summary>
        /// 图形接口
        /// </summary>
        private IFigureControl FigureControl
        { 
            get
            {
                return _figureShapeViewModel;
            }
        }

        /// <summary>
        /// 滤镜接口
        /// </summary>
        private IFrameFilter FrameFilterControl
        { 
            get
            {
                return _frameFilterViewModel;
            }
        }

        public OperationViewModel OperationViewControl
        { 
            get
            {
                return _operationViewModel;
            }
        }

        /// <summary>
        /// 标记列表
        /// </summary>
        public IMarkView MarkViewControl { get { return _markListViewModel; } }

        public IWindow WindowControl { get { return _windowControl; } }

        /// <summary>
        /// 显示接口
        /// </summary>
        public IDisplayControl DisplayControl { get { return _displayControl; } }

        public MainWindowViewModel(IDisplayControl control, IWindow windowControl) 
        {
            if (control == null)
            {
                // Thrown before any child model is created, so a null display leaves nothing
                // half-built.
                throw new NullReferenceException("IDisplayControl == null");
            }
            _displayControl = control;
            // Order matters: the figure and video models must exist before the filter, mark-list
            // and operation models that receive them.
            _figureShapeViewModel = new FigureShapeViewModel(control);
            // Passes this while _windowControl is still unset, so the video model must not read
            // WindowState or Dispatcher through it during its own constructor.
            _videoControlModel = new VideoControlViewModel(this, control);
            _frameFilterViewModel = new FrameFilterViewModel(_videoControlModel);
            // Closes the two-way link: the filter model needs the already-built video model, so
            // the video model receives its filter afterwards.
            _videoControlModel.FrameFilterModel = _frameFilterViewModel;
            _markListViewModel = new MarkListViewModel(control, _videoControlModel);

            _operationViewModel = new OperationViewModel(windowControl, control, _videoControlModel, _figureShapeViewModel, _markListViewModel);


            // Checked only after the child models are constructed, so a null window still throws,
            // but only once they exist.
            if (windowControl == null)
            {
                throw new NullReferenceException("IWindow == null");
            }
            _windowControl = windowControl;

            // Commands are created last, so MinCmd, ExitCmd and SettingCmd return null until the
            // constructor reaches this call.
            this.InitCommand();
        }

        private void InitCommand()
        {
            this._minCmd = new DelegateCommand(MinCommand);
            this._exitCmd = new DelegateCommand(ExitCommand);
            this._settingCmd = new DelegateCommand((p) =>
            { 
                //系统设置
                SettingCommand();
            
            });
        }

        //界面中需要绑定的
        public VideoControlViewModel VideControlModel 
        { 
            get
            {
                return _videoControlModel;
            }
        }

        public FigureShapeViewModel FigureShapeModel 
        { 
            get
            {
                return _figureShapeViewModel;
            }
        }

        public FrameFilterViewModel FrameFilterModel 
        { 
            get
            {
                return _frameFilterViewModel;
            }
        }

        public OperationViewModel OperationModel 
        { 
            get
            {
                return _operationViewModel;
            }
        }

        public MarkListViewModel MarkListModel
        {
            get
            {
                return _markListViewModel;
            }
        }

        public ICommand MinCmd { get { return _minCmd; } }
        public ICommand ExitCmd { get { return _exitCmd; } }
        public ICommand SettingCmd { get { return _settingCmd; } }


        private void MinCommand(object sender)
        {
            // Goes straight to the wrapped window rather than through this class's WindowState
            // property; both end at the same object.
            _windowControl.WindowState = WindowState.Minimized;
        }

        private void ExitCommand(object sender)
        {
            // Exit does not close the window normally; Close ends the whole process.
            Close();
        }

        /// <summary>
        /// 系统设置
        /// </summary>
        private void SettingCommand()
        {
            Views.ConfigWindow window = new Views.ConfigWindow();
            window.Owner = Application.Current.MainWindow;
            // ShowDialog blocks until the settings window closes, and setting the owner keeps it
            // above the main window.
            window.ShowDialog();
        }

        /// <summary>
        /// 释放掉当前占用的各种资源
        /// </summary>
        public void Close() 
        {
            //停止播放
            _videoControlModel.Stop();

            MarkListModel.BitsSource.Clear();

            //删除临时目录
            //删除临时文件夹
            if (Directory.Exists(OperationModel.TempDir))
            {
                // The recursive delete removes the folder and everything in it; if a file is
                // locked, the IOException propagates and the process is not ended.
                Directory.Delete(OperationModel.TempDir, true);
            }

            //删除临时文件夹
            if (Directory.Exists(OperationModel.TempOriDir))
            {
                Directory.Delete(OperationModel.TempOriDir, true);
            }

            //退出
            try
            {
                // Kill ends the current process at once, so no window closing handlers or later
                // code run; if Kill throws, Environment.Exit(0) ends the process with exit code 0
                // instead.
                Process.GetCurrentProcess().Kill();
            }
            catch (Exception)
            {
                Environment.Exit(0); 	
            }
        }

        /// <summary>
        /// WindowState and Dispatcher satisfy IWindow by forwarding to the wrapped window, so
        /// reading them before the constructor sets _windowControl throws.
        /// </summary>
        public WindowState WindowState
        {
            get
            {
                return _windowControl.WindowState;
            }
            set
            {
                _windowControl.WindowState = value;
            }
        }

        public Dispatcher Dispatcher 
        {
            get { return _windowControl.Dispatcher; }
        }
    }
}
