namespace Soft.Video.Windows
{
    /// <summary>
    /// MediaPlayState
    /// </summary>
    public enum MediaPlayState
    {
        /// <summary>
        /// Undefined
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// 播放器停止
        /// </summary>
        VideoStopped = 1,

        /// <summary>
        /// 播放器暂停
        /// </summary>
        VideoPaused = 2,

        /// <summary>
        /// 继续播放（正放）
        /// </summary>
        VideoPlaying = 3,

        /// <summary>
        /// 正文（倒放）
        /// </summary>
        VideoReverseStarted = 5,

        /// <summary>
        /// 暂停（倒放）
        /// </summary>
        VideoReversePause = 6,

        /// <summary>
        /// 播放器打开
        /// </summary>
        VideoOpened = 13,

        /// <summary>
        /// 播放器开始（正放）
        /// </summary>
        VideoStarted = 14,

        /// <summary>
        /// 视频信息可用
        /// </summary>
        VideoFeatures = 15,

        /// <summary>
        /// 播放器继续
        /// </summary>
        VideoResume = 16,

        /// <summary>
        /// 播放器停止
        /// </summary>
        VideoDecodeStop = 17,

        /// <summary>
        /// 视频播放完毕
        /// </summary>
        VideoEnded = 18,

        /// <summary>
        /// 视频播放位置改变
        /// </summary>
        VideoPostionChanged = 19,

        /// <summary>
        /// 视频接收到引用数据
        /// </summary>
        VideoRefDone = 20,

        /// <summary>
        /// 当前窗口改变
        /// </summary>
        WindowChanged = 21,

        /// <summary>
        /// 进入全屏状态
        /// </summary>
        FullScreen = 22,

        // The player list's names of the reverse states.
        VideoRWPlaying = VideoReverseStarted,

        VideoRWPaused = VideoReversePause
    }
}
