/*
 * Drives one video player for a desktop view and mirrors its state into bindable properties. Open,
 * play, pause, stop, frame-stepping and speed changes from commands and public methods are
 * forwarded to the player; most of them first check VideoPlayCondition, so they do nothing unless
 * a URL is loaded and the player reports that it is playing. The constructor connects the player's
 * and renderer's events to the handlers below. Each rendered frame is converted to a 24-bit bitmap
 * and painted onto the display control. Position and video size are taken from position events
 * only after VideoRefDone sets IsRefDone; the stop and end handlers clear that flag and reset
 * times, speed and filter settings.
 */
namespace QuabeFen
{
    using Soft.Core;
    using Soft.Drawings;
    using Soft.Utils;
    using Soft.VideoBase;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Input;
    using Size = System.Drawing.Size;

    /// <summary>
    /// Each instance creates and owns one VideoPlayer. Dispose releases the player only when it has
    /// a URL set.
    /// </summary>
    public class VideoControlViewModel : ViewModelBase, IDisposable, IFrameFilter, IVideoControl
    {
        /// <summary>
        /// Joins the first four values with no separator, then adds an underscore and the fifth.
        /// SaveImage fills it with day, hour, minute, second and position. For example, day 5, hour
        /// 14, minute 3, second 9 and position 200 give "51439_200".
        /// </summary>
        private const string GifNameFormat = "{0}{1}{2}{3}_{4}";
        private HotKeyControl _hotKeyControl = null;
        private IVideoPlayer _videoPlayer = null;
        private IDisplayControl _displayControl;
        private string _fileName;
        private bool _isPlaying;
        private System.Windows.UIElement _sliderControl;
        private MainWindowViewModel _mainWindowViewModel;
        /// <summary>
        /// True while the slider is pressed. While it is set, position events do not write
        /// Position, so a drag is not pulled back to the playing frame. The mouse-up command clears
        /// it.
        /// </summary>
        private bool _isMouseDown = false;
        private ICommand _pauseCmd;
        private ICommand _stopCmd;
        private ICommand _playCmd;
        private ICommand _openCmd;
        private ICommand _beforeCmd;
        private ICommand _nextCmd;
        private ICommand _slowCmd;
        private ICommand _speedCmd;
        private ICommand _mouseDownCmd;
        private ICommand _mouseUpCmd;
        public event EventHandler VideoStopped;
        public event EventHandler VideoEnded;
        public event EventHandler VideoRefDone;
        /// <summary>
        /// Raised at the end of a position event only once IsRefDone is true, after Position and,
        /// if needed, the cached video size have been updated.
        /// </summary>
        public event EventHandler<VideoPositionChangedEventArgs> VideoPotionChanged;
        #region Render Params
        public FrameFilterViewModel FrameFilterModel { get; set; }
        public PictureBox ShowImage { get { return _displayControl.Image; } }
        public IVideoPlayer Provider { get { return _videoPlayer; } }
        /// <summary>
        /// Returns the same renderer object as ImageFilter, so a change through either property
        /// affects both.
        /// </summary>
        public RenderParams RenderParams { get { return _videoPlayer.Renderer.RenderParams; } }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnVideoPostionChanged(VideoPositionChangedEventArgs e)
        {
            // Each OnVideo... helper raises its event with this instance as sender and does
            // nothing when no handler is attached.
            if (VideoPotionChanged != null)
            {
                VideoPotionChanged(this, e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnVideoRefDone(EventArgs e)
        {
            if (VideoRefDone != null)
            {
                VideoRefDone(this, e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnVideoEnded(EventArgs e)
        {
            if (VideoEnded != null)
            {
                VideoEnded(this, e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnVideoStoped(EventArgs e)
        {
            if (VideoStopped != null)
            {
                VideoStopped(this, e);
            }
        }
        public RenderParams ImageFilter
        {
            get
            {
                return this._videoPlayer.Renderer.RenderParams;
            }
        }

        /// <summary>
        /// 播放位置;
        /// </summary>
        public int Position
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _position;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _position = value;
                NotifyChange("Position");
            }
        }
        private int _position;
        /// <summary>
        /// 总时间;00:00:00
        /// </summary>
        public string TotalTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _totalTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _totalTime = value;
                NotifyChange("TotalTime");
            }
        }
        private string _totalTime = "00:00:00";

        /// <summary>
        /// 当前时间;
        /// </summary>
        public string CurrentTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _currentTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _currentTime = value;
                NotifyChange("CurrentTime");
            }
        }
        private string _currentTime = "00:00:00";
        /// <summary>
        /// 视频总帧数;
        /// </summary>
        public int FrameCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _frameCount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _frameCount = value;
                NotifyChange("FrameCount");
            }
        }
        /// <summary>
        /// Keeps 100 until VideoRefDone replaces it with the player's frame count.
        /// </summary>
        private int _frameCount = 100;
        /// <summary>
        /// 标记是否已经获取文件信息
        /// </summary>
        public bool IsRefDone
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isrefDone; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isrefDone = value;
                NotifyChange("IsRefDone");
            }
        }
        /// <summary>
        /// Set by VideoRefDone and cleared by the stop and end handlers. Position events ignore
        /// Position and size data while it is false.
        /// </summary>
        private bool _isrefDone;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPostion(int postion)
        {
            // Seeking is ignored unless a video is loaded and playing. The player, the bound
            // Position and CurrentTime are updated together. For example, position 750 at an
            // ActualRate of 25 gives 750 / 25 = 30 seconds, which is cast to int before
            // formatting.
            if (VideoPlayCondition())
            {
                _videoPlayer.Position = postion;
                Position = postion;
                CurrentTime = StringUtil.SecondsChangeTohhmmss((int)(Position / this.Provider.ActualRate));
            }
        }
        /// <summary>
        /// 播放速率;
        /// </summary>
        public int SpeedState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _speedType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _speedType = value;
                _speedShow = SpeedTypeToShow();
                NotifyChange("SpeedState");
            }
        }
        /// <summary>
        /// 播放速度状态;
        /// </summary>
        private int _speedType = 4;
        /// <summary>
        /// 播放的速度;
        /// </summary>
        public string SpeedShow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _speedShow; }
        }
        private string _speedShow = "1.0";

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string SpeedTypeToShow()
        {
            string speedShow = "1.0";
            switch (_speedType)
            {
                case (int)SpeedType.XS16: speedShow = "1/16"; break;
                case (int)SpeedType.XS8: speedShow = "1/8"; break;
                case (int)SpeedType.XS4: speedShow = "1/4"; break;
                case (int)SpeedType.XS2: speedShow = "1/2"; break;
                case (int)SpeedType.X: speedShow = "1.0"; break;
                case (int)SpeedType.XF2: speedShow = "2.0"; break;
                case (int)SpeedType.XF4: speedShow = "4.0"; break;
                case (int)SpeedType.XF8: speedShow = "8.0"; break;
                case (int)SpeedType.XF16: speedShow = "16.0"; break;
            }
            return speedShow;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Slow()
        {
            if (VideoPlayCondition())
            {
                // XS16 is the lowest state. At that state the call returns without touching the
                // player; otherwise it lowers the state and applies the new speed.
                if (_speedType == (int)SpeedType.XS16)
                {
                    return;
                }
                else
                {
                    SpeedState -= 1;
                    SetPlayerSpeed(_videoPlayer, (SpeedType)this._speedType);
                }
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Speed()
        {
            if (VideoPlayCondition())
            {
                // XF16 is the highest state. At that state the call returns; otherwise it raises
                // the state and applies the new speed.
                if (_speedType == (int)SpeedType.XF16)
                {
                    return;
                }
                else
                {
                    SpeedState += 1;
                    SetPlayerSpeed(_videoPlayer, (SpeedType)this._speedType);
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetPlayerSpeed(IVideoPlayer player, SpeedType type)
        {
            // Slow states lower the playback rate, XF2 and XF4 raise it, and XF8 and XF16 keep the
            // actual rate but set PlaybackSpeed to 8 or 16. Every branch assigns both values, so
            // switching states never leaves an old PlaybackSpeed behind.
            switch (type)
            {
                case SpeedType.XS16:
                    {
                        // A reduced rate is kept at or above 1.0. At 25 fps, 25 / 16 = 1.5625 is
                        // used; at 10 fps, 10 / 16 = 0.625 is clamped to 1.0.
                        player.PlaybackRate = (this.Provider.ActualRate / 16.0f) >= 1.0f ? this.Provider.ActualRate / 16.0f : 1.0f;
                        player.PlaybackSpeed = 1;
                    }
                    break;
                case SpeedType.XS8:
                    {
                        player.PlaybackRate = (this.Provider.ActualRate / 8.0f) >= 1.0f ? this.Provider.ActualRate / 8.0f : 1.0f;
                        player.PlaybackSpeed = 1;
                    }
                    break;
                case SpeedType.XS4:
                    {
                        player.PlaybackRate = (this.Provider.ActualRate / 4.0f) >= 1.0f ? this.Provider.ActualRate / 4.0f : 1.0f;
                        player.PlaybackSpeed = 1;
                    }
                    break;
                case SpeedType.XS2:
                    {
                        player.PlaybackRate = (this.Provider.ActualRate / 2.0f) >= 1.0f ? this.Provider.ActualRate / 2.0f : 1.0f;
                        player.PlaybackSpeed = 1;
                    }
                    break;
                case SpeedType.X:
                    {
                        // Reads ActualRate from the player argument rather than Provider. Every
                        // caller in this class passes _videoPlayer, so both are the same object.
                        player.PlaybackRate = player.ActualRate;
                        player.PlaybackSpeed = 1;
                    }
                    break;
                case SpeedType.XF2:
                    {
                        player.PlaybackRate = this.Provider.ActualRate * 2.0f;
                        player.PlaybackSpeed = 1;
                    }
                    break;
                case SpeedType.XF4:
                    {
                        player.PlaybackRate = this.Provider.ActualRate * 4.0f;
                        player.PlaybackSpeed = 1;
                    }
                    break;
                case SpeedType.XF8:
                    {
                        // XF8 and XF16 reset the rate to the actual frame rate and multiply
                        // through PlaybackSpeed instead.
                        player.PlaybackRate = this.Provider.ActualRate;
                        player.PlaybackSpeed = 8;
                    }
                    break;
                case SpeedType.XF16:
                    {
                        player.PlaybackRate = this.Provider.ActualRate;
                        player.PlaybackSpeed = 16;
                    }
                    break;
            }
        }
        /// <summary>
        /// 帧/s;
        /// </summary>
        public float FrameRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _frameRate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _frameRate = value;
                NotifyChange("FrameRate");
            }
        }
        private float _frameRate;
        #endregion

        #region globel events
        public event EventHandler ClearViewMarkInfoEventHandle;
        public event EventHandler UpdateDetailFeatureEventHandle;
        #endregion
        /// <summary>
        /// Cached frame size. It stays empty until OpenPlay, VideoRefDone or the first position
        /// event with a non-empty player size fills it.
        /// </summary>
        private Size _videoSize = Size.Empty;
        public Size VideoSize
        {
            get { return _videoSize; }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VideoControlViewModel(MainWindowViewModel mainoper, IDisplayControl displayControl)
        {
            // Only the display control is checked here; mainoper is stored as given.
            if (displayControl == null)
            {
                throw new NoNullAllowedException("不正确的参数定义");
            }
            _mainWindowViewModel = mainoper;
            _displayControl = displayControl;
            // The display's VideoAdded event, and the player's and renderer's events, are wired
            // before the window handle is assigned, so handlers are in place before the player
            // gets its output window.
            this._displayControl.VideoAdded += new EventHandler<VideoAddedEventArgs>(DisplayControl_VideoAdded);
            this._videoPlayer = new VideoPlayer(0);
            this._videoPlayer.AudioEnabled = true;
            this._videoPlayer.Renderer.FrameRendering += new EventHandler<FrameFeedbackEventArgs>(Renderer_FrameRendering);
            this._videoPlayer.VideoStopped += new EventHandler(VideoPlayer_VideoStoped);
            this._videoPlayer.VideoEnded += new EventHandler(VideoPlayer_VideoEnded);
            this._videoPlayer.VideoPaused += new EventHandler<VideoPausedEventArgs>(VideoPlayer_VideoPaused);
            this._videoPlayer.VideoRefDone += new EventHandler<VideoIsSegementPlayEventArgs>(VideoPlayer_VideoRefDone);
            this._videoPlayer.VideoPositionChanged += new EventHandler<VideoPositionChangedEventArgs>(VideoPlayer_VideoPositionChanged);
            this._videoPlayer.Renderer.FrameAspectRatioChanged += new EventHandler<FrameAspectRatioChangedEventArgs>(Renderer_FrameAspectRatioChanged);
            this._videoPlayer.WindowHandle = displayControl.Wndhandle;
            // Commands are built before HotKeyControl receives this instance, so they already
            // exist if it uses them.
            InitCommand();
            this._hotKeyControl = new HotKeyControl(this);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Renderer_FrameRendering(Object sender, FrameFeedbackEventArgs e)
        {
            // A new 24-bit bitmap the size of the frame is made for every frame and released by
            // the using block after drawing.
            using (Bitmap bmp = new Bitmap(e.Data.Width, e.Data.Height, PixelFormat.Format24bppRgb))
            {
                BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
                // RGB_32 frames are repacked to 24 bits. I420 and YUV2 both go through
                // Yv12UVToRgb24Downward, while YV12 uses Yv12ToRgb24Downward.
                switch (e.Data.ChromaType)
                {
                    case ChromaType.RGB_32:
                        {
                            // The 32-bit pixels are converted into the locked 24-bit bitmap area.
                            Soft.Utils.YuvUtil_V2.Rgb32ToRgb24(e.Data.Buffer, bmpData.Scan0, bmp.Width, bmp.Height);
                            break;
                        }
                    case ChromaType.RGB_565:
                        {
                            break;
                        }
                    case ChromaType.RGB_1555:
                        {
                            break;
                        }
                    case ChromaType.RGB_888:
                        {
                            break;
                        }
                    case ChromaType.ARGB_8888:
                        {
                            break;
                        }
                    case ChromaType.ARGB_1555:
                        {
                            break;
                        }
                    case ChromaType.ARGB_4444:
                        {
                            break;
                        }
                    case ChromaType.I420:
                        {
                            Soft.Utils.YuvUtil_V2.Yv12UVToRgb24Downward(e.Data.Buffer, bmpData.Scan0, bmp.Width, bmp.Height);
                            break;
                        }
                    case ChromaType.YV12:
                        {
                            Soft.Utils.YuvUtil_V2.Yv12ToRgb24Downward(e.Data.Buffer, bmpData.Scan0, bmp.Width, bmp.Height);
                            break;
                        }
                    case ChromaType.YUV2:
                        {
                            Soft.Utils.YuvUtil_V2.Yv12UVToRgb24Downward(e.Data.Buffer, bmpData.Scan0, bmp.Width, bmp.Height);
                            break;
                        }
                    case ChromaType.YYUV:
                        {
                            break;
                        }
                    case ChromaType.YUYV:
                        {
                            break;
                        }
                }
                // The bits must be unlocked before the bitmap can be drawn.
                bmp.UnlockBits(bmpData);
                // Paints straight onto the picture box surface, scaled to its client rectangle.
                // The frame is not stored in Image or BackgroundImage, so a repaint of the control
                // draws over it.
                using (Graphics g = _displayControl.Image.CreateGraphics())
                {
                    g.DrawImage(bmp, _displayControl.Image.ClientRectangle);
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisplayControl_VideoAdded(object sender, VideoAddedEventArgs e)
        {
            // Only the first file in the list is opened; an empty list does nothing.
            foreach (var item in e.VideoList)
            {
                OpenPlay(item);
                break;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool VideoPlayCondition()
        {
            // Returns true only when a URL is set and the player reports that it is playing.
            // Pause, frame stepping, speed changes and seeking all depend on this check.
            if (string.IsNullOrEmpty(Provider.Url) == true || Provider.IsPlaying == false)
            {
                return false;
            }
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VideoPlayer_VideoPositionChanged(Object sender, VideoPositionChangedEventArgs e)
        {
            //显示当前播放时间;
            CurrentTime = StringUtil.SecondsChangeTohhmmss((int)(e.Position / Provider.ActualRate));
            // CurrentTime is updated even before file information arrives; everything below waits
            // for IsRefDone.
            if (IsRefDone == false)
            {
                //如果还没有获取过文件信息;
                return;
            }
            // Skipped during a slider drag so the thumb stays where the user holds it.
            if (_isMouseDown == false)
            {
                Position = e.Position;
            }
            // Captures the size once, the first time the player reports a non-empty size while the
            // cache is still empty, and tells the main window's operation model that VideoSize
            // changed.
            if (_videoSize == Size.Empty && _videoPlayer.VideoSize != Size.Empty)
            {
                _videoSize = _videoPlayer.VideoSize;
                _mainWindowViewModel.OperationModel.NotifyChange("VideoSize");
            }
            OnVideoPostionChanged(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveImage(int postion)
        {
            // Acts only for positions 151 to 219. Within that range it saves the renderer's
            // current bitmap under HDResult/ in a path built from the current time and the
            // position.
            if (postion > 150 && postion < 220)
            {
                string name = string.Format(GifNameFormat
                                                , DateTime.Now.Day
                                                , DateTime.Now.Hour
                                                , DateTime.Now.Minute
                                                , DateTime.Now.Second
                                                , postion);
                string dir = string.Format(@"{0}{1}{2}", @"HDResult/", name, "/");
                Bitmap b = this.Provider.Renderer.GetBitmap();
                b.Save(dir);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VideoPlayer_VideoRefDone(Object sender, VideoIsSegementPlayEventArgs e)
        {
            // Marks file information as available, then copies frame count, frame rate, duration
            // in whole seconds and video size from the player.
            IsRefDone = true;
            //获取视频播放文件的信息;
            FrameCount = Provider.FrameCount;
            FrameRate = Provider.ActualRate;
            TotalTime = StringUtil.SecondsChangeTohhmmss((int)this._videoPlayer.Duration);
            FrameCount = this._videoPlayer.FrameCount;
            if (_videoPlayer.VideoSize != Size.Empty)
            {
                _videoSize = _videoPlayer.VideoSize;
            }
            // Raised with null sender and null arguments, so handlers must not rely on either.
            if (UpdateDetailFeatureEventHandle != null)
            {
                UpdateDetailFeatureEventHandle(null, null);
            }
            OnVideoRefDone(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VideoPlayer_VideoEnded(Object sender, EventArgs e)
        {
            //播放完毕。
            Position = 0;
            CurrentTime = "00:00:00";
            TotalTime = "00:00:00";
            IsRefDone = false;
            // The end of playback returns to normal speed, and that speed is applied to the player
            // so the next file does not start at the old rate.
            SpeedState = (int)SpeedType.X;
            SetPlayerSpeed(_videoPlayer, (SpeedType)this._speedType);
            this.ShowImage.BackgroundImage = null;
            this.ShowImage.Refresh();
            this._displayControl.IsShowBackImage = true;
            IsPlaying = false;
            ResetRenderParams();
            // Subscribers are notified last, so they see the reset times, flags and filter values.
            OnVideoEnded(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ResetRenderParams()
        {
            // FrameFilterModel must be assigned before a video stops or ends, because this method
            // writes to it without a check. The numeric defaults are set first, then the filter
            // toggles below are switched off.
            FrameFilterModel.Light = 0;
            FrameFilterModel.Contrast = 10;
            FrameFilterModel.Hue = 0;
            FrameFilterModel.Saturation = 0;
            FrameFilterModel.Gray = 0;
            FrameFilterModel.Blur = 7;

            FrameFilterModel.BlockDegree = 0;
            FrameFilterModel.ColorBanlance = 140;
            FrameFilterModel.IgnoreNoiseDegree = 200;
            FrameFilterModel.IgnoreFogDegree = 200;
            FrameFilterModel.RatioX = 0.5;
            FrameFilterModel.RatioY = 0.5;
            FrameFilterModel.K1 = 0;
            FrameFilterModel.K2 = 0;
            FrameFilterModel.P1 = 0;
            FrameFilterModel.P2 = 0;

            FrameFilterModel.IsUseBlockDegree = false;
            FrameFilterModel.IsUseBlur = false;
            FrameFilterModel.IsUseClearFuzzy = false;
            FrameFilterModel.IsUseColorBalance = false;
            FrameFilterModel.IsUseCorrect = false;
            FrameFilterModel.IsUseEnhance = false;
            FrameFilterModel.IsUseFogDegree = false;
            FrameFilterModel.IsUseInverseColor = false;
            FrameFilterModel.IsUseNoiseDegree = false;
            FrameFilterModel.IsUseSharp = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Renderer_FrameAspectRatioChanged(Object sender, FrameAspectRatioChangedEventArgs e)
        {
            // Passes the renderer's new aspect ratio to the display so it can adjust its layout.
            _displayControl.SetDisplayAspectRatio(e.AspectRatio);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VideoPlayer_VideoStoped(Object sender, EventArgs e)
        {
            // Mirrors the end handler: it clears position, times and IsRefDone, returns speed to
            // X, shows the background image and resets the filters before raising VideoStopped.
            Position = 0;
            CurrentTime = "00:00:00";
            TotalTime = "00:00:00";
            IsRefDone = false;
            this.ShowImage.Refresh();
            IsPlaying = false;
            this.SpeedState = (int)SpeedType.X;
            SetPlayerSpeed(_videoPlayer, (SpeedType)this._speedType);
            this.ShowImage.BackgroundImage = null;
            this._displayControl.IsShowBackImage = true;
            IsPlaying = false;
            ResetRenderParams();
            OnVideoStoped(e);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VideoPlayer_VideoPaused(Object sender, VideoPausedEventArgs e)
        {
            // The current frame is kept as the background image and the picture box is re-enabled,
            // so a still frame stays visible while paused.
            this.ShowImage.BackgroundImage = this._videoPlayer.Renderer.GetBitmap();
            this.ShowImage.Enabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitCommand()
        {
            // Each button command ignores its parameter, except Play.
            this._pauseCmd = new DelegateCommand(o => Pause());
            this._stopCmd = new DelegateCommand(o => Stop());
            // The Play command parameter must be a bool; any other value fails on the cast.
            this._playCmd = new DelegateCommand(o => PlayOrPause((bool)o));
            this._beforeCmd = new DelegateCommand(o => PrevFrame());
            this._nextCmd = new DelegateCommand(o => NextFrame());
            this._slowCmd = new DelegateCommand(o => Slow());
            this._speedCmd = new DelegateCommand(o => Speed());
            // The slider commands come from AttachedCommandBehavior and pass their parameter as
            // the sender argument.
            this._mouseDownCmd = new AttachedCommandBehavior.DelegateCommand(Slider_MouseDown);
            this._mouseUpCmd = new AttachedCommandBehavior.DelegateCommand(Slider_MouseUp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OpenPlay(string filename)
        {
            // The file name is stored before the open is checked, so Url and PlayOrPause see it
            // even if the open fails. On failure nothing else changes.
            this._fileName = filename;
            this.Provider.Open(_fileName);
            if (this.Provider.Status == VideoStatus.Success)
            {
                this.SpeedState = (int)SpeedType.X;
                SetPlayerSpeed(_videoPlayer, (SpeedType)this._speedType);
                this._displayControl.CloseFigure();
                this.Provider.Play();
                // Blocks the calling thread for 100 ms after Play before reading VideoSize.
                Thread.Sleep(100);
                _videoSize = Provider.VideoSize;
                if (ClearViewMarkInfoEventHandle != null)
                {
                    ClearViewMarkInfoEventHandle(null, null);
                }
                // The display hides its back image, the picture box is disabled while playing, and
                // focus returns to the main window.
                this._displayControl.IsShowBackImage = false;
                IsPlaying = true;
                this.ShowImage.Enabled = false;
                System.Windows.Application.Current.MainWindow.Focus();
                Wizard.RunUsing();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PlayOrPause(bool ispause)
        {
            // Without an opened file name, the flag is forced to false and nothing else happens.
            if (string.IsNullOrEmpty(_fileName))
            {
                IsPlaying = false;
                return;
            }
            // A true argument resumes playback: the picture box is disabled, the display figure is
            // closed and the back image is hidden. A false argument pauses.
            if (ispause)
            {
                this.ShowImage.Enabled = false;
                this._displayControl.CloseFigure();
                Play();
                this._displayControl.IsShowBackImage = false;
            }
            else
            {
                Pause();
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Play()
        {
            // Playback starts only when the player has a URL.
            if (string.IsNullOrEmpty(Provider.Url) == false)
            {
                Provider.Play();
                IsPlaying = true;
            }
        }
        /// <summary>
        /// 播放上一帧;
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrevFrame()
        {
            if (VideoPlayCondition())
            {
                // Stepping one frame leaves the player stopped on that frame, so IsPlaying is
                // cleared.
                Provider.PrevFrame();
                IsPlaying = false;
            }
        }
        /// <summary>
        /// 播放下一帧;
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NextFrame()
        {
            if (VideoPlayCondition())
            {
                Provider.NextFrame();
                IsPlaying = false;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Pause()
        {
            if (VideoPlayCondition())
            {
                Provider.Pause();
                IsPlaying = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
            // Only a loaded, playing player is stopped. The state reset happens later in the
            // VideoStopped handler.
            if (string.IsNullOrEmpty(Provider.Url) == false)
            {
                if (Provider.IsPlaying == true)
                {
                    Provider.Stop();
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // The player is released only when it has a URL.
            if (string.IsNullOrEmpty(Provider.Url) == false)
            {
                ((System.IDisposable)Provider).Dispose();
            }
        }


        /// <summary>
        /// 滑块左键按下时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Slider_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Tunnelling mouse-down on the slider starts a drag. The matching mouse-up command
            // ends it.
            _isMouseDown = true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Slider_MouseDown(object sender)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Slider_MouseUp(object sender)
        {
            // The command parameter must print as an integer frame position, or int.Parse throws.
            // Only the player is seeked here; Position follows on the next position event.
            _isMouseDown = false;
            _videoPlayer.Position = int.Parse(sender.ToString());
        }

        #region properties

        public HotKeyControl HotKeyCtrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._hotKeyControl;
            }
        }
        /// <summary>
        /// 播放进度条滑动，此处为进度条控件;
        /// </summary>
        public UIElement Slider
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._sliderControl;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._sliderControl = value;
                // The handler is registered with handledEventsToo set to true, so it runs even if
                // the slider marks the mouse-down as handled.
                this._sliderControl.AddHandler(UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(Slider_PreviewMouseDown), true);
            }
        }
        public string Url
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _fileName;
            }
        }
        /// <summary>
        /// This view-model flag is set by the methods here and is separate from Provider.IsPlaying,
        /// which VideoPlayCondition reads.
        /// </summary>
        public bool IsPlaying
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isPlaying;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isPlaying = value;
                this.NotifyChange("IsPlaying");
            }
        }
        /// <summary>
        /// 暂停;
        /// </summary>
        public ICommand PauseCmd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._pauseCmd;
            }
        }
        /// <summary>
        /// 停止播放;
        /// </summary>
        public ICommand StopCmd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._stopCmd;
            }
        }
        /// <summary>
        /// 播放;
        /// </summary>
        public ICommand PlayCmd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._playCmd;
            }
        }
        /// <summary>
        /// 选择文件;
        /// </summary>
        public ICommand OpenCmd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._openCmd;
            }
        }
        /// <summary>
        /// 前一帧;
        /// </summary>
        public ICommand BeforeCmd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._beforeCmd;
            }
        }
        /// <summary>
        /// 后一帧;
        /// </summary>
        public ICommand NextCmd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._nextCmd;
            }
        }
        /// <summary>
        /// 减速;
        /// </summary>
        public ICommand SlowCmd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._slowCmd;
            }
        }
        /// <summary>
        /// 加速;
        /// </summary>
        public ICommand SpeedCmd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._speedCmd;
            }
        }
        /// <summary>
        /// 拖动实时数据响应点击;
        /// </summary>
        public ICommand MouseDownCmd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._mouseDownCmd;
            }
        }
        /// <summary>
        /// 拖动实时数据响应点击;
        /// </summary>
        public ICommand MouseUpCmd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._mouseUpCmd;
            }
        }

        #endregion

    }
}
