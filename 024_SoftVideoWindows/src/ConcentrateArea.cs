/*
 * Adjusts video playback speed by watching for motion inside a polygon set on the frame. A
 * parameter object holds the polygon and two speeds, and raises an event when its point list is
 * replaced. The nested renderer listens to that event and rebuilds its block-shaped detection
 * rectangles. While enabled, it runs a two-frame difference detector over those rectangles on
 * every eighth rendered frame. It switches to the dynamic speed when the motion level reaches the
 * threshold, switches back to the static speed when the level falls below it, and marks each span
 * of motion on the play bar.
 */
using Soft.Drawings;
using Soft.VideoBase;
using Soft.VideoBase.Motion;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Soft.Core;
using System.Linq;

namespace Soft.Video.Windows
{
    /// <summary>
    /// Settings for one focus area: the speed to use while the area shows motion, the speed to use
    /// while it is still, the polygon points, and extra paint state carried in OldStruct.
    /// </summary>
    public class ConcentrateAreaParam
    {
        #region 公开属性
        /// <summary>
        /// 动态区时的速度
        /// </summary>
        public SpeedType DynamicSpeed
        {
            get { return _dynamicSpeed; }
            set { _dynamicSpeed = value; }
        }

        /// <summary>
        /// 静态区时的速度
        /// </summary>
        public SpeedType StaticSpeed
        {
            get { return _staticSpeed; }
            set { _staticSpeed = value; }
        }

        /// <summary>
        /// 区域点集
        /// </summary>
        public List<PointF> Points { 
            get
            {
                return _points;
            }
            set
            {
                // Only assigning a whole list raises PointsChanged; calls such as Add on the
                // current list do not raise it.
                _points = value;
                if (PointsChanged != null)
                    PointsChanged(_points);
            }
        }

        /// <summary>
        /// 区域点更改事件
        /// </summary>
        internal event Action<List<PointF>> PointsChanged;
        #endregion

        #region 旧参数
        /// <summary>
        /// 其他旧参数，包括当前选中的Regedit等等
        /// </summary>
        public FigurePaintInfo OldStruct = new FigurePaintInfo();
        #endregion

        #region 私有字段
        private SpeedType _dynamicSpeed = SpeedType.XS16;

        private SpeedType _staticSpeed = SpeedType.XF8;

        private List<PointF> _points = new List<PointF>();

        #endregion

        /// <summary>
        /// Produces an independent copy. The speeds are copied, the points go into a fresh list so
        /// later edits to either list leave the other alone, and OldStruct is copied through its
        /// own Clone.
        /// </summary>
        public ConcentrateAreaParam Clone()
        {
            // Assigning Points here raises PointsChanged on the new object, which has no
            // subscribers yet, so nothing is rebuilt.
            ConcentrateAreaParam newC = new ConcentrateAreaParam {
                DynamicSpeed = _dynamicSpeed,
                StaticSpeed = _staticSpeed,
                Points = new List<PointF>(),
                
            };
            newC.Points.AddRange(_points);
            newC.OldStruct = OldStruct.Clone();
            return newC;
        }
    }

    /// <summary>
    /// Base for frame renderers tied to one media player; the nested renderer reads Enabled to
    /// choose between full detection and drawing the outline only.
    /// </summary>
    public abstract class MediaRenderer : FrameRenderer
    {
        /// <summary>
        /// 绘制器是否可用
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// 视频播放器
        /// </summary>
        public OVMediaPlayer MediaPlayer { get; private set; }

        /// <summary>
        /// 构造一个视频绘制器
        /// </summary>
        /// <param name="mediaPlayer">相关的视频播放器</param>
        protected MediaRenderer(OVMediaPlayer mediaPlayer)
        {
            MediaPlayer = mediaPlayer;
        }

        /// <summary>
        /// 聚焦区绘制器，根据区域内的运动情况调整播放速度
        /// </summary>
        public sealed class ConcentrateAreaRenderer : MediaRenderer
        {
            #region 私有字段
            /// <summary>
            /// 上一帧
            /// </summary>
            private FrameData _previousFrameData;

