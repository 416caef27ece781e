using System;
using System.Drawing;

namespace Soft.VideoBase
{
    /// <summary>
    /// 转码时逐帧叠加内容（标注、时间等）：重写 PreEncoderFrame，在 context.Bitmap 上绘制或换成新的位图
    /// </summary>
    public abstract class FrameEncoder
    {
        public abstract bool PreEncoderFrame(FrameEncoderContext context);
    }

    /// <summary>
    /// 交给 FrameEncoder 的一帧。取用或设置 Bitmap 后即视为已改动，转码器把这张位图重新转为 YV12 帧写入输出。
    /// </summary>
    public class FrameEncoderContext : IDisposable
    {
        private readonly FrameData _frame;
        private Bitmap _bitmap;
        internal bool _bitmapChanged;

        public FrameEncoderContext(FrameData frame)
        {
            _frame = frame;
        }

        /// <summary>帧号</summary>
        public int FrameNum
        {
            get { return _frame.FrameNumber; }
        }

        /// <summary>本帧的 24 位位图（第一次取用时由帧数据生成）；绘制到它上面的内容会进入输出</summary>
        public Bitmap Bitmap
        {
            get
            {
                if (_bitmap == null)
                    _bitmap = _frame.ToBitmap();
                _bitmapChanged = true;
                return _bitmap;
            }
            set
            {
                _bitmap = value;
                _bitmapChanged = true;
            }
        }

        /// <summary>位图是否已被取用或替换</summary>
        public bool HasChanges
        {
            get { return _bitmapChanged; }
        }

        /// <summary>FrameEncoder 处理完本帧后置位</summary>
        public bool Handled { get; set; }

        public void Dispose()
        {
            if (_bitmap != null)
            {
                _bitmap.Dispose();
                _bitmap = null;
            }
        }
    }
}
