using System;

namespace Soft.VideoBase
{
    /// <summary>
    /// 枚举 RenderFilters 定义了视频渲染器的图像增强功能
    /// </summary>
    [Flags]
    public enum RenderFilters
    {
        /// <summary>
        /// 是否启用图像增强
        /// </summary>
        EnableEnhance = 0x0001,
        /// <summary>
        /// 是否忽略模糊不清
        /// </summary>
        IgnoreFuzzy = 0x0002,
        /// <summary>
        /// 是否具有图像模糊的功能
        /// </summary>
        SupportsBlur = 0x0004,
        /// <summary>
        /// 是否忽略图像块
        /// </summary>
        IgnoreBlock = 0x0008,
        /// <summary>
        /// 是否启用颜色平衡
        /// </summary>
        EnableColorBalance = 0x0010,
        /// <summary>
        /// 是否忽略噪点
        /// </summary>
        IgnoreNoise = 0x0020,
        /// <summary>
        /// 是否忽略图像雾化
        /// </summary>
        IgnoreFog = 0x0040,
        /// <summary>
        /// 是否具有图像直方图均衡化功能
        /// </summary>
        SupportsEqualizeHist = 0x0080,
        /// <summary>
        /// 是否开启图像去畸变
        /// </summary>
        EnableUndistor = 0x0100,
        /// <summary>
        /// 反色
        /// </summary>
        InverseColor = 0x0200,
        /// <summary>
        /// 是否启用图像锐化
        /// </summary>
        EnableSharp = 0x0400,
        /// <summary>
        /// 是否启用高级图像锐化
        /// </summary>
        EnableAdvanceSharp = 0x0800,
        /// <summary>
        /// 旋转（角度在 RenderParams.RotateAngle）
        /// </summary>
        rotate = 0x1000,

        // The player window's names of the same filters (another version of this enum).
        Enhance = EnableEnhance,
        ClearFuzzy = IgnoreFuzzy,
        Gaussian = SupportsBlur,
        ClearBlock = IgnoreBlock,
        ColorBalance = EnableColorBalance,
        CUDA_FILTER_CLEAR_NOISE = IgnoreNoise,
        Correct = EnableUndistor,
        SHARPEN = EnableSharp,
        ADVANCE_SHARPEN = EnableAdvanceSharp
    }
}
