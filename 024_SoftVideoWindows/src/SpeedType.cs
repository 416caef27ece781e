namespace Soft.Video.Windows
{
    /// <summary>
    /// SpeedType
    /// </summary>
    public enum SpeedType
    {
        /// <summary>
        /// 1/16倍速
        /// </summary>
        XS16,

        /// <summary>
        /// 1/8倍速
        /// </summary>
        XS8,

        /// <summary>
        /// 1/4倍速
        /// </summary>
        XS4,

        /// <summary>
        /// 1/2倍速
        /// </summary>
        XS2,

        /// <summary>
        /// 正常速度
        /// </summary>
        X,

        /// <summary>
        /// 2倍速
        /// </summary>
        XF2,

        /// <summary>
        /// 4倍速
        /// </summary>
        XF4,

        /// <summary>
        /// 8倍速
        /// </summary>
        XF8,

        /// <summary>
        /// 16倍速
        /// </summary>
        XF16,

        /// <summary>
        /// 32倍速
        /// </summary>
        XF32,

        /// <summary>
        /// 64倍速
        /// </summary>
        XF64
    }
}
