/*
 * Takes ScreenCaptureLib's own ReasonToFinishPlaying, not the AForge.Video enum of the same name.
 */
namespace ScreenCaptureLib
{
    public delegate void PlayingFinishedEventHandler(object sender, ReasonToFinishPlaying reason);
}
