/*
 * Keeps one check box and the IsUseInverseColor flag of a RenderParams in step. Setting Params
 * swaps in that object, or a new one for null, and shows its flag; from then on each tick writes
 * straight into it. Reset clears both.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soft.VideoBase;

namespace Soft.Video.Windows
{
    /// <summary>
    /// The invert-colours page of frmVideoParameters: one check box that switches the InverseColor filter of the shared
    /// RenderParams. Its caption is the dialog's own button caption.
    /// </summary>
    [ToolboxItem(false)]
    public class ucInverseColor : UserControl
    {
        private RenderParams _params = new RenderParams();
        private CheckBox cbxInverseColor;

        public ucInverseColor()
        {
            cbxInverseColor = new CheckBox { AutoSize = true, Font = new Font("宋体", 9F), ForeColor = Color.White, Location = new Point(8, 51), Text = "反色" };
            cbxInverseColor.CheckedChanged += cbxInverseColor_CheckedChanged;
            Controls.Add(cbxInverseColor);
            BackColor = Color.FromArgb(19, 23, 25);
        }

        public RenderParams Params
        {
            get { return _params; }
            set
            {
                _params = value ?? new RenderParams();
                // A change of Checked raises CheckedChanged, which writes the same value back, so
                // the new object keeps its flag.
                cbxInverseColor.Checked = _params.IsUseInverseColor;
            }
        }

        private void cbxInverseColor_CheckedChanged(object sender, EventArgs e)
        {
            Params.IsUseInverseColor = cbxInverseColor.Checked;
        }

        public void Reset()
        {
            cbxInverseColor.Checked = false;
            // If the box was already unchecked, no CheckedChanged fires, so the flag is cleared
            // here directly.
            Params.IsUseInverseColor = false;
        }
    }
}
