using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using BraviVel.Model.Common;
using Soft.SDK;
using Soft.Utils;
using Soft.VideoBase;
using VideoCombine;
using Xunit;

namespace BraviVel.Tests.Join
{
    /// <summary>
    /// The joiner (011): VideoFileCombine as VideoJoin's export command drives it (re-encode to the largest size through the
    /// FFmpegEncoder stand-in, then join with the ffmpeg_C stand-in), the import's detail and cover capture, and the settings.
    /// </summary>
    public class VideoJoinTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "bvjoin-" + Guid.NewGuid().ToString("N"));

        public VideoJoinTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        private string Clip(string name, string size, double seconds)
        {
            string file = Path.Combine(folder, name);
            Run("ffmpeg", string.Format(CultureInfo.InvariantCulture,
                "-v error -f lavfi -i testsrc=size={0}:rate=25:duration={1} -c:v mpeg4 -q:v 3 \"{2}\"", size, seconds, file));
            return file;
        }

        private static string Run(string program, string arguments)
        {
            var start = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, program + " " + arguments);
                return output;
            }
        }

        /// <summary>ffprobe's width, height, decoded frame count and length (s) of the first video stream.</summary>
        private static double[] Probe(string file)
        {
            string[] stream = Run("ffprobe", "-v quiet -count_frames -select_streams v:0 -show_entries stream=width,height,nb_read_frames -of csv=p=0 \"" + file + "\"")
                .Trim().Split(',');
            string length = Run("ffprobe", "-v quiet -show_entries format=duration -of csv=p=0 \"" + file + "\"").Trim();
            return stream.Concat(new[] { length }).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
        }

        /// <summary>
        /// Joins as MainOperator.FunExportJoinFileCmd does, in JoinHost (a program of its own: VideoCombine runs ffmpeg_C from
        /// beside the running program); its progress values.
        /// </summary>
        private static List<int> Join(List<string> clips, string output)
        {
            string host = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JoinHost.exe");
            string lines = Run("mono", "\"" + host + "\" \"" + output + "\" " + string.Join(" ", clips.Select(c => "\"" + c + "\"")));
            return lines.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
        }

        [Fact]
        public void JoinsThreeClipsAtTheLargestSize()
        {
            var clips = new List<string> { Clip("a.avi", "160x120", 2), Clip("b.mp4", "160x120", 3), Clip("c.avi", "320x240", 1.6) };
            string output = Path.Combine(folder, "a_2024_1_2_3_4_5.mp4");

            List<int> progress = Join(clips, output);

            double[] joined = Probe(output);
            Assert.Equal(new double[] { 320, 240 }, joined.Take(2));
            // Every frame of the three clips (50 + 75 + 40), 6.6 s.
            Assert.Equal(165, joined[2]);
            Assert.InRange(joined[3], 6.58, 6.62);
            Assert.True(progress.Count > 2 && progress.Last() >= 100);
            // The temporary re-encodes and their joins are gone; the clips stay.
            Assert.Equal(clips.Concat(new[] { output }).OrderBy(f => f), Directory.GetFiles(folder).OrderBy(f => f));
        }

        [Fact]
        public void AClipThatDoesNotExistIsLeftOut()
        {
            var clips = new List<string> { Clip("a.avi", "160x120", 2), Path.Combine(folder, "gone.avi"), Clip("c.avi", "320x240", 1.6) };
            string output = Path.Combine(folder, "a_joined.mp4");

            Join(clips, output);

            double[] joined = Probe(output);
            Assert.Equal(new double[] { 320, 240 }, joined.Take(2));
            Assert.Equal(90, joined[2]);
        }

        [Fact]
        public void EachClipKeepsItsOwnTrimWhenAPictureIsLeftOut()
        {
            // The per-clip join with trims: the picture before the clips is left out, and the trim of a (frames 10-19)
            // stays with a while b is joined whole.
            string picture = Path.Combine(folder, "p.png");
            using (var bitmap = new System.Drawing.Bitmap(16, 16))
                bitmap.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
            var clips = new List<string> { picture, Clip("a.avi", "160x120", 2) + "@10-19", Clip("b.avi", "160x120", 1.6) };
            string output = Path.Combine(folder, "trimmed.mp4");

            Join(clips, output);

            Assert.Equal(10 + 40, Probe(output)[2]);
        }

        [Fact]
        public void TheSameJoinerJoinsASecondTime()
        {
            var clips = new List<string> { Clip("a.avi", "160x120", 2), Clip("b.avi", "160x120", 1) };
            string first = Path.Combine(folder, "one.mp4"), second = Path.Combine(folder, "two.mp4");

            Join(clips, first + "|" + second);

            Assert.Equal(75, Probe(second)[2]);
        }

        /// <summary>
        /// Joins two files (the given bytes of file 0 and 1, marked MKHJ; 704x576, 25 fps, of the given length) as a Hik
        /// join, waits for progress 100 and gives the output.
        /// </summary>
        private byte[] JoinHik(Func<int, byte[]> data, int timeLength)
        {
            var files = new List<VideoCombine.VideoFile>();
            for (int i = 0; i < 2; i++)
            {
                byte[] bytes = data(i);
                System.Text.Encoding.ASCII.GetBytes("MKHJ").CopyTo(bytes, 0);
                string file = Path.Combine(folder, "hik" + i + ".mp4");
                File.WriteAllBytes(file, bytes);
                files.Add(new VideoCombine.VideoFile { FullName = file, Resolution = "704*576", TimeLength = timeLength, FrameRate = 25, VType = "mp4" });
            }
            string output = Path.Combine(folder, "hik.mp4");
            var done = new ManualResetEventSlim();
            var combine = new VideoFileCombine();
            combine.AddCombinePosEvent(pos => { if (pos >= 100) done.Set(); });

            combine.StartConmbine(files, output, JoinTypeEnum.HikVideo);

            Assert.True(done.Wait(TimeSpan.FromSeconds(20)));
            return File.ReadAllBytes(output);
        }

        [Fact]
        public void HikFilesWhoseFramesDoNotCheckOutAreJoinedBehindTheJoinHeader()
        {
            // Files marked MKHJ that hold no frame header: the frame check fails and the files are copied one after the other.
            byte[] joined = JoinHik(i => new byte[3000 + i], 10);

            Assert.Equal(40 + 3000 + 3001, joined.Length);
            Assert.Equal("VVID", System.Text.Encoding.ASCII.GetString(joined, 0, 4));
            Assert.Equal(20, BitConverter.ToInt32(joined, 12));
            Assert.Equal(704, BitConverter.ToUInt16(joined, 16));
            Assert.Equal("MKHJ", System.Text.Encoding.ASCII.GetString(joined, 40, 4));
        }

        [Fact]
        public void HikFilesWhoseFramesCheckOutAreJoinedWithRenumberedFramesAndReportDone()
        {
            // Files marked MKHJ holding 120 frames (24-byte header: tag 1, number, time stamp, 704, 576, length 100) of
            // frame numbers 2, 4, ... and time stamps 40, 80, ...: the second file's frames follow the first one's numbering.
            byte[] joined = JoinHik(i =>
            {
                var data = new byte[40 + 120 * 124];
                for (int f = 0; f < 120; f++)
                {
                    int at = 40 + f * 124;
                    data[at] = 1;
                    BitConverter.GetBytes(2 * (f + 1)).CopyTo(data, at + 4);
                    BitConverter.GetBytes(40 * (f + 1)).CopyTo(data, at + 8);
                    BitConverter.GetBytes((ushort)704).CopyTo(data, at + 12);
                    BitConverter.GetBytes((ushort)576).CopyTo(data, at + 14);
                    data[at + 16] = 100;
                }
                return data;
            }, 5);

            // The first file whole, 160 filler frames, the second file from its first frame.
            int second = 40 + 120 * 124 + 160 * 24;
            Assert.Equal(second + 120 * 124, joined.Length);
            Assert.Equal(240 + 2, BitConverter.ToInt32(joined, second + 4));
            Assert.Equal(4800 + 40, BitConverter.ToInt32(joined, second + 8));
        }

        [Fact]
        public void ImportGivesLengthSizeAndCover()
        {
            // What GetVideoInfoWindow.ImportFiles does for each file, and its cover folder beside the program.
            string clip = Clip("clip.mp4", "320x240", 3);
            string covers = Path.Combine(folder, "VideoCover", "VideoImageBack");
            Directory.CreateDirectory(covers);

            Assert.False(PicUtil.IsPicture(clip));
            VideoTypeSDK type = FileDecodeSDK.FDC_GetVideoType(clip);
            FileDetailCaptured detail = new FileDetailCapture().GetFileDetailBlock(clip, false);
            Assert.NotEqual(VideoTypeSDK.VT_UNKNOWN, type);
            var file = new VideoJoin.VideoFile
            {
                FileName = Path.GetFileName(clip),
                VideoSize = ConfigCom.FileCountSize(new FileInfo(clip).Length),
                Resolution = detail.ImageSize.Width + "×" + detail.ImageSize.Height,
                TimeLength = StringUtil.SecondsChangeTohhmmss(detail.TotalSecond)
            };
            string cover = Path.Combine(covers, "2024-1-2-3-4-5-clip-imageback.jpg");
            using (System.Drawing.Bitmap first = new FirstFrameCapturer().GetFirstFrame(clip))
                first.Save(cover);

            Assert.Equal("320×240", file.Resolution);
            Assert.Equal("0:0:3", file.TimeLength);
            using (var picture = new System.Drawing.Bitmap(cover))
                Assert.True(picture.Width > 0 && picture.Height > 0);
        }

        [Fact]
        public void SettingsAreSavedAndReadBack()
        {
            // ConfigOperator.ExSaveCmd's writes (the command itself names the WPF Wizard, which Mono cannot load), then
            // the settings file and a new settings panel read them back.
            var config = new VideoJoin.ConfigOperator();
            string path = Path.Combine(folder, "out");
            config.VideoPath = path;
            config.IsResolution = false;
            VideoJoin.GlobalConfig.NomalConfig[VideoJoin.GlobalConfig.Param.VideoSavePath, false] = config.VideoPath;
            VideoJoin.GlobalConfig.NomalConfig[VideoJoin.GlobalConfig.Param.IsResolution, false] = config.IsResolution.ToString();

            var file = new ConfigManager(VideoJoin.GlobalConfig.NomalConfig.Filename);
            Assert.Equal(path, file[VideoJoin.GlobalConfig.Param.VideoSavePath]);
            Assert.Equal("False", file[VideoJoin.GlobalConfig.Param.IsResolution]);
            var again = new VideoJoin.ConfigOperator();
            Assert.Equal(path, again.VideoPath);
            Assert.False(again.IsResolution);
            Assert.True(again.IsWizard);
            VideoJoin.GlobalConfig.NomalConfig[VideoJoin.GlobalConfig.Param.IsResolution, false] = bool.TrueString;
        }

        [Fact]
        public void TheMainWindowDeclaresEveryNameItsGuideLooksUp()
        {
            // Window_Loaded starts the guide, whose Storyboards target textbrdTooltip1-4 in the window's scope: a name
            // missing there throws in Loaded. RunRightClick moves textbrdTooltip1 as a StackPanel.
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            var names = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Xaml", "VideoJoin", "MainWindow.xaml"))
                .Descendants().Where(e => e.Attribute(x + "Name") != null).ToDictionary(e => (string)e.Attribute(x + "Name"), e => e.Name.LocalName);
            foreach (string name in new[] { "tbxInstruction", "imgTooltip1", "imgTooltip3", "imgTooltip4", "Line3" }
                .Concat(Enumerable.Range(1, 4).SelectMany(i => new[] { "brdTooltip" + i, "textbrdTooltip" + i })))
                Assert.True(names.ContainsKey(name), name);
            Assert.Equal("StackPanel", names["textbrdTooltip1"]);
        }
    }
}
