using System;
using System.Drawing;

namespace Soft.VideoBase
{
    /// <summary>
    /// 播放时逐帧分析或叠加内容（如聚焦区播放）：交给 MemoryRenderer.FrameRenderer 后，每帧在显示前调用 PreRenderFrame，
    /// 在 context.Bitmap 上绘制的内容随该帧显示
    /// </summary>
    public abstract class FrameRenderer
    {
        /// <summary>所属播放器（交给 MemoryRenderer 时设置）</summary>
        public IVideoPlayer VideoPlayer { get; internal set; }

        public abstract bool PreRenderFrame(FrameRenderContext context);
    }

    /// <summary>
    /// 交给 FrameRenderer 的一帧：要显示的位图（已按 RenderParams 处理）与在它上面绘制的 Graphics
    /// </summary>
    public class FrameRenderContext : IDisposable
    {
        private Graphics _graphics;

        public FrameRenderContext(FrameData frame, Bitmap bitmap)
        {
            Frame = frame;
            Bitmap = bitmap;
        }

        /// <summary>帧数据（只在调用期间有效）</summary>
        public FrameData Frame { get; private set; }

        /// <summary>要显示的位图</summary>
        public Bitmap Bitmap { get; private set; }

        /// <summary>在 Bitmap 上绘制用（第一次取用时创建）</summary>
        public Graphics Graphics
        {
            get
            {
                if (_graphics == null)
                    _graphics = Graphics.FromImage(Bitmap);
                return _graphics;
            }
        }

        /// <summary>FrameRenderer 改动了位图时置位</summary>
        public bool IsDirty { get; set; }

        public void Dispose()
        {
            if (_graphics != null)
            {
                _graphics.Dispose();
                _graphics = null;
            }
        }
    }
}