            /// <summary>
            /// 聚焦区参数
            /// </summary>
            private ConcentrateAreaParam concentrateParam;

            // 差异阈值
            private const int Pel_Dis_Val = 15;

            #region 动态区检测
            // motion detector
            private MotionDetector detector;

            /// <summary>
            /// Block rectangles covering the polygon for the last known frame size, built by
            /// Utilities.PointsToRectangles with blockWidth as both block width and height, and
            /// handed to the detector as its motion zones.
            /// </summary>
            private List<Rectangle> detectRegions;

            // width of the frame which was used to set detection zones
            private int lastWidth;

            // height of the frame which was used to set detection zones
            private int lastHeight;

            // transformed polygon points
            private PointF[] regionPoints;

            //计算区域点的中心点
            private PointF centerPoint;

            /// <summary>
            /// Motion level from the latest detection; it is compared with threshhold and drawn at
            /// the polygon centre when showMotionLevel is on.
            /// </summary>
            private float dis = 0;
            #endregion

            /// <summary>
            /// 速度是否改变
            /// </summary>
            private bool SpeedHasChanged { get; set; }

            /// <summary>
            /// 运动区点
            /// </summary>
            public List<PointF> RegionPoints
            {
                get
                {
                    // Reads through to the current parameter object, so this and
                    // ConcentrateParam.Points are the same list.
                    return ConcentrateParam.Points;
                }
                set
                {
                    ConcentrateParam.Points = value;
                    // The zones are rebuilt only once a frame size is known and the polygon has
                    // points. The first detection sets lastWidth and lastHeight; before that, the
                    // first detection builds the zones itself.
                    if (lastHeight != 0 && lastWidth != 0 && concentrateParam.Points.Count > 0)
                        detectRegions = Utilities.PointsToRectangles(ConcentrateParam.Points, lastWidth, lastHeight, blockWidth, blockWidth);
                }
            }

            #endregion
           
           
            
            /// <summary>
            /// The start and end fields hold VideoPlayer.Position values where motion began and
            /// where it stopped. EndPos is reset to 0 at each new start, so a span is shown only
            /// once EndPos passes StartPos.
            /// </summary>
            private int _startPos = 0;  //动态区起始位置
            private int _endPos = 0;     //动态区结束位置
            private bool _isLoadConcentrateXml = false;
            private bool _isStart = false;
            Stopwatch _sportTest = new Stopwatch();
            /// <summary>
            /// Creates a fresh parameter object and subscribes to its point changes, then reads the
            /// ini file next to the assembly. Field initializers have already run, so the defaults
            /// (8, 15, 0.003 and so on) are in place. However, TryParse writes 0 or false to its
            /// out field whenever a value fails to parse, replacing that default.
            /// </summary>
            public ConcentrateAreaRenderer(OVMediaPlayer mediaPlayer) : base(mediaPlayer)
            {
               
                //初始化聚焦区参数
                ConcentrateParam = new ConcentrateAreaParam();
                ConcentrateParam.PointsChanged += ConcentrateParam_PointsChanged;

                //加载聚焦效率设置文件
                Assembly asm = Assembly.GetExecutingAssembly();
                string iniPath = Path.Combine(Path.GetDirectoryName(asm.Location),"MotionDetect.ini");
                KeyValueConfig kvc = new KeyValueConfig(iniPath);
                // The string after each key goes along with the lookup as its fallback text.
                // showMotion selects highlighting, suppressNoise goes to the difference detector,
                // and showRegion and showMotionLevel control what is drawn.
                bool s = int.TryParse(kvc["DetectionBlock", "8"], out blockWidth);
                s = int.TryParse(kvc["DetectionDifferenceThreshold", "15"], out differenceThreshold);
                s = float.TryParse(kvc["DetectionThreshold", "0.003"], out threshhold);
                s = bool.TryParse(kvc["DetectionShowMotion", "false"], out showMotion);
                s = bool.TryParse(kvc["DetectionSuppressNoise", "false"], out suppressNoise);
                s = bool.TryParse(kvc["DetectionShowRegion", "true"], out showRegion);
                s = bool.TryParse(kvc["DetectionMotionLevel", "false"], out showMotionLevel);

                // ConcentratPlay reads Crop_Width, Crop_Height and Motion_Threshold, so they are
                // copied from the ini values here.
                Crop_Width = Crop_Height = blockWidth;
                Motion_Threshold = threshhold;
            }

