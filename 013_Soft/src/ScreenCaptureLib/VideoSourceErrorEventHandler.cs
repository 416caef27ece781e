/*
 * A separate delegate type from the identically named one in AForge.Video, even though the
 * signatures match.
 */
using AForge.Video;

namespace ScreenCaptureLib
{
    public delegate void VideoSourceErrorEventHandler(object sender, VideoSourceErrorEventArgs eventArgs);
}
