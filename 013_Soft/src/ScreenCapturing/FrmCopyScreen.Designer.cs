namespace ScreenCapturing
{
    partial class FrmCopyScreen : ScreenCaptureLib.ScreenCaptureBase
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FrmCopyScreen()
            : base(ScreenCaptureLib.ScreenCaptureSoftCategory.other, false)
        {
            this.Load += FrmCopyScreen_Load;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FrmCopyScreen_Load(object sender, System.EventArgs e)
        {
            System.Threading.ThreadPool.RegisterWaitForSingleObject(
                ExitSignalHolder.Instance.StartedEvent,
                OnProgramStarted,
                null, -1, false
            );

            Location = new System.Drawing.Point(
                    System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Right - Width,
                    System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Bottom - Height
            );
            Icon = Properties.Resources.VcsIcon;

        }

        /// <summary>
        /// 创建控件映射
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnCreateItemMappings(ScreenCaptureLib.ScreenCaptureItemBuilder builder)
        {
            InitializeComponent();

            builder.ItemCtls.Add(ScreenCaptureLib.ScreenCaptureItemType.ButtonClose, btnClose);
            builder.ItemCtls.Add(ScreenCaptureLib.ScreenCaptureItemType.ButtonMin, btnMin);

            builder.ItemCtls.Add(ScreenCaptureLib.ScreenCaptureItemType.ButtonOpenFolder, btnOpenFolder);
            builder.ItemCtls.Add(ScreenCaptureLib.ScreenCaptureItemType.ButtonRecord, btnRecord);
            builder.ItemCtls.Add(ScreenCaptureLib.ScreenCaptureItemType.ButtonSettingWnd, btnSetting);

            builder.ItemCtls.Add(ScreenCaptureLib.ScreenCaptureItemType.ButtonStopRecord, btnStopRecord);

            builder.ItemCtls.Add(ScreenCaptureLib.ScreenCaptureItemType.CheckboxHardwareAcceleration, chkHardwareAcceleration);

            builder.ItemCtls.Add(ScreenCaptureLib.ScreenCaptureItemType.LabelPath, lblPath);
            builder.ItemCtls.Add(ScreenCaptureLib.ScreenCaptureItemType.LabelError, lblError);
            builder.ItemCtls.Add(ScreenCaptureLib.ScreenCaptureItemType.LabelStatus, lblStatus);
        }
    }
}
