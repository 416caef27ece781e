/*
 * A panel that turns a noise-clearing render filter on or off and sets its strength on a slider
 * capped at 10, storing both in a shared RenderParams object. Checkbox and slider events write
 * into Params. Assigning Params runs the other way, pushing the stored degree and flag back into
 * the controls, which can fire those same handlers. Unchecking the box or pressing reset zeroes
 * the slider. Visible text and reset-button images come from LanguageCom and are refreshed
 * whenever its LanguageChanged event fires.
 */
namespace Soft.Video.Windows {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;

    [ToolboxItem(false)]
    public class ucClearNoise : UserControl {
        public ClearNoiseFuncEventHandler ClearNoiseBarValueChanged;
        private IContainer components = null;
        private Label label1;
        private Label lblClearNoise;
        private Soft.Controls.UC.ColorSlider ClearNoiseBar;
        private CheckBox cbxClearNoise;
        public Soft.Controls.UC.SkinButton btnReset;
        private Label lblClearNoiseVal;
        /// <summary>
        /// Starts non-null, and the Params setter keeps it non-null, so the handlers use it without
        /// checks.
        /// </summary>
        private Soft.VideoBase.RenderParams _params = new Soft.VideoBase.RenderParams();

        public ucClearNoise() {
            this.InitializeComponent();
            this.ClearNoiseBar.Enabled = false;
            GraphicsPath path = new GraphicsPath();
            // Makes the thumb a circle whose diameter is the slider height minus 7; with the
            // 21-pixel height set in InitializeComponent, that is 14 pixels.
            path.AddEllipse(new RectangleF(0f, 0f, (float) (this.ClearNoiseBar.Height - 7), (float) (this.ClearNoiseBar.Height - 7)));
            this.ClearNoiseBar.ThumbCustomShape = path;
            LanguageCom.GetInstance().LanguageChanged += new EventHandler(this.ucClearNoise_LanguageChanged);
            // Applies the current language now, because the event only covers later switches.
            this.LanguageChanged();
        }

        private void btnReset_Click(object sender, EventArgs e) {
            this.InitParam();
        }

        private void cbxClearNoise_CheckedChanged(object sender, EventArgs e) {
            ClearNoiseArgument argument = new ClearNoiseArgument();
            if (this.cbxClearNoise.Checked) {
                this.ClearNoiseBar.Enabled = true;
                argument.Enable = true;
                argument.ClearNoiseValue = this.ClearNoiseBar.Value;
            }
            else {
                this.ClearNoiseBar.Enabled = false;
                argument.Enable = false;
                // Zeroing happens before the assignments below, so an unchecked panel stores
                // degree 0 in Params.
                this.InitParam();
            }
            this.Params.SetFilter(Soft.VideoBase.RenderFilters.CUDA_FILTER_CLEAR_NOISE, this.cbxClearNoise.Checked);
            this.Params.IgnoreNoiseDegree = this.ClearNoiseBar.Value;
            this.Params.IsUseNoiseDegree = this.cbxClearNoise.Checked;
        }

        private void ClearNoiseBar_ValueChanged(object sender, EventArgs e) {
            // Ignores slider moves while the filter is off, so Params stays untouched in that
            // state; after the box is checked, the label refreshes only on the next move.
            if (this.Params.IsUseNoiseDegree) {
                this.lblClearNoiseVal.Text = this.ClearNoiseBar.Value.ToString();
                this.Params.IgnoreNoiseDegree = this.ClearNoiseBar.Value;
            }
        }

        public void AppleStyle() {
            this.ClearNoiseBar.ElapsedInnerColor = Color.Firebrick;
            this.ClearNoiseBar.ElapsedOuterColor = Color.FromArgb(0x40, 0x40, 0x40);
        }

