/*
 * Three capture states numbered 0 to 2, so default(CaptureState) is Working.
 */
namespace ScreenCaptureLib
{
    public enum CaptureState
    {
        Working = 0,
        Pause = 1,
        Stop = 2
    }
}
