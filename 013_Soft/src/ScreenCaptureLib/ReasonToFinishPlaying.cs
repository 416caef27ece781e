/*
 * Same names and values as the AForge.Video enum, but a distinct type, so converting between them
 * needs a cast.
 */
namespace ScreenCaptureLib
{
    public enum ReasonToFinishPlaying
    {
        EndOfStreamReached = 0,
        StoppedByUser = 1,
        DeviceLost = 2,
        VideoSourceError = 3
    }
}
