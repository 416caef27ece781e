/*
 * Contract for a WinForms display surface that exposes its PictureBox and window handle and raises
 * VideoAdded. It also offers figure activation, aspect-ratio setting and a reset to normal
 * display.
 */
using System;
using System.Windows.Forms;

namespace VideoEditCommon
{
    public interface IDisplayControl
    {
        event EventHandler<VideoAddedEventArgs> VideoAdded;

        PictureBox Image { get; }

        bool IsShowBackImage { get; set; }

        IntPtr Wndhandle { get; }

        void ActiveFigure();

        void CloseFigure();

        void SetDisplayAspectRatio(double aspectRatio);

        void ResetNormalDisplay();
    }
}