            /// <summary>
            /// Runs when the subscribed parameter object's Points list is replaced. It applies the
            /// same size and emptiness guard as the setters before rebuilding the zones.
            /// </summary>
            private void ConcentrateParam_PointsChanged(List<PointF> obj)
            {
                //后复位
                if (lastHeight != 0 && lastWidth != 0 && obj.Count > 0)
                    detectRegions = Utilities.PointsToRectangles(obj, lastWidth, lastHeight, blockWidth, blockWidth);
            }

            /// <summary>
            /// 视频播放器的运动区检测属性
            /// </summary>
            private int Crop_Width = 8;

            private int Crop_Height = 8;

            private float Motion_Threshold = 0.003f;

            public bool IsStart
            {
                get { return _isStart; }
                set { _isStart = value; }
            }

            public int StartPos
            {
                get { return _startPos; }
                set { _startPos = value; }
            }

            public int EndPos
            {
                get { return _endPos; }
                set { _endPos = value; }
            }

            /// <summary>
            /// 动态抽稀参数
            /// </summary>
            private int _skipCount = 0;

            public bool IsLoadConcentrateXml
            {
                get { return _isLoadConcentrateXml; }
                set { _isLoadConcentrateXml = value; }
            }

            public ConcentrateAreaParam ConcentrateParam
            {
                get
                {
                    return concentrateParam;
                }
                set
                {
                    concentrateParam = value;
                    //后复位
                    if (lastHeight != 0 && lastWidth != 0 && concentrateParam.Points.Count > 0)
                        detectRegions = Utilities.PointsToRectangles(concentrateParam.Points, lastWidth, lastHeight, blockWidth, blockWidth);
                }
            }

            /// <summary>
            /// Reference frame area of 1280×720 pixels for scaling the outline pen.
            /// </summary>
            private float _BaseSize = 1280f * 720;

            // 绘制 多边形的笔的默认宽度
            private float _BasePenWidth = 2;

            /// <summary>
            /// Scales the pen width by frame area relative to 1280×720. A 1920×1080 frame gives
            /// 2073600 / 921600 = 2.25, times 2 = 4.5; a 640×360 frame gives 0.25 × 2 = 0.5.
            /// </summary>
            private float PenWidthZoom(int width, int height)
            {
                float size = width * height * 1f;
                return (size / _BaseSize) * _BasePenWidth;
            }

            /// <summary>
            /// Passed as both block width and height when the polygon is turned into detection
            /// rectangles, and also copied into Crop_Width and Crop_Height.
            /// </summary>
            int blockWidth = 8;

            int differenceThreshold = 15;

            float threshhold = 0.003f;

            bool showMotion = false;
            bool showRegion = true;
            bool suppressNoise = false;
            bool showMotionLevel = false;

