/*
 * Sets up the bravivel recording window. When OnCreateItemMappings runs, InitializeComponent
 * builds the controls, and the method then hands each one to the base ScreenCaptureBase through
 * the builder under a ScreenCaptureItemType role. The constructor fills texts and fonts from
 * Language and refreshes them on every language change. Two Load handlers split the work at show
 * time. One shrinks fonts and checkboxes on screens above 96 DPI. The other reads
 * RecordingSetting.ini, waits on the exit signal object and places the window at the bottom-right
 * of the primary screen.
 */
using Soft.Controls;
using Soft.Controls.UC;
using Soft.Core;
using Soft.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.IO;
using System.Management;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Cryptography;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using ScreenCaptureLib;
using Soft.Language;
using ScreenCapturing.Properties;

namespace ScreenCapturing
{
    /// <summary>
    /// Recording window for the bravivel category. Controls are created in OnCreateItemMappings,
    /// not in this constructor.
    /// </summary>
    public class FrmCopyScreenBraviVel : ScreenCaptureBase
    {
        private IContainer components;
        private StatusStrip statusMsg;
        private ToolStripStatusLabel errorMsg;
        private SkinButton sbSetFolder;
        private SkinButton sbOpenFloder;
        private SkinButton sbSettingWnd;
        private SkinButton sbRecord;
        private SkinButton sbStopRecord;
        private Label label1;
        private PictureBox pictureBox1;
        private ToolStripStatusLabel lbPath;
        private SkinButton sbMinWnd;
        private Panel panel1;
        private SkinButton sbCloseWnd;
        private Label lbCmpName;
        private ToolStripStatusLabel lbSuccess;
        private StatusStrip statusStrip1;
        private CheckBoxEx cb_HA;
        /// <summary>
        /// Mapped to the show-hint role in OnCreateItemMappings, although its caption comes from
        /// the mute text key.
        /// </summary>
        private CheckBoxEx cbType;
        private Label label2;
        private SkinButton sbPauseRecord;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrmCopyScreenBraviVel()
            : base(ScreenCaptureSoftCategory.bravivel, true)
        {
            Language.GetInstance().LanguageChanged += new EventHandler(FrmSettingApp_LanguageChanged);
            // ButtonsEnabled reads the control fields, so the controls must already exist here; in
            // this class they are created only by InitializeComponent inside OnCreateItemMappings.
            ButtonsEnabled();
            this.Load += new EventHandler(FrmSettingApp_Load);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FrmSettingApp_Load(object sender, EventArgs e)
        {
            using (var graphic = Graphics.FromHwnd(IntPtr.Zero))
            {
                // Only the horizontal DPI is read, truncated to int despite the variable name;
                // 120.0 gives 120.
                var dpiY = (int)(graphic.DpiX);

                if (dpiY > 96)
                {
                    // rate shrinks point sizes in proportion. At 120 DPI rate is 0.8, so the title
                    // becomes 12 * 0.8 = 9.6 pt and the shared font 9 * 0.8 = 7.2 pt.
                    var rate = 96F / graphic.DpiX;
                    lbCmpName.Font = new Font(@"zh-CN", 12 * rate, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
                    var font = new Font(@"zh-CN", 9 * rate, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
                    Font = font;
                    label1.Font = font;
                    label2.Font = font;
                    lbPath.Font = font;
                    lbSuccess.Font = font;
                    errorMsg.Font = font;
                    sbSettingWnd.Font = font;
                    this.sbPauseRecord.Font = font;
                    sbRecord.Font = font;
                    sbStopRecord.Font = font;
                    sbOpenFloder.Font = font;
                    sbSetFolder.Font = font;


                    // hwRate changes only for exactly 120 or 144 DPI; any other value above 96
                    // keeps 1, leaving the checkboxes at 18 px.
                    var hwRate = 1f;
                    if (dpiY == 120)
                    {
                        hwRate = 1.25f;
                    }
                    if (dpiY == 144)
                    {
                        hwRate = 1.5f;
                    }

                    // At 120 DPI, 18 / 1.25 = 14.4 truncates to 14 px; at 144 DPI, 18 / 1.5 gives
                    // 12 px.
                    var size = (int)(18 / hwRate);
                    cbType.Width = size;
                    cbType.Height = size;
                    cb_HA.Width = size;
                    cb_HA.Height = size;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FrmSettingApp_LanguageChanged(object sender, EventArgs e)
        {
            ButtonsEnabled();
        }

        /// <summary>
        /// Pulls every visible caption from Language by key and reapplies fonts. It runs at
        /// construction and on each language change, so after a language change its 9 pt fonts
        /// replace the DPI-scaled ones set in FrmSettingApp_Load.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ButtonsEnabled()
        {
            var error = Language.GetText("screencapture_error");
            errorMsg.Text = error;
            var hardware = Language.GetText("HardwareAcceleration_Text");
            label1.Text = hardware;
            var startFail = Language.GetText("screen_record_start_failed");
            this.lbPath.Text = startFail;
            var title = Language.GetText("screencapture_title");
            lbCmpName.Text = title;
            var success = Language.GetText("screencapture_success");
            lbSuccess.Text = success;

            title = Language.GetText("screencapture_set_folder");
            sbSetFolder.Caption = title;
            sbSetFolder.Text = title;

            title = Language.GetText("screencapture_open_folder");
            sbOpenFloder.Caption = title;
            sbOpenFloder.Text = title;

            var title5 = Language.GetText("screencapture_setting_wnd");
            sbSettingWnd.Text = title5;
            sbSettingWnd.Caption = title5;

            title = Language.GetText("screencapture_record");
            sbRecord.Caption = title;
            sbRecord.Text = title;

            title = Language.GetText("screencapture_stop_record");
            sbStopRecord.Caption = title;
            sbStopRecord.Text = title;

            title = Language.GetText("screencapture_audiomute");
            cbType.Text = title;

            var capacityNotEnough = Language.GetText("screen_record_capacity_not_enough");
            label2.Text = capacityNotEnough;

            title5 = Language.GetText("screen_record_pause_record");
            this.sbPauseRecord.Text = title5;
            this.sbPauseRecord.Caption = title5;

            title = Language.GetText("screencapture_capacity");

            // The text stored under screencapture_capacity is used here as a font family name for
            // the minimize and close buttons.
            var btnFont = new Font(title, 9F);
            sbMinWnd.Font = btnFont;
            sbMinWnd.TextFont = btnFont;
            sbCloseWnd.Font = btnFont;
            sbCloseWnd.TextFont = btnFont;

            // screencapture_font_name supplies a per-language font family for the title and the
            // skin buttons.
            var fontName = Language.GetText("screencapture_font_name");
            lbCmpName.Font = new Font(fontName, 11.5F, FontStyle.Bold);
            lbCmpName.Font = new Font(fontName, 11.5F, FontStyle.Bold);

            sbSetFolder.Font = new Font(fontName, 9F);
            sbSetFolder.TextFont = new Font(fontName, 9F);
            sbOpenFloder.Font = new Font(fontName, 9F);
            sbOpenFloder.TextFont = new Font(fontName, 9F);
            sbSettingWnd.Font = new Font(fontName, 9F);
            sbSettingWnd.TextFont = new Font(fontName, 9F);
            sbRecord.Font = new Font(fontName, 9F);
            sbRecord.TextFont = new Font(fontName, 9F);
            sbStopRecord.Font = new Font(fontName, 9F);
            sbStopRecord.TextFont = new Font(fontName, 9F);
            label2.Font = new Font(fontName, 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            sbPauseRecord.Font = new Font(fontName, 9F);
            sbPauseRecord.TextFont = new Font(fontName, 9F);

            var msgBox1 = Language.GetText("msg_btn_ok");
            var msgBox2 = Language.GetText("msg_btn_cancel");
            var msgBox3 = Language.GetText("msg_btn_yes");
            var msgBox4 = Language.GetText("msg_btn_no");
            var msgBox5 = Language.GetText("msg_btn_retry");
            var msgBox6 = Language.GetText("msg_btn_ignore");
            var msgBox7 = Language.GetText("msg_btn_abort");
            // MsgButtonTexts is reached through the type, so this static value affects every
            // MessageBoxEx shown afterwards, not only this form's.
            MessageBoxEx.MsgButtonTexts = new[] { msgBox1, msgBox2, msgBox3, msgBox4, msgBox5, msgBox6, msgBox7 };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FrmSettingSoft_Load(object sender, EventArgs e)
        {
            var path = AppDomain.CurrentDomain.BaseDirectory + @"RecordingSetting.ini";
            var iniFile = new KeyValueConfig(path);
            // A missing key yields "False"; a stored value that bool.Parse cannot read throws
            // FormatException and skips the rest of this handler.
            var muteChecked = bool.Parse(iniFile["cbType", bool.FalseString]);
            if (muteChecked)
            {
                var audioFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"RecordingTmp\audio.mp3");
                if (File.Exists(audioFile))
                {
                    // The thumbnail is square, using the shorter pictureBox side; at the designer
                    // size of 37 x 32 that is 32.
                    var size = pictureBox1.Width <= pictureBox1.Height ? pictureBox1.Width : pictureBox1.Height;
                    pictureBox1.Image = PicUtil.MakeThumbnail(audioFile, size, size);
                }
            }
            // Mouse-downs on the title panel are passed on as the form's own, so the form's
            // mouse-down handling also covers that panel.
            panel1.MouseDown += panel1_MouseDown;

            // With Timeout.Infinite and executeOnlyOnce false, OnProgramStarted runs on a
            // thread-pool thread each time the handle is signaled and never on a timeout. Any
            // control access there needs marshalling to the UI thread.
            ThreadPool.RegisterWaitForSingleObject(ExitSignalHolder.AutoResetObj.waitObj, OnProgramStarted, null, Timeout.Infinite, false);
            // Aligns the window's right and bottom edges with the primary screen's working area,
            // so it sits above the taskbar.
            Location = new Point(Screen.PrimaryScreen.WorkingArea.Right - Width, Screen.PrimaryScreen.WorkingArea.Bottom - Height);
            Icon = Resources.bravivel;
            // EnableShowHint is set before ShowHint is read into cbType.
            EnableShowHint = true;
            this.cbType.Checked = this.ShowHint;
        }

        /// <summary>
        /// 关联按钮
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnCreateItemMappings(ScreenCaptureItemBuilder builder)
        {
            // Must run before the Add calls; until it does, every control field is null.
            InitializeComponent();
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonClose, this.sbCloseWnd);
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonMin, this.sbMinWnd);
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonOpenFolder, this.sbOpenFloder);
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonRecord, this.sbRecord);
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonSetFolder, this.sbSetFolder);
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonSettingWnd, this.sbSettingWnd);
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonStopRecord, this.sbStopRecord);
            builder.ItemCtls.Add(ScreenCaptureItemType.CheckboxHardwareAcceleration, this.cb_HA);
            // ToolStripStatusLabel items are not Controls, so they go into ItemStrip rather than
            // ItemCtls.
            builder.ItemStrip.Add(ScreenCaptureItemType.ToolStripLabelPath, this.lbPath);
            builder.ItemStrip.Add(ScreenCaptureItemType.ToolStripLabelError, this.errorMsg);
            builder.ItemStrip.Add(ScreenCaptureItemType.ToolStripLabelStatus, this.lbSuccess);
            builder.ItemCtls.Add(ScreenCaptureItemType.CheckBoxShowHint, this.cbType);
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonPauseRecord, this.sbPauseRecord);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it was assigned; base.Dispose still runs in every
            // case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the 624 x 160 layout: title panel 0–32, skin buttons at y 59, status strips at
        /// 118 and 138 ending at 160. sbPauseRecord shares sbRecord's position and size.
        /// AutoScaleMode.None disables automatic scaling, leaving FrmSettingApp_Load as the only
        /// DPI adjustment. This method also subscribes FrmSettingSoft_Load.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            var btnPropertyCaption = new StringFormat();
            var btnPropertyCaption1 = new StringFormat();
            var resources = new ComponentResourceManager(typeof(FrmCopyScreenBraviVel));
            var btnPropertyCaption2 = new StringFormat();
            var btnPropertyCaption3 = new StringFormat();
            var stringFormat = new StringFormat();
            var stringFormat1 = new StringFormat();
            var stringFormat2 = new StringFormat();
            var stringFormat3 = new StringFormat();
            this.statusMsg = new System.Windows.Forms.StatusStrip();
            this.errorMsg = new System.Windows.Forms.ToolStripStatusLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.lbPath = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.sbMinWnd = new Soft.Controls.UC.SkinButton();
            this.sbCloseWnd = new Soft.Controls.UC.SkinButton();
            this.lbCmpName = new System.Windows.Forms.Label();
            this.lbSuccess = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.label2 = new System.Windows.Forms.Label();
            this.cbType = new Soft.Controls.UC.CheckBoxEx();
            this.sbSetFolder = new Soft.Controls.UC.SkinButton();
            this.sbOpenFloder = new Soft.Controls.UC.SkinButton();
            this.sbSettingWnd = new Soft.Controls.UC.SkinButton();
            this.sbStopRecord = new Soft.Controls.UC.SkinButton();
            this.cb_HA = new Soft.Controls.UC.CheckBoxEx();
            this.sbRecord = new Soft.Controls.UC.SkinButton();
            this.sbPauseRecord = new Soft.Controls.UC.SkinButton();
            this.statusMsg.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbMinWnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbCloseWnd)).BeginInit();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sbSetFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbOpenFloder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbSettingWnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbStopRecord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbRecord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbPauseRecord)).BeginInit();
            SuspendLayout();
            //
            // statusMsg
            //
            this.statusMsg.AutoSize = false;
            this.statusMsg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(72)))), ((int)(((byte)(92)))));
            this.statusMsg.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.errorMsg});
            this.statusMsg.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusMsg.Location = new System.Drawing.Point(0, 118);
            this.statusMsg.Name = "statusMsg";
            this.statusMsg.Size = new System.Drawing.Size(624, 20);
            this.statusMsg.SizingGrip = false;
            this.statusMsg.TabIndex = 28;
            this.statusMsg.Text = "statusStrip1";
            //
            // errorMsg
            //
            this.errorMsg.ForeColor = System.Drawing.Color.Red;
            this.errorMsg.Name = "errorMsg";
            this.errorMsg.Size = new System.Drawing.Size(35, 15);
            this.errorMsg.Text = "消息";
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("zh-CN", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(280, 96);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(284, 17);
            this.label1.TabIndex = 22;
            this.label1.Text = "Set Folder";
            //
            // lbPath
            //
            this.lbPath.AutoToolTip = true;
            this.lbPath.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.lbPath.Margin = new System.Windows.Forms.Padding(15, 3, 0, 2);
            this.lbPath.Name = "lbPath";
            this.lbPath.Size = new System.Drawing.Size(59, 17);
            this.lbPath.Text = "toolStripStatusLabel1";
            //
            // panel1
            //
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(87)))), ((int)(((byte)(91)))), ((int)(((byte)(108)))));
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.sbMinWnd);
            this.panel1.Controls.Add(this.sbCloseWnd);
            this.panel1.Controls.Add(this.lbCmpName);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(624, 32);
            this.panel1.TabIndex = 25;
            //
            // pictureBox1
            //
            this.pictureBox1.Image = global::ScreenCapturing.Properties.Resources.logo;
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.Location = new System.Drawing.Point(10, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(37, 32);
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            //
            // sbMinWnd
            //
            this.sbMinWnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sbMinWnd.BackColor = System.Drawing.Color.Transparent;
            this.sbMinWnd.Caption = "";
            this.sbMinWnd.DialogResult = System.Windows.Forms.DialogResult.None;
            this.sbMinWnd.Disable = Resources.min_np_disable;
            this.sbMinWnd.Font = new System.Drawing.Font("zh-CN", 9F);
            this.sbMinWnd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.sbMinWnd.Hover = Resources.min_np_hover;
            this.sbMinWnd.Image = Resources.min_np_normal;
            this.sbMinWnd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.sbMinWnd.Location = new System.Drawing.Point(566, 2);
            this.sbMinWnd.Name = "sbMinWnd";
            this.sbMinWnd.Normal = Resources.min_np_normal;
            this.sbMinWnd.PressButton = false;
            this.sbMinWnd.Pressed = Resources.min_np_press;
            this.sbMinWnd.PressedFlag = false;
            this.sbMinWnd.Size = new System.Drawing.Size(22, 24);
            this.sbMinWnd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.sbMinWnd.TabIndex = 9;
            this.sbMinWnd.TabStop = false;
            btnPropertyCaption.Alignment = System.Drawing.StringAlignment.Center;
            btnPropertyCaption.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            btnPropertyCaption.LineAlignment = System.Drawing.StringAlignment.Center;
            btnPropertyCaption.Trimming = System.Drawing.StringTrimming.Character;
            this.sbMinWnd.TextAlignment = btnPropertyCaption;
            this.sbMinWnd.TextColor = System.Drawing.SystemColors.ControlText;
            this.sbMinWnd.TextFont = new System.Drawing.Font("zh-CN", 9F);
            //
            // sbCloseWnd
            //
            this.sbCloseWnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sbCloseWnd.BackColor = System.Drawing.Color.Transparent;
            this.sbCloseWnd.Caption = "";
            this.sbCloseWnd.DialogResult = System.Windows.Forms.DialogResult.None;
            this.sbCloseWnd.Disable = Resources.close_np_disable;
            this.sbCloseWnd.Font = new System.Drawing.Font("zh-CN", 9F);
            this.sbCloseWnd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.sbCloseWnd.Hover = Resources.close_np_hover;
            this.sbCloseWnd.Image = Resources.close_np_normal;
            this.sbCloseWnd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.sbCloseWnd.Location = new System.Drawing.Point(596, 3);
            this.sbCloseWnd.Name = "sbCloseWnd";
            this.sbCloseWnd.Normal = Resources.close_np_normal;
            this.sbCloseWnd.PressButton = false;
            this.sbCloseWnd.Pressed = Resources.close_np_press;
            this.sbCloseWnd.PressedFlag = false;
            this.sbCloseWnd.Size = new System.Drawing.Size(22, 24);
            this.sbCloseWnd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.sbCloseWnd.TabIndex = 3;
            this.sbCloseWnd.TabStop = false;
            btnPropertyCaption1.Alignment = System.Drawing.StringAlignment.Center;
            btnPropertyCaption1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            btnPropertyCaption1.LineAlignment = System.Drawing.StringAlignment.Center;
            btnPropertyCaption1.Trimming = System.Drawing.StringTrimming.Character;
            this.sbCloseWnd.TextAlignment = btnPropertyCaption1;
            this.sbCloseWnd.TextColor = System.Drawing.SystemColors.ControlText;
            this.sbCloseWnd.TextFont = new System.Drawing.Font("zh-CN", 9F);
            //
            // lbCmpName
            //
            this.lbCmpName.AutoSize = true;
            this.lbCmpName.BackColor = System.Drawing.Color.Transparent;
            this.lbCmpName.Font = new System.Drawing.Font("zh-CN", 12F, System.Drawing.FontStyle.Bold);
            this.lbCmpName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(156)))), ((int)(((byte)(194)))));
            this.lbCmpName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbCmpName.Location = new System.Drawing.Point(46, 5);
            this.lbCmpName.Name = "lbCmpName";
            this.lbCmpName.Size = new System.Drawing.Size(74, 22);
            this.lbCmpName.TabIndex = 12;
            this.lbCmpName.Text = "bravivel";
            //
            // lbSuccess
            //
            this.lbSuccess.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.lbSuccess.Name = "lbSuccess";
            this.lbSuccess.Size = new System.Drawing.Size(59, 17);
            this.lbSuccess.Text = "toolStripStatusLabel1";
            //
            // statusStrip1
            //
            this.statusStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(72)))), ((int)(((byte)(92)))));
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbSuccess,
            this.lbPath});
            this.statusStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusStrip1.Location = new System.Drawing.Point(0, 138);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(624, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 27;
            this.statusStrip1.Text = "statusStrip1";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("zh-CN", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(539, 138);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 17);
            this.label2.TabIndex = 30;
            this.label2.Text = "Camera Open";
            //
            // cbType
            //
            this.cbType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(72)))), ((int)(((byte)(92)))));
            this.cbType.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cbType.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbType.CheckColor = System.Drawing.SystemColors.ControlText;
            this.cbType.CheckedImage = Resources.checkbox_checked;
            this.cbType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbType.Location = new System.Drawing.Point(520, 139);
            this.cbType.MinimumSize = new System.Drawing.Size(16, 16);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(18, 18);
            this.cbType.TabIndex = 29;
            this.cbType.Text = "Mute";
            this.cbType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbType.UncheckedImage = Resources.checkbox_normal;
            this.cbType.UseVisualStyleBackColor = false;
            //
            // sbSetFolder
            //
            this.sbSetFolder.BackColor = System.Drawing.Color.Transparent;
            this.sbSetFolder.Caption = "Set";
            this.sbSetFolder.DialogResult = System.Windows.Forms.DialogResult.None;
            this.sbSetFolder.Disable = ((System.Drawing.Image)(resources.GetObject("sbSetFolder.Disable")));
            this.sbSetFolder.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.sbSetFolder.ForeColor = System.Drawing.Color.White;
            this.sbSetFolder.Hover = ((System.Drawing.Image)(resources.GetObject("sbSetFolder.Hover")));
            this.sbSetFolder.Image = ((System.Drawing.Image)(resources.GetObject("sbSetFolder.Image")));
            this.sbSetFolder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.sbSetFolder.Location = new System.Drawing.Point(382, 59);
            this.sbSetFolder.Name = "sbSetFolder";
            this.sbSetFolder.Normal = ((System.Drawing.Image)(resources.GetObject("sbSetFolder.Normal")));
            this.sbSetFolder.PressButton = false;
            this.sbSetFolder.Pressed = ((System.Drawing.Image)(resources.GetObject("sbSetFolder.Pressed")));
            this.sbSetFolder.PressedFlag = false;
            this.sbSetFolder.Size = new System.Drawing.Size(96, 24);
            this.sbSetFolder.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.sbSetFolder.TabIndex = 26;
            this.sbSetFolder.TabStop = false;
            this.sbSetFolder.Text = "Set";
            btnPropertyCaption2.Alignment = System.Drawing.StringAlignment.Center;
            btnPropertyCaption2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            btnPropertyCaption2.LineAlignment = System.Drawing.StringAlignment.Center;
            btnPropertyCaption2.Trimming = System.Drawing.StringTrimming.Character;
            this.sbSetFolder.TextAlignment = btnPropertyCaption2;
            this.sbSetFolder.TextColor = System.Drawing.Color.White;
            this.sbSetFolder.TextFont = new System.Drawing.Font("Microsoft YaHei", 9F);
            //
            // sbOpenFloder
            //
            this.sbOpenFloder.BackColor = System.Drawing.Color.Transparent;
            this.sbOpenFloder.Caption = "Open";
            this.sbOpenFloder.DialogResult = System.Windows.Forms.DialogResult.None;
            this.sbOpenFloder.Disable = ((System.Drawing.Image)(resources.GetObject("sbOpenFloder.Disable")));
            this.sbOpenFloder.Font = new System.Drawing.Font("zh-CN", 9F);
            this.sbOpenFloder.ForeColor = System.Drawing.Color.White;
            this.sbOpenFloder.Hover = ((System.Drawing.Image)(resources.GetObject("sbOpenFloder.Hover")));
            this.sbOpenFloder.Image = ((System.Drawing.Image)(resources.GetObject("sbOpenFloder.Image")));
            this.sbOpenFloder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.sbOpenFloder.Location = new System.Drawing.Point(502, 59);
            this.sbOpenFloder.Name = "sbOpenFloder";
            this.sbOpenFloder.Normal = ((System.Drawing.Image)(resources.GetObject("sbOpenFloder.Normal")));
            this.sbOpenFloder.PressButton = false;
            this.sbOpenFloder.Pressed = ((System.Drawing.Image)(resources.GetObject("sbOpenFloder.Pressed")));
            this.sbOpenFloder.PressedFlag = false;
            this.sbOpenFloder.Size = new System.Drawing.Size(96, 24);
            this.sbOpenFloder.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.sbOpenFloder.TabIndex = 24;
            this.sbOpenFloder.TabStop = false;
            this.sbOpenFloder.Text = "Open";
            btnPropertyCaption3.Alignment = System.Drawing.StringAlignment.Center;
            btnPropertyCaption3.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            btnPropertyCaption3.LineAlignment = System.Drawing.StringAlignment.Center;
            btnPropertyCaption3.Trimming = System.Drawing.StringTrimming.Character;
            this.sbOpenFloder.TextAlignment = btnPropertyCaption3;
            this.sbOpenFloder.TextColor = System.Drawing.Color.White;
            this.sbOpenFloder.TextFont = new System.Drawing.Font("zh-CN", 9F);
            //
            // sbSettingWnd
            //
            this.sbSettingWnd.BackColor = System.Drawing.Color.Transparent;
            this.sbSettingWnd.Caption = "Convert";
            this.sbSettingWnd.DialogResult = System.Windows.Forms.DialogResult.None;
            this.sbSettingWnd.Disable = ((System.Drawing.Image)(resources.GetObject("sbSettingWnd.Disable")));
            this.sbSettingWnd.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.sbSettingWnd.ForeColor = System.Drawing.Color.White;
            this.sbSettingWnd.Hover = ((System.Drawing.Image)(resources.GetObject("sbSettingWnd.Hover")));
            this.sbSettingWnd.Image = ((System.Drawing.Image)(resources.GetObject("sbSettingWnd.Image")));
            this.sbSettingWnd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.sbSettingWnd.Location = new System.Drawing.Point(21, 59);
            this.sbSettingWnd.Name = "sbSettingWnd";
            this.sbSettingWnd.Normal = ((System.Drawing.Image)(resources.GetObject("sbSettingWnd.Normal")));
            this.sbSettingWnd.PressButton = false;
            this.sbSettingWnd.Pressed = ((System.Drawing.Image)(resources.GetObject("sbSettingWnd.Pressed")));
            this.sbSettingWnd.PressedFlag = false;
            this.sbSettingWnd.Size = new System.Drawing.Size(96, 24);
            this.sbSettingWnd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.sbSettingWnd.TabIndex = 19;
            this.sbSettingWnd.TabStop = false;
            this.sbSettingWnd.Text = "Convert";
            stringFormat.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat.Trimming = System.Drawing.StringTrimming.Character;
            this.sbSettingWnd.TextAlignment = stringFormat;
            this.sbSettingWnd.TextColor = System.Drawing.Color.White;
            this.sbSettingWnd.TextFont = new System.Drawing.Font("Microsoft YaHei", 9F);
            //
            // sbStopRecord
            //
            this.sbStopRecord.BackColor = System.Drawing.Color.Transparent;
            this.sbStopRecord.Caption = "Stop";
            this.sbStopRecord.DialogResult = System.Windows.Forms.DialogResult.None;
            this.sbStopRecord.Disable = ((System.Drawing.Image)(resources.GetObject("sbStopRecord.Disable")));
            this.sbStopRecord.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.sbStopRecord.ForeColor = System.Drawing.Color.White;
            this.sbStopRecord.Hover = ((System.Drawing.Image)(resources.GetObject("sbStopRecord.Hover")));
            this.sbStopRecord.Image = ((System.Drawing.Image)(resources.GetObject("sbStopRecord.Image")));
            this.sbStopRecord.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.sbStopRecord.Location = new System.Drawing.Point(262, 59);
            this.sbStopRecord.Name = "sbStopRecord";
            this.sbStopRecord.Normal = ((System.Drawing.Image)(resources.GetObject("sbStopRecord.Normal")));
            this.sbStopRecord.PressButton = false;
            this.sbStopRecord.Pressed = ((System.Drawing.Image)(resources.GetObject("sbStopRecord.Pressed")));
            this.sbStopRecord.PressedFlag = false;
            this.sbStopRecord.Size = new System.Drawing.Size(96, 24);
            this.sbStopRecord.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.sbStopRecord.TabIndex = 21;
            this.sbStopRecord.TabStop = false;
            this.sbStopRecord.Text = "Stop";
            stringFormat1.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
            this.sbStopRecord.TextAlignment = stringFormat1;
            this.sbStopRecord.TextColor = System.Drawing.Color.White;
            this.sbStopRecord.TextFont = new System.Drawing.Font("Microsoft YaHei", 9F);
            //
            // cb_HA
            //
            this.cb_HA.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(72)))), ((int)(((byte)(92)))));
            this.cb_HA.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cb_HA.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb_HA.CheckColor = System.Drawing.SystemColors.ControlText;
            this.cb_HA.CheckedImage = Resources.checkbox_checked;
            this.cb_HA.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cb_HA.Location = new System.Drawing.Point(257, 97);
            this.cb_HA.MinimumSize = new System.Drawing.Size(16, 16);
            this.cb_HA.Name = "cb_HA";
            this.cb_HA.Size = new System.Drawing.Size(18, 18);
            this.cb_HA.TabIndex = 23;
            this.cb_HA.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb_HA.UncheckedImage = Resources.checkbox_normal;
            this.cb_HA.UseVisualStyleBackColor = false;
            //
            // sbRecord
            //
            this.sbRecord.BackColor = System.Drawing.Color.Transparent;
            this.sbRecord.Caption = "Record";
            this.sbRecord.DialogResult = System.Windows.Forms.DialogResult.None;
            this.sbRecord.Disable = ((System.Drawing.Image)(resources.GetObject("sbRecord.Disable")));
            this.sbRecord.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.sbRecord.ForeColor = System.Drawing.Color.White;
            this.sbRecord.Hover = ((System.Drawing.Image)(resources.GetObject("sbRecord.Hover")));
            this.sbRecord.Image = ((System.Drawing.Image)(resources.GetObject("sbRecord.Image")));
            this.sbRecord.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.sbRecord.Location = new System.Drawing.Point(141, 59);
            this.sbRecord.Name = "sbRecord";
            this.sbRecord.Normal = ((System.Drawing.Image)(resources.GetObject("sbRecord.Normal")));
            this.sbRecord.PressButton = false;
            this.sbRecord.Pressed = ((System.Drawing.Image)(resources.GetObject("sbRecord.Pressed")));
            this.sbRecord.PressedFlag = false;
            this.sbRecord.Size = new System.Drawing.Size(96, 24);
            this.sbRecord.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.sbRecord.TabIndex = 20;
            this.sbRecord.TabStop = false;
            this.sbRecord.Text = "Record";
            stringFormat2.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat2.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat2.Trimming = System.Drawing.StringTrimming.Character;
            this.sbRecord.TextAlignment = stringFormat2;
            this.sbRecord.TextColor = System.Drawing.Color.White;
            this.sbRecord.TextFont = new System.Drawing.Font("Microsoft YaHei", 9F);
            //
            // sbPauseRecord
            //
            this.sbPauseRecord.BackColor = System.Drawing.Color.Transparent;
            this.sbPauseRecord.Caption = "暂停";
            this.sbPauseRecord.DialogResult = System.Windows.Forms.DialogResult.None;
            this.sbPauseRecord.Disable = ((System.Drawing.Image)(resources.GetObject("sbPauseRecord.Disable")));
            this.sbPauseRecord.Font = new System.Drawing.Font("Microsoft YaHei", 9F);
            this.sbPauseRecord.ForeColor = System.Drawing.Color.White;
            this.sbPauseRecord.Hover = ((System.Drawing.Image)(resources.GetObject("sbPauseRecord.Hover")));
            this.sbPauseRecord.Image = ((System.Drawing.Image)(resources.GetObject("sbPauseRecord.Image")));
            this.sbPauseRecord.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.sbPauseRecord.Location = new System.Drawing.Point(141, 59);
            this.sbPauseRecord.Name = "sbPauseRecord";
            this.sbPauseRecord.Normal = ((System.Drawing.Image)(resources.GetObject("sbPauseRecord.Normal")));
            this.sbPauseRecord.PressButton = false;
            this.sbPauseRecord.Pressed = ((System.Drawing.Image)(resources.GetObject("sbPauseRecord.Pressed")));
            this.sbPauseRecord.PressedFlag = false;
            this.sbPauseRecord.Size = new System.Drawing.Size(96, 24);
            this.sbPauseRecord.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.sbPauseRecord.TabIndex = 31;
            this.sbPauseRecord.TabStop = false;
            this.sbPauseRecord.Text = "暂停";
            stringFormat3.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat3.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat3.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat3.Trimming = System.Drawing.StringTrimming.Character;
            this.sbPauseRecord.TextAlignment = stringFormat3;
            this.sbPauseRecord.TextColor = System.Drawing.Color.White;
            this.sbPauseRecord.TextFont = new System.Drawing.Font("Microsoft YaHei", 9F);
            //
            // FrmCopyScreenBraviVel
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(72)))), ((int)(((byte)(92)))));
            this.ClientSize = new System.Drawing.Size(624, 160);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbType);
            this.Controls.Add(this.statusMsg);
            this.Controls.Add(this.sbSetFolder);
            this.Controls.Add(this.sbOpenFloder);
            this.Controls.Add(this.sbSettingWnd);
            this.Controls.Add(this.sbStopRecord);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cb_HA);
            this.Controls.Add(this.sbRecord);
            this.Controls.Add(this.sbPauseRecord);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "pe播放器录制组件";
            this.Load += new System.EventHandler(this.FrmSettingSoft_Load);
            this.statusMsg.ResumeLayout(false);
            this.statusMsg.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbMinWnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbCloseWnd)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sbSetFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbOpenFloder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbSettingWnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbStopRecord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbRecord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbPauseRecord)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // Forwards the panel's mouse-down event arguments unchanged, so the coordinates stay
            // relative to panel1, not to the form.
            OnMouseDown(e);
        }
    }
}
