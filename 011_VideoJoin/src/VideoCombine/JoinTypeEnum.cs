namespace VideoCombine
{
    /// <summary>
    /// 合并方式
    /// </summary>
    public enum JoinTypeEnum
    {
        /// <summary>
        /// 直接拼接文件（调用方未指定时由合并类自行判断）
        /// </summary>
        Tolerate,
        /// <summary>
        /// 转为同一分辨率后合并
        /// </summary>
        TransCode,
        /// <summary>
        /// 海康视频按帧头合并
        /// </summary>
        HikVideo
    }
}
