/*
 * Acts as the view model behind the main window's chrome and footer. It exposes commands for
 * minimizing, maximizing, closing, shrinking the tool area, launching a screen-capture tool,
 * opening web pages and share links, and switching between the play, server, app, PVG and
 * experience centers. Window actions go through the injected IWindowBase. Center switches flip
 * this class's selection flags, then set visibility and pause playback or recording on the
 * MainOperator passed in. Close, update, wizard, about, config and capture-settings are only
 * raised as events for subscribers. Activity data from ClientNet.MatchService drives the activity
 * title, page and badge, and the badge state is compared against a date kept in GlobalConfig.
 */
#region using

using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using BraviVel.Client.INet;
using BraviVel.Client.INet.V2;
using BraviVel.Model.Common;
using Soft.Controls.Wpf;
using Soft.Logging;
using BraviVel.Model.Data;
using Application = System.Windows.Application;
using Point = System.Drawing.Point;
using Panel = System.Windows.Controls.Panel;
using WebBrowser = System.Windows.Forms.WebBrowser;

#endregion

namespace BraviVel.ViewModel
{
    public class ControlOperator : ViewModelBase
    {
        #region private member

        /// <summary>
        /// Window being controlled. Minimize and maximize check it for null, so with no window they
        /// change nothing on screen; the maximize setter still stores the flag and notifies.
        /// </summary>
        private readonly IWindowBase _controlBase;
        /// <summary>
        /// Receives the file names forwarded by AcceptMessage. It is not set in the constructor and
        /// must be assigned through ServerCenterControl before that command runs.
        /// </summary>
        private IServerCenterBase _serverCenterControl;
        /// <summary>
        /// Source of the center visibility properties, the play window and the PVG operator that
        /// the center commands show or pause.
        /// </summary>
        private readonly MainOperator _mainOper;

        #region for shrink

        /// <summary>
        /// Visibility of the collapsible tool area; ExToolShrinkCmd toggles it together with
        /// ShrinkBmp.
        /// </summary>
        private Visibility _toolVisabVisibility;
        private Visibility _updateNoticeVis;
        /// <summary>
        /// Icon for the shrink button, taken from the application resource 'shrink' or 'unshrink'
        /// so it matches the tool area's current state.
        /// </summary>
        private BitmapImage _shrinkBmp;
        private readonly ICommand _toolShrinkCmd;

        #endregion

        #region for capture

        private string _captureTooltip;
        /// <summary>
        /// Public delegate field raised with null sender and args when the capture-settings command
        /// runs.
        /// </summary>
        public EventHandler ScreenCaptureSetEvent;

        #endregion

        #region for window control

        private readonly ICommand _screenCaptueSetCmd;
        private readonly ICommand _startScreenCaptueCmd;
        private readonly ICommand _hideWndScreenCaptureCmd;

        private readonly ICommand _min_Window;
        /// <summary>
        /// Only the IsMaxState setter writes this, so it holds the last value requested through
        /// that property.
        /// </summary>
        private bool _isMaxState;
        private readonly ICommand _closeWindow;
        public EventHandler CloseEvent;
        public event EventHandler UpdateEvent;

        private readonly ICommand _updateCmd;

        public event EventHandler WizardEvent;
        private readonly ICommand _wizardCmd;
        private readonly ICommand _webSiteCmd;

        #endregion

        #region for aboutevent

        public event EventHandler OnAboutEvent;
        private readonly ICommand _aboutCmd;

        #endregion

        #region config

        /// <summary>
        /// Passed as the sender of ConfingEvent; it stays null until SysConfig is assigned.
        /// </summary>
        private ConfigOperator _sysConfig;

        public event EventHandler ConfingEvent;
        private readonly ICommand _configCmd;

        #endregion

        private readonly ICommand _acceptMessageCmd;

        #region for button event

        private readonly ICommand _experienceCmd;
        private readonly ICommand _playCmd;
        private readonly ICommand _serverCmd;
        private readonly ICommand _appCenterCmd;
        private readonly ICommand _pvgCenterCmd;
        /// <summary>
        /// Selection flags for the five footer centers. The center commands clear them all and set
        /// one, and the play center starts selected.
        /// </summary>
        private bool _isPlayCenter;
        private bool _isServerCenter;
        private bool _isAppCenter;
        private bool _isPvgCenter;
        private bool _isExpericenceCenter;
        /// <summary>
        /// Elements that the storyboard methods fade and reorder. Those methods return at once
        /// unless the play, server and app elements are all set.
        /// </summary>
        private UIElement _playElement;
        private UIElement _serverElement;
        private UIElement _appElement;
        private FrameworkElement _parent;

