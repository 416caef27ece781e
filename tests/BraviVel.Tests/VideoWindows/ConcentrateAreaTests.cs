/*
 * Each test builds its own PlayerHost around an OVMediaPlayer, makes a clip with ffmpeg and runs
 * every player call on the host form's UI thread through Do, polling with WaitFor where state
 * changes asynchronously. The using block stops the players and removes the clip folder whatever
 * the outcome. The tests check the rates after a region renderer is attached, the play bar's
 * button states and click order, the AB loop after StopAll, and the bar when a file cannot open.
 */
using System.Collections.Generic;
using System.Drawing;
using Soft.Controls.UC;
using Soft.Video.Windows;
using Soft.VideoBase;
using Xunit;

namespace BraviVel.Tests.VideoWindows
{
    /// <summary>
    /// Condensed playback: OVMediaPlayer with a ConcentrateAreaRenderer over the whole picture plays fast while the
    /// region is still and slow while something moves in it (two-frame difference on every eighth frame).
    /// </summary>
    public class ConcentrateAreaTests
    {
        /// <summary>
        /// Returns two values read together on the UI thread: PlaybackRate divided by ActualRate,
        /// and PlaybackSpeed; a still clip is expected to give {2, 4}.
        /// </summary>
        private static float[] SpeedAfterPlaying(string source)
        {
            using (var host = new PlayerHost<OVMediaPlayer>(() => new OVMediaPlayer()))
            {
                string clip = host.Clip("area.mpg", source, 60);
                host.Do(p => p.PlayControls.PlayMedia(clip));
                // The renderer is attached only once the provider reports playing with a positive
                // position, so it replaces the frame renderer of a stream already running.
                host.WaitFor(p => p.Provider.IsPlaying && p.Provider.Position > 0, "playback");
                host.Do(p =>
                {
                    var renderer = new MediaRenderer.ConcentrateAreaRenderer(p) { Enabled = true };
                    // The four corners of the unit square, in order around the edge, make the
                    // region the whole picture.
                    renderer.RegionPoints = new List<PointF> { new PointF(0, 0), new PointF(1, 0), new PointF(1, 1), new PointF(0, 1) };
                    p.Provider.Renderer.FrameRenderer = renderer;
                    renderer.InitConcentratePlaySpeed();
                });
                // A fixed wait rather than WaitFor: the values are read once, after the renderer
                // has had time to change the speed.
                System.Threading.Thread.Sleep(3000);
                return host.Do(p => new[] { p.Provider.PlaybackRate / p.Provider.ActualRate, p.Provider.PlaybackSpeed });
            }
        }

        [Fact]
        public void StillRegionPlaysFastAndMovingRegionSlow()
        {
            // Still: the static speed XF8, twice the rate at four frames a step.
            Assert.Equal(new[] { 2f, 4f }, SpeedAfterPlaying("color=c=gray:size=320x240:rate=25"));
            // Moving: the dynamic speed XS16, a sixteenth of the rate.
            Assert.Equal(new[] { 1f / 16, 1f }, SpeedAfterPlaying("testsrc=size=320x240:rate=25"));
        }

