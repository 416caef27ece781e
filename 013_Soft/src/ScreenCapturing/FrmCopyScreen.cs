/*
 * Builds the recording window's skinned buttons, labels and hardware-acceleration checkbox, taking
 * layout and text from the form's resources. InitializeComponent is called from
 * OnCreateItemMappings, which then registers these same controls with the builder, so it must run
 * first.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace ScreenCapturing
{
    public partial class FrmCopyScreen : ScreenCaptureLib.ScreenCaptureBase
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // The container owns the timer, so releasing it here also disposes the timer. This is
            // skipped when finalizing or when InitializeComponent never ran.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCopyScreen));
            System.Drawing.StringFormat stringFormat8 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat9 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat10 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat11 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat12 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat13 = new System.Drawing.StringFormat();

            this.lblStatus = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.lblPath = new System.Windows.Forms.Label();
            this.btnStopRecord = new Soft.Controls.UC.SkinButton();
            this.btnSetting = new Soft.Controls.UC.SkinButton();
            this.btnRecord = new Soft.Controls.UC.SkinButton();
            this.btnClose = new Soft.Controls.UC.SkinButton();
            this.btnMin = new Soft.Controls.UC.SkinButton();
            this.chkHardwareAcceleration = new Soft.Controls.UC.CheckBoxEx();
            this.lblError = new System.Windows.Forms.Label();
            this.btnOpenFolder = new Soft.Controls.UC.SkinButton();
            ((System.ComponentModel.ISupportInitialize)(this.btnStopRecord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSetting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRecord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOpenFolder)).BeginInit();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "hdS11CCe99");
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.ForeColor = System.Drawing.Color.White;
            this.lblStatus.Name = "evS1w4BIrD";
            // 
            // lblPath
            // 
            resources.ApplyResources(this.lblPath, "label3");
            this.lblPath.BackColor = System.Drawing.Color.Transparent;
            this.lblPath.ForeColor = System.Drawing.Color.White;
            this.lblPath.Name = "yQc1mUlnpZ";
            // 
            // btnStopRecord
            // 
            this.btnStopRecord.BackColor = System.Drawing.Color.Transparent;
            this.btnStopRecord.Caption = "";
            this.btnStopRecord.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStopRecord.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnStopRecord.Disable = global::ScreenCapturing.Properties.Resources.btn_disable;
            resources.ApplyResources(this.btnStopRecord, "axVHp9bvz9");
            this.btnStopRecord.ForeColor = System.Drawing.Color.White;
            this.btnStopRecord.Hover = global::ScreenCapturing.Properties.Resources.btn_hover;
            this.btnStopRecord.Image = global::ScreenCapturing.Properties.Resources.btn_normal;
            this.btnStopRecord.Name = "tKo13rhjKN";
            this.btnStopRecord.Normal = global::ScreenCapturing.Properties.Resources.btn_normal;
            this.btnStopRecord.PressButton = false;
            this.btnStopRecord.Pressed = global::ScreenCapturing.Properties.Resources.btn_down;
            this.btnStopRecord.PressedFlag = false;
            this.btnStopRecord.TabStop = false;
            stringFormat8.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat8.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat8.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat8.Trimming = System.Drawing.StringTrimming.Character;
            this.btnStopRecord.TextAlignment = stringFormat8;
            this.btnStopRecord.TextColor = System.Drawing.Color.White;
            this.btnStopRecord.TextFont = new System.Drawing.Font("微软雅黑", 10F);
            // 
            // btnSetting
            // 
            this.btnSetting.BackColor = System.Drawing.Color.Transparent;
            this.btnSetting.Caption = "";
            this.btnSetting.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSetting.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSetting.Disable = global::ScreenCapturing.Properties.Resources.btn_disable;
            resources.ApplyResources(this.btnSetting, "ZMU1NhgskH");
            this.btnSetting.ForeColor = System.Drawing.Color.White;
            this.btnSetting.Hover = global::ScreenCapturing.Properties.Resources.btn_hover;
            this.btnSetting.Image = global::ScreenCapturing.Properties.Resources.btn_normal;
            this.btnSetting.Name = "l7M1sF3bDL";
            this.btnSetting.Normal = global::ScreenCapturing.Properties.Resources.btn_normal;
            this.btnSetting.PressButton = false;
            this.btnSetting.Pressed = global::ScreenCapturing.Properties.Resources.btn_down;
            this.btnSetting.PressedFlag = false;
            this.btnSetting.TabStop = false;
            stringFormat9.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat9.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat9.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat9.Trimming = System.Drawing.StringTrimming.Character;
            this.btnSetting.TextAlignment = stringFormat9;
            this.btnSetting.TextColor = System.Drawing.Color.White;
            this.btnSetting.TextFont = new System.Drawing.Font("微软雅黑", 10F);
            // 
            // btnRecord
            // 
            this.btnRecord.BackColor = System.Drawing.Color.Transparent;
            this.btnRecord.Caption = "";
            this.btnRecord.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRecord.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnRecord.Disable = global::ScreenCapturing.Properties.Resources.btn_disable;
            resources.ApplyResources(this.btnRecord, "AEr11NOsAg");
            this.btnRecord.ForeColor = System.Drawing.Color.White;
            this.btnRecord.Hover = global::ScreenCapturing.Properties.Resources.btn_hover;
            this.btnRecord.Image = global::ScreenCapturing.Properties.Resources.btn_normal;
            this.btnRecord.Name = "JNv1prxpcr";
            this.btnRecord.Normal = global::ScreenCapturing.Properties.Resources.btn_normal;
            this.btnRecord.PressButton = false;
            this.btnRecord.Pressed = global::ScreenCapturing.Properties.Resources.btn_down;
            this.btnRecord.PressedFlag = false;
            this.btnRecord.TabStop = false;
            stringFormat10.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat10.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat10.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat10.Trimming = System.Drawing.StringTrimming.Character;
            this.btnRecord.TextAlignment = stringFormat10;
            this.btnRecord.TextColor = System.Drawing.Color.White;
            this.btnRecord.TextFont = new System.Drawing.Font("微软雅黑", 10F);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.Caption = "";
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnClose.Disable = global::ScreenCapturing.Properties.Resources.close_old_normal;
            resources.ApplyResources(this.btnClose, "mObORiUj3m");
            this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.Hover = global::ScreenCapturing.Properties.Resources.close_old_hover;
            this.btnClose.Image = global::ScreenCapturing.Properties.Resources.close_old_normal;
            this.btnClose.Name = "B9V1KQjbVp";
            this.btnClose.Normal = global::ScreenCapturing.Properties.Resources.close_old_normal;
            this.btnClose.PressButton = false;
            this.btnClose.Pressed = global::ScreenCapturing.Properties.Resources.close_old_press;
            this.btnClose.PressedFlag = false;
            this.btnClose.TabStop = false;
            stringFormat11.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat11.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat11.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat11.Trimming = System.Drawing.StringTrimming.Character;
            this.btnClose.TextAlignment = stringFormat11;
            this.btnClose.TextColor = System.Drawing.SystemColors.ControlText;
            this.btnClose.TextFont = new System.Drawing.Font("Microsoft", 9F);
            // 
            // btnMin
            // 
            this.btnMin.BackColor = System.Drawing.Color.Transparent;
            this.btnMin.Caption = "";
            this.btnMin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMin.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnMin.Disable = global::ScreenCapturing.Properties.Resources.min_old_normal;
            resources.ApplyResources(this.btnMin, "YBy1VXUqZ1");
            this.btnMin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnMin.Hover = global::ScreenCapturing.Properties.Resources.min_old_hover;
            this.btnMin.Image = global::ScreenCapturing.Properties.Resources.min_old_normal;
            this.btnMin.Name = "Q2E1XQTBjK";
            this.btnMin.Normal = global::ScreenCapturing.Properties.Resources.min_old_normal;
            this.btnMin.PressButton = false;
            this.btnMin.Pressed = global::ScreenCapturing.Properties.Resources.min_old_press;
            this.btnMin.PressedFlag = false;
            this.btnMin.TabStop = false;
            stringFormat12.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat12.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat12.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat12.Trimming = System.Drawing.StringTrimming.Character;
            this.btnMin.TextAlignment = stringFormat12;
            this.btnMin.TextColor = System.Drawing.SystemColors.ControlText;
            this.btnMin.TextFont = new System.Drawing.Font("Microsoft", 9F);
            // 
            // chkHardwareAcceleration
            // 
            this.chkHardwareAcceleration.BackColor = System.Drawing.Color.Transparent;
            this.chkHardwareAcceleration.CheckColor = System.Drawing.SystemColors.ControlText;
            this.chkHardwareAcceleration.CheckedImage = null;
            this.chkHardwareAcceleration.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.chkHardwareAcceleration, "mn71lfVqf8");
            this.chkHardwareAcceleration.Name = "vr01RxKqbC";
            this.chkHardwareAcceleration.UncheckedImage = null;
            this.chkHardwareAcceleration.UseVisualStyleBackColor = false;
            this.chkHardwareAcceleration.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblError
            // 
            resources.ApplyResources(this.lblError, "label5");
            this.lblError.BackColor = System.Drawing.Color.Transparent;
            this.lblError.ForeColor = System.Drawing.Color.White;
            this.lblError.Name = "C2p1enEEng";
            // 
            // btnOpenFolder
            // 
            this.btnOpenFolder.BackColor = System.Drawing.Color.Transparent;
            this.btnOpenFolder.Caption = "";
            this.btnOpenFolder.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOpenFolder.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnOpenFolder.Disable = global::ScreenCapturing.Properties.Resources.btn_disable;
            resources.ApplyResources(this.btnOpenFolder, "mnN1ma8sQp");
            this.btnOpenFolder.ForeColor = System.Drawing.Color.White;
            this.btnOpenFolder.Hover = global::ScreenCapturing.Properties.Resources.btn_hover;
            this.btnOpenFolder.Image = global::ScreenCapturing.Properties.Resources.btn_normal;
            this.btnOpenFolder.Name = "dgB1SZSKqd";
            this.btnOpenFolder.Normal = global::ScreenCapturing.Properties.Resources.btn_normal;
            this.btnOpenFolder.PressButton = false;
            this.btnOpenFolder.Pressed = global::ScreenCapturing.Properties.Resources.btn_down;
            this.btnOpenFolder.PressedFlag = false;
            this.btnOpenFolder.TabStop = false;
            stringFormat13.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat13.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat13.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat13.Trimming = System.Drawing.StringTrimming.Character;
            this.btnOpenFolder.TextAlignment = stringFormat13;
            this.btnOpenFolder.TextColor = System.Drawing.Color.White;
            this.btnOpenFolder.TextFont = new System.Drawing.Font("微软雅黑", 10F);
            // 
            // FrmCopyScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::ScreenCapturing.Properties.Resources.main_old_bg;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.btnOpenFolder);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.chkHardwareAcceleration);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.btnStopRecord);
            this.Controls.Add(this.btnSetting);
            this.Controls.Add(this.btnRecord);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnMin);
            this.Controls.Add(this.lblStatus);
            this.MaximizeBox = false;
            this.Name = "FrmCopyScreen";
            ((System.ComponentModel.ISupportInitialize)(this.btnStopRecord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSetting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRecord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOpenFolder)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Timer timer;
        private Soft.Controls.UC.SkinButton btnMin;
        private Soft.Controls.UC.SkinButton btnClose;
        private Soft.Controls.UC.SkinButton btnRecord;
        private Soft.Controls.UC.SkinButton btnSetting;
        private Soft.Controls.UC.SkinButton btnStopRecord;
        private System.Windows.Forms.Label lblPath;
        private Soft.Controls.UC.CheckBoxEx chkHardwareAcceleration;
        private System.Windows.Forms.Label lblError;
        private Soft.Controls.UC.SkinButton btnOpenFolder;
    }
}
