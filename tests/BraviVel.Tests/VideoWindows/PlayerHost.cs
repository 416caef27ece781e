using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Soft.Video.Windows;
using Xunit;

namespace BraviVel.Tests.VideoWindows
{
    /// <summary>
    /// A form holding a player control on its own UI thread with a message loop (the player's events Invoke onto it), as
    /// the PlayerDemo example hosts MediaPlayer; clips made with ffmpeg in a temporary folder. Like the main program's start,
    /// it stops the players before the form closes: under Mono a disposed bar still reports InvokeRequired, so a frame's
    /// position report reaching it would throw on the decoder thread.
    /// </summary>
    public sealed class PlayerHost<T> : IDisposable where T : MediaPlayerBase
    {
        private readonly Thread thread;
        private Form form;

        public T Player { get; private set; }

        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "bvwin-" + Guid.NewGuid().ToString("N"));

        public PlayerHost(Func<T> create)
        {
            Directory.CreateDirectory(Folder);
            var shown = new ManualResetEventSlim();
            thread = new Thread(() =>
            {
                form = new Form { Width = 800, Height = 600 };
                Player = create();
                Player.Dock = DockStyle.Fill;
                form.Controls.Add(Player);
                form.Shown += (s, e) => shown.Set();
                Application.Run(form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(shown.Wait(20000), "form not shown");
        }

        /// <summary>A clip of testsrc (moving picture) or a still colour, MPEG-2 (seekable) unless the name says otherwise.</summary>
        public string Clip(string name, string source, double seconds, string codec = "mpeg2video")
        {
            string path = Path.Combine(Folder, name);
            var start = new ProcessStartInfo("ffmpeg", "-v error -y -f lavfi -i " + source + ":duration=" + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture)
                + " -c:v " + codec + " -q:v 4 \"" + path + "\"") { UseShellExecute = false };
            using (var process = Process.Start(start))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
            return path;
        }

        public TResult Do<TResult>(Func<T, TResult> action)
        {
            return (TResult)form.Invoke(action, Player);
        }

        public void Do(Action<T> action)
        {
            form.Invoke(action, Player);
        }

        public void Post(Action<T> action)
        {
            form.BeginInvoke(action, Player);
        }

        /// <summary>Polls the condition on the UI thread until it holds.</summary>
        public void WaitFor(Func<T, bool> condition, string what, int milliseconds = 15000)
        {
            var watch = Stopwatch.StartNew();
            while (!Do(condition))
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "timed out waiting for " + what);
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            try
            {
                form.Invoke(new Action(() =>
                {
                    foreach (var window in Player.WindowContainer.MediaDisplayWindows)
                        if (window.RealPlayer != null && window.RealPlayer.IsPlaying) window.RealPlayer.Stop();
                    form.Close();
                }));
            }
            catch (InvalidOperationException) { }
            thread.Join(15000);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
