using System;

namespace Soft.VideoBase
{
    /// <summary>
    /// 枚举 DecoderFeatures 定义了视频解码器类型的功能
    /// </summary>
    [Flags]
    public enum DecoderFeatures
    {
        /// <summary>
        /// 具有基本的视频解码功能
        /// </summary>
        Base = 0x0001,
        /// <summary>
        /// 具有快速定位功能
        /// </summary>
        CanSeek = 0x0002,
        /// <summary>
        /// 具有精确定位功能
        /// </summary>
        SupportsExactSeek = 0x0004,

        // The player window's name for backward play: VideoPlayer plays backwards by seeking.
        BackwardsDecode = CanSeek,

        /// <summary>
        /// 支持以上所有功能
        /// </summary>
        All = 0x1FFF
    }
}