            private Stopwatch w = new Stopwatch();
            /// <summary>
            /// One detection step on the given frame. It builds the detector on first use, maps the
            /// polygon into image coordinates, finds the polygon's centre for the level label, and
            /// rebuilds the zones whenever the frame size changes. It then compares the motion
            /// level with threshhold. SpeedHasChanged gives hysteresis: the speed is set only when
            /// the level crosses the threshold, not on every detection.
            /// </summary>
            private void MotionDetector(Bitmap bitmap)
            {
                w.Restart();
                if (detector == null)
                {
                    // With showMotion, MotionAreaHighlighting is added as the detector's second
                    // component; otherwise only the two-frame difference detector is used.
                    if (showMotion)
                       detector = new MotionDetector(new TwoFramesDifferenceDetector(suppressNoise) { DifferenceThreshold = differenceThreshold }, new MotionAreaHighlighting());
                    else
                        detector = new MotionDetector(new TwoFramesDifferenceDetector(suppressNoise) { DifferenceThreshold = differenceThreshold });
                }

                regionPoints = Utilities.PointFListToImagePointFs(ConcentrateParam.Points, new Size(bitmap.Width, bitmap.Height));
                centerPoint = Utilities.CalPolygonCenterPoint(regionPoints.ToList());
                // The first call always enters this branch, because lastWidth and lastHeight start
                // at 0. This way detectRegions is built before it is used below.
                if (bitmap.Width != lastWidth || bitmap.Height != lastHeight)
                {
                    detector.Reset();
                    detectRegions = Utilities.PointsToRectangles(ConcentrateParam.Points, bitmap.Width, bitmap.Height, blockWidth, blockWidth);
                    lastWidth = bitmap.Width;
                    lastHeight = bitmap.Height;
                }
                detector.MotionZones = detectRegions.ToArray();
                // ProcessFrame returns the motion level for the zones, which is compared with
                // threshhold (0.003 by default).
                dis = detector.ProcessFrame(bitmap);
                // Motion rising: switch to the dynamic speed and open a new span at the current
                // position. EndPos is cleared so that no span shows until motion stops.
                if (dis >= threshhold && !SpeedHasChanged)
                {
                    MediaPlayer.SetPlayerSpeed(VideoPlayer, ConcentrateParam.DynamicSpeed, true);
                    SpeedHasChanged = true;

                    IsStart = true;
                    StartPos = VideoPlayer.Position;
                    EndPos = 0;
                }
                else if (dis < threshhold && SpeedHasChanged )
                {
                    // Motion falling: switch to the static speed and close the span at the current
                    // position.
                    MediaPlayer.SetPlayerSpeed(VideoPlayer, ConcentrateParam.StaticSpeed, true);
                    SpeedHasChanged = false;
                    //记录这个
                    EndPos = VideoPlayer.Position;

                }
                // For example, if motion starts at position 1200 and stops at 1500, then StartPos
                // 1200 and EndPos 1500 mark that region on the play bar. This repeats on every
                // later detection until the next rise resets EndPos to 0.
                if (IsStart && EndPos > StartPos)
                {
                   
                    MediaPlayer.MediaPlayBar.SetSliderNodeRegion(StartPos, EndPos);
                   
                }
            }
           

