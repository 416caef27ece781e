namespace Soft.Video.Windows
{
    partial class ucBlur
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            this.label1 = new System.Windows.Forms.Label();
            this.lblGaussianBlur = new System.Windows.Forms.Label();
            this.GaussianBlurBar = new Soft.Controls.UC.ColorSlider();
            this.cbxGaussianBlur = new System.Windows.Forms.CheckBox();
            this.btnReset = new Soft.Controls.UC.SkinButton();
            this.lblIPGaussianBlurVal = new System.Windows.Forms.Label();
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
            this.label1.Size = new System.Drawing.Size(37, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "光滑";
            // 
            // lblGaussianBlur
            // 
            this.lblGaussianBlur.AutoSize = true;
            this.lblGaussianBlur.Font = new System.Drawing.Font("宋体", 9F);
            this.lblGaussianBlur.ForeColor = System.Drawing.Color.White;
            this.lblGaussianBlur.Location = new System.Drawing.Point(13, 48);
            this.lblGaussianBlur.Name = "lblGaussianBlur";
            this.lblGaussianBlur.Size = new System.Drawing.Size(41, 12);
            this.lblGaussianBlur.TabIndex = 1;
            this.lblGaussianBlur.Text = "光 滑:";
            // 
            // GaussianBlurBar
            // 
            this.GaussianBlurBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GaussianBlurBar.BackColor = System.Drawing.Color.Transparent;
            this.GaussianBlurBar.BarInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(35)))), ((int)(((byte)(35)))));
            this.GaussianBlurBar.BarOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.GaussianBlurBar.BarPenColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(81)))), ((int)(((byte)(81)))));
            this.GaussianBlurBar.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.GaussianBlurBar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.GaussianBlurBar.DrawFocusRectangle = false;
            this.GaussianBlurBar.ElapsedInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(161)))), ((int)(((byte)(45)))));
            this.GaussianBlurBar.ElapsedOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(161)))), ((int)(((byte)(45)))));
            this.GaussianBlurBar.IntervaCol = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.GaussianBlurBar.LargeChange = ((uint)(1u));
            this.GaussianBlurBar.Location = new System.Drawing.Point(64, 43);
            this.GaussianBlurBar.Maximum = 10;
            this.GaussianBlurBar.Minimum = 1;
            this.GaussianBlurBar.MouseMoveValue = 0;
            this.GaussianBlurBar.Name = "GaussianBlurBar";
            this.GaussianBlurBar.Size = new System.Drawing.Size(220, 21);
            this.GaussianBlurBar.SmallChange = ((uint)(1u));
            this.GaussianBlurBar.TabIndex = 2;
            this.GaussianBlurBar.Text = "colorSlider1";
            this.GaussianBlurBar.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
            this.GaussianBlurBar.ThumbSize = 10;
            this.GaussianBlurBar.Value = 7;
            this.GaussianBlurBar.ValueChanged += new System.EventHandler(this.GaussianBlurBar_ValueChanged);
            // 
            // cbxGaussianBlur
            // 
            this.cbxGaussianBlur.AutoSize = true;
            this.cbxGaussianBlur.Font = new System.Drawing.Font("宋体", 9F);
            this.cbxGaussianBlur.ForeColor = System.Drawing.Color.White;
            this.cbxGaussianBlur.Location = new System.Drawing.Point(8, 93);
            this.cbxGaussianBlur.Name = "cbxGaussianBlur";
            this.cbxGaussianBlur.Size = new System.Drawing.Size(72, 16);
            this.cbxGaussianBlur.TabIndex = 3;
            this.cbxGaussianBlur.Text = "启用光滑";
            this.cbxGaussianBlur.UseVisualStyleBackColor = true;
            this.cbxGaussianBlur.CheckedChanged += new System.EventHandler(this.cbxGaussianBlur_CheckedChanged);
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.BackColor = System.Drawing.Color.Transparent;
            this.btnReset.Caption = "";
            this.btnReset.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnReset.Disable = global::Soft.Video.Windows.Properties.Resources.Reset_disable;
            this.btnReset.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReset.ForeColor = System.Drawing.Color.White;
            this.btnReset.Hover = global::Soft.Video.Windows.Properties.Resources.Reset_hover;
            this.btnReset.Image = global::Soft.Video.Windows.Properties.Resources.Reset_normal;
            this.btnReset.Location = new System.Drawing.Point(223, 252);
            this.btnReset.Name = "btnReset";
            this.btnReset.Normal = global::Soft.Video.Windows.Properties.Resources.Reset_normal;
            this.btnReset.PressButton = false;
            this.btnReset.Pressed = global::Soft.Video.Windows.Properties.Resources.Reset_press;
            this.btnReset.PressedFlag = false;
            this.btnReset.Size = new System.Drawing.Size(111, 30);
            this.btnReset.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.btnReset.TabIndex = 28;
            this.btnReset.TabStop = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
            this.btnReset.TextAlignment = stringFormat1;
            this.btnReset.TextColor = System.Drawing.Color.White;
            this.btnReset.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // lblIPGaussianBlurVal
            // 
            this.lblIPGaussianBlurVal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblIPGaussianBlurVal.Font = new System.Drawing.Font("宋体", 9F);
            this.lblIPGaussianBlurVal.ForeColor = System.Drawing.Color.White;
            this.lblIPGaussianBlurVal.Location = new System.Drawing.Point(297, 43);
            this.lblIPGaussianBlurVal.Name = "lblIPGaussianBlurVal";
            this.lblIPGaussianBlurVal.Size = new System.Drawing.Size(50, 20);
            this.lblIPGaussianBlurVal.TabIndex = 30;
            this.lblIPGaussianBlurVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ucBlur
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(23)))), ((int)(((byte)(25)))));
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblIPGaussianBlurVal);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.cbxGaussianBlur);
            this.Controls.Add(this.GaussianBlurBar);
            this.Controls.Add(this.lblGaussianBlur);
            this.Name = "ucBlur";
            this.Size = new System.Drawing.Size(353, 299);
            ((System.ComponentModel.ISupportInitialize)(this.btnReset)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblGaussianBlur;
        private Soft.Controls.UC.ColorSlider GaussianBlurBar;
        private System.Windows.Forms.CheckBox cbxGaussianBlur;
        private Soft.VideoBase.RenderParams _params = new Soft.VideoBase.RenderParams();
        public Soft.Controls.UC.SkinButton btnReset;
        private System.Windows.Forms.Label lblIPGaussianBlurVal;

    }
}
