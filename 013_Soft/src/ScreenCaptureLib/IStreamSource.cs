/*
 * Has the same members as IVideoSource, but its event types resolve to ScreenCaptureLib's own
 * delegates, which take precedence over the same names imported from AForge.Video.
 */
using AForge.Video;

namespace ScreenCaptureLib
{
    public interface IStreamSource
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