        #endregion

        private readonly ICommand _shareAppCmd;

        #region for content myevent

        private Visibility _activityVis;
        private Visibility _activityLogoVis;
        private string _activityTitle;
        /// <summary>
        /// Page for the activity area. It starts at a fixed address and is replaced by the server's
        /// address while an activity runs.
        /// </summary>
        private Uri _webUri;
        /// <summary>
        /// Optional browser control that the WebUri setter keeps in step with the current address.
        /// </summary>
        private WebBrowser _webBrowser;

        #endregion for content myevent

        #endregion

        #region life cycle

        /// <summary>
        /// Sets defaults before any binding reads them: tool area shown, update notice hidden,
        /// shrink icon loaded, play center selected, and activity area and badge hidden with a
        /// default title and page. Commands built from a lambda ignore their command parameter,
        /// while the share, web site, message and update commands pass it to their handler.
        /// </summary>
        public ControlOperator(MainOperator mainoperator, IWindowBase controlBase)
        {
            _toolVisabVisibility = Visibility.Visible;
            _updateNoticeVis = Visibility.Collapsed;
            // The resource keyed 'shrink' must be a BitmapImage, otherwise this cast throws during
            // construction.
            _shrinkBmp = (BitmapImage)Application.Current.Resources["shrink"];
            _captureTooltip = "按F1开始、F2停止录像";
            _isPlayCenter = true;

            _activityVis = Visibility.Collapsed;
            _activityLogoVis = Visibility.Collapsed;
            _activityTitle = "活动中心";
            _webUri = new Uri("http://player.example/mydoc/content/a2e818fc-da3b-4345-aef5-4ba4477645e0.html");

            _controlBase = controlBase;
            _mainOper = mainoperator;

            _shareAppCmd = new DelegateCommand(ExShareCmd);  //窗口分享

            _min_Window = new DelegateCommand(p => ControlMin());
            _closeWindow = new DelegateCommand(p => ControlClose());

            _webSiteCmd = new DelegateCommand(ExWebSiteCmd);
            _acceptMessageCmd = new DelegateCommand(AcceptMessage);  //接收客户端的传递消息
            _playCmd = new DelegateCommand(p => ExPlayCmd());
            _serverCmd = new DelegateCommand(p => ExServerCmd());
            _appCenterCmd = new DelegateCommand(p => ExAppCenterCmd());
            _pvgCenterCmd = new DelegateCommand(p => ExPVGCenterCmd());
            _experienceCmd = new DelegateCommand(p => ExExperienceCenterCmd());
            _toolShrinkCmd = new DelegateCommand(p => ExToolShrinkCmd());
            _startScreenCaptueCmd = new DelegateCommand(p => ExStartScreenCaptueCmd());
            _hideWndScreenCaptureCmd = new DelegateCommand(p => ExHideWndScreenCaptureCmd());
            _screenCaptueSetCmd = new DelegateCommand(p => ExScreenCaptueSetCmd());

            _aboutCmd = new DelegateCommand(p => ExAboutCmd());

            _configCmd = new DelegateCommand(p => ExConfigCmd());

            _wizardCmd = new DelegateCommand(p => ExWizardCmd());

            _updateCmd = new DelegateCommand(ExUpdateCmd);

            // Queries the activity service on a pool task so the constructor does not wait for the
            // reply. isWrite is false, so the stored activity date is read but not replaced.
            Task.Factory.StartNew(() => { GetActivityContent(false); });
            // Subscribes to language changes and then applies the current language once, so the
            // tooltip is localized from the start instead of keeping the literal set above.
            LanguageCom.GetInstance("locale").LanguageChanged += ControlOperator_LanguageChanged;
            LanguageChanged();
        }

        private void ControlOperator_LanguageChanged(object sender, EventArgs e)
        {
            LanguageChanged();
        }

        private void LanguageChanged()
        {
            // Looks up the localized format text and fills every {0} placeholder in it with F1.
            CaptureTooltip = String.Format(LanguageCom.GetText("按{0}开始、{0}停止录像"), "F1");
        }

