using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using BraviVel.Model.Data;
using BraviVel.Ui;
using BraviVel.ViewModel;
using BraviVel.ViewModel.Objcet;
using Soft.VideoBase;

namespace BraviVel
{
    /// <summary>
    /// The main window: creates MainOperator (which makes the play window, record, config, platform and update
    /// operators) and the ControlOperator of this window, opens the dialogs their events ask for, and plays the
    /// files that VideoWinOperator hands on in Soft.Video.Windows' MediaPlayer (WinForms, with its play bar).
    /// It is placed as WindowConfig saved it and saves that placement when it closes.
    /// </summary>
    public partial class MainWindow : Window, IWindowBase
    {
        private readonly MainOperator _main;

        public MainWindow()
        {
            InitializeComponent();
            _main = new MainOperator();
            _main.ControlOper = new ControlOperator(_main, this) { SysConfig = _main.ConfigOper };
            DataContext = _main;
            this.Config(WindowConfig.GetWindowDecoration(0));
            // A saved maximized state goes through ControlOperator's IsMaxState, as WindowStateDecorator maximizes.
            if (WindowState == WindowState.Maximized) new WindowStateDecorator(this, _main.ControlOper).Apply();

            var control = _main.ControlOper;
            control.CloseEvent += (s, e) => Close();
            control.ConfingEvent += (s, e) => ShowConfig((ConfigOperator)s);
            control.UpdateEvent += (s, e) => ShowUpdate();
            control.WizardEvent += (s, e) => ShowDialog(new Dialog(this, nameof(FunctionWizardOperator)), d => new FunctionWizardOperator(d));

            var playWin = _main.PlayWin;
            playWin.RecordPlayed += (s, e) => Play(e.Record);
            playWin.SegmentRecordPlayed += (s, e) => Play(e.Record);
            playWin.RecordsPlayed += (s, e) => Play(e.Records.FirstOrDefault());
            playWin.RecordStoped += (s, e) => { if (Player.Provider.Url == e.Url) Player.Stop(); };
            playWin.RecordAllStoped += (s, e) => Player.StopAll();
            playWin.RecordAllPause += (s, e) => { if (Player.Provider.IsPlaying) Player.Pause(); };
            _main.RecordOper.MediaInfoEvent = ShowFileDetails;
            Loaded += (s, e) => _main.PvgOper.LoginWnd = LoginDialog();
            Closing += (s, e) => SavePlacement();
            Closed += (s, e) => { Player.StopAll(); _main.RecordOper.SaveData(); };
        }

        /// <summary>
        /// The platform login window, which PlatformPlayOperator hides and shows again: closing it hides it.
        /// </summary>
        private Dialog LoginDialog()
        {
            var dialog = new Dialog(this, nameof(PlatformPlayOperator)) { Content = _main.PvgOper };
            dialog.Closing += (s, e) => { e.Cancel = true; dialog.Hide(); };
            return dialog;
        }

        /// <summary>
        /// Saves what WindowConfig reads at the next start: the screen, the position in its working area, the state.
        /// </summary>
        private void SavePlacement()
        {
            var screen = System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(this).Handle);
            GlobalConfig.NomalConfig["ScreenIndex"] = Array.IndexOf(System.Windows.Forms.Screen.AllScreens, screen).ToString();
            GlobalConfig.NomalConfig["Left"] = ((int)RestoreBounds.Left - screen.WorkingArea.Left).ToString();
            GlobalConfig.NomalConfig["Top"] = ((int)RestoreBounds.Top - screen.WorkingArea.Top).ToString();
            GlobalConfig.NomalConfig["WindowState"] = WindowState.ToString();
        }

        private void Play(string file)
        {
            if (string.IsNullOrEmpty(file)) return;
            Player.OpenPlay(file);
        }

        private void ShowDialog(Dialog dialog, Func<Dialog, object> createViewModel)
        {
            dialog.Content = createViewModel(dialog);
            dialog.ShowDialog();
        }

