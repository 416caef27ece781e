namespace Soft.Video.Windows
{
    /// <summary>
    /// OVMediaPlayActionState
    /// </summary>
    public enum OVMediaPlayActionState
    {
        /// <summary>
        /// 播放
        /// </summary>
        Play = 0,

        /// <summary>
        /// 暂停
        /// </summary>
        Pause,

        /// <summary>
        /// 倒放
        /// </summary>
        ReversePlay,

        /// <summary>
        /// 倒放暂停
        /// </summary>
        ReversePause,

        /// <summary>
        /// 下一帧
        /// </summary>
        NextFrame,

        /// <summary>
        /// 上一帧
        /// </summary>
        PrevFrame,

        /// <summary>
        /// 下一个视频
        /// </summary>
        NextVideo,

        /// <summary>
        /// 上一个视频
        /// </summary>
        PrevVideo,

        /// <summary>
        /// 循环
        /// </summary>
        AbLoop,

        /// <summary>
        /// 关闭循环
        /// </summary>
        CloseAbLoop,

        /// <summary>
        /// 全局管控
        /// </summary>
        GlobalControl,

        /// <summary>
        /// 关闭全局管控
        /// </summary>
        CloseGlobalControl,

        /// <summary>
        /// 停止
        /// </summary>
        Stop,

        /// <summary>
        /// 全屏
        /// </summary>
        FullScreen,

        /// <summary>
        /// 退出全屏
        /// </summary>
        ExitFullScreen
    }
}
