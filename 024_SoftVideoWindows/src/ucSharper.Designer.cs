using System.Drawing;
using System.Drawing.Drawing2D;
namespace Soft.Video.Windows
{
    partial class ucSharper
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
System.Drawing.StringFormat stringFormat1;
System.Drawing.StringFormat stringFormat2;
this.label1 = new System.Windows.Forms.Label();
this.lblSigmaBarVal = new System.Windows.Forms.Label();
this.SigmaBar = new Soft.Controls.UC.ColorSlider();
this.lblSigmaBar = new System.Windows.Forms.Label();
this.lblSizeVal = new System.Windows.Forms.Label();
this.SizeBar = new Soft.Controls.UC.ColorSlider();
this.lblSize = new System.Windows.Forms.Label();
this.gbxParam = new System.Windows.Forms.GroupBox();
this.cbxAdvanceSharper = new System.Windows.Forms.CheckBox();
this.btnReset = new Soft.Controls.UC.SkinButton();
this.cbxSharper = new System.Windows.Forms.CheckBox();
this.skinButtonAdvance = new Soft.Controls.UC.SkinButton();
this.gbxParam.SuspendLayout();
((System.ComponentModel.ISupportInitialize)this.btnReset).BeginInit();
((System.ComponentModel.ISupportInitialize)this.skinButtonAdvance).BeginInit();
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
this.label1.Text = "锐化";
// 
// lblSigmaBarVal
// 
this.lblSigmaBarVal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
this.lblSigmaBarVal.Font = new System.Drawing.Font("宋体", 9F);
this.lblSigmaBarVal.ForeColor = System.Drawing.Color.White;
this.lblSigmaBarVal.Location = new System.Drawing.Point(298, 43);
this.lblSigmaBarVal.Name = "lblSigmaBarVal";
this.lblSigmaBarVal.Size = new System.Drawing.Size(40, 20);
this.lblSigmaBarVal.TabIndex = 33;
this.lblSigmaBarVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
// 
// SigmaBar
// 
this.SigmaBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
this.SigmaBar.BackColor = System.Drawing.Color.Transparent;
this.SigmaBar.BarInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(35)))), ((int)(((byte)(35)))));
this.SigmaBar.BarOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
this.SigmaBar.BarPenColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(81)))), ((int)(((byte)(81)))));
this.SigmaBar.BorderRoundRectSize = new System.Drawing.Size(8, 8);
this.SigmaBar.Cursor = System.Windows.Forms.Cursors.Hand;
this.SigmaBar.DrawFocusRectangle = false;
this.SigmaBar.ElapsedInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(161)))), ((int)(((byte)(45)))));
this.SigmaBar.ElapsedOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(161)))), ((int)(((byte)(45)))));
this.SigmaBar.IntervaCol = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
this.SigmaBar.LargeChange = ((uint)(1u));
this.SigmaBar.Location = new System.Drawing.Point(64, 43);
this.SigmaBar.Maximum = 50;
this.SigmaBar.MouseMoveValue = 0;
this.SigmaBar.Name = "SigmaBar";
this.SigmaBar.Size = new System.Drawing.Size(220, 21);
this.SigmaBar.SmallChange = ((uint)(1u));
this.SigmaBar.TabIndex = 32;
this.SigmaBar.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
this.SigmaBar.ThumbSize = 10;
this.SigmaBar.Value = 18;
this.SigmaBar.ValueChanged += new System.EventHandler(this.SigmaBar_ValueChanged);
// 
// lblSigmaBar
// 
this.lblSigmaBar.AutoSize = true;
this.lblSigmaBar.Font = new System.Drawing.Font("宋体", 9F);
this.lblSigmaBar.ForeColor = System.Drawing.Color.White;
this.lblSigmaBar.Location = new System.Drawing.Point(4, 50);
this.lblSigmaBar.Name = "lblSigmaBar";
this.lblSigmaBar.Size = new System.Drawing.Size(35, 12);
this.lblSigmaBar.TabIndex = 31;
this.lblSigmaBar.Text = "因子:";
// 
// lblSizeVal
// 
this.lblSizeVal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
this.lblSizeVal.Font = new System.Drawing.Font("宋体", 9F);
this.lblSizeVal.ForeColor = System.Drawing.Color.White;
this.lblSizeVal.Location = new System.Drawing.Point(302, 75);
this.lblSizeVal.Name = "lblSizeVal";
this.lblSizeVal.Size = new System.Drawing.Size(36, 20);
this.lblSizeVal.TabIndex = 36;
this.lblSizeVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
// 
// SizeBar
// 
this.SizeBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
this.SizeBar.BackColor = System.Drawing.Color.Transparent;
this.SizeBar.BarInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(35)))), ((int)(((byte)(35)))));
this.SizeBar.BarOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
this.SizeBar.BarPenColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(81)))), ((int)(((byte)(81)))));
this.SizeBar.BorderRoundRectSize = new System.Drawing.Size(8, 8);
this.SizeBar.Cursor = System.Windows.Forms.Cursors.Hand;
this.SizeBar.DrawFocusRectangle = false;
this.SizeBar.ElapsedInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(161)))), ((int)(((byte)(45)))));
this.SizeBar.ElapsedOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(161)))), ((int)(((byte)(45)))));
this.SizeBar.IntervaCol = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
this.SizeBar.LargeChange = ((uint)(1u));
this.SizeBar.Location = new System.Drawing.Point(64, 75);
this.SizeBar.Maximum = 9;
this.SizeBar.MouseMoveValue = 0;
this.SizeBar.Name = "SizeBar";
this.SizeBar.Size = new System.Drawing.Size(220, 21);
this.SizeBar.SmallChange = ((uint)(1u));
this.SizeBar.TabIndex = 35;
this.SizeBar.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
this.SizeBar.ThumbSize = 10;
this.SizeBar.Value = 2;
this.SizeBar.ValueChanged += new System.EventHandler(this.SizeBar_ValueChanged);
// 
// lblSize
// 
this.lblSize.AutoSize = true;
this.lblSize.Font = new System.Drawing.Font("宋体", 9F);
this.lblSize.ForeColor = System.Drawing.Color.White;
this.lblSize.Location = new System.Drawing.Point(4, 82);
this.lblSize.Name = "lblSize";
this.lblSize.Size = new System.Drawing.Size(35, 12);
this.lblSize.TabIndex = 34;
this.lblSize.Text = "大小:";
// 
// gbxParam
// 
this.gbxParam.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
this.gbxParam.Controls.Add(this.cbxAdvanceSharper);
this.gbxParam.Controls.Add(this.btnReset);
this.gbxParam.Controls.Add(this.SizeBar);
this.gbxParam.Controls.Add(this.lblSizeVal);
this.gbxParam.Controls.Add(this.lblSigmaBar);
this.gbxParam.Controls.Add(this.SigmaBar);
this.gbxParam.Controls.Add(this.lblSize);
this.gbxParam.Controls.Add(this.lblSigmaBarVal);
this.gbxParam.Font = new System.Drawing.Font("宋体", 9F);
this.gbxParam.ForeColor = System.Drawing.Color.White;
this.gbxParam.Location = new System.Drawing.Point(3, 68);
this.gbxParam.Name = "gbxParam";
this.gbxParam.Size = new System.Drawing.Size(347, 224);
this.gbxParam.TabIndex = 39;
this.gbxParam.TabStop = false;
this.gbxParam.Text = "高级锐化";
this.gbxParam.Visible = false;
// 
// cbxAdvanceSharper
// 
this.cbxAdvanceSharper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
this.cbxAdvanceSharper.AutoSize = true;
this.cbxAdvanceSharper.ForeColor = System.Drawing.Color.White;
this.cbxAdvanceSharper.Location = new System.Drawing.Point(6, 140);
this.cbxAdvanceSharper.Name = "cbxAdvanceSharper";
this.cbxAdvanceSharper.Size = new System.Drawing.Size(96, 16);
this.cbxAdvanceSharper.TabIndex = 38;
this.cbxAdvanceSharper.Text = "启用高级锐化";
this.cbxAdvanceSharper.UseVisualStyleBackColor = true;
this.cbxAdvanceSharper.CheckedChanged += new System.EventHandler(this.cbxAdvanceSharper_CheckedChanged);
// 
// btnReset
// 
this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
this.btnReset.BackColor = System.Drawing.Color.Transparent;
this.btnReset.Caption = "";
this.btnReset.DialogResult = System.Windows.Forms.DialogResult.None;
this.btnReset.Disable = global::Soft.Video.Windows.Properties.Resources.Reset_disable;
this.btnReset.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
this.btnReset.ForeColor = System.Drawing.Color.White;
this.btnReset.Hover = global::Soft.Video.Windows.Properties.Resources.Reset_hover;
this.btnReset.Image = global::Soft.Video.Windows.Properties.Resources.Reset_normal;
this.btnReset.Location = new System.Drawing.Point(230, 170);
this.btnReset.Name = "btnReset";
this.btnReset.Normal = global::Soft.Video.Windows.Properties.Resources.Reset_normal;
this.btnReset.PressButton = false;
this.btnReset.Pressed = global::Soft.Video.Windows.Properties.Resources.Reset_press;
this.btnReset.PressedFlag = false;
this.btnReset.Size = new System.Drawing.Size(111, 30);
this.btnReset.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
this.btnReset.TabIndex = 37;
this.btnReset.TabStop = false;
stringFormat1 = new System.Drawing.StringFormat();
stringFormat1.Alignment = System.Drawing.StringAlignment.Center;
stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
stringFormat1.LineAlignment = System.Drawing.StringAlignment.Center;
stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
this.btnReset.TextAlignment = stringFormat1;
this.btnReset.TextColor = System.Drawing.Color.White;
this.btnReset.TextFont = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
// 
// cbxSharper
// 
this.cbxSharper.AutoSize = true;
this.cbxSharper.Font = new System.Drawing.Font("宋体", 9F);
this.cbxSharper.ForeColor = System.Drawing.Color.White;
this.cbxSharper.Location = new System.Drawing.Point(8, 47);
this.cbxSharper.Name = "cbxSharper";
this.cbxSharper.Size = new System.Drawing.Size(72, 16);
this.cbxSharper.TabIndex = 3;
this.cbxSharper.Text = "启用锐化";
this.cbxSharper.UseVisualStyleBackColor = true;
this.cbxSharper.CheckedChanged += new System.EventHandler(this.cbxSharper_CheckedChanged);
// 
// skinButtonAdvance
// 
this.skinButtonAdvance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
this.skinButtonAdvance.BackColor = System.Drawing.Color.Transparent;
this.skinButtonAdvance.Caption = "";
this.skinButtonAdvance.DialogResult = System.Windows.Forms.DialogResult.None;
this.skinButtonAdvance.Disable = global::Soft.Video.Windows.Properties.Resources.SharpAdvance_disable;
this.skinButtonAdvance.Font = new System.Drawing.Font("宋体", 8F);
this.skinButtonAdvance.ForeColor = System.Drawing.Color.White;
this.skinButtonAdvance.Hover = global::Soft.Video.Windows.Properties.Resources.SharpAdvance_hover;
this.skinButtonAdvance.Image = global::Soft.Video.Windows.Properties.Resources.SharpAdvance_normal;
this.skinButtonAdvance.Location = new System.Drawing.Point(239, 37);
this.skinButtonAdvance.Name = "skinButtonAdvance";
this.skinButtonAdvance.Normal = global::Soft.Video.Windows.Properties.Resources.SharpAdvance_normal;
this.skinButtonAdvance.PressButton = false;
this.skinButtonAdvance.Pressed = global::Soft.Video.Windows.Properties.Resources.SharpAdvance_press;
this.skinButtonAdvance.PressedFlag = false;
this.skinButtonAdvance.Size = new System.Drawing.Size(110, 30);
this.skinButtonAdvance.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
this.skinButtonAdvance.TabIndex = 38;
this.skinButtonAdvance.TabStop = false;
stringFormat2 = new System.Drawing.StringFormat();
stringFormat2.Alignment = System.Drawing.StringAlignment.Center;
stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
stringFormat2.LineAlignment = System.Drawing.StringAlignment.Center;
stringFormat2.Trimming = System.Drawing.StringTrimming.Character;
this.skinButtonAdvance.TextAlignment = stringFormat2;
this.skinButtonAdvance.TextColor = System.Drawing.Color.White;
this.skinButtonAdvance.TextFont = new System.Drawing.Font("宋体", 8F);
this.skinButtonAdvance.Click += new System.EventHandler(this.skinButtonAdvance_Click);
// 
// ucSharper
// 
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(23)))), ((int)(((byte)(25)))));
this.Controls.Add(this.gbxParam);
this.Controls.Add(this.skinButtonAdvance);
this.Controls.Add(this.label1);
this.Controls.Add(this.cbxSharper);
this.Name = "ucSharper";
this.Size = new System.Drawing.Size(353, 300);
this.gbxParam.ResumeLayout(false);
this.gbxParam.PerformLayout();
((System.ComponentModel.ISupportInitialize)this.btnReset).EndInit();
((System.ComponentModel.ISupportInitialize)this.skinButtonAdvance).EndInit();
this.ResumeLayout(false);
this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private VideoBase.RenderParams _params = new VideoBase.RenderParams();
        private System.Windows.Forms.Label lblSizeVal;
        private Controls.UC.ColorSlider SizeBar;
        private System.Windows.Forms.Label lblSize;
        private System.Windows.Forms.Label lblSigmaBarVal;
        private Controls.UC.ColorSlider SigmaBar;
        private System.Windows.Forms.Label lblSigmaBar;

        public Controls.UC.SkinButton btnReset;
        public Controls.UC.SkinButton skinButtonAdvance;

        private bool _adavanceSharp = false;
        private System.Windows.Forms.GroupBox gbxParam;

        private System.Windows.Forms.CheckBox cbxAdvanceSharper;
        private System.Windows.Forms.CheckBox cbxSharper;
        
    }
}
