namespace Soft.VideoBase
{
    /// <summary>
    /// 枚举 TranscoderError 定义了视频转码接口的返回值枚举
    /// </summary>
    public enum TranscoderError
    {
        /// <summary>
        /// 视频转码完成
        /// </summary>
        No_Error = 0,
        /// <summary>
        /// 无总帧数信息，无法进行转码
        /// </summary>
        No_TotalFrame = 1
    }
}
