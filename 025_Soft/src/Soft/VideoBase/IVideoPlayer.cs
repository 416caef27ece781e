using System;
using System.Drawing;

namespace Soft.VideoBase
{
    /// <summary>
    /// 视频播放器接口（VideoPlayer 向播放窗口等用户提供的功能）
    /// </summary>
    public interface IVideoPlayer : IDisposable
    {
        event EventHandler VideoEnded;

        event EventHandler<VideoOpenedEventArgs> VideoOpened;

        event EventHandler<VideoFeaturesChangedEventArgs> VideoFeaturesChanged;

        event EventHandler VideoRefDone;

        event EventHandler VideoStarted;

        event EventHandler<VideoPausedEventArgs> VideoPaused;

        event EventHandler<VideoResumedEventArgs> VideoResumed;

        event EventHandler VideoStopped;

        event EventHandler VideoDecodeStopped;

        event EventHandler<VideoPositionChangedEventArgs> VideoPositionChanged;

        string Url { get; }

        string CameraString { get; }

        int OriginalTotalFrame { get; }

        int FrameCount { get; }

        int Position { get; set; }

        bool PipEnabled { get; set; }

        VideoStatus Status { get; }

        IMediaNetwork Network { get; }

        float Duration { get; }

        bool IsReversed { get; }

        bool AudioEnabled { get; set; }

        bool IsPlaying { get; }

        IntPtr WindowHandle { get; set; }

        float ActualRate { get; }

        float PlaybackRate { get; set; }

        int PlaybackSpeed { get; set; }

        Size VideoSize { get; set; }

        MemoryRenderer Renderer { get; }

        int FrameStart { get; }

        int FrameEnd { get; }

        bool SingleFrameRenderOnPause { get; set; }

        long VideoTimestamp { get; set; }

        bool Open(string videoPath);

        void Close();

        void ClearUrl();

        Bitmap GetKeyFrame(int pos, ref long frameNum);

        void Play();

        void ReversePlay();

        void SegmentPlay();

        void Pause();

        void Stop();

        void NextFrame();

        void PrevFrame();
    }
}
