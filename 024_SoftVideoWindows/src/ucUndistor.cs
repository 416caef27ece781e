/*
 * A WinForms panel that edits lens-correction settings held in a RenderParams object. Six sliders
 * map to RatioX, RatioY, K1, K2, P1 and P2 at 1000 slider units per unit. A checkbox switches
 * correction on, a rotate button steps the angle in 90-degree turns, and a reset button restores
 * default slider positions. The checkbox handler is the gate: the sliders stay disabled and their
 * handlers ignore changes until Params.IsUseCorrect is true, and enabling copies every slider
 * value and the stored angle into Params. Assigning Params pushes its values back into the
 * controls, and captions follow LanguageCom, refreshed whenever its LanguageChanged event fires.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soft.VideoBase;

namespace Soft.Video.Windows
{
    [ToolboxItem(false)]
    public class ucUndistor : UserControl
    {
        /// <summary>
        /// Builds the child controls and disables the sliders to match the unchecked checkbox. It
        /// gives each slider a circular thumb whose diameter is the bar height minus 7 px, so a 21
        /// px bar gets a 14 px circle. Then it subscribes to the shared LanguageCom instance and
        /// applies the current texts once.
        /// </summary>
        public ucUndistor()
        {
            InitializeComponent();
            EnableBars(false);

            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            gp.AddEllipse(new RectangleF(0, 0, WidthRateBar.Height - 7, WidthRateBar.Height - 7));
            WidthRateBar.ThumbCustomShape = gp;

            System.Drawing.Drawing2D.GraphicsPath gp2 = new System.Drawing.Drawing2D.GraphicsPath();
            gp2.AddEllipse(new RectangleF(0, 0, HeightRateBar.Height - 7, HeightRateBar.Height - 7));
            HeightRateBar.ThumbCustomShape = gp2;

            System.Drawing.Drawing2D.GraphicsPath gp3 = new System.Drawing.Drawing2D.GraphicsPath();
            gp3.AddEllipse(new RectangleF(0, 0, K1Bar.Height - 7, K1Bar.Height - 7));
            K1Bar.ThumbCustomShape = gp3;

            System.Drawing.Drawing2D.GraphicsPath gp5 = new System.Drawing.Drawing2D.GraphicsPath();
            gp5.AddEllipse(new RectangleF(0, 0, K2Bar.Height - 7, K2Bar.Height - 7));
            K2Bar.ThumbCustomShape = gp5;

            System.Drawing.Drawing2D.GraphicsPath gp6 = new System.Drawing.Drawing2D.GraphicsPath();
            gp6.AddEllipse(new RectangleF(0, 0, P1Bar.Height - 7, P1Bar.Height - 7));
            P1Bar.ThumbCustomShape = gp6;

            System.Drawing.Drawing2D.GraphicsPath gp7 = new System.Drawing.Drawing2D.GraphicsPath();
            gp7.AddEllipse(new RectangleF(0, 0, P2Bar.Height - 7, P2Bar.Height - 7));
            P2Bar.ThumbCustomShape = gp7;
            LanguageCom.GetInstance().LanguageChanged += new EventHandler(ucUndistor_LanguageChanged);
            LanguageChanged();
        }

        /// <summary>
        /// Forwards the LanguageCom event so texts are refreshed whenever the language switches.
        /// </summary>
        void ucUndistor_LanguageChanged(object sender, EventArgs e)
        {
            LanguageChanged();
        }

        /// <summary>
        /// Sets label texts from LanguageCom keys. For a non-Chinese language, both buttons get the
        /// generic button images plus a translated caption; for Chinese, they get their own
        /// Reset/Rotate images and an empty caption.
        /// </summary>
        private void LanguageChanged()
        {
            label1.Text = LanguageCom.GetText("VideoPra23");
            lblWidthRate.Text = LanguageCom.GetText("VideoPra24");
            cbxUndistor.Text = LanguageCom.GetText("VideoPra30");
            lblHeightRate.Text = LanguageCom.GetText("VideoPra25");
            lblK1.Text = LanguageCom.GetText("VideoPra26");
            lblK2.Text = LanguageCom.GetText("VideoPra27");
            lblP1.Text = LanguageCom.GetText("VideoPra28");
            lblP2.Text = LanguageCom.GetText("VideoPra29");
            if (!LanguageCom.IsChinese)
            {
                this.btnReset.Normal = Soft.Video.Windows.Properties.Resources.btnSec_normal;
                this.btnReset.Pressed = Soft.Video.Windows.Properties.Resources.btnSec_pressed;
                this.btnReset.Hover = Soft.Video.Windows.Properties.Resources.btnSec_hover;
                this.btnReset.Caption = LanguageCom.GetText("VideoPra40");

                this.skinButtonRotate.Normal = Soft.Video.Windows.Properties.Resources.btnSec_normal;
                this.skinButtonRotate.Pressed = Soft.Video.Windows.Properties.Resources.btnSec_pressed;
                this.skinButtonRotate.Hover = Soft.Video.Windows.Properties.Resources.btnSec_hover;
                this.skinButtonRotate.Caption = LanguageCom.GetText("VideoPra41");
            }
            else
            {
                this.btnReset.Normal = Soft.Video.Windows.Properties.Resources.Reset_normal;
                this.btnReset.Pressed = Soft.Video.Windows.Properties.Resources.Reset_press;
                this.btnReset.Hover = Soft.Video.Windows.Properties.Resources.Reset_hover;
                this.btnReset.Caption = "";

                this.skinButtonRotate.Normal = Soft.Video.Windows.Properties.Resources.Rotate_normal;
                this.skinButtonRotate.Pressed = Soft.Video.Windows.Properties.Resources.Rotate_press;
                this.skinButtonRotate.Hover = Soft.Video.Windows.Properties.Resources.Rotate_hover;
                this.skinButtonRotate.Caption = "";
            }
        }

        /// <summary>
        /// Rotation in degrees. The rotate button keeps it at 0, 90, 180 or 270, but the
        /// RotateAngle setter accepts any value.
        /// </summary>
        private double _rotateAngle;

        /// <summary>
        /// Backing store for Params; the setter below keeps it from ever being null.
        /// </summary>
        private RenderParams _params = new RenderParams();

        public UndistorEventHandler UndistorEvent;

        /// <summary>
        /// 变形校正参数
        /// </summary>
        public RenderParams Params
        {
            get { return _params; }
            // A null value is replaced by a new RenderParams, so the handlers can dereference
            // Params without checks. The controls are then synced from the new object.
            set
            {
                _params = value;
                if (_params == null)
                {
                    _params = new RenderParams();
                }
                ValueChangeNotice();
            }
        }

        /// <summary>
        /// Scales each parameter by 1000 and truncates with the int cast, so a RatioX of 0.5
        /// becomes 500 and a K1 of 0.1234 becomes 123. Only the two ratio labels are written here,
        /// as raw double text. Setting cbxUndistor.Checked raises CheckedChanged only when the
        /// state actually differs. That call then either copies slider values into Params or resets
        /// them.
        /// </summary>
        private void ValueChangeNotice()
        {
            WidthRateBar.Value = (int)(Params.RatioX * 1000);
            HeightRateBar.Value = (int)(Params.RatioY * 1000);
            K1Bar.Value = (int)(Params.K1 * 1000);
            K2Bar.Value = (int)(Params.K2 * 1000);
            P1Bar.Value = (int)(Params.P1 * 1000);
            P2Bar.Value = (int)(Params.P2 * 1000);

            lblWidthRateVal.Text = Params.RatioX.ToString();
            lblHeightRateVal.Text = Params.RatioY.ToString();
            cbxUndistor.Checked = Params.IsUseCorrect;
        }

        /// <summary>
        /// 旋转角度
        /// </summary>
        public double RotateAngle
        {
            get { return _rotateAngle; }
            // Only stores the angle. Params.RotateAngle receives it later, when correction is
            // enabled or the rotate button is clicked.
            set
            {
                _rotateAngle = value;
            }
        }

        public Font TextFont
        {
            // Write-only; applies one font to every label, the checkbox and both button captions.
            set
            {
                label1.Font = value;
                lblWidthRate.Font = value;
                lblWidthRateVal.Font = value;
                lblHeightRate.Font = value;
                lblHeightRateVal.Font = value;
                lblK1.Font = value;
                lblK1Val.Font = value;
                lblK2.Font = value;
                lblK2Val.Font = value;
                lblP1.Font = value;
                lblP1Val.Font = value;
                lblP2.Font = value;
                lblP2Val.Font = value;
                cbxUndistor.Font = value;
                btnReset.TextFont = value;
                skinButtonRotate.TextFont = value;
            }
        }
        /// <summary>
        /// Ignored while correction is off. Otherwise it divides the slider value by 1000.0 and
        /// shows it in the current culture's fixed-point format, so a value of 750 sets RatioX to
        /// 0.75 and the label to "0.75". The five handlers below follow the same pattern.
        /// </summary>
        private void WidthRateBar_ValueChanged(object sender, EventArgs e)
        {
            if (!Params.IsUseCorrect)
            {
                return;
            }
            Params.RatioX = WidthRateBar.Value / 1000.0;
            lblWidthRateVal.Text = string.Format("{0:F}", WidthRateBar.Value / 1000.0);
        }

        private void HeightRateBar_ValueChanged(object sender, EventArgs e)
        {
            if (!Params.IsUseCorrect)
            {
                return;
            }
            Params.RatioY = HeightRateBar.Value / 1000.0;
            lblHeightRateVal.Text = string.Format("{0:F}", HeightRateBar.Value / 1000.0);
        }

        private void K1Bar_ValueChanged(object sender, EventArgs e)
        {
            if (!Params.IsUseCorrect)
            {
                return;
            }
            Params.K1 = K1Bar.Value / 1000.0;
            lblK1Val.Text = string.Format("{0:F}", K1Bar.Value / 1000.0);
        }

        private void K2Bar_ValueChanged(object sender, EventArgs e)
        {
            if (!Params.IsUseCorrect)
            {
                return;
            }
            Params.K2 = K2Bar.Value / 1000.0;
            lblK2Val.Text = string.Format("{0:F}", K2Bar.Value / 1000.0);
        }

        /// <summary>
        /// P1Bar runs from -1000 to 1000, so P1 spans -1.0 to 1.0; for example, -250 gives -0.25.
        /// </summary>
        private void P1Bar_ValueChanged(object sender, EventArgs e)
        {
            if (!Params.IsUseCorrect)
            {
                return;
            }
            Params.P1 = P1Bar.Value / 1000.0;
            lblP1Val.Text = string.Format("{0:F}", P1Bar.Value / 1000.0);
        }

        private void P2Bar_ValueChanged(object sender, EventArgs e)
        {
            if (!Params.IsUseCorrect)
            {
                return;
            }
            Params.P2 = P2Bar.Value / 1000.0;
            lblP2Val.Text = string.Format("{0:F}", P2Bar.Value / 1000.0);
        }

        /// <summary>
        /// Moves the sliders and labels back to their defaults without writing Params directly.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            InitParam();
        }

        /// <summary>
        /// The filter flag is set first, then the branch runs. Enabling copies all six slider
        /// values and the stored angle into Params, because slider moves made while disabled were
        /// never recorded. Disabling resets the sliders and zeroes the angle in Params.
        /// </summary>
        private void cbxUndistor_CheckedChanged(object sender, EventArgs e)
        {
            Params.SetFilter(RenderFilters.Correct, cbxUndistor.Checked);

            if (cbxUndistor.Checked)
            {
                EnableBars(true);
                Params.RatioX = WidthRateBar.Value / 1000.0;
                Params.RatioY = HeightRateBar.Value / 1000.0;
                Params.K1 = K1Bar.Value / 1000.0;
                Params.K2 = K2Bar.Value / 1000.0;
                Params.P1 = P1Bar.Value / 1000.0;
                Params.P2 = P2Bar.Value / 1000.0;
                Params.RotateAngle = _rotateAngle;
            }
            else
            {
                EnableBars(false);
                InitParam();
                Params.RotateAngle = 0;
            }
            // Assigned last, so any slider handler that runs during InitParam still sees the
            // earlier flag value.
            Params.IsUseCorrect = cbxUndistor.Checked;
        }

        /// <summary>
        /// Does nothing unless correction is checked. The angle cycles 0, 90, 180, 270 and back to
        /// 0, because 270 + 90 reaches 360 and wraps.
        /// </summary>
        private void skinButtonRotate_Click(object sender, EventArgs e)
        {
            if (!cbxUndistor.Checked)
            {
                return;
            }
            _rotateAngle = (_rotateAngle + 90 >= 360) ? 0 : (_rotateAngle + 90);
            Params.RotateAngle = _rotateAngle;
        }

        /// <summary>
        /// Sets _rotateAngle to 0 but leaves Params.RotateAngle alone; the unchecked branch of the
        /// checkbox handler writes that value itself. Defaults are 500 (0.5) for both ratio sliders
        /// and 0 for the four distortion sliders.
        /// </summary>
        private void InitParam()
        {
            _rotateAngle = 0;
            WidthRateBar.Value = 500;
            lblWidthRateVal.Text = "0.5";
            HeightRateBar.Value = 500;
            lblHeightRateVal.Text = "0.5";
            K1Bar.Value = 0;
            lblK1Val.Text = "0";
            K2Bar.Value = 0;
            lblK2Val.Text = "0";
            P1Bar.Value = 0;
            lblP1Val.Text = "0";
            P2Bar.Value = 0;
            lblP2Val.Text = "0";
        }

        /// <summary>
        /// Unchecking runs the checkbox handler only if the box was checked, and that handler then
        /// performs the full reset.
        /// </summary>
        public void Reset()
        {
            cbxUndistor.Checked = false;
        }

        /// <summary>
        /// Recolors the filled part of all six sliders with a red inner color and a dark gray outer
        /// color.
        /// </summary>
        public void AppleStyle()
        {
            WidthRateBar.ElapsedInnerColor = Color.Firebrick;
            WidthRateBar.ElapsedOuterColor = Color.FromArgb(64, 64, 64);
            HeightRateBar.ElapsedInnerColor = Color.Firebrick;
            HeightRateBar.ElapsedOuterColor = Color.FromArgb(64, 64, 64);
            K1Bar.ElapsedInnerColor = Color.Firebrick;
            K1Bar.ElapsedOuterColor = Color.FromArgb(64, 64, 64);
            K2Bar.ElapsedInnerColor = Color.Firebrick;
            K2Bar.ElapsedOuterColor = Color.FromArgb(64, 64, 64);
            P1Bar.ElapsedInnerColor = Color.Firebrick;
            P1Bar.ElapsedOuterColor = Color.FromArgb(64, 64, 64);
            P2Bar.ElapsedInnerColor = Color.Firebrick;
            P2Bar.ElapsedOuterColor = Color.FromArgb(64, 64, 64);
        }

        public void ChangeBackColor(Color col)
        {
            this.BackColor = col;
        }

        /// <summary>
        /// Switches all six sliders together; the checkbox handler and the constructor are its
        /// callers.
        /// </summary>
        private void EnableBars(bool enable)
        {
            WidthRateBar.Enabled = enable;
            HeightRateBar.Enabled = enable;
            K1Bar.Enabled = enable;
            K2Bar.Enabled = enable;
            P1Bar.Enabled = enable;
            P2Bar.Enabled = enable;
        }

        /// <summary>
        /// One chained assignment sets the text color of every label and the checkbox; the two
        /// buttons keep their own TextColor.
        /// </summary>
        public void SetFontColor(Color co1)
        {
            lblWidthRateVal.ForeColor = cbxUndistor.ForeColor =
                label1.ForeColor = lblHeightRate.ForeColor =
                lblHeightRateVal.ForeColor = lblK1.ForeColor =
                lblK1Val.ForeColor = lblK2.ForeColor = lblK2Val.ForeColor =
                lblP1.ForeColor = lblP1Val.ForeColor = lblP2.ForeColor =
                lblP2Val.ForeColor = lblWidthRate.ForeColor = co1;
        }

        /// <summary>
        /// Child controls created in InitializeComponent. Each slider is paired with a name label
        /// and a value label.
        /// </summary>
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblWidthRate;
        private Soft.Controls.UC.ColorSlider WidthRateBar;
        private System.Windows.Forms.CheckBox cbxUndistor;
        public Soft.Controls.UC.SkinButton btnReset;
        private System.Windows.Forms.Label lblWidthRateVal;
        private System.Windows.Forms.Label lblHeightRateVal;
        private Soft.Controls.UC.ColorSlider HeightRateBar;
        private System.Windows.Forms.Label lblHeightRate;
        private System.Windows.Forms.Label lblK1Val;
        private Soft.Controls.UC.ColorSlider K1Bar;
        private System.Windows.Forms.Label lblK1;
        private System.Windows.Forms.Label lblK2Val;
        private Soft.Controls.UC.ColorSlider K2Bar;
        private System.Windows.Forms.Label lblK2;
        private System.Windows.Forms.Label lblP1Val;
        private Soft.Controls.UC.ColorSlider P1Bar;
        private System.Windows.Forms.Label lblP1;
        private System.Windows.Forms.Label lblP2Val;
        private Soft.Controls.UC.ColorSlider P2Bar;
        private System.Windows.Forms.Label lblP2;
        public Soft.Controls.UC.SkinButton skinButtonRotate;

        /// <summary>
        /// Container released in Dispose; InitializeComponent here adds nothing to it, so it stays
        /// null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires each slider's ValueChanged event plus the
        /// checkbox and button events to the handlers above. Value labels start at "1" until Params
        /// or InitParam overwrite them. The checkbox starts unchecked, P1 and P2 range from -1000
        /// to 1000, and the other four sliders top out at 1000.
        /// </summary>
        private void InitializeComponent()
        {
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
            this.label1 = new System.Windows.Forms.Label();
            this.lblWidthRate = new System.Windows.Forms.Label();
            this.WidthRateBar = new Soft.Controls.UC.ColorSlider();
            this.cbxUndistor = new System.Windows.Forms.CheckBox();
            this.lblWidthRateVal = new System.Windows.Forms.Label();
            this.lblHeightRateVal = new System.Windows.Forms.Label();
            this.HeightRateBar = new Soft.Controls.UC.ColorSlider();
            this.lblHeightRate = new System.Windows.Forms.Label();
            this.lblK1Val = new System.Windows.Forms.Label();
            this.K1Bar = new Soft.Controls.UC.ColorSlider();
            this.lblK1 = new System.Windows.Forms.Label();
            this.lblK2Val = new System.Windows.Forms.Label();
            this.K2Bar = new Soft.Controls.UC.ColorSlider();
            this.lblK2 = new System.Windows.Forms.Label();
            this.lblP1Val = new System.Windows.Forms.Label();
            this.P1Bar = new Soft.Controls.UC.ColorSlider();
            this.lblP1 = new System.Windows.Forms.Label();
            this.lblP2Val = new System.Windows.Forms.Label();
            this.P2Bar = new Soft.Controls.UC.ColorSlider();
            this.lblP2 = new System.Windows.Forms.Label();
            this.skinButtonRotate = new Soft.Controls.UC.SkinButton();
            this.btnReset = new Soft.Controls.UC.SkinButton();
            ((System.ComponentModel.ISupportInitialize)(this.skinButtonRotate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReset)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(5, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "变形校正";
            // 
            // lblWidthRate
            // 
            this.lblWidthRate.AutoSize = true;
            this.lblWidthRate.Font = new System.Drawing.Font("宋体", 9F);
            this.lblWidthRate.ForeColor = System.Drawing.Color.White;
            this.lblWidthRate.Location = new System.Drawing.Point(15, 53);
            this.lblWidthRate.Name = "lblWidthRate";
            this.lblWidthRate.Size = new System.Drawing.Size(41, 12);
            this.lblWidthRate.TabIndex = 1;
            this.lblWidthRate.Text = "X偏移:";
            // 
            // WidthRateBar
            // 
            this.WidthRateBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.WidthRateBar.BackColor = System.Drawing.Color.Transparent;
            this.WidthRateBar.BarInnerColor = System.Drawing.Color.FromArgb(35, 35, 35);
            this.WidthRateBar.BarOuterColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.WidthRateBar.BarPenColor = System.Drawing.Color.FromArgb(81, 81, 81);
            this.WidthRateBar.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.WidthRateBar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.WidthRateBar.DrawFocusRectangle = false;
            this.WidthRateBar.ElapsedInnerColor = System.Drawing.Color.FromArgb(250, 161, 45);
            this.WidthRateBar.ElapsedOuterColor = System.Drawing.Color.FromArgb(250, 161, 45);
            this.WidthRateBar.IntervaCol = System.Drawing.Color.FromArgb(255, 102, 0);
            this.WidthRateBar.LargeChange = 1u;
            this.WidthRateBar.Location = new System.Drawing.Point(64, 43);
            this.WidthRateBar.Maximum = 1000;
            this.WidthRateBar.MouseMoveValue = 0;
            this.WidthRateBar.Name = "WidthRateBar";
            this.WidthRateBar.Size = new System.Drawing.Size(220, 21);
            this.WidthRateBar.SmallChange = 1u;
            this.WidthRateBar.TabIndex = 2;
            this.WidthRateBar.Text = "colorSlider1";
            this.WidthRateBar.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
            this.WidthRateBar.ThumbSize = 10;
            this.WidthRateBar.Value = 500;
            this.WidthRateBar.ValueChanged += new System.EventHandler(this.WidthRateBar_ValueChanged);
            // 
            // cbxUndistor
            // 
            this.cbxUndistor.AutoSize = true;
            this.cbxUndistor.Font = new System.Drawing.Font("宋体", 9F);
            this.cbxUndistor.ForeColor = System.Drawing.Color.White;
            this.cbxUndistor.Location = new System.Drawing.Point(14, 259);
            this.cbxUndistor.Name = "cbxUndistor";
            this.cbxUndistor.Size = new System.Drawing.Size(96, 16);
            this.cbxUndistor.TabIndex = 3;
            this.cbxUndistor.Text = "启用变形校正";
            this.cbxUndistor.UseVisualStyleBackColor = true;
            this.cbxUndistor.CheckedChanged += new System.EventHandler(this.cbxUndistor_CheckedChanged);
            // 
            // lblWidthRateVal
            // 
            this.lblWidthRateVal.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblWidthRateVal.Font = new System.Drawing.Font("宋体", 9F);
            this.lblWidthRateVal.ForeColor = System.Drawing.Color.White;
            this.lblWidthRateVal.Location = new System.Drawing.Point(304, 44);
            this.lblWidthRateVal.Name = "lblWidthRateVal";
            this.lblWidthRateVal.Size = new System.Drawing.Size(40, 20);
            this.lblWidthRateVal.TabIndex = 30;
            this.lblWidthRateVal.Text = "1";
            this.lblWidthRateVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHeightRateVal
            // 
            this.lblHeightRateVal.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblHeightRateVal.Font = new System.Drawing.Font("宋体", 9F);
            this.lblHeightRateVal.ForeColor = System.Drawing.Color.White;
            this.lblHeightRateVal.Location = new System.Drawing.Point(303, 76);
            this.lblHeightRateVal.Name = "lblHeightRateVal";
            this.lblHeightRateVal.Size = new System.Drawing.Size(40, 20);
            this.lblHeightRateVal.TabIndex = 33;
            this.lblHeightRateVal.Text = "1";
            this.lblHeightRateVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // HeightRateBar
            // 
            this.HeightRateBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.HeightRateBar.BackColor = System.Drawing.Color.Transparent;
            this.HeightRateBar.BarInnerColor = System.Drawing.Color.FromArgb(35, 35, 35);
            this.HeightRateBar.BarOuterColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.HeightRateBar.BarPenColor = System.Drawing.Color.FromArgb(81, 81, 81);
            this.HeightRateBar.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.HeightRateBar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.HeightRateBar.DrawFocusRectangle = false;
            this.HeightRateBar.ElapsedInnerColor = System.Drawing.Color.FromArgb(250, 161, 45);
            this.HeightRateBar.ElapsedOuterColor = System.Drawing.Color.FromArgb(250, 161, 45);
            this.HeightRateBar.IntervaCol = System.Drawing.Color.FromArgb(255, 102, 0);
            this.HeightRateBar.LargeChange = 1u;
            this.HeightRateBar.Location = new System.Drawing.Point(64, 75);
            this.HeightRateBar.Maximum = 1000;
            this.HeightRateBar.MouseMoveValue = 0;
            this.HeightRateBar.Name = "HeightRateBar";
            this.HeightRateBar.Size = new System.Drawing.Size(220, 21);
            this.HeightRateBar.SmallChange = 1u;
            this.HeightRateBar.TabIndex = 32;
            this.HeightRateBar.Text = "colorSlider1";
            this.HeightRateBar.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
            this.HeightRateBar.ThumbSize = 10;
            this.HeightRateBar.Value = 500;
            this.HeightRateBar.ValueChanged += new System.EventHandler(this.HeightRateBar_ValueChanged);
            // 
            // lblHeightRate
            // 
            this.lblHeightRate.AutoSize = true;
            this.lblHeightRate.Font = new System.Drawing.Font("宋体", 9F);
            this.lblHeightRate.ForeColor = System.Drawing.Color.White;
            this.lblHeightRate.Location = new System.Drawing.Point(15, 85);
            this.lblHeightRate.Name = "lblHeightRate";
            this.lblHeightRate.Size = new System.Drawing.Size(41, 12);
            this.lblHeightRate.TabIndex = 31;
            this.lblHeightRate.Text = "Y偏移:";
            // 
            // lblK1Val
            // 
            this.lblK1Val.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblK1Val.Font = new System.Drawing.Font("宋体", 9F);
            this.lblK1Val.ForeColor = System.Drawing.Color.White;
            this.lblK1Val.Location = new System.Drawing.Point(303, 109);
            this.lblK1Val.Name = "lblK1Val";
            this.lblK1Val.Size = new System.Drawing.Size(40, 20);
            this.lblK1Val.TabIndex = 36;
            this.lblK1Val.Text = "1";
            this.lblK1Val.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // K1Bar
            // 
            this.K1Bar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.K1Bar.BackColor = System.Drawing.Color.Transparent;
            this.K1Bar.BarInnerColor = System.Drawing.Color.FromArgb(35, 35, 35);
            this.K1Bar.BarOuterColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.K1Bar.BarPenColor = System.Drawing.Color.FromArgb(81, 81, 81);
            this.K1Bar.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.K1Bar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.K1Bar.DrawFocusRectangle = false;
            this.K1Bar.ElapsedInnerColor = System.Drawing.Color.FromArgb(250, 161, 45);
            this.K1Bar.ElapsedOuterColor = System.Drawing.Color.FromArgb(250, 161, 45);
            this.K1Bar.IntervaCol = System.Drawing.Color.FromArgb(255, 102, 0);
            this.K1Bar.LargeChange = 1u;
            this.K1Bar.Location = new System.Drawing.Point(64, 108);
            this.K1Bar.Maximum = 1000;
            this.K1Bar.MouseMoveValue = 0;
            this.K1Bar.Name = "K1Bar";
            this.K1Bar.Size = new System.Drawing.Size(220, 21);
            this.K1Bar.SmallChange = 1u;
            this.K1Bar.TabIndex = 35;
            this.K1Bar.Text = "colorSlider1";
            this.K1Bar.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
            this.K1Bar.ThumbSize = 10;
            this.K1Bar.Value = 0;
            this.K1Bar.ValueChanged += new System.EventHandler(this.K1Bar_ValueChanged);
            // 
            // lblK1
            // 
            this.lblK1.AutoSize = true;
            this.lblK1.Font = new System.Drawing.Font("宋体", 9F);
            this.lblK1.ForeColor = System.Drawing.Color.White;
            this.lblK1.Location = new System.Drawing.Point(15, 118);
            this.lblK1.Name = "lblK1";
            this.lblK1.Size = new System.Drawing.Size(41, 12);
            this.lblK1.TabIndex = 34;
            this.lblK1.Text = "畸变1:";
            // 
            // lblK2Val
            // 
            this.lblK2Val.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblK2Val.Font = new System.Drawing.Font("宋体", 9F);
            this.lblK2Val.ForeColor = System.Drawing.Color.White;
            this.lblK2Val.Location = new System.Drawing.Point(302, 142);
            this.lblK2Val.Name = "lblK2Val";
            this.lblK2Val.Size = new System.Drawing.Size(40, 20);
            this.lblK2Val.TabIndex = 39;
            this.lblK2Val.Text = "1";
            this.lblK2Val.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // K2Bar
            // 
            this.K2Bar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.K2Bar.BackColor = System.Drawing.Color.Transparent;
            this.K2Bar.BarInnerColor = System.Drawing.Color.FromArgb(35, 35, 35);
            this.K2Bar.BarOuterColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.K2Bar.BarPenColor = System.Drawing.Color.FromArgb(81, 81, 81);
            this.K2Bar.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.K2Bar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.K2Bar.DrawFocusRectangle = false;
            this.K2Bar.ElapsedInnerColor = System.Drawing.Color.FromArgb(250, 161, 45);
            this.K2Bar.ElapsedOuterColor = System.Drawing.Color.FromArgb(250, 161, 45);
            this.K2Bar.IntervaCol = System.Drawing.Color.FromArgb(255, 102, 0);
            this.K2Bar.LargeChange = 1u;
            this.K2Bar.Location = new System.Drawing.Point(64, 141);
            this.K2Bar.Maximum = 1000;
            this.K2Bar.MouseMoveValue = 0;
            this.K2Bar.Name = "K2Bar";
            this.K2Bar.Size = new System.Drawing.Size(220, 21);
            this.K2Bar.SmallChange = 1u;
            this.K2Bar.TabIndex = 38;
            this.K2Bar.Text = "colorSlider1";
            this.K2Bar.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
            this.K2Bar.ThumbSize = 10;
            this.K2Bar.Value = 0;
            this.K2Bar.ValueChanged += new System.EventHandler(this.K2Bar_ValueChanged);
            // 
            // lblK2
            // 
            this.lblK2.AutoSize = true;
            this.lblK2.Font = new System.Drawing.Font("宋体", 9F);
            this.lblK2.ForeColor = System.Drawing.Color.White;
            this.lblK2.Location = new System.Drawing.Point(15, 151);
            this.lblK2.Name = "lblK2";
            this.lblK2.Size = new System.Drawing.Size(41, 12);
            this.lblK2.TabIndex = 37;
            this.lblK2.Text = "畸变2:";
            // 
            // lblP1Val
            // 
            this.lblP1Val.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblP1Val.Font = new System.Drawing.Font("宋体", 9F);
            this.lblP1Val.ForeColor = System.Drawing.Color.White;
            this.lblP1Val.Location = new System.Drawing.Point(302, 175);
            this.lblP1Val.Name = "lblP1Val";
            this.lblP1Val.Size = new System.Drawing.Size(40, 20);
            this.lblP1Val.TabIndex = 42;
            this.lblP1Val.Text = "1";
            this.lblP1Val.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // P1Bar
            // 
            this.P1Bar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.P1Bar.BackColor = System.Drawing.Color.Transparent;
            this.P1Bar.BarInnerColor = System.Drawing.Color.FromArgb(35, 35, 35);
            this.P1Bar.BarOuterColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.P1Bar.BarPenColor = System.Drawing.Color.FromArgb(81, 81, 81);
            this.P1Bar.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.P1Bar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.P1Bar.DrawFocusRectangle = false;
            this.P1Bar.ElapsedInnerColor = System.Drawing.Color.FromArgb(250, 161, 45);
            this.P1Bar.ElapsedOuterColor = System.Drawing.Color.FromArgb(250, 161, 45);
            this.P1Bar.IntervaCol = System.Drawing.Color.FromArgb(255, 102, 0);
            this.P1Bar.LargeChange = 1u;
            this.P1Bar.Location = new System.Drawing.Point(64, 175);
            this.P1Bar.Maximum = 1000;
            this.P1Bar.Minimum = -1000;
            this.P1Bar.MouseMoveValue = 0;
            this.P1Bar.Name = "P1Bar";
            this.P1Bar.Size = new System.Drawing.Size(220, 21);
            this.P1Bar.SmallChange = 1u;
            this.P1Bar.TabIndex = 41;
            this.P1Bar.Text = "colorSlider1";
            this.P1Bar.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
            this.P1Bar.ThumbSize = 10;
            this.P1Bar.Value = 0;
            this.P1Bar.ValueChanged += new System.EventHandler(this.P1Bar_ValueChanged);
            // 
            // lblP1
            // 
            this.lblP1.AutoSize = true;
            this.lblP1.Font = new System.Drawing.Font("宋体", 9F);
            this.lblP1.ForeColor = System.Drawing.Color.White;
            this.lblP1.Location = new System.Drawing.Point(15, 186);
            this.lblP1.Name = "lblP1";
            this.lblP1.Size = new System.Drawing.Size(41, 12);
            this.lblP1.TabIndex = 40;
            this.lblP1.Text = "畸变3:";
            // 
            // lblP2Val
            // 
            this.lblP2Val.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblP2Val.Font = new System.Drawing.Font("宋体", 9F);
            this.lblP2Val.ForeColor = System.Drawing.Color.White;
            this.lblP2Val.Location = new System.Drawing.Point(302, 210);
            this.lblP2Val.Name = "lblP2Val";
            this.lblP2Val.Size = new System.Drawing.Size(40, 20);
            this.lblP2Val.TabIndex = 45;
            this.lblP2Val.Text = "1";
            this.lblP2Val.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // P2Bar
            // 
            this.P2Bar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.P2Bar.BackColor = System.Drawing.Color.Transparent;
            this.P2Bar.BarInnerColor = System.Drawing.Color.FromArgb(35, 35, 35);
            this.P2Bar.BarOuterColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.P2Bar.BarPenColor = System.Drawing.Color.FromArgb(81, 81, 81);
            this.P2Bar.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.P2Bar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.P2Bar.DrawFocusRectangle = false;
            this.P2Bar.ElapsedInnerColor = System.Drawing.Color.FromArgb(250, 161, 45);
            this.P2Bar.ElapsedOuterColor = System.Drawing.Color.FromArgb(250, 161, 45);
            this.P2Bar.IntervaCol = System.Drawing.Color.FromArgb(255, 102, 0);
            this.P2Bar.LargeChange = 1u;
            this.P2Bar.Location = new System.Drawing.Point(64, 209);
            this.P2Bar.Maximum = 1000;
            this.P2Bar.Minimum = -1000;
            this.P2Bar.MouseMoveValue = 0;
            this.P2Bar.Name = "P2Bar";
            this.P2Bar.Size = new System.Drawing.Size(220, 21);
            this.P2Bar.SmallChange = 1u;
            this.P2Bar.TabIndex = 44;
            this.P2Bar.Text = "colorSlider1";
            this.P2Bar.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
            this.P2Bar.ThumbSize = 10;
            this.P2Bar.Value = 0;
            this.P2Bar.ValueChanged += new System.EventHandler(this.P2Bar_ValueChanged);
            // 
            // lblP2
            // 
            this.lblP2.AutoSize = true;
            this.lblP2.Font = new System.Drawing.Font("宋体", 9F);
            this.lblP2.ForeColor = System.Drawing.Color.White;
            this.lblP2.Location = new System.Drawing.Point(15, 219);
            this.lblP2.Name = "lblP2";
            this.lblP2.Size = new System.Drawing.Size(41, 12);
            this.lblP2.TabIndex = 43;
            this.lblP2.Text = "畸变4:";
            // 
            // skinButtonRotate
            // 
            this.skinButtonRotate.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.skinButtonRotate.BackColor = System.Drawing.Color.Transparent;
            this.skinButtonRotate.Caption = "";
            this.skinButtonRotate.DialogResult = System.Windows.Forms.DialogResult.None;
            this.skinButtonRotate.Disable = Soft.Video.Windows.Properties.Resources.Rotate_disable;
            this.skinButtonRotate.Font = new System.Drawing.Font("宋体", 8F);
            this.skinButtonRotate.ForeColor = System.Drawing.Color.White;
            this.skinButtonRotate.Hover = Soft.Video.Windows.Properties.Resources.Rotate_hover;
            this.skinButtonRotate.Image = Soft.Video.Windows.Properties.Resources.Rotate_normal;
            this.skinButtonRotate.Location = new System.Drawing.Point(128, 261);
            this.skinButtonRotate.Name = "skinButtonRotate";
            this.skinButtonRotate.Normal = Soft.Video.Windows.Properties.Resources.Rotate_normal;
            this.skinButtonRotate.PressButton = false;
            this.skinButtonRotate.Pressed = Soft.Video.Windows.Properties.Resources.Rotate_press;
            this.skinButtonRotate.PressedFlag = false;
            this.skinButtonRotate.Size = new System.Drawing.Size(98, 30);
            this.skinButtonRotate.TabIndex = 46;
            this.skinButtonRotate.TabStop = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
            this.skinButtonRotate.TextAlignment = stringFormat1;
            this.skinButtonRotate.TextColor = System.Drawing.Color.White;
            this.skinButtonRotate.TextFont = new System.Drawing.Font("宋体", 8F);
            this.skinButtonRotate.Click += new System.EventHandler(this.skinButtonRotate_Click);
            // 
            // btnReset
            // 
            this.btnReset.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnReset.BackColor = System.Drawing.Color.Transparent;
            this.btnReset.Caption = "";
            this.btnReset.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnReset.Disable = Soft.Video.Windows.Properties.Resources.Reset_disable;
            this.btnReset.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReset.ForeColor = System.Drawing.Color.White;
            this.btnReset.Hover = Soft.Video.Windows.Properties.Resources.Reset_hover;
            this.btnReset.Image = Soft.Video.Windows.Properties.Resources.Reset_normal;
            this.btnReset.Location = new System.Drawing.Point(229, 260);
            this.btnReset.Name = "btnReset";
            this.btnReset.Normal = Soft.Video.Windows.Properties.Resources.Reset_normal;
            this.btnReset.PressButton = false;
            this.btnReset.Pressed = Soft.Video.Windows.Properties.Resources.Reset_press;
            this.btnReset.PressedFlag = false;
            this.btnReset.Size = new System.Drawing.Size(111, 30);
            this.btnReset.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnReset.TabIndex = 28;
            this.btnReset.TabStop = false;
            stringFormat2.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat2.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat2.Trimming = System.Drawing.StringTrimming.Character;
            this.btnReset.TextAlignment = stringFormat2;
            this.btnReset.TextColor = System.Drawing.Color.White;
            this.btnReset.TextFont = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // ucUndistor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(19, 23, 25);
            this.Controls.Add(this.skinButtonRotate);
            this.Controls.Add(this.lblP2Val);
            this.Controls.Add(this.P2Bar);
            this.Controls.Add(this.lblP2);
            this.Controls.Add(this.lblP1Val);
            this.Controls.Add(this.P1Bar);
            this.Controls.Add(this.lblP1);
            this.Controls.Add(this.lblK2Val);
            this.Controls.Add(this.K2Bar);
            this.Controls.Add(this.lblK2);
            this.Controls.Add(this.lblK1Val);
            this.Controls.Add(this.K1Bar);
            this.Controls.Add(this.lblK1);
            this.Controls.Add(this.lblHeightRateVal);
            this.Controls.Add(this.HeightRateBar);
            this.Controls.Add(this.lblHeightRate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblWidthRateVal);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.cbxUndistor);
            this.Controls.Add(this.WidthRateBar);
            this.Controls.Add(this.lblWidthRate);
            this.Name = "ucUndistor";
            this.Size = new System.Drawing.Size(353, 307);
            ((System.ComponentModel.ISupportInitialize)(this.skinButtonRotate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReset)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
