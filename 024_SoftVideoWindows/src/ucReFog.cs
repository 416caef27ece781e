using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soft.VideoBase;

namespace Soft.Video.Windows
{
    /// <summary>
    /// The argument of ReFogEventHandler (Events.cs); ucReFog raises no event, so nothing fills it.
    /// </summary>
    public class ReFogArgument : EventArgs
    {
    }

    /// <summary>
    /// The defog page of frmVideoParameters: one check box that switches the fog filter of the shared RenderParams
    /// (IgnoreFogDegree keeps its value). Its caption is the dialog's own button caption.
    /// </summary>
    [ToolboxItem(false)]
    public class ucReFog : UserControl
    {
        private RenderParams _params = new RenderParams();
        private CheckBox cbxReFog;

        public ucReFog()
        {
            cbxReFog = new CheckBox { AutoSize = true, Font = new Font("宋体", 9F), ForeColor = Color.White, Location = new Point(8, 51), Text = "去雾" };
            cbxReFog.CheckedChanged += cbxReFog_CheckedChanged;
            Controls.Add(cbxReFog);
            BackColor = Color.FromArgb(19, 23, 25);
        }

        public RenderParams Params
        {
            get { return _params; }
            set
            {
                _params = value ?? new RenderParams();
                cbxReFog.Checked = _params.IsUseFogDegree;
            }
        }

        private void cbxReFog_CheckedChanged(object sender, EventArgs e)
        {
            Params.IsUseFogDegree = cbxReFog.Checked;
        }

        public void Reset()
        {
            cbxReFog.Checked = false;
            Params.IsUseFogDegree = false;
        }

        /// <summary>The other pages recolour their sliders here; this page has none.</summary>
        public void AppleStyle()
        {
        }
    }
}
