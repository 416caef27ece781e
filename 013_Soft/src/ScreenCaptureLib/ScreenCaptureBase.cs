/*
 * Provides a borderless WinForms recorder window that lets the user pick a screen region, then
 * record, pause, resume and stop a video of it through a ScreenCapture object built from a stream
 * writer and a stream source. Subclasses supply the visible controls by overriding
 * OnCreateItemMappings, and every button, label and checkbox is reached through the item
 * collection by its ScreenCaptureItemType, so absent items are silently skipped. Mouse clicks and
 * the F3, F4 and F7 global hotkeys both lead into StartRecord, PauseRecord, Resume, StopRecord and
 * OnShowCutWnd, which keep the button states, status texts and window state in step with the
 * capture state. Before recording starts, the chosen rectangle is checked for a mostly black
 * (covered) area, rounded up to even dimensions and given a time-stamped output path under the
 * record folder. Closing asks for confirmation, stops and deletes an unfinished recording if the
 * user agrees, unregisters hotkeys and then ends the whole process.
 */
namespace ScreenCaptureLib
{
    using AviRecording;
    using HotKeyApi;
    using Soft;
    using Soft.Language;
    using Soft.Core;
    using Soft.Utils;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    public partial class ScreenCaptureBase : Form
    {
        /// <summary>
        /// Window message number that WndProc compares against to detect a registered hotkey being
        /// pressed; the hotkey id arrives in WParam.
        /// </summary>
        private const int WM_HOTKEY = 0x0312;
        /// <summary>
        /// Hotkey ids passed to RegisterHotKey and matched against WParam in WndProc; the
        /// constructor registers only STOP, PLAUSE and OPEN.
        /// </summary>
        private const int HOTKEY_ID_CLOSE = 10100;
        private const int HOTKEY_ID_STOP = 10101;
        private const int HOTKEY_ID_PLAUSE = 10102;
        private const int HOTKEY_ID_OPEN = 10103;
        /// <summary>
        /// Frames per second shared by the AVI writer and the screen source in the two-argument
        /// constructor, so both sides run at the same rate.
        /// </summary>
        private const int RecordFrameRate = 15;
        /// <summary>
        /// Localized status strings looked up by index: 0 is shown when idle or stopped, 1 while
        /// preparing to start, 2 while recording, 3 in the error label when the region looks
        /// covered, 4 is empty and clears the error label, 5 is shown when paused.
        /// </summary>
        private string[] _ScreenCaptureMessage;
        private ScreenCaptureCut _CaptureCut;
        private ScreenCaptureItemCollection _ItemCollection;
        private ScreenCaptureSoftCategory _SoftCategory;
        private string _RecordPath;
        private string _VideoOutFilePath;
        private ScreenCapture _ScreenCapture;
        private bool _ShowHint;

        private IContainer components;
        /// <summary>
        /// Region chosen in the cut window; a width of 0 means no area has been selected yet, which
        /// StartRecord and the F4 hotkey both reject.
        /// </summary>
        private Rectangle _CaptureRectangle;
        /// <summary>
        /// When false, no hotkeys are registered or unregistered and StartRecord does not swap the
        /// record button for the pause button.
        /// </summary>
        protected bool EnableHotKey;

        /// <summary>
        /// Re-entrancy flag set while the F4 hotkey or StartRecord is handling a start or pause, so
        /// a second press arriving meanwhile is ignored.
        /// </summary>
        private bool _IsDisManage;
        /// <summary>
        /// Cleared while the close confirmation is running so the close hotkey cannot call Close
        /// again during the dialog.
        /// </summary>
        private bool _ClosingSure;
        /// <summary>
        /// Guards OnShowCutWnd against opening a second cut window while one is already shown
        /// modally.
        /// </summary>
        private bool _EnableCut;
        private bool _IsOverlay;
        private bool _EnableShowHint;

        /// <summary>
        /// Parameterless constructor used by the designer and plain callers; it chains with hotkeys
        /// disabled, unlike the three-argument overload's default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ScreenCaptureBase() : this(ScreenCaptureSoftCategory.bravivel, false)
        {
        }

        /// <summary>
        /// The recorder as the products set it up: the screen region as the source, an uncompressed AVI file as the writer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ScreenCaptureBase(ScreenCaptureSoftCategory softName, bool enableHotKey)
            : this(softName, new AviStreamWriter("DIB ", RecordFrameRate), new ScreenStreamSource(RecordFrameRate), 5, enableHotKey)
        {
        }

        /// <summary>
        /// Main constructor: builds the localized messages, the capture engine and the item
        /// collection, then places the window, shows the output folder and registers hotkeys;
        /// buffersize is handed straight to ScreenCapture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ScreenCaptureBase(ScreenCaptureSoftCategory softName, IStreamWriter streamWriter,
            IStreamSource videoSource, int buffersize = 5, bool enableHotKey = true)
        {
            // Filled here so RefreshItemMsg, called before RefreshLanguage at the end of the
            // constructor, already has strings to index.
            _ScreenCaptureMessage = new[]
            {
                Language.GetText("S_ScreenCaptureBase_msg1"),
                Language.GetText("S_ScreenCaptureBase_msg2"),
                Language.GetText("S_ScreenCaptureBase_msg3"),
                Language.GetText("S_ScreenCaptureBase_msg4"),
                string.Empty,
                Language.GetText("S_ScreenCaptureBase_msg6")
            };

            _ClosingSure = true;
            _EnableCut = true;

            // Must run before the Location calculation below, because it sets the 284x262 client
            // size that Width and Height are read from.
            InitializeComponent();
            EnableHotKey = enableHotKey;

            // This is a static WinForms switch, so it turns off cross-thread call checking for
            // every control in the process, not only this form.
            Control.CheckForIllegalCrossThreadCalls = false;
            _SoftCategory = softName;
            // Also stored in a static on ScreenCaptureUtils, so the last constructed window
            // decides the category seen there.
            ScreenCaptureUtils.SoftName = softName;
            _ScreenCapture = new ScreenCapture(streamWriter, videoSource, buffersize);
            // Item creation has to happen before any SetItem* call, since those look items up in
            // _ItemCollection.
            _ItemCollection = CreateItems();


            // The stop button starts disabled because nothing is recording yet; SetItemsState
            // later flips it opposite to the other buttons.
            SetItemState(ScreenCaptureItemType.ButtonStopRecord, false);

            MouseDown += OnMouseDown;
            Closing += OnClosing;
            SetMessageBoxStyle(softName);

            // This places the window in the bottom-right corner of the primary screen's working area.
            Location = new Point(
                Screen.PrimaryScreen.WorkingArea.Right - Width,
                Screen.PrimaryScreen.WorkingArea.Bottom - Height);

            Text = "simpleScreenCapture";

            // The record folder is read per product category; RefreshItemMsg right after needs it
            // to build the output-folder label.
            _RecordPath = ScreenCaptureUtils.GetScreenCaptureFolderPath(_SoftCategory);
            RefreshItemMsg();
            try
            {
                // The hotkeys are registered only when some items were built and hotkeys are enabled.
                if ((_ItemCollection.Count > 0) && EnableHotKey)
                {
                    // F3 stops, F4 toggles start, pause and resume, and F7 opens the area
                    // selection, all without modifiers; reading Handle here forces the window
                    // handle to be created.
                    HotKeyNative.RegisterHotKey(Handle, HOTKEY_ID_STOP, HotKeyNative.KeyModifiers.None, Keys.F3);
                    HotKeyNative.RegisterHotKey(Handle, HOTKEY_ID_PLAUSE, HotKeyNative.KeyModifiers.None, Keys.F4);
                    HotKeyNative.RegisterHotKey(Handle, HOTKEY_ID_OPEN, HotKeyNative.KeyModifiers.None, Keys.F7);
                }
            }
            catch (Exception ex)
            {
                // A failed registration is only logged, so the window still opens but the hotkeys
                // may not work.
                LogPrinter.Write(ex.Message);
            }

            // Subscribing keeps the message array and title in step with later language switches;
            // the labels themselves are only rewritten on the next RefreshItemMsg or state change.
            Language.GetInstance().LanguageChanged += OnLanguageChanged;
            RefreshLanguage();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLanguageChanged(object sender, EventArgs e)
        {
            // Forwards a runtime language switch so the cached strings are re-read.
            RefreshLanguage();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshLanguage()
        {
            // Re-reads the same six keys as the constructor; index 4 stays empty so that showing
            // it clears the error label.
            var msg1 = Language.GetText("S_ScreenCaptureBase_msg1");
            var msg2 = Language.GetText("S_ScreenCaptureBase_msg2");
            var msg3 = Language.GetText("S_ScreenCaptureBase_msg3");
            var msg4 = Language.GetText("S_ScreenCaptureBase_msg4");
            const string msg5 = "";
            var msg6 = Language.GetText("S_ScreenCaptureBase_msg6");

            _ScreenCaptureMessage = new[]
            {
                msg1,
                msg2,
                msg3,
                msg4,
                msg5,
                msg6
            };
            // Replaces the fixed title set in the constructor, since this runs last there.
            Text = Language.GetText("S_ScreenCaptureRecorder");
        }


        /// <summary>
        /// Dispatches the hotkeys by the id in WParam; the two early returns inside the F4 branch
        /// skip base.WndProc for that message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_HOTKEY)
            {
                if ((int)m.WParam == HOTKEY_ID_CLOSE)
                {
                    // Close is allowed only when no cut window was ever made or the last one ended
                    // with OK, and no close confirmation is in progress.
                    if ((_CaptureCut == null || _CaptureCut.DialogResult == DialogResult.OK) && _ClosingSure)
                    {
                        Close();
                    }
                }
                else if ((int)m.WParam == HOTKEY_ID_STOP)
                {
                    StopRecord();
                }
                else if ((int)m.WParam == HOTKEY_ID_OPEN)
                {
                    ScreenCaptureItem item;
                    // TryGetItem returns false when the item exists, so the negation enters only
                    // when the setting button was found, and the hotkey then respects its enabled
                    // state.
                    if (!TryGetItem(ScreenCaptureItemType.ButtonSettingWnd, out item))
                    {
                        if (item.Enabled)
                        {
                            OnShowCutWnd();
                        }
                    }
                }
                else if ((int)m.WParam == HOTKEY_ID_PLAUSE)
                {
                    // Drops an F4 press that arrives while a previous start or pause is still
                    // being handled.
                    if (_IsDisManage)
                    {
                        return;
                    }
                    _IsDisManage = true;
                    // F4 acts as a toggle: Working pauses; otherwise it starts from Stop or
                    // resumes from any other state.
                    if (_ScreenCapture.State == CaptureState.Working)
                    {
                        PauseRecord();
                    }
                    else
                    {
                        // Without a selected area there is nothing to record, so the window is
                        // brought forward to show the tip and the flag is cleared before
                        // returning.
                        if (0 == _CaptureRectangle.Width)
                        {
                            Activate();
                            var ss = Language.GetText("S_NoCaptureSpace");
                            MessageBoxEx.Show(this, ss,
                                Language.GetText("S_Tip"),
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            _IsDisManage = false;
                            return;
                        }
                        // StartRecord also resumes when the state is Pause, but the direct Resume
                        // call here avoids its disk-space and hint checks.
                        if (_ScreenCapture.State == CaptureState.Stop)
                        {
                            StartRecord();
                        }
                        else
                        {
                            Resume();
                        }
                    }
                    _IsDisManage = false;
                }
            }

            // Every non-returning path, including other messages, still goes through the default
            // window procedure.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Adds an extra class-style bit to the window only at run time, so the designer sees the
        /// plain base parameters.
        /// </summary>
        protected override CreateParams CreateParams
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var param = base.CreateParams;
                if (!DesignMode)
                {
                    param.ClassStyle = param.ClassStyle | 0x20000;
                }
                return param;
            }
        }


        /// <summary>
        /// Any mouse press on the form body releases capture and sends a message to the form's own
        /// handle through the Win32API wrapper; failures are swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                Win32API.ReleaseCapture();
                Win32API.SendMessage(Handle);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Confirms the close, with a different question depending on whether a recording is
        /// running, and ends the process once the user agrees.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnClosing(object sender, CancelEventArgs e)
        {
            // Set false first so the close hotkey is ignored while the dialogs below are open;
            // each cancel path sets it back to true.
            _ClosingSure = false;

            Activate();
            var result = DialogResult.Cancel;
            // A running recording is paused first so nothing more is written while the user
            // decides.
            if (IsRunnig)
            {
                Activate();
                PauseRecord();
                Activate();

                result = MessageBoxEx.Show(this, Language.GetText("S_ClosingMsg1"),
                    Language.GetText("SelectScreenCaptureWnd_tip"), MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                // Yes discards the recording: capture is stopped so the file is released, then the
                // output file is deleted, with errors ignored.
                if (result == DialogResult.Yes)
                {
                    try
                    {
                        StopScreenCapture();
                        File.Delete(_VideoOutFilePath);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    // No continues the recording where it was paused and cancels the close.
                    Resume();
                    e.Cancel = true;
                    _ClosingSure = true;
                    return;
                }
            }
            else
            {
                // When idle, any answer other than Yes keeps the window open.
                Activate();
                result = MessageBoxEx.Show(this, Language.GetText("S_ClosingMsg2"),
                    Language.GetText("SelectScreenCaptureWnd_tip"), MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (result != DialogResult.Yes)
                {
                    e.Cancel = true;
                    _ClosingSure = true;
                    return;
                }
            }

            try
            {
                // Unregistration mirrors the EnableHotKey check used at registration.
                if (EnableHotKey)
                {
                    HotKeyNative.UnregisterHotKey(Handle, HOTKEY_ID_STOP);
                    HotKeyNative.UnregisterHotKey(Handle, HOTKEY_ID_PLAUSE);
                }
            }
            catch (Exception ex)
            {
                LogPrinter.Write(ex.Message);
            }

            try
            {
                // Killing the current process ends the application at once, so the rest of the
                // normal form-closing sequence does not run.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            catch (Exception)
            {
            }
            _ClosingSure = true;
        }

        /// <summary>
        /// 创建Items
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ScreenCaptureItemCollection CreateItems()
        {
            // The builder receives this form so it can call back into CreateItem and
            // CreateToolStripItem for each mapping a subclass adds.
            var builder = new ScreenCaptureItemBuilder(this);
            OnCreateItemMappings(builder);

            var builderCollection = builder.Build();

            return builderCollection;
        }

        /// <summary>
        /// Override point where subclasses map their controls to item types; the base adds none,
        /// leaving an empty collection and no hotkeys.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnCreateItemMappings(ScreenCaptureItemBuilder builder)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnControlClick(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 创建各种按钮
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ScreenCaptureItem CreateItem(ScreenCaptureItemType itemType, Control control)
        {
            // Each control's Click is also wired to OnControlClick, which has an empty body; the
            // real action is attached to the item's own Click or CheckedChanged event chosen by
            // type below.
            control.Click += OnControlClick;

            ScreenCaptureItem item = null;
            switch (itemType)
            {
                case ScreenCaptureItemType.ButtonClose:
                    item = new ScreenCaptureItemButton(control);
                    item.Click += OnClose;
                    break;

                case ScreenCaptureItemType.ButtonMin:
                    item = new ScreenCaptureItemButton(control);
                    item.Click += OnMin;
                    break;

                case ScreenCaptureItemType.ButtonSettingWnd:
                    item = new ScreenCaptureItemButton(control);
                    item.Click += OnButtonSetCaptureArea;
                    break;

                case ScreenCaptureItemType.ButtonRecord:
                    item = new ScreenCaptureItemButton(control);
                    item.Click += OnShowRecord;
                    break;

                case ScreenCaptureItemType.ButtonPauseRecord:
                    item = new ScreenCaptureItemButton(control);
                    item.Click += OnPauseRecord;
                    break;

                case ScreenCaptureItemType.ButtonStopRecord:
                    item = new ScreenCaptureItemButton(control);
                    item.Click += OnStopRecord;
                    break;

                case ScreenCaptureItemType.ButtonSetFolder:
                    item = new ScreenCaptureItemButton(control);
                    item.Click += OnSetRecordFolder;
                    break;

                case ScreenCaptureItemType.ButtonOpenFolder:
                    item = new ScreenCaptureItemButton(control);
                    item.Click += OnOpenRecordFolder;
                    break;

                case ScreenCaptureItemType.CheckboxHardwareAcceleration:
                    item = new ScreenCaptureItemCheckbox((CheckBox)control);
                    item.CheckedChanged += OnOpenOrCloseHardwareAcceleraion;
                    break;

                // The three plain labels only display text and get no event handler; the control
                // must really be a Label or the cast throws.
                case ScreenCaptureItemType.LabelError:
                case ScreenCaptureItemType.LabelStatus:
                case ScreenCaptureItemType.LabelPath:
                    item = new ScreenCaptureItemLabel((Label)control);
                    break;
                case ScreenCaptureItemType.CheckBoxShowHint:
                    item = new ScreenCaptureItemCheckbox((CheckBox)control);
                    item.CheckedChanged += CheckBoxShowHintSetShowHint;
                    break;
                default:
                    // Any type without a case, including the tool-strip label types, throws, so
                    // mappings must use the matching Create method.
                    throw new ArgumentOutOfRangeException("S_ScreenCaptureBase_ex1");
            }
            return item;
        }

        /// <summary>
        /// Wraps the three tool-strip label types in the base ScreenCaptureItem with no handlers;
        /// other types throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ScreenCaptureItem CreateToolStripItem(ScreenCaptureItemType itemType, ToolStripItem control)
        {
            ScreenCaptureItem item = null;
            switch (itemType)
            {
                case ScreenCaptureItemType.ToolStripLabelError:
                    item = new ScreenCaptureItem(control);
                    break;

                case ScreenCaptureItemType.ToolStripLabelStatus:
                    item = new ScreenCaptureItem(control);
                    break;

                case ScreenCaptureItemType.ToolStripLabelPath:
                    item = new ScreenCaptureItem(control);
                    break;

                default:
                    throw new ArgumentOutOfRangeException("S_ScreenCaptureBase_ex2");
            }
            return item;
        }

        /// <summary>
        /// Picks the message-box look from the product category: bravivel gets PE, ape and None get
        /// Cape, everything else Default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void SetMessageBoxStyle(ScreenCaptureSoftCategory softCategory)
        {
            if (softCategory == ScreenCaptureSoftCategory.bravivel)
            {
                MessageBoxEx.InitStyle(SystemStyle.PE);
            }
            else if (softCategory == ScreenCaptureSoftCategory.ape
                || softCategory == ScreenCaptureSoftCategory.None)
            {
                MessageBoxEx.InitStyle(SystemStyle.Cape);
            }
            else
            {
                MessageBoxEx.InitStyle(SystemStyle.Default);
            }
        }

        /// <summary>
        /// Resets every label to the idle view: empty error, output-folder path shortened to fit,
        /// and status index 0, for both normal and tool-strip labels.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshItemMsg()
        {
            var s = string.Format(Language.GetText("S_OutputFolder"), _RecordPath);
            SetItemText(ScreenCaptureItemType.LabelError, _ScreenCaptureMessage[4]);
            SetItemText(ScreenCaptureItemType.LabelPath, Shorten(s));
            SetItemText(ScreenCaptureItemType.LabelStatus, _ScreenCaptureMessage[0]);

            SetItemText(ScreenCaptureItemType.ToolStripLabelError, _ScreenCaptureMessage[4]);
            SetItemText(ScreenCaptureItemType.ToolStripLabelPath, Shorten(s));
            SetItemText(ScreenCaptureItemType.ToolStripLabelStatus, _ScreenCaptureMessage[0]);

            ScreenCaptureItem item;
            // The return value is ignored here; the null check below is what decides whether the
            // tool-strip error label exists.
            TryGetItem(ScreenCaptureItemType.ToolStripLabelError, out item);
            if (item != null)
            {
                item.Alignment = ToolStripItemAlignment.Right;
            }
        }

        /// <summary>
        /// true enables area selection, record and folder buttons and disables stop; false is the
        /// recording layout with the reverse.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetItemsState(bool state)
        {
            SetItemState(ScreenCaptureItemType.ButtonSettingWnd, state);
            SetItemState(ScreenCaptureItemType.ButtonRecord, state);
            SetItemState(ScreenCaptureItemType.ButtonStopRecord, !state);
            SetItemState(ScreenCaptureItemType.ButtonSetFolder, state);
        }

        /// <summary>
        /// Shortens text to fit 350 units when drawn in a 9-point font of the localized family
        /// name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string Shorten(string s)
        {
            FontFamily font = null;
            try
            {
                // If the localized family name cannot be created, the catch falls back to the
                // form's own font family.
                var pfc = Language.GetText("SelectScreenCaptureWnd_Shorten_font");
                font = new FontFamily(pfc);
            }
            catch (Exception ex)
            {
                LogPrinter.Write("ScreenCapture.Shorten:" + ex.Message);
                font = Font.FontFamily;
            }
            return Soft.Utils.StringUtil.ShowString(
                s,
                350,
                new Font(font, 9));
        }

        /// <summary>
        /// Looks an item up by type and returns true when none was found, so callers treat false as
        /// success.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool TryGetItem(ScreenCaptureItemType itemType, out ScreenCaptureItem item)
        {
            var result = _ItemCollection.GetItem(itemType);
            item = result;
            return result == null;
        }

        /// <summary>
        /// These setters do nothing for types the subclass did not map, so callers never need their
        /// own null checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetItemState(ScreenCaptureItemType itemType, bool state)
        {
            var item = _ItemCollection.GetItem(itemType);
            if (item != null)
            {
                item.Enabled = state;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetItemVisible(ScreenCaptureItemType itemType, bool state)
        {
            var item = _ItemCollection.GetItem(itemType);
            if (item != null)
            {
                item.Visible = state;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetItemText(ScreenCaptureItemType itemType, string text)
        {
            var item = _ItemCollection.GetItem(itemType);
            if (item != null)
            {
                item.Text = text;
            }
        }

        /// <summary>
        /// Shows the cut window modally and copies its selected rectangle into _CaptureRectangle
        /// when it closes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnShowCutWnd()
        {
            // A second call while the cut window is open returns immediately instead of stacking
            // dialogs.
            if (!_EnableCut)
            {
                return;
            }
            _EnableCut = false;
            _CaptureCut = new ScreenCaptureCut();

            _CaptureCut.ChangeFormStyle(Color.FromArgb(120, 120, 120), SystemColors.Control);
            //遮住本窗口
            WindowState = FormWindowState.Minimized;
            // ShowDialog blocks here until the user finishes selecting.
            _CaptureCut.ShowDialog();
            WindowState = FormWindowState.Normal;
            // The window is placed bottom-right again, the same as in the constructor, after being
            // restored from minimized.
            Location = new Point(
                Screen.PrimaryScreen.WorkingArea.Right - Width,
                Screen.PrimaryScreen.WorkingArea.Bottom - Height);

            // The rectangle is taken whatever the dialog result was; an unselected area leaves a
            // zero width for the later checks.
            _CaptureRectangle = _CaptureCut.CaptureRectangle;
            _EnableCut = true;
        }

        /// <summary>
        /// 设置输出目录
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSetRecordFolder()
        {
            // Cancelling the dialog leaves the record path unchanged; callers refresh the labels
            // afterwards themselves.
            var dialog = new FolderBrowserDialog
            {
                Description = Language.GetText("S_InputFolder"),
                RootFolder = Environment.SpecialFolder.Desktop
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Recordings always go into a ScreenCapture subfolder of the chosen folder, and
                // the new path is persisted per category.
                _RecordPath = Path.Combine(dialog.SelectedPath, "ScreenCapture");
                ScreenCaptureUtils.SetScreenCaptureFolderPath(_SoftCategory, _RecordPath);
            }
        }

        /// <summary>
        /// 打开输出目录
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenRecordFolder()
        {
            // The folder is created first so Explorer has something to open even before the first
            // recording.
            if (!Directory.Exists(_RecordPath))
            {
                Directory.CreateDirectory(_RecordPath);
            }
            try
            {
                var si = new System.Diagnostics.ProcessStartInfo("explorer");
                // After a recording the file itself is selected in Explorer; otherwise the folder
                // alone is opened.
                if (File.Exists(_VideoOutFilePath))
                {
                    si.Arguments = "/e,/select,\"" + _VideoOutFilePath + "\"";
                }
                else
                {
                    si.Arguments = "/e,\"" + _RecordPath + "\"";
                }
                System.Diagnostics.Process.Start(si);
            }
            catch (Exception ex)
            {
                LogPrinter.Write(ex.Message);
            }
        }

        /// <summary>
        /// Checks the region, then opens and starts the capture; returns false with nothing opened
        /// when the width is not positive or the area looks covered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsValidCaptureRegion()
        {
            // Zero or negative width means no area was selected.
            if (_CaptureRectangle.Width <= 0)
            {
                return false;
            }
            // The overlay test runs on the unrounded rectangle, and its result is kept in
            // _IsOverlay for StartRecord to inspect.
            _IsOverlay = IsOverlayWndInCapture();
            if (_IsOverlay)
            {
                return false;
            }
            // A new time-stamped output path is made only once the region has passed both checks.
            CreateRecordfile();

            // Odd dimensions are rounded up to even: a 641x361 selection becomes 642x362 before
            // being given to the capture.
            if (_CaptureRectangle.Width % 2 != 0)
            {
                _CaptureRectangle.Width = _CaptureRectangle.Width + 1;
            }
            if (_CaptureRectangle.Height % 2 != 0)
            {
                _CaptureRectangle.Height = _CaptureRectangle.Height + 1;
            }
            // Region and file size use the same rounded rectangle so each frame matches the opened
            // stream.
            _ScreenCapture.CaptureRegion = _CaptureRectangle;

            _ScreenCapture.Open(_VideoOutFilePath, _CaptureRectangle.Width, _CaptureRectangle.Height);
            _ScreenCapture.Start();
            return true;
        }

        /// <summary>
        /// Starts a new recording or resumes a paused one, updating labels, buttons and window
        /// state; it sets and clears _IsDisManage itself on every return path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void StartRecord()
        {
            _IsDisManage = true;
            // A paused recording is only resumed, skipping the disk and region checks below.
            if (_ScreenCapture.State == CaptureState.Pause)
            {
                Resume();
                _IsDisManage = false;
                return;
            }

            RefreshItemMsg();

            // When space is short the method returns without recording in both branches; the
            // folder dialog and label refresh run only when the box result is Yes.
            if (!ScreenCaptureUtils.IsEnoughDiskSpace(_RecordPath))
            {
                if (MessageBoxEx.Show(Language.GetText("S_LowStorageSpace"),
                        Language.GetText("S_Tip"), MessageBoxButtons.OK, MessageBoxIcon.Warning) !=
                    DialogResult.Yes)
                {
                    _IsDisManage = false;
                    return;
                }
                OnSetRecordFolder();
                RefreshItemMsg();
                _IsDisManage = false;
                return;
            }

            // Rechecks the area because this can be reached from a button click as well as from
            // F4.
            if (0 >= _CaptureRectangle.Width)
            {
                MessageBoxEx.Show(Language.GetText("S_NoCaptureSpace"), Language.GetText("S_Tip"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                _IsDisManage = false;
                return;
            }

            SetItemText(ScreenCaptureItemType.LabelStatus, _ScreenCaptureMessage[1]);

            SetItemText(ScreenCaptureItemType.ToolStripLabelStatus, _ScreenCaptureMessage[1]);


            // The wizard is shown only if the subclass enabled it and the persisted user setting
            // is on; it is modal, so recording waits until it closes.
            if (_EnableShowHint && ShowHint)
            {
                var hintWnd = new ScreenCaptureWizard();
                hintWnd.ShowDialog(this);
            }

            // The return value is not used; the overlay flag set inside decides the outcome, while
            // a failed width check is already ruled out above.
            IsValidCaptureRegion();

            // A covered area leaves the idle layout in place and shows message 3 in the error
            // label.
            if (_IsOverlay)
            {
                SetItemsState(true);

                SetItemText(ScreenCaptureItemType.LabelError, _ScreenCaptureMessage[3]);
                SetItemText(ScreenCaptureItemType.LabelStatus, _ScreenCaptureMessage[0]);

                SetItemText(ScreenCaptureItemType.ToolStripLabelError, _ScreenCaptureMessage[3]);
                SetItemText(ScreenCaptureItemType.ToolStripLabelStatus, _ScreenCaptureMessage[0]);

                _IsDisManage = false;
                return;
            }

            SetItemText(ScreenCaptureItemType.LabelError, _ScreenCaptureMessage[4]);
            SetItemText(ScreenCaptureItemType.LabelStatus, _ScreenCaptureMessage[2]);

            SetItemText(ScreenCaptureItemType.ToolStripLabelError, _ScreenCaptureMessage[4]);
            SetItemText(ScreenCaptureItemType.ToolStripLabelStatus, _ScreenCaptureMessage[2]);


            SetItemsState(false);
            // With hotkeys enabled the record button is replaced by an enabled pause button, since
            // the user may need to click back to pause.
            if (EnableHotKey)
            {
                SetItemVisible(ScreenCaptureItemType.ButtonPauseRecord, true);
                SetItemVisible(ScreenCaptureItemType.ButtonRecord, false);

                SetItemState(ScreenCaptureItemType.ButtonPauseRecord, true);
                SetItemText(ScreenCaptureItemType.ToolStripLabelStatus, _ScreenCaptureMessage[2]);
            }

            // The window is minimized last so it is out of the way of the recorded area.
            WindowState = FormWindowState.Minimized;
            _IsDisManage = false;
        }

        /// <summary>
        /// Pauses capture, swaps the pause button back to an enabled record button, shows status 5
        /// and brings the window back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void PauseRecord()
        {
            _ScreenCapture.Pause();
            Thread.Sleep(10); //不加停顿，有些机器上会截到下面的界面
            SetItemVisible(ScreenCaptureItemType.ButtonPauseRecord, false);
            SetItemVisible(ScreenCaptureItemType.ButtonRecord, true);
            SetItemState(ScreenCaptureItemType.ButtonRecord, true);

            SetItemText(ScreenCaptureItemType.ToolStripLabelStatus, _ScreenCaptureMessage[5]);

            WindowState = FormWindowState.Normal;
            Activate();
        }

        /// <summary>
        /// Swaps to the pause button, minimizes the window and restarts capture with the same Start
        /// call used for the first start.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Resume()
        {
            SetItemVisible(ScreenCaptureItemType.ButtonPauseRecord, true);
            SetItemVisible(ScreenCaptureItemType.ButtonRecord, false);
            SetItemState(ScreenCaptureItemType.ButtonPauseRecord, true);

            SetItemText(ScreenCaptureItemType.ToolStripLabelStatus, _ScreenCaptureMessage[2]);

            WindowState = FormWindowState.Minimized;
            // The 100 ms wait gives the minimized window time to leave the screen before capture
            // grabs frames again.
            Thread.Sleep(100);
            _ScreenCapture.Start();
        }

        /// <summary>
        /// Ends a running recording and returns the window to the idle layout; does nothing when
        /// nothing is running.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void StopRecord()
        {
            // Without this check a stop hotkey while idle would rewrite the labels and call Stop
            // for no reason.
            if (!IsRunnig)
            {
                return;
            }
            SetItemsState(true);
            SetItemState(ScreenCaptureItemType.ButtonStopRecord, true);

            SetItemText(ScreenCaptureItemType.LabelStatus, _ScreenCaptureMessage[0]);
            SetItemText(ScreenCaptureItemType.ToolStripLabelStatus, _ScreenCaptureMessage[0]);

            // The file-existence check happens before Stop, so the label shows the output file
            // only if it was already on disk.
            if (File.Exists(_VideoOutFilePath))
            {
                var s = string.Format(Language.GetText("S_OutputRecord"), _VideoOutFilePath);
                SetItemText(ScreenCaptureItemType.LabelPath, Shorten(s));
                SetItemText(ScreenCaptureItemType.ToolStripLabelPath, Shorten(s));
            }
            // The stop button was enabled just above and stays enabled after the capture ends.
            StopScreenCapture();

            SetItemVisible(ScreenCaptureItemType.ButtonPauseRecord, false);
            SetItemVisible(ScreenCaptureItemType.ButtonRecord, true);
            SetItemState(ScreenCaptureItemType.ButtonRecord, true);

            WindowState = FormWindowState.Normal;
            Activate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopScreenCapture()
        {
            _ScreenCapture.Stop();
        }

        /// <summary>
        /// Called when the hardware-acceleration checkbox is unchecked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenOrCloseHardwareAcceleraion()
        {
            HardwareAcceleration.Open();
        }
        /// <summary>
        /// Called when the hardware-acceleration checkbox is checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseOrOpenrHardwareAcceleraion()
        {
            HardwareAcceleration.Close();
        }

        /// <summary>
        /// Treats the region as covered when a screenshot of it is almost entirely black.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsOverlayWndInCapture()
        {
            try
            {
                // The region is copied from the screen into a 24-bit bitmap of the same size at
                // the origin.
                var bitmap = new Bitmap(_CaptureRectangle.Width, _CaptureRectangle.Height, PixelFormat.Format24bppRgb);
                using (var screenGraphics = Graphics.FromImage(bitmap))
                {
                    screenGraphics.CopyFromScreen(_CaptureRectangle.Location, new Point(), _CaptureRectangle.Size,
                        CopyPixelOperation.SourceCopy);
                }
                // A non-black measure under 0.1 counts as covered, which makes StartRecord refuse
                // to record.
                var percent = ScreenCaptureUtils.NotBlackPixelPercent(bitmap);
                bitmap.Dispose();
                return percent < 0.1;
            }
            catch (Exception)
            {
                // Any failure counts as not covered, so recording goes ahead.
                return false;
            }
        }
        /// <summary>
        /// 生成录制文件名
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string CreateRecordfile()
        {
            // Builds a folder named by hour_minute_second under the record path and a file inside
            // it whose name adds hundredths of a second, stores it in _VideoOutFilePath and
            // returns it.
            var d = DateTime.Now;
            var t = d.ToString("hh_mm_ss");
            var ttt = DateTime.Now.ToString("hh_mm_ss_ff");
            // The two time strings come from separate clock reads, so in rare cases the folder and
            // file parts can straddle a second boundary.
            var fileName = string.Format(@"{0}\{1}", _RecordPath, t);
            if (!Directory.Exists(fileName))
            {
                Directory.CreateDirectory(fileName);
            }
            // The folder is created above so the writer can open the file inside it.
            _VideoOutFilePath = string.Format(@"{0}\{1}\{2}.mp4", _RecordPath, t, ttt);
            return _VideoOutFilePath;
        }

        /// <summary>
        /// Sets the borderless 284x262 client area that the bottom-right placement relies on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ScreenCapture
            // 
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ScreenCapture";
            this.ResumeLayout(false);

        }

        #region Event Handlers
        /// <summary>
        /// Invoke runs OnShowWindow on the form's UI thread, so this callback may be raised from
        /// another thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnProgramStarted(object state, bool timeout)
        {
            Invoke(new Action(OnShowWindow));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnClose(object sender, EventArgs e)
        {
            Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMin(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnButtonSetCaptureArea(object sender, EventArgs e)
        {
            OnShowCutWnd();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnShowRecord(object sender, EventArgs arg2)
        {
            StartRecord();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPauseRecord(object sender, EventArgs e)
        {
            PauseRecord();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnStopRecord(object sender, EventArgs arg2)
        {
            StopRecord();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSetRecordFolder(object sender, EventArgs arg2)
        {
            OnSetRecordFolder();
            RefreshItemMsg();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOpenRecordFolder(object sender, EventArgs e)
        {
            OpenRecordFolder();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOpenOrCloseHardwareAcceleraion(object sender, CheckedEventArgs e)
        {
            // Checked calls Close and unchecked calls Open on HardwareAcceleration.
            if (e.IsChecked)
            {
                CloseOrOpenrHardwareAcceleraion();
            }
            else
            {
                OpenOrCloseHardwareAcceleraion();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckBoxShowHintSetShowHint(object sender, CheckedEventArgs e)
        {
            ShowHint = e.IsChecked;
        }
        #endregion

        #region Property
        /// <summary>
        /// Result of the last overlay check made by IsValidCaptureRegion; it is not reset between
        /// recordings.
        /// </summary>
        public bool IsOverlay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsOverlay; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { _IsOverlay = value; }
        }

        /// <summary>
        /// Reports the capture engine's running state; StopRecord and OnClosing use it to pick
        /// their path.
        /// </summary>
        public bool IsRunnig
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _ScreenCapture.IsRunning;
            }
        }

        /// <summary>
        /// Subclass switch that, together with ShowHint, decides whether StartRecord shows the
        /// wizard.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DefaultValue(false)]
        public bool EnableShowHint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _EnableShowHint; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { _EnableShowHint = value; }
        }

        /// <summary>
        /// Persisted per product category; the getter re-reads storage on every access and caches
        /// the value in _ShowHint.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowHint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var b = ScreenCaptureUtils.GetScreenCaptureShowHint(_SoftCategory);
                return _ShowHint = b;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                // Writing the value also saves it for the category, so the checkbox choice
                // survives restarts.
                _ShowHint = value;
                ScreenCaptureUtils.SetScreenCaptureShowHint(_SoftCategory, value);
            }
        }
        #endregion
        /// <summary>
        /// Restores a minimized window before activating it so it comes to the front visibly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnShowWindow()
        {
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            Activate();
        }
    }
}
