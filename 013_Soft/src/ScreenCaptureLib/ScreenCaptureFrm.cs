/*
 * Lays out a fixed 631×143 window of flat grey buttons, labels and a checkbox, then gives ten of
 * those controls to the base class, each keyed by an item type. The controls are created inside
 * OnCreateItemMappings rather than in the constructor, so they exist only once the base class
 * calls that override. The Load handler then moves the window to the bottom-right corner of the
 * primary screen's working area.
 */
using System;
using System.Drawing;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ScreenCaptureLib
{
    public class ScreenCaptureFrm : ScreenCaptureBase
    {
        private Button closeButton;

        private Button recordButton;

        private Button stopRecordButton;

        private Button settingsButton;

        /// <summary>
        /// Created, styled and added to the window but, like titleLabel, given no item type in
        /// OnCreateItemMappings.
        /// </summary>
        private Button extraButton;

        private Button openFolderButton;

        private Label errorLabel;

        private Label pathLabel;

        private Label statusLabel;

        private CheckBox hardwareAccelerationCheckBox;

        private Label titleLabel;

        private Button minimizeButton;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ScreenCaptureFrm()
            : base(ScreenCaptureSoftCategory.other, false)
        {
            AppBootstrap.Bootstrap.Initialize();
            base.Load += OnFormLoad;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFormLoad(object sender, EventArgs e)
        {
            // The window sits in the bottom-right corner of the working area, beside the taskbar wherever it is.
            base.Location = new Point(Screen.PrimaryScreen.WorkingArea.Right - base.Width, Screen.PrimaryScreen.WorkingArea.Bottom - base.Height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnCreateItemMappings(ScreenCaptureItemBuilder builder)
        {
            // Must run first: every Add below reads a field that stays null until this call
            // creates the controls.
            InitializeComponent();
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonClose, closeButton);
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonMin, minimizeButton);
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonOpenFolder, openFolderButton);
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonRecord, recordButton);
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonSettingWnd, settingsButton);
            builder.ItemCtls.Add(ScreenCaptureItemType.ButtonStopRecord, stopRecordButton);
            builder.ItemCtls.Add(ScreenCaptureItemType.CheckboxHardwareAcceleration, hardwareAccelerationCheckBox);
            builder.ItemCtls.Add(ScreenCaptureItemType.LabelPath, pathLabel);
            builder.ItemCtls.Add(ScreenCaptureItemType.LabelError, errorLabel);
            builder.ItemCtls.Add(ScreenCaptureItemType.LabelStatus, statusLabel);
        }

        /// <summary>
        /// The sizes set here are only starting values, since the AutoSize labels and checkbox
        /// resize to fit their text; errorLabel and statusLabel both sit at (34, 93).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.minimizeButton = new Button();
            this.closeButton = new Button();
            this.settingsButton = new Button();
            this.recordButton = new Button();
            this.stopRecordButton = new Button();
            this.extraButton = new Button();
            this.openFolderButton = new Button();
            this.errorLabel = new Label();
            this.pathLabel = new Label();
            this.statusLabel = new Label();
            this.hardwareAccelerationCheckBox = new CheckBox();
            this.titleLabel = new Label();
            SuspendLayout();
            this.minimizeButton.BackColor = Color.FromArgb(120, 120, 120);
            this.minimizeButton.Cursor = Cursors.Hand;
            this.minimizeButton.FlatAppearance.BorderColor = Color.Gray;
            this.minimizeButton.FlatAppearance.BorderSize = 0;
            this.minimizeButton.FlatStyle = FlatStyle.Flat;
            this.minimizeButton.Font = new Font(StringTable.Strings.Get(12022), 10f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.minimizeButton.ForeColor = Color.White;
            this.minimizeButton.Location = new Point(578, 4);
            this.minimizeButton.Name = StringTable.Strings.Get(12030);
            this.minimizeButton.Size = new Size(23, 22);
            this.minimizeButton.TabIndex = 0;
            this.minimizeButton.Text = StringTable.Strings.Get(12046);
            this.minimizeButton.TextAlign = ContentAlignment.BottomCenter;
            this.minimizeButton.UseVisualStyleBackColor = false;
            this.closeButton.BackColor = Color.FromArgb(120, 120, 120);
            this.closeButton.Cursor = Cursors.Hand;
            this.closeButton.FlatAppearance.BorderColor = Color.Gray;
            this.closeButton.FlatAppearance.BorderSize = 0;
            this.closeButton.FlatStyle = FlatStyle.Flat;
            this.closeButton.Font = new Font(StringTable.Strings.Get(12052), 10f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.closeButton.ForeColor = Color.White;
            this.closeButton.ImageAlign = ContentAlignment.TopCenter;
            this.closeButton.Location = new Point(604, 4);
            this.closeButton.Name = StringTable.Strings.Get(12060);
            this.closeButton.Size = new Size(23, 22);
            this.closeButton.TabIndex = 1;
            this.closeButton.Text = StringTable.Strings.Get(12080);
            this.closeButton.TextAlign = ContentAlignment.TopCenter;
            this.closeButton.UseVisualStyleBackColor = false;
            this.settingsButton.BackColor = Color.FromArgb(120, 120, 120);
            this.settingsButton.Cursor = Cursors.Hand;
            this.settingsButton.FlatAppearance.BorderColor = Color.Gray;
            this.settingsButton.FlatAppearance.BorderSize = 0;
            this.settingsButton.FlatAppearance.MouseDownBackColor = Color.FromArgb(80, 80, 80);
            this.settingsButton.FlatAppearance.MouseOverBackColor = Color.FromArgb(100, 100, 100);
            this.settingsButton.FlatStyle = FlatStyle.Flat;
            this.settingsButton.Font = new Font(StringTable.Strings.Get(12086), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.settingsButton.ForeColor = Color.White;
            this.settingsButton.Location = new Point(60, 36);
            this.settingsButton.Margin = new Padding(0);
            this.settingsButton.Name = StringTable.Strings.Get(12098);
            this.settingsButton.Size = new Size(90, 30);
            this.settingsButton.TabIndex = 2;
            this.settingsButton.Text = StringTable.Strings.Get(12120);
            this.settingsButton.UseVisualStyleBackColor = false;
            this.recordButton.BackColor = Color.FromArgb(120, 120, 120);
            this.recordButton.Cursor = Cursors.Hand;
            this.recordButton.FlatAppearance.BorderColor = Color.Gray;
            this.recordButton.FlatAppearance.BorderSize = 0;
            this.recordButton.FlatStyle = FlatStyle.Flat;
            this.recordButton.Font = new Font(StringTable.Strings.Get(12132), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.recordButton.ForeColor = Color.White;
            this.recordButton.Location = new Point(161, 36);
            this.recordButton.Name = StringTable.Strings.Get(12144);
            this.recordButton.Size = new Size(90, 30);
            this.recordButton.TabIndex = 3;
            this.recordButton.Text = StringTable.Strings.Get(12166);
            this.recordButton.UseVisualStyleBackColor = false;
            this.stopRecordButton.BackColor = Color.FromArgb(120, 120, 120);
            this.stopRecordButton.Cursor = Cursors.Hand;
            this.stopRecordButton.FlatAppearance.BorderColor = Color.Gray;
            this.stopRecordButton.FlatAppearance.BorderSize = 0;
            this.stopRecordButton.FlatStyle = FlatStyle.Flat;
            this.stopRecordButton.Font = new Font(StringTable.Strings.Get(12174), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.stopRecordButton.ForeColor = Color.White;
            this.stopRecordButton.Location = new Point(263, 36);
            this.stopRecordButton.Name = StringTable.Strings.Get(12186);
            this.stopRecordButton.Size = new Size(90, 30);
            this.stopRecordButton.TabIndex = 4;
            this.stopRecordButton.Text = StringTable.Strings.Get(12216);
            this.stopRecordButton.UseVisualStyleBackColor = false;
            this.extraButton.BackColor = Color.FromArgb(120, 120, 120);
            this.extraButton.Cursor = Cursors.Hand;
            this.extraButton.FlatAppearance.BorderColor = Color.Gray;
            this.extraButton.FlatAppearance.BorderSize = 0;
            this.extraButton.FlatStyle = FlatStyle.Flat;
            this.extraButton.Font = new Font(StringTable.Strings.Get(12228), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.extraButton.ForeColor = Color.White;
            this.extraButton.Location = new Point(365, 36);
            this.extraButton.Name = StringTable.Strings.Get(12240);
            this.extraButton.Size = new Size(90, 30);
            this.extraButton.TabIndex = 5;
            this.extraButton.Text = StringTable.Strings.Get(12268);
            this.extraButton.UseVisualStyleBackColor = false;
            this.openFolderButton.BackColor = Color.FromArgb(120, 120, 120);
            this.openFolderButton.Cursor = Cursors.Hand;
            this.openFolderButton.FlatAppearance.BorderColor = Color.Gray;
            this.openFolderButton.FlatAppearance.BorderSize = 0;
            this.openFolderButton.FlatStyle = FlatStyle.Flat;
            this.openFolderButton.Font = new Font(StringTable.Strings.Get(12280), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.openFolderButton.ForeColor = Color.White;
            this.openFolderButton.Location = new Point(467, 36);
            this.openFolderButton.Name = StringTable.Strings.Get(12292);
            this.openFolderButton.Size = new Size(90, 30);
            this.openFolderButton.TabIndex = 6;
            this.openFolderButton.Text = StringTable.Strings.Get(12322);
            this.openFolderButton.UseVisualStyleBackColor = false;
            this.errorLabel.AutoSize = true;
            this.errorLabel.BackColor = Color.Transparent;
            this.errorLabel.Font = new Font(StringTable.Strings.Get(12334), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.errorLabel.ForeColor = Color.White;
            this.errorLabel.ImeMode = ImeMode.NoControl;
            this.errorLabel.Location = new Point(34, 93);
            this.errorLabel.Name = StringTable.Strings.Get(12346);
            this.errorLabel.Size = new Size(0, 17);
            this.errorLabel.TabIndex = 9;
            this.pathLabel.AutoSize = true;
            this.pathLabel.BackColor = Color.Transparent;
            this.pathLabel.Font = new Font(StringTable.Strings.Get(12376), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.pathLabel.ForeColor = Color.White;
            this.pathLabel.ImeMode = ImeMode.NoControl;
            this.pathLabel.Location = new Point(34, 123);
            this.pathLabel.Name = StringTable.Strings.Get(12388);
            this.pathLabel.Size = new Size(0, 17);
            this.pathLabel.TabIndex = 11;
            this.statusLabel.AutoSize = true;
            this.statusLabel.BackColor = Color.Transparent;
            this.statusLabel.Font = new Font(StringTable.Strings.Get(12426), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.statusLabel.ForeColor = Color.White;
            this.statusLabel.ImeMode = ImeMode.NoControl;
            this.statusLabel.Location = new Point(34, 93);
            this.statusLabel.Name = StringTable.Strings.Get(12438);
            this.statusLabel.Size = new Size(0, 17);
            this.statusLabel.TabIndex = 10;
            this.hardwareAccelerationCheckBox.AutoSize = true;
            this.hardwareAccelerationCheckBox.BackColor = Color.Transparent;
            this.hardwareAccelerationCheckBox.Font = new Font(StringTable.Strings.Get(12460), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.hardwareAccelerationCheckBox.ForeColor = Color.White;
            this.hardwareAccelerationCheckBox.ImeMode = ImeMode.NoControl;
            this.hardwareAccelerationCheckBox.Location = new Point(319, 76);
            this.hardwareAccelerationCheckBox.Name = StringTable.Strings.Get(12472);
            this.hardwareAccelerationCheckBox.Size = new Size(303, 21);
            this.hardwareAccelerationCheckBox.TabIndex = 14;
            this.hardwareAccelerationCheckBox.Text = StringTable.Strings.Get(12502);
            this.hardwareAccelerationCheckBox.UseVisualStyleBackColor = false;
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new Font(StringTable.Strings.Get(12552), 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
            this.titleLabel.ForeColor = Color.White;
            this.titleLabel.Location = new Point(9, 4);
            this.titleLabel.Name = StringTable.Strings.Get(12564);
            this.titleLabel.Size = new Size(42, 21);
            this.titleLabel.TabIndex = 15;
            this.titleLabel.Text = StringTable.Strings.Get(12580);
            BackColor = Color.FromArgb(136, 134, 134);
            base.ClientSize = new Size(631, 143);
            base.Controls.Add(this.titleLabel);
            base.Controls.Add(this.hardwareAccelerationCheckBox);
            base.Controls.Add(this.errorLabel);
            base.Controls.Add(this.pathLabel);
            base.Controls.Add(this.statusLabel);
            base.Controls.Add(this.openFolderButton);
            base.Controls.Add(this.extraButton);
            base.Controls.Add(this.stopRecordButton);
            base.Controls.Add(this.recordButton);
            base.Controls.Add(this.settingsButton);
            base.Controls.Add(this.closeButton);
            base.Controls.Add(this.minimizeButton);
            base.Font = new Font(StringTable.Strings.Get(12588), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
            base.Location = new Point(0, 0);
            base.Name = StringTable.Strings.Get(12596);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
