/*
 * Wraps a button-like Control through the base class and keeps that same Control reachable through
 * SkinButton.
 */
using System.Windows.Forms;

namespace ScreenCaptureLib
{
    public class ScreenCaptureItemButton: ScreenCaptureItem
    {
        private readonly Control realSkinButton;
        public ScreenCaptureItemButton(Control button)
            : base(button)
        {
            this.realSkinButton = button;
        }
        public Control SkinButton
        {
            get { return this.realSkinButton; }
        }
    }
}
