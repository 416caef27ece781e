/*
 * Declares a video source contract that delivers frames, errors and the end of playback through
 * three events, along with the enum and delegate types those events carry.
 */
using ScreenCaptureLib;

namespace AForge.Video
{
    public enum ReasonToFinishPlaying
    {
        EndOfStreamReached = 0,
        StoppedByUser = 1,
        DeviceLost = 2,
        VideoSourceError = 3
    }

    /// <summary>
    /// ScreenCaptureLib declares these same names too; code inside this namespace binds to the
    /// declarations here before any brought in by the using directive.
    /// </summary>
    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);
    public delegate void VideoSourceErrorEventHandler(object sender, VideoSourceErrorEventArgs eventArgs);
    public delegate void PlayingFinishedEventHandler(object sender, ReasonToFinishPlaying reason);

    public interface IVideoSource
    {
        event NewFrameEventHandler NewFrame;
        event VideoSourceErrorEventHandler VideoSourceError;
        event PlayingFinishedEventHandler PlayingFinished;

        string Source { get; }
        int FramesReceived { get; }
        long BytesReceived { get; }
        bool IsRunning { get; }

        void Start();
        void SignalToStop();
        void WaitForStop();
        void Stop();
    }
}
