using System;
using System.Drawing;
using System.Drawing.Imaging;
using Soft.Logging;
using Soft.SDK;

namespace Soft.VideoBase
{
    /// <summary>
    /// 内存渲染器：把播放线程交来的帧转为位图，按 RenderParams 做图像处理，画到播放窗口（AutoRenderEnabled 时），
    /// 并在每帧前后通知用户（FrameRendering / FrameRendered / FrameFeedback）
    /// </summary>
    public class MemoryRenderer : IDisposable
    {
        private readonly VideoPlayer _player;
        private readonly object _sync = new object();
        private RenderParams _renderParams = new RenderParams();
        private FrameData _frame;
        private Bitmap _original;
        private Bitmap _bitmap;
        private double _aspectRatio;
        private FrameRenderer _frameRenderer;

        public event EventHandler<FrameFeedbackEventArgs> FrameRendering;

        public event EventHandler<FrameFeedbackEventArgs> FrameRendered;

        public event EventHandler<FrameFeedbackEventArgs> FrameFeedback;

        public event EventHandler<FrameAspectRatioChangedEventArgs> FrameAspectRatioChanged;

        internal MemoryRenderer(VideoPlayer player)
        {
            _player = player;
            AutoRenderEnabled = true;
        }

        /// <summary>所属播放器</summary>
        public IVideoPlayer Player
        {
            get { return _player; }
        }

        /// <summary>是否由渲染器自己画到播放窗口</summary>
        public bool AutoRenderEnabled { get; set; }

        /// <summary>每帧显示前调用的绘制器（如聚焦区播放），null 时不调用</summary>
        public FrameRenderer FrameRenderer
        {
            get { return _frameRenderer; }
            set
            {
                if (value != null)
                    value.VideoPlayer = _player;
                _frameRenderer = value;
            }
        }

        public RenderParams RenderParams
        {
            get { return _renderParams; }
            set { _renderParams = value ?? new RenderParams(); }
        }

        /// <summary>
        /// 交来下一帧（复制保存，帧队列可随时释放原帧）
        /// </summary>
        public void PrevFrameData(FrameData data)
        {
            if (data == null || data.ChromaType == ChromaType.AUDIO || data.Width < 1 || data.Height < 1)
                return;
            Bitmap original = data.ToBitmap();
            FrameData copy = data.Clone();
            lock (_sync)
            {
                if (_frame != null)
                    _frame.Dispose();
                if (_original != null)
                    _original.Dispose();
                _frame = copy;
                _original = original;
            }
            double ratio = (double)data.Width / data.Height;
            if (ratio != _aspectRatio)
            {
                _aspectRatio = ratio;
                EventHandler<FrameAspectRatioChangedEventArgs> changed = FrameAspectRatioChanged;
                if (changed != null)
                    changed(this, new FrameAspectRatioChangedEventArgs(ratio));
            }
        }

        /// <summary>
        /// 渲染最近交来的帧
        /// </summary>
        public void RenderFrame()
        {
            FrameData frame;
            Bitmap original;
            lock (_sync)
            {
                if (_frame == null)
                    return;
                frame = _frame.Clone();
                original = (Bitmap)_original.Clone();
            }
            using (frame)
            {
                FrameFeedbackEventArgs e = new FrameDataEventArgs(frame);
                Raise(FrameRendering, e);
                Bitmap bitmap = ApplayToImage(original, _renderParams);
                if (!ReferenceEquals(bitmap, original))
                    original.Dispose();
                FrameRenderer frameRenderer = _frameRenderer;
                if (frameRenderer != null)
                {
                    using (FrameRenderContext context = new FrameRenderContext(frame, bitmap))
                        frameRenderer.PreRenderFrame(context);
                }
                lock (_sync)
                {
                    if (_bitmap != null)
                        _bitmap.Dispose();
                    _bitmap = bitmap;
                }
                if (AutoRenderEnabled && _player.WindowHandle != IntPtr.Zero)
                    Draw(bitmap, _player.WindowHandle);
                Raise(FrameRendered, e);
                Raise(FrameFeedback, e);
            }
        }

        private void Raise(EventHandler<FrameFeedbackEventArgs> handler, FrameFeedbackEventArgs e)
        {
            if (handler != null)
                handler(this, e);
        }

