/*
 * Drives the windowed MediaPlayer inside a PlayerHost that creates the player, makes clips from
 * ffmpeg test sources and runs actions and timed waits against it. The tests cover opening and
 * playing in one and four windows, switching the window mode, the play bar's button and speed
 * slider, pausing, stepping, seeking and speed, A-B loops, full screen, the enhancement dialog and
 * a failed open. Every test makes and disposes its own host. Values are read through host.Do,
 * which returns the lambda's result, and waits go through host.WaitFor with a name that appears in
 * the failure.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Soft.Controls.UC;
using Soft.Video.Windows;
using Soft.VideoBase;
using Xunit;

namespace BraviVel.Tests.VideoWindows
{
    /// <summary>
    /// The jobs of Soft.Video.Windows' MediaPlayer, hosted in a form as the PlayerDemo example hosts it, on ffmpeg clips.
    /// </summary>
    public class MediaPlayerTests
    {
        /// <summary>
        /// Builds a host around a default MediaPlayer; the paused-picture test passes its own
        /// factory instead.
        /// </summary>
        private static PlayerHost<MediaPlayer> Host()
        {
            return new PlayerHost<MediaPlayer>(() => new MediaPlayer());
        }

        /// <summary>
        /// Requires the position to be past a given frame as well as the status, so a player that
        /// merely claims to be playing does not pass.
        /// </summary>
        private static bool Playing(IVideoPlayer player, int beyond)
        {
            return player.IsPlaying && player.Status == VideoStatus.Playing && player.Position > beyond;
        }

        [Fact]
        public void OneFileOpensAndPlaysInTheSelectedWindow()
        {
            using (var host = Host())
            {
                // Six seconds at 25 fps is 150 frames; the count check allows a few frames fewer
                // for the mpg file.
                string clip = host.Clip("one.mpg", "testsrc=size=320x240:rate=25", 6);
                var opened = new List<bool>();
                // The handler is attached before OpenPlay, and exactly one successful open must be
                // recorded.
                host.Do(p => p.MediaOpened += (s, e) => opened.Add(e.OpenSuccess));
                host.Do(p => p.OpenPlay(clip));
                host.WaitFor(p => Playing(p.Provider, 20), "playback");
                Assert.Equal(new[] { true }, opened);
                Assert.InRange(host.Do(p => p.Provider.FrameCount), 145, 150);
                using (Bitmap shown = host.Do(p => p.Provider.Renderer.GetBitmap()))
                    Assert.Equal(new Size(320, 240), shown.Size);
            }
        }

        [Fact]
        public void FourFilesPlayInTheFourWindowMode()
        {
            using (var host = Host())
            {
                // Four different sizes and patterns, so each window's picture size shows which
                // clip it got.
                string[] clips =
                {
                    host.Clip("a.mpg", "testsrc=size=320x240:rate=25", 6), host.Clip("b.mpg", "testsrc=size=640x360:rate=25", 6),
                    host.Clip("c.mpg", "smptebars=size=352x288:rate=25", 6), host.Clip("d.mpg", "testsrc=size=480x272:rate=25", 6)
                };
                host.Do(p => p.WindowMode = MultWindowMode.FourWindow);
                Assert.Equal(4, host.Do(p => p.WindowContainer.MediaDisplayWindows.Count));
                host.Do(p => p.OpenPlay(clips));
                for (int i = 0; i < 4; i++)
                {
                    // Copies the loop variable so that each lambda passed to the host keeps its
                    // own window index.
                    int index = i;
                    host.WaitFor(p => Playing(p.WindowContainer.MediaDisplayWindows[index].RealPlayer, 10), "window " + i);
                    Assert.Equal(clips[i], host.Do(p => p.WindowContainer.MediaDisplayWindows[index].RealPlayer.Url));
                }
                // The sizes come back in the order of the clips, so OpenPlay has filled the
                // windows in that order.
                Size[] sizes = host.Do(p => p.WindowContainer.MediaDisplayWindows.Select(w => w.RealPlayer.Renderer.GetBitmap().Size).ToArray());
                Assert.Equal(new[] { new Size(320, 240), new Size(640, 360), new Size(352, 288), new Size(480, 272) }, sizes);
                // Each window is a quarter of the panel, side by side in two rows.
                Rectangle[] bounds = host.Do(p => p.WindowContainer.MediaDisplayWindows.Select(w => w.Bounds).ToArray());
                // Window 1 starts right of window 0 and window 2 below it; the failure message
                // lists all the bounds.
                Assert.True(bounds[1].Left > bounds[0].Right && bounds[2].Top > bounds[0].Bottom, string.Join(" ", bounds));

                // Selecting window 3 makes its player the one the bar and commands act on.
                host.Do(p => p.SetCurrentWindow(2));
                // Index 2 is the third window; Provider then follows the selected window and
                // reports that clip's Url.
                Assert.Equal(clips[2], host.Do(p => p.Provider.Url));
            }
        }

        [Fact]
        public void FourPlayingWindowsToOneStopsTheRemovedWindowsPlayers()
        {
            using (var host = Host())
            {
                // A 20 s clip, so all four players are still playing when the mode changes.
                string clip = host.Clip("four.mpg", "testsrc=size=320x240:rate=25", 20);
                host.Do(p => p.WindowMode = MultWindowMode.FourWindow);
                host.Do(p => p.OpenPlay(new[] { clip, clip, clip, clip }));
                host.WaitFor(p => p.WindowContainer.MediaDisplayWindows.All(w => Playing(w.RealPlayer, 5)), "four windows");
                // The players are taken before the mode change so that the removed windows'
                // players can still be checked afterwards.
                IVideoPlayer[] players = host.Do(p => p.WindowContainer.MediaDisplayWindows.Select(w => w.RealPlayer).ToArray());
                // As the bar's window-mode menu sets it; a frame of a removed window's player ended the process.
                host.Do(p => p.WindowMode = MultWindowMode.Normal);
                // Only the first window's player keeps playing; the other three are stopped.
                Assert.Equal(new[] { true, false, false, false }, players.Select(player => player.IsPlaying));
                int at = host.Do(p => p.Provider.Position);
                Thread.Sleep(1000);
                // At 25 fps a second should move the remaining player by about 25 frames.
                Assert.True(host.Do(p => p.Provider.Position) > at, "the one window stopped");
            }
        }

        [Fact]
        public void PlayButtonPausesAndResumesEveryTime()
        {
            using (var host = Host())
            {
                string clip = host.Clip("pp.mpg", "testsrc=size=320x240:rate=25", 20);
                host.Do(p => p.OpenPlay(clip));
                host.WaitFor(p => Playing(p.Provider, 5), "playback");
                // Finds the play button by name anywhere in the bar; Single fails unless exactly
                // one exists.
                var button = host.Do(p => (SkinButton)p.MediaPlayBar.Controls.Find("btnPlay", true).Single());
                // Three rounds, each click waited for, so the toggle has to work every time and
                // not only on the first.
                for (int i = 0; i < 3; i++)
                {
                    host.Do(p => button.PerformClick());
                    host.WaitFor(p => p.Provider.Status == VideoStatus.Pause, "pause " + i);
                    host.Do(p => button.PerformClick());
                    host.WaitFor(p => p.Provider.Status == VideoStatus.Playing, "resume " + i);
                }
            }
        }

        [Fact]
        public void PausedPictureStaysOnTheWindowWithoutTheRenderersOwnDrawing()
        {
            // Turns AutoD3DEnabled off for this host only.
            using (var host = new PlayerHost<MediaPlayer>(() => new MediaPlayer { AutoD3DEnabled = false }))
            {
                string clip = host.Clip("shown.mpg", "testsrc=size=320x240:rate=25", 10);
                host.Do(p => p.OpenPlay(clip));
                host.WaitFor(p => Playing(p.Provider, 5), "playback");
                host.Do(p => p.Pause());
                // Lets the pause take effect before the screen is sampled.
                Thread.Sleep(500);
                // Five shots 130 ms apart span about 650 ms, well past several 40 ms redraws.
                for (int i = 0; i < 5; i++)
                {
                    // What the screen shows over the display control: the paused frame, redrawn every 40 ms.
                    using (var shown = host.Do(p =>
                    {
                        Control control = p.SelectedDisplayWindow.DisplayControl;
                        Rectangle bounds = control.RectangleToScreen(control.ClientRectangle);
                        var bitmap = new Bitmap(bounds.Width, bounds.Height);
                        using (Graphics graphics = Graphics.FromImage(bitmap))
                            graphics.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                        return bitmap;
                    }))
                    {
                        // Samples every eighth pixel in each direction and counts those brighter
                        // than 0.2; a blank black window would leave nearly none lit.
                        int lit = 0, all = 0;
                        for (int x = 0; x < shown.Width; x += 8)
                            for (int y = 0; y < shown.Height; y += 8, all++)
                                if (shown.GetPixel(x, y).GetBrightness() > 0.2f) lit++;
                        Assert.True(lit > all / 2, "shot " + i + ": " + lit + " of " + all + " points lit");
                    }
                    Thread.Sleep(130);
                }
            }
        }

        [Fact]
        public void PauseStepSeekAndSpeedActOnTheSelectedPlayer()
        {
            using (var host = Host())
            {
                // Forty seconds at 25 fps is 1000 frames, leaving room past the seek to 600 and
                // the fast play afterwards.
                string clip = host.Clip("long.mpg", "testsrc=size=320x240:rate=25", 40);
                host.Do(p => p.OpenPlay(clip));
                host.WaitFor(p => Playing(p.Provider, 10), "playback");

                host.Do(p => p.Pause());
                // Waits before reading the position so that a frame still in flight cannot count
                // as movement.
                Thread.Sleep(500);
                int paused = host.Do(p => p.Provider.Position);
                Thread.Sleep(800);
                Assert.Equal(paused, host.Do(p => p.Provider.Position));

                host.Do(p => p.NextFrame());
                host.WaitFor(p => p.Provider.Position > paused, "a frame forward");
                int stepped = host.Do(p => p.Provider.Position);
                // A step may land one or two frames on, but no further.
                Assert.InRange(stepped, paused + 1, paused + 2);
                host.Do(p => p.PrevFrame());
                host.WaitFor(p => p.Provider.Position < stepped, "a frame back");

                host.Do(p => p.Play());
                host.Do(p => p.Provider.Position = 600);
                // The 100-frame window allows up to about 4 s of playing at 25 fps past the
                // target.
                host.WaitFor(p => p.Provider.Position >= 600 && p.Provider.Position < 700, "the seek");

                host.Do(p => p.SetPlaybackSpeed(SpeedType.XF2));
                // XF2 doubles the clip's 25 fps to 50; XS2 halves it to 12.5.
                Assert.Equal(50f, host.Do(p => p.Provider.PlaybackRate));
                int before = host.Do(p => p.Provider.Position);
                Thread.Sleep(2000);
                int fast = host.Do(p => p.Provider.Position) - before;
                host.Do(p => p.SetPlaybackSpeed(SpeedType.XS2));
                Assert.Equal(12.5f, host.Do(p => p.Provider.PlaybackRate));
                before = host.Do(p => p.Provider.Position);
                Thread.Sleep(2000);
                int slow = host.Do(p => p.Provider.Position) - before;
                // Over 2 s, about 100 frames at 50 fps against about 25 at 12.5 is a ratio of 4;
                // the check asks for more than 3, and the slow count must exceed 10 so a stalled
                // player fails.
                Assert.True(fast > 3 * slow && slow > 10, "fast " + fast + ", slow " + slow);
            }
        }

        [Fact]
        public void SpeedOverAllWindowsFollowsEachWindowsOwnFrameRate()
        {
            using (var host = Host())
            {
                // Two clips at different frame rates, 25 and 30 fps, so a shared absolute rate
                // would show.
                string[] clips = { host.Clip("p.mpg", "testsrc=size=320x240:rate=25", 8), host.Clip("n.mpg", "testsrc=size=320x240:rate=30", 8) };
                host.Do(p => p.WindowMode = MultWindowMode.FourWindow);
                host.Do(p => p.OpenPlay(clips));
                // Waits until the second window reports its 30 fps before the speed is changed.
                host.WaitFor(p => Playing(p.WindowContainer.MediaDisplayWindows[1].RealPlayer, 5) && p.WindowContainer.MediaDisplayWindows[1].RealPlayer.ActualRate == 30, "both windows");
                // GlobalEnabled makes the speed change act on every window.
                host.Do(p => p.GlobalEnabled = true);
                host.Do(p => p.SetPlaybackSpeed(SpeedType.XF2));
                // Each window gets twice its own rate: 50 for 25 fps and 60 for 30 fps.
                Assert.Equal(new[] { 50f, 60f }, host.Do(p => new[] { 0, 1 }.Select(i => p.WindowContainer.MediaDisplayWindows[i].RealPlayer.PlaybackRate).ToArray()));
            }
        }

        [Fact]
        public void FourTimesSpeedStaysWhenItsWindowIsSelectedAgain()
        {
            using (var host = Host())
            {
                string clip = host.Clip("x4.mpg", "testsrc=size=320x240:rate=25", 20);
                host.Do(p => p.WindowMode = MultWindowMode.FourWindow);
                host.Do(p => p.OpenPlay(new[] { clip, clip }));
                host.WaitFor(p => Playing(p.WindowContainer.MediaDisplayWindows[1].RealPlayer, 5), "two windows");
                var speed = host.Do(p => (MACTrackBar)p.MediaPlayBar.Controls.Find("trackBarSpeed", true).Single());
                // Setting the slider's Value, as a drag would.
                host.Do(p => speed.Value = (int)SpeedType.XF4);
                // The bar reads the speed back from each window's player as it is selected.
                host.Do(p => p.SetCurrentWindow(1));
                host.Do(p => p.SetCurrentWindow(0));
                Assert.Equal((int)SpeedType.XF4, host.Do(p => speed.Value));
                // Rate and speed are read from window 0's player, which the slider was set on.
                Assert.Equal(new[] { 50f, 2f }, host.Do(p => new[] { p.Provider.PlaybackRate, p.Provider.PlaybackSpeed }));
            }
        }

        [Fact]
        public void AbLoopKeepsPlaybackInsideTheSegment()
        {
            using (var host = Host())
            {
                string clip = host.Clip("loop.mpg", "testsrc=size=320x240:rate=25", 40);
                host.Do(p => p.OpenPlay(clip));
                // Plays past frame 50 before seeking near the end.
                host.WaitFor(p => Playing(p.Provider, 50), "playback");
                // Near the end, where the decoder has reached the last frame before the jump back.
                host.Do(p => p.Provider.Position = 900);
                host.WaitFor(p => Playing(p.Provider, 900), "the seek");
                host.Do(p => p.AbLoop = true);
                MediaAbLoopPosition byDefault = host.Do(p => p.AbLoopPosition);
                // For this 1000-frame clip, the default B point is FrameCount - 50, or 950.
                Assert.Equal(host.Do(p => p.Provider.FrameCount) - 50, byDefault.EndPosition);
                int start = byDefault.StartPosition;
                // As the play bar sends it when B is dragged on its slider.
                host.Do(p => p.AbLoopPosition = new MediaAbLoopPosition(start, 975));
                var seen = new List<int>();
                for (int i = 0; i < 40; i++)
                {
                    // Records -1 while the player is not playing; -1 is below any start, so a loop
                    // that stopped playback fails the range check.
                    seen.Add(host.Do(p => p.Provider.IsPlaying ? p.Provider.Position : -1));
                    Thread.Sleep(100);
                }
                // One frame of slack past B, 976, is allowed.
                Assert.True(seen.All(p => p >= start && p <= 976), string.Join(",", seen));
                // Playback must actually get near B, not just stay around A.
                Assert.Contains(seen, p => p > 955);
                // Some sample lower than the one before it shows a jump back to A.
                Assert.True(seen.Zip(seen.Skip(1), (a, b) => b < a).Any(), "never went back: " + string.Join(",", seen));
            }
        }

        [Fact]
        public void AbLoopOnAShortClipStaysInsideIt()
        {
            using (var host = Host())
            {
                // Ten fps for 4 s is 40 frames, numbered 0 to 39.
                string clip = host.Clip("short.mpg", "testsrc=size=320x240:rate=10", 4);
                host.Do(p => p.OpenPlay(clip));
                host.WaitFor(p => Playing(p.Provider, 2), "playback");
                host.Do(p => p.AbLoop = true);
                MediaAbLoopPosition segment = host.Do(p => p.AbLoopPosition);
                Assert.InRange(segment.StartPosition, 0, 39);
                // Here the end is the last frame, 39, not FrameCount - 50, which would be -10.
                Assert.Equal(39, segment.EndPosition);
                // A segment ending at FrameCount is one frame past the clip and is refused.
                host.Do(p => p.AbLoopPosition = new MediaAbLoopPosition(0, 40));
                // The refused segment leaves the previous one in place; the comparison checks both
                // positions.
                Assert.Equal(segment, host.Do(p => p.AbLoopPosition));
            }
        }

        [Fact]
        public void FullScreenMovesThePicturesToItsFormAndBack()
        {
            using (var host = Host())
            {
                string clip = host.Clip("fs.mpg", "testsrc=size=320x240:rate=25", 10);
                host.Do(p => p.OpenPlay(clip));
                host.WaitFor(p => Playing(p.Provider, 5), "playback");
                // Full screen is switched on with Post, not Do, and the form is waited for
                // afterwards.
                host.Post(p => p.FullScreen = true);
                // Done when the display windows sit on a visible form whose type is
                // FullScreenForm.
                host.WaitFor(p => p.WindowContainer.FindForm() is Form f && f.Visible && f.GetType().Name == "FullScreenForm", "the full-screen form");
                // The play bar moves to the same form as the display windows.
                Assert.Same(host.Do(p => p.MediaPlayBar.FindForm()), host.Do(p => p.WindowContainer.FindForm()));
                // Playback goes on in full screen, past frame 60.
                host.WaitFor(p => Playing(p.Provider, 60), "playback in full screen");
                host.Do(p => p.FullScreen = false);
                // On leaving full screen, both the window container and the play bar are children
                // of the player again.
                host.WaitFor(p => p.WindowContainer.Parent != null && p.Contains(p.WindowContainer) && p.Contains(p.MediaPlayBar), "back in the player");
            }
        }

        [Fact]
        public void EnhancementDialogInvertsTheSelectedWindowsPicture()
        {
            using (var host = Host())
            {
                string clip = host.Clip("enh.mpg", "testsrc=size=320x240:rate=25", 10);
                host.Do(p => p.OpenPlay(clip));
                host.WaitFor(p => Playing(p.Provider, 5), "playback");
                host.Do(p => p.Pause());
                Thread.Sleep(500);
                var dialog = host.Do(p => (frmVideoParameters)p.ParametersForm);
                // The dialog gets the selected window's RenderParams, so its controls change that
                // object.
                host.Do(p => dialog.Init(p.SelectedDisplayWindow.RenderParams));
                CheckBox invert = host.Do(p => dialog.Controls.OfType<ucInverseColor>().Single().Controls.OfType<CheckBox>().Single());
                host.Do(p => invert.Checked = true);
                // The renderer's parameters see the change at once, so the check box edits the
                // parameters the renderer uses.
                Assert.True(host.Do(p => p.Provider.Renderer.RenderParams.IsUseInverseColor));
                // Gives the renderer time to redraw the paused frame with the inversion.
                Thread.Sleep(500);
                using (Bitmap original = host.Do(p => p.Provider.Renderer.GetOriginalBitmap()))
                using (Bitmap shown = host.Do(p => p.Provider.Renderer.GetBitmap()))
                {
                    Color a = original.GetPixel(100, 100), b = shown.GetPixel(100, 100);
                    // Each channel is inverted: for example (10, 20, 30) is shown as (245, 235,
                    // 225).
                    Assert.Equal(Color.FromArgb(255 - a.R, 255 - a.G, 255 - a.B).ToArgb(), b.ToArgb());
                }
                // Reset clears the inversion on the same parameters.
                host.Do(p => dialog.Reset());
                Assert.False(host.Do(p => p.Provider.Renderer.RenderParams.IsUseInverseColor));
            }
        }

        [Fact]
        public void ColorBalanceGraySliderSetsTheGrayWhileBalanceIsTicked()
        {
            // Runs the control on its own, without a host or a form, with fresh parameters.
            using (var balance = new ucColorBanlance { Params = new RenderParams() })
            {
                ((CheckBox)balance.Controls["cbxColorBanlance"]).Checked = true;
                ((ColorSlider)balance.Controls["GrayBar"]).Value = 30;
                // The slider's value reaches Gray once balance is ticked.
                Assert.Equal(30, balance.Params.Gray);
            }
        }

        [Fact]
        public void TextFileNamedAviEndsInTheOpenFailure()
        {
            using (var host = Host())
            {
                string bad = System.IO.Path.Combine(host.Folder, "bad.avi");
                // Text content under a video extension, so the file name alone does not reveal the
                // failure.
                System.IO.File.WriteAllText(bad, "not a video");
                var opened = new List<bool>();
                host.Do(p => p.MediaOpened += (s, e) => opened.Add(e.OpenSuccess));
                host.Do(p => p.OpenPlay(bad));
                // Waits a fixed 1.5 s for the open to fail, then expects exactly one failed open
                // event.
                Thread.Sleep(1500);
                Assert.Equal(new[] { false }, opened);
                Assert.False(host.Do(p => p.Provider.IsPlaying));
                // The player is left in its initial state and is not playing.
                Assert.Equal(VideoStatus.Init, host.Do(p => p.Provider.Status));
            }
        }
    }
}
