/*
 * Drives a WPF video view: a VideoPlayer is created in the constructor with auto-rendering off, so
 * each decoded frame arrives in Renderer_FrameRendering, is converted to a 24-bit bitmap, frozen
 * and handed to the display control's Image on its dispatcher. Files reach the player through
 * OpenPlay, called directly or from the display control's VideoAdded event. Bound commands map to
 * the play, pause, stop, frame-step and speed methods, most of which act only while the player
 * reports it is playing. Player events update the bound time, position and frame properties and
 * are re-raised to listeners of this view model. Stop and end reset those properties, return speed
 * to the one-times state and restore the language-specific placeholder image. A slider drag flag
 * holds back position updates until the mouse-up command seeks the player.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading;
using System.Data;

using Soft.Core;
using Soft.Utils;
using Soft.VideoBase;
using BraviVel.Model.Common;
using Soft.Video.Windows;
namespace VideoJoin
{
    /// <summary>
    /// 视频播放器ViewModel
    /// </summary>
    public class VideoControlViewModel : ViewModelBase, IDisposable,IVideoControl
    {
        #region 私有变量

        /// <summary>
        /// Created in the constructor with this instance, after the commands exist, and exposed
        /// read-only through HotKeyCtrl.
        /// </summary>
        private readonly HotKeyControl _hotKeyControl;
        /// <summary>
        /// VideoBase（Soft）播放器操作类
        /// </summary>
        private readonly IVideoPlayer _videoPlayer;

        /// <summary>
        /// DisplayControl显示控件
        /// </summary>
        private readonly IDisplayControl _displayControl;

        /// <summary>
        /// 视频文件名
        /// </summary>
        private string _fileName;

        /// <summary>
        /// 播放器是否正在播放
        /// </summary>
        private bool _isPlaying;

        /// <summary>
        /// 第三方滚动条控件
        /// </summary>
        private UIElement _sliderControl;

        /// <summary>
        /// 是否按下鼠标
        /// </summary>
        private bool _isMouseDown = false;

        #region 视频操作命令
        /// <summary>
        /// 暂停命令
        /// </summary>
        private ICommand _pauseCmd;
        /// <summary>
        /// 停止命令
        /// </summary>
        private ICommand _stopCmd;
        /// <summary>
        /// 播放命令
        /// </summary>
        private ICommand _playCmd;
        /// <summary>
        /// 上一帧命令
        /// </summary>
        private ICommand _beforeCmd;
        /// <summary>
        /// 下一帧命令
        /// </summary>
        private ICommand _nextCmd;
        /// <summary>
        /// 慢放命令
        /// </summary>
        private ICommand _slowCmd;
        /// <summary>
        /// 快进命令
        /// </summary>
        private ICommand _speedCmd;
        /// <summary>
        /// 拖拽滚动条鼠标按下命令
        /// </summary>
        private ICommand _mouseDownCmd;
        /// <summary>
        /// 拖拽滚动条鼠标松开命令
        /// </summary>
        private ICommand _mouseUpCmd;
        #endregion

        #region 视频相关事件
        /// <summary>
        /// 视频停止事件
        /// </summary>
        public event EventHandler VideoStopped;

        /// <summary>
        /// 视频播放完成事件
        /// </summary>
        public event EventHandler VideoEnded;

        /// <summary>
        /// 视频初始化事件
        /// </summary>
        public event EventHandler VideoRefDone;

        /// <summary>
        /// 视频进度发生变化事件
        /// </summary>
        public event EventHandler<VideoPositionChangedEventArgs> VideoPotionChanged;
        #endregion

        #region ViewModel绑定属性

        /// <summary>
        /// Player position as last reported or sought; it is divided by ActualRate to get the
        /// seconds shown in CurrentTime, e.g. 750 at a rate of 25 gives 30.
        /// </summary>
        private int _position;

        /// <summary>
        /// Stop and end put both time texts back to StringUtil.DefaultValue, the same text they
        /// hold before any file loads.
        /// </summary>
        private string _totalTime = StringUtil.DefaultValue;

        private string _currentTime = StringUtil.DefaultValue;

        /// <summary>
        /// Holds 100 until a file finishes loading, when VideoRefDone replaces it with the player's
        /// frame count.
        /// </summary>
        private int _frameCount = 100;

        /// <summary>
        /// Set true by VideoRefDone and false on stop or end; position changes reach Position and
        /// listeners only while it is true.
        /// </summary>
        private bool _isrefDone = false;

        /// <summary>
        /// Integer form of the SpeedType state; Slow and Speed step it by one, and SetPlayerSpeed
        /// casts it back to SpeedType.
        /// </summary>
        private int _speedType = (int)SpeedType.X;

        /// <summary>
        /// Kept in step with _speedType by the SpeedState setter, since SpeedShow itself has no
        /// setter.
        /// </summary>
        private string _speedShow = "1X";

        /// <summary>
        /// Copied from the player's ActualRate when loading completes.
        /// </summary>
        private float _frameRate;

        /// <summary>
        /// Read 100 ms after playback starts in OpenPlay and refreshed in VideoRefDone whenever the
        /// player reports a non-empty size.
        /// </summary>
        private System.Drawing.Size _videoSize;


        #endregion

        #endregion

        #region 公共属性
        /// <summary>
        /// 快捷键实现
        /// </summary>
        public HotKeyControl HotKeyCtrl
        {
            get { return _hotKeyControl; }
        }
        /// <summary>
        /// 第三方滚动条
        /// </summary>
        public UIElement Slider
        {
            get { return _sliderControl; }
            set 
            { 
                _sliderControl = value;
                // handledEventsToo is true, so the drag flag is set even when the slider marks the
                // mouse-down as handled; a null value throws here, and each assignment attaches
                // the handler to the element assigned.
                _sliderControl.AddHandler(UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(Slider_PreviewMouseDown), true);
            }
        }


        /// <summary>
        /// 播放文件名（包括完整文件路径）
        /// </summary>
        public string Url { get { return _fileName; } }

        /// <summary>
        /// 是否可以播放
        /// </summary>
        public bool IsPlaying
        {
            get
            {
                return _isPlaying;
            }
            set
            {
                _isPlaying = value;

                // This is the view model's own flag, separate from Provider.IsPlaying, which is
                // what VideoPlayCondition checks.
                this.NotifyChange("IsPlaying");
            }

        }
        #endregion,

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public VideoControlViewModel(IDisplayControl displayControl)
        {
            // A missing display control fails at once, because frames, placeholder images and
            // aspect ratio changes are all sent to it.
            if (displayControl == null)
            {
                throw new System.Data.NoNullAllowedException("displayControl");
            }

            _displayControl = displayControl;
            // Files added through the display control come in here and are opened by
            // DisplayControl_VideoAdded.
            _displayControl.VideoAdded +=new Action<VideoAddedEventArgs>(DisplayControl_VideoAdded);
            _videoPlayer = new VideoPlayer(0);
            _videoPlayer.AudioEnabled = true;
            // With automatic rendering off, frames are delivered through FrameRendering and drawn
            // by this class rather than by the player.
            _videoPlayer.Renderer.AutoRenderEnabled = false;
            _videoPlayer.Renderer.FrameRendering +=new EventHandler<FrameFeedbackEventArgs>(Renderer_FrameRendering);
            // Player lifecycle events go to handlers that update the bound properties first and
            // then re-raise the event from this view model.
            _videoPlayer.VideoStopped += new EventHandler(VideoPlayer_VideoStoped);
            _videoPlayer.VideoEnded += new EventHandler(VideoPlayer_VideoEnded);
            _videoPlayer.VideoRefDone +=new EventHandler(VideoPlayer_VideoRefDone);
            _videoPlayer.VideoPositionChanged +=new EventHandler<VideoPositionChangedEventArgs>(VideoPlayer_VideoPositionChanged);
            _videoPlayer.Renderer.FrameAspectRatioChanged +=new EventHandler<FrameAspectRatioChangedEventArgs>(Renderer_FrameAspectRatioChanged);
            _videoPlayer.WindowHandle = new IntPtr(1);

            // Commands are built before HotKeyControl receives this instance, so the command
            // properties are already non-null when it is constructed.
            InitCommand();
            _hotKeyControl = new HotKeyControl(this);

            //语言发生变化事件
            NpLanguage.GetInstance().LanguageChanged+=new EventHandler(VideoControlViewModel_LanguageChanged);
            // Applied once at start so the placeholder image matches the current language before
            // any file plays.
            LanguageChanged();
        }

        /// <summary>
        /// 语言变化事件
        /// </summary>
        private void VideoControlViewModel_LanguageChanged(object sender,EventArgs e)
        {
            this.LanguageChanged();
        }

        /// <summary>
        /// 语言改变调用
        /// </summary>
        private void LanguageChanged()
        {
            // Language only affects the placeholder image, so a change also replaces any frame on
            // screen until the next rendered frame sets Source again.
            this.SetImageResourceReference();
        }

  

        #endregion

        #region 视频文件操作方法

        /// <summary>
        /// Runs for each decoded frame: the frame buffer is converted into a new 24-bit RGB bitmap
        /// according to its chroma type, then shown on the display control's Image.
        /// </summary>
        private void Renderer_FrameRendering(object sender, FrameFeedbackEventArgs e)
        {
            using (Bitmap bitmap = new Bitmap(e.Data.Width, e.Data.Height, PixelFormat.Format24bppRgb))
            {
                Rectangle rectangle = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
                BitmapData bitmapData = bitmap.LockBits(rectangle, ImageLockMode.ReadWrite, bitmap.PixelFormat);
                // Each supported chroma type has its own converter writing into the locked bits;
                // any other type leaves the bitmap as allocated.
                switch (e.Data.ChromaType)
                {
                    case ChromaType.RGB24:
                        // RGB24 needs no conversion, so Size bytes are copied straight into the
                        // bitmap's pixel memory.
                        Win32API.CopyMemory(bitmapData.Scan0, e.Data.Buffer, (uint)e.Data.Size);
                        break;
                    case ChromaType.RGB32:
                        YuvUtil.Rgb32ToRgb24(e.Data.Buffer, bitmapData.Scan0, bitmap.Width, bitmap.Height);
                        break;
                    case ChromaType.YV12:
                        YuvUtil.Yv12ToRgb24Downward(e.Data.Buffer, bitmapData.Scan0, bitmap.Width, bitmap.Height);
                        break;
                    case ChromaType.Y422:
                        YuvUtil.Yv12UVToRgb24Downward(e.Data.Buffer, bitmapData.Scan0, bitmap.Width, bitmap.Height);
                        break;
                    case ChromaType.NV12:
                        YuvUtil_V2.Nv12ToRgb24Downward(e.Data.Buffer, bitmapData.Scan0, bitmap.Width, bitmap.Height);
                        break;
                }
                // Bits are unlocked before the bitmap is converted to a BitmapSource.
                bitmap.UnlockBits(bitmapData);
                var bitmapResource = ImageCom.BitmapToBitmapSource(bitmap);
                // A frozen BitmapSource can be read from another thread, which lets it be handed
                // to the Image's dispatcher whichever thread raised this event.
                bitmapResource.Freeze();
                // BeginInvoke queues the assignment without waiting, so this callback returns
                // without blocking on the UI thread.
                _displayControl.Image.Dispatcher.BeginInvoke(new Action(() => _displayControl.Image.Source = (System.Windows.Media.ImageSource)bitmapResource));
                bitmap.Dispose();
                GC.Collect();
            }
        }

        /// <summary>
        /// 视屏添加事件
        /// </summary>
        public event Action<IEnumerable<string>> AddListViewEvent;

        /// <summary>
        /// Handles files added to the display control: the first path is opened and played, and the
        /// whole list goes to AddListViewEvent only when it came from a file drop.
        /// </summary>
        private void DisplayControl_VideoAdded(VideoAddedEventArgs e)
        {
            if (e.VideoList == null)
            {
                return;
            }

            // The break means only the first entry is opened; an empty list opens nothing but can
            // still be forwarded below.
            foreach (string file in e.VideoList)
            {
                OpenPlay(file);
                break;
            }

            // Lists that arrive without IsfileDrop set are played but not forwarded to the list
            // view through this event.
            if (AddListViewEvent != null && e.IsfileDrop)
            {
                AddListViewEvent(e.VideoList);                
            }
        }

        #region 播放控制
        /// <summary>
        /// 判断播放器是否可播放状态
        /// </summary>
        /// <returns></returns>
        private bool VideoPlayCondition()
        {
            // True only when a file URL is set and the player itself reports playing; pause, frame
            // stepping, speed changes and seeking are all skipped otherwise.
            return !(string.IsNullOrEmpty(Provider.Url) || !Provider.IsPlaying);
        }
        /// <summary>
        /// VidePlayer播放位置发生变化时，改变进度条位置
        /// </summary>
        /// <param name="sender">文件</param>
        /// <param name="e">事件</param>
        private void VideoPlayer_VideoPositionChanged(object sender, VideoPositionChangedEventArgs e)
        {
            // Updated before the IsRefDone check, so the time text moves even before loading
            // completes; e.g. position 750 at rate 25 passes 30 seconds to the formatter.
            CurrentTime = StringUtil.SecondsChangeTohhmmss((int)(e.Position / Provider.ActualRate));
            if (!IsRefDone)
            {
                return;
            }

            // While the slider is held, the thumb is left where the user drags it; the seek itself
            // happens in Slider_MouseUp.
            if (!_isMouseDown)
            {
                Position = e.Position;
            }

            //事件发布
            OnVideoPostionChanged(e);

        }
        /// <summary>
        /// 视频初始化完成
        /// </summary>
        /// <param name="sender">播放器</param>
        /// <param name="e">事件</param>
        private void VideoPlayer_VideoRefDone(object sender, EventArgs e)
        {
            // Marks the file as loaded so later position changes reach Position and listeners,
            // then copies frame count, rate and duration into the bound properties.
            IsRefDone = true;
            FrameCount = Provider.FrameCount;
            FrameRate = Provider.ActualRate;
            TotalTime = StringUtil.SecondsChangeTohhmmss((int)_videoPlayer.Duration);
            FrameCount = _videoPlayer.FrameCount;
            // An empty size is ignored so the value read in OpenPlay is kept.
            if (_videoPlayer.VideoSize != System.Drawing.Size.Empty)
            {
                _videoSize = _videoPlayer.VideoSize;
            }

           
            //播放器初始化完成
            OnVideoRefDone(e);
        }

        /// <summary>
        /// 播放结束
        /// </summary>
        /// <param name="sender">文件</param>
        /// <param name="e">事件</param>
        private void VideoPlayer_VideoEnded(object sender, EventArgs e)
        {
            // Returns the bound state to its no-file defaults, so the view shows no time and an
            // unloaded file.
            Position = 0;
            CurrentTime = StringUtil.DefaultValue;
            TotalTime = StringUtil.DefaultValue;

            IsRefDone = false;

            // Speed returns to the one-times state and the player rate is reset to match, so the
            // next file starts at normal speed.
            SpeedState = (int)SpeedType.X;
            SetPlayerSpeed(_videoPlayer, (SpeedType)_speedType);

            // SetImageResourceReference touches the Image, so off the display control's thread it
            // is queued to the Image's dispatcher; on that thread it runs at once.
            if (_displayControl.Dispatcher.Thread != Thread.CurrentThread)
            {
                _displayControl.Image.Dispatcher.BeginInvoke(new Action(SetImageResourceReference));
            }
            else
            {
                SetImageResourceReference();
            }
            // Cleared after the image reset; listeners then get VideoEnded.
            IsPlaying = false;

            //事件发布
            OnVideoEnded(e);
        }

        /// <summary>
        /// 设置图像源
        /// </summary>
        private void SetImageResourceReference()
        {
            // Picks the placeholder resource key by language; clearing Source and then setting a
            // resource reference lets the image follow later changes to that resource.
            string str = "Img_BackUp";
            if (!NpLanguage.IsLanguageZh)
            {
                str = "Img_BackUp_EN";
            }

            // Skipped when the display control has no Image yet.
            if (_displayControl.Image != null)
            {
                _displayControl.Image.Source = null;
                _displayControl.Image.SetResourceReference(System.Windows.Controls.Image.SourceProperty, str);
            }
            
        }



        /// <summary>
        /// 显示比例变化时触发
        /// </summary>
        private void Renderer_FrameAspectRatioChanged(object sender, FrameAspectRatioChangedEventArgs e)
        {
            // Forwards the player's aspect ratio so the display control can size the frame.
            this._displayControl.SetDisplayAspectRatio(e.AspectRatio);
        }

        /// <summary>
        /// 播放停止
        /// </summary>
        /// <param name="sender">文件</param>
        /// <param name="e">事件</param>
        private void VideoPlayer_VideoStoped(object sender, EventArgs e)
        {

            // Same reset as in VideoPlayer_VideoEnded, except that the placeholder is always
            // queued to the Image's dispatcher rather than run inline.
            Position = 0;
            CurrentTime = StringUtil.DefaultValue;
            TotalTime = StringUtil.DefaultValue;

            IsRefDone = false;
            IsPlaying = false;

            SpeedState = (int)SpeedType.X;
            SetPlayerSpeed(_videoPlayer, (SpeedType)_speedType);


            _displayControl.Image.Dispatcher.BeginInvoke(new Action(SetImageResourceReference));

            IsPlaying = false;

            OnVideoStoped(e);
        }

        /// <summary>
        /// 命令实例化
        /// </summary>
        private void InitCommand()
        {
            // The play command casts its parameter to bool, so a null or non-bool parameter
            // throws; the other playback commands ignore theirs.
            _pauseCmd = new DelegateCommand(p => { this.Pause(); });
            _stopCmd = new DelegateCommand(p => { this.Stop(); });
            _playCmd = new DelegateCommand(p => { this.PlayOrPause((bool)p); });
            _beforeCmd = new DelegateCommand(p => { this.PrevFrame(); });
            _nextCmd = new DelegateCommand(p => { this.NextFrame(); });
            _slowCmd = new DelegateCommand(p => { this.Slow(); });
            _speedCmd = new DelegateCommand(p => { this.Speed(); });
            // Slider commands receive the parameter as-is; the mouse-up command expects the slider
            // value in it.
            _mouseDownCmd = new DelegateCommand(Slider_MouseDown);
            _mouseUpCmd = new DelegateCommand(Slider_MouseUp);
        }
        /// <summary>
        /// 播放文件
        /// </summary>
        /// <param name="filename">带完整路径的视屏文件名</param>
        public void OpenPlay(string filename)
        {
            // The name is stored before opening, so it stays set even if the player is not Ready,
            // which lets PlayOrPause go on to Play or Pause.
            _fileName = filename;
            _videoPlayer.Open(_fileName);
            // Playback starts only when the open leaves the player Ready; otherwise nothing else
            // changes.
            if (_videoPlayer.Status == VideoStatus.Ready)
            {
                // Each opened file starts at the one-times speed, whatever state the previous file
                // left.
                SpeedState = (int)SpeedType.X;
                SetPlayerSpeed(_videoPlayer, (SpeedType)_speedType);

                Provider.Play();
                // VideoSize is read 100 ms after Play is called; VideoRefDone can update it again
                // when loading completes.
                Thread.Sleep(100);
                _videoSize = _videoPlayer.VideoSize; 
                IsPlaying = true;
                (Application.Current.MainWindow as Window).Focus();
            }
        }

        /// <summary>
        /// 播放
        /// </summary>
        private void Play()
        {
            // Checks only the player URL, so unlike Pause it also acts when the player is not
            // currently playing.
            if (!string.IsNullOrEmpty(Provider.Url))
            {
                Provider.Play();
                IsPlaying = true;                
            }
        }
        /// <summary>
        /// 判断播放还是暂停
        /// </summary>
        public void PlayOrPause(bool ispause)
        {
            // With no file opened, the play state is forced off so the bound toggle falls back to
            // not playing.
            if (string.IsNullOrEmpty(_fileName))
            {
                this.IsPlaying = false;
                return;
            }

            // A true argument plays and false pauses; the value comes from the bound play command.
            if (ispause)
            {
                Play();
            }
            else
            {
                Pause();
            }
        }

        /// <summary>
        /// 上一帧
        /// </summary>
        public void PrevFrame()
        {
            if (VideoPlayCondition())
            {
                // After a step the bound flag shows not playing.
                Provider.PrevFrame();
                IsPlaying = false;
            }
        }

        /// <summary>
        /// 下一帧
        /// </summary>
        public void NextFrame()
        {
            if (VideoPlayCondition())
            {
                Provider.NextFrame();
                IsPlaying = false;
            }
        }



        /// <summary>
        /// 暂停
        /// </summary>
        public void Pause()
        {
            if (VideoPlayCondition())
            {
                // The bound flag is cleared only when the player was playing, since the condition
                // above gates both calls.
                Provider.Pause();
                IsPlaying = false;
            }
        }
        /// <summary>
        /// 停止命令
        /// </summary>
        public void Stop()
        {
            // Stops only when a file is set and the player reports playing; the bound state is
            // reset by the VideoStopped handler, not here.
            if (!string.IsNullOrEmpty(Provider.Url) && Provider.IsPlaying)
            {
                Provider.Stop();
            }

            System.GC.Collect();
        }
        /// <summary>
        /// 中止并释放资源
        /// </summary>
        public void Dispose()
        {
            // The player is disposed only once a file URL has been set; with none, nothing is
            // released.
            if (!string.IsNullOrEmpty(Provider.Url))
            {
                ((IDisposable)Provider).Dispose();
            }
        }

        /// <summary>
        /// Fires through the handler attached in the Slider setter, even for events already
        /// handled.
        /// </summary>
        private void Slider_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            _isMouseDown = true;
        }

        /// <summary>
        /// Command form of the same flag, for bindings that use MouseDownCmd.
        /// </summary>
        private void Slider_MouseDown(object sender)
        {
            _isMouseDown = true;
        }

        /// <summary>
        /// The flag is cleared first, then the parameter's text is parsed as an integer and written
        /// to the player's Position; a value such as "12.5" throws FormatException after the flag
        /// is already cleared.
        /// </summary>
        private void Slider_MouseUp(object sender)
        {
            _isMouseDown = false;
            _videoPlayer.Position = int.Parse(sender.ToString());
        }


        /// <summary>
        /// 暂停命令
        /// </summary>
        public ICommand PauseCmd
        {
            get { return _pauseCmd; }
        }
        /// <summary>
        /// 停止命令
        /// </summary>
        public ICommand StopCmd
        {
            get { return _stopCmd; }
        }
        /// <summary>
        /// 播放命令
        /// </summary>
        public ICommand PlayCmd
        {
            get { return _playCmd; }
        }
        /// <summary>
        /// 上一帧命令
        /// </summary>
        public ICommand BeforeCmd
        {
            get { return _beforeCmd; }
        }
        /// <summary>
        /// 下一帧命令
        /// </summary>
        public ICommand NextCmd
        {
            get { return _nextCmd; }
        }
        /// <summary>
        /// 慢放
        /// </summary>
        public ICommand SlowCmd
        {
            get { return _slowCmd; }
        }
        /// <summary>
        /// 快进
        /// </summary>
        public ICommand SpeedCmd
        {
            get { return _speedCmd; }
        }

        /// <summary>
        /// 拖拽滚动条命令
        /// </summary>
        public ICommand MouseDownCmd
        {
            get { return _mouseDownCmd; }
        }
        /// <summary>
        /// 拖拽滚动条命令
        /// </summary>
        public ICommand MouseUpCmd
        {
            get { return _mouseUpCmd; }
        }
        #endregion
        #endregion

        #region 事件触发
        /// <summary>
        /// 播放器
        /// </summary>
        public IVideoPlayer Provider
        {
            // Returns the same instance as the private player field; the methods here use the
            // property and the field interchangeably.
            get { return _videoPlayer; }
        }

        /// <summary>
        /// 触发VideoPotionChanged事件
        /// </summary>
        /// <param name="e"></param>
        private void OnVideoPostionChanged(VideoPositionChangedEventArgs e)
        {
            // Each raiser checks for subscribers first because invoking an event with none
            // attached throws.
            if (VideoPotionChanged != null)
            {
                VideoPotionChanged(this, e);
            }
        }
        /// <summary>
        /// 触发VideoRefDone事件
        /// </summary>
        /// <param name="e"></param>
        private void OnVideoRefDone(EventArgs e)
        {
            if (VideoRefDone != null)
            {
                VideoRefDone(this, e);
            }
        }
        /// <summary>
        /// 触发VideoEnded事件
        /// </summary>
        /// <param name="e"></param>
        private void OnVideoEnded(EventArgs e)
        {
            if (VideoEnded != null)
            {
                VideoEnded(this, e);
            }
        }

        /// <summary>
        /// 触发VideoStoped事件
        /// </summary>
        /// <param name="e"></param>
        private void OnVideoStoped(EventArgs e)
        {
            if (VideoStopped != null)
            {
                VideoStopped(this, e);
            }
        }
        #endregion

        #region 其他方法

        /// <summary>
        /// 定位到指定秒数
        /// </summary>
        /// <param name="postion">秒数</param>
        public void SetPostion(int postion)
        {
            
            // Seeking is ignored unless the player reports playing; the value goes to the player,
            // to the bound Position and, divided by ActualRate, to CurrentTime.
            if (VideoPlayCondition())
            {

                this._videoPlayer.Position = postion;
                Position = postion;
                CurrentTime = StringUtil.SecondsChangeTohhmmss((int)(Position / Provider.ActualRate));
            }

        }

        #region 数据绑定属性

        /// <summary>
        /// 当前播放位置
        /// </summary>
        public int Position
        {
            get { return _position; }
            set 
            {
                _position = value;
                // A notification is raised on every set, even when the value is unchanged.
                NotifyChange("Position");
            }
        }
        /// <summary>
        /// 视屏总时间
        /// </summary>
        public string TotalTime
        {
            get
            {
                return _totalTime;
            }
            set
            {
                _totalTime = value;
                NotifyChange("TotalTime");
            }
        }

        /// <summary>
        /// 当前播放时间
        /// </summary>
        public string CurrentTime
        {
            get
            {
                return _currentTime;
            }
            set
            {
                _currentTime = value;
                NotifyChange("CurrentTime");
            }
        }

        /// <summary>
        /// 当前文件总帧数
        /// </summary>
        public int FrameCount
        {
            get
            {
                return _frameCount;
            }
            set
            {
                _frameCount = value;
                NotifyChange("FrameCount");
            }
        }

        /// <summary>
        /// 文件是否初始化完成
        /// </summary>
        public bool IsRefDone
        {
            get
            {
                return _isrefDone;
            }
            set
            {
                _isrefDone = value;
                NotifyChange("IsRefDone");
            }
        }

        /// <summary>
        /// 快进，慢放状态
        /// </summary>
        public int SpeedState
        {
            get
            {
                return _speedType;
            }
            set
            {
                // SpeedShow has no setter, so its text is recomputed here; only a SpeedState
                // change notification is raised.
                _speedType = value;
                _speedShow = SpeedTypeToShow();
                NotifyChange("SpeedState");
            }
        }

        /// <summary>
        /// 快进慢放显示
        /// </summary>
        public string SpeedShow
        {
            get
            {
                return _speedShow;
            }
        }

        /// <summary>
        /// 视屏帧率
        /// </summary>
        public float FrameRate
        {
            get
            {
                return _frameRate;
            }
            set
            {
                _frameRate = value;
                NotifyChange("FrameRate");
            }
        }
        /// <summary>
        /// 视频大小
        /// </summary>
        public System.Drawing.Size VideoSize
        {
            get
            {
                return _videoSize;
            }
        }
        #endregion

        /// <summary>
        /// 将当前慢放快进装态转换为显示值
        /// </summary>
        /// <returns></returns>
        private string SpeedTypeToShow()
        {
            // Values outside the listed states fall back to "1X".
            string result = "1X";
            switch (_speedType)
            {
                case (int)SpeedType.XS16:
                    result = "16X慢";
                    break;
                case (int)SpeedType.XS8:
                    result = "8X慢";
                    break;
                case (int)SpeedType.XS4:
                    result = "4X慢";
                    break;
                case (int)SpeedType.XS2:
                    result = "2X慢";
                    break;
                case (int)SpeedType.X:
                    result = "1X";
                    break;
                case (int)SpeedType.XF2:
                    result = "2X快";
                    break;
                case (int)SpeedType.XF4:
                    result = "4X快";
                    break;
                case (int)SpeedType.XF8:
                    result = "8X快";
                    break;
                case (int)SpeedType.XF16:
                    result = "16X快";
                    break;
            }

            return result;
        }
        /// <summary>
        /// 慢放
        /// </summary>
        public void Slow()
        {
            if (VideoPlayCondition())
            {

                // Already at the slowest state, so nothing changes.
                if (_speedType == (int)SpeedType.XS16)
                {
                    return;
                }
                // Moves one integer step down, then applies whatever state that integer maps to.
                SpeedState = _speedType - 1;

                SetPlayerSpeed(_videoPlayer, (SpeedType)_speedType);
            }
        }
        /// <summary>
        /// 快放
        /// </summary>
        public void Speed()
        {
            if (VideoPlayCondition())
            {

                // Already at the fastest state, so nothing changes.
                if (_speedType == (int)SpeedType.XF16)
                {
                    return;
                }
                // Moves one integer step up, then applies whatever state that integer maps to.
                SpeedState = _speedType + 1;

                SetPlayerSpeed(_videoPlayer, (SpeedType)_speedType);
            }
        }

        /// <summary>
        /// Slow states divide ActualRate with a floor of 1 and keep speed 1: at rate 32, XS16 gives
        /// 2 and XS2 gives 16, while at rate 8 XS16 would fall below 1 and is raised to 1. XF2 and
        /// XF4 multiply the rate (64 and 128 at 32), but XF8 and XF16 keep the rate and set
        /// PlaybackSpeed to 8 or 16.
        /// </summary>
        private void SetPlayerSpeed(IVideoPlayer player, SpeedType type)
        {
            switch (type)
            {
                case SpeedType.XS16:
                    player.PlaybackRate = this.Provider.ActualRate / 16 >= 1 ? this.Provider.ActualRate / 16 : 1;
                    player.PlaybackSpeed = 1;
                    break;
                case SpeedType.XS8:
                    player.PlaybackRate = this.Provider.ActualRate / 8 >= 1 ? this.Provider.ActualRate / 8 : 1;
                    player.PlaybackSpeed = 1;
                    break;
                case SpeedType.XS4:
                    player.PlaybackRate = this.Provider.ActualRate / 4 >= 1 ? this.Provider.ActualRate / 4 : 1;
                    player.PlaybackSpeed = 1;
                    break;
                case SpeedType.XS2:
                    player.PlaybackRate = this.Provider.ActualRate / 2 >= 1 ? this.Provider.ActualRate / 2 : 1;
                    player.PlaybackSpeed = 1;
                    break;
                case SpeedType.X:
                    // The one-times state reads ActualRate from the passed player rather than from
                    // Provider.
                    player.PlaybackRate = player.ActualRate;
                    player.PlaybackSpeed = 1;
                    break;
                case SpeedType.XF2:
                    player.PlaybackRate = this.Provider.ActualRate * 2;
                    player.PlaybackSpeed = 1;
                    break;
                case SpeedType.XF4:
                    player.PlaybackRate = this.Provider.ActualRate * 4;
                    player.PlaybackSpeed = 1;
                    break;
                case SpeedType.XF8:
                    player.PlaybackRate = this.Provider.ActualRate;
                    player.PlaybackSpeed = 8;
                    break;
                case SpeedType.XF16:
                    player.PlaybackRate = this.Provider.ActualRate;
                    player.PlaybackSpeed = 16;
                    break;

            }
        }
        #endregion
    }
}