        /// <summary>
        /// Refreshes the activity area from the server. While an activity runs, the title and page
        /// come from the response, and the logo badge shows only when the response's activity date
        /// differs from the stored one. Example: with response date D and a stored value other than
        /// D the badge is Visible; after a call with isWrite true stores D, the comparison matches
        /// and the badge becomes Collapsed.
        /// </summary>
        public void GetActivityContent(bool isWrite)
        {
            ActivityResponseV2 result = ClientNet.MatchService.ActivityCenterResponse();
            if (result.IsActivityStart)
            {
                ActivityTitle = result.ActivityTitle;
                WebUri = new Uri(result.WebSiteUrl);

                String test = result.ActivityDateTime;
                //一旦更新写到本地，下面这个判断体毫无意义
                if (isWrite)
                {
                    // Writes the response date to the 'activity' entry of the normal config, which
                    // the read below then compares against.
                    GlobalConfig.NomalConfig["activity", false] = test;
                }

                // Reads the stored date back; the badge shows whenever it differs from the
                // response's date.
                String local = GlobalConfig.NomalConfig["activity", String.Empty, true];
                ActivityLogoVis = local != test ? Visibility.Visible : Visibility.Collapsed;

                ActivityVis = Visibility.Visible;
            }
            else
            {
                //活动一旦结束，如果当前正停留在活动页面，轮烟显示
                if (!IsPlayCenter && !IsPvgCenter && !IsAppCenter && !IsServerCenter)
                {
                    // When none of the play, PVG, app or server centers is selected, the view
                    // falls back to the play center before the activity area is hidden.
                    ExPlayCmd();
                }

                ActivityVis = Visibility.Collapsed;
            }
        }

        #endregion life cycle

        #region normal function

        #region shrink

        /// <summary>
        /// Toggles the tool area. Visible becomes Collapsed with the 'unshrink' icon, and any other
        /// value becomes Visible with the 'shrink' icon.
        /// </summary>
        private void ExToolShrinkCmd()
        {
            if (ToolVisabVisibility == Visibility.Visible)
            {
                ToolVisabVisibility = Visibility.Collapsed;
                ShrinkBmp = (BitmapImage)Application.Current.Resources["unshrink"];
            }
            else
            {
                ToolVisabVisibility = Visibility.Visible;
                ShrinkBmp = (BitmapImage)Application.Current.Resources["shrink"];
            }
        }

        #endregion

        #region window control

        /// <summary>
        /// Minimizes the window and pauses all recording on the play window; with no window set,
        /// neither happens.
        /// </summary>
        private void ControlMin()
        {
            if (_controlBase != null)
            {
                _controlBase.WindowState = WindowState.Minimized;
                MainOper.PlayWin.OnRecordAllPause(null);
            }
        }

        /// <summary>
        /// Setting true caps the window size at the working area of the screen containing the
        /// window's top-left corner, then maximizes. Setting false removes the caps and restores
        /// the normal state.
        /// </summary>
        public bool IsMaxState
        {
            get { return _isMaxState; }
            set
            {
                _isMaxState = value;
                if (_controlBase != null)
                {
                    if (_isMaxState)
                    {
                        // Uses the window's top-left corner, truncated to whole numbers, to pick a
                        // screen. If no working area contains it, the previous size limits are
                        // kept.
                        Point p = new Point((Int32)_controlBase.Left, (Int32)_controlBase.Top);
                        foreach (Screen s in Screen.AllScreens)
                        {
                            if (s.WorkingArea.Contains(p))
                            {
                                // Scale is the display's horizontal DPI divided by 96, converting
                                // the working area from pixels into WPF units. Example: at 144 DPI
                                // the scale is 1.5, so a 1920x1040 working area caps the window at
                                // 1280 by about 693.3.
                                float scale = 1;
                                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                                {
                                    float dpiX = g.DpiX;
                                    scale = dpiX / 96;
                                }
                                _controlBase.MaxHeight = s.WorkingArea.Height / scale;
                                _controlBase.MaxWidth = s.WorkingArea.Width / scale;
                                break;
                            }
                        }

                        // Maximizes only after the caps are set, so the maximized size is limited
                        // to the chosen working area.
                        _controlBase.WindowState = WindowState.Maximized;
                    }
                    else
                    {
                        // Positive infinity removes the caps, so the restored window is no longer
                        // limited by the last maximize.
                        _controlBase.MaxHeight = Double.PositiveInfinity;
                        _controlBase.MaxWidth = Double.PositiveInfinity;
                        _controlBase.WindowState = WindowState.Normal;
                    }
                }

                // Notifies even when no window is attached, so bound toggles still reflect the
                // requested value.
                NotifyChange("IsMaxState");
            }
        }

