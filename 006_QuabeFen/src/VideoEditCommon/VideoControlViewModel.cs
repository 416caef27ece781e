/*
 * Drives video playback for the editing window. It wraps a VideoPlayer bound to the display
 * control's window handle, converts each rendered frame to a 24-bit bitmap drawn into the display
 * PictureBox, and exposes bindable time, position, frame-count and speed properties along with
 * commands. Player events flow into handlers that update those properties, reset state on stop or
 * end, and raise this class's own events for other view models. Segment playback uses the
 * _fragments list fetched through FragmentsCallbackEvent: the position handler seeks forward to a
 * fragment's start and drops fragments once they have been passed. Speed is kept as an index from
 * 0 to 8, with 4 as 1x, and SetPlayerSpeed turns it into the player's rate and speed.
 * FrameFilterModel must be assigned before playback stops or ends, and Slider must be set for drag
 * tracking to work.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Input;
using System.Windows.Shapes;
using Soft.Controls.Wpf;
using Soft.Core;
using Soft.VideoBase;
using Soft.Utils;
using Rectangle = System.Windows.Shapes.Rectangle;
using Size = System.Drawing.Size;
using System.Windows.Forms;
using System.Threading;


#endregion

namespace VideoEditCommon
{
    /// <summary>
    /// 视频控制模块view Model
    /// </summary>
    public class VideoControlViewModel : ViewModelBase, IDisposable,IFrameFilter ,IVideoControl
    {
        /// <summary>
        /// Called with the current file name from ClearMarkAreasCommand, which runs each time the
        /// player reports a newly opened video.
        /// </summary>
        public delegate void OpenFileEventHandler(string str);//回调刷新文件名

        /// <summary>
        /// GetListfragments stores the returned reference as is. Remove and Clear in this class
        /// therefore act on whatever list the callback hands back, and a null return makes segment
        /// playback do nothing.
        /// </summary>
        public delegate List<Fragment> FragmentsCallbackEventHandler();
        private FrameFilterViewModel _frameFilterModel;
        /// <summary>
        /// ResetRenderParams writes into this model when playback stops or ends, so it must be
        /// assigned before either can happen or those handlers throw.
        /// </summary>
        public FrameFilterViewModel FrameFilterModel { get { return _frameFilterModel; } set { _frameFilterModel = value; } }

        #region 定义变量

        /// <summary>
        /// 热键类
        /// </summary>
        private readonly HotKeyControl _hotKeyControl;

        /// <summary>
        /// 视频播放器
        /// </summary>
        private readonly IVideoPlayer _videoPlayer;

        /// <summary>
        /// 视频显示区
        /// </summary>
        private readonly IDisplayControl _displayControl;

        /// <summary>
        /// OpenPlay sets this before Provider.Open, even when the open fails. PlayOrPause only
        /// checks it for emptiness.
        /// </summary>
        private string _fileName;

        /// <summary>
        /// 播放状态值
        /// </summary>
        private bool _isPlaying;

        /// <summary>
        /// 滑动条控件
        /// </summary>
        private UIElement _sliderControl;

        /// <summary>
        /// 主界面VM
        /// </summary>
        private readonly MainWindowViewModel _mainWindowViewModel;

        /// <summary>
        /// 变更文件名回调函数
        /// </summary>
        public OpenFileEventHandler OpenFileEvent;

        /// <summary>
        /// 获取片段的回调函数
        /// </summary>
        public FragmentsCallbackEventHandler FragmentsCallbackEvent;

        #region 分段播放时用到------>开始

        /// <summary>
        /// 分段播放 单个片段集合
        /// </summary>
        private List<Fragment> _fragments;

        

        /// <summary>
        /// 清除选中的
        /// </summary>
        public Action<Rectangle> ClearSelectedRectangle;
        #region property

        /// <summary>
        /// Assigned once in InitCommand, which the constructor calls.
        /// </summary>
        private ICommand _clearMarkAreasCmd;

        /// <summary>
        /// 清除所有区域命令
        /// </summary>
        public ICommand ClearMarkAreasCmd
        {
            get { return _clearMarkAreasCmd; }
            private set { _clearMarkAreasCmd = value; }
        }

        private ICommand _clearSelectedMarkAreaCmd;

        /// <summary>
        /// 清除选中区域命令
        /// </summary>
        public ICommand ClearSelectedMarkAreaCmd
        {
            get { return _clearSelectedMarkAreaCmd; }
            private set { _clearSelectedMarkAreaCmd = value; }
        }

        /// <summary>
        /// Passed to ClearSelectedRectangle by ClearSelectedMarkAreaCommand. Nothing in this class
        /// sets it, so it stays null unless a binding or caller assigns it.
        /// </summary>
        private Rectangle _selectedRectangle;
        /// <summary>
        /// 选中的标记区域
        /// </summary>
        public Rectangle SelectedRectangle
        {
            get { return _selectedRectangle; }
            set { _selectedRectangle = value; }
        }

        #endregion

        #endregion 分段播放时用到<------结束

        /// <summary>
        /// 滑块鼠标是否按下
        /// </summary>
        private bool _isMouseDown;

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
        /// 打开文件命令
        /// </summary>
        private ICommand _openCmd;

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
        /// 快放命令
        /// </summary>
        private ICommand _speedCmd;

        /// <summary>
        /// 鼠标按下事件命令
        /// </summary>
        private ICommand _mouseDownCmd;

        /// <summary>
        /// 鼠标弹起事件命令
        /// </summary>
        private ICommand _mouseUpCmd;

        #endregion

        #region 事件相关

        /// <summary>
        /// 停止播放事件
        /// </summary>
        public event EventHandler VideoStopped;

        /// <summary>
        /// 到达尾部事件
        /// </summary>
        public event EventHandler VideoEnded;

        /// <summary>
        /// 读取完成事件
        /// </summary>
        public event EventHandler VideoRefDone;

        /// <summary>
        /// 播放进度改变事件
        /// </summary>
        public event EventHandler<VideoPositionChangedEventArgs> VideoPotionChanged;

        #endregion

        #region Field

        /// <summary>
        /// 进度条数值
        /// </summary>
        private int _position;

        /// <summary>
        /// 当前总时间
        /// </summary>
        private string _totalTime;

        /// <summary>
        /// 当前已经播放时间
        /// </summary>
        private string _currentTime;


        /// <summary>
        /// 总帧数
        /// </summary>
        private int _frameCount;

        /// <summary>
        /// 是否已试读
        /// </summary>
        private bool _isrefDone;


        /// <summary>
        /// 当前播放速度
        /// </summary>
        private int _speedType;

        /// <summary>
        /// 当前播放的标记速度
        /// </summary>
        private string _speedShow;

        /// <summary>
        /// 实际速度值
        /// </summary>
        private float _frameRate;

        /// <summary>
        /// 视频显示区域
        /// </summary>
        public System.Windows.Forms.PictureBox ShowImage
        {
            // This is the PictureBox that frames are painted into. The pause, stop and end
            // handlers replace or clear its BackgroundImage.
            get { return _displayControl.Image; }
        }


        #endregion Field

        #region Publish

        /// <summary>
        /// 热键控制
        /// </summary>
        public HotKeyControl HotKeyCtrl
        {
            get { return _hotKeyControl; }
        }

        /// <summary>
        /// 滑动条控件
        /// </summary>
        public UIElement Slider
        {
            get { return _sliderControl; }
            set
            {
                _sliderControl = value;
                // Passing true registers the handler for already-handled events too. The slider's
                // own thumb handling therefore cannot hide the press that sets _isMouseDown.
                _sliderControl.AddHandler(UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(Slider_PreviewMouseDown), true);
                // Leaving the slider also clears the drag flag, so position updates resume even if
                // the button is released outside the control.
                _sliderControl.AddHandler(UIElement.MouseLeaveEvent, new RoutedEventHandler(Slider_MouseLeave), true);
            }
        }

        /// <summary>
        /// 当前打开的文件
        /// </summary>
        public string Url
        {
            get { return _fileName; }
        }

        /// <summary>
        /// 是否正在播放
        /// </summary>
        public bool IsPlaying
        {
            // Describes this view model's playing state, which commands and handlers set. It is
            // separate from Provider.IsPlaying, which VideoPlayCondition checks.
            get { return _isPlaying; }
            set
            {
                _isPlaying = value;
                NotifyChange("IsPlaying");
            }
        }

        /// <summary>
        /// 视频实际播放器
        /// </summary>
        public IVideoPlayer Provider
        {
            get { return _videoPlayer; }
        }

        /// <summary>
        /// 视频实际渲染项
        /// </summary>
        public RenderParams RenderParams
        {
            // Returns the same renderer parameter object as ImageFilter.
            get { return _videoPlayer.Renderer.RenderParams; }
        }

        /// <summary>
        /// 激发播放进度发生变化的事件
        /// </summary>
        /// <param name="e">参数</param>
        private void OnVideoPostionChanged(VideoPositionChangedEventArgs e)
        {
            // This raises an event that fires only after IsRefDone has become true. See
            // VideoPlayer_VideoPositionChanged.
            if (VideoPotionChanged != null)
            {
                VideoPotionChanged(this, e);
            }
        }

        /// <summary>
        /// 激发完成读取通知事件
        /// </summary>
        /// <param name="e">参数</param>
        private void OnVideoRefDone(EventArgs e)
        {
            if (VideoRefDone != null)
            {
                VideoRefDone(this, e);
            }
        }

        /// <summary>
        /// 激发视频播放结束事件
        /// </summary>
        /// <param name="e">参数</param>
        private void OnVideoEnded(EventArgs e)
        {
            if (VideoEnded != null)
            {
                VideoEnded(this, e);
            }
        }

        private void OnVideoStoped(EventArgs e)
        {
            if (VideoStopped != null)
            {
                VideoStopped(this, e);
            }
        }

        #region  帧过滤控件属性

        /// <summary>
        /// 帧过滤控件实际参数
        /// </summary>
        public RenderParams ImageFilter
        {
            get { return _videoPlayer.Renderer.RenderParams; }
        }

        /// <summary>
        /// 记录当前视频播放的位置
        /// </summary>
        public int Position
        {
            get { return _position; }
            set
            {
                _position = value;
                NotifyChange("Position");
            }
        }

        /// <summary>
        /// 全部视频时长
        /// </summary>
        public string TotalTime
        {
            get { return _totalTime; }
            set
            {
                _totalTime = value;
                NotifyChange("TotalTime");
            }
        }

        /// <summary>
        /// 当前视频时长
        /// </summary>
        public string CurrentTime
        {
            get { return _currentTime; }
            set
            {
                _currentTime = value;
                NotifyChange("CurrentTime");
            }
        }

        /// <summary>
        /// 视频总帧数
        /// </summary>
        public int FrameCount
        {
            get { return _frameCount; }
            set
            {
                _frameCount = value;
                NotifyChange("FrameCount");
            }
        }

        /// <summary>
        /// 是否已试读
        /// </summary>
        public bool IsRefDone
        {
            get { return _isrefDone; }
            set
            {
                _isrefDone = value;
                NotifyChange("IsRefDone");
            }
        }

        #endregion

        #region  播放速度相关属性

        /// <summary>
        /// Holds the speed index (0 slowest, 4 normal, 8 fastest in Slow and Speed). The setter
        /// recomputes the label through SpeedTypeToShow, so the index must be assigned through this
        /// property for SpeedShow to stay in step.
        /// </summary>
        public int SpeedState
        {
            get { return _speedType; }
            set
            {
                _speedType = value;
                _speedShow = SpeedTypeToShow();
                NotifyChange("SpeedState");
            }
        }

        /// <summary>
        /// 显示播放速度相关内容
        /// </summary>
        public string SpeedShow
        {
            get { return _speedShow; }
        }

        #endregion

        #endregion Publish

        #region Constructor

        /// <summary>
        /// 播放超类构造函数
        /// </summary>
        /// <param name="mainoper">主操作类</param>
        /// <param name="displayControl">视频显示区域</param>
        public VideoControlViewModel(MainWindowViewModel mainoper, IDisplayControl displayControl)
        {
            //初始化播放时间
            _totalTime = _currentTime = "00:00:00";

            // FrameCount starts at 100 until VideoPlayer_VideoRefDone replaces it with the
            // player's count.
            _frameCount = 100;

            // Index 4 corresponds to the "1x" label in SpeedTypeToShow, and the ended and stopped
            // handlers restore it.
            _speedType = 4;
            _speedShow = "1x";

            // Only displayControl is checked. mainoper is dereferenced later, when the position
            // handler first learns the video size, so a null there fails only at that point.
            if (displayControl == null)
            {
                throw new NoNullAllowedException("displayControl参数不能为空！");
            }
            //获得主界面VM引用
            _mainWindowViewModel = mainoper;
            //引用显示区域控件
            _displayControl = displayControl;

            // Files added to the display control are routed to OpenPlay through
            // DisplayControl_VideoAdded.
            _displayControl.VideoAdded += DisplayControl_VideoAdded;

            // Every handler below is attached before the window handle and commands are set up.
            // Events raised from the first Open therefore reach this view model.
            _videoPlayer = new VideoPlayer(true, false);

            _videoPlayer.AudioEnabled = true;

            _videoPlayer.Renderer.FrameRendering += Renderer_FrameRendering;

            _videoPlayer.VideoOpened += VideoPlayer_VideoOpened;

            _videoPlayer.VideoStopped += VideoPlayer_VideoStoped;

            _videoPlayer.VideoEnded += VideoPlayer_VideoEnded;

            _videoPlayer.VideoPaused += VideoPlayer_VideoPaused;

            _videoPlayer.VideoRefDone += VideoPlayer_VideoRefDone;

            _videoPlayer.VideoPositionChanged += VideoPlayer_VideoPositionChanged;

            _videoPlayer.Renderer.FrameAspectRatioChanged += Renderer_FrameAspectRatioChanged;

            //显示画面区域，绑定controlhandle
            _videoPlayer.WindowHandle = displayControl.Wndhandle;

            //初始化命令
            InitCommand();

            #region Hotkey初始化

            // Created last and given this instance, after the commands from InitCommand exist.
            _hotKeyControl = new HotKeyControl(this);

            #endregion

        }

        #endregion

        /// <summary>
        /// A newly opened video calls back with the file name, then refreshes and clears the
        /// fragment list.
        /// </summary>
        void VideoPlayer_VideoOpened(object sender, VideoOpenedEventArgs e)
        {
            ClearMarkAreasCommand();
        }

        void Renderer_FrameRendering(object sender, FrameFeedbackEventArgs e)
        {
            // A fresh 24-bit bitmap the size of the frame is allocated for every frame and
            // disposed at the end of the using block. Each chroma case fills its locked pixel data
            // from e.Data.Buffer.
            using (Bitmap bitmap = new Bitmap(e.Data.Width, e.Data.Height, PixelFormat.Format24bppRgb))
            {
                BitmapData srcBiData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height),
                                                       ImageLockMode.ReadWrite,
                                                       bitmap.PixelFormat);
                // RGB24 is copied row by row. RGB32, YV12 and I420 go through YuvUtil_V2
                // converters. Every other chroma type breaks without writing, so the bitmap is
                // drawn as allocated. For example, a 641-pixel-wide RGB24 frame copies 1923 bytes
                // per row into a 1924-byte stride, because GDI+ rounds strides up to four bytes.
                switch (e.Data.ChromaType)
                {
                    case ChromaType.RGB24:
                        // Each packed row of width * 3 bytes is copied into its padded row of the
                        // locked bitmap (stride), as FrameData.ToBitmap copies it.
                        for (int row = 0; row < bitmap.Height; row++)
                            Win32API.CopyMemory(srcBiData.Scan0 + row * srcBiData.Stride, e.Data.Buffer + row * bitmap.Width * 3, (uint)(bitmap.Width * 3));
                        break;
                    case ChromaType.RGB32:
                        YuvUtil_V2.Rgb32ToRgb24(e.Data.Buffer, srcBiData.Scan0, bitmap.Width, bitmap.Height);
                        break;
                    case ChromaType.YV12:
                        YuvUtil_V2.Yv12ToRgb24Downward(e.Data.Buffer, srcBiData.Scan0, bitmap.Width, bitmap.Height);
                        break;
                    case ChromaType.I420:
                        YuvUtil_V2.Yv12UVToRgb24Downward(e.Data.Buffer, srcBiData.Scan0, bitmap.Width, bitmap.Height);
                        break;
                    case ChromaType.MPFourCC:
                        break;
                    case ChromaType.BGR16:
                        break;
                    case ChromaType.BGR24:
                        break;
                    case ChromaType.BGR32:
                        break;
                    case ChromaType.YUY2:
                        break;
                    case ChromaType.RGB888:
                        break;
                    case ChromaType.RGB444:
                        break;
                    case ChromaType.RGB16:
                        break;
                }
                // Unlocking must come before drawing, because GDI+ cannot draw a bitmap whose bits
                // are still locked.
                bitmap.UnlockBits(srcBiData);

                using (Graphics g = _displayControl.Image.CreateGraphics())
                {
                    // Draws onto a Graphics created for the PictureBox at its current size, rather
                    // than by setting an image property.
                    DrawingView.OnDrawingView(g, bitmap, _displayControl.Image.Width, _displayControl.Image.Height);
                    g.Dispose();
                }
            }
        }

        /// <summary>
        /// 视频列表选择事件
        /// </summary>
        /// <param name="sender">源对象</param>
        /// <param name="e">事件参数</param>
        private void DisplayControl_VideoAdded(object sender, VideoAddedEventArgs e)
        {
            // Only the first path in the list is opened: the return leaves the loop after one
            // call. An empty list opens nothing.
            foreach (var item in e.VideoList)
            {
                OpenPlay(item);
                return;
            }
        }

        /// <summary>
        /// 执行播放命令或其他播放相关命令的条件
        /// </summary>
        /// <returns></returns>
        private bool VideoPlayCondition()
        {
            // Requires both a loaded URL and the player's own playing flag. Pause, frame stepping,
            // speed changes and SetPostion are ignored when either is missing.
            return (!string.IsNullOrEmpty(Provider.Url)) && (Provider.IsPlaying);
        }

        void VideoPlayer_VideoPositionChanged(object sender, VideoPositionChangedEventArgs e)
        {
            // e.Position is divided by the actual rate and truncated to whole seconds before
            // formatting. For example, 760 at a rate of 25 gives 30.4, which becomes 30.
            CurrentTime = StringUtil.SecondsChangeTohhmmss((int)(e.Position / Provider.ActualRate));

            // Until VideoPlayer_VideoRefDone sets IsRefDone, only CurrentTime is updated.
            // Position, the size check, fragment skipping and VideoPotionChanged all wait for it.
            if (IsRefDone == true)
            {
                // While the slider is held down, the bound Position is not overwritten, so the
                // thumb stays where the user drags it.
                if (_isMouseDown == false)
                {
                    Position = e.Position;
                }
                // Fills _videoSize the first time the player reports a non-empty size, then tells
                // the operation model that "Proportion" changed. After that the check is skipped
                // until _videoSize is reset.
                if (_videoSize == Size.Empty)
                {
                    if (_videoPlayer.VideoSize != Size.Empty)
                    {
                        _videoSize = _videoPlayer.VideoSize;
                        _mainWindowViewModel.OperationModel.NotifyChange("Proportion");
                    }
                }

                //分段播放操作，删除不需要的
                if (_fragments != null)
                {
                    // Each branch breaks, so each event examines only the first remaining
                    // fragment. With fragments [100–200] and [300–400], position 50 seeks to 101;
                    // position 210 removes the first fragment, and a later event then seeks to
                    // 301; position 150 leaves playback alone.
                    for (int i = 0; i < _fragments.Count; i++)
                    {
                        var item = _fragments[i];
                        if (e.Position <= item.Start)
                        {
                            // The seek runs on a separate task, not inside this handler.
                            // SetPostion still seeks only while VideoPlayCondition holds.
                            System.Threading.Tasks.Task.Factory.StartNew(()=>{
                                SetPostion(item.Start + 1);
                            }
                                );
                            break;
                        }
                        else if (e.Position >= item.End)//从片段集合中删除已经播放的片段
                        {
                            // Removing the last fragment empties the list, after which playback
                            // simply continues to the end.
                            _fragments.Remove(item);
                            break;
                        }
                        else if (e.Position > item.Start && e.Position < item.End)
                        {
                            break;
                        }
                    }
                }
                OnVideoPostionChanged(e);
            }

        }


        
        /// <summary>
        /// Marks the video as read, which unlocks the position handling in
        /// VideoPlayer_VideoPositionChanged. It then copies the frame count, actual rate, duration
        /// and size from the player before notifying listeners.
        /// </summary>
        void VideoPlayer_VideoRefDone(object sender, EventArgs e)
        {
            IsRefDone = true;

            //更新总帧数
            FrameCount = Provider.FrameCount;

            // 获取实际速度
            FrameRate = Provider.ActualRate;


            // Duration is truncated to whole seconds before it is formatted into TotalTime.
            TotalTime = StringUtil.SecondsChangeTohhmmss((int)_videoPlayer.Duration);
            FrameCount = _videoPlayer.FrameCount;

            if (_videoPlayer.VideoSize != Size.Empty)
            {
                _videoSize = _videoPlayer.VideoSize;
            }
           

            // Raised with a null sender and null arguments, before VideoRefDone.
            if (UpdateDetailFeatureEventHandle != null)
            {
                UpdateDetailFeatureEventHandle.Invoke(null, null);
            }

            OnVideoRefDone(e);
        }

        /// <summary>
        /// Resets the bindings to zero and "00:00:00" and clears IsRefDone, so later position
        /// events stop moving the slider until a new read completes. It restores 1x speed, blanks
        /// the picture, resets the filters, raises VideoEnded and then reloads the fragment list.
        /// </summary>
        void VideoPlayer_VideoEnded(object sender, EventArgs e)
        {
            Position = 0;
            CurrentTime = TotalTime = "00:00:00";
            IsRefDone = false;

            //播放结束将速度恢复为1x
            SpeedState = 4;
            // Rate and audio are restored together, because SetPlayerSpeed enables audio only at
            // the normal speed.
            SetPlayerSpeed(_videoPlayer, (SpeedType)_speedType);
            //显示区域图片设为空
            ShowImage.BackgroundImage = null;
            ShowImage.Refresh();
            _displayControl.IsShowBackImage = true;

            //播放区域
            IsPlaying = false;

            // FrameFilterModel must be non-null here.
            ResetRenderParams();

            OnVideoEnded(e);


            //刷新画图列表
            GetListfragments();
        }

        /// <summary>
        /// 清除所有标记区域
        /// </summary>
        private void ClearMarkAreasCommand()
        {
            //回调刷新文件名
            if (OpenFileEvent != null)
            {
                // The file name is passed even when it is null or empty.
                OpenFileEvent(_fileName);
            }
            // The list is fetched first and then cleared. This empties the list object the
            // callback returned, not just this view model's reference.
            GetListfragments();
            if (_fragments != null)
            {
                _fragments.Clear();
            }
        }

        /// <summary>
        /// 清除选中区域
        /// </summary>
        private void ClearSelectedMarkAreaCommand()
        {

            if (ClearSelectedRectangle != null)
            {
                // Receives SelectedRectangle, which may be null. The fragment list is reloaded
                // afterwards so playback sees the removal.
                ClearSelectedRectangle(this.SelectedRectangle);
            }
            GetListfragments();

        }

        /// <summary>
        /// 恢复渲染器参数
        /// </summary>
        private void ResetRenderParams()
        {
            // These write fixed defaults through the filter model's properties rather than into
            // RenderParams directly.
            FrameFilterModel.Light = 0;
            FrameFilterModel.Contrast = 10;
            FrameFilterModel.Hue = 0;
            FrameFilterModel.Saturation = 0;
            FrameFilterModel.Gray = 0;
            FrameFilterModel.Blur = 7;
            FrameFilterModel.BlockDegree = 0;
            FrameFilterModel.ColorBanlance = 140;
            FrameFilterModel.IgnoreNoiseDegree = 0;
            FrameFilterModel.IgnoreFogDegree = 200;
            FrameFilterModel.RatioX = 500;
            FrameFilterModel.RatioY = 500;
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

        void Renderer_FrameAspectRatioChanged(object sender, FrameAspectRatioChangedEventArgs e)
        {
            //设置显示区域的显示比例
            _displayControl.SetDisplayAspectRatio(e.AspectRatio);
        }

        /// <summary>
        /// Same reset as VideoPlayer_VideoEnded, except that the fragment list is reloaded before
        /// VideoStopped is raised rather than after.
        /// </summary>
        void VideoPlayer_VideoStoped(object sender, EventArgs e)
        {
            Position = 0;
            CurrentTime = TotalTime = "00:00:00";
            IsRefDone = false;
            ShowImage.Refresh();
            IsPlaying = false;
            //回到默认画面
            SpeedState = 4;
            SetPlayerSpeed(_videoPlayer, (SpeedType)_speedType);
            ShowImage.BackgroundImage = null;
            _displayControl.IsShowBackImage = true;

            //播放区域
            IsPlaying = false;

            ResetRenderParams();
            //获取分段播放集合
            GetListfragments();
            OnVideoStoped(e);


           
        }

        /// <summary>
        /// 刷新片段的方法
        /// </summary>
        private void GetListfragments()
        {
            if (FragmentsCallbackEvent != null)
            {
                // Replaces _fragments with whatever the callback returns. Without a callback, the
                // previous list is kept.
                _fragments = FragmentsCallbackEvent();
            }
        }

        /// <summary>
        /// Shows the paused frame as a still image. The previous background bitmap is disposed
        /// first, so each pause holds at most one frame bitmap.
        /// </summary>
        void VideoPlayer_VideoPaused(object sender, VideoPausedEventArgs e)
        {
            if (ShowImage.BackgroundImage != null)
            {
                ShowImage.BackgroundImage.Dispose();
                ShowImage.BackgroundImage = null;
            }
            ShowImage.BackgroundImage = _videoPlayer.Renderer.GetBitmap();
            // Re-enables the PictureBox, which OpenPlay and PlayOrPause disable while playing.
            ShowImage.Enabled = true;
        }

        #region 初始化命令---->开始

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            _pauseCmd = new DelegateCommand(p =>
            {
                //执行暂停命令
                Pause();
            });
            _stopCmd = new DelegateCommand(p =>
            {
                //停止播放
                Stop();
            });
            _playCmd = new DelegateCommand(p =>
            {
                //执行暂停 播放命令
                PlayOrPause((bool)p);
            });

            _beforeCmd = new DelegateCommand(p =>
            {
                //执行上一帧命令
                PrevFrame();
            });
            _nextCmd = new DelegateCommand(p =>
            {
                //执行下一帧命令
                NextFrame();
            });
            _slowCmd = new DelegateCommand(p =>
            {
                //执行 慢 命令
                Slow();
            });
            _speedCmd = new DelegateCommand(p =>
            {
                //执行 快 命令
                Speed();
            });

            // The slider's value arrives as the command parameter and is handed to Slider_MouseUp
            // as its sender.
            _mouseUpCmd = new DelegateCommand(Slider_MouseUp);

            #region 分段播放添加命令------>开始
            
            #region 界面按钮

            this.ClearMarkAreasCmd = new DelegateCommand(p =>
            {
                ClearMarkAreasCommand();
            });

            this.ClearSelectedMarkAreaCmd = new DelegateCommand(p =>
            {
                ClearSelectedMarkAreaCommand();
            });
            #endregion

            
            #endregion 分段播放添加命令------>结束
        }

        #endregion 初始化命令---->结束


        /// <summary>
        /// 打开并初始化播放
        /// </summary>
        /// <param name="filename">文件名 包含路径</param>
        public void OpenPlay(string filename)
        {
            // The name is stored before opening. The rest runs only if the player reports Opened,
            // so a failed open leaves the earlier state otherwise unchanged.
            _fileName = filename;
            //打开并初始化文件
            Provider.Open(_fileName);
            if (Provider.Status == VideoStatus.Opened)
            {
                // Every newly opened file starts at index 4 (1x).
                SpeedState = 4;
                SetPlayerSpeed(_videoPlayer, (SpeedType)_speedType);
                //关闭图形窗体上的所有绘画
                _displayControl.CloseFigure();
                //播放文件
                Provider.Play();
                // The calling thread pauses for 100 ms after Play before the video size is read.
                // VideoPositionChanged can still fill _videoSize later if it is empty here.
                Thread.Sleep(100);
                //获取文件帧的大小
                _videoSize = Provider.VideoSize;

                //刷新主界面 标题信息
                if (ClearViewMarkInfoEventHandle != null)
                {
                    // Raised with a null sender and null arguments.
                    ClearViewMarkInfoEventHandle(null, null);
                }

                //关闭图片显示
                _displayControl.IsShowBackImage = false;
                //修改播放状态 为真
                IsPlaying = true;
                // Disabled while playing, and re-enabled by VideoPlayer_VideoPaused.
                ShowImage.Enabled = false;
               
                Wizard.RunUsing();
            }
        }

        /// <summary>
        /// 播放与暂停
        /// </summary>
        /// <param name="ispause"></param>
        public void PlayOrPause(bool ispause)
        {
            // With no file opened, the bound playing state is forced back to false, so a toggle
            // button bound to it snaps back.
            if (string.IsNullOrEmpty(_fileName))
            {
                IsPlaying = false;
                return;
            }

            // A true ispause plays and a false one pauses, exactly as the command passes them.
            if (ispause)
            {
                ShowImage.Enabled = false;
                //关闭画笔
                _displayControl.CloseFigure();
                //播放
                Play();

               

                //关闭图片显示
                _displayControl.IsShowBackImage = false;
                //双击时图片显示是否总显示
                _displayControl.ResetNormalDisplay();

            }
            else
            {
                //其他条件暂停
                Pause();
            }
        }

        /// <summary>
        /// 播放
        /// </summary>
        private void Play()
        {

            
          
           
                // Unlike Pause and the frame commands, this checks only the URL, so it also
                // resumes a player that is not currently playing.
                if (!string.IsNullOrEmpty(Provider.Url))
                {
                    Provider.Play();
                    IsPlaying = true;
                }
            

        }

        /// <summary>
        /// 后退一帧
        /// </summary>
        public void PrevFrame()
        {
            if (VideoPlayCondition())
            {
                // Stepping a frame also sets the bound IsPlaying to false.
                Provider.PrevFrame();
                IsPlaying = false;
            }
        }

        /// <summary>
        /// 前进一帧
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
                Provider.Pause();
                IsPlaying = false;
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            if ((!string.IsNullOrEmpty(Provider.Url)) && (Provider.IsPlaying == true))
            {
                // The state reset is left to VideoPlayer_VideoStoped, which handles the player's
                // VideoStopped event. Nothing is reset here.
                Provider.Stop();
            }
        }


        /// <summary>
        /// 应用程序关闭的时候注销方法
        /// </summary>
        public void Dispose()
        {
            // The player is disposed only after a file has been loaded into it.
            if (!string.IsNullOrEmpty(Provider.Url))
                ((IDisposable)Provider).Dispose();
        }


        /// <summary>
        /// 滑块鼠标左键按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Slider_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // While this flag is set, VideoPlayer_VideoPositionChanged stops writing Position.
            _isMouseDown = true;
        }

        #region Slider MouseMove

        /// <summary>
        /// 滑块鼠标左键弹起事件
        /// </summary>
        /// <param name="sender"></param>
        private void Slider_MouseUp(object sender)
        {
            // The flag is cleared before the seek, so position events resume right away.
            _isMouseDown = false;
            //赋新值
            _videoPlayer.Position = int.Parse(sender.ToString());

            

            //刷新分段列表
            GetListfragments();
        }

        /// <summary>
        /// 鼠标离开滑块控件事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Slider_MouseLeave(object sender, RoutedEventArgs e)
        {
            _isMouseDown = false;
        }

        #endregion

        #region Commands
        public ICommand PauseCmd
        {
            get { return _pauseCmd; }
        }

        public ICommand StopCmd
        {
            get { return _stopCmd; }
        }

        public ICommand PlayCmd
        {
            get { return _playCmd; }
        }

        public ICommand OpenCmd
        {
            get { return _openCmd; }
        }

        public ICommand BeforeCmd
        {
            get { return _beforeCmd; }
        }

        public ICommand NextCmd
        {
            get { return _nextCmd; }
        }

        public ICommand SlowCmd
        {
            get { return _slowCmd; }
        }

        public ICommand SpeedCmd
        {
            get { return _speedCmd; }
        }

        public ICommand MouseDownCmd
        {
            get { return _mouseDownCmd; }
        }

        public ICommand MouseUpCmd
        {
            get { return _mouseUpCmd; }
        }


        #endregion

        /// <summary>
        /// 跳转到指定位置
        /// </summary>
        /// <param name="postion"></param>
        public void SetPostion(int postion)
        {
            if (VideoPlayCondition())
            {
                // The player, the bound Position and CurrentTime are all set together, so the
                // slider and clock move before the next position event. For example, position 500
                // at rate 25 shows 20 seconds.
                _videoPlayer.Position = postion;
                Position = postion;
                CurrentTime = StringUtil.SecondsChangeTohhmmss((int)(Position / Provider.ActualRate));
            }
        }

        #region 播放速度控件相关

        /// <summary>
        /// 判断控件的当前播放速度并将其转化成对应的播放说明
        /// </summary>
        /// <returns></returns>
        private string SpeedTypeToShow()
        {
            string speedshow = "1x";
            // Any index outside 0–10 falls through and keeps "1x". Slow and Speed keep the index
            // within 0–8, so the two higher labels appear only when SpeedState is set directly.
            switch (_speedType)
            {
                case 0:
                    speedshow = "1/16x";
                    break;
                case 1:
                    speedshow = "1/8x";
                    break;
                case 2:
                    speedshow = "1/4x";
                    break;
                case 3:
                    speedshow = "1/2x";
                    break;
                case 4:
                    speedshow = "1x";
                    break;
                case 5:
                    speedshow = "2x";
                    break;
                case 6:
                    speedshow = "4x";
                    break;
                case 7:
                    speedshow = "8x";
                    break;
                case 8:
                    speedshow = "16x";
                    break;
                case 9:
                    speedshow = "SPEED_9";
                    break;
                case 10:
                    speedshow = "SPEED_10";
                    break;
            }
            return speedshow;
        }
        /// <summary>
        /// 慢放播放
        /// </summary>
        public void Slow()
        {
            if (VideoPlayCondition())
            {
                //如果速度已经是最慢的则直接返回不作处理
                if (_speedType == 0)
                {
                    // Index 0 is the slowest step and 8 the fastest. Any other index moves by one
                    // per command.
                    return;
                }
                SpeedState--;
                // The index is cast straight to SpeedType, so these labels and the SpeedType
                // values must stay in corresponding order.
                SetPlayerSpeed(_videoPlayer, (SpeedType)_speedType);
            }
        }

        /// <summary>
        /// 快速播放
        /// </summary>
        public void Speed()
        {
            if (VideoPlayCondition())
            {
                //如果速度已经是最快的则直接返回不作处理
                if (_speedType == 8)
                {
                    return;
                }
                SpeedState++;
                SetPlayerSpeed(_videoPlayer, (SpeedType)_speedType);
            }

        }
        /// <summary>
        /// 设置播放速度
        /// </summary>
        /// <param name="player"></param>
        /// <param name="type"></param>
        private void SetPlayerSpeed(IVideoPlayer player, SpeedType type)
        {
            switch (type)
            {
                case SpeedType.XS16:
                    // The slow cases divide the actual rate but never go below 1. For example, at
                    // 25: XS2 gives 12.5 and XS16 gives 1.5625, while at 10, XS16 would give 0.625
                    // and is clamped to 1.
                    player.PlaybackRate = Provider.ActualRate / 16.0f >= 1f ? Provider.ActualRate / 16.0f : 1f;
                    player.PlaybackSpeed = 1;
                    break;
                case SpeedType.XS8:
                    player.PlaybackRate = Provider.ActualRate / 8.0f >= 1f ? Provider.ActualRate / 8.0f : 1f;
                    player.PlaybackSpeed = 1;
                    break;
                case SpeedType.XS4:
                    player.PlaybackRate = Provider.ActualRate / 4.0f >= 1f ? Provider.ActualRate / 4.0f : 1f;
                    player.PlaybackSpeed = 1;
                    break;
                case SpeedType.XS2:
                    player.PlaybackRate = Provider.ActualRate / 2.0f >= 1f ? Provider.ActualRate / 2.0f : 1f;
                    player.PlaybackSpeed = 1;
                    break;
                case SpeedType.X:
                    player.PlaybackRate = player.ActualRate;
                    player.PlaybackSpeed = 1;
                    break;
                case SpeedType.XF2:
                    // XF2 and XF4 multiply the rate (25 gives 50 or 100) with speed 1. XF8 and
                    // XF16 keep the rate and set PlaybackSpeed to 8 or 16 instead.
                    player.PlaybackRate = Provider.ActualRate * 2.0f;
                    player.PlaybackSpeed = 1;
                    break;
                case SpeedType.XF4:
                    player.PlaybackRate = Provider.ActualRate * 4.0f;
                    player.PlaybackSpeed = 1;
                    break;
                case SpeedType.XF8:
                    player.PlaybackRate = Provider.ActualRate;
                    player.PlaybackSpeed = 8;
                    break;
                case SpeedType.XF16:
                    player.PlaybackRate = Provider.ActualRate;
                    player.PlaybackSpeed = 16;
                    break;
            }
            // Audio plays only at normal speed. Any type not listed in the switch leaves the rate
            // and speed unchanged but still mutes audio.
            player.AudioEnabled = type == SpeedType.X;
        }

        #endregion

        /// <summary>
        /// 实际速度
        /// </summary>
        public float FrameRate
        {
            get { return _frameRate; }
            // Set from Provider.ActualRate when the player finishes reading the file.
            set { _frameRate = value; NotifyChange("FrameRate"); }
        }

        #region 事件

        /// <summary>
        /// 刷新主界面信息
        /// </summary>
        public event EventHandler ClearViewMarkInfoEventHandle;

        /// <summary>
        /// 更新主界面详细特征记录
        /// </summary>
        public event EventHandler UpdateDetailFeatureEventHandle;
        #endregion

        #region  视频显示区域比例相关

        /// <summary>
        /// 视频大小
        /// </summary>
        private Size _videoSize;

        /// <summary>
        /// 视频大小
        /// </summary>
        public Size VideoSize
        {
            // This stays Size.Empty until OpenPlay, VideoPlayer_VideoRefDone or the first position
            // event after the read learns a non-empty size from the player.
            get { return _videoSize; }
        }

        #endregion
    }
}
