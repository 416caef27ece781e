/*
 * Hosts the deblocking panel: a checkbox switches the ClearBlock render filter on or off, and a
 * slider with a maximum of 10 sets BlockDegree on the shared RenderParams object. Assigning Params
 * pushes its values into the controls, and the controls' change handlers write back into that same
 * object, so the UI and the parameters follow each other in both directions. The slider is
 * disabled, and its value forced back to 0, whenever the checkbox is cleared. Texts and
 * reset-button images come from the language singleton and are refreshed on every language change.
 */
using Soft.Controls.UC;
using Soft.VideoBase;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Soft.Video.Windows.Properties;

namespace Soft.Video.Windows
{
    /// <summary>
    /// 去块界面
    /// </summary>
    [ToolboxItem(false)]
    public class ucClearBlock : UserControl
    {
        public ClearBlockFuncEventHandler ClearBlockBarValueChanged;

        public ucClearBlock()
        {
            InitializeComponent();
            // The slider starts disabled and is enabled only by the checkbox handler once the box
            // is checked.
            this.ClearBlockBar.Enabled = false;
            GraphicsPath path = new GraphicsPath();
            // The thumb is a circle 7 pixels smaller than the bar height; with the designer height
            // of 21 that gives a 14 by 14 ellipse.
            path.AddEllipse(new RectangleF(0, 0, ClearBlockBar.Height - 7, ClearBlockBar.Height - 7));
            ClearBlockBar.ThumbCustomShape = path;
            // Subscribing to the shared language instance and then calling LanguageChanged once
            // sets the texts now and again on every later switch.
            LanguageCom.GetInstance().LanguageChanged += new EventHandler(ucClearBlock_LanguageChanged);
            LanguageChanged();
        }

        void ucClearBlock_LanguageChanged(object sender, EventArgs e)
        {
            LanguageChanged();
        }

        private void LanguageChanged()
        {
            var text = LanguageCom.GetText("VideoPra38");
            label1.Text = text;
            lblClearBlock.Text = text + ":";
            text = LanguageCom.GetText("VideoPra39");
            cbxClearBlock.Text = text;
            // Non-Chinese languages get the generic button images with a translated caption; the
            // Chinese branch uses the Reset images and clears the caption.
            if (LanguageCom.IsChinese == false)
            {
                this.btnReset.Normal = Resources.btnSec_normal;
                this.btnReset.Pressed = Resources.btnSec_pressed;
                this.btnReset.Hover = Resources.btnSec_hover;
                this.btnReset.Caption = LanguageCom.GetText("VideoPra40");
            }
            else
            {
                this.btnReset.Normal = Resources.Reset_normal;
                this.btnReset.Pressed = Resources.Reset_press;
                this.btnReset.Hover = Resources.Reset_hover;
                this.btnReset.Caption = "";
            }
        }
        /// <summary>
        /// 设置与获取参数的关联类
        /// </summary>
        public RenderParams Params
        {
            get { return _params; }
            set
            {
                _params = value;
                // A null assignment is replaced by a fresh RenderParams, so the handlers below
                // never see a null Params.
                if (this._params == null)
                {
                    this._params = new RenderParams();
                }
                ValueChangeNotice();
            }
        }
        private RenderParams _params = new RenderParams();
        /// <summary>
        /// 值改变通知
        /// </summary>
        private void ValueChangeNotice()
        {
            // The slider is set before the checkbox; setting Checked raises CheckedChanged when it
            // differs, and that handler writes BlockDegree and IsUseBlockDegree back, zeroing both
            // the slider and BlockDegree when the box ends up cleared.
            this.ClearBlockBar.Value = this.Params.BlockDegree;
            this.cbxClearBlock.Checked = this.Params.IsUseBlockDegree;
        }
        /// <summary>
        /// 文本的字体
        /// </summary>
        public Font TextFont
        {
            set
            {
                this.label1.Font = value;
                this.lblClearBlock.Font = value;
                this.cbxClearBlock.Font = value;
                this.btnReset.TextFont = value;
                lblClearBlockVal.Font = value;
            }
        }
        /// <summary>
        /// 滑块值改变触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearBlockBar_ValueChanged(object sender, EventArgs e)
        {
            // While the parameters say deblocking is off, slider moves update neither the value
            // label nor BlockDegree.
            if (!this.Params.IsUseBlockDegree)
            {
                return;
            }
            lblClearBlockVal.Text = ClearBlockBar.Value.ToString();
            this.Params.BlockDegree = ClearBlockBar.Value;
        }