        /// <summary>
        /// Raises CloseEvent with null sender and args. Closing itself is left to the subscribers,
        /// and without any subscriber nothing happens.
        /// </summary>
        private void ControlClose()
        {
            if (CloseEvent != null)
            {
                CloseEvent(null, null);
            }
        }

        #endregion

        #region update

        /// <summary>
        /// Raises UpdateEvent with the command parameter as sender and null args; nothing happens
        /// without subscribers.
        /// </summary>
        private void ExUpdateCmd(object obj)
        {
            if (UpdateEvent != null)
                UpdateEvent(obj, null);
        }

        /// <summary>
        /// Raises WizardEvent with null arguments when a handler is attached.
        /// </summary>
        private void ExWizardCmd()
        {
            if (WizardEvent != null)
                WizardEvent(null, null);
        }

        /// <summary>
        /// Opens a page with the system handler. A string parameter 'mydoc' opens the local user
        /// guide, and any other non-empty string is started as given. Without a string, the client
        /// download address is cut down to its scheme and host. The address list is fetched first
        /// on every call, even when the parameter makes it unnecessary.
        /// </summary>
        private void ExWebSiteCmd(object obj)
        {
            //获取客户端下载地址
            var webAdds = ClientNet.MatchService.UpdateServices();
            var s = obj as string;
            if (!string.IsNullOrEmpty(s))
            {
                if (obj.ToString().Equals("mydoc"))
                {
                    SeekUserDocument();
                }
                else
                    Process.Start(s);
            }
            else
            {
                // Index 1 of the service result is used for zh-CN, and index 0 for every other
                // setting, including an empty one.
                var languageType = IniFileCom.IniFile.ReadString("Language", "Type", "");
                var webStr = languageType == "zh-CN" ? webAdds[1] : webAdds[0];
                if (webStr.Length < 8)
                {
                    SoftLogger.Logger.Info(webStr);
                    return;
                }
                int endIndex = webStr.IndexOf("/", 7, StringComparison.Ordinal);
                if (endIndex > 0)
                    webStr = webStr.Substring(0, endIndex);
                // A host containing this fragment is replaced by the fixed site address before
                // opening.
                if (webStr.Contains("203.0.113."))
                {
                    webStr = "http://player.example";
                }
                Process.Start(webStr);
            }
        }
        /// <summary>
        /// Picks the guide page under the application's base directory, switching to index.html
        /// when the UI language is Chinese. It opens the page with the executable named below,
        /// passing the path as its argument. A missing page is reported in a message box with the
        /// path, and any exception is logged at info level.
        /// </summary>
        private void SeekUserDocument()
        {
            try
            {
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mydoc/UserGuide-zh-CN.html");
                if (LanguageCom.IsLanguageZh)
                {
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mydoc/index.html");
                }
                if (File.Exists(path))
                {
                    ProcessStartInfo proc = new ProcessStartInfo("powerLink.exe");
                    proc.Arguments = path;
                    proc.WindowStyle = ProcessWindowStyle.Normal;
                    Process.Start(proc);
                }
                else
                {
                    CMessageBox.Show(MsgTextCom.MsgContentStr10 + "：" + path);
                }

            }
            catch (Exception e)
            {
                SoftLogger.Logger.Info(e.Message);
            }
        }
        #endregion

        #region aboutevent

        /// <summary>
        /// Public so other code can raise the about view directly as well as through AboutCmd;
        /// raises OnAboutEvent with null arguments.
        /// </summary>
        public void ExAboutCmd()
        {
            if (OnAboutEvent != null)
            {
                OnAboutEvent(null, null);
            }
        }

        #endregion

        #region config

        public ConfigOperator SysConfig
        {
            get { return _sysConfig; }
            set { _sysConfig = value; }
        }

        /// <summary>
        /// Raises ConfingEvent with the current SysConfig as sender, which is null if it was never
        /// assigned.
        /// </summary>
        public void ExConfigCmd()
        {
            if (ConfingEvent != null)
                ConfingEvent(_sysConfig, null);
        }

        #endregion

        #region for capture

        public string CaptureTooltip
        {
            get { return _captureTooltip; }
            set
            {
                _captureTooltip = value;
                NotifyChange("CaptureTooltip");
            }
        }

        /// <summary>
        /// Raises the capture-settings delegate with null arguments if anything is attached.
        /// </summary>
        private void ExScreenCaptueSetCmd()
        {
            if (ScreenCaptureSetEvent != null)
            {
                ScreenCaptureSetEvent(null, null);
            }
        }

