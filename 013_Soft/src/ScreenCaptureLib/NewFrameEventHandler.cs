/*
 * Same signature as NewFrameEventHandler in AForge.Video, but a separate delegate type.
 */
using AForge.Video;

namespace ScreenCaptureLib
{
    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);
}
