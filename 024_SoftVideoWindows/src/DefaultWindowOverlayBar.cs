/*
 * A WinForms user control that implements IWindowOverlayBar as a strip of six skinned buttons for
 * a MediaDisplayWindow. The constructor builds the layout, ContainerWindow stores the owning
 * window, and the explicit Show/Hide members forward to the control's own visibility.
 */
using System.Drawing;
using System.Windows.Forms;
using Soft.VideoBase;

namespace Soft.Video.Windows
{
	/// <summary>
	/// Represents bottom user control for
	/// <see cref="T:Soft.Video.Windows.MediaDisplayWindow"/>
	/// </summary>
	class DefaultWindowOverlayBar: UserControl, IWindowOverlayBar
    {

        private MediaDisplayWindow mediaWindow;

        #region IWindowOverlayBar 成员
        public Soft.Controls.UC.SkinButton skinbtnVideoPanelVisable;
        public Soft.Controls.UC.SkinButton skinButtonRelay;
        private Soft.Controls.UC.SkinButton SkinButtonVideoCut;
        private Soft.Controls.UC.SkinButton SkinButtonAdjustTime;
        private Soft.Controls.UC.SkinButton skinButtonCapture;
        private Soft.Controls.UC.SkinButton skinButtonParameters;
        public int X { get; set; }
        public int Y { get; set; }

        private System.ComponentModel.IContainer components = null;

        public MediaDisplayWindow ContainerWindow 
        {
            get
            {
                return this.mediaWindow;
            }
            set
            {
                this.mediaWindow = value;
            }
        }