        /// <summary>
        /// Starts the capture tool with the application's base directory as its working directory.
        /// A failure to start throws out of the command handler.
        /// </summary>
        private void ExStartScreenCaptueCmd()
        {
            Process proc = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                //文件名
                FileName = "ScreenCapturing.exe",
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            };
            proc.StartInfo = startInfo;
            proc.Start();
        }

        /// <summary>
        /// Starts the capture tool first and then minimizes, which also pauses recording on the
        /// play window.
        /// </summary>
        private void ExHideWndScreenCaptureCmd()
        {
            ExStartScreenCaptueCmd();
            ControlMin();
        }

        #endregion

        #endregion

        #region for bind

        public IServerCenterBase ServerCenterControl
        {
            get { return _serverCenterControl; }
            set { _serverCenterControl = value; }
        }

        public MainOperator MainOper
        {
            get { return _mainOper; }
        }

        /// <summary>
        /// Like the other bindable properties here, the setter stores the value and raises
        /// NotifyChange with the property name, without comparing it to the old value.
        /// </summary>
        public Visibility ToolVisabVisibility
        {
            get { return _toolVisabVisibility; }
            set
            {
                _toolVisabVisibility = value;
                NotifyChange("ToolVisabVisibility");
            }
        }

        public Visibility UpdateNoticeVis
        {
            get { return _updateNoticeVis; }
            set
            {
                _updateNoticeVis = value;
                NotifyChange("UpdateNoticeVis");
            }
        }

        public BitmapImage ShrinkBmp
        {
            get { return _shrinkBmp; }
            set
            {
                _shrinkBmp = value;
                NotifyChange("ShrinkBmp");
            }
        }

        public ICommand ToolShrinkCmd
        {
            get { return _toolShrinkCmd; }
        }

        public ICommand ScreenCaptueSetCmd
        {
            get { return _screenCaptueSetCmd; }
        }

        public ICommand StartScreenCaptueCmd
        {
            get { return _startScreenCaptueCmd; }
        }

        public ICommand HideWndScreenCaptureCmd
        {
            get { return _hideWndScreenCaptureCmd; }
        }

        public ICommand Min_Window
        {
            get { return _min_Window; }
        }

        public ICommand Close_Window
        {
            get { return _closeWindow; }
        }

        public ICommand UpdateCmd
        {
            get { return _updateCmd; }
        }

        public ICommand WizardCmd
        {
            get { return _wizardCmd; }
        }

        public ICommand WebSiteCmd
        {
            get { return _webSiteCmd; }
        }

        public ICommand AboutCmd
        {
            get { return _aboutCmd; }
        }

        public ICommand ConfigCmd
        {
            get { return _configCmd; }
        }

        public ICommand AcceptMessageCmd
        {
            get { return _acceptMessageCmd; }
        }

        #region for footter boot container

        public ICommand ExperienceCmd
        {
            get { return _experienceCmd; }
        }

        public ICommand PlayCmd
        {
            get { return _playCmd; }
        }

        public ICommand ServerCmd
        {
            get { return _serverCmd; }
        }

        public ICommand AppCenterCmd
        {
            get { return _appCenterCmd; }
        }

        public ICommand PVGCenterCmd
        {
            get { return _pvgCenterCmd; }
        }

        public bool IsPlayCenter
        {
            get { return _isPlayCenter; }
            set
            {
                _isPlayCenter = value;
                NotifyChange("IsPlayCenter");
            }
        }

        public bool IsServerCenter
        {
            get { return _isServerCenter; }
            set
            {
                _isServerCenter = value;
                NotifyChange("IsServerCenter");
            }
        }

        public bool IsAppCenter
        {
            get { return _isAppCenter; }
            set
            {
                _isAppCenter = value;
                NotifyChange("IsAppCenter");
            }
        }

        public bool IsPvgCenter
        {
            get { return _isPvgCenter; }
            set
            {
                _isPvgCenter = value;
                NotifyChange("IsPvgCenter");
            }
        }

        public bool IsExperienceCenter
        {
            get { return _isExpericenceCenter; }
            set
            {
                _isExpericenceCenter = value;
                NotifyChange("IsExperienceCenter");
            }
        }

        /// <summary>
        /// Clears all five center flags, each raising its own change notice, so the command that
        /// follows can set exactly one.
        /// </summary>
        private void UnCheckedAnyCenter()
        {
            IsPlayCenter = false;
            IsServerCenter = false;
            IsAppCenter = false;
            IsPvgCenter = false;
            IsExperienceCenter = false;
        }

