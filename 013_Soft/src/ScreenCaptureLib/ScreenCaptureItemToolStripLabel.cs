/*
 * Wraps a ToolStripLabel through the base class and keeps the typed label reachable via StripLabel
 * for members the base does not forward.
 */
using System.Windows.Forms;

namespace ScreenCaptureLib
{
    public class ScreenCaptureItemToolStripLabel : ScreenCaptureItem
    {
        private readonly ToolStripLabel realToolStripLabel;
        public ScreenCaptureItemToolStripLabel(ToolStripLabel lable)
            : base(lable)
        {
            this.realToolStripLabel = lable;
        }
        public ToolStripLabel StripLabel
        {
            get { return this.realToolStripLabel; }
        }
    }
}
