using System.Drawing;

namespace ScreenCaptureLib
{
    /// <summary>
    /// A video source that takes the region of the screen to capture; ScreenCapture hands it its CaptureRegion.
    /// </summary>
    public interface ICaptureRegionTarget
    {
        void SetSaveRegion(Rectangle region);
    }
}