        [Fact]
        public void BarItemsTheHostBuildsPlayPauseFollowThePositionAndReportClicks()
        {
            using (var host = new PlayerHost<OVMediaPlayer>(() => new OVMediaPlayer()))
            {
                string clip = host.Clip("bar.mpg", "testsrc=size=320x240:rate=25", 20);
                SkinButton play = null, pause = null, condensed = null;
                ColorSlider position = null;
                // Item types are appended in the order ItemClicked fires, so the final assertion
                // also checks order.
                var clicked = new List<OVMediaPlayBarItemType>();
                host.Do(p =>
                {
                    // As PlayerDemo --condensed maps them.
                    var bar = (OVMediaPlayBar)p.MediaPlayBar;
                    var builder = new OVMediaPlayBarItemBuilder(bar);
                    builder.Mappings.Add(OVMediaPlayBarItemType.ButtonPlay, play = new SkinButton());
                    builder.Mappings.Add(OVMediaPlayBarItemType.ButtonPause, pause = new SkinButton());
                    builder.Mappings.Add(OVMediaPlayBarItemType.ButtonConcentratePlay, condensed = new SkinButton());
                    builder.Mappings.Add(OVMediaPlayBarItemType.PositionBar, position = new ColorSlider());
                    // The items are built and set before playback starts, so the buttons see the
                    // status changes from the first one.
                    bar.Items = builder.Build();
                    bar.ItemClicked += (s, e) => clicked.Add(e.ClickedItem.ItemType);
                    p.PlayControls.PlayMedia(clip);
                });
                // Position above 10 together with pause enabled and play disabled shows that the
                // bar follows both position and status.
                host.WaitFor(p => p.Provider.IsPlaying && position.Value > 10 && pause.Enabled && !play.Enabled, "playback on the bar");
                host.Do(p => pause.PerformClick());
                host.WaitFor(p => p.Provider.Status == VideoStatus.Pause && play.Enabled && !pause.Enabled, "pause");
                host.Do(p => play.PerformClick());
                host.WaitFor(p => p.Provider.Status == VideoStatus.Playing, "play");
                host.Do(p => condensed.PerformClick());
                // Each click goes through a blocking Do, so the assertion expects each click to be
                // recorded by the time its Do returns.
                Assert.Equal(new[] { OVMediaPlayBarItemType.ButtonPause, OVMediaPlayBarItemType.ButtonPlay, OVMediaPlayBarItemType.ButtonConcentratePlay }, clicked.ToArray());
            }
        }

        [Fact]
        public void StopAllSwitchesOffTheLoopOfTheWindowThatPlayed()
        {
            using (var host = new PlayerHost<OVMediaPlayer>(() => new OVMediaPlayer()))
            {
                string clip = host.Clip("ab.mpg", "testsrc=size=320x240:rate=25", 20);
                // Four windows give indexes 0 to 3; PlayMedia below targets index 1 only.
                host.Do(p => p.WindowMode = MultWindowMode.FourWindow);
                // Window 1 plays, window 0 stays idle.
                host.Do(p => p.PlayControls.PlayMedia(new[] { clip }, 1));
                host.WaitFor(p => p.WindowContainer.MediaDisplayWindows[1].RealPlayer.IsPlaying, "window 1");
                // Window 1 is made current before AbLoop is set, so the flag belongs to the window
                // that plays.
                host.Do(p => p.SetCurrentWindow(1));
                host.Do(p => p.AbLoop = true);
                host.Do(p => p.PlayControls.StopAll());
                Assert.False(host.Do(p => p.AbLoop));
            }
        }

        [Fact]
        public void BarItemsOfAFileThatNeverOpensCannotPause()
        {
            using (var host = new PlayerHost<OVMediaPlayer>(() => new OVMediaPlayer()))
            {
                string bad = System.IO.Path.Combine(host.Folder, "bad.avi");
                // A text file with a video extension, which the player is expected to fail to
                // open.
                System.IO.File.WriteAllText(bad, "hello\n");
                SkinButton play = null, pause = null;
                host.Do(p =>
                {
                    var builder = new OVMediaPlayBarItemBuilder((OVMediaPlayBar)p.MediaPlayBar);
                    builder.Mappings.Add(OVMediaPlayBarItemType.ButtonPlay, play = new SkinButton());
                    builder.Mappings.Add(OVMediaPlayBarItemType.ButtonPause, pause = new SkinButton());
                    ((OVMediaPlayBar)p.MediaPlayBar).Items = builder.Build();
                    p.PlayControls.PlayMedia(bad);
                });
                // No status event comes: the buttons keep the not-playing state they were built with.
                Assert.False(host.Do(p => pause.Enabled));
                Assert.True(host.Do(p => play.Enabled));
                // An exception from the click would come back through Invoke and fail the test, so
                // this line checks that clicking play does not throw.
                host.Do(p => play.PerformClick());
            }
        }
    }
}