        private void Draw(Bitmap bitmap, IntPtr window)
        {
            try
            {
                using (Graphics graphics = Graphics.FromHwnd(window))
                {
                    lock (_sync)
                        graphics.DrawImage(bitmap, graphics.VisibleClipBounds);
                }
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Error(ex.Message);
            }
        }

        /// <summary>渲染后的当前图像（副本，调用方释放）</summary>
        public Bitmap GetBitmap()
        {
            lock (_sync)
                return _bitmap == null ? null : (Bitmap)_bitmap.Clone();
        }

        /// <summary>未经图像处理的当前图像（副本，调用方释放）</summary>
        public Bitmap GetOriginalBitmap()
        {
            lock (_sync)
                return _original == null ? null : (Bitmap)_original.Clone();
        }

        /// <summary>清除当前帧（新的播放开始时）</summary>
        public void Reset()
        {
            lock (_sync)
            {
                if (_frame != null)
                    _frame.Dispose();
                if (_original != null)
                    _original.Dispose();
                if (_bitmap != null)
                    _bitmap.Dispose();
                _frame = null;
                _original = null;
                _bitmap = null;
                _aspectRatio = 0;
            }
        }

        /// <summary>
        /// 按渲染参数处理图像，返回处理后的图像（没有滤镜时返回原图）。图像引擎（TIPCORE）不可用时该滤镜不生效。
        /// </summary>
        public static Bitmap ApplayToImage(Bitmap image, RenderParams renderParams)
        {
            if (image == null || renderParams == null || !renderParams.HasFilter)
                return image;
            Bitmap result = image;
            if (renderParams.IsUseEnhance)
            {
                result = Filter(result, b => ImageProcessing.ImageFilters.AdjustBrightness(b, b.PixelFormat, renderParams.Light));
                result = Filter(result, b => ImageProcessing.ImageFilters.AdjustContrast(b, b.PixelFormat, renderParams.Contrast));
                result = Filter(result, b => ImageProcessing.ImageFilters.AdjustHueSaturation(b, renderParams.Hue, renderParams.Saturation));
                if (renderParams.Gray != 0)
                    result = Filter(result, b => (Bitmap)ImageProcessing.ImageFilters.ToGrayscale(b, AlgorithmsType.Weight));
            }
            if (renderParams.IsUseBlur)
                result = Filter(result, b => ImageProcessing.ImageFilters.ApplyGaussianBlur(b, b.PixelFormat, renderParams.Blur));
            if (renderParams.IsUseSharp)
                result = Filter(result, b => ImageProcessing.ImageFilters.ApplySharpen(b, b.PixelFormat));
            if (renderParams.IsUseAdvanceSharp)
                result = Filter(result, b => (Bitmap)ImageProcessing.ImageFilters.ApplyLaplacianSharpen(b));
            if (renderParams.IsUseColorBalance)
                result = Filter(result, b => ImageProcessing.ImageFilters.BalanceColors(b, b.PixelFormat, renderParams.ColorBalance));
            if (renderParams.IsUseInverseColor)
                result = Filter(result, b => ImageProcessing.ImageFilters.InvertColors(b));
            switch ((int)(((renderParams.RotateAngle % 360) + 360) % 360))
            {
                case 90:
                    result = Filter(result, b => Rotated(b, RotateFlipType.Rotate90FlipNone));
                    break;
                case 180:
                    result = Filter(result, b => Rotated(b, RotateFlipType.Rotate180FlipNone));
                    break;
                case 270:
                    result = Filter(result, b => Rotated(b, RotateFlipType.Rotate270FlipNone));
                    break;
            }
            return result;
        }

        private static Bitmap Rotated(Bitmap bitmap, RotateFlipType type)
        {
            Bitmap copy = (Bitmap)bitmap.Clone();
            copy.RotateFlip(type);
            return copy;
        }

        private static Bitmap Filter(Bitmap bitmap, Func<Bitmap, Bitmap> filter)
        {
            try
            {
                return filter(bitmap) ?? bitmap;
            }
            catch (Exception ex)
            {
                // DllNotFoundException and the like: the native image engine is missing.
                SoftLogger.Logger.Info("[渲染：滤镜不可用] " + ex.Message);
                return bitmap;
            }
        }

        public void Dispose()
        {
            Reset();
        }
    }
}
