/*
 * Edits the sharpening settings of a shared RenderParams object through a basic on/off checkbox
 * and an advanced group with sigma and size sliders. Assigning Params copies its values into the
 * sliders and checkboxes; the controls' event handlers then write back into that same object,
 * keeping the SHARPEN and ADVANCE_SHARPEN filter flags in step with the IsUse properties. The
 * advance button swaps between the basic checkbox and the advanced group. Slider changes reach
 * Params only while IsUseAdvanceSharp is true, so the advanced checkbox must be checked first. A
 * language-change event relabels the controls and swaps button images.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Soft.Logging;
using Soft.Language;
using Soft.VideoBase;

namespace Soft.Video.Windows
{
    [ToolboxItem(false)]
    public partial class ucSharper : UserControl
    {
        /// <summary>
        /// The sliders start disabled until advanced sharpening is checked. Each thumb is a circle
        /// of diameter Height - 7, which is 14 pixels for the 21-pixel-high sliders set in the
        /// designer.
        /// </summary>
        public ucSharper()
        {
            InitializeComponent();
            EnableBars(false);
            GraphicsPath SigmThumbPath = new GraphicsPath();
            SigmThumbPath.AddEllipse(new RectangleF(0, 0, SigmaBar.Height-7, SigmaBar.Height-7));
            SigmaBar.ThumbCustomShape = SigmThumbPath;
            GraphicsPath sizeThumbPath = new GraphicsPath();
            sizeThumbPath.AddEllipse(new RectangleF(0, 0, SizeBar.Height-7, SizeBar.Height-7));
            SizeBar.ThumbCustomShape = sizeThumbPath;
            LanguageCom.GetInstance().LanguageChanged += new EventHandler(ucSharper_LanguageChanged);
            LanguageChanged();
        }

        void ucSharper_LanguageChanged(object sender, EventArgs e)
        {
            LanguageChanged();
        }

        /// <summary>
        /// For non-Chinese languages the buttons get generic images plus a translated caption; for
        /// Chinese the designer's images come back and the captions are cleared.
        /// </summary>
        private void LanguageChanged()
        {
            cbxSharper.Text = LanguageCom.GetText("VideoPra13");

            lblSigmaBar.Text = LanguageCom.GetText("VideoPra14");
          
            label1.Text = LanguageCom.GetText("VideoPra11");
            lblSize.Text = LanguageCom.GetText("VideoPra15");
            gbxParam.Text = LanguageCom.GetText("VideoPra12");
            cbxAdvanceSharper.Text = LanguageCom.GetText("VideoPra16");
            if (!LanguageCom.IsChinese)
            {
                btnReset.Normal = Properties.Resources.btnSec_normal;
                btnReset.Pressed = Properties.Resources.btnSec_pressed;
                btnReset.Hover = Properties.Resources.btnSec_hover;
                btnReset.Caption = LanguageCom.GetText("VideoPra40");

                skinButtonAdvance.Normal = Properties.Resources.btnSec_normal;
                skinButtonAdvance.Pressed = Properties.Resources.btnSec_pressed;
                skinButtonAdvance.Hover = Properties.Resources.btnSec_hover;
                skinButtonAdvance.Caption = LanguageCom.GetText("VideoPra42");
            }
            else
            {
                btnReset.Normal = Properties.Resources.Reset_normal;
                btnReset.Pressed = Properties.Resources.Reset_press;
                btnReset.Hover = Properties.Resources.Reset_hover;
                btnReset.Caption = "";

                skinButtonAdvance.Normal = Properties.Resources.SharpAdvance_normal;
                skinButtonAdvance.Pressed = Properties.Resources.SharpAdvance_press;
                skinButtonAdvance.Hover = Properties.Resources.SharpAdvance_hover;
                skinButtonAdvance.Caption = "";
            }
        }

        public Soft.VideoBase.RenderParams Params
        {
            get
            {
                return _params;
            }
            // A null value is replaced with a fresh RenderParams, so Params is never null for the
            // handlers below.
            set
            {
                _params = value;
                if (null == _params)
                {
                    _params = new Soft.VideoBase.RenderParams();
                }
                ValueChangeNotice();
            }
        }

        /// <summary>
        /// Setting the checkboxes here raises their CheckedChanged handlers when the state changes,
        /// and those handlers write back into Params.
        /// </summary>
        private void ValueChangeNotice()
        {
            int num = 0;
            // Inverse of the sigma handler: sigma 1.4 gives round(0.9 * 20) = 18. The checks are
            // strict, so a result equal to Minimum or Maximum, such as 0 or 50, leaves the slider
            // where it was.
            num = (int)Math.Round((Params.SharpSigma - 0.5) * 20.0);
            if (num > SigmaBar.Minimum && num < SigmaBar.Maximum)
            {
                SigmaBar.Value = num;
            }
            // Integer division inverts the size handler: size 7 gives (7 - 3) / 2 = 2. Size 21
            // maps to 9, the Maximum, and is ignored.
            num = (Params.SharpSize -3)/2;
            if (num > SizeBar.Minimum && num < SizeBar.Maximum)
            {
                SizeBar.Value = num;
            }
            cbxSharper.Checked = Params.IsUseSharp;
            cbxAdvanceSharper.Checked = Params.IsUseAdvanceSharp;
        }

        public Font TextFont
        {
            set
            {
                label1.Font = value;
                cbxSharper.Font = value;
                gbxParam.Font = value;
                skinButtonAdvance.TextFont = value;
                lblSigmaBar.Font = value;
                lblSigmaBarVal.Font = value;
                lblSize.Font = value;
                lblSizeVal.Font = value;
                cbxAdvanceSharper.Font = value;
                btnReset.TextFont = value;
            }
        }

        private void cbxSharper_CheckedChanged(object sender, EventArgs e)
        {
            // Both the filter flag and IsUseSharp are updated so that they agree.
            Params.SetFilter(RenderFilters.SHARPEN, cbxSharper.Checked);
            Params.IsUseSharp = cbxSharper.Checked;
        }

        /// <summary>
        /// Unchecking runs the checkbox handlers when the state changes. This turns SHARPEN off and
        /// returns the sliders to their defaults.
        /// </summary>
        public void Reset()
        {
            cbxSharper.Checked = false;
            cbxAdvanceSharper.Checked = false;
        }
        
        public void AppleStyle()
        {
            SigmaBar.ElapsedInnerColor = Color.Firebrick;
            SigmaBar.ElapsedOuterColor = Color.FromArgb(64, 64, 64);

            SizeBar.ElapsedInnerColor = Color.Firebrick;
            SizeBar.ElapsedOuterColor = Color.FromArgb(64, 64, 64);
        }      

        private void skinButtonAdvance_Click(object sender, EventArgs e)
        {
            // Leaving advanced mode unchecks the advanced box, whose handler resets the sliders
            // and clears SHARPEN. Entering it unchecks the basic box first, which also clears
            // SHARPEN, before hiding that box.
            if (_adavanceSharp)
            {
                cbxSharper.Visible = true;                
                gbxParam.Visible = false;   
                cbxAdvanceSharper.Checked = false;                
            }
            else
            {
                cbxSharper.Checked = false;
                cbxSharper.Visible = false;
                gbxParam.Visible = true;
            }
            _adavanceSharp = !_adavanceSharp;
        }

        private void SigmaBar_ValueChanged(object sender, EventArgs e)
        {
            if (!Params.IsUseAdvanceSharp)
            {
                return;
            }
            Params.SetFilter(RenderFilters.SHARPEN, true);
            Params.SetFilter(RenderFilters.ADVANCE_SHARPEN, true);
            // Maps slider 0..50 to sigma 0.5..3.0; for example 18 / 20.0 + 0.5 = 1.4.
            Params.SharpSigma = SigmaBar.Value / 20.0 + 0.5;
        }

        private void SizeBar_ValueChanged(object sender, EventArgs e)
        {
            if (!Params.IsUseAdvanceSharp)
            {
                return;
            }
            Params.SetFilter(RenderFilters.SHARPEN, true);
            Params.SetFilter(RenderFilters.ADVANCE_SHARPEN, true);
            // Maps slider 0..9 to odd sizes 3..21; for example 2 * 2 + 3 = 7.
            Params.SharpSize = SizeBar.Value * 2 + 3;
        }

        /// <summary>
        /// IsUseAdvanceSharp is assigned last. When the box is unchecked, InitParam therefore runs
        /// while the flag is still true, so any slider handlers it raises store the default sigma
        /// and size in Params. SHARPEN is switched off after that, which overrides the handlers
        /// turning it on.
        /// </summary>
        private void cbxAdvanceSharper_CheckedChanged(object sender, EventArgs e)
        {
            if (cbxAdvanceSharper.Checked)
            {
                EnableBars(true);
                Params.SetFilter(RenderFilters.SHARPEN, true);
                Params.SetFilter(RenderFilters.ADVANCE_SHARPEN, true);
            }
            else
            {
                EnableBars(false);               
                InitParam();
                Params.SetFilter(RenderFilters.SHARPEN, false);
            }                        
            Params.IsUseAdvanceSharp = cbxAdvanceSharper.Checked;
        }

        /// <summary>
        /// These defaults agree with the labels through the handler formulas: 18 gives 1.4 and 2
        /// gives 7.
        /// </summary>
        private void InitParam()
        {
            SigmaBar.Value = 18;
            lblSigmaBarVal.Text = "1.4";
            SizeBar.Value = 2;
            lblSizeVal.Text = "7";         
        }

        private void EnableBars(bool enable)
        {
            SigmaBar.Enabled = enable;
            SizeBar.Enabled = enable;
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            // Slider defaults reach Params only while advanced sharpening is on, because of the
            // guard in the slider handlers.
            InitParam();
        }

        public void ChangeBackColor(Color col)
        {
            this.BackColor = col;
        }

        public void SetFontColor(Color co1)
        {
            cbxSharper.ForeColor = gbxParam.ForeColor = cbxAdvanceSharper.ForeColor = lblSize.ForeColor = lblSizeVal.ForeColor = lblSigmaBar.ForeColor = lblSigmaBarVal.ForeColor = label1.ForeColor = co1;
        }
    }
}
