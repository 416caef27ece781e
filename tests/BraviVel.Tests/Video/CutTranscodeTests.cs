using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Soft.SDK;
using Soft.VideoBase;
using Xunit;

namespace BraviVel.Tests.Video
{
    /// <summary>
    /// Cutting (CutVideoAbstract, as 005's VideoCutOperator drives it) and transcoding (the public VideoTranscoder, as 006's
    /// mark editor and 007's converter build it) on clips made with ffmpeg; the outputs are checked with ffprobe and ffmpeg.
    /// </summary>
    public class CutTranscodeTests : IDisposable
    {
        private const int Frames = 40, Width = 160, Height = 120;

        private readonly string folder = Path.Combine(Path.GetTempPath(), "bvcut-" + Guid.NewGuid().ToString("N"));

        private string Clip => Path.Combine(folder, "clip.avi");

        public CutTranscodeTests()
        {
            Directory.CreateDirectory(folder);
            Run("ffmpeg", "-v error -f lavfi -i testsrc=size=160x120:rate=25:duration=1.6 -c:v mpeg4 -q:v 2 -g 10 \"" + Clip + "\"");
        }

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        private string Out(string name) => Path.Combine(folder, name);

        private static byte[] Run(string program, string arguments)
        {
            var start = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(start))
            using (var output = new MemoryStream())
            {
                process.StandardOutput.BaseStream.CopyTo(output);
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, program + " " + arguments);
                return output.ToArray();
            }
        }

        /// <summary>ffprobe's width, height and decoded frame count of the first video stream.</summary>
        private static int[] Probe(string file)
        {
            string text = System.Text.Encoding.ASCII.GetString(Run("ffprobe",
                "-v quiet -count_frames -select_streams v:0 -show_entries stream=width,height,nb_read_frames -of csv=p=0 \"" + file + "\""));
            // A transport stream lists its stream once more under its program: the first line is enough.
            return text.Trim().Split('\n')[0].Split(',').Where(v => v.Trim() != "").Select(int.Parse).ToArray();
        }

        /// <summary>The decoded frames' times, in seconds from the start of the given reference file.</summary>
        private static double[] Times(string file, string reference)
        {
            Func<string, string, double[]> read = (f, entries) => System.Text.Encoding.ASCII.GetString(Run("ffprobe",
                    "-v quiet -select_streams v:0 -show_entries " + entries + " -of csv=p=0 \"" + f + "\""))
                .Split('\n', ',').Where(v => v.Trim() != "").Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            double start = read(reference, "stream=start_time")[0];
            return read(file, "frame=best_effort_timestamp_time").Select(t => t - start).ToArray();
        }

        /// <summary>Frame n of a file as ffmpeg decodes it: B, G, R bytes row by row.</summary>
        private static byte[] Frame(string file, int n)
        {
            return Run("ffmpeg", "-v error -i \"" + file + "\" -vf \"select=eq(n\\," + n + ")\" -vsync 0 -frames:v 1 -f rawvideo -pix_fmt bgr24 -");
        }

        /// <summary>A transcode's events: progress values in order, how often Completed came and its error.</summary>
        private class Events
        {
            public readonly System.Collections.Concurrent.ConcurrentQueue<int> Progress = new System.Collections.Concurrent.ConcurrentQueue<int>();
            public int Completions;
            public Exception Error;
            public readonly ManualResetEvent Completed = new ManualResetEvent(false);

            public Events(VideoTranscoder transcoder)
            {
                transcoder.ProgressChanged += (s, e) => Progress.Enqueue(e.ProgressPercentage);
                transcoder.Completed += (s, e) =>
                {
                    // The SDK transcoder completes with no arguments.
                    Error = e?.Error;
                    Interlocked.Increment(ref Completions);
                    Completed.Set();
                };
            }

            /// <summary>Waits for Completed, then a little longer to see that it does not come twice.</summary>
            public void Wait()
            {
                Assert.True(Completed.WaitOne(15000), "no Completed");
                Thread.Sleep(300);
                Assert.Equal(1, Completions);
            }
        }

        /// <summary>
        /// Starts the transcoder on a thread with no synchronization context: the transcoder announces an operation to the
        /// caller's context (AsyncOperationManager) and never ends it, which would hold xunit's test context open.
        /// </summary>
        private static bool Start(VideoTranscoder transcoder)
        {
            return System.Threading.Tasks.Task.Run(() => transcoder.Start()).Result;
        }

        /// <summary>006's mark encoder draws on each frame's bitmap; this one fills a red box and notes the frame numbers.</summary>
        private class BoxEncoder : FrameEncoder
        {
            public readonly System.Collections.Concurrent.ConcurrentQueue<int> FrameNumbers = new System.Collections.Concurrent.ConcurrentQueue<int>();

            public override bool PreEncoderFrame(FrameEncoderContext context)
            {
                FrameNumbers.Enqueue(context.FrameNum);
                using (Graphics g = Graphics.FromImage(context.Bitmap))
                    g.FillRectangle(Brushes.Red, 40, 32, 48, 40);
                context.Handled = true;
                return false;
            }
        }

        [Fact]
        public void MarkEditorTranscodeWritesEveryFrameWithTheDrawing()
        {
            string target = Out("marked.mp4");
            var transcoder = new VideoTranscoder(Clip, target, TranscoderType.Normal, true);
            var encoder = new BoxEncoder();
            transcoder.SetFrameEncoder(encoder);
            var run = new Events(transcoder);

            Assert.True(Start(transcoder));
            Assert.True(transcoder.IsTranscodeSoft);
            run.Wait();
            Assert.False(transcoder.IsRunning);
            transcoder.Dispose();

            Assert.Equal(Enumerable.Range(0, Frames), encoder.FrameNumbers);
            Assert.Equal(new[] { Width, Height, Frames }, Probe(target));
            foreach (int n in new[] { 0, Frames - 1 })
            {
                byte[] picture = Frame(target, n), source = Frame(Clip, n);
                int inside = (52 * Width + 64) * 3, outside = (100 * Width + 140) * 3;
                Assert.True(picture[inside + 2] > 200 && picture[inside + 1] < 60 && picture[inside] < 60, "no red box in frame " + n);
                Assert.False(source[inside + 2] > 200 && source[inside + 1] < 60 && source[inside] < 60);
                Assert.True(Math.Abs(picture[outside] - source[outside]) < 40 && Math.Abs(picture[outside + 1] - source[outside + 1]) < 40);
            }
        }

        [Fact]
        public void ATargetWithoutFolderIsWrittenInTheCurrentFolder()
        {
            string target = "bvcut-" + Guid.NewGuid().ToString("N") + ".mp4";
            try
            {
                var transcoder = new VideoTranscoder(Clip, target, TranscoderType.Normal, true);
                var run = new Events(transcoder);
                Assert.True(Start(transcoder));
                run.Wait();
                Assert.Equal(new[] { Width, Height, Frames }, Probe(Path.GetFullPath(target)));
            }
            finally
            {
                File.Delete(target);
            }
        }

        /// <summary>An MPEG transport stream of 100 frames (4 s, noisy so that it is several MB), which a byte-range cut keeps playable.</summary>
        private string MakeStream()
        {
            string stream = Out("stream.ts");
            Run("ffmpeg", "-v error -f lavfi -i testsrc=size=320x240:rate=25:duration=4 -vf noise=alls=30:allf=t -c:v mpeg2video -q:v 3 -g 12 -f mpegts \"" + stream + "\"");
            return stream;
        }

        private static CutVideoAbstract Cut(string source, string target, float start, float end, Action<int> progress, Action<bool> over)
        {
            CutVideoAbstract cutter = CutVideoAbstract.Create(source);
            cutter.SetCutParam(new CutVideoAbstract.CutVideoParam
            {
                FileName = source, SaveFileName = target, StartFrame = (int)(start * 100), EndFrame = (int)(end * 100), StartPercent = start, EndPercent = end
            });
            cutter.SetCutVideoOverEvent(r => over(r));
            cutter.SetCutVideoProgressEvent(p => progress(p));
            cutter.Start();
            return cutter;
        }

        [Fact]
        public void CutsTheMiddleOfAStream()
        {
            string source = MakeStream(), target = Out("cut.ts");
            var progress = new System.Collections.Generic.List<int>();
            var results = new System.Collections.Generic.List<bool>();
            CutVideoAbstract cutter = Cut(source, target, 0.25f, 0.75f, progress.Add, results.Add);

            Assert.Equal("PlainFileCutVideo", cutter.GetType().Name);
            Assert.Equal(new[] { true }, results);
            Assert.Equal(100, progress.Last());
            Assert.Equal(progress.OrderBy(p => p), progress);
            // The first 100 KB (the head: a frame or two of the start) and then the middle half of the bytes: about the frames
            // of seconds 1 to 3.
            Assert.Equal(320, Probe(target)[0]);
            double[] times = Times(target, source);
            Assert.InRange(times.Count(t => t >= 0.9 && t <= 3.1), 45, 55);
            Assert.InRange(times.Count(t => t < 0.9), 1, 3);
            Assert.InRange(times.Max(), 2.8, 3.1);
        }
        [Fact]
        public void CutPastTheEndCopiesOnlyTheBytesThereAre()
        {
            // 005 passes end frame / frame count; an end past the file reads short in the last block.
            string source = MakeStream(), target = Out("tail.ts");
            var results = new System.Collections.Generic.List<bool>();
            Cut(source, target, 0.5f, 1.25f, p => { }, results.Add);

            long length = new FileInfo(source).Length;
            Assert.Equal(new[] { true }, results);
            Assert.Equal(102400 + length - (long)(length * 0.5f), new FileInfo(target).Length);
        }

        [Fact]
        public void JvsCutOfAMissingFileReportsFailureAndTheNextCutItsOwnResult()
        {
            // The JVS cutters run on the SDK stand-ins here, which find no key frame: they copy the percent range.
            string source = MakeStream();
            foreach (string name in new[] { "Jvs801Cut.Jvs801CutVideo", "JvsCut.JvsCutVideo" })
                Assert.Equal(new[] { false, true }, CutResults(name, (Out("missing.ts"), Out("jvs.ts")), (source, Out("jvs.ts"))));
        }

        [Fact]
        public void CutIntoAFolderThatIsNotThereReportsFailureAndTheNextCutItsOwnResult()
        {
            // The byte cutters (the plain one, and the Dahua and Hik ones on their SDK stand-ins) as 005's operator retries them.
            string source = MakeStream();
            foreach (string name in new[] { "PlainFileCut.PlainFileCutVideo", "DahuaCut.DahuaCutVideo", "VideoCutting.VideoCutter" })
                Assert.Equal(new[] { false, true }, CutResults(name, (source, Path.Combine(folder, "none", "cut.ts")), (source, Out("cut.ts"))));
        }

        /// <summary>What the named cutter's over event gives for each cut, run one after another on the same cutter.</summary>
        private static bool[] CutResults(string cutterName, params (string Source, string Target)[] cuts)
        {
            var cutter = (CutVideoAbstract)Activator.CreateInstance(typeof(CutVideoAbstract).Assembly.GetType(cutterName), true);
            var results = new System.Collections.Generic.List<bool>();
            cutter.SetCutVideoOverEvent(results.Add);
            foreach (var cut in cuts)
            {
                cutter.SetCutParam(new CutVideoAbstract.CutVideoParam
                {
                    FileName = cut.Source, SaveFileName = cut.Target, StartFrame = 25, EndFrame = 75, StartPercent = 0.25f, EndPercent = 0.75f
                });
                cutter.Start();
            }
            return results.ToArray();
        }

        [Fact]
        public void ConverterTypesAreWrittenAtTheAskedSizeOrRefused()
        {
            // NPVideoTranscode's encode parameters: a resolution, a rotation, its quality type 1 with quantizer 6.
            var cases = new[]
            {
                new { Type = TranscoderType.Efficeo4MP4, File = "out.mp4", Param = new FFmpegEncodeParam { ModifyWidth = 320, ModifyHeight = 240 }, Size = new[] { 320, 240 } },
                new { Type = TranscoderType.KylinFlv, File = "out.flv", Param = new FFmpegEncodeParam { Angle = 90 }, Size = new[] { Height, Width } },
                new { Type = TranscoderType.SoftMp4, File = "out.soft", Param = new FFmpegEncodeParam(), Size = (int[])null },
            };
            foreach (var c in cases)
            {
                c.Param.FfEncodeQuality = FFmpegEncoder.FFEncodeQuality.PicQuality;
                c.Param.BitRateOrQuantificatio = 6;
                string target = Out(c.File);
                var transcoder = new VideoTranscoder(Clip, target, c.Type, c.Param) { StartPosition = -1, EndPosition = -1 };
                var run = new Events(transcoder);
                Assert.True(Start(transcoder));
                run.Wait();
                if (c.Size == null)
                {
                    // MovFileWriter's encoder cannot open a .soft file, so the transcoder writes nothing and says so.
                    Assert.False(File.Exists(target));
                    Assert.IsType<IOException>(run.Error);
                    continue;
                }
                Assert.Null(run.Error);
                Assert.Equal(c.Size.Concat(new[] { Frames }), Probe(target));
            }
        }

        [Fact]
        public void UnrotatedCopyGoesThroughTheSdkTranscoder()
        {
            // NPVideoTranscode's Copy at angle 0: VideoTranscoder(source, target, XDSO).
            string target = Out("copy.avi");
            var transcoder = new VideoTranscoder(Clip, target, TranscoderType.XDSO) { StartPosition = -1, EndPosition = -1 };
            var run = new Events(transcoder);
            Assert.True(Start(transcoder));
            Assert.False(transcoder.IsTranscodeSoft);
            run.Wait();
            transcoder.Stop();
            transcoder.Dispose();
            Assert.Equal(new[] { Width, Height, Frames }, Probe(target));
            Assert.Equal(100, run.Progress.Last());

            // The vendor's own format is refused at the start.
            Assert.False(Start(new VideoTranscoder(Clip, Out("copy.soft"), TranscoderType.SoftMp4)));
        }

        [Fact]
        public void RangeTranscodeReachesHundredPercentAndAStartPastTheEndWritesNothing()
        {
            // 006's export of a marked segment: StartPosition and EndPosition are frame numbers.
            string target = Out("range.mp4");
            var transcoder = new VideoTranscoder(Clip, target, TranscoderType.Normal, true) { StartPosition = 10, EndPosition = 29 };
            var run = new Events(transcoder);
            Assert.True(Start(transcoder));
            run.Wait();
            Assert.Equal(new[] { Width, Height, 20 }, Probe(target));
            int[] progress = run.Progress.ToArray();
            Assert.Equal(progress.OrderBy(p => p), progress);
            Assert.Equal(100, progress.Last());

            // Started again, the same transcoder runs the range afresh.
            var again = new Events(transcoder);
            Assert.True(Start(transcoder));
            again.Wait();
            Assert.Equal(new[] { Width, Height, 20 }, Probe(target));
            Assert.Equal(100, again.Progress.Last());

            string past = Out("past.mp4");
            transcoder = new VideoTranscoder(Clip, past, TranscoderType.Normal, true) { StartPosition = Frames + 20, EndPosition = Frames + 40 };
            run = new Events(transcoder);
            Assert.True(Start(transcoder));
            run.Wait();
            Assert.False(File.Exists(past));
            Assert.Empty(run.Progress);
        }
    }
}
