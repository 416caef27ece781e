using System.Windows.Forms;
using Soft.Video.Windows.Properties;

namespace Soft.Video.Windows
{
    partial class ucEnhance : UserControl  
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
            this.lblLight = new System.Windows.Forms.Label();
            this.LightBar = new Soft.Controls.UC.ColorSlider();
            this.cbxEnhanceEnable = new System.Windows.Forms.CheckBox();
            this.lblLightVal = new System.Windows.Forms.Label();
            this.ContrastBar = new Soft.Controls.UC.ColorSlider();
            this.lblContrast = new System.Windows.Forms.Label();
            this.lblConVal = new System.Windows.Forms.Label();
            this.lblHue = new System.Windows.Forms.Label();
            this.lblHueVal = new System.Windows.Forms.Label();
            this.HueBar = new Soft.Controls.UC.ColorSlider();
            this.lblSaturation = new System.Windows.Forms.Label();
            this.lblSaturationVal = new System.Windows.Forms.Label();
            this.SaturationBar = new Soft.Controls.UC.ColorSlider();
            this.btnReset = new Soft.Controls.UC.SkinButton();
            ((System.ComponentModel.ISupportInitialize)(this.btnReset)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(5, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "增强";
            // 
            // lblLight
            // 
            this.lblLight.AutoSize = true;
            this.lblLight.Font = new System.Drawing.Font("宋体", 9F);
            this.lblLight.ForeColor = System.Drawing.Color.White;
            this.lblLight.Location = new System.Drawing.Point(8, 46);
            this.lblLight.Name = "lblLight";
            this.lblLight.Size = new System.Drawing.Size(47, 12);
            this.lblLight.TabIndex = 1;
            this.lblLight.Text = "亮  度:";
            // 
            // LightBar
            // 
            this.LightBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LightBar.BackColor = System.Drawing.Color.Transparent;
            this.LightBar.BarInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(35)))), ((int)(((byte)(35)))));
            this.LightBar.BarOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.LightBar.BarPenColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(81)))), ((int)(((byte)(81)))));
            this.LightBar.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.LightBar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LightBar.DrawFocusRectangle = false;
            this.LightBar.ElapsedInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(161)))), ((int)(((byte)(45)))));
            this.LightBar.ElapsedOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(161)))), ((int)(((byte)(45)))));
            this.LightBar.IntervaCol = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.LightBar.LargeChange = ((uint)(1u));
            this.LightBar.Location = new System.Drawing.Point(64, 43);
            this.LightBar.Minimum = -100;
            this.LightBar.MouseMoveValue = 0;
            this.LightBar.Name = "LightBar";
            this.LightBar.Size = new System.Drawing.Size(220, 21);
            this.LightBar.SmallChange = ((uint)(1u));
            this.LightBar.TabIndex = 2;
            this.LightBar.Text = "colorSlider1";
            this.LightBar.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
            this.LightBar.ThumbSize = 10;
            this.LightBar.Value = 0;
            this.LightBar.ValueChanged += new System.EventHandler(this.LightBar_ValueChanged);
            // 
            // cbxEnhanceEnable
            // 
            this.cbxEnhanceEnable.AutoSize = true;
            this.cbxEnhanceEnable.Font = new System.Drawing.Font("宋体", 9F);
            this.cbxEnhanceEnable.ForeColor = System.Drawing.Color.White;
            this.cbxEnhanceEnable.Location = new System.Drawing.Point(12, 192);
            this.cbxEnhanceEnable.Name = "cbxEnhanceEnable";
            this.cbxEnhanceEnable.Size = new System.Drawing.Size(72, 16);
            this.cbxEnhanceEnable.TabIndex = 3;
            this.cbxEnhanceEnable.Text = "启用增强";
            this.cbxEnhanceEnable.UseVisualStyleBackColor = true;
            this.cbxEnhanceEnable.CheckedChanged += new System.EventHandler(this.cbxEnhanceEnable_CheckedChanged);
            // 
            // lblLightVal
            // 
            this.lblLightVal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLightVal.BackColor = System.Drawing.Color.Transparent;
            this.lblLightVal.Font = new System.Drawing.Font("宋体", 9F);
            this.lblLightVal.ForeColor = System.Drawing.Color.White;
            this.lblLightVal.Location = new System.Drawing.Point(300, 44);
            this.lblLightVal.Name = "lblLightVal";
            this.lblLightVal.Size = new System.Drawing.Size(50, 20);
            this.lblLightVal.TabIndex = 30;
            this.lblLightVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ContrastBar
            // 
            this.ContrastBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ContrastBar.BackColor = System.Drawing.Color.Transparent;
            this.ContrastBar.BarInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(35)))), ((int)(((byte)(35)))));
            this.ContrastBar.BarOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.ContrastBar.BarPenColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(81)))), ((int)(((byte)(81)))));
            this.ContrastBar.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.ContrastBar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ContrastBar.DrawFocusRectangle = false;
            this.ContrastBar.ElapsedInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(161)))), ((int)(((byte)(45)))));
            this.ContrastBar.ElapsedOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(161)))), ((int)(((byte)(45)))));
            this.ContrastBar.IntervaCol = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.ContrastBar.LargeChange = ((uint)(1u));
            this.ContrastBar.Location = new System.Drawing.Point(64, 76);
            this.ContrastBar.Minimum = 1;
            this.ContrastBar.MouseMoveValue = 0;
            this.ContrastBar.Name = "ContrastBar";
            this.ContrastBar.Size = new System.Drawing.Size(220, 21);
            this.ContrastBar.SmallChange = ((uint)(1u));
            this.ContrastBar.TabIndex = 32;
            this.ContrastBar.Text = "colorSlider2";
            this.ContrastBar.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
            this.ContrastBar.ThumbSize = 10;
            this.ContrastBar.Value = 10;
            this.ContrastBar.ValueChanged += new System.EventHandler(this.ContrastBar_ValueChanged);
            // 
            // lblContrast
            // 
            this.lblContrast.AutoSize = true;
            this.lblContrast.Font = new System.Drawing.Font("宋体", 9F);
            this.lblContrast.ForeColor = System.Drawing.Color.White;
            this.lblContrast.Location = new System.Drawing.Point(8, 80);
            this.lblContrast.Name = "lblContrast";
            this.lblContrast.Size = new System.Drawing.Size(47, 12);
            this.lblContrast.TabIndex = 31;
            this.lblContrast.Text = "对比度:";
            // 
            // lblConVal
            // 
            this.lblConVal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblConVal.BackColor = System.Drawing.Color.Transparent;
            this.lblConVal.Font = new System.Drawing.Font("宋体", 9F);
            this.lblConVal.ForeColor = System.Drawing.Color.White;
            this.lblConVal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblConVal.Location = new System.Drawing.Point(299, 77);
            this.lblConVal.Name = "lblConVal";
            this.lblConVal.Size = new System.Drawing.Size(50, 20);
            this.lblConVal.TabIndex = 39;
            this.lblConVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHue
            // 
            this.lblHue.AutoSize = true;
            this.lblHue.BackColor = System.Drawing.Color.Transparent;
            this.lblHue.Font = new System.Drawing.Font("宋体", 9F);
            this.lblHue.ForeColor = System.Drawing.Color.White;
            this.lblHue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblHue.Location = new System.Drawing.Point(8, 145);
            this.lblHue.Name = "lblHue";
            this.lblHue.Size = new System.Drawing.Size(47, 12);
            this.lblHue.TabIndex = 43;
            this.lblHue.Text = "色  调:";
            // 
            // lblHueVal
            // 
            this.lblHueVal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHueVal.BackColor = System.Drawing.Color.Transparent;
            this.lblHueVal.Font = new System.Drawing.Font("宋体", 9F);
            this.lblHueVal.ForeColor = System.Drawing.Color.White;
            this.lblHueVal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblHueVal.Location = new System.Drawing.Point(300, 140);
            this.lblHueVal.Name = "lblHueVal";
            this.lblHueVal.Size = new System.Drawing.Size(50, 20);
            this.lblHueVal.TabIndex = 45;
            this.lblHueVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // HueBar
            // 
            this.HueBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.HueBar.BackColor = System.Drawing.Color.Transparent;
            this.HueBar.BarInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(35)))), ((int)(((byte)(35)))));
            this.HueBar.BarOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.HueBar.BarPenColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(81)))), ((int)(((byte)(81)))));
            this.HueBar.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.HueBar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.HueBar.DrawFocusRectangle = false;
            this.HueBar.ElapsedInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(161)))), ((int)(((byte)(45)))));
            this.HueBar.ElapsedOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(161)))), ((int)(((byte)(45)))));
            this.HueBar.IntervaCol = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.HueBar.LargeChange = ((uint)(1u));
            this.HueBar.Location = new System.Drawing.Point(64, 141);
            this.HueBar.Maximum = 359;
            this.HueBar.MouseMoveValue = 0;
            this.HueBar.Name = "HueBar";
            this.HueBar.Size = new System.Drawing.Size(220, 21);
            this.HueBar.SmallChange = ((uint)(1u));
            this.HueBar.TabIndex = 44;
            this.HueBar.Text = "colorSlider3";
            this.HueBar.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
            this.HueBar.ThumbSize = 10;
            this.HueBar.Value = 0;
            this.HueBar.ValueChanged += new System.EventHandler(this.HueBar_ValueChanged);
            // 
            // lblSaturation
            // 
            this.lblSaturation.AutoSize = true;
            this.lblSaturation.BackColor = System.Drawing.Color.Transparent;
            this.lblSaturation.Font = new System.Drawing.Font("宋体", 9F);
            this.lblSaturation.ForeColor = System.Drawing.Color.White;
            this.lblSaturation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSaturation.Location = new System.Drawing.Point(8, 113);
            this.lblSaturation.Name = "lblSaturation";
            this.lblSaturation.Size = new System.Drawing.Size(47, 12);
            this.lblSaturation.TabIndex = 46;
            this.lblSaturation.Text = "饱和度:";
            // 
            // lblSaturationVal
            // 
            this.lblSaturationVal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSaturationVal.BackColor = System.Drawing.Color.Transparent;
            this.lblSaturationVal.Font = new System.Drawing.Font("宋体", 9F);
            this.lblSaturationVal.ForeColor = System.Drawing.Color.White;
            this.lblSaturationVal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSaturationVal.Location = new System.Drawing.Point(300, 108);
            this.lblSaturationVal.Name = "lblSaturationVal";
            this.lblSaturationVal.Size = new System.Drawing.Size(50, 20);
            this.lblSaturationVal.TabIndex = 48;
            this.lblSaturationVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SaturationBar
            // 
            this.SaturationBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SaturationBar.BackColor = System.Drawing.Color.Transparent;
            this.SaturationBar.BarInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(35)))), ((int)(((byte)(35)))));
            this.SaturationBar.BarOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.SaturationBar.BarPenColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(81)))), ((int)(((byte)(81)))));
            this.SaturationBar.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.SaturationBar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SaturationBar.DrawFocusRectangle = false;
            this.SaturationBar.ElapsedInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(161)))), ((int)(((byte)(45)))));
            this.SaturationBar.ElapsedOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(161)))), ((int)(((byte)(45)))));
            this.SaturationBar.IntervaCol = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.SaturationBar.LargeChange = ((uint)(1u));
            this.SaturationBar.Location = new System.Drawing.Point(64, 109);
            this.SaturationBar.Minimum = -100;
            this.SaturationBar.MouseMoveValue = 0;
            this.SaturationBar.Name = "SaturationBar";
            this.SaturationBar.Size = new System.Drawing.Size(220, 21);
            this.SaturationBar.SmallChange = ((uint)(1u));
            this.SaturationBar.TabIndex = 47;
            this.SaturationBar.Text = "colorSlider4";
            this.SaturationBar.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
            this.SaturationBar.ThumbSize = 10;
            this.SaturationBar.Value = 0;
            this.SaturationBar.ValueChanged += new System.EventHandler(this.SaturationBar_ValueChanged);
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.BackColor = System.Drawing.Color.Transparent;
            this.btnReset.Caption = "";
            this.btnReset.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnReset.Disable = Resources.Reset_disable;
            this.btnReset.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReset.ForeColor = System.Drawing.Color.White;
            this.btnReset.Hover = Resources.Reset_hover;
            this.btnReset.Image = Resources.Reset_normal;
            this.btnReset.Location = new System.Drawing.Point(223, 257);
            this.btnReset.Name = "btnReset";
            this.btnReset.Normal = Resources.Reset_normal;
            this.btnReset.PressButton = false;
            this.btnReset.Pressed = Resources.Reset_press;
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
            // ucEnhance
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(23)))), ((int)(((byte)(25)))));
            this.Controls.Add(this.lblHueVal);
            this.Controls.Add(this.HueBar);
            this.Controls.Add(this.lblHue);
            this.Controls.Add(this.lblSaturationVal);
            this.Controls.Add(this.SaturationBar);
            this.Controls.Add(this.lblSaturation);
            this.Controls.Add(this.lblConVal);
            this.Controls.Add(this.ContrastBar);
            this.Controls.Add(this.lblContrast);
            this.Controls.Add(this.lblLightVal);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.cbxEnhanceEnable);
            this.Controls.Add(this.LightBar);
            this.Controls.Add(this.lblLight);
            this.Controls.Add(this.label1);
            this.Name = "ucEnhance";
            this.Size = new System.Drawing.Size(353, 304);
            this.Load += new System.EventHandler(this.ucEnhance_Load);
            ((System.ComponentModel.ISupportInitialize)(this.btnReset)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