        /// <summary>
        /// Selects and shows the play center. Unlike the other centers, recording is not paused;
        /// only PVG playback is.
        /// </summary>
        private void ExPlayCmd()
        {
            UnCheckedAnyCenter();
            IsPlayCenter = true;

            //显示播放中心
            MainOper.PlayCenterVis = Visibility.Visible;

            //停止激励播放
            MainOper.PvgOper.OnPauseAll(null);
        }

        /// <summary>
        /// Selects and shows the server center, then pauses recording and PVG playback.
        /// </summary>
        private void ExServerCmd()
        {
            UnCheckedAnyCenter();
            IsServerCenter = true;

            //显示服务器中心
            MainOper.ServerCenterVis = Visibility.Visible;

            //停止录制
            MainOper.PlayWin.OnRecordAllPause(null);

            //停止激励播放
            MainOper.PvgOper.OnPauseAll(null);
        }

        /// <summary>
        /// Selects and shows the app center, then pauses recording and PVG playback.
        /// </summary>
        private void ExAppCenterCmd()
        {
            UnCheckedAnyCenter();
            IsAppCenter = true;

            //显示应用中心
            MainOper.AppCenterVis = Visibility.Visible;

            //停止录制
            MainOper.PlayWin.OnRecordAllPause(null);

            //停止激励播放
            MainOper.PvgOper.OnPauseAll(null);
        }

        /// <summary>
        /// Selects and shows the PVG center and pauses recording, leaving PVG playback running.
        /// </summary>
        private void ExPVGCenterCmd()
        {
            UnCheckedAnyCenter();
            IsPvgCenter = true;

            //显示激励中心
            MainOper.PvgCenterVis = Visibility.Visible;

            //停止录制
            MainOper.PlayWin.OnRecordAllPause(null);
        }

        /// <summary>
        /// Refreshes the activity with isWrite true first, which stores the current activity date
        /// and so hides the badge. It then shows the experience center and pauses recording and PVG
        /// playback.
        /// </summary>
        private void ExExperienceCenterCmd()
        {
            UnCheckedAnyCenter();
            IsExperienceCenter = true;

            //尝试更新活动
            GetActivityContent(true);

            //显示体验中心
            MainOper.ExperienceCenterVis = Visibility.Visible;

            //停止录制
            MainOper.PlayWin.OnRecordAllPause(null);

            //停止激励播放
            MainOper.PvgOper.OnPauseAll(null);
        }

        public UIElement AppElement
        {
            get { return _appElement; }
            set { _appElement = value; }
        }

        public UIElement ServerElement
        {
            get { return _serverElement; }
            set { _serverElement = value; }
        }

        public UIElement PlayElement
        {
            get { return _playElement; }
            set { _playElement = value; }
        }

