/*
 * Holds the application's shared configuration and the main view model for the player window.
 * GlobalConfig is a static holder: its static constructor opens INI-backed ConfigManager instances
 * from files in the Config folder under the application base directory, and the rest of the
 * program reads them through static properties. MainOperator builds the sub-operators for
 * recording, the video window, configuration, platform playback and updates, and passes itself to
 * those that take it. It also keeps one process-wide list of selected files. It switches between
 * five center pages so that at most one Visibility flag is left set, raising PageChanged and
 * notifying all five properties on each switch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraviVel.Model;
using BraviVel.Model.Common;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Shell;
using Soft.Controls.Wpf;
using BraviVel.Model.Data;

namespace BraviVel.ViewModel
{
    public class GlobalConfig
    {
        #region [Field]
        /// <summary>
        /// 配置文件路径
        /// </summary>
        private static readonly string _configPath = AppDomain.CurrentDomain.BaseDirectory + @"Config\Config.ini";
        /// <summary>
        /// 记录播放位置的文件
        /// </summary>
        private static readonly string _recordPlayPosPath = AppDomain.CurrentDomain.BaseDirectory + @"Config\RecordPos.ini";

        /// <summary>
        /// Path of the function wizard INI file, which the static constructor opens into
        /// FunctionWizard.
        /// </summary>
        private static readonly string _wizardPath = AppDomain.CurrentDomain.BaseDirectory + @"Config\FunctionWizard.ini";

        /// <summary>
        /// Path that the static constructor opens into Transcodeini; like the other paths, it is
        /// fixed once when the type loads.
        /// </summary>
        private static readonly string _transcodePath = AppDomain.CurrentDomain.BaseDirectory + @"Config\Transcodeini";

        #endregion
        #region [Property]
        /// <summary>
        /// 记录播放位置的文件
        /// </summary>
        public static string RecordPlayPosPath
        {
            get
            {
                return _recordPlayPosPath;
            }
        }

        /// <summary>
        /// 全局配置
        /// </summary>
        public static ConfigManager NomalConfig { get; set; }

        public static ConfigManager PlayPosManager { get; set; }

        public static ConfigManager FunctionWizard { get; set; }

        public static ConfigManager Transcodeini { get; set; }

        public static readonly string ResolutionStr = "must";

        /// <summary>
        /// Keys of the transcode resolution list (in Transcodeini) and of the GIF size (in NomalConfig).
        /// </summary>
        public static readonly string ResolutionSet = "ResolutionSet";

        public static readonly string ResolutionConvert = "ResolutionConvert";
        #endregion
        #region [Constructor]
        /// <summary>
        /// Runs once before any GlobalConfig member is first used, so NomalConfig, FunctionWizard
        /// and Transcodeini exist as soon as any static property is read; an exception thrown here
        /// would surface as a TypeInitializationException on every later access to the type.
        /// </summary>
        static GlobalConfig()
        {
            NomalConfig = new ConfigManager(_configPath);

            FunctionWizard = new ConfigManager(_wizardPath);
            Transcodeini = new ConfigManager(_transcodePath);
        }
                        
        /// <summary>
        /// Protected, so GlobalConfig can't be created from outside but can still be derived from;
        /// all of its state is static.
        /// </summary>
        protected GlobalConfig()
        {
        }
        #endregion

    }

    /// <summary>
    /// 程序播放操作类
    /// </summary>
    public class MainOperator : ViewModelBase
    {                                      
        #region[Filed]

        /// <summary>
        /// 版本选中情况
        /// </summary>
        private static List<string> _selectedFileList;
        
        /// <summary>
        /// 播放操作
        /// </summary>
        private RecordOperator _recordOper;

        /// <summary>
        /// 窗口播放操作
        /// </summary>
        private VideoWinOperator _playWin;

        /// <summary>
        /// 配置操作
        /// </summary>

        private ConfigOperator _configOper;
        /// <summary>
        /// 控制条操作
        /// </summary>
        private ControlOperator _controlOper;
        /// <summary>
        /// 授时密钥操作
        /// </summary>
        private PlatformPlayOperator _pvgOper;
     
        /// <summary>
        /// 更新操作
        /// </summary>
        private UpdateAgentOperator _updateOper;

        /// <summary>
        /// 播放页面中间页面
        /// </summary>
        private Visibility _playCenterVis;

        /// <summary>
        /// 平台播放页面
        /// </summary>
        private Visibility _serverCenterVis;

        /// <summary>
        /// 视频应用页面
        /// </summary>
        private Visibility _appCenterVis;

        /// <summary>
        /// 授时密钥页面
        /// </summary>
        private Visibility _pvgCenterVis;
        /// <summary>
        /// 体验页面
        /// </summary>
        private Visibility _experienceCenterVis;
        #endregion

        #region[Property]
        /// <summary>
        /// 被选中的文件列表
        /// </summary>
        public static List<string> SelectedFileList
        {
            get
            {
                return _selectedFileList;
            }
            // Replaces the list for every MainOperator instance at once, because the backing field
            // is static.
            set
            {
                _selectedFileList = value;
            }
        }
       
        /// <summary>
        /// 录像操作
        /// </summary>
        public RecordOperator RecordOper
        {
            get
            {
                return _recordOper;
            }
            set
            {
                _recordOper = value;

            }
        }

        /// <summary>
        /// 窗口：播放快捷键启动按钮等硬件回传信号等启动的放像机
        /// </summary>
        public VideoWinOperator PlayWin
        {
            get
            {
                return _playWin;
            }
            set
            {
                _playWin = value;
            }
        }

        /// <summary>
        /// 配置操作
        /// </summary>
        public ConfigOperator ConfigOper
        {
            get
            {
                return _configOper;
            }
            set
            {
                _configOper = value;
            }
        }

        /// <summary>
        /// 控制条操作
        /// </summary>
        public ControlOperator ControlOper
        {
            get
            {
                return _controlOper;
            }
            set
            {
                _controlOper = value;
            }
        }

        /// <summary>
        /// pvg操作
        /// </summary>
        public PlatformPlayOperator PvgOper
        {
            get
            {
                // Lazily creates the platform operator when the field is null; InitData already
                // creates it in the constructor, so this path runs only after the property has
                // been set to null.
                if (_pvgOper == null)
                    _pvgOper = new PlatformPlayOperator(this);
                return _pvgOper;
            }
            set
            {
                _pvgOper = value;
            }
        }
              
        /// <summary>
        /// 更新操作
        /// </summary>
        public UpdateAgentOperator UpdateOper
        {
            get
            {
                return _updateOper;
            }
            set
            {
                _updateOper = value;
            }
        }    

        /// <summary>
        /// 播放页面中间页面
        /// </summary>
        public Visibility PlayCenterVis
        {
            get
            {
                return _playCenterVis;
            }
            set
            {
                // Collapse all five pages and raise PageChanged with index 0 before storing the
                // new value; in the reverse order the collapse would overwrite this page's value.
                // Example: setting PlayCenterVis to Visible leaves only the play page visible,
                // while setting it to Collapsed leaves no page visible.
                MutualCenterVisable(0);
                _playCenterVis = value;
                // Notifies all five properties, because the other four may have just been
                // collapsed.
                NotifyChangeCenterVisable();
            }
        }

        /// <summary>
        /// 平台播放页面中间页面
        /// </summary>
        public Visibility PvgCenterVis
        {
            get
            {
                return _pvgCenterVis;
            }
            set
            {
                // Index 1 identifies this page in PageChanged; the steps follow the same order as
                // in PlayCenterVis.
                MutualCenterVisable(1);
                _pvgCenterVis = value;
                NotifyChangeCenterVisable();
            }
        }
        /// <summary>
        /// 视频应用页面
        /// </summary>
        public Visibility AppCenterVis
        {
            get
            {
                return _appCenterVis;
            }
            set
            {
                // Index 2 identifies this page in PageChanged.
                MutualCenterVisable(2);
                _appCenterVis = value;
                NotifyChangeCenterVisable();
            }
        }

        /// <summary>
        /// 平台播放页面
        /// </summary>
        public Visibility ServerCenterVis
        {
            get
            {
                return _serverCenterVis;
            }
            set
            {
                // Index 3 identifies this page in PageChanged.
                MutualCenterVisable(3);
                _serverCenterVis = value;
                NotifyChangeCenterVisable();
            }
        }

        public Visibility ExperienceCenterVis
        {
            get
            {
                return _experienceCenterVis;
            }
            set
            {
                // Index 4 identifies this page in PageChanged.
                MutualCenterVisable(4);
                _experienceCenterVis = value;
                NotifyChangeCenterVisable();
            }
        }
        #endregion

        #region[Constructor]
        static MainOperator()
        {
            // Created once per process and shared by all instances, so AddItem works before any
            // MainOperator exists.
            _selectedFileList = new List<string>();
            
        }

        public MainOperator()
        {
            // Start on the play page; the fields are set directly, so no PageChanged event or
            // notification fires during construction.
            _playCenterVis = Visibility.Visible;
            _serverCenterVis = Visibility.Collapsed;
            _appCenterVis = Visibility.Collapsed;
            _pvgCenterVis = Visibility.Collapsed;
            _experienceCenterVis = Visibility.Collapsed;
            // Runs after the visibility fields are set, so operators that receive this already see
            // the initial page state.
            InitData();
        }
        #endregion

        #region[Method]
       
        /// <summary>
        /// Adds a path to the shared selection unless an equal string is already present;
        /// List.Contains compares strings ordinally and case-sensitively, so paths that differ only
        /// in letter case are both kept.
        /// </summary>
        public static void AddItem(string str)
        {
            if (!_selectedFileList.Contains(str))
            {
                _selectedFileList.Add(str);
            }
        }

        /// <summary>
        /// 各窗口的初始化
        /// </summary>
        private void InitData()
        {
            // Each call replaces all five operators with new instances; ConfigOperator and
            // UpdateAgentOperator get no reference back to this view model.
            _playWin = new VideoWinOperator(this);
            _recordOper = new RecordOperator(this);
            _configOper = new ConfigOperator();
            _pvgOper = new PlatformPlayOperator( this);
            _updateOper = new UpdateAgentOperator();
        }
        
        /// <summary>
        /// 确认有无足够的内存播放
        /// </summary>
        public void CheckMemory()
        {
            try
            {
                //总内存
                Microsoft.VisualBasic.Devices.Computer MyComputer = new Microsoft.VisualBasic.Devices.Computer();
                // Integer division turns bytes into whole megabytes, so any fraction of a megabyte
                // is dropped.
                ulong tatol = MyComputer.Info.TotalPhysicalMemory / 1024 / 1024;
                //可用内存
                ulong availableMemory = MyComputer.Info.AvailablePhysicalMemory / 1024 / 1024;
                float precent = (float)availableMemory / (float)tatol;
                // Machines with 4096 MB or less warn at 20% free or below, and larger machines
                // only at 10% or below. Example: 900 MB free of 4096 MB is about 0.22, so no
                // warning appears; 700 MB free of 8192 MB is about 0.085, so the warning appears.
                if (tatol <= 4 * 1024)
                {
                    if (precent <= 0.2)
                    {
                        // The message only tells the user that low resources may make playback
                        // stutter; nothing here stops or changes playback.
                        CMessageBox.Show("设备资源不足，可能会导致播放效果不流畅，建议退出其他非pe播放程序！", "WARNING", CMessageBoxButton.OK, CMessageBoxImage.Information);
                    }
                }
                else
                {
                    if (precent <= 0.1)
                    {
                        CMessageBox.Show("设备资源不足，可能会导致播放效果不流畅，建议退出其他非pe播放程序！", "WARNING", CMessageBoxButton.OK, CMessageBoxImage.Information);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while reading memory figures is logged at Info level and then
                // swallowed, so the exception does not reach the caller.
                Soft.Logging.SoftLogger.Logger.Info(e.ToString());
            }
        }


        private void NotifyChangeCenterVisable()
        {
            NotifyChange("PlayCenterVis");
            NotifyChange("PvgCenterVis");
            NotifyChange("AppCenterVis");
            NotifyChange("ServerCenterVis");
            NotifyChange("ExperienceCenterVis");
        }
        
        /// <summary>
        /// Collapses every page and announces the requested index to PageChanged subscribers. The
        /// caller must store its own Visibility afterwards, and handlers that run here see all five
        /// pages collapsed.
        /// </summary>
        private void MutualCenterVisable(int centeIndex)
        {
            _playCenterVis = Visibility.Collapsed;
            _serverCenterVis = Visibility.Collapsed;
            _appCenterVis = Visibility.Collapsed;
            _pvgCenterVis = Visibility.Collapsed;
            _experienceCenterVis = Visibility.Collapsed;
            if (PageChanged != null) PageChanged(this, new PageChangedEventArgs(centeIndex));
        }

        /// <summary>
        /// Raised on every page-visibility assignment, even when the same page is set again. It
        /// carries the index, 0 to 4, of the page being set.
        /// </summary>
        public event EventHandler<PageChangedEventArgs> PageChanged;

        public class PageChangedEventArgs : EventArgs
        {
            /// <summary>
            /// Set only through the constructor; the five visibility setters supply the values 0 to
            /// 4.
            /// </summary>
            public int PageIndex { get; private set; }
            public PageChangedEventArgs(int pageIndex)
            {
                PageIndex = pageIndex;
            }
        }

        #endregion

        /// <summary>
        /// A plain property with no change notification, so a view that binds before the command is
        /// assigned will not see the new command.
        /// </summary>
        public System.Windows.Input.ICommand NavigateCmd
        {
            get { return _navigateCmd; }
            set { _navigateCmd = value; }
        }

        /// <summary>
        /// 导航命令
        /// </summary>
        private System.Windows.Input.ICommand _navigateCmd;
    }

    /// <summary>
    /// 值改变事件的参数
    /// </summary>
    public class DataChangedArgs : EventArgs
    {
        /// <summary>
        /// Value before the change. These are public fields rather than properties, so WPF data
        /// binding can't target them.
        /// </summary>
        public ControlData OldValue;
        public ControlData NewValue;
    }

}