        public void ChangeBackColor(Color col) {
            this.BackColor = col;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            StringFormat format = new StringFormat();
            this.label1 = new Label();
            this.lblClearNoise = new Label();
            this.ClearNoiseBar = new Soft.Controls.UC.ColorSlider();
            this.cbxClearNoise = new CheckBox();
            this.btnReset = new Soft.Controls.UC.SkinButton();
            this.lblClearNoiseVal = new Label();
            ((ISupportInitialize) this.btnReset).BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new Font("宋体", 10f, FontStyle.Bold);
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(5, 11);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x25, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "去噪";
            this.lblClearNoise.AutoSize = true;
            this.lblClearNoise.Font = new Font("宋体", 9f);
            this.lblClearNoise.ForeColor = Color.White;
            this.lblClearNoise.Location = new Point(13, 50);
            this.lblClearNoise.Name = "lblClearNoise";
            this.lblClearNoise.Size = new Size(0x23, 12);
            this.lblClearNoise.TabIndex = 1;
            this.lblClearNoise.Text = "去噪:";
            this.ClearNoiseBar.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            this.ClearNoiseBar.BackColor = Color.Transparent;
            this.ClearNoiseBar.BarInnerColor = Color.FromArgb(0x23, 0x23, 0x23);
            this.ClearNoiseBar.BarOuterColor = Color.FromArgb(60, 60, 60);
            this.ClearNoiseBar.BarPenColor = Color.FromArgb(0x51, 0x51, 0x51);
            this.ClearNoiseBar.BorderRoundRectSize = new Size(8, 8);
            this.ClearNoiseBar.Cursor = Cursors.Hand;
            this.ClearNoiseBar.DrawFocusRectangle = false;
            this.ClearNoiseBar.ElapsedInnerColor = Color.FromArgb(0xfa, 0xa1, 0x2d);
            this.ClearNoiseBar.ElapsedOuterColor = Color.FromArgb(0xfa, 0xa1, 0x2d);
            this.ClearNoiseBar.IntervaCol = Color.FromArgb(0xff, 0x66, 0);
            this.ClearNoiseBar.LargeChange = 1u;
            this.ClearNoiseBar.Location = new Point(0x40, 0x2b);
            this.ClearNoiseBar.Maximum = 10;
            this.ClearNoiseBar.MouseMoveValue = 0;
            this.ClearNoiseBar.Name = "ClearNoiseBar";
            this.ClearNoiseBar.Size = new Size(220, 0x15);
            this.ClearNoiseBar.SmallChange = 1u;
            this.ClearNoiseBar.TabIndex = 2;
            this.ClearNoiseBar.Text = "colorSlider1";
            this.ClearNoiseBar.ThumbRoundRectSize = new Size(8, 8);
            this.ClearNoiseBar.ThumbSize = 10;
            this.ClearNoiseBar.Value = 0;
            this.ClearNoiseBar.ValueChanged += new EventHandler(this.ClearNoiseBar_ValueChanged);
            this.cbxClearNoise.AutoSize = true;
            this.cbxClearNoise.Font = new Font("宋体", 9f);
            this.cbxClearNoise.ForeColor = Color.White;
            this.cbxClearNoise.Location = new Point(8, 0x5d);
            this.cbxClearNoise.Name = "cbxClearNoise";
            this.cbxClearNoise.Size = new Size(0x48, 0x10);
            this.cbxClearNoise.TabIndex = 3;
            this.cbxClearNoise.Text = "启用去噪";
            this.cbxClearNoise.UseVisualStyleBackColor = true;
            this.cbxClearNoise.CheckedChanged += new EventHandler(this.cbxClearNoise_CheckedChanged);
            this.btnReset.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnReset.BackColor = Color.Transparent;
            this.btnReset.Caption = "";
            this.btnReset.DialogResult = DialogResult.None;
            this.btnReset.Disable = Soft.Video.Windows.Properties.Resources.Reset_disable;
            this.btnReset.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btnReset.ForeColor = Color.White;
            this.btnReset.Hover = Soft.Video.Windows.Properties.Resources.Reset_hover;
            this.btnReset.Image = Soft.Video.Windows.Properties.Resources.Reset_normal;
            this.btnReset.Location = new Point(0xdf, 0xfd);
            this.btnReset.Name = "btnReset";
            this.btnReset.Normal = Soft.Video.Windows.Properties.Resources.Reset_normal;
            this.btnReset.PressButton = false;
            this.btnReset.Pressed = Soft.Video.Windows.Properties.Resources.Reset_press;
            this.btnReset.PressedFlag = false;
            this.btnReset.Size = new Size(0x6f, 30);
            this.btnReset.SizeMode = PictureBoxSizeMode.CenterImage;
            this.btnReset.TabIndex = 0x1c;
            this.btnReset.TabStop = false;
            format.Alignment = StringAlignment.Center;
            format.HotkeyPrefix = HotkeyPrefix.None;
            format.LineAlignment = StringAlignment.Center;
            format.Trimming = StringTrimming.Character;
            this.btnReset.TextAlignment = format;
            this.btnReset.TextColor = Color.White;
            this.btnReset.TextFont = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btnReset.Click += new EventHandler(this.btnReset_Click);
            this.lblClearNoiseVal.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.lblClearNoiseVal.Font = new Font("宋体", 9f);
            this.lblClearNoiseVal.ForeColor = Color.White;
            this.lblClearNoiseVal.Location = new Point(0x129, 0x2d);
            this.lblClearNoiseVal.Name = "lblClearNoiseVal";
            this.lblClearNoiseVal.Size = new Size(0x32, 20);
            this.lblClearNoiseVal.TabIndex = 30;
            this.lblClearNoiseVal.TextAlign = ContentAlignment.MiddleCenter;
            base.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(0x13, 0x17, 0x19);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.lblClearNoiseVal);
            base.Controls.Add(this.btnReset);
            base.Controls.Add(this.cbxClearNoise);
            base.Controls.Add(this.ClearNoiseBar);
            base.Controls.Add(this.lblClearNoise);
            base.Name = "ucClearNoise";
            base.Size = new Size(0x161, 300);
            ((ISupportInitialize) this.btnReset).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public void Reset() {
            // Reaches cbxClearNoise_CheckedChanged only if the box was checked, because
            // CheckedChanged fires only on a real change.
            this.cbxClearNoise.Checked = false;
        }