        private void ShowConfig(ConfigOperator config)
        {
            var dialog = new Dialog(this, nameof(ConfigOperator)) { Content = config };
            EventHandler close = (s, e) => dialog.Close();
            config.CloseEvent += close;
            dialog.ShowDialog();
            config.CloseEvent -= close;
        }

        private void ShowUpdate()
        {
            _main.UpdateOper.StartUpdateSoft(false);
            new Dialog(this, nameof(UpdateAgentOperator)) { Content = _main.UpdateOper }.ShowDialog();
        }

        private void ShowFileDetails(string file)
        {
            var details = new FileDetailsOperator(file);
            var capture = new VideoParameterCapture(details);
            capture.StartDetecting();
            new Dialog(this, nameof(FileDetailsOperator)) { Content = details }.ShowDialog();
            capture.StopDetecting();
        }

        /// <summary>
        /// The case-clue login, then, once online, the case library's upload screen.
        /// </summary>
        private void IcpLogin_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new Dialog(this, nameof(IcpLoginViewModel));
            var login = new IcpLoginViewModel(dialog);
            dialog.Content = login;
            dialog.ShowDialog();
            if (UploadConfig.IsOnline)
                new Dialog(this, nameof(UploadLibViewModel)) { Content = new UploadLibViewModel(login, new ObservableCollection<UpLoadCules>(), Dispatcher) }.ShowDialog();
        }

        /// <summary>
        /// The library update (UpdateLibrary), checked when its dialog opens.
        /// </summary>
        private void UpdateLibrary_Click(object sender, RoutedEventArgs e)
        {
            var library = new UpdateLibrary();
            library.StartUpdateLib(false);
            new Dialog(this, nameof(UpdateLibrary)) { Content = library }.ShowDialog();
            library.Destroy();
        }

        private void PlayMode_Changed(object sender, SelectionChangedEventArgs e)
        {
            if (_main != null) _main.RecordOper.PlayModeCmd.Execute(((ComboBox)sender).SelectedIndex);
        }

        private void Records_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _main.RecordOper.MulSelectedCommand.Execute(((ListBox)sender).SelectedItems.Cast<object>().ToList());
        }

        /// <summary>
        /// Cuts the playing file from its first frame to the one shown, into the clip folder of the settings. A file that
        /// no cutter takes (CutVideoAbstract.Create gives none: MP4, MOV, unknown types) gets no cut dialog.
        /// </summary>
        private void Cut_Click(object sender, RoutedEventArgs e)
        {
            var source = Player.Provider.Url;
            if (string.IsNullOrEmpty(source)) return;
            var cutter = CutVideoAbstract.Create(source);
            if (cutter == null) return;
            ShowDialog(new Dialog(this, nameof(VideoCutOperator)), d => new VideoCutOperator(d)
            {
                SourceUrl = source,
                TargetUrl = ClipPath(source, Path.GetExtension(source)),
                StartPosition = 0,
                EndPosition = Player.Provider.Position,
                TotalFrame = Player.Provider.FrameCount,
                CutVideo = cutter
            });
        }

        private void Transcode_Click(object sender, RoutedEventArgs e)
        {
            var source = Player.Provider.Url;
            if (string.IsNullOrEmpty(source)) return;
            Player.Stop();
            ShowDialog(new Dialog(this, nameof(TranscoderOperator)), d => new TranscoderOperator(d, _main)
            {
                SourceUrl = source,
                TargetUrl = ClipPath(source, ""),
                ConvertType = OperaterType.Avi,
                CaptureConfig = _main.ConfigOper.CaptureConfigOper
            });
        }

        private void Stop_Click(object sender, RoutedEventArgs e)
        {
            Player.Stop();
        }

        private string ClipPath(string source, string extension)
        {
            var folder = _main.ConfigOper.CaptureConfigOper.CutVideoPath;
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, Path.GetFileNameWithoutExtension(source) + DateTime.Now.ToString("_yyyyMMddHHmmss") + extension);
        }
    }
}
