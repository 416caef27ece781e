/*
 * A Windows Forms control that shows up to MaxWindows video display windows above a play bar
 * panel. Each window index is bound to the player at the same index in basePlayers, and Provider
 * is the player at the selected index. Setting WindowMode allocates players, then adds or removes
 * display windows and binds or unbinds their handles. The nested player lists call the On* methods
 * below, and those methods raise the public events. Key presses listed in Hotkeys go to the play
 * bar, and SetPlayerSpeed turns a speed step into a playback rate and a speed factor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Soft.Core;
using Soft.Logging;
using Soft.Utils;
using Soft.VideoBase;

namespace Soft.Video.Windows
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public partial class MediaPlayerBase : UserControl
    {
        /// <summary>
        /// Sizes abLoopPositions and abLoopFlags, so any window index used with the AB loop members
        /// must stay below 25.
        /// </summary>
        internal static readonly int MaxWindows = 25;
        private const int SegmentCount = 4;

        /// <summary>
        /// Player list indexed by window index. Provider, SetDisplayWindows and the AB loop methods
        /// all use the same index as windowContainer.MediaDisplayWindows.
        /// </summary>
        internal InnerPlayerListBase basePlayers;
        /// <summary>
        /// Holds the display windows. SetDisplayWindows grows or shrinks it to match the player
        /// count.
        /// </summary>
        protected MediaWindowContainer windowContainer;
        protected int playBarHeight;
        protected bool fullScreen;
        protected bool globalEnabled;
        private MediaParameter frmParameters;
        private IMediaParameter controlParameters;
        private FullScreenForm fullScreenForm;
        private MediaPlayControlBase mediaPlayBar;

        protected System.Windows.Forms.Panel sliderPanel;
        protected System.Windows.Forms.Panel windowsPanel;

        /// <summary>
        /// In this code it is assigned only in windowContainer_SelectedWindowChanged. Provider,
        /// SelectedDisplayWindow, ClosePlay(false) and the AbLoop properties all read it.
        /// </summary>
        protected int selectedIndex = 0;
        protected bool showOverlayBar = true; //指示是否在窗口上显示播放控制栏。

        internal int memorySize = 30;

        /// <summary>
        /// 片断复读起点和末点帧位置数组。
        /// </summary>
        private MediaAbLoopPosition[] abLoopPositions = new MediaAbLoopPosition[MaxWindows];
        /// <summary>
        /// Opaque gray, the same value as the DefaultValue "ff666666" on
        /// NormalDisplayWindowBorderColor.
        /// </summary>
        private Color normalDisplayWindowBorderColor = Color.FromArgb(0xff, 0x66, 0x66, 0x66);
        private Color hoverDisplayWindowBorderColor = Color.Yellow;
        private Color pressDisplayWindowBorderColor = Color.White;

        private bool autoD3DEnabled = true;
        private MultWindowMode windowMode = MultWindowMode.Normal;

        /// <summary>
        /// 片断复读标记
        /// </summary>
        private BitArray abLoopFlags = new BitArray(MaxWindows);

        /// <summary>
        /// Read only when FullScreenForm creates its form, so setting IsFullHidePlayBar after the
        /// first full-screen use does not reach the form that already exists.
        /// </summary>
        private bool _isFullHidePlayBar = true;
        private bool _audioEnabled = false;

        private bool enableHotKey = true;
        /// <summary>
        /// Checked by ProcessCmdKey; only keys it contains are routed to the play bar.
        /// </summary>
        private HotKeySettings hotkeys = HotKeySettings.Default;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// IsGlobalFrameOper is cleared first, and InitializeComponent then creates the slider and
        /// windows panels that MediaPlayBar, WindowContainer and the full-screen handlers attach
        /// controls to.
        /// </summary>
        public MediaPlayerBase()
        {
            IsGlobalFrameOper = false;
            InitializeComponent();
        }

        /// <summary>
        /// 播放器全局标志位
        /// </summary>
        public bool GlobalEnabled
        {
            get { return globalEnabled; }
            set { globalEnabled = value; }
        }

        /// <summary>
        /// Reads the URL of Provider, so it follows the selected window and changes when the
        /// selection changes.
        /// </summary>
        public string MediaUrl
        {
            get { return Provider.Url; }
        }

        #region 复读

        /// <summary>
        /// 复读配置
        /// </summary>
        public MediaAbLoopPosition[] AbLoopPositions
        {
            get { return abLoopPositions; }
        }

        /// <summary>
        /// 标记是否为复读模式
        /// </summary>
        public BitArray AbLoopFlags
        {
            get { return abLoopFlags; }
        }

        #endregion 复读

        #region 播放与渲染

        /// <summary>
        /// Gets or sets value the user-selected display window layout.
        /// </summary>
        [Browsable(false)]
        public MultWindowMode WindowMode
        {
            get { return windowMode; }
            // The enum's integer value is passed as the window count, so each MultWindowMode
            // member's numeric value is the number of windows it shows. The picture-in-picture
            // setting is applied again after the player list may have been reallocated. The field
            // is stored last, so an exception while rebuilding leaves the old mode recorded.
            set
            {
                if (value != windowMode)
                {
                    SetDisplayWindows((int)value);
                    basePlayers.SetIsEnablePipShow(pipShowEnable);
                    windowMode = value;
                }
            }
        }

        /// <summary>
        /// 支持画中画模式
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PipShowEnable
        {
            get { return pipShowEnable; }
            set
            {
                pipShowEnable = value;
                // Pushed to the player list immediately, and WindowMode pushes it again after
                // every layout change.
                basePlayers.SetIsEnablePipShow(pipShowEnable);

            }
        }

        /// <summary>
        /// 支持全屏下隐藏播放栏
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsFullHidePlayBar
        {
            set { _isFullHidePlayBar = value; }
        }

        /// <summary>
        /// Gets or sets a value, the video displayed is fill the render region.
        /// <para>Set this property to <code>true</code> to play video, the image will be displayed stretch in out of display region.</para>
        /// </summary>
        public bool AutoD3DEnabled
        {
            get { return autoD3DEnabled; }
            set
            {
                // Only a real change walks the players, so setting the same value again does not
                // touch each renderer.
                if (value != autoD3DEnabled)
                {
                    foreach (IVideoPlayer player in basePlayers)
                    {
                        player.Renderer.AutoRenderEnabled = value;
                    }
                    autoD3DEnabled = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the new media control bar service to use.
        /// </summary>
        public MediaPlayControlBase MediaPlayBar
        {
            get { return mediaPlayBar; }
            set
            {
                // The old bar is removed and disposed before the new one is docked, so this
                // control owns any bar assigned here. Suspending layout lets the remove and the
                // add cause one layout pass instead of two.
                if (value != mediaPlayBar)
                {
                    sliderPanel.SuspendLayout();
                    if (mediaPlayBar != null)
                    {
                        sliderPanel.Controls.Remove(mediaPlayBar);
                        mediaPlayBar.Dispose();
                        mediaPlayBar = null;
                    }


                    if (value != null)
                    {
                        mediaPlayBar = value;
                        mediaPlayBar.Dock = DockStyle.Fill;
                        sliderPanel.Controls.Add(mediaPlayBar);
                    }
                    sliderPanel.ResumeLayout();
                }
            }
        }

        public MediaPlayControlBase PositionSlider
        {
            get { return mediaPlayBar; }
            set
            {
                // Works like MediaPlayBar, except that the replaced bar is only removed from the
                // panel and is not disposed, so whoever created it still owns it.
                if (value != mediaPlayBar)
                {
                    sliderPanel.SuspendLayout();
                    if (mediaPlayBar != null)
                    {
                        sliderPanel.Controls.Remove(mediaPlayBar);
                    }
                    if (value != null)
                    {
                        mediaPlayBar = value;
                        mediaPlayBar.Dock = DockStyle.Fill;
                        sliderPanel.Controls.Add(mediaPlayBar);
                    }
                    sliderPanel.ResumeLayout();
                }
            }
        }

        /// <summary>
        /// Gets the selected media display window index.
        /// </summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
        }

        /// <summary>
        /// 播放栏高度
        /// </summary>
        public int PlayBarHeight
        {
            get { return playBarHeight; }
        }

        #endregion 播放与渲染

        #region 事件

        /// <summary>
        /// 媒体打开后触发此事件
        /// </summary>
        public event EventHandler<VideoOpenedEventArgs> MediaOpened;
        /// <summary>
        /// 媒体开始播放后触发此事件
        /// </summary>
        public event EventHandler<VideoStartedEventArgs> MediaStarted;
        /// <summary>
        /// 媒体暂停时触发此事件
        /// </summary>
        public event EventHandler<VideoPausedEventArgs> MediaPaused;
        /// <summary>
        /// 媒体恢复播放后触发此事件
        /// </summary>
        public event EventHandler<MediaPlayerEventArgs> MediaResumed;
        /// <summary>
        /// 媒体停止播放后触发此事件
        /// </summary>
        public event EventHandler<MediaPlayerEventArgs> MediaStoped;
        /// <summary>
        /// 播放器播放到媒体结尾时触发此事件
        /// </summary>
        public event EventHandler<MediaPlayerEventArgs> MediaEnded;
        /// <summary>
        /// 媒体解码停止后触发此事件
        /// </summary>
        public event EventHandler<MediaPlayerEventArgs> MediaDecodeStoped;
        /// <summary>
        /// 媒体展示窗口发发生更改时触发
        /// </summary>
        public event EventHandler<MediaPlayerEventArgs> SelectedMediaDisplayWindowChanged;
        /// <summary>
        /// 媒体文件拖动并释放发生时触发
        /// </summary>
        public event EventHandler<MediaDragDropedEventArgs> MediaDragDroped;
        /// <summary>
        /// 展示窗口中的播放控制栏发送改变时触发
        /// </summary>
        public event EventHandler<MediaWindowOverlayBarShowingEventArgs> WindowOverlayBarShowing;
        /// <summary>
        /// 复读模式发生变化时引发的事件
        /// </summary>
        public event EventHandler MediaAbLoopChanged;
        /// <summary>
        /// 复读点发生改变后触发
        /// </summary>
        public event EventHandler MediaAbLoopPositionChanged;

        /// <summary>
        /// Raised only through OnMediaRefDone. The OV player list calls it on every ref-done
        /// callback; the plain list does not.
        /// </summary>
        public event EventHandler<MediaPlayerEventArgs> MediaRefDone;

        #endregion

        #region 方法

        /// <summary>
        /// 设置显示窗口的数量，并为新增窗口绑定播放器。
        /// </summary>
        /// <param name="count">窗口数量。</param>
        protected void SetDisplayWindows(int count)
        {
            // Players are allocated before any window is added, so the basePlayers entries indexed
            // in the loops below already exist.
            basePlayers.AllocatePlayer(count);
            // Windows stay suspended, and any maximized window is restored to the grid, so the
            // whole add or remove is laid out once by ResumeWindows(true).
            windowContainer.SuspendWindows();
            windowContainer.MaximizeSelectedMediaDisplayWindow(false);
            int existing = windowContainer.MediaDisplayWindows.Count;
            int difference = count - existing;
            // Example: going from 4 to 9 windows adds 5 and binds players 4 to 8 to the new
            // display handles. Going from 9 to 4 stops players 8 down to 4, clears their handles
            // and removes 5 windows, the last one first.
            if (difference > 0)
            {
                for (int i = 0; i < difference; i++)
                {
                    MediaDisplayWindow window = windowContainer.AddWindow();
                    basePlayers[existing + i].WindowHandle = window.DisplayControl.Handle;
                }
            }
            else if (difference < 0)
            {
                for (int i = 0; i > difference; i--)
                {
                    // The player is stopped and its handle cleared before the window goes, so no
                    // frame of it looks for a window that is no longer there.
                    IVideoPlayer player = basePlayers[existing + i - 1];
                    if (player.IsPlaying)
                        player.Stop();
                    player.WindowHandle = IntPtr.Zero;
                    windowContainer.RemoveWindow();
                }
            }
            windowContainer.ResumeWindows(true);
        }

        /// <summary>
        /// 创建播放器
        /// </summary>
        /// <returns></returns>
        protected internal virtual IVideoPlayer CreateVideoPlayer()
        {
            // Binds the new player to window index 0. Derived controls may override these
            // factories to supply another IVideoPlayer type.
            return new VideoPlayer(0);
        }

        protected internal virtual IVideoPlayer CreateVideoPlayer(int wndindex)
        {
            return new VideoPlayer(wndindex);
        }

        protected internal virtual IVideoPlayer CreateVideoPlayer(int wndindex, bool singleFrameRenderOnPause, int memorySize = 30)
        {
            // The VideoPlayer constructor takes memorySize before singleFrameRenderOnPause, which
            // is the reverse of this method's parameter order.
            return new VideoPlayer(wndindex, memorySize, singleFrameRenderOnPause);
        }

        /// <summary>
        /// 创建控件容器
        /// </summary>
        /// <returns></returns>
        internal virtual MediaWindowContainer CreateWindowContainer()
        {
            // Derived controls may override this factory to supply a different container.
            return new WindowContainer(this);
        }

        /// <summary>
        /// 触发<see cref="MediaOpened"/>事件。
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnMediaOpened(VideoOpenedEventArgs e)
        {
            // Each On* method below calls its handlers synchronously with this control as sender.
            // It runs on whatever thread called it, and an exception from a handler propagates
            // back to that caller.
            if (MediaOpened != null)
            {
                MediaOpened(this, e);
            }
        }

        /// <summary>
        /// 触发<see cref="MediaStarted"/>事件。
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnMediaStarted(VideoStartedEventArgs e)
        {
            if (MediaStarted != null)
            {
                MediaStarted(this, e);
            }
        }

        /// <summary>
        /// 触发<see cref="MediaPaused"/>事件
        /// </summary>
        /// <param name="e"></param> 
        protected virtual void OnMediaPaused(VideoPausedEventArgs e)
        {
            if (MediaPaused != null)
            {
                MediaPaused(this, e);
            }
        }

        /// <summary>
        /// 触发<see cref="MediaResumed"/>事件
        /// </summary>
        /// <param name="e"></param> 
        protected virtual void OnMediaResumed(MediaPlayerEventArgs e)
        {
            if (MediaResumed != null)
            {
                MediaResumed(this, e);
            }
        }

        /// <summary>
        /// 触发<see cref="MediaStoped"/>事件。
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnMediaStoped(MediaPlayerEventArgs e)
        {
            if (MediaStoped != null)
            {
                MediaStoped(this, e);
            }
        }

        /// <summary>
        /// 触发<see cref="MediaEnded"/>事件。
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnMediaEnded(MediaPlayerEventArgs e)
        {
            if (MediaEnded != null)
            {
                MediaEnded(this, e);
            }
        }

        /// <summary>
        /// 触发<see cref="SelectedMediaDisplayWindowChanged"/>事件。
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnSelectedMediaDisplayWindowChanged(MediaPlayerEventArgs e)
        {
            if (SelectedMediaDisplayWindowChanged != null)
            {
                SelectedMediaDisplayWindowChanged(this, e);
            }
        }

        /// <summary>
        /// 触发<see cref="MediaDragDroped"/>事件。
        /// </summary>
        /// <param name="e"></param>
        protected internal virtual void OnMediaDragStoped(MediaDragDropedEventArgs e)
        {
            // Raises MediaDragDroped even though the method name differs. Being protected
            // internal, it can be called from anywhere in this assembly.
            if (MediaDragDroped != null)
            {
                MediaDragDroped(this, e);
            }
        }

        protected virtual void OnMediaDecodeStoped(MediaPlayerEventArgs e)
        {
            if (MediaDecodeStoped != null)
            {
                MediaDecodeStoped(this, e);
            }
        }

        /// <summary>
        /// 触发<see cref="WindowOverlayBarShowing"/>事件。
        /// </summary>
        /// <param name="e"></param>
        internal virtual void OnWindowOverlayBarShowing(MediaWindowOverlayBarShowingEventArgs e)
        {
            if (WindowOverlayBarShowing != null)
            {
                WindowOverlayBarShowing(this, e);
            }
        }

        /// <summary>
        /// 触发<see cref="MediaAbLoopChanged"/> 事件。
        /// </summary>
        protected virtual void OnMediaAbLoopChanged(EventArgs e)
        {
            if (MediaAbLoopChanged != null)
            {
                MediaAbLoopChanged(this, e);
            }
        }

        /// <summary>
        /// 触发<see cref="MediaAbLoopPositionChanged"/> 事件。
        /// </summary>
        protected virtual void OnMediaAbLoopPositionChanged(EventArgs e)
        {
            if (MediaAbLoopPositionChanged != null)
            {
                MediaAbLoopPositionChanged(this, e);
            }
        }

        protected virtual void OnMediaRefDone(MediaPlayerEventArgs e)
        {
            if (MediaRefDone != null)
            {
                MediaRefDone(this, e);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // A key listed in Hotkeys is handed to the play bar and returning true marks it as
            // handled, so child controls never see it. This requires MediaPlayBar to be set
            // whenever hotkeys are enabled. Keys that are not listed follow the default
            // processing.
            if (EnableHotkey && Hotkeys.Contains(keyData))
            {
                MediaPlayBar.ProcessHotkeys(keyData);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected virtual void windowContainer_SelectedWindowChanged(object sender, MediaPlayerSelectedWindowChangedEventArgs e)
        {
            // The index is stored before the play bar and the event are notified, so handlers that
            // read Provider or SelectedIndex already see the newly selected window.
            selectedIndex = e.WindowIndex;
            MediaPlayBar.ChangeWindowSelect(e.Window, e.WindowIndex);

            OnSelectedMediaDisplayWindowChanged(new MediaPlayerEventArgs(e.Window.RealPlayer, e.WindowIndex));
        }

        /// <summary>
        /// Sets the player's rate and speed factor for one speed step. Slow steps divide the
        /// player's own actual rate and keep the factor at 1. Fast steps raise the rate, the
        /// factor or both.
        /// </summary>
        protected internal void SetPlayerSpeed(IVideoPlayer player, SpeedType type, bool isConcentrate = false)
        {
            // Slow steps divide the actual rate and never go below 1. For example, an actual rate
            // of 32 with XS16 gives rate 2, while an actual rate of 8 falls below 1 and is clamped
            // to 1.
            switch (type)
            {
                case SpeedType.XS16:
                    player.PlaybackRate = player.ActualRate / 16 >= 1 ? player.ActualRate / 16 : 1; player.PlaybackSpeed = 1;
                    break;
                case SpeedType.XS8:
                    player.PlaybackRate = player.ActualRate / 8 >= 1 ? player.ActualRate / 8 : 1; player.PlaybackSpeed = 1;
                    break;
                case SpeedType.XS4:
                    player.PlaybackRate = player.ActualRate / 4 >= 1 ? player.ActualRate / 4 : 1; player.PlaybackSpeed = 1;
                    break;
                case SpeedType.XS2:
                    player.PlaybackRate = player.ActualRate / 2 >= 1 ? player.ActualRate / 2 : 1; player.PlaybackSpeed = 1;
                    break;
                case SpeedType.X:
                    player.PlaybackRate = player.ActualRate; player.PlaybackSpeed = 1;
                    break;
                // For every fast step, the rate multiplier times the speed factor equals the step.
                // For example, with an actual rate of 25, XF16 gives rate 50 and factor 8. In
                // concentrate mode, XF2 and XF4 raise only the factor; otherwise XF2 doubles the
                // rate and XF4 doubles both.
                case SpeedType.XF2:
                    if (isConcentrate)
                    {
                        player.PlaybackRate = player.ActualRate; player.PlaybackSpeed = 2;
                    }
                    else
                    {
                        player.PlaybackRate = player.ActualRate * 2;  player.PlaybackSpeed =1;
                    }
                    break;
                case SpeedType.XF4:
                    if (isConcentrate)
                    {
                        player.PlaybackRate = player.ActualRate * 1; player.PlaybackSpeed = 4;
                    }
                    else
                    {
                        player.PlaybackRate = player.ActualRate * 2; player.PlaybackSpeed = 2;
                    }
                    break;
                case SpeedType.XF8:
                    player.PlaybackRate = player.ActualRate * 2; player.PlaybackSpeed = 4;
                    break;
                case SpeedType.XF16:
                    player.PlaybackRate = player.ActualRate * 2; player.PlaybackSpeed = 8;
                    break;
                case SpeedType.XF32:
                    player.PlaybackRate = player.ActualRate; player.PlaybackSpeed = 32;
                    break;
                case SpeedType.XF64:
                    player.PlaybackRate = player.ActualRate; player.PlaybackSpeed = 64;
                    break;
            }
            // Audio stays on only when the player runs at exactly normal speed: factor 1 and rate
            // equal to its actual rate. Every slow or fast step mutes it.
            if (Provider.PlaybackSpeed == 1 && Math.Abs(Provider.PlaybackRate - player.ActualRate) <= 0){
                // Both the check and this assignment act on Provider, the selected window's
                // player. When player belongs to another window, the selected player's audio is
                // what gets switched, and the AudioEnabled property's own field is not updated.
                Provider.AudioEnabled = true;
            }else{
                Provider.AudioEnabled = false;
            }
            
        }

        #endregion

        /// <summary>
        /// Windows Forms docks controls from the last one in the collection to the first. Adding
        /// windowsPanel first and sliderPanel second therefore docks the 85-pixel slider panel at
        /// the bottom before the fill panel takes the space left above it.
        /// </summary>
        private void InitializeComponent()
        {
            this.sliderPanel = new System.Windows.Forms.Panel();
            this.windowsPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // sliderPanel
            // 
            this.sliderPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.sliderPanel.Location = new System.Drawing.Point(0, 401);
            this.sliderPanel.Name = "sliderPanel";
            this.sliderPanel.Size = new System.Drawing.Size(882, 85);
            this.sliderPanel.TabIndex = 1;
            // 
            // windowsPanel
            // 
            this.windowsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.windowsPanel.Location = new System.Drawing.Point(0, 0);
            this.windowsPanel.Name = "windowsPanel";
            this.windowsPanel.Size = new System.Drawing.Size(882, 401);
            this.windowsPanel.TabIndex = 3;
            // 
            // MediaPlayerBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.windowsPanel);
            this.Controls.Add(this.sliderPanel);
            this.Name = "MediaPlayerBase";
            this.Size = new System.Drawing.Size(882, 486);
            this.ResumeLayout(false);

        }
    }
}
