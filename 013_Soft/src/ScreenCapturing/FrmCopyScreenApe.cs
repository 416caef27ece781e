/*
 * Defines one skinned screen-capture window that plugs its controls into ScreenCaptureBase. It
 * hands them over keyed by ScreenCaptureItemType in OnCreateItemMappings. The designer controls
 * are built only inside that override, so it must have run before the constructor's first text
 * pass touches any control. Language_LanguageChanged fills every caption, font and shared
 * message-box button label from the string table, once at construction and again on each language
 * change. On Load the window docks to the bottom-right of the primary screen and starts waiting on
 * a process-wide signal.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using Soft.Controls.UC;
using Soft.Utils;
using ScreenCaptureLib;
using Soft.Language;

namespace ScreenCapturing
{
    public class FrmCopyScreenApe : ScreenCaptureBase
    {
        #region ----构造/解构/初始化-----
        public FrmCopyScreenApe()
            : base(ScreenCaptureSoftCategory.ape, true)
        {
            // The handler is attached to a singleton, and the call on the next line applies the
            // current language at once; it passes nulls because the handler reads neither
            // argument.
            Language.GetInstance().LanguageChanged += new EventHandler(Language_LanguageChanged);
            Language_LanguageChanged(null, null);

            this.Load += new EventHandler(FrmCopyScreenApe_Load);
        }

        /// <summary>
        /// Each text is looked up by numeric id through StringTable and then translated by
        /// Language.GetText. SkinButtons get both Caption and Text set to the same string so either
        /// property shows the current language.
        /// </summary>
        void Language_LanguageChanged(object sender, EventArgs e)
        {
            string text = Language.GetText(StringTable.Strings.Get(4810));
            toolStripStatusLabel_Error.Text = text;

            text = Language.GetText(StringTable.Strings.Get(4834));
            label_TargetPos.Text = text;

            text = Language.GetText(StringTable.Strings.Get(4858));
            toolStripStatusLabel_Path.Text = text;

            text = Language.GetText(StringTable.Strings.Get(4888));
            label_Select.Text = text;

            text = Language.GetText(StringTable.Strings.Get(4910));
            toolStripStatusLabel_Status.Text = text;

            text = Language.GetText(StringTable.Strings.Get(4944));
            skinButton_SetFolder.Caption = text;
            skinButton_SetFolder.Text = text;

            text = Language.GetText(StringTable.Strings.Get(4972));
            skinButton_OpenFolder.Caption = text;
            skinButton_OpenFolder.Text = text;

            text = Language.GetText(StringTable.Strings.Get(4996));
            skinButton_Setting.Text = text;
            skinButton_Setting.Caption = text;

            text = Language.GetText(StringTable.Strings.Get(5024));
            skinButton_Record.Caption = text;
            skinButton_Record.Text = text;

            text = Language.GetText(StringTable.Strings.Get(5052));
            skinButton_StopRecord.Caption = text;
            skinButton_StopRecord.Text = text;

            text = Language.GetText(StringTable.Strings.Get(5088));
            checkBoxEx_ShowHintFlags.Text = text;

            text = Language.GetText(StringTable.Strings.Get(5124));
            label_RecordFlags.Text = text;

            text = Language.GetText(StringTable.Strings.Get(5156));
            skinButton_PauseRecord.Text = text;
            skinButton_PauseRecord.Caption = text;

            /************以下部分是绘制到界面上的字体*********/

            text = Language.GetText(StringTable.Strings.Get(5194));
            // The font face name itself comes from the string table, so the face can differ per
            // language; this one Font instance is shared by both title-bar buttons for Font and
            // TextFont.
            Font font = new Font(text, 9);
            skinButton_Min.Font = font;
            skinButton_Min.TextFont = font;
            skinButton_Close.Font = font;
            skinButton_Close.TextFont = font;

            //二级标题字体
            text = Language.GetText(StringTable.Strings.Get(5226));
            // A second face name, also taken from the string table, drives the title label at
            // 11.5pt bold and every action button at 9pt.
            label_Select.Font = new Font(text, 11.5f, FontStyle.Bold);
            //一级标题和按钮字体 
            label_Select.Font = new Font(text, 11.5f, FontStyle.Bold);
            skinButton_SetFolder.Font = new Font(text, 9);
            skinButton_SetFolder.TextFont = new Font(text, 9);
            skinButton_OpenFolder.Font = new Font(text, 9);
            skinButton_OpenFolder.TextFont = new Font(text, 9);
            skinButton_Setting.Font = new Font(text, 9);
            skinButton_Setting.TextFont = new Font(text, 9);
            skinButton_Record.Font = new Font(text, 9);
            skinButton_Record.TextFont = new Font(text, 9);
            skinButton_StopRecord.Font = new Font(text, 9);
            skinButton_StopRecord.TextFont = new Font(text, 9);

            label_RecordFlags.Font = new Font(text, 9, FontStyle.Regular, GraphicsUnit.Point, 134);
            skinButton_PauseRecord.Font = new Font(text, 9);
            skinButton_PauseRecord.TextFont = new Font(text, 9);
            /************end*********/

            /*以下部分替换对话框内部的按钮中的文字*/
            string str1 = Language.GetText(StringTable.Strings.Get(5256));
            // These seven strings are assigned positionally, so their order decides which label
            // each MessageBoxEx button slot receives.
            string str2 = Language.GetText(StringTable.Strings.Get(5280));
            string str3 = Language.GetText(StringTable.Strings.Get(5304));
            string str4 = Language.GetText(StringTable.Strings.Get(5328));
            string str5 = Language.GetText(StringTable.Strings.Get(5352));
            string str6 = Language.GetText(StringTable.Strings.Get(5376));
            string str7 = Language.GetText(StringTable.Strings.Get(5400));
            // MsgButtonTexts is static, so this replacement affects every MessageBoxEx in the
            // process, not just this window.
            MessageBoxEx.MsgButtonTexts = new string[] { str1, str2, str3, str4, str5, str6, str7 };
        }

        /// <summary>
        /// Runs after the constructor, once the controls and language texts already exist.
        /// </summary>
        void FrmCopyScreenApe_Load(object sender, EventArgs e)
        {
            panel_Title.MouseDown += new MouseEventHandler(FrmCopyScreenApe_MouseDown);
            // A -1 timeout waits indefinitely, and executeOnlyOnce is false, so OnProgramStarted
            // runs on a thread-pool thread, not the UI thread, each time hStoped is signaled.
            ThreadPool.RegisterWaitForSingleObject(ProcessSignals.Instance.hStoped, OnProgramStarted, null, -1, false);

            // Places the form flush with the bottom-right corner of the working area. For example,
            // a working area with Right 1920 and Bottom 1040 and a 400x300 form gives a location
            // of (1520, 740).
            this.Location = new System.Drawing.Point(Screen.PrimaryScreen.WorkingArea.Right - this.Width, Screen.PrimaryScreen.WorkingArea.Bottom - this.Height);
            this.Icon = ScreenCapturing.Properties.Resources.ApeIcon;
            this.EnableShowHint = true;
            // Reads ShowHint only after EnableShowHint is set, so the checkbox starts from the
            // value in effect at that point.
            checkBoxEx_ShowHintFlags.Checked = ShowHint;
        }
        #endregion

        #region ---ScreenCaptureBase 抽象函数实现-----
        /// <summary>
        /// InitializeComponent must run first, because every control field is null until then. Each
        /// ScreenCaptureItemType is added once here. The status labels go into ItemStrip because
        /// they are ToolStripItems rather than Controls.
        /// </summary>
        protected override void OnCreateItemMappings(ScreenCaptureItemBuilder builder)
        {
            this.InitializeComponent();

            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonClose, skinButton_Close);
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonMin, skinButton_Min);
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonOpenFolder, skinButton_OpenFolder);
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonRecord, skinButton_Record);
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonSetFolder, skinButton_SetFolder);
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonSettingWnd, skinButton_Setting);
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonStopRecord, skinButton_StopRecord);
            builder.ItemCtls.Add(ScreenCaptureItemType.CheckboxHardwareAcceleration, checkBoxEx_HardwareAcceleration);

            //strip
            builder.ItemStrip.Add(ScreenCaptureItemType.ToolStripLabelPath, toolStripStatusLabel_Path);
            builder.ItemStrip.Add(ScreenCaptureItemType.ToolStripLabelError, toolStripStatusLabel_Error);
            builder.ItemStrip.Add(ScreenCaptureItemType.ToolStripLabelStatus, toolStripStatusLabel_Status);

            builder.ItemCtls.Add(ScreenCaptureItemType.CheckBoxShowHint, checkBoxEx_ShowHintFlags);
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonPauseRecord, skinButton_PauseRecord);
        }



        #endregion

        #region --------Dispose--------
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not from a finalizer;
            // the base class then disposes the rest.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCopyScreenApe));
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat3 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat4 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat5 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat6 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat7 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat8 = new System.Drawing.StringFormat();
            this.label_TargetPos = new System.Windows.Forms.Label();
            this.statusStrip_Lelf = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_Status = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_Path = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip_Right = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_Error = new System.Windows.Forms.ToolStripStatusLabel();
            this.skinButton_SetFolder = new Soft.Controls.UC.SkinButton();
            this.panel_Title = new System.Windows.Forms.Panel();
            this.pictureBox_Logo = new System.Windows.Forms.PictureBox();
            this.skinButton_Min = new Soft.Controls.UC.SkinButton();
            this.skinButton_Close = new Soft.Controls.UC.SkinButton();
            this.label_Select = new System.Windows.Forms.Label();
            this.skinButton_OpenFolder = new Soft.Controls.UC.SkinButton();
            this.skinButton_Setting = new Soft.Controls.UC.SkinButton();
            this.skinButton_Record = new Soft.Controls.UC.SkinButton();
            this.skinButton_StopRecord = new Soft.Controls.UC.SkinButton();
            this.checkBoxEx_HardwareAcceleration = new Soft.Controls.UC.CheckBoxEx();
            this.label_RecordFlags = new System.Windows.Forms.Label();
            this.checkBoxEx_ShowHintFlags = new Soft.Controls.UC.CheckBoxEx();
            this.skinButton_PauseRecord = new Soft.Controls.UC.SkinButton();
            this.statusStrip_Lelf.SuspendLayout();
            this.statusStrip_Right.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.skinButton_SetFolder)).BeginInit();
            this.panel_Title.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Logo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButton_Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButton_Close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButton_OpenFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButton_Setting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButton_Record)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButton_StopRecord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButton_PauseRecord)).BeginInit();
            this.SuspendLayout();
            // 
            // label_TargetPos
            // 
            resources.ApplyResources(this.label_TargetPos, "label_TargetPos");
            this.label_TargetPos.BackColor = System.Drawing.Color.Transparent;
            this.label_TargetPos.ForeColor = System.Drawing.Color.White;
            this.label_TargetPos.Name = "label_TargetPos";
            // 
            // statusStrip_Lelf
            // 
            this.statusStrip_Lelf.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(94)))), ((int)(((byte)(94)))), ((int)(((byte)(94)))));
            this.statusStrip_Lelf.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_Status,
            this.toolStripStatusLabel_Path});
            this.statusStrip_Lelf.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            resources.ApplyResources(this.statusStrip_Lelf, "statusStrip_Lelf");
            this.statusStrip_Lelf.Name = "statusStrip_Lelf";
            this.statusStrip_Lelf.SizingGrip = false;
            // 
            // toolStripStatusLabel_Status
            // 
            resources.ApplyResources(this.toolStripStatusLabel_Status, "gettxt_Wh3vnwfUh8udRKel2M6");
            this.toolStripStatusLabel_Status.ForeColor = System.Drawing.Color.White;
            this.toolStripStatusLabel_Status.Name = "gettxt_Wh3vnwfUh8udRKel2M6";
            // 
            // toolStripStatusLabel_Path
            // 
            resources.ApplyResources(this.toolStripStatusLabel_Path, "gettxt_rm4iFgZqEAZdgmgQilz");
            this.toolStripStatusLabel_Path.ForeColor = System.Drawing.Color.White;
            this.toolStripStatusLabel_Path.Margin = new System.Windows.Forms.Padding(15, 3, 0, 2);
            this.toolStripStatusLabel_Path.Name = "gettxt_rm4iFgZqEAZdgmgQilz";
            // 
            // statusStrip_Right
            // 
            this.statusStrip_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(94)))), ((int)(((byte)(94)))), ((int)(((byte)(94)))));
            this.statusStrip_Right.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_Error});
            this.statusStrip_Right.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            resources.ApplyResources(this.statusStrip_Right, "statusStrip_Right");
            this.statusStrip_Right.Name = "statusStrip_Right";
            this.statusStrip_Right.SizingGrip = false;
            // 
            // toolStripStatusLabel_Error
            // 
            resources.ApplyResources(this.toolStripStatusLabel_Error, "gettxt_OEotfjvjJwmY4GjZkoW");
            this.toolStripStatusLabel_Error.ForeColor = System.Drawing.Color.Red;
            this.toolStripStatusLabel_Error.Name = "gettxt_OEotfjvjJwmY4GjZkoW";
            // 
            // skinButton_SetFolder
            // 
            this.skinButton_SetFolder.BackColor = System.Drawing.Color.Transparent;
            this.skinButton_SetFolder.Caption = "";
            this.skinButton_SetFolder.DialogResult = System.Windows.Forms.DialogResult.None;
            this.skinButton_SetFolder.Disable = global::ScreenCapturing.Properties.Resources.btn_disable_APE;
            resources.ApplyResources(this.skinButton_SetFolder, "gettxt_Vf9RVb11e0meDjHF02h");
            this.skinButton_SetFolder.ForeColor = System.Drawing.Color.White;
            this.skinButton_SetFolder.Hover = global::ScreenCapturing.Properties.Resources.btn_hover_APE;
            this.skinButton_SetFolder.Image = global::ScreenCapturing.Properties.Resources.btn_normal_APE;
            this.skinButton_SetFolder.Name = "gettxt_Vf9RVb11e0meDjHF02h";
            this.skinButton_SetFolder.Normal = global::ScreenCapturing.Properties.Resources.btn_normal_APE;
            this.skinButton_SetFolder.PressButton = false;
            this.skinButton_SetFolder.Pressed = global::ScreenCapturing.Properties.Resources.btn_pressed_APE;
            this.skinButton_SetFolder.PressedFlag = false;
            this.skinButton_SetFolder.TabStop = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
            this.skinButton_SetFolder.TextAlignment = stringFormat1;
            this.skinButton_SetFolder.TextColor = System.Drawing.Color.White;
            this.skinButton_SetFolder.TextFont = new System.Drawing.Font("微软雅黑", 11F);
            // 
            // panel_Title
            // 
            this.panel_Title.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(87)))), ((int)(((byte)(91)))), ((int)(((byte)(108)))));
            this.panel_Title.BackgroundImage = global::ScreenCapturing.Properties.Resources.bg_header_APE;
            this.panel_Title.Controls.Add(this.pictureBox_Logo);
            this.panel_Title.Controls.Add(this.skinButton_Min);
            this.panel_Title.Controls.Add(this.skinButton_Close);
            this.panel_Title.Controls.Add(this.label_Select);
            resources.ApplyResources(this.panel_Title, "panel_Title");
            this.panel_Title.Name = "panel_Title";
            // 
            // pictureBox_Logo
            // 
            this.pictureBox_Logo.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox_Logo.Image = global::ScreenCapturing.Properties.Resources.Logo_APE;
            resources.ApplyResources(this.pictureBox_Logo, "pictureBox_Logo");
            this.pictureBox_Logo.Name = "pictureBox_Logo";
            this.pictureBox_Logo.TabStop = false;
            // 
            // skinButton_Min
            // 
            resources.ApplyResources(this.skinButton_Min, "gettxt_zr01DhtYFOTK7HMeWGg");
            this.skinButton_Min.BackColor = System.Drawing.Color.Transparent;
            this.skinButton_Min.Caption = "";
            this.skinButton_Min.DialogResult = System.Windows.Forms.DialogResult.None;
            this.skinButton_Min.Disable = global::ScreenCapturing.Properties.Resources.btnMin_normal_APE;
            this.skinButton_Min.ForeColor = System.Drawing.SystemColors.ControlText;
            this.skinButton_Min.Hover = global::ScreenCapturing.Properties.Resources.btnMin_hover_APE;
            this.skinButton_Min.Image = global::ScreenCapturing.Properties.Resources.btnMin_normal_APE;
            this.skinButton_Min.Name = "gettxt_zr01DhtYFOTK7HMeWGg";
            this.skinButton_Min.Normal = global::ScreenCapturing.Properties.Resources.btnMin_normal_APE;
            this.skinButton_Min.PressButton = false;
            this.skinButton_Min.Pressed = global::ScreenCapturing.Properties.Resources.btnMin_press_APE;
            this.skinButton_Min.PressedFlag = false;
            this.skinButton_Min.TabStop = false;
            stringFormat2.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat2.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat2.Trimming = System.Drawing.StringTrimming.Character;
            this.skinButton_Min.TextAlignment = stringFormat2;
            this.skinButton_Min.TextColor = System.Drawing.SystemColors.ControlText;
            this.skinButton_Min.TextFont = new System.Drawing.Font("微软雅黑", 9F);
            // 
            // skinButton_Close
            // 
            resources.ApplyResources(this.skinButton_Close, "gettxt_hBU1H5PImTBOdvoZLth");
            this.skinButton_Close.BackColor = System.Drawing.Color.Transparent;
            this.skinButton_Close.Caption = "";
            this.skinButton_Close.DialogResult = System.Windows.Forms.DialogResult.None;
            this.skinButton_Close.Disable = global::ScreenCapturing.Properties.Resources.btnClose_normal_APE;
            this.skinButton_Close.ForeColor = System.Drawing.SystemColors.ControlText;
            this.skinButton_Close.Hover = global::ScreenCapturing.Properties.Resources.btnClose_hover_APE;
            this.skinButton_Close.Image = global::ScreenCapturing.Properties.Resources.btnClose_normal_APE;
            this.skinButton_Close.Name = "gettxt_hBU1H5PImTBOdvoZLth";
            this.skinButton_Close.Normal = global::ScreenCapturing.Properties.Resources.btnClose_normal_APE;
            this.skinButton_Close.PressButton = false;
            this.skinButton_Close.Pressed = global::ScreenCapturing.Properties.Resources.btnClose_press_APE;
            this.skinButton_Close.PressedFlag = false;
            this.skinButton_Close.TabStop = false;
            stringFormat3.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat3.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat3.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat3.Trimming = System.Drawing.StringTrimming.Character;
            this.skinButton_Close.TextAlignment = stringFormat3;
            this.skinButton_Close.TextColor = System.Drawing.SystemColors.ControlText;
            this.skinButton_Close.TextFont = new System.Drawing.Font("微软雅黑", 9F);
            // 
            // label_Select
            // 
            resources.ApplyResources(this.label_Select, "label_Select");
            this.label_Select.BackColor = System.Drawing.Color.Transparent;
            this.label_Select.ForeColor = System.Drawing.Color.White;
            this.label_Select.Name = "label_Select";
            // 
            // skinButton_OpenFolder
            // 
            this.skinButton_OpenFolder.BackColor = System.Drawing.Color.Transparent;
            this.skinButton_OpenFolder.Caption = "";
            this.skinButton_OpenFolder.DialogResult = System.Windows.Forms.DialogResult.None;
            this.skinButton_OpenFolder.Disable = global::ScreenCapturing.Properties.Resources.btn_disable_APE;
            resources.ApplyResources(this.skinButton_OpenFolder, "gettxt_OwBKyJVzIaIQBvaV0Fa");
            this.skinButton_OpenFolder.ForeColor = System.Drawing.Color.White;
            this.skinButton_OpenFolder.Hover = global::ScreenCapturing.Properties.Resources.btn_hover_APE;
            this.skinButton_OpenFolder.Image = global::ScreenCapturing.Properties.Resources.btn_normal_APE;
            this.skinButton_OpenFolder.Name = "gettxt_OwBKyJVzIaIQBvaV0Fa";
            this.skinButton_OpenFolder.Normal = global::ScreenCapturing.Properties.Resources.btn_normal_APE;
            this.skinButton_OpenFolder.PressButton = false;
            this.skinButton_OpenFolder.Pressed = global::ScreenCapturing.Properties.Resources.btn_pressed_APE;
            this.skinButton_OpenFolder.PressedFlag = false;
            this.skinButton_OpenFolder.TabStop = false;
            stringFormat4.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat4.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat4.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat4.Trimming = System.Drawing.StringTrimming.Character;
            this.skinButton_OpenFolder.TextAlignment = stringFormat4;
            this.skinButton_OpenFolder.TextColor = System.Drawing.Color.White;
            this.skinButton_OpenFolder.TextFont = new System.Drawing.Font("微软雅黑", 11F);
            // 
            // skinButton_Setting
            // 
            this.skinButton_Setting.BackColor = System.Drawing.Color.Transparent;
            this.skinButton_Setting.Caption = "";
            this.skinButton_Setting.DialogResult = System.Windows.Forms.DialogResult.None;
            this.skinButton_Setting.Disable = global::ScreenCapturing.Properties.Resources.btn_disable_APE;
            resources.ApplyResources(this.skinButton_Setting, "gettxt_mRqxaEuZWnLSF8VRvCT");
            this.skinButton_Setting.ForeColor = System.Drawing.Color.White;
            this.skinButton_Setting.Hover = global::ScreenCapturing.Properties.Resources.btn_hover_APE;
            this.skinButton_Setting.Image = global::ScreenCapturing.Properties.Resources.btn_normal_APE;
            this.skinButton_Setting.Name = "gettxt_mRqxaEuZWnLSF8VRvCT";
            this.skinButton_Setting.Normal = global::ScreenCapturing.Properties.Resources.btn_normal_APE;
            this.skinButton_Setting.PressButton = false;
            this.skinButton_Setting.Pressed = global::ScreenCapturing.Properties.Resources.btn_pressed_APE;
            this.skinButton_Setting.PressedFlag = false;
            this.skinButton_Setting.TabStop = false;
            stringFormat5.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat5.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat5.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat5.Trimming = System.Drawing.StringTrimming.Character;
            this.skinButton_Setting.TextAlignment = stringFormat5;
            this.skinButton_Setting.TextColor = System.Drawing.Color.White;
            this.skinButton_Setting.TextFont = new System.Drawing.Font("微软雅黑", 11F);
            // 
            // skinButton_Record
            // 
            this.skinButton_Record.BackColor = System.Drawing.Color.Transparent;
            this.skinButton_Record.Caption = "";
            this.skinButton_Record.DialogResult = System.Windows.Forms.DialogResult.None;
            this.skinButton_Record.Disable = global::ScreenCapturing.Properties.Resources.btn_disable_APE;
            resources.ApplyResources(this.skinButton_Record, "gettxt_BzwyMs98s5k91Yai32A");
            this.skinButton_Record.ForeColor = System.Drawing.Color.White;
            this.skinButton_Record.Hover = global::ScreenCapturing.Properties.Resources.btn_hover_APE;
            this.skinButton_Record.Image = global::ScreenCapturing.Properties.Resources.btn_normal_APE;
            this.skinButton_Record.Name = "gettxt_BzwyMs98s5k91Yai32A";
            this.skinButton_Record.Normal = global::ScreenCapturing.Properties.Resources.btn_normal_APE;
            this.skinButton_Record.PressButton = false;
            this.skinButton_Record.Pressed = global::ScreenCapturing.Properties.Resources.btn_pressed_APE;
            this.skinButton_Record.PressedFlag = false;
            this.skinButton_Record.TabStop = false;
            stringFormat6.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat6.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat6.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat6.Trimming = System.Drawing.StringTrimming.Character;
            this.skinButton_Record.TextAlignment = stringFormat6;
            this.skinButton_Record.TextColor = System.Drawing.Color.White;
            this.skinButton_Record.TextFont = new System.Drawing.Font("微软雅黑", 11F);
            // 
            // skinButton_StopRecord
            // 
            this.skinButton_StopRecord.BackColor = System.Drawing.Color.Transparent;
            this.skinButton_StopRecord.Caption = "";
            this.skinButton_StopRecord.DialogResult = System.Windows.Forms.DialogResult.None;
            this.skinButton_StopRecord.Disable = global::ScreenCapturing.Properties.Resources.btn_disable_APE;
            resources.ApplyResources(this.skinButton_StopRecord, "gettxt_9uRTvlq0u0CWRNnhPUh");
            this.skinButton_StopRecord.ForeColor = System.Drawing.Color.White;
            this.skinButton_StopRecord.Hover = global::ScreenCapturing.Properties.Resources.btn_hover_APE;
            this.skinButton_StopRecord.Image = global::ScreenCapturing.Properties.Resources.btn_normal_APE;
            this.skinButton_StopRecord.Name = "gettxt_9uRTvlq0u0CWRNnhPUh";
            this.skinButton_StopRecord.Normal = global::ScreenCapturing.Properties.Resources.btn_normal_APE;
            this.skinButton_StopRecord.PressButton = false;
            this.skinButton_StopRecord.Pressed = global::ScreenCapturing.Properties.Resources.btn_pressed_APE;
            this.skinButton_StopRecord.PressedFlag = false;
            this.skinButton_StopRecord.TabStop = false;
            stringFormat7.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat7.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat7.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat7.Trimming = System.Drawing.StringTrimming.Character;
            this.skinButton_StopRecord.TextAlignment = stringFormat7;
            this.skinButton_StopRecord.TextColor = System.Drawing.Color.White;
            this.skinButton_StopRecord.TextFont = new System.Drawing.Font("微软雅黑", 11F);
            // 
            // checkBoxEx_HardwareAcceleration
            // 
            this.checkBoxEx_HardwareAcceleration.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.checkBoxEx_HardwareAcceleration, "gettxt_eFPZBElRODotbwb1lHG");
            this.checkBoxEx_HardwareAcceleration.CheckColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxEx_HardwareAcceleration.CheckedImage = global::ScreenCapturing.Properties.Resources.checkbox_checked;
            this.checkBoxEx_HardwareAcceleration.Name = "gettxt_eFPZBElRODotbwb1lHG";
            this.checkBoxEx_HardwareAcceleration.UncheckedImage = global::ScreenCapturing.Properties.Resources.checkbox_normal;
            this.checkBoxEx_HardwareAcceleration.UseVisualStyleBackColor = false;
            // 
            // label_RecordFlags
            // 
            resources.ApplyResources(this.label_RecordFlags, "label_RecordFlags");
            this.label_RecordFlags.BackColor = System.Drawing.Color.Transparent;
            this.label_RecordFlags.ForeColor = System.Drawing.Color.White;
            this.label_RecordFlags.Name = "label_RecordFlags";
            // 
            // checkBoxEx_ShowHintFlags
            // 
            this.checkBoxEx_ShowHintFlags.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.checkBoxEx_ShowHintFlags, "checkBoxEx_ShowHintFlags");
            this.checkBoxEx_ShowHintFlags.CheckColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxEx_ShowHintFlags.CheckedImage = global::ScreenCapturing.Properties.Resources.checkbox_checked;
            this.checkBoxEx_ShowHintFlags.Name = "checkBoxEx_ShowHintFlags";
            this.checkBoxEx_ShowHintFlags.UncheckedImage = global::ScreenCapturing.Properties.Resources.checkbox_normal;
            this.checkBoxEx_ShowHintFlags.UseVisualStyleBackColor = false;
            // 
            // skinButton_PauseRecord
            // 
            this.skinButton_PauseRecord.BackColor = System.Drawing.Color.Transparent;
            this.skinButton_PauseRecord.Caption = "";
            this.skinButton_PauseRecord.DialogResult = System.Windows.Forms.DialogResult.None;
            this.skinButton_PauseRecord.Disable = global::ScreenCapturing.Properties.Resources.btn_disable_APE;
            resources.ApplyResources(this.skinButton_PauseRecord, "gettxt_ynVgxUZBfhvK5ggAQdt");
            this.skinButton_PauseRecord.ForeColor = System.Drawing.Color.White;
            this.skinButton_PauseRecord.Hover = global::ScreenCapturing.Properties.Resources.btn_hover_APE;
            this.skinButton_PauseRecord.Image = global::ScreenCapturing.Properties.Resources.btn_normal_APE;
            this.skinButton_PauseRecord.Name = "gettxt_ynVgxUZBfhvK5ggAQdt";
            this.skinButton_PauseRecord.Normal = global::ScreenCapturing.Properties.Resources.btn_normal_APE;
            this.skinButton_PauseRecord.PressButton = false;
            this.skinButton_PauseRecord.Pressed = global::ScreenCapturing.Properties.Resources.btn_pressed_APE;
            this.skinButton_PauseRecord.PressedFlag = false;
            this.skinButton_PauseRecord.TabStop = false;
            stringFormat8.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat8.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat8.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat8.Trimming = System.Drawing.StringTrimming.Character;
            this.skinButton_PauseRecord.TextAlignment = stringFormat8;
            this.skinButton_PauseRecord.TextColor = System.Drawing.Color.White;
            this.skinButton_PauseRecord.TextFont = new System.Drawing.Font("微软雅黑", 11F);
            // 
            // FrmCopyScreenApe
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(94)))), ((int)(((byte)(94)))), ((int)(((byte)(94)))));
            this.Controls.Add(this.label_RecordFlags);
            this.Controls.Add(this.checkBoxEx_ShowHintFlags);
            this.Controls.Add(this.statusStrip_Right);
            this.Controls.Add(this.statusStrip_Lelf);
            this.Controls.Add(this.skinButton_SetFolder);
            this.Controls.Add(this.panel_Title);
            this.Controls.Add(this.skinButton_OpenFolder);
            this.Controls.Add(this.skinButton_Setting);
            this.Controls.Add(this.skinButton_Record);
            this.Controls.Add(this.skinButton_StopRecord);
            this.Controls.Add(this.checkBoxEx_HardwareAcceleration);
            this.Controls.Add(this.label_TargetPos);
            this.Controls.Add(this.skinButton_PauseRecord);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.MaximizeBox = false;
            this.Name = "FrmCopyScreenApe";
            this.statusStrip_Lelf.ResumeLayout(false);
            this.statusStrip_Lelf.PerformLayout();
            this.statusStrip_Right.ResumeLayout(false);
            this.statusStrip_Right.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.skinButton_SetFolder)).EndInit();
            this.panel_Title.ResumeLayout(false);
            this.panel_Title.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Logo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButton_Min)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButton_Close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButton_OpenFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButton_Setting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButton_Record)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButton_StopRecord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButton_PauseRecord)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Forwards title-panel presses to the form's own MouseDown handling. The event args are
        /// passed unchanged, so their coordinates are relative to panel_Title, not to the form.
        /// </summary>
        void FrmCopyScreenApe_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        /// <summary>
        /// Nothing in this class assigns components, so the null check in Dispose is what keeps it
        /// from failing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Soft.Controls.UC.SkinButton skinButton_Setting;
        private Soft.Controls.UC.SkinButton skinButton_Record;
        private Soft.Controls.UC.SkinButton skinButton_StopRecord;
        private Soft.Controls.UC.SkinButton skinButton_Close;
        private System.Windows.Forms.Label label_TargetPos;
        private Soft.Controls.UC.CheckBoxEx checkBoxEx_HardwareAcceleration;
        private Soft.Controls.UC.SkinButton skinButton_Min;
        private System.Windows.Forms.Label label_Select;
        private Soft.Controls.UC.SkinButton skinButton_OpenFolder;
        private System.Windows.Forms.Panel panel_Title;
        private Soft.Controls.UC.SkinButton skinButton_SetFolder;
        private System.Windows.Forms.StatusStrip statusStrip_Lelf;
        /// <summary>
        /// The three status labels are updated through the ItemStrip mapping; here they only
        /// receive language text.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Path;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Status;
        private System.Windows.Forms.StatusStrip statusStrip_Right;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Error;
        private System.Windows.Forms.PictureBox pictureBox_Logo;
        private System.Windows.Forms.Label label_RecordFlags;
        private Soft.Controls.UC.CheckBoxEx checkBoxEx_ShowHintFlags;
        private Soft.Controls.UC.SkinButton skinButton_PauseRecord;
        #endregion
    }
}