        public void SetFontColor(Color co1) {
            // The chained assignment gives all four text controls the same colour.
            Color color = this.lblClearNoiseVal.ForeColor = this.cbxClearNoise.ForeColor = co1;
            Color color2 = color;
            this.lblClearNoise.ForeColor = color2;
            this.label1.ForeColor = color2;
        }

        private void ucClearNoise_LanguageChanged(object sender, EventArgs e) {
            this.LanguageChanged();
        }

        private void LanguageChanged() {
            string text = LanguageCom.GetText("VideoPra34");
            this.label1.Text = text;
            this.lblClearNoise.Text = text + ":";
            this.cbxClearNoise.Text = LanguageCom.GetText("VideoPra35");
            // Outside Chinese, the image-only reset button is swapped for a generic button with a
            // text caption.
            if (!LanguageCom.IsChinese) {
                this.btnReset.Normal = Soft.Video.Windows.Properties.Resources.btnSec_normal;
                this.btnReset.Pressed = Soft.Video.Windows.Properties.Resources.btnSec_pressed;
                this.btnReset.Hover = Soft.Video.Windows.Properties.Resources.btnSec_hover;
                this.btnReset.Caption = LanguageCom.GetText("VideoPra40");
            }
            else {
                this.btnReset.Normal = Soft.Video.Windows.Properties.Resources.Reset_normal;
                this.btnReset.Pressed = Soft.Video.Windows.Properties.Resources.Reset_press;
                this.btnReset.Hover = Soft.Video.Windows.Properties.Resources.Reset_hover;
                this.btnReset.Caption = "";
            }
        }

        public Font TextFont {
            set {
                this.label1.Font = value;
                this.lblClearNoise.Font = value;
                this.cbxClearNoise.Font = value;
                this.btnReset.TextFont = value;
                this.lblClearNoiseVal.Font = value;
            }
        }

        public Soft.VideoBase.RenderParams Params {
            get {
                return this._params;
            }
            set {
                this._params = value;
                // Replaces a null value with a fresh default instance.
                if (this._params == null) {
                    this._params = new Soft.VideoBase.RenderParams();
                }
                this.ValueChangeNotice();
            }
        }

        private void ValueChangeNotice() {
            // Sets the slider first so its ValueChanged handler sees the new Params; setting the
            // checkbox then runs cbxClearNoise_CheckedChanged only if its state flips, and a flip
            // to unchecked zeroes the degree just loaded.
            this.ClearNoiseBar.Value = this.Params.IgnoreNoiseDegree;
            this.cbxClearNoise.Checked = this.Params.IsUseNoiseDegree;
        }

        private void InitParam() {
            // The slider's ValueChanged handler also writes this 0 into Params while
            // IsUseNoiseDegree is set; the label is set here because that handler skips it
            // otherwise.
            this.ClearNoiseBar.Value = 0;
            this.lblClearNoiseVal.Text = "0";
        }
    }
}