        public FrameworkElement Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// Fades the play element in over half a second. The server and app elements fade out only
        /// when their opacity prints as exactly '1'. The storyboard lasts one second and runs on
        /// the main window. Afterwards play sits on top at z-index 2, app at 1 and server at 0.
        /// </summary>
        private void PlayCenterStoryboard()
        {
            if (_playElement == null || _serverElement == null || _appElement == null)
                return;
            //动画时间
            Duration duration = new Duration(TimeSpan.FromMilliseconds(1000));

            //离场动画
            DoubleAnimation doubleAnimationServerout = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromSeconds(0.5)));
            DoubleAnimation doubleAnimationAppout = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromSeconds(0.5)));

            //入场动画
            DoubleAnimation doubleAnimationPlayin = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromSeconds(0.5)));

            Storyboard storyboardPlay = new Storyboard();
            Panel.SetZIndex(_playElement, 2);
            //先执行入
            Storyboard.SetTarget(doubleAnimationPlayin, _playElement);
            Storyboard.SetTargetProperty(doubleAnimationPlayin, new PropertyPath(UIElement.OpacityProperty));
            storyboardPlay.Children.Add(doubleAnimationPlayin);

            var opacity = _serverElement.GetValue(UIElement.OpacityProperty);
            // Comparing the opacity's text means a partly faded value such as 0.5 does not get a
            // fade-out animation.
            if (opacity.ToString().Equals("1"))
            {
                Storyboard.SetTarget(doubleAnimationServerout, _serverElement);
                Storyboard.SetTargetProperty(doubleAnimationServerout, new PropertyPath(UIElement.OpacityProperty));
                storyboardPlay.Children.Add(doubleAnimationServerout);
            }
            opacity = _appElement.GetValue(UIElement.OpacityProperty);
            if (opacity.ToString().Equals("1"))
            {
                Storyboard.SetTarget(doubleAnimationAppout, _appElement);
                Storyboard.SetTargetProperty(doubleAnimationAppout, new PropertyPath(UIElement.OpacityProperty));
                storyboardPlay.Children.Add(doubleAnimationAppout);
            }
            storyboardPlay.Duration = duration;
            storyboardPlay.Begin(Application.Current.MainWindow);

            Panel.SetZIndex(_appElement, 1);
            Panel.SetZIndex(_playElement, 2);
            Panel.SetZIndex(_serverElement, 0);
        }

        /// <summary>
        /// Same pattern with the server element fading in. The z-order changes only after Begin,
        /// leaving server at 2, play at 1 and app at 0.
        /// </summary>
        private void ServerCenterStoryboard()
        {
            if (_playElement == null || _serverElement == null || _appElement == null)
                return;
            //动画时间
            Duration duration = new Duration(TimeSpan.FromMilliseconds(1000));

            //离场动画
            DoubleAnimation doubleAnimationPlayout = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromSeconds(0.5)));
            DoubleAnimation doubleAnimationAppout = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromSeconds(0.5)));

            //入场动画
            DoubleAnimation doubleAnimationPlayin = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromSeconds(0.5)));

            Storyboard storyboardServer = new Storyboard();

            Storyboard.SetTarget(doubleAnimationPlayin, _serverElement);
            Storyboard.SetTargetProperty(doubleAnimationPlayin, new PropertyPath(UIElement.OpacityProperty));
            storyboardServer.Children.Add(doubleAnimationPlayin);
            storyboardServer.Duration = duration;

            var opacity = _appElement.GetValue(UIElement.OpacityProperty);
            if (opacity.ToString().Equals("1"))
            {
                Storyboard.SetTarget(doubleAnimationAppout, _appElement);
                Storyboard.SetTargetProperty(doubleAnimationAppout, new PropertyPath(UIElement.OpacityProperty));
                storyboardServer.Children.Add(doubleAnimationAppout);
            }
            opacity = _playElement.GetValue(UIElement.OpacityProperty);
            if (opacity.ToString() == "1")
            {
                Storyboard.SetTarget(doubleAnimationPlayout, _playElement);
                Storyboard.SetTargetProperty(doubleAnimationPlayout, new PropertyPath(UIElement.OpacityProperty));
                storyboardServer.Children.Add(doubleAnimationPlayout);
            }
            storyboardServer.Begin(Application.Current.MainWindow);
            Panel.SetZIndex(_appElement, 0);
            Panel.SetZIndex(_playElement, 1);
            Panel.SetZIndex(_serverElement, 2);
        }

        /// <summary>
        /// Same pattern with the app element fading in. App is raised to 2 both before the
        /// animation starts and after it, with play at 1 and server at 0.
        /// </summary>
        private void AppCenterStoryboard()
        {
            if (_playElement == null || _serverElement == null || _appElement == null)
                return;
            //动画时间
            Duration duration = new Duration(TimeSpan.FromMilliseconds(1000));

            //离场动画
            DoubleAnimation doubleAnimationPlayout = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromSeconds(0.5)));
            DoubleAnimation doubleAnimationServerout = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromSeconds(0.5)));

            //入场动画
            DoubleAnimation doubleAnimationCloudin = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromSeconds(0.5)));

            Storyboard storyboardCloud = new Storyboard();
            Panel.SetZIndex(_appElement, 2);
            Storyboard.SetTarget(doubleAnimationCloudin, _appElement);
            Storyboard.SetTargetProperty(doubleAnimationCloudin, new PropertyPath(UIElement.OpacityProperty));
            storyboardCloud.Children.Add(doubleAnimationCloudin);
            var opacity = _serverElement.GetValue(UIElement.OpacityProperty);
            if (opacity.ToString().Equals("1"))
            {
                Storyboard.SetTarget(doubleAnimationServerout, _serverElement);
                Storyboard.SetTargetProperty(doubleAnimationServerout, new PropertyPath(UIElement.OpacityProperty));
                storyboardCloud.Children.Add(doubleAnimationServerout);
            }
            opacity = _playElement.GetValue(UIElement.OpacityProperty);
            if (opacity.ToString().Equals("1"))
            {
                Storyboard.SetTarget(doubleAnimationPlayout, _playElement);
                Storyboard.SetTargetProperty(doubleAnimationPlayout, new PropertyPath(UIElement.OpacityProperty));
                storyboardCloud.Children.Add(doubleAnimationPlayout);
            }
            storyboardCloud.Duration = duration;
            storyboardCloud.Begin(Application.Current.MainWindow);
            //调整Zindex
            Panel.SetZIndex(_appElement, 2);
            Panel.SetZIndex(_playElement, 1);
            Panel.SetZIndex(_serverElement, 0);
        }

        public ICommand ShareAppCmd
        {
            get { return _shareAppCmd; }
        }

        /// <summary>
        /// Builds a share link for the chosen target and opens it. Parameters '0' to '3' each pick
        /// one target, all with the same fixed site address and a title of the same four words in a
        /// different order. Any other value leaves the link empty when it reaches Process.Start.
        /// The parameter must not be null, because ToString is called on it.
        /// </summary>
        private void ExShareCmd(object obj)//0wechat
        {
            string obj1 = obj.ToString();
            string obj2 = "";
            switch (obj1)
            {
                case "0":
                    obj2 = String.Format("http://share.baidu.com/s#type=weixin&url={0}&title=powerLink {1}-{2}-{3}-{4}&desc=&pic=&comment=&searchPic=0&sign=on&to=weixin&key=&di=YOUR_SHARE_DI&win=826_474_11_17", 
                        "http://player.example", "播放器", "服务器", "数据", "众包");
                    break;
                case "1":
                    obj2 = String.Format("http://share.baidu.com/s#type=qq&url={0}&title=powerLink {1}-{2}-{3}-{4}&desc=&pic=&comment=&searchPic=0&sign=on&to=qq&key=&di=YOUR_SHARE_DI&win=826_474_11_17", "http://player.example", "众包", "播放器", "服务器", "数据");
                    break;
                case "2":
                    obj2 = String.Format("http://share.baidu.com/s?type=text&uid=YOUR_SHARE_UID&from=YOUR_SHARE_FROM&url={0}&title=powerLink {1}-{2}-{3}-{4}&desc=&pic=&comment=&searchPic=0&sign=on&to=tsina&key=&di=YOUR_SHARE_DI", "http://player.example",
                        "服务器", "播放器", "数据", "众包");
                    break;
                case "3":
                    obj2 = String.Format("http://share.baidu.com/s?type=text&uid=YOUR_SHARE_UID&from=YOUR_SHARE_FROM&url={0}&title=powerLink {1}-{2}-{3}-{4}&desc=&pic=&comment=&searchPic=0&sign=on&to=tqq&key=&di=YOUR_SHARE_DI", "http://player.example", "数据", "播放器", "服务器", "众包");
                    break;

            }
            Process.Start(obj2);
        }


        #endregion

        #region for content activity

        public Visibility ActivityVis
        {
            get { return _activityVis; }
            set
            {
                _activityVis = value;
                NotifyChange("ActivityVis");
            }
        }

        public Visibility ActivityLogoVis
        {
            get { return _activityLogoVis; }
            set
            {
                _activityLogoVis = value;
                NotifyChange("ActivityLogoVis");
            }
        }

        public String ActivityTitle
        {
            get { return _activityTitle; }
            set
            {
                _activityTitle = value;
                NotifyChange("ActivityTitle");
            }
        }

        /// <summary>
        /// Pushes the new address into the attached browser only when it differs from the browser's
        /// current address, so the same page is not reloaded, then notifies bindings.
        /// </summary>
        public Uri WebUri
        {
            get { return _webUri; }
            set
            {
                _webUri = value;

                if (WebBrowser != null && WebBrowser.Url != _webUri)
                    WebBrowser.Url = _webUri;

                NotifyChange("WebUri");
            }
        }

        /// <summary>
        /// Set by the view that hosts the browser; this class never creates one.
        /// </summary>
        public WebBrowser WebBrowser
        {
            get { return _webBrowser; }
            set { _webBrowser = value; }
        }

        #endregion for content activity

        #endregion for bind

        #region acceptmessage from other control

        //接收客户端传递过来的实验下载文件名
        private void AcceptMessage(object undecordefile)
        {
            //切换到服务器中心
            ExServerCmd();

            // Switches to the server center first, which also pauses recording and PVG playback. A
            // non-string parameter becomes null here and is forwarded as null, and
            // ServerCenterControl must already be set.
            var fileName = undecordefile as string;
            //传给服务器中心的选择部分，播放该文件
            _serverCenterControl.AcceptMessage(fileName);
        }

        #endregion
    }
}