        #region 主板处理
        private void btnReset_Click(object sender, EventArgs e)
        {
            this.InitParam();
        }
        /// <summary>
        /// 是否启用去块
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxClearBlock_CheckedChanged(object sender, EventArgs e)
        {
            ClearBlockArgument info = new ClearBlockArgument();
            if (this.cbxClearBlock.Checked)
            {
                this.ClearBlockBar.Enabled = true;
                info.Enable = true;
                info.ClearBlockValue = this.ClearBlockBar.Value;
            }
            else
            {
                this.ClearBlockBar.Enabled = false;
                info.Enable = false;
                // Clearing the box returns the slider to 0, so the BlockDegree stored below is 0.
                InitParam();
            }
            this.Params.SetFilter(RenderFilters.ClearBlock, cbxClearBlock.Checked);
            this.Params.BlockDegree = this.ClearBlockBar.Value;
            // IsUseBlockDegree is written last, so in the cleared branch the old true value still
            // lets the slider handler record 0 if the slider raises ValueChanged; for example,
            // clearing with the slider at 6 leaves BlockDegree 0 and the label "0".
            this.Params.IsUseBlockDegree = this.cbxClearBlock.Checked;
        }
        /// <summary>
        /// 初始化参数
        /// </summary>
        private void InitParam()
        {
            ClearBlockBar.Value = 0;
            lblClearBlockVal.Text = "0";
        }
        public void Reset()
        {
            // Unchecking runs the CheckedChanged handler, which disables the slider, zeroes it and
            // turns the filter off; if the box is already clear no event fires and nothing
            // changes.
            this.cbxClearBlock.Checked = false;
        }
        #endregion

        public void AppleStyle()
        {
            // Replaces only the elapsed-part colours set in InitializeComponent; the bar colours
            // stay as they are.
            this.ClearBlockBar.ElapsedInnerColor = Color.Firebrick;
            this.ClearBlockBar.ElapsedOuterColor = Color.FromArgb(64, 64, 64);
        }
        public void ChangeBackColor(Color col)
        {
            this.BackColor = col;
        }
        public void SetFontColor(Color co1)
        {
            this.label1.ForeColor = this.lblClearBlock.ForeColor = this.lblClearBlockVal.ForeColor = this.cbxClearBlock.ForeColor = co1;
        }

