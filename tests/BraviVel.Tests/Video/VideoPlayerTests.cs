/*
 * Runs the in-process player, the file-detail capture, the frame reader, the thumbnail capturer,
 * the image filters and one decoder callback against one shared ffmpeg clip. Pictures are checked
 * by comparing them with ffmpeg's own decoding of the same frame through ClosestFrame and
 * Difference. The player reports through events and a moving position, so the tests wait on events
 * or poll conditions, always with a timeout. Types and members that are not public are reached by
 * reflection on the player's assembly, by name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Soft.VideoBase;
using Xunit;

namespace BraviVel.Tests.Video
{
    /// <summary>
    /// The player as the player windows use it: in-process decoding, FileDecodeSDK's ffmpeg stand-in underneath.
    /// </summary>
    public class VideoPlayerTests : IClassFixture<VideoClip>
    {
        /// <summary>
        /// One fixture for the whole class: its clip is made once, and the extra files tests write
        /// into its Folder are deleted with it.
        /// </summary>
        private readonly VideoClip clip;

        public VideoPlayerTests(VideoClip clip)
        {
            this.clip = clip;
        }

        /// <summary>
        /// Polls every 20 ms and fails the test once the deadline has passed. The condition is
        /// evaluated before the deadline is checked, so it always runs at least once and a
        /// condition that is already true returns at once.
        /// </summary>
        private static void WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            var until = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < until, "timed out");
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void OpensPlaysPausesStepsSeeksAndEnds()
        {
            using (var player = new VideoPlayer(0))
            {
                // The handlers are attached before Open so that no signal raised during opening or
                // the first play is missed.
                var refDone = new ManualResetEvent(false);
                var ended = new ManualResetEvent(false);
                player.VideoRefDone += (s, e) => refDone.Set();
                player.VideoEnded += (s, e) => ended.Set();

                Assert.True(player.Open(clip.ClipPath));
                Assert.Equal(VideoStatus.Ready, player.Status);
                player.Play();
                Assert.True(refDone.WaitOne(5000));
                // FrameCount, ActualRate and Duration are only checked after VideoRefDone: 150
                // frames at 25 fps over 6 s, matching the ffmpeg command in VideoClip.
                Assert.Equal(VideoClip.Frames, player.FrameCount);
                Assert.Equal(25f, player.ActualRate);
                Assert.Equal(6f, player.Duration);
                // Valid positions are 0 to Frames - 1 (149), so both one past the end and -1 are
                // refused.
                Assert.Throws<ArgumentOutOfRangeException>(() => player.Position = VideoClip.Frames);
                Assert.Throws<ArgumentOutOfRangeException>(() => player.Position = -1);

                // Pausing holds the position; one step moves it by one frame and shows that frame.
                WaitFor(() => player.Position >= 5);
                player.Pause();
                int paused = player.Position;
                // 300 ms is about 7 frames at 25 fps, so a player still running would have moved.
                Thread.Sleep(300);
                Assert.Equal(paused, player.Position);
                player.NextFrame();
                // Stepping has to leave the player paused as well as advance by exactly one frame.
                WaitFor(() => player.Status == VideoStatus.Pause && player.Position == paused + 1);
                // Gives the renderer time to take the stepped frame before its bitmap is read.
                Thread.Sleep(200);
                // ClosestFrame tries frames paused, paused + 1 and paused + 2, so a renderer still
                // showing the old frame would give paused.
                using (Bitmap shown = player.Renderer.GetBitmap())
                    Assert.Equal(paused + 1, clip.ClosestFrame(shown, paused + 1));

                // A position beyond the buffered frames makes the decoder seek; the renderer then shows that frame.
                player.Position = 120;
                // Polls until the renderer's picture is nearer frame 120 than frame 119; a null
                // bitmap keeps it waiting, and each poll runs ffmpeg twice.
                WaitFor(() =>
                {
                    using (Bitmap shown = player.Renderer.GetBitmap())
                        return shown != null && VideoClip.Difference(shown, clip.Frame(120)) < VideoClip.Difference(shown, clip.Frame(119));
                });
                Thread.Sleep(200);
                using (Bitmap shown = player.Renderer.GetBitmap())
                    Assert.Equal(120, clip.ClosestFrame(shown, 120));

                // Played on from there at a high rate, it reaches the last frame and ends.
                player.PlaybackRate = 200;
                // From 120, only the 29 frames up to 149 are left, so at 200 the end comes well
                // inside the 10 s wait.
                player.Play();
                Assert.True(ended.WaitOne(10000));
                // Once VideoEnded has fired, the player no longer reports playing.
                Assert.False(player.IsPlaying);
            }
        }

        [Fact]
        public void ClosesAfterTheVideoEnded()
        {
            // The player is not disposed here: Close is called directly, after the end has been
            // reached.
            var player = new VideoPlayer(0);
            var refDone = new ManualResetEvent(false);
            var ended = new ManualResetEvent(false);
            player.VideoRefDone += (s, e) => refDone.Set();
            player.VideoEnded += (s, e) => ended.Set();
            Assert.True(player.Open(clip.ClipPath));
            player.Play();
            Assert.True(refDone.WaitOne(5000));
            player.PlaybackRate = 200;
            Assert.True(ended.WaitOne(10000));
            // VideoEnded alone is not taken as proof that IsPlaying has already turned false, so
            // that is waited for separately.
            WaitFor(() => !player.IsPlaying);
            player.Close();
        }

        [Fact]
        public void AFileNoDecoderOpensFailsTheOpen()
        {
            string text = Path.Combine(clip.Folder, "notes.txt");
            File.WriteAllText(text, "not a video");
            using (var player = new VideoPlayer(0))
            {
                // Stays null unless VideoOpened is raised; the assertions below dereference it, so
                // the event must have been raised by the time Open returns.
                VideoOpenedEventArgs opened = null;
                player.VideoOpened += (s, e) => opened = e;
                Assert.False(player.Open(text));
                Assert.False(opened.OpenSuccess);
                // A failed open still reports a non-zero result code in its event.
                Assert.NotEqual(0, opened.Openresult);
                // A failed open leaves the player in its initial state with an empty Url.
                Assert.Equal(VideoStatus.Init, player.Status);
                Assert.Equal("", player.Url);
            }
        }

        [Fact]
        public void FileDetailCaptureGivesLengthRateAndFirstFrame()
        {
            FileDetailCaptured detail = new FileDetailCapture().GetFileDetailBlock(clip.ClipPath, true);
            // TotalSecond is whole seconds; the clip is exactly 6 s long.
            Assert.Equal(6, detail.TotalSecond);
            Assert.Equal(25f, detail.FrameRate);
            Assert.Equal(VideoClip.Frames, detail.TotalFrame);
            Assert.Equal(new Size(VideoClip.Width, VideoClip.Height), detail.ImageSize);
            // The first frame must come closer to frame 0 than to frame 1.
            Assert.Equal(0, clip.ClosestFrame(detail.FirstFrame, 0));
        }

        [Fact]
        public void FileDetailCaptureReadsEachFileItIsAskedFor()
        {
            string small = Path.Combine(clip.Folder, "small.avi");
            // A second, differently sized clip (96x64, 1 s), written into the fixture folder so it
            // is deleted with it.
            VideoClip.Run("ffmpeg", "-v error -f lavfi -i testsrc=size=96x64:rate=25:duration=1 -c:v mpeg4 \"" + small + "\"");
            var capture = new FileDetailCapture();
            // Reading the large clip first means a capture object that kept its first result would
            // return 160x120 for the small file.
            Assert.Equal(new Size(VideoClip.Width, VideoClip.Height), capture.GetFileDetailBlock(clip.ClipPath, true).ImageSize);
            FileDetailCaptured detail = capture.GetFileDetailBlock(small, true);
            Assert.Equal(new Size(96, 64), detail.ImageSize);
            Assert.Equal(new Size(96, 64), detail.FirstFrame.Size);
        }

        [Fact]
        public void VideoReaderStartsOverAfterTheLastFrame()
        {
            // Reads 151 frames in all: 0 to 149, then one more after the reader reopens the file.
            var reader = new VideoReader();
            Assert.True(reader.Open(clip.ClipPath));
            // Frames 0 to 149, then the file opens again and reading goes on from its first frame. (The pictures are
            // not compared: the reader converts them with the native YuvUtil.dll, which Mono lacks here.)
            for (int read = 0; read <= VideoClip.Frames; read++)
            {
                Bitmap frame = null;
                // Read gives null while no frame is ready, so each frame is polled for, up to 10
                // s.
                WaitFor(() => (frame = reader.Read()) != null, 10000);
                frame.Dispose();
            }
            // The 151st read was the first frame of the reopened file, so the position counts one
            // frame since that reopen.
            Assert.Equal(1, reader.Position);
            reader.Close();
        }

        [Fact]
        public void FirstFrameCapturerGivesAThumbnail()
        {
            using (Bitmap thumbnail = new FirstFrameCapturer().GetFirstFrame(clip.ClipPath))
                Assert.Equal(0, clip.ClosestFrame(thumbnail, 0));
        }

        /// <summary>
        /// Uses reflection because CreateBitmap is a non-public static method of
        /// ImageProcessing.ImageFilters.
        /// </summary>
        [Fact]
        public void FilterOutputKeepsItsRowsWhereTheStrideIsPadded()
        {
            // The native filters give packed rows, 3 bytes a pixel; at width 10 a 24bpp row of 30 bytes has a stride of 32.
            var create = typeof(VideoPlayer).Assembly.GetType("ImageProcessing.ImageFilters")
                .GetMethod("CreateBitmap", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // Ten by two pixels, three bytes each and no padding: 60 bytes.
            byte[] pixels = new byte[10 * 2 * 3];
            // Byte 32 is byte 2 of row 1's first pixel. In the B, G, R order that byte is red; a
            // copy that ignored the two padding bytes would put it in row 1's blue byte instead.
            pixels[30 + 2] = 255;
            using (var bitmap = (Bitmap)create.Invoke(null, new object[] { 10, 2, pixels, System.Drawing.Imaging.PixelFormat.Format24bppRgb }))
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(0, 1).ToArgb());
        }

        /// <summary>
        /// Looks up a public method of ImageFilters by name and invokes it statically with the
        /// given arguments.
        /// </summary>
        private static Bitmap Filtered(string filter, params object[] args)
        {
            return (Bitmap)typeof(VideoPlayer).Assembly.GetType("ImageProcessing.ImageFilters").GetMethod(filter).Invoke(null, args);
        }

        /// <summary>
        /// Gives a 24bpp bitmap of one colour; the caller disposes it.
        /// </summary>
        private static Bitmap Filled(int width, int height, Color color)
        {
            var bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            using (Graphics graphics = Graphics.FromImage(bitmap))
                graphics.Clear(color);
            return bitmap;
        }

        [Fact]
        public void WhiteBalanceTakesPureRedHighlights()
        {
            // The brightest 2% are one pure red pixel: its blue and green averages are 0, so those channels stay as they are.
            using (Bitmap image = Filled(10, 10, Color.FromArgb(50, 50, 50)))
            {
                // Only this pixel is bright, so it alone makes up the brightest 2% the filter
                // averages.
                image.SetPixel(0, 0, Color.FromArgb(255, 0, 0));
                using (Bitmap balanced = Filtered("AutoWhiteBalance", image))
                {
                    // Red is scaled by about a third: 255 becomes 85, and the gray's red of 50
                    // becomes 16, truncated from 16.7.
                    Assert.Equal(Color.FromArgb(85, 0, 0).ToArgb(), balanced.GetPixel(0, 0).ToArgb());
                    Assert.Equal(Color.FromArgb(16, 50, 50).ToArgb(), balanced.GetPixel(5, 5).ToArgb());
                }
            }
        }

        [Fact]
        public void PixelwiseHslAdjustmentGivesTheColoursOfTheLockedOne()
        {
            // AdjustHsbFactors (GetPixel/SetPixel) takes the same percentages as AdjustHslFactors (locked rows).
            using (Bitmap image = Filled(3, 1, Color.FromArgb(40, 120, 200)))
            {
                // Pure red and a yellowish pixel beside the blue-ish fill give the two methods
                // different hues to agree on.
                image.SetPixel(1, 0, Color.FromArgb(255, 0, 0));
                image.SetPixel(2, 0, Color.FromArgb(200, 180, 20));
                // The third argument is the hue shift, as the hue test shows; the first is
                // saturation.
                using (Bitmap locked = Filtered("AdjustHslFactors", image, 30.0, 20.0, 0.0))
                using (Bitmap pixelwise = Filtered("AdjustHsbFactors", image, 30.0, 20.0, 0.0))
                    for (int x = 0; x < 3; x++)
                        Assert.Equal(locked.GetPixel(x, 0), pixelwise.GetPixel(x, 0));
            }
        }

        [Fact]
        public void HslSaturationKeepsTheLightnessOfAGrayPixel()
        {
            // Gray 100 has hue 0; +30% saturation (38.1 on 0..255) spreads it to 114.9 and 85.1 about its lightness.
            using (Bitmap image = Filled(1, 1, Color.FromArgb(100, 100, 100)))
            using (Bitmap locked = Filtered("AdjustHslFactors", image, 30.0, 0.0, 0.0))
            using (Bitmap pixelwise = Filtered("AdjustHsbFactors", image, 30.0, 0.0, 0.0))
            {
                // 114.9 and 85.1 are truncated to 114 and 85; at hue 0, red takes the higher
                // value.
                Assert.Equal(Color.FromArgb(114, 85, 85), locked.GetPixel(0, 0));
                Assert.Equal(Color.FromArgb(114, 85, 85), pixelwise.GetPixel(0, 0));
            }
        }

        [Fact]
        public void HslHueShiftBackTurnsRedToBlue()
        {
            // Hue 0 shifted by -120 is 240.
            using (Bitmap image = Filled(1, 1, Color.FromArgb(255, 0, 0)))
            using (Bitmap locked = Filtered("AdjustHslFactors", image, 0.0, 0.0, -120.0))
            using (Bitmap pixelwise = Filtered("AdjustHsbFactors", image, 0.0, 0.0, -120.0))
            {
                // A hue of 240 at full saturation is pure blue.
                Assert.Equal(Color.FromArgb(0, 0, 255), locked.GetPixel(0, 0));
                Assert.Equal(Color.FromArgb(0, 0, 255), pixelwise.GetPixel(0, 0));
            }
        }

        [Fact]
        public void SaturationStretchTakesTheDarkestValueWithoutBlack()
        {
            // Values 100 and 200 (of 255), no black pixel: the stretch maps them to 0 and 1.
            using (Bitmap image = Filled(2, 1, Color.FromArgb(100, 50, 50)))
            {
                image.SetPixel(1, 0, Color.FromArgb(200, 100, 100));
                using (Bitmap stretched = Filtered("StretchSaturation", image))
                {
                    // The darker value becomes 0, giving black.
                    Assert.Equal(Color.FromArgb(0, 0, 0), stretched.GetPixel(0, 0));
                    // Value 200 becomes 255, and the 100 channels keep their half ratio: 127.5,
                    // truncated to 127.
                    Assert.Equal(Color.FromArgb(255, 127, 127), stretched.GetPixel(1, 0));
                }
            }
        }

        [Fact]
        public void OtsuThresholdSplitsABrightNineMegapixelImage()
        {
            // 3000x3000: a band of gray 164 over gray 239 over gray 251, 2.2 billion in all (past int.MaxValue). The best
            // split lies between 239 and 251, and the pixels at the chosen level are in its dark class.
            using (Bitmap image = Filled(3000, 3000, Color.FromArgb(251, 251, 251)))
            {
                // Rows 0 to 14 are 164, rows 15 to 1528 are 239 and rows 1529 to 2999 are 251.
                // That sums to 7,380,000 + 1,085,538,000 + 1,107,663,000 = 2,200,581,000.
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    graphics.FillRectangle(new SolidBrush(Color.FromArgb(239, 239, 239)), 0, 0, 3000, 1529);
                    graphics.FillRectangle(new SolidBrush(Color.FromArgb(164, 164, 164)), 0, 0, 3000, 15);
                }
                // The return value is ignored, and the pixels of the bitmap passed in are checked
                // afterwards.
                Filtered("OtsuThreshold", image);
                // Both darker bands, 164 and 239, end up black and only 251 ends up white, so the
                // split lies between 239 and 251.
                Assert.Equal(Color.FromArgb(0, 0, 0), image.GetPixel(0, 0));
                Assert.Equal(Color.FromArgb(0, 0, 0), image.GetPixel(0, 1528));
                Assert.Equal(Color.FromArgb(255, 255, 255), image.GetPixel(0, 1529));
            }
        }

        [Fact]
        public void AdvancedSharpenThenInvertGivesTheInvertedColours()
        {
            // Laplacian sharpening hands a 32bpp ARGB bitmap on to the inversion.
            var renderParams = new RenderParams { IsUseAdvanceSharp = true, IsUseInverseColor = true };
            // The colour is uniform, so sharpening leaves it unchanged and only the inversion
            // shows: (10, 20, 30) becomes (245, 235, 225).
            using (Bitmap image = Filled(8, 8, Color.FromArgb(10, 20, 30)))
            using (Bitmap shown = MemoryRenderer.ApplayToImage(image, renderParams))
                for (int x = 0; x < 6; x++)
                    Assert.Equal(Color.FromArgb(245, 235, 225), shown.GetPixel(x, 2));
        }

        [Fact]
        public void LmDecoderHandsAnI420FrameOnAsI420()
        {
            // The LM SDK's decode callback with an 8x8 I420 frame (96 bytes); LM_FRAME_INFO is five ints.
            var type = typeof(VideoPlayer).Assembly.GetType("LmDecoders.LmVideoDecoder");
            // The decoder's constructor is not public, hence the nonPublic flag of true.
            var decoder = (VideoDecoderBase)Activator.CreateInstance(type, true);
            // Starts as Unknown so that a callback that never ran fails the test.
            ChromaType chroma = ChromaType.Unknown;
            decoder.SetCallback(null, (i, data) => chroma = data.ChromaType, null);
            // Twenty bytes hold five 4-byte ints; 96 bytes are an 8x8 I420 frame: 64 luma bytes
            // plus 16 for each of the two chroma planes.
            IntPtr info = Marshal.AllocHGlobal(20), frame = Marshal.AllocHGlobal(96);
            Marshal.Copy(new[] { Soft.SDK.LMSDK.VIDEO_TYPE_I420, 8, 8, 8, 96 }, 0, info, 5);
            type.GetMethod("HandleDecodedFrame", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(decoder, new object[] { frame, info, IntPtr.Zero, 0u });
            // The buffers are freed right after the call, so the callback has to have read the
            // chroma type during HandleDecodedFrame.
            Marshal.FreeHGlobal(info);
            Marshal.FreeHGlobal(frame);
            Assert.Equal(ChromaType.I420, chroma);
        }
    }
}
