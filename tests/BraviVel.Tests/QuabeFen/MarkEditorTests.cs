using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Soft.Core;
using Soft.Drawings;
using Soft.Utils;
using Soft.VideoBase;
using VideoEditCommon;
using Xunit;

namespace BraviVel.Tests.QuabeFen
{
    /// <summary>
    /// The mark editor's jobs below its WPF screens, which do not load under Mono (their view models take IWindow, whose
    /// WindowState is WPF): marks drawn with Soft.Drawings on the display's picture box and kept as
    /// OperationViewModel.AddMarkCommand keeps them, the export as VideoMarkMergerVideoModel builds its encoder and
    /// Start(args) wires it into the transcoder, the time stamp's placement, and Local's config.xml.
    /// </summary>
    public class MarkEditorTests : IDisposable
    {
        private const int Width = 320, Height = 240, Frames = 50, BoxWidth = 640, BoxHeight = 480;
        private static readonly DateTime Date = new DateTime(2020, 1, 2, 3, 4, 5);
        private static readonly Color Red = Color.FromArgb(255, 39, 39);

        private readonly string folder = Path.Combine(Path.GetTempPath(), "bvmark-" + Guid.NewGuid().ToString("N"));
        private readonly bool showTime = Local.IsShowAdjustTime;
        private readonly int osdHeight = Local.OsdHeight, osdLeft = Local.OsdLeft;

        private string Clip => Path.Combine(folder, "clip.avi");

        public MarkEditorTests()
        {
            Directory.CreateDirectory(folder);
            // 2 s at 25 fps of plain grey with a 2-pixel checkerboard at (200, 100), 80x80, for the mosaic.
            Run("ffmpeg", "-v error -f lavfi -i \"color=c=0x808080:s=320x240:r=25:d=2,format=yuv420p[bg];color=c=white:s=80x80:r=25:d=2,"
                + "format=yuv420p,geq=lum='if(mod(floor(X/2)+floor(Y/2)\\,2)\\,235\\,16)':cb=128:cr=128[p];[bg][p]overlay=200:100\" "
                + "-c:v mpeg4 -q:v 2 \"" + Clip + "\"");
        }

