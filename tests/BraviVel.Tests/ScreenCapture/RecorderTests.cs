/*
 * Drives a screen recorder through its buttons on the display and checks the files it writes,
 * reading them back with ffprobe and ffmpeg. Each instance points the bravivel recorder at a new
 * temporary folder with the hint switch off. Every window it opens goes into a list that Dispose
 * hides or disposes before the folder is deleted. Modal dialogs and message boxes are reached by a
 * WinForms timer started before the click, whose tick runs inside the dialog's own message loop.
 * The overlay drag calls Control's protected mouse and paint methods through reflection, one test
 * starts the program as a separate mono process, and another loads an internal frame buffer type
 * by name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ScreenCaptureLib;
using ScreenCapturing;
using Soft.Controls.UC;
using Soft.Language;
using Soft.Utils;
using Xunit;

namespace BraviVel.Tests.ScreenCapture
{
    /// <summary>
    /// The screen recorder as the main program starts it (FrmCopyScreenBraviVel, the skin Program.Main opens without an
    /// argument), driven through its buttons on the X display the tests run on. The record folder is a new temporary one.
    /// </summary>
    public class RecorderTests : IDisposable
    {
        private const ScreenCaptureSoftCategory Bravivel = ScreenCaptureSoftCategory.bravivel;
        /// <summary>
        /// The "N" format gives 32 hex digits without dashes, so each instance gets its own path;
        /// nothing here creates the folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "bvrec-" + Guid.NewGuid().ToString("N"));
        private readonly List<Form> _windows = new List<Form>();

        public RecorderTests()
        {
            // xUnit builds a new instance for each test method, so every test starts with its own
            // folder and the hint switch off before any recorder is opened.
            ScreenCaptureUtils.SetScreenCaptureFolderPath(Bravivel, _folder);
            ScreenCaptureUtils.SetScreenCaptureShowHint(Bravivel, false);
        }

        public void Dispose()
        {
            // A recorder is only hidden: closing it asks its question and then ends the process.
            foreach (Form window in _windows)
            {
                if (window is ScreenCaptureBase) window.Hide(); else window.Dispose();
            }
            // DirectoryNotFoundException derives from IOException, so a folder that was never
            // made, or a test already deleted, is ignored here.
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }

        private FrmCopyScreenBraviVel OpenRecorder()
        {
            var recorder = new FrmCopyScreenBraviVel();
            recorder.Show();
            _windows.Add(recorder);
            // Lets the new window handle its pending load, layout and paint messages before
            // buttons are clicked.
            Pump(300);
            return recorder;
        }

        /// <summary>A window whose colour flips between red and blue five times a second.</summary>
        private void ShowChangingWindow(Rectangle bounds)
        {
            // Manual start position keeps Bounds exactly where given, so the drag over the same
            // rectangle captures this window.
            var window = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Bounds = bounds, BackColor = Color.Red };
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            // A 200 ms interval gives five colour changes a second, so any frame of the area is
            // wholly red or blue, which the recording test checks at its centre pixel.
            timer.Tick += (s, e) => window.BackColor = window.BackColor == Color.Red ? Color.Blue : Color.Red;
            timer.Start();
            window.Show();
            _windows.Add(window);
            Pump(300);
        }

        private static void Pump(int milliseconds)
        {
            // Waiting through DoEvents keeps the UI thread handling timer ticks and paints; a
            // plain Thread.Sleep would freeze every window for the whole wait.
            var clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Searches nested children too; a missing name makes the [0] index throw, which fails the
        /// test.
        /// </summary>
        private static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        private static void Click(Control form, string button) => Find<SkinButton>(form, button).PerformClick();

        /// <summary>Clicks, and hands the window that the click opens modally to the action while it is up.</summary>
        private static void ClickIntoDialog<T>(Control form, string button, Action<T> onDialog) where T : Form
        {
            T seen = null;
            // The timer starts before the click because PerformClick does not return while the
            // modal window is up; the WinForms timer ticks on this thread inside that window's
            // loop.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    seen = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                    if (seen == null) return;
                    // Stopping before the action means onDialog runs only once, for the first
                    // visible T.
                    timer.Stop();
                    onDialog(seen);
                };
                timer.Start();
                Click(form, button);
            }
            // If the click opened no T, the timer was disposed without finding one and seen is
            // still null.
            Assert.NotNull(seen);
        }

        /// <summary>Clicks; a message box that the click opens is answered with its first button. Gives its text, or null.</summary>
        private static string ClickAnswering(Control form, string button)
        {
            string message = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    var box = Application.OpenForms.OfType<MessageBoxEx>().FirstOrDefault(f => f.Visible);
                    if (box == null) return;
                    message = Find<Label>(box, "Msg_Text").Text;
                    // The timer keeps running, so every box that opens during the click is
                    // answered and message keeps the last text; no box leaves it null.
                    AllButtons(box).First().PerformClick();
                };
                timer.Start();
                Click(form, button);
            }
            return message;
        }

        /// <summary>
        /// Depth-first, so a container's own buttons come before those of its children in the order
        /// First() sees.
        /// </summary>
        private static IEnumerable<Button> AllButtons(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (child is Button button) yield return button;
                foreach (Button inner in AllButtons(child)) yield return inner;
            }
        }

        private static void Raise(Control control, string method, EventArgs args)
        {
            // Matches on the exact argument type, e.g. OnMouseDown(MouseEventArgs); a wrong name
            // yields null and the Invoke throws.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null)
                .Invoke(control, new object[] { args });
        }

        /// <summary>The user's drag on the overlay, which the window manager has maximized (a bare Xvfb has none to do it).</summary>
        private static void Drag(ScreenCaptureCut cut, Point from, Point to)
        {
            // Stands in for the maximize, so the overlay covers the screen before the points are
            // fed in.
            cut.Bounds = Screen.PrimaryScreen.Bounds;
            // The order is that of a real drag: press, one move, a repaint, release.
            Raise(cut, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
            Raise(cut, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
            using (var bitmap = new Bitmap(8, 8))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                // The overlay paints onto a throwaway 8x8 bitmap, clipped to its client rectangle.
                Raise(cut, "OnPaint", new PaintEventArgs(graphics, cut.ClientRectangle));
            }
            Raise(cut, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
        }

        private static Rectangle ChooseArea(Form recorder, Point from, Point to)
        {
            Rectangle chosen = Rectangle.Empty;
            ClickIntoDialog<ScreenCaptureCut>(recorder, "sbSettingWnd", cut =>
            {
                Drag(cut, from, to);
                // Read inside the callback, while the overlay still exists.
                chosen = cut.CaptureRectangle;
            });
            return chosen;
        }

        private static Dictionary<string, string> Probe(string file)
        {
            // count_frames decodes the whole stream to fill nb_read_frames; default=nw=1 prints
            // bare key=value lines.
            var start = new ProcessStartInfo("ffprobe", "-v error -count_frames -select_streams v:0 -show_entries "
                + "stream=codec_name,width,height,nb_read_frames:format=format_name -of default=nw=1 \"" + file + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true };
            using (var probe = Process.Start(start))
            {
                string output = probe.StandardOutput.ReadToEnd();
                probe.WaitForExit();
                // Lines without '=' are dropped and Trim removes a trailing carriage return; a
                // repeated key would make ToDictionary throw.
                return output.Split('\n').Where(l => l.Contains("=")).ToDictionary(l => l.Split('=')[0], l => l.Split('=')[1].Trim());
            }
        }

        /// <summary>The centre pixel (B, G, R) of frame n of the recording.</summary>
        private static byte[] CentrePixel(string file, int n, int width, int height)
        {
            // select=eq(n,N) keeps only frame N, its comma escaped because commas separate
            // filters; bgr24 raw output writes 3 bytes per pixel, row by row, to standard output.
            var start = new ProcessStartInfo("ffmpeg", "-v error -i \"" + file + "\" -vf \"select=eq(n\\," + n + ")\" -vsync 0 -frames:v 1 -f rawvideo -pix_fmt bgr24 -")
            { UseShellExecute = false, RedirectStandardOutput = true };
            using (var decode = Process.Start(start))
            using (var frame = new MemoryStream())
            {
                decode.StandardOutput.BaseStream.CopyTo(frame);
                decode.WaitForExit();
                // For 200x150: ((75 * 200) + 100) * 3 = 45300, the first byte of pixel (100, 75).
                int at = ((height / 2) * width + width / 2) * 3;
                return frame.ToArray().Skip(at).Take(3).ToArray();
            }
        }

        [Fact]
        public void StartsFromItsReadmeLineWithTheMainProgramsSkin()
        {
            // A copy of the program's files, so its settings file and default folder are its own.
            string home = Path.Combine(_folder, "home"), program = Path.Combine(_folder, "program");
            Directory.CreateDirectory(home);
            Directory.CreateDirectory(program);
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                // Only the program's binaries and config are copied, leaving xunit's own files
                // behind.
                if (new[] { ".dll", ".exe", ".config", ".so" }.Contains(Path.GetExtension(file)) && !Path.GetFileName(file).StartsWith("xunit"))
                    File.Copy(file, Path.Combine(program, Path.GetFileName(file)));
            }
            var start = new ProcessStartInfo("mono", "ScreenCapturing.exe") { WorkingDirectory = program, UseShellExecute = false };
            // MONO_IOMAP=all makes Mono ignore case and backslashes in paths; HOME points the
            // default record folder into the temporary home.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["HOME"] = home;
            using (var recorder = Process.Start(start))
            {
                try
                {
                    string settings = Path.Combine(program, "ScreenCapture.ini");
                    var clock = Stopwatch.StartNew();
                    while (!File.Exists(settings) && clock.ElapsedMilliseconds < 20000) Thread.Sleep(200);
                    // The settings file shows the program got far enough to save; the extra wait
                    // then shows it is still running.
                    Thread.Sleep(3000);
                    Assert.False(recorder.HasExited);
                    // the bravivel recorder made its default record folder and saved it
                    Assert.Contains("bravivel_RecordPath=" + Path.Combine(home, "ScreenCapture"), File.ReadAllText(settings, Encoding.Unicode));
                    Assert.True(Directory.Exists(Path.Combine(home, "ScreenCapture")));
                }
                finally
                {
                    // The recorder does not end by itself, so it is killed even when an assertion
                    // fails.
                    if (!recorder.HasExited) recorder.Kill();
                }
            }
        }

        [Fact]
        public void StoppingTheFrameBufferFreesAProducerWaitingOnAFullQueue()
        {
            // ScreenCapture's buffer: its consumer is held in a handler while the producer fills the queue and waits.
            Type buffer = typeof(ScreenCaptureLib.ScreenCapture).Assembly.GetType("FrameBuffering.FrameBuffer`1").MakeGenericType(typeof(int));
            var engine = (IBufferEngine<int>)Activator.CreateInstance(buffer);
            var release = new ManualResetEvent(false);
            // Every consumed item blocks the consumer until release is set, so the producer's 20
            // items fill the queue and it waits.
            engine.Consumed += (s, e) => release.WaitOne();
            engine.Start();
            var producer = new Thread(() => { for (int i = 0; i < 20; i++) engine.Produce(i); }) { IsBackground = true };
            producer.Start();
            Thread.Sleep(300);
            var stopper = new Thread(engine.Stop) { IsBackground = true };
            // Stop runs on its own thread because it may block; release is set after it has begun,
            // and both joins within 2 s show neither thread stays stuck.
            stopper.Start();
            Thread.Sleep(100);
            release.Set();
            Assert.True(stopper.Join(2000));
            Assert.True(producer.Join(2000));
        }

        [Fact]
        public void TheOverlayGivesTheRectangleDraggedBackwards()
        {
            // dragged from the bottom-right corner up to the top-left one
            Assert.Equal(new Rectangle(100, 110, 200, 150), ChooseArea(OpenRecorder(), new Point(300, 260), new Point(100, 110)));
        }

        [Fact]
        public void RecordsTheChosenAreaWithAPauseIntoAnAviOfItsSizeAndFrames()
        {
            var area = new Rectangle(100, 110, 200, 150);
            ShowChangingWindow(area);
            var recorder = OpenRecorder();
            ChooseArea(recorder, area.Location, new Point(area.Right, area.Bottom));

            var recording = Stopwatch.StartNew();
            // Null means no message box opened on record.
            Assert.Null(ClickAnswering(recorder, "sbRecord"));
            Assert.True(recorder.IsRunnig);
            Pump(3000);
            Click(recorder, "sbPauseRecord");
            // The stopwatch is stopped across the pause, so it counts only recording time.
            recording.Stop();
            Pump(2000);
            recording.Start();
            Click(recorder, "sbRecord");
            Pump(2000);
            Click(recorder, "sbStopRecord");
            recording.Stop();
            Assert.False(recorder.IsRunnig);

            // The file is named .mp4 but is checked to hold AVI with raw video.
            string file = Directory.GetFiles(_folder, "*.mp4", SearchOption.AllDirectories).Single();
            var probe = Probe(file);
            Assert.Equal("avi", probe["format_name"]);
            Assert.Equal("rawvideo", probe["codec_name"]);
            Assert.Equal("200", probe["width"]);
            Assert.Equal("150", probe["height"]);
            // 15 frames a second of recording, the two dropped at each start aside; the paused 2 s hold none
            int frames = int.Parse(probe["nb_read_frames"]);
            // For 5.0 s recorded: 5.0 * 15 - 4 = 71, so the range is 42.6 to 81.65 frames.
            double expected = recording.Elapsed.TotalSeconds * 15 - 4;
            Assert.InRange(frames, expected * 0.6, expected * 1.15);
            byte[] bgr = CentrePixel(file, frames / 2, 200, 150);
            // Red is high in byte 2 and low in byte 0 in BGR order, blue the reverse; the message
            // shows the bytes on failure.
            Assert.True((bgr[2] > 200 && bgr[0] < 60) || (bgr[0] > 200 && bgr[2] < 60), string.Join(",", bgr));
        }

        [Fact]
        public void TheSkinWithoutHotKeysRecordsIntoItsSavedFolderToo()
        {
            // FrmCopyScreen (category other, no hot keys); its controls have the designer's names
            ScreenCaptureUtils.SetScreenCaptureFolderPath(ScreenCaptureSoftCategory.other, _folder);
            var area = new Rectangle(100, 110, 200, 150);
            ShowChangingWindow(area);
            var recorder = new FrmCopyScreen();
            recorder.Show();
            _windows.Add(recorder);
            // The click on l7M1sF3bDL must open the area overlay, or ClickIntoDialog fails.
            ClickIntoDialog<ScreenCaptureCut>(recorder, "l7M1sF3bDL", cut => Drag(cut, area.Location, new Point(area.Right, area.Bottom)));
            Assert.Null(ClickAnswering(recorder, "JNv1prxpcr"));
            Pump(1000);
            Click(recorder, "tKo13rhjKN");
            // Exactly one recording in the folder saved for the other category.
            Assert.Single(Directory.GetFiles(_folder, "*.mp4", SearchOption.AllDirectories));
        }

        [Fact]
        public void AnAreaThatShowsNothingButBlackIsNotRecorded()
        {
            var recorder = OpenRecorder();
            // No window is shown over this area.
            ChooseArea(recorder, new Point(700, 100), new Point(900, 250));
            Click(recorder, "sbRecord");
            Assert.False(recorder.IsRunnig);
            Assert.Equal(Language.GetText("S_ScreenCaptureBase_msg4"), ((StatusStrip)Find<Control>(recorder, "statusMsg")).Items["errorMsg"].Text);
            // Not even an empty recording or subfolder is left.
            Assert.Empty(Directory.GetFiles(_folder, "*", SearchOption.AllDirectories));
        }

        [Fact]
        public void AFolderThatCannotBeMadeGivesTheLowSpaceMessageAndNoRecording()
        {
            string file = Path.Combine(_folder, "file");
            // A plain file at this path blocks the record folder below it from being created.
            File.WriteAllText(file, "");
            ScreenCaptureUtils.SetScreenCaptureFolderPath(Bravivel, Path.Combine(file, "ScreenCapture"));
            var recorder = OpenRecorder();
            ShowChangingWindow(new Rectangle(100, 110, 200, 150));
            ChooseArea(recorder, new Point(100, 110), new Point(300, 260));

            Assert.Equal(Language.GetText("S_LowStorageSpace"), ClickAnswering(recorder, "sbRecord"));
            Assert.False(recorder.IsRunnig);
            // Only the blocking file remains.
            Assert.Equal(new[] { file }, Directory.GetFiles(_folder, "*", SearchOption.AllDirectories));
        }

        [Fact]
        public void TheOpenFolderButtonMakesTheRecordFolderAgain()
        {
            var recorder = OpenRecorder();
            // Deleted after the recorder opened, so only the button can make it again.
            Directory.Delete(_folder, true);
            Click(recorder, "sbOpenFloder");
            // then it starts Windows' explorer on it, which this system lacks (logged)
            Assert.True(Directory.Exists(_folder));
        }

        [Fact]
        public void TheShowHintSwitchAndTheFolderAreSavedForTheNextRun()
        {
            var recorder = OpenRecorder();
            var showHint = Find<CheckBoxEx>(recorder, "cbType");
            Assert.False(showHint.Checked);
            showHint.Checked = true;
            // Setting Checked alone writes the UTF-16 settings file in the test's base folder.
            string saved = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ScreenCapture.ini"), Encoding.Unicode);
            Assert.Contains("bravivel_ShowHint=True", saved);
            Assert.Contains("bravivel_RecordPath=" + _folder, saved);
            // A second recorder reads the saved switch back as checked.
            Assert.True(Find<CheckBoxEx>(OpenRecorder(), "cbType").Checked);
        }
    }
}
