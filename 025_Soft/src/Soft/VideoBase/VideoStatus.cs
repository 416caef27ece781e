namespace Soft.VideoBase
{
    /// <summary>
    /// 视频播放状态
    /// </summary>
    public enum VideoStatus
    {
        Unknown,
        Init,
        Open,
        Opened,
        Ready,
        Started,
        Playing,
        Pause,
        Paused,
        SingleFrame,
        ReverseReady,
        Stop,
        Stoped,
        DecodeStoped,
        Complete,
        Success,
        WebMediaDisPause
    }
}