        public void Dispose()
        {
            Local.IsShowAdjustTime = showTime;
            Local.OsdHeight = osdHeight;
            Local.OsdLeft = osdLeft;
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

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

        /// <summary>Frame n of a file as ffmpeg decodes it: B, G, R bytes row by row.</summary>
        private static byte[] Frame(string file, int n)
        {
            return Run("ffmpeg", "-v error -i \"" + file + "\" -vf \"select=eq(n\\," + n + ")\" -vsync 0 -frames:v 1 -f rawvideo -pix_fmt bgr24 -");
        }

        private static int FrameCount(string file)
        {
            return int.Parse(System.Text.Encoding.ASCII.GetString(Run("ffprobe",
                "-v quiet -count_frames -select_streams v:0 -show_entries stream=nb_read_frames -of csv=p=0 \"" + file + "\"")).Trim());
        }

        private static bool IsRed(byte[] frame, int x, int y)
        {
            int i = (y * Width + x) * 3;
            return frame[i + 2] > 150 && frame[i + 1] < 100 && frame[i] < 100;
        }

        /// <summary>Whether the frame has a red vertical line at x (give or take a pixel) halfway down the rectangles.</summary>
        private static bool RedLineAt(byte[] frame, int x)
        {
            return Enumerable.Range(x - 1, 3).Any(c => IsRed(frame, c, 35));
        }

        /// <summary>Mean difference of horizontal neighbours in the checkerboard's square: high for the board, low once pixelated.</summary>
        private static double Roughness(byte[] frame)
        {
            long sum = 0;
            for (int y = 104; y < 176; y++)
                for (int x = 204; x < 275; x++)
                    sum += Math.Abs(frame[(y * Width + x) * 3 + 1] - frame[(y * Width + x + 1) * 3 + 1]);
            return sum / (72.0 * 71);
        }

        /// <summary>Pixels of the time stamp's band (rows 0-39, columns 0-239) that differ clearly between two frames.</summary>
        private static int StampChanges(byte[] a, byte[] b)
        {
            int count = 0;
            for (int y = 0; y < 40; y++)
                for (int x = 0; x < 240; x++)
                    if (Math.Abs(a[(y * Width + x) * 3 + 1] - b[(y * Width + x) * 3 + 1]) > 60)
                        count++;
            return count;
        }

        /// <summary>The display's picture box, twice the video's size, with drawing switched on as DisplayControl does.</summary>
        private static PictureBox Display()
        {
            var pic = new PictureBox { Size = new Size(BoxWidth, BoxHeight) };
            pic.FigureActive(null);
            return pic;
        }

        /// <summary>Draws a figure with the left mouse button, the toolbar set as FigureShapeViewModel.UpdateFigureInfo sets it.</summary>
        private static void Draw(PictureBox pic, FigureEnum kind, Rectangle r)
        {
            var info = new FigurePaintInfo { StyleOfFigure = kind };
            info.SetDrawPen(Red, 3);
            info.IfPaintOverflow = false;
            pic.SetCurrentFigureStruct(info);
            foreach (var step in new[] { Tuple.Create("Down", r.Location), Tuple.Create("Move", new Point(r.Right, r.Bottom)), Tuple.Create("Up", new Point(r.Right, r.Bottom)) })
                typeof(Control).GetMethod("OnMouse" + step.Item1, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(pic, new object[] { new MouseEventArgs(MouseButtons.Left, 1, step.Item2.X, step.Item2.Y, 0) });
        }

        /// <summary>As AddMarkCommand: the box's figures copied into a mark of the frame, piece 0 kept in frame order.</summary>
        private static void AddMark(FrameMarkCollection marks, PictureBox pic, int frame)
        {
            var figures = new List<FigurePaintInfo>();
            figures.AddRange(pic.GetFigureObject().Items);
            marks.FPiece[0].FMarks.Add(new FrameMark { FrameNumber = frame, ShapeList = figures });
            marks.FPiece[0].FMarks.Sort(new FrameMarkCompare());
            pic.FigureClear();
        }

        /// <summary>A collection as OperationViewModel makes it: one piece, named "1".</summary>
        private static FrameMarkCollection NewMarks()
        {
            var marks = new FrameMarkCollection();
            marks.FPiece.Add(new FramePiece { PieceName = "1" });
            return marks;
        }

        /// <summary>
        /// The export of the whole clip: the arguments as GetVideoMarkMergerArgs gives them outside section editing (start
        /// and end 0), the encoder as VideoMarkMergerVideoModel's constructor makes it and Start(args) sets it up.
        /// </summary>
        private string Export(FrameMarkCollection marks, string name)
        {
            var args = new VideoMarkMergerEventArgs(Clip, Path.Combine(folder, name), Width, Height, BoxWidth, BoxHeight, marks, new RenderParams(), 25f)
                { StartPosition = 0, EndPosition = 0 };
            var encoder = new VideoMarkFrameEncoder(Date) { OsdHeight = Local.OsdHeight, OsdLeft = Local.OsdLeft };
            encoder.ControlHeight = args.ControlH;
            encoder.ControlWidth = args.ControlW;
            encoder.VideoHeight = args.VideoH;
            encoder.VideoWidth = args.VideoW;
            encoder.Frate = args.Frate;
            encoder.Collection = args.MarkCollection;
            encoder.RenderParams = args.RenderParams;
            var transcoder = new VideoTranscoder(args.SouceUrl, args.TargetUrl, TranscoderType.Normal, true)
                { StartPosition = args.StartPosition, EndPosition = args.EndPosition };
            transcoder.SetFrameEncoder(encoder);
            var completed = new ManualResetEvent(false);
            transcoder.Completed += (s, e) => completed.Set();
            // Started off xunit's synchronization context, which the transcoder's AsyncOperation would hold open.
            Assert.True(Task.Run(() => transcoder.Start()).Result);
            Assert.True(completed.WaitOne(60000), "no Completed");
            transcoder.Dispose();
            return args.TargetUrl;
        }

        [Fact]
        public void ExportBurnsInTheMarksAtTheirFramesAndMovesThemInBetween()
        {
            Local.IsShowAdjustTime = true;
            Local.OsdHeight = 4;
            Local.OsdLeft = 10;
            var pic = Display();
            var marks = NewMarks();
            // Frame 40 first: the marks are kept in frame order whatever order they are added in.
            Draw(pic, FigureEnum.Quadrilateral, new Rectangle(200, 40, 40, 60));
            Draw(pic, FigureEnum.Mosaic, new Rectangle(400, 200, 160, 160));
            AddMark(marks, pic, 40);
            Draw(pic, FigureEnum.Quadrilateral, new Rectangle(40, 40, 40, 60));
            Draw(pic, FigureEnum.Mosaic, new Rectangle(400, 200, 160, 160));
            AddMark(marks, pic, 10);
            Assert.Equal(new[] { 10, 40 }, marks.FPiece[0].FMarks.Select(m => m.FrameNumber));

            string output = Export(marks, "marked.mp4");

            Assert.Equal(Frames, FrameCount(output));
            byte[] before = Frame(output, 5), first = Frame(output, 10), middle = Frame(output, 25), last = Frame(output, 40), after = Frame(output, 45);
            // The rectangle's left edge, halved from the box to the video: x 20 at frame 10, 100 at frame 40, 60 halfway (20 wide).
            Assert.True(RedLineAt(first, 20) && !RedLineAt(first, 60));
            Assert.True(RedLineAt(middle, 60) && !RedLineAt(middle, 20) && !RedLineAt(middle, 100));
            Assert.True(RedLineAt(last, 100) && !RedLineAt(last, 60));
            Assert.False(new[] { 20, 60, 100 }.Any(x => RedLineAt(before, x) || RedLineAt(after, x)));
            // The checkerboard is pixelated from the first mark to the last, and only there.
            Assert.True(Roughness(before) > 80 && Roughness(after) > 80);
            Assert.True(new[] { first, middle, last }.All(f => Roughness(f) < 40));
            // The time stamp counts whole seconds from the start date: frames 0 and 1 show 03:04:05, frame 25 03:04:06.
            Assert.True(StampChanges(before, Frame(Clip, 5)) > 50);
            Assert.True(StampChanges(Frame(output, 0), Frame(output, 1)) < 10);
            Assert.True(StampChanges(Frame(output, 24), Frame(output, 25)) > 10);
        }

        [Fact]
        public void ExportWithoutAPairOfMarksWritesTheClipAsItIs()
        {
            // Without marks (the editor's own question "是否不设置标记进行修改?" answered yes) and with a single mark, whose
            // figures have no later mark to move to, nothing is burned in.
            Local.IsShowAdjustTime = false;
            var single = NewMarks();
            var pic = Display();
            Draw(pic, FigureEnum.Quadrilateral, new Rectangle(40, 40, 40, 60));
            Draw(pic, FigureEnum.Mosaic, new Rectangle(400, 200, 160, 160));
            AddMark(single, pic, 10);
            foreach (var marks in new[] { NewMarks(), single })
            {
                string output = Export(marks, Guid.NewGuid().ToString("N") + ".mp4");
                Assert.Equal(Frames, FrameCount(output));
                byte[] frame = Frame(output, 10);
                Assert.False(RedLineAt(frame, 20));
                Assert.True(Roughness(frame) > 60);
                Assert.True(StampChanges(frame, Frame(Clip, 10)) < 10);
            }
        }

        [Fact]
        public void ExportIntoAFolderGivenWithBackslashesLandsThere()
        {
            // OperationViewModel.GetTargetUrl joins the settings' folder and the name with "\\", as on Windows.
            string time = DateTime.Now.ToFileTime().ToString();
            Export(NewMarks(), string.Format("{0}\\{1}_{2}.mp4", folder, "clip", time));
            Assert.Equal(Frames, FrameCount(Path.Combine(folder, "clip_" + time + ".mp4")));
        }

        /// <summary>Rows and columns of the frame's dark (stamp) pixels.</summary>
        private static Rectangle Stamp(Bitmap frame)
        {
            int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
            for (int y = 0; y < frame.Height; y++)
                for (int x = 0; x < frame.Width; x++)
                    if (frame.GetPixel(x, y).G < 60)
                    {
                        left = Math.Min(left, x);
                        top = Math.Min(top, y);
                        right = Math.Max(right, x);
                        bottom = Math.Max(bottom, y);
                    }
            return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
        }

        [Fact]
        public void TimeStampIsBurnedInWhereThePreviewPlacedItAndKeptInTheFrame()
        {
            // DateTimePreviewViewModel's OK saves the stamp's place as Local.OsdLeft and OsdHeight (its top), which the
            // export's encoder takes; a place past the frame's right or bottom edge is pulled back inside.
            Local.IsShowAdjustTime = true;
            var placements = new[] { new Point(100, 150), new Point(300, 500) };
            var stamps = new List<Rectangle>();
            foreach (var place in placements)
            {
                Local.OsdLeft = place.X;
                Local.OsdHeight = place.Y;
                var encoder = new VideoMarkFrameEncoder(Date) { OsdHeight = Local.OsdHeight, OsdLeft = Local.OsdLeft };
                encoder.VideoWidth = Width;
                encoder.VideoHeight = Height;
                encoder.Frate = 25;
                encoder.Collection = NewMarks();
                encoder.RenderParams = new RenderParams();
                using (var grey = new Bitmap(Width, Height, PixelFormat.Format24bppRgb))
                {
                    using (var g = Graphics.FromImage(grey))
                        g.Clear(Color.FromArgb(128, 128, 128));
                    var context = new FrameEncoderContext(FrameData.FromBitmap(grey));
                    encoder.PreEncoderFrame(context);
                    Assert.True(context.Handled);
                    stamps.Add(Stamp(context.Bitmap));
                    context.Dispose();
                }
            }
            Rectangle placed = stamps[0], pulled = stamps[1];
            Assert.InRange(placed.Left - 100, 0, 4);
            Assert.InRange(placed.Top - 150, 0, 10);
            Assert.True(placed.Width > 100 && placed.Height > 8, placed.ToString());
            // Pulled back 2 pixels from the right edge and 10 plus a line from the bottom: the whole text inside.
            Assert.InRange(Width - pulled.Right, 2, 8);
            Assert.InRange(Height - pulled.Bottom, 10, 22);
            Assert.Equal(placed.Size, pulled.Size);
        }

        [Fact]
        public void SettingsAreWrittenToConfigXmlAndReadBack()
        {
            // ConfigWindwoViewModel.Confirm's writes: the output folder under the name Local.Videofolder reads, the flags and
            // the stamp height through Local; a new reader of the file (the next start) finds them.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.xml");
            string folderBefore = Local.Videofolder;
            bool tipBefore = Local.ShowTip, sectionBefore = Local.IsSectionViodeEdit;
            try
            {
                Local.Config["VideoFolder"] = Path.Combine(folder, "Videos");
                Local.ShowTip = false;
                Local.IsSectionViodeEdit = false;
                Local.OsdHeight = 33;
                Assert.Equal(Path.Combine(folder, "Videos"), Local.Videofolder);
                var again = new KeyValueConfig(file);
                Assert.Equal(Path.Combine(folder, "Videos"), again["VideoFolder"]);
                Assert.Equal("False", again["ShowTip"]);
                Assert.Equal("False", again["IsSectionViodeEdit"]);
                Assert.Equal("33", again["OsdHeight"]);
                Assert.Equal("3", again["PreviewSeconds"]);
                Assert.Equal(3, Local.PreviewSeconds);
            }
            finally
            {
                Local.Config["VideoFolder"] = folderBefore;
                Local.ShowTip = tipBefore;
                Local.IsSectionViodeEdit = sectionBefore;
            }
        }

        [Fact]
        public void AddedMarkKeepsItsFrameAndThumbnailAndDeletingRemovesIt()
        {
            // AddMarkCommand's files: the paused frame (the box's background) as a PNG, and an 80x80 JPEG thumbnail of it
            // with the figures drawn on, made from the PNG; deleting a listed mark removes the first mark of its frame.
            var pic = Display();
            pic.BackgroundImage = new Bitmap(Width, Height);
            using (var g = Graphics.FromImage(pic.BackgroundImage))
                g.Clear(Color.FromArgb(128, 128, 128));
            var marks = NewMarks();
            Draw(pic, FigureEnum.FILLEDRECTANGLE, new Rectangle(0, 0, Width, Height));
            string png = Path.Combine(folder, Guid.NewGuid() + ".png"), thumbnail = Path.Combine(folder, Guid.NewGuid() + ".png");
            pic.BackgroundImage.Save(png, ImageFormat.Png);
            using (var bmp = PicUtil.GetImage(png))
            using (Image img = pic.GetFigures(bmp).GetThumbnailImage(80, 80, null, IntPtr.Zero))
                img.Save(thumbnail, ImageFormat.Jpeg);
            AddMark(marks, pic, 30);

            using (var frame = new Bitmap(png))
            using (var thumb = new Bitmap(thumbnail))
            {
                Assert.Equal(new Size(Width, Height), frame.Size);
                Assert.Equal(128, frame.GetPixel(40, 40).G);
                Assert.Equal(new Size(80, 80), thumb.Size);
                // The filled rectangle covered the box's top-left quarter: the thumbnail's, not its other corner.
                Assert.True(thumb.GetPixel(10, 10).R > 200 && thumb.GetPixel(10, 10).G < 90);
                Assert.True(Math.Abs(thumb.GetPixel(70, 70).R - 128) < 20);
            }
            Draw(pic, FigureEnum.Quadrilateral, new Rectangle(40, 40, 40, 60));
            AddMark(marks, pic, 12);
            Assert.Equal(new[] { 12, 30 }, marks.FPiece[0].FMarks.Select(m => m.FrameNumber));
            Assert.Equal(new[] { 12, 30 }, new[] { marks.FPiece[0].GetMinFrame(), marks.FPiece[0].GetMaxFrame() });

            // MarkViewControl_ItemDeleted for the listed mark of frame 12.
            marks.FPiece[0].FMarks.Remove(marks.FPiece[0].FMarks.First(m => m.FrameNumber == 12));
            Assert.Equal(new[] { 30 }, marks.FPiece[0].FMarks.Select(m => m.FrameNumber));
            Assert.Equal(FigureEnum.FILLEDRECTANGLE, marks.FPiece[0].FMarks[0].ShapeList.Single().StyleOfFigure);
        }

        /// <summary>DisplayControl as the shape bar sees it: its picture box.</summary>
        private class BoxDisplay : IDisplayControl
        {
            public BoxDisplay(PictureBox image) { Image = image; }
            public event EventHandler<VideoAddedEventArgs> VideoAdded { add { } remove { } }
            public PictureBox Image { get; }
            public bool IsShowBackImage { get; set; }
            public IntPtr Wndhandle => IntPtr.Zero;
            public void ActiveFigure() { }
            public void CloseFigure() { }
            public void SetDisplayAspectRatio(double aspectRatio) { }
            public void ResetNormalDisplay() { }
        }

        [Fact]
        public void TheShapeBarsUndoRemovesTheLastFigure()
        {
            var pic = Display();
            var bar = new FigureShapeViewModel(new BoxDisplay(pic));
            Draw(pic, FigureEnum.Quadrilateral, new Rectangle(40, 40, 40, 60));
            Draw(pic, FigureEnum.Quadrilateral, new Rectangle(200, 40, 40, 60));

            bar.RevokeCmd.Execute(null);

            Assert.Equal(new[] { new PointF(40, 40), new PointF(80, 100) }, pic.GetFigureStruct().Single().AllPoints);
        }

        [Fact]
        public void TheHintsContainersDeclareEveryNameTheWizardLooksUp()
        {
            // Opening a video (RunUsing), a mouse-up on the picture (RunAddMark) and the end of an export (Run, RunSave)
            // begin Storyboards on these names in VideoContainer's and OperationControl's scope: a missing one throws.
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            Func<string, string[]> names = view => XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Xaml", "QuabeFen", view))
                .Descendants().Select(e => (string)e.Attribute(x + "Name")).Where(n => n != null).ToArray();
            Assert.Subset(new HashSet<string>(names("VideoContainer.xaml")),
                new HashSet<string> { "usingXImage", "usingYImage", "usingTextImage", "addMarkImage", "usingMarkTextImage" });
            Assert.Subset(new HashSet<string>(names("OperationControl.xaml")),
                new HashSet<string> { "completedXImage", "completedYImage", "saveVideoImage", "saveVideoTextImage" });
        }
    }
}