        private Label label1;
        private Label lblClearBlock;
        private ColorSlider ClearBlockBar;
        private CheckBox cbxClearBlock;
        public SkinButton btnReset;
        private Label lblClearBlockVal;
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            StringFormat stringFormat1 = new StringFormat();
            this.label1 = new Label();
            this.lblClearBlock = new Label();
            this.ClearBlockBar = new ColorSlider();
            this.cbxClearBlock = new CheckBox();
            this.lblClearBlockVal = new Label();
            this.btnReset = new SkinButton();
            ((ISupportInitialize)(this.btnReset)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("宋体", 10F, FontStyle.Bold);
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(5, 11);
            this.label1.Name = "label1";
            this.label1.Size = new Size(37, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "去块";
            // 
            // lblClearBlock
            // 
            this.lblClearBlock.AutoSize = true;
            this.lblClearBlock.Font = new Font("宋体", 9F);
            this.lblClearBlock.ForeColor = Color.White;
            this.lblClearBlock.Location = new Point(9, 49);
            this.lblClearBlock.Name = "lblClearBlock";
            this.lblClearBlock.Size = new Size(47, 12);
            this.lblClearBlock.TabIndex = 1;
            this.lblClearBlock.Text = "去  块:";
            // 
            // ClearBlockBar
            // 
            this.ClearBlockBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ClearBlockBar.BackColor = Color.Transparent;
            this.ClearBlockBar.BarInnerColor = Color.FromArgb(35, 35, 35);
            this.ClearBlockBar.BarOuterColor = Color.FromArgb(60, 60, 60);
            this.ClearBlockBar.BarPenColor = Color.FromArgb(81, 81, 81);
            this.ClearBlockBar.BorderRoundRectSize = new Size(8, 8);
            this.ClearBlockBar.Cursor = Cursors.Hand;
            this.ClearBlockBar.DrawFocusRectangle = false;
            this.ClearBlockBar.ElapsedInnerColor = Color.FromArgb(250, 161, 45);
            this.ClearBlockBar.ElapsedOuterColor = Color.FromArgb(250, 161, 45);
            this.ClearBlockBar.IntervaCol = Color.FromArgb(255, 102, 0);
            this.ClearBlockBar.LargeChange = 1u;
            this.ClearBlockBar.Location = new Point(64, 43);
            this.ClearBlockBar.Maximum = 10;
            this.ClearBlockBar.MouseMoveValue = 0;
            this.ClearBlockBar.Name = "ClearBlockBar";
            this.ClearBlockBar.Size = new Size(220, 21);
            this.ClearBlockBar.SmallChange = 1u;
            this.ClearBlockBar.TabIndex = 2;
            this.ClearBlockBar.Text = "colorSlider1";
            this.ClearBlockBar.ThumbRoundRectSize = new Size(8, 8);
            this.ClearBlockBar.ThumbSize = 10;
            this.ClearBlockBar.Value = 0;
            this.ClearBlockBar.ValueChanged += new EventHandler(this.ClearBlockBar_ValueChanged);
            // 
            // cbxClearBlock
            // 
            this.cbxClearBlock.AutoSize = true;
            this.cbxClearBlock.ForeColor = Color.White;
            this.cbxClearBlock.Location = new Point(8, 93);
            this.cbxClearBlock.Name = "cbxClearBlock";
            this.cbxClearBlock.Size = new Size(72, 16);
            this.cbxClearBlock.TabIndex = 3;
            this.cbxClearBlock.Text = "启用去块";
            this.cbxClearBlock.UseVisualStyleBackColor = true;
            this.cbxClearBlock.CheckedChanged += new EventHandler(this.cbxClearBlock_CheckedChanged);
            // 
            // lblClearBlockVal
            // 
            this.lblClearBlockVal.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblClearBlockVal.Font = new Font("宋体", 9F);
            this.lblClearBlockVal.ForeColor = Color.White;
            this.lblClearBlockVal.Location = new Point(297, 42);
            this.lblClearBlockVal.Name = "lblClearBlockVal";
            this.lblClearBlockVal.Size = new Size(50, 20);
            this.lblClearBlockVal.TabIndex = 30;
            this.lblClearBlockVal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnReset
            // 
            this.btnReset.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnReset.BackColor = Color.Transparent;
            this.btnReset.Caption = "";
            this.btnReset.DialogResult = DialogResult.None;
            this.btnReset.Disable = Resources.Reset_disable;
            this.btnReset.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnReset.ForeColor = Color.White;
            this.btnReset.Hover = Resources.Reset_hover;
            this.btnReset.Image = Resources.Reset_normal;
            this.btnReset.Location = new Point(223, 252);
            this.btnReset.Name = "btnReset";
            this.btnReset.Normal = Resources.Reset_normal;
            this.btnReset.PressButton = false;
            this.btnReset.Pressed = Resources.Reset_press;
            this.btnReset.PressedFlag = false;
            this.btnReset.Size = new Size(111, 30);
            this.btnReset.SizeMode = PictureBoxSizeMode.CenterImage;
            this.btnReset.TabIndex = 28;
            this.btnReset.TabStop = false;
            stringFormat1.Alignment = StringAlignment.Center;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = StringAlignment.Center;
            stringFormat1.Trimming = StringTrimming.Character;
            this.btnReset.TextAlignment = stringFormat1;
            this.btnReset.TextColor = Color.White;
            this.btnReset.TextFont = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnReset.Click += new EventHandler(this.btnReset_Click);
            // 
            // ucClearBlock
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(19, 23, 25);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblClearBlockVal);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.cbxClearBlock);
            this.Controls.Add(this.ClearBlockBar);
            this.Controls.Add(this.lblClearBlock);
            this.Name = "ucClearBlock";
            this.Size = new Size(353, 299);
            ((ISupportInitialize)(this.btnReset)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
    /// <summary>
    /// 去块参数类
    /// </summary>
    public class ClearBlockArgument
    {
        /// <summary>
        /// Enable mirrors the checkbox state and ClearBlockValue the slider value at the moment the
        /// box is toggled.
        /// </summary>
        public bool Enable = false;
        public float ClearBlockValue = 0;
    }
}
