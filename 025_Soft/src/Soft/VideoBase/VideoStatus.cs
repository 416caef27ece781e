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
        Ready,
        Playing,
        Pause,
        SingleFrame,
        ReverseReady,
        Stop,
        DecodeStoped,
        Success,
        WebMediaDisPause,

        // Other versions' names of the same states (the player windows and the mark editor read them):
        // opened is Ready, started or resumed is Playing, a stop or the end is Stop.
        Opened = Ready,
        Started = Playing,
        Paused = Pause,
        Stoped = Stop,
        Complete = Stop
    }
}