            /// <summary>
            /// 视频渲染
            /// </summary>
            public override bool PreRenderFrame(FrameRenderContext context)
            {
                //如果区域为空,无需渲染
                if (ConcentrateParam == null || ConcentrateParam.Points.Count == 0) return true;

                // While disabled, no detection runs and the speed is left alone; the outline is
                // drawn only when IsLoadConcentrateXml is set.
                if (!Enabled)
                {
                    
                    //渲染多边形
                    if (IsLoadConcentrateXml)
                    {
                        var imageWidth = context.Bitmap.Width;
                        var imageHeight = context.Bitmap.Height;
                        //渲染区域
                        regionPoints = Utilities.PointFListToImagePointFs(ConcentrateParam.Points, new Size(imageWidth, imageHeight));
                        if (regionPoints.Length != 0)
                        {
                            var graphics = context.Graphics;
                            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                            // DrawLines joins consecutive points without closing the shape, so the
                            // outline is closed only if the point list repeats its first point.
                            graphics.DrawLines(new Pen(Color.LimeGreen, PenWidthZoom(imageWidth, imageHeight)), regionPoints);
                        }
                    }
                    return true;
                    
                }
                var bitmap = context.Bitmap;
                // Detection runs on one frame in eight. _skipCount goes 0 (detect), then 1 to 7
                // (skip), then 8 (reset to 0 and detect), then 1 again, so the count never passes
                // 8.
                if (_skipCount % 8 == 0)
                {
                    if (_skipCount >= 8)
                        _skipCount = 0;
                    _sportTest.Restart();
                    MotionDetector(bitmap);
                    _sportTest.Stop();
                }
                _skipCount++;
                // regionPoints is not null here, because the first enabled frame always runs
                // detection, which assigns it.
                _sportTest.Restart();

                //渲染多边形
                if (regionPoints.Count() > 0)
                    if (showRegion || showMotionLevel)
                    {
                        // regionPoints, centerPoint and dis come from the latest detection, so on
                        // skipped frames the outline and level can be up to seven frames old.
                        var graphics = context.Graphics;
                        if (showRegion)
                        {
                            //渲染区域
                            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                            graphics.DrawLines(new Pen(Color.LimeGreen, PenWidthZoom(context.Bitmap.Width, context.Bitmap.Height)), regionPoints);
                        }
                        // The level is printed with eight decimals at the polygon centre found in
                        // the last detection.
                        if (showMotionLevel)
                        {

                            //在区域点的中心位置画运动参数
                            graphics.DrawString(dis.ToString("f8"), new Font("宋体", 14, FontStyle.Bold), Brushes.Red, centerPoint);
                        }
                    }
                context.IsDirty = true;
                if (!context.IsDirty) bitmap.Dispose();
                _sportTest.Stop();
                return true;

            }

            /// <summary>
            /// 初始化聚焦区播放速度
            /// </summary>
            public void InitConcentratePlaySpeed()
            {
                // Sets the starting speed. With a polygon, it uses the dynamic speed and sets
                // SpeedHasChanged, so the first detection below the threshold switches to the
                // static speed. Because that flag starts set, a first detection above the
                // threshold leaves StartPos unrecorded. Without a polygon, it uses normal speed X.
                if (ConcentrateParam.Points.Count > 0)
                {
                    MediaPlayer.SetPlayerSpeed(VideoPlayer, ConcentrateParam.DynamicSpeed, false);
                    SpeedHasChanged = true;
                }
                else
                {
                    MediaPlayer.SetPlayerSpeed(VideoPlayer, SpeedType.X, false);
                }
            }

            /// <summary>
            /// 聚焦区播放
            /// </summary>
            /// <param name="_currentFrameData"></param>
            private void ConcentratPlay(FrameData _currentFrameData)
            {
                // Cropping-based detection step. It needs both the current and the previous frame
                // at equal sizes, and returns without any change otherwise.
                if (_currentFrameData == null || _previousFrameData == null) return;
                if (_currentFrameData.Width != _previousFrameData.Width
                    || _currentFrameData.Height != _previousFrameData.Height) return;

                var first = _currentFrameData.ToBitmap();
                var previous = _previousFrameData.ToBitmap();
                // Utilities.Cropping compares the two bitmaps in Crop_Width × Crop_Height blocks
                // over the polygon points, with Pel_Dis_Val (15) as the difference threshold. It
                // returns a proportion that is compared with Motion_Threshold, and the temporary
                // bitmaps are disposed right after.
                float pro = Utilities.Cropping(first, previous, Crop_Width, Crop_Height, Pel_Dis_Val, ConcentrateParam.Points);
                first.Dispose();
                previous.Dispose();
                // Same hysteresis as MotionDetector, but no positions are recorded and the play
                // bar is not touched.
                if (pro >= Motion_Threshold && !SpeedHasChanged)
                {

                    MediaPlayer.SetPlayerSpeed(VideoPlayer, ConcentrateParam.DynamicSpeed, false);
                    SpeedHasChanged = true;
                }
                else if (pro < Motion_Threshold && SpeedHasChanged)
                {
                    MediaPlayer.SetPlayerSpeed(VideoPlayer, ConcentrateParam.StaticSpeed, false);
                    SpeedHasChanged = false;
                }
            }
        }
    }
}