        /// <summary>
        /// 设置各控件背景皮肤颜色
        /// </summary>
        public void SetSkinColor(Color color)
        {
            // The buttons use a transparent BackColor, so this one color shows behind all of them.
            this.BackColor = color;
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:Soft.Video.Windows.DefaultWindowOverlayBar"/>
        /// class.
        /// </summary>
        public DefaultWindowOverlayBar()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Base Control disposal also disposes the child buttons held in Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Buttons span x 151 to 422 inside the 429-wide bar and are anchored top-right, so they
        /// keep their offset from the right edge when the bar is resized.
        /// </summary>
        private void InitializeComponent()
        {
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DefaultWindowOverlayBar));
            System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat3 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat4 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat5 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat6 = new System.Drawing.StringFormat();
            this.skinbtnVideoPanelVisable = new Soft.Controls.UC.SkinButton();
            this.skinButtonRelay = new Soft.Controls.UC.SkinButton();
            this.SkinButtonVideoCut = new Soft.Controls.UC.SkinButton();
            this.SkinButtonAdjustTime = new Soft.Controls.UC.SkinButton();
            this.skinButtonCapture = new Soft.Controls.UC.SkinButton();
            this.skinButtonParameters = new Soft.Controls.UC.SkinButton();
            ((System.ComponentModel.ISupportInitialize)(this.skinbtnVideoPanelVisable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButtonRelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SkinButtonVideoCut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SkinButtonAdjustTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButtonCapture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButtonParameters)).BeginInit();
            this.SuspendLayout();
            // 
            // skinbtnVideoPanelVisable
            // 
            this.skinbtnVideoPanelVisable.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.skinbtnVideoPanelVisable.BackColor = System.Drawing.Color.Transparent;
            this.skinbtnVideoPanelVisable.Caption = "";
            this.skinbtnVideoPanelVisable.DialogResult = System.Windows.Forms.DialogResult.None;
            this.skinbtnVideoPanelVisable.Disable = global::Soft.Video.Windows.Properties.Resources.thumbtack_disable;
            this.skinbtnVideoPanelVisable.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinbtnVideoPanelVisable.ForeColor = System.Drawing.Color.White;
            this.skinbtnVideoPanelVisable.Hover = global::Soft.Video.Windows.Properties.Resources.thumbtack_hover;
            this.skinbtnVideoPanelVisable.Image = global::Soft.Video.Windows.Properties.Resources.thumbtack_normal;
            this.skinbtnVideoPanelVisable.Location = new System.Drawing.Point(180, 4);
            this.skinbtnVideoPanelVisable.Name = "skinbtnVideoPanelVisable";
            this.skinbtnVideoPanelVisable.Normal = global::Soft.Video.Windows.Properties.Resources.thumbtack_normal;
            this.skinbtnVideoPanelVisable.PressButton = false;
            this.skinbtnVideoPanelVisable.Pressed = global::Soft.Video.Windows.Properties.Resources.thumbtack_press;
            this.skinbtnVideoPanelVisable.PressedFlag = false;
            this.skinbtnVideoPanelVisable.Size = new System.Drawing.Size(29, 27);
            this.skinbtnVideoPanelVisable.TabIndex = 14;
            this.skinbtnVideoPanelVisable.TabStop = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
            this.skinbtnVideoPanelVisable.TextAlignment = stringFormat1;
            this.skinbtnVideoPanelVisable.TextColor = System.Drawing.Color.White;
            this.skinbtnVideoPanelVisable.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // skinButtonRelay
            // 
            this.skinButtonRelay.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.skinButtonRelay.BackColor = System.Drawing.Color.Transparent;
            this.skinButtonRelay.Caption = "";
            this.skinButtonRelay.DialogResult = System.Windows.Forms.DialogResult.None;
            this.skinButtonRelay.Disable = ((System.Drawing.Image)(resources.GetObject("skinButtonRelay.Disable")));
            this.skinButtonRelay.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinButtonRelay.ForeColor = System.Drawing.Color.White;
            this.skinButtonRelay.Hover = null;
            this.skinButtonRelay.Image = ((System.Drawing.Image)(resources.GetObject("skinButtonRelay.Image")));
            this.skinButtonRelay.Location = new System.Drawing.Point(151, 4);
            this.skinButtonRelay.Margin = new System.Windows.Forms.Padding(0);
            this.skinButtonRelay.Name = "skinButtonRelay";
            this.skinButtonRelay.Normal = ((System.Drawing.Image)(resources.GetObject("skinButtonRelay.Normal")));
            this.skinButtonRelay.PressButton = false;
            this.skinButtonRelay.Pressed = ((System.Drawing.Image)(resources.GetObject("skinButtonRelay.Pressed")));
            this.skinButtonRelay.PressedFlag = false;
            this.skinButtonRelay.Size = new System.Drawing.Size(29, 27);
            this.skinButtonRelay.TabIndex = 12;
            this.skinButtonRelay.TabStop = false;
            stringFormat2.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat2.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat2.Trimming = System.Drawing.StringTrimming.Character;
            this.skinButtonRelay.TextAlignment = stringFormat2;
            this.skinButtonRelay.TextColor = System.Drawing.Color.White;
            this.skinButtonRelay.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // SkinButtonVideoCut
            // 
            this.SkinButtonVideoCut.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.SkinButtonVideoCut.BackColor = System.Drawing.Color.Transparent;
            this.SkinButtonVideoCut.Caption = "";
            this.SkinButtonVideoCut.DialogResult = System.Windows.Forms.DialogResult.None;
            this.SkinButtonVideoCut.Disable = global::Soft.Video.Windows.Properties.Resources.videoCutSec_Disable;
            this.SkinButtonVideoCut.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SkinButtonVideoCut.ForeColor = System.Drawing.Color.White;
            this.SkinButtonVideoCut.Hover = global::Soft.Video.Windows.Properties.Resources.videoCutSec_Hover;
            this.SkinButtonVideoCut.Image = global::Soft.Video.Windows.Properties.Resources.videoCutSec_Normal;
            this.SkinButtonVideoCut.Location = new System.Drawing.Point(260, 4);
            this.SkinButtonVideoCut.Name = "SkinButtonVideoCut";
            this.SkinButtonVideoCut.Normal = global::Soft.Video.Windows.Properties.Resources.videoCutSec_Normal;
            this.SkinButtonVideoCut.PressButton = false;
            this.SkinButtonVideoCut.Pressed = global::Soft.Video.Windows.Properties.Resources.videoCutSec_Press;
            this.SkinButtonVideoCut.PressedFlag = false;
            this.SkinButtonVideoCut.Size = new System.Drawing.Size(54, 27);
            this.SkinButtonVideoCut.TabIndex = 13;
            this.SkinButtonVideoCut.TabStop = false;
            stringFormat3.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat3.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat3.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat3.Trimming = System.Drawing.StringTrimming.Character;
            this.SkinButtonVideoCut.TextAlignment = stringFormat3;
            this.SkinButtonVideoCut.TextColor = System.Drawing.Color.White;
            this.SkinButtonVideoCut.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // SkinButtonAdjustTime
            // 
            this.SkinButtonAdjustTime.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.SkinButtonAdjustTime.BackColor = System.Drawing.Color.Transparent;
            this.SkinButtonAdjustTime.Caption = "";
            this.SkinButtonAdjustTime.DialogResult = System.Windows.Forms.DialogResult.None;
            this.SkinButtonAdjustTime.Disable = null;
            this.SkinButtonAdjustTime.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SkinButtonAdjustTime.ForeColor = System.Drawing.Color.White;
            this.SkinButtonAdjustTime.Hover = null;
            this.SkinButtonAdjustTime.Location = new System.Drawing.Point(206, 4);
            this.SkinButtonAdjustTime.Name = "SkinButtonAdjustTime";
            this.SkinButtonAdjustTime.Normal = null;
            this.SkinButtonAdjustTime.PressButton = false;
            this.SkinButtonAdjustTime.Pressed = null;
            this.SkinButtonAdjustTime.PressedFlag = false;
            this.SkinButtonAdjustTime.Size = new System.Drawing.Size(54, 27);
            this.SkinButtonAdjustTime.TabIndex = 11;
            this.SkinButtonAdjustTime.TabStop = false;
            stringFormat4.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat4.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat4.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat4.Trimming = System.Drawing.StringTrimming.Character;
            this.SkinButtonAdjustTime.TextAlignment = stringFormat4;
            this.SkinButtonAdjustTime.TextColor = System.Drawing.Color.White;
            this.SkinButtonAdjustTime.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // skinButtonCapture
            // 
            this.skinButtonCapture.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.skinButtonCapture.BackColor = System.Drawing.Color.Transparent;
            this.skinButtonCapture.Caption = "";
            this.skinButtonCapture.DialogResult = System.Windows.Forms.DialogResult.None;
            this.skinButtonCapture.Disable = global::Soft.Video.Windows.Properties.Resources.PicCaptureSec_Disable;
            this.skinButtonCapture.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinButtonCapture.ForeColor = System.Drawing.Color.White;
            this.skinButtonCapture.Hover = global::Soft.Video.Windows.Properties.Resources.PicCaptureSec_Hover;
            this.skinButtonCapture.Image = global::Soft.Video.Windows.Properties.Resources.PicCaptureSec_Normal;
            this.skinButtonCapture.Location = new System.Drawing.Point(314, 4);
            this.skinButtonCapture.Name = "skinButtonCapture";
            this.skinButtonCapture.Normal = global::Soft.Video.Windows.Properties.Resources.PicCaptureSec_Normal;
            this.skinButtonCapture.PressButton = false;
            this.skinButtonCapture.Pressed = global::Soft.Video.Windows.Properties.Resources.PicCaptureSec_Press;
            this.skinButtonCapture.PressedFlag = false;
            this.skinButtonCapture.Size = new System.Drawing.Size(54, 27);
            this.skinButtonCapture.TabIndex = 10;
            this.skinButtonCapture.TabStop = false;
            stringFormat5.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat5.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat5.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat5.Trimming = System.Drawing.StringTrimming.Character;
            this.skinButtonCapture.TextAlignment = stringFormat5;
            this.skinButtonCapture.TextColor = System.Drawing.Color.White;
            this.skinButtonCapture.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // skinButtonParameters
            // 
            this.skinButtonParameters.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.skinButtonParameters.BackColor = System.Drawing.Color.Transparent;
            this.skinButtonParameters.Caption = "";
            this.skinButtonParameters.DialogResult = System.Windows.Forms.DialogResult.None;
            this.skinButtonParameters.Disable = null;
            this.skinButtonParameters.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinButtonParameters.ForeColor = System.Drawing.Color.White;
            this.skinButtonParameters.Hover = null;
            this.skinButtonParameters.Location = new System.Drawing.Point(368, 4);
            this.skinButtonParameters.Name = "skinButtonParameters";
            this.skinButtonParameters.Normal = null;
            this.skinButtonParameters.PressButton = false;
            this.skinButtonParameters.Pressed = null;
            this.skinButtonParameters.PressedFlag = false;
            this.skinButtonParameters.Size = new System.Drawing.Size(54, 27);
            this.skinButtonParameters.TabIndex = 9;
            this.skinButtonParameters.TabStop = false;
            stringFormat6.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat6.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat6.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat6.Trimming = System.Drawing.StringTrimming.Character;
            this.skinButtonParameters.TextAlignment = stringFormat6;
            this.skinButtonParameters.TextColor = System.Drawing.Color.White;
            this.skinButtonParameters.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            // 
            // DefaultWindowOverlayBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.Controls.Add(this.skinbtnVideoPanelVisable);
            this.Controls.Add(this.skinButtonRelay);
            this.Controls.Add(this.SkinButtonVideoCut);
            this.Controls.Add(this.SkinButtonAdjustTime);
            this.Controls.Add(this.skinButtonCapture);
            this.Controls.Add(this.skinButtonParameters);
            this.Name = "DefaultWindowOverlayBar";
            this.Size = new System.Drawing.Size(429, 34);
            ((System.ComponentModel.ISupportInitialize)(this.skinbtnVideoPanelVisable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButtonRelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SkinButtonVideoCut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SkinButtonAdjustTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButtonCapture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButtonParameters)).EndInit();
            this.ResumeLayout(false);
        }

        #region 窗体类成员

        void IWindowOverlayBar.Show()
        {
            // This calls Control.Show, not this method, because explicit interface members are not
            // reachable through this.
            this.Show();
        }

        void IWindowOverlayBar.Hide()
        {
            this.Hide();
        }

        #endregion


    }

}
