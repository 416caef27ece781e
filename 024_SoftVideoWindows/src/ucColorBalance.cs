/*
 * Shows a color-balance slider, a gray slider and an enabling check box, and keeps them in step
 * with one shared RenderParams object. Assigning Params pushes its values into the sliders and
 * check box. After that, slider moves write back into the same object only while its
 * IsUseColorBalance flag is set. Ticking the box enables both sliders and switches the
 * ColorBalance render filter; unticking it or pressing reset restores the defaults 140 and 0.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soft.Video.Windows
{
    /// <summary>
    /// 灰度及色偏
    /// </summary>
    [ToolboxItem(false)]
    public partial class ucColorBanlance : UserControl
    {
        public ColorBanlanceEvenhandler ColorBanlanceValueChange;
        /// <summary>
        /// Starts as a fresh instance, and the setter replaces null with a new one, so handlers
        /// read Params without null checks.
        /// </summary>
        private Soft.VideoBase.RenderParams _params = new Soft.VideoBase.RenderParams();
        public ucColorBanlance()
        {
            InitializeComponent();
            this.ColorBanlanceBar.Enabled = false;
            // Gives each slider a round thumb whose diameter is the bar height minus 7; with the
            // designer height of 21 that is a 14-pixel circle.
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            gp.AddEllipse(new System.Drawing.Rectangle(0, 0, this.ColorBanlanceBar.Height - 7,
                this.ColorBanlanceBar.Height - 7));
            this.ColorBanlanceBar.ThumbCustomShape = gp;

            System.Drawing.Drawing2D.GraphicsPath gp1 = new System.Drawing.Drawing2D.GraphicsPath();
            gp1.AddEllipse(new System.Drawing.Rectangle(0, 0, this.GrayBar.Height - 7,
               this.GrayBar.Height - 7));
            this.GrayBar.ThumbCustomShape = gp1;
            // Subscribes for later language switches, then applies the current language once so
            // captions are correct from the start.
            LanguageCom.GetInstance().LanguageChanged += new System.EventHandler(ucColorBanlance_LanguageChanged);
            this.LanguageChanged();
        }

        private void ucColorBanlance_LanguageChanged(object sender, System.EventArgs e)
        {
            this.LanguageChanged();
        }

        private void LanguageChanged()
        {
            label1.Text = LanguageCom.GetText("VideoPra17");
            lblColorBanlance.Text = LanguageCom.GetText("VideoPra18");
            lblGray.Text = LanguageCom.GetText("VideoPra19");
            this.cbxColorBanlance.Text = LanguageCom.GetText("VideoPra20");
            // Outside Chinese the button uses the btnSec images plus a translated caption; in
            // Chinese it uses the Reset images with an empty caption.
            if (!LanguageCom.IsChinese)
            {
                btnReset.Normal = global::Soft.Video.Windows.Properties.Resources.btnSec_normal;
                btnReset.Pressed = global::Soft.Video.Windows.Properties.Resources.btnSec_pressed;
                btnReset.Hover = global::Soft.Video.Windows.Properties.Resources.btnSec_hover;
                btnReset.Caption = LanguageCom.GetText("VideoPra40");
            }
            else
            {
                btnReset.Normal = global::Soft.Video.Windows.Properties.Resources.Reset_normal;
                btnReset.Pressed = global::Soft.Video.Windows.Properties.Resources.Reset_press;
                btnReset.Hover = global::Soft.Video.Windows.Properties.Resources.Reset_hover;
                btnReset.Caption = "";
            }
        }

        public Soft.VideoBase.RenderParams Params
        {
            get
            {
                return this._params;
            }
            set
            {
                this._params = value;
                if (this._params == null)
                {
                    this._params = new Soft.VideoBase.RenderParams();
                }
                ValueChangeNotice();
            }
        }

        private void ValueChangeNotice()
        {
            // The check box is set last; a change there runs cbxColorBanlance_CheckedChanged,
            // which reads the slider values just assigned.
            this.ColorBanlanceBar.Value = this.Params.ColorBalance;
            this.GrayBar.Value = this.Params.Gray;
            this.cbxColorBanlance.Checked = this.Params.IsUseColorBalance;
        }

        public Font TextFont
        {
            set
            {
                label1.Font = value;
                lblColorBanlance.Font = value;
                lblGray.Font = value;
                lblColorBanlanceVal.Font = value;
                lblGrayVal.Font = value;
                this.btnReset.TextFont = value;
                this.cbxColorBanlance.Font = value;
            }
        }

        private void ColorBanlanceBar_ValueChanged(object sender, EventArgs e)
        {
            // While the flag is false, both the readout label and Params are left unchanged.
            if (!this.Params.IsUseColorBalance)
            {
                return;
            }
            this.lblColorBanlanceVal.Text = this.ColorBanlanceBar.Value.ToString();
            this.Params.ColorBalance = this.ColorBanlanceBar.Value;
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            // InitParam only moves the sliders, and their handlers skip Params while the filter is
            // off, so the defaults are also written here directly.
            InitParam();
            this.Params.ColorBalance = 140;
            this.Params.Gray = 0;
        }

        private void cbxColorBanlance_CheckedChanged(object sender, EventArgs e)
        {
            ColorBanlanceArgument cbv = new ColorBanlanceArgument();
            if (this.cbxColorBanlance.Checked)
            {
                this.ColorBanlanceBar.Enabled = true;
                this.GrayBar.Enabled = true;
                cbv.ColorGray = ColorBanlanceBar.Value;
            }
            else
            {
                // IsUseColorBalance is updated only at the end, so during InitParam it still holds
                // the previous value; if that was true, the slider handlers copy the reset values
                // into Params.
                this.ColorBanlanceBar.Enabled = false;
                this.GrayBar.Enabled = false;
                this.InitParam();
            }
            this.Params.ColorBalance = this.ColorBanlanceBar.Value;
            this.Params.SetFilter(VideoBase.RenderFilters.ColorBalance, this.cbxColorBanlance.Checked);
            this.Params.IsUseColorBalance = cbxColorBanlance.Checked;
        }

        /// <summary>
        /// Restores the designer defaults: color balance 140 on its 100 to 200 range and gray 0,
        /// with matching readouts.
        /// </summary>
        public void InitParam()
        {
            this.ColorBanlanceBar.Value = 140;
            this.lblColorBanlanceVal.Text = "140";
            this.GrayBar.Value = 0;
            this.lblGrayVal.Text = "0";
        }

        public void Reset()
        {
            // Works through the check box, so CheckedChanged disables the sliders and resets
            // values; if the box is already unchecked, nothing changes.
            cbxColorBanlance.Checked = false;
        }

        //应用苹果风格
        public void AppleStyle()
        {
            // Replaces the designer's orange elapsed fill on both sliders with firebrick and a
            // dark gray outline.
            this.ColorBanlanceBar.ElapsedInnerColor = System.Drawing.Color.Firebrick;
            this.ColorBanlanceBar.ElapsedOuterColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.GrayBar.ElapsedInnerColor = System.Drawing.Color.Firebrick;
            this.GrayBar.ElapsedOuterColor = System.Drawing.Color.FromArgb(64, 64, 64);
        }

        public void ChangeBackColor(System.Drawing.Color col)
        {
            this.BackColor = col;
        }

        private void GrayBar_ValueChanged(object sender, EventArgs e)
        {
            if (!this.Params.IsUseColorBalance)
            {
                return;
            }
            this.Params.Gray = this.GrayBar.Value;
            this.lblGrayVal.Text = GrayBar.Value.ToString();
        }

        public void SetFontColor(System.Drawing.Color col)
        {
            // The chained assignment gives all six text controls the same color.
            this.lblGrayVal.ForeColor = this.cbxColorBanlance.ForeColor = this.lblGray.ForeColor = this.lblColorBanlanceVal.ForeColor = this.lblColorBanlance.ForeColor = this.label1.ForeColor = col;
        }
    }

    public class ColorBanlanceArgument
    {
        /// <summary>
        /// Starts at -1; the check-box handler sets it to the color-balance value only when the box
        /// is ticked.
        /// </summary>
        public float ColorGray = -1;
    }
}
