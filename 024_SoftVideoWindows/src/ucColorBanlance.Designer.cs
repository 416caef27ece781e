namespace Soft.Video.Windows
{
    partial class ucColorBanlance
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
            this.lblColorBanlance = new System.Windows.Forms.Label();
            this.ColorBanlanceBar = new Soft.Controls.UC.ColorSlider();
            this.cbxColorBanlance = new System.Windows.Forms.CheckBox();
            this.lblColorBanlanceVal = new System.Windows.Forms.Label();
            this.btnReset = new Soft.Controls.UC.SkinButton();
            this.lblGrayVal = new System.Windows.Forms.Label();
            this.GrayBar = new Soft.Controls.UC.ColorSlider();
            this.lblGray = new System.Windows.Forms.Label();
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
            this.label1.Text = "色偏恢复";
            // 
            // lblColorBanlance
            // 
            this.lblColorBanlance.AutoSize = true;
            this.lblColorBanlance.Font = new System.Drawing.Font("宋体", 9F);
            this.lblColorBanlance.ForeColor = System.Drawing.Color.White;
            this.lblColorBanlance.Location = new System.Drawing.Point(13, 49);
            this.lblColorBanlance.Name = "lblColorBanlance";
            this.lblColorBanlance.Size = new System.Drawing.Size(47, 12);
            this.lblColorBanlance.TabIndex = 1;
            this.lblColorBanlance.Text = "色  偏:";
            // 
            // ColorBanlanceBar
            // 
            this.ColorBanlanceBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ColorBanlanceBar.BackColor = System.Drawing.Color.Transparent;
            this.ColorBanlanceBar.BarInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(35)))), ((int)(((byte)(35)))));
            this.ColorBanlanceBar.BarOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.ColorBanlanceBar.BarPenColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(81)))), ((int)(((byte)(81)))));
            this.ColorBanlanceBar.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.ColorBanlanceBar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ColorBanlanceBar.DrawFocusRectangle = false;
            this.ColorBanlanceBar.ElapsedInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(161)))), ((int)(((byte)(45)))));
            this.ColorBanlanceBar.ElapsedOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(161)))), ((int)(((byte)(45)))));
            this.ColorBanlanceBar.IntervaCol = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.ColorBanlanceBar.LargeChange = ((uint)(1u));
            this.ColorBanlanceBar.Location = new System.Drawing.Point(64, 43);
            this.ColorBanlanceBar.Maximum = 200;
            this.ColorBanlanceBar.Minimum = 100;
            this.ColorBanlanceBar.MouseMoveValue = 0;
            this.ColorBanlanceBar.Name = "ColorBanlanceBar";
            this.ColorBanlanceBar.Size = new System.Drawing.Size(220, 21);
            this.ColorBanlanceBar.SmallChange = ((uint)(1u));
            this.ColorBanlanceBar.TabIndex = 2;
            this.ColorBanlanceBar.Text = "colorSlider1";
            this.ColorBanlanceBar.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
            this.ColorBanlanceBar.ThumbSize = 10;
            this.ColorBanlanceBar.Value = 140;
            this.ColorBanlanceBar.ValueChanged += new System.EventHandler(this.ColorBanlanceBar_ValueChanged);
            // 
            // cbxColorBanlance
            // 
            this.cbxColorBanlance.AutoSize = true;
            this.cbxColorBanlance.Font = new System.Drawing.Font("宋体", 9F);
            this.cbxColorBanlance.ForeColor = System.Drawing.Color.White;
            this.cbxColorBanlance.Location = new System.Drawing.Point(8, 134);
            this.cbxColorBanlance.Name = "cbxColorBanlance";
            this.cbxColorBanlance.Size = new System.Drawing.Size(96, 16);
            this.cbxColorBanlance.TabIndex = 3;
            this.cbxColorBanlance.Text = "启用色偏恢复";
            this.cbxColorBanlance.UseVisualStyleBackColor = true;
            this.cbxColorBanlance.CheckedChanged += new System.EventHandler(this.cbxColorBanlance_CheckedChanged);
            // 
            // lblColorBanlanceVal
            // 
            this.lblColorBanlanceVal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblColorBanlanceVal.Font = new System.Drawing.Font("宋体", 9F);
            this.lblColorBanlanceVal.ForeColor = System.Drawing.Color.White;
            this.lblColorBanlanceVal.Location = new System.Drawing.Point(297, 44);
            this.lblColorBanlanceVal.Name = "lblColorBanlanceVal";
            this.lblColorBanlanceVal.Size = new System.Drawing.Size(50, 20);
            this.lblColorBanlanceVal.TabIndex = 30;
            this.lblColorBanlanceVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.BackColor = System.Drawing.Color.Transparent;
            this.btnReset.Caption = "";
            this.btnReset.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnReset.Disable = ((System.Drawing.Image)(Soft.Video.Windows.Properties.Resources.Reset_disable));
            this.btnReset.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReset.ForeColor = System.Drawing.Color.White;
            this.btnReset.Hover = ((System.Drawing.Image)(Soft.Video.Windows.Properties.Resources.Reset_hover));
            this.btnReset.Image = global::Soft.Video.Windows.Properties.Resources.Reset_normal;
            this.btnReset.Location = new System.Drawing.Point(223, 253);
            this.btnReset.Name = "btnReset";
            this.btnReset.Normal = ((System.Drawing.Image)(Soft.Video.Windows.Properties.Resources.Reset_normal));
            this.btnReset.PressButton = false;
            this.btnReset.Pressed = ((System.Drawing.Image)(Soft.Video.Windows.Properties.Resources.Reset_press));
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
            this.btnReset.TextFont = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // lblGrayVal
            // 
            this.lblGrayVal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGrayVal.BackColor = System.Drawing.Color.Transparent;
            this.lblGrayVal.Font = new System.Drawing.Font("宋体", 9F);
            this.lblGrayVal.ForeColor = System.Drawing.Color.White;
            this.lblGrayVal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGrayVal.Location = new System.Drawing.Point(298, 87);
            this.lblGrayVal.Name = "lblGrayVal";
            this.lblGrayVal.Size = new System.Drawing.Size(50, 20);
            this.lblGrayVal.TabIndex = 54;
            this.lblGrayVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // GrayBar
            // 
            this.GrayBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GrayBar.BackColor = System.Drawing.Color.Transparent;
            this.GrayBar.BarInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(35)))), ((int)(((byte)(35)))));
            this.GrayBar.BarOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.GrayBar.BarPenColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(81)))), ((int)(((byte)(81)))));
            this.GrayBar.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.GrayBar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.GrayBar.DrawFocusRectangle = false;
            this.GrayBar.ElapsedInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(161)))), ((int)(((byte)(45)))));
            this.GrayBar.ElapsedOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(161)))), ((int)(((byte)(45)))));
            this.GrayBar.IntervaCol = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.GrayBar.LargeChange = ((uint)(1u));
            this.GrayBar.Location = new System.Drawing.Point(64, 89);
            this.GrayBar.Maximum = 359;
            this.GrayBar.MouseMoveValue = 0;
            this.GrayBar.Name = "GrayBar";
            this.GrayBar.Size = new System.Drawing.Size(220, 21);
            this.GrayBar.SmallChange = ((uint)(1u));
            this.GrayBar.TabIndex = 53;
            this.GrayBar.Text = "colorSlider3";
            this.GrayBar.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
            this.GrayBar.ThumbSize = 10;
            this.GrayBar.Value = 0;
            this.GrayBar.ValueChanged += new System.EventHandler(this.GrayBar_ValueChanged);
            // 
            // lblGray
            // 
            this.lblGray.AutoSize = true;
            this.lblGray.BackColor = System.Drawing.Color.Transparent;
            this.lblGray.Font = new System.Drawing.Font("宋体", 9F);
            this.lblGray.ForeColor = System.Drawing.Color.White;
            this.lblGray.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGray.Location = new System.Drawing.Point(13, 94);
            this.lblGray.Name = "lblGray";
            this.lblGray.Size = new System.Drawing.Size(47, 12);
            this.lblGray.TabIndex = 52;
            this.lblGray.Text = "灰  度:";
            // 
            // ucColorBanlance
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(23)))), ((int)(((byte)(25)))));
            this.Controls.Add(this.lblGrayVal);
            this.Controls.Add(this.GrayBar);
            this.Controls.Add(this.lblGray);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblColorBanlanceVal);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.cbxColorBanlance);
            this.Controls.Add(this.ColorBanlanceBar);
            this.Controls.Add(this.lblColorBanlance);
            this.Name = "ucColorBanlance";
            this.Size = new System.Drawing.Size(353, 300);
            ((System.ComponentModel.ISupportInitialize)(this.btnReset)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblColorBanlance;
        private Soft.Controls.UC.ColorSlider ColorBanlanceBar;
        private System.Windows.Forms.CheckBox cbxColorBanlance;
        public Soft.Controls.UC.SkinButton btnReset;
        private System.Windows.Forms.Label lblColorBanlanceVal;
        private System.Windows.Forms.Label lblGrayVal;
        private Soft.Controls.UC.ColorSlider GrayBar;
        private System.Windows.Forms.Label lblGray;
    }
}
