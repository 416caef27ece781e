/*
 * Edits a RenderParams through four sliders (light, contrast, hue, saturation) and an enable
 * checkbox. Assigning Params pushes its values into the sliders and checkbox. Each slider handler
 * writes back into Params only while Params.IsUseEnhance is true. The checkbox decides whether the
 * sliders are enabled and sets the Enhance filter flag. Unchecking it first restores default
 * slider values, and only then clears IsUseEnhance. Labels and the reset button are re-localized
 * whenever the shared LanguageCom instance raises LanguageChanged.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Soft.Controls.UC;
using Soft.Language;
using Soft.VideoBase;

namespace Soft.Video.Windows
{
    [ToolboxItem(false)]
    public partial class ucEnhance : UserControl
    {
        private Label label1;
        private Label lblLight;
        private ColorSlider LightBar;
        private CheckBox cbxEnhanceEnable;
        public SkinButton btnReset;
        private Label lblLightVal;
        private ColorSlider ContrastBar;
        private Label lblContrast;
        private Label lblConVal;
        private Label lblHue;
        private Label lblHueVal;
        private ColorSlider HueBar;
        private Label lblSaturation;
        private Label lblSaturationVal;
        private ColorSlider SaturationBar;
        /// <summary>
        /// Starts as a fresh instance, so the handlers have a non-null object even before a caller
        /// assigns Params.
        /// </summary>
        private RenderParams _params = new RenderParams();
        public ucEnhance()
        {
            this.InitializeComponent();
            // Sliders start disabled to match the checkbox, which starts unchecked.
            this.EnableBars(false);
            GraphicsPath path = new GraphicsPath();
            // Gives the thumb a circular shape sized from the bar height: the designer height of
            // 21 gives a 14 by 14 circle. This runs after InitializeComponent so the height is
            // already set.
            path.AddEllipse(new RectangleF(0f, 0f, (float)(this.LightBar.Height - 7), (float)(this.LightBar.Height - 7)));
            this.LightBar.ThumbCustomShape = path;
            GraphicsPath path2 = new GraphicsPath();
            path2.AddEllipse(new RectangleF(0f, 0f, (float) (this.ContrastBar.Height - 7), (float) (this.ContrastBar.Height - 7)));
            this.ContrastBar.ThumbCustomShape = path2;
            GraphicsPath path3 = new GraphicsPath();
            path3.AddEllipse(new RectangleF(0f, 0f, (float)(this.HueBar.Height - 7), (float)(this.HueBar.Height - 7)));
            this.HueBar.ThumbCustomShape = path3;
            GraphicsPath path4 = new GraphicsPath();
            path4.AddEllipse(new RectangleF(0f, 0f, (float)(this.SaturationBar.Height - 7), (float)(this.SaturationBar.Height - 7)));
            this.SaturationBar.ThumbCustomShape = path4;
            // Subscribes to the shared language instance, then applies the current language once
            // so the texts are right from construction.
            LanguageCom.GetInstance().LanguageChanged += ucEnhance_LanguageChanged;
            LanguageChanged();

        }

        void ucEnhance_LanguageChanged(object sender, System.EventArgs e)
        {
            LanguageChanged();
        }

        private void LanguageChanged()
        {
            label1.Text = LanguageCom.GetText("VideoPra2");
            lblSaturation.Text = LanguageCom.GetText("VideoPra5");
            lblHue.Text = LanguageCom.GetText("VideoPra6");
            lblLight.Text = LanguageCom.GetText("VideoPra3");
            lblContrast.Text = LanguageCom.GetText("VideoPra4");
            cbxEnhanceEnable.Text = LanguageCom.GetText("VideoPra7");
            // In Chinese the reset button shows its own image with no caption; in other languages
            // it uses the generic button images with a localized caption.
            if (LanguageCom.IsChinese)
            {
                btnReset.Normal = Properties.Resources.Reset_normal;
                btnReset.Pressed = Properties.Resources.Reset_press;
                btnReset.Hover = Properties.Resources.Reset_hover;
                btnReset.Caption = "";
            }
            else
            {
                btnReset.Normal = Properties.Resources.btnSec_normal;
                btnReset.Pressed = Properties.Resources.btnSec_pressed;
                btnReset.Hover = Properties.Resources.btnSec_hover;
                btnReset.Caption = LanguageCom.GetText("VideoPra40");
            }
        }
        public RenderParams Params
        {
            get { return _params; }
            set
            {
                _params = value;
                // A null assignment is replaced by a new default object, so the slider handlers
                // never dereference null.
                if (_params == null)
                {
                    _params = new RenderParams();
                }
                ValueChangeNotice();

            }
        }
        private void ValueChangeNotice()
        {
            // Slider values are set before the checkbox. If the checkbox state then changes to
            // unchecked, its handler resets the sliders; the new Params is not overwritten because
            // its IsUseEnhance is already false.
            this.LightBar.Value = Params.Light;
            this.ContrastBar.Value = Params.Contrast;
            this.HueBar.Value = Params.Hue;
            this.SaturationBar.Value = Params.Saturation;
            this.cbxEnhanceEnable.Checked = Params.IsUseEnhance;
        }
        /// <summary>
        /// Write-only: applies one font to every label, the checkbox and the reset button text.
        /// </summary>
        public Font TextFont
        {
            set
            {
                this.label1.Font = value;
                this.lblLight.Font = value;
                this.lblContrast.Font = value;
                this.lblSaturation.Font = value;
                this.lblHue.Font = value;
                this.lblLightVal.Font = value;
                this.lblConVal.Font = value;
                this.lblSaturationVal.Font = value;
                this.lblHueVal.Font = value;
                this.btnReset.TextFont = value;
                this.cbxEnhanceEnable.Font = value;
            }
        }
        private void LightBar_ValueChanged(object sender, System.EventArgs e)
        {

            // While enhancement is off, slider movement neither changes Params nor updates the
            // value label.
            if (!Params.IsUseEnhance)
            { }
            else
            {
                Params.Light = (int)this.LightBar.Value;
                this.lblLightVal.Text = this.LightBar.Value.ToString();
            }
        }
        private void ContrastBar_ValueChanged(object sender, System.EventArgs e)
        {
            if (!Params.IsUseEnhance)
            { }
            else
            {
                Params.Contrast = (int)this.ContrastBar.Value;
                this.lblConVal.Text = this.ContrastBar.Value.ToString();
            }
        }
        private void HueBar_ValueChanged(object sender, System.EventArgs e)
        {
            if (!Params.IsUseEnhance)
            { }
            else
            {
                Params.Hue = (int)this.HueBar.Value;
                this.lblHueVal.Text = this.HueBar.Value.ToString();
            }
        }
        private void SaturationBar_ValueChanged(object sender, System.EventArgs e)
        {
            if (!Params.IsUseEnhance)
            { }
            else
            {
                Params.Saturation = (int)this.SaturationBar.Value;
                this.lblSaturationVal.Text = this.SaturationBar.Value.ToString();
            }
        }
        private void btnReset_Click(object sender, System.EventArgs e)
        {
            InitParam();
        }
        /// <summary>
        /// Restores the designer defaults: 0 for light, hue and saturation, and 10 for contrast.
        /// The labels are set here directly because the slider handlers update them only when
        /// enhancement is on.
        /// </summary>
        private void InitParam()
        {
            this.LightBar.Value = 0;
            this.ContrastBar.Value = 10;
            this.HueBar.Value = 0;
            this.SaturationBar.Value = 0;
            this.lblLightVal.Text = "0";
            this.lblConVal.Text = "10";
            this.lblHueVal.Text = " 0";
            this.lblSaturationVal.Text = "0";
        }
        /// <summary>
        /// Unchecking runs cbxEnhanceEnable_CheckedChanged only if the box was checked, which then
        /// resets the sliders and clears the filter. If it is already unchecked, nothing happens.
        /// </summary>
        public void Reset()
        {
            this.cbxEnhanceEnable.Checked = false;
        }
        /// <summary>
        /// Recolours only the filled part of all four sliders.
        /// </summary>
        public void AppleStyle()
        {
            this.LightBar.ElapsedInnerColor = Color.Firebrick;
            this.LightBar.ElapsedOuterColor = Color.FromArgb(64, 64, 64);
            this.ContrastBar.ElapsedInnerColor = Color.Firebrick;
            this.ContrastBar.ElapsedOuterColor = Color.FromArgb(64, 64, 64);
            this.HueBar.ElapsedInnerColor = Color.Firebrick;
            this.HueBar.ElapsedOuterColor = Color.FromArgb(64, 64, 64);
            this.SaturationBar.ElapsedInnerColor = Color.Firebrick;
            this.SaturationBar.ElapsedOuterColor = Color.FromArgb(64, 64, 64);
        }
        public void ChangeBackColor(Color col)
        {
            this.BackColor = col;
            
        }
  
        private void cbxEnhanceEnable_CheckedChanged(object sender, System.EventArgs e)
        {
            if (cbxEnhanceEnable.Checked)
            {
                this.EnableBars(true);
            }
            else
            {
                this.EnableBars(false);
                // Runs while Params.IsUseEnhance is still true, so the slider handlers store the
                // defaults (for example Contrast = 10) into Params before enhancement is switched
                // off.
                btnReset_Click(null, null);
            }
            // The filter flag and IsUseEnhance are kept equal to the checkbox state. IsUseEnhance
            // is set last so the reset above still reaches Params.
            Params.SetFilter(RenderFilters.Enhance, this.cbxEnhanceEnable.Checked);

            Params.IsUseEnhance = this.cbxEnhanceEnable.Checked;
        }
        private void EnableBars(bool enable)
        {
           
            if (enable)
            {

                this.LightBar.Enabled = true;
                this.ContrastBar.Enabled = true;
                this.HueBar.Enabled = true;
                this.SaturationBar.Enabled = true;
            }
            else
            {
                this.LightBar.Enabled = false;
                this.ContrastBar.Enabled = false;
                this.HueBar.Enabled = false;
                this.SaturationBar.Enabled = false;

            }
            
           
        }
        private void ucEnhance_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Recolours the labels and the checkbox; the reset button keeps its own text colour.
        /// </summary>
        public void SetFontColor(Color co1)
        {
            this.cbxEnhanceEnable.ForeColor = co1;
            this.lblSaturationVal.ForeColor = co1;
            this.lblSaturation.ForeColor = co1;
            this.lblLightVal.ForeColor = co1;
            this.lblLight.ForeColor = co1;
            this.lblHueVal.ForeColor = co1;
            this.lblHue.ForeColor = co1;
            this.lblContrast.ForeColor = co1;
            this.lblConVal.ForeColor = co1;
            this.label1.ForeColor = co1;

        }
      
    }
}
