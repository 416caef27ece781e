/*
 * Tests that make white pictures in a temporary folder, open them as PictureInfoEventArgs and draw
 * a rectangle and a text on a 541×428 picture box by sending it mouse events, then check the
 * stored figures, the saved images and the sample files. Show points the box's figure list at the
 * shown picture's own list, so later drawing lands in that picture's FigureStructList. Saving goes
 * through PicUtil.GetImage and the box's GetFigures. Samples are packed beside a picture under
 * Consts.RESULT_EXTENSION and read back by a new SampleInfoOperator or PictureInfoEventArgs built
 * from the picture path.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using BraviVel.Model.Common;
using Soft.Drawings;
using Soft.Utils;
using StructuredDataLib;
using TalvaFen;
using TalvaFen.Model;
using Xunit;

namespace BraviVel.Tests.Marker
{
    /// <summary>
    /// TalvaFen's jobs below its WPF window: MainWindowViewModel and ShapeCommandViewModel cannot load under Mono, so
    /// their calls into the plain classes and Soft.Drawings are made here in the same order, on a picture box of
    /// UCDisplayControl's size.
    /// </summary>
    public class MarkerTests : IDisposable
    {
        /// <summary>
        /// IsRed accepts this colour with room to spare, so JPEG compression and smoothed edges
        /// still count as red ink.
        /// </summary>
        private static readonly Color Red = Color.FromArgb(255, 39, 39);
        /// <summary>
        /// xunit makes a new instance for each test, so each test gets its own folder, created in
        /// the constructor.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "bvtest-" + Guid.NewGuid().ToString("N"));

        public MarkerTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // Deleting recursively removes every picture, sample and settings-named output a test
            // wrote under the folder.
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// The default 1082×856 is exactly twice the box's 541×428, which the save test relies on:
        /// box point 50 becomes picture point 100, and a 20-point font becomes 40.
        /// </summary>
        private string Picture(string name, ImageFormat format, int width = 1082, int height = 856)
        {
            string file = Path.Combine(_dir, name);
            using (var image = new Bitmap(width, height))
            {
                using (var g = Graphics.FromImage(image))
                    g.Clear(Color.White);
                image.Save(file, format);
            }
            return file;
        }

        // UCDisplayControl's box with its figure drawing started (ActiveFigure), then the toolbar's choice as
        // ShapeCommandViewModel.UpdateFigureInfo sets it (the font name from the language table is null here).
        private static PictureBox Box()
        {
            // Half the picture size in each dimension, so box coordinates scale by 2 to picture
            // coordinates.
            var pic = new PictureBox { Size = new Size(541, 428) };
            pic.FigureActive(null);
            return pic;
        }

        private static void Use(PictureBox pic, FigureEnum kind)
        {
            // Each call replaces the box's current figure settings, so a rectangle and then a text
            // need two calls.
            var info = new FigurePaintInfo { StyleOfFigure = kind };
            info.SetDrawPen(Red, 3);
            // The font keeps size 20 on the box; the save test checks that scaling its copies
            // leaves this 20 unchanged.
            info.SetTextFont(null, 20F);
            info.IfPaintOverflow = false;
            pic.SetCurrentFigureStruct(info);
        }

        private static void Mouse(PictureBox pic, string what, int x, int y)
        {
            // Calls Control's protected OnMouseDown, OnMouseMove or OnMouseUp, so the box's own
            // handlers run as for a single left click at (x, y); any word other than Down, Move or
            // Up finds no method and the Invoke call fails.
            typeof(Control).GetMethod("OnMouse" + what, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(pic, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        // A rectangle from (50,40) to (150,120) and the text "AB" at (300,300), drawn with the mouse.
        private static void DrawRectangleAndText(PictureBox pic)
        {
            Use(pic, FigureEnum.Quadrilateral);
            // Down, Move and Up in this order give the rectangle its start and end corners,
            // (50,40) and (150,120).
            Mouse(pic, "Down", 50, 40);
            Mouse(pic, "Move", 150, 120);
            Mouse(pic, "Up", 150, 120);
            Use(pic, FigureEnum.Text);
            Mouse(pic, "Down", 300, 300);
            Mouse(pic, "Up", 300, 300);
            // The text tool's click leaves exactly one TextBox on the box, and Single fails if
            // there are none or several; the tests later read "AB" from the stored text figure
            // after FigureEdit(false).
            pic.Controls.OfType<TextBox>().Single().Text = "AB";
            pic.FigureEdit(false);
        }

        // MainWindowViewModel.ImagesViewer_ImageChanged: the box takes the shown picture's own figure list.
        private static void Show(PictureBox pic, PictureInfoEventArgs e)
        {
            // Assigns the list itself, not a copy, so figures drawn afterwards are added to this
            // picture's list and stay there when another picture is shown.
            pic.GetFigureObject()._items = e.FigureStructList;
        }

        private static bool IsRed(Color c)
        {
            // Loose bounds on each channel, tolerant of compression and anti-aliasing.
            return c.R > 200 && c.G < 100 && c.B < 100;
        }

        [Fact]
        public void TwoPicturesAreOpenedAndTheFiguresStayWithThePictureTheyWereDrawnOn()
        {
            string[] files = { Picture("a.jpg", ImageFormat.Jpeg), Picture("b.png", ImageFormat.Png), Path.Combine(_dir, "notes.txt") };
            File.WriteAllText(files[2], "not a picture");
            // AddFiles skips what is no picture and numbers the others after those in the list.
            var opened = files.Where(PicUtil.IsPicture).Select((f, i) => new PictureInfoEventArgs(f) { PictureIndex = i }).ToList();
            // The index comes from Select after Where, so the skipped text file leaves the
            // pictures numbered 0 and 1.
            Assert.Equal(new[] { files[0], files[1] }, opened.Select(p => p.PicturePath));
            // Each opened picture carries its own sample object, so descriptions do not leak
            // between pictures.
            Assert.NotSame(opened[0].SampleInfoOperator.SampleObject, opened[1].SampleInfoOperator.SampleObject);

            var pic = Box();
            Show(pic, opened[0]);
            DrawRectangleAndText(pic);
            Show(pic, opened[1]);
            // The second picture starts with an empty list, so the box shows nothing drawn on the
            // first.
            Assert.Empty(pic.GetFigureStruct());
            Show(pic, opened[0]);

            // The Quadrilateral tool is stored as a Rectangle, with its points in box coordinates
            // as pressed and released.
            Assert.Equal(new[] { FigureEnum.Rectangle, FigureEnum.Text }, opened[0].FigureStructList.Select(f => f.StyleOfFigure).ToArray());
            Assert.Equal(new[] { new PointF(50, 40), new PointF(150, 120) }, opened[0].FigureStructList[0].AllPoints);
            Assert.Equal("AB", opened[0].FigureStructList[1].TextInfo);
            Assert.Empty(opened[1].FigureStructList);
        }

        [Fact]
        public void TheMarkedPictureIsSavedAtItsFullSizeAsJpgAndPng()
        {
            string file = Picture("a.png", ImageFormat.Png);
            var pic = Box();
            Show(pic, new PictureInfoEventArgs(file));
            DrawRectangleAndText(pic);

            // SaveCommand: copies of the figures, text fonts scaled from the box to the picture (1082 / 541 = 2).
            var figures = pic.GetFigureStruct().Select(f => f.Clone()).ToList();
            // Working on clones keeps the box's own text font at 20 while the saved copies get 20
            // × 1082 / 541 = 40.
            foreach (var f in figures.Where(f => f.IsFigureText))
                f.SetTextFont(f.GetTextFont().FontFamily.Name, f.GetTextFont().Size * 1082 / pic.Width);
            foreach (var format in new[] { ImageFormat.Jpeg, ImageFormat.Png })
            {
                string saved = Path.Combine(_dir, "marked." + (format == ImageFormat.Png ? "png" : "jpg"));
                using (var source = PicUtil.GetImage(file))
                using (var marked = pic.GetFigures(source, figures))
                    marked.Save(saved, format);

                using (var result = new Bitmap(saved))
                {
                    // The saved image has the picture's size, not the box's.
                    Assert.Equal(new Size(1082, 856), result.Size);
                    // The rectangle's left edge at x 100 (50 in the box), its inside untouched.
                    Assert.True(IsRed(result.GetPixel(100, 160)));
                    Assert.False(IsRed(result.GetPixel(200, 160)));
                    // The text from (600,600), in a font twice the box's: its red ink is taller than 20 pixels.
                    var ink = Enumerable.Range(590, 120).Where(y => Enumerable.Range(590, 200).Any(x => IsRed(result.GetPixel(x, y)))).ToList();
                    Assert.True(ink.Count > 0 && ink.Min() >= 598 && ink.Max() - ink.Min() > 20, string.Join(",", ink));
                }
            }
            // The box keeps its own figures and font.
            Assert.Equal(20F, pic.GetFigureStruct()[1].TextFontSize);
        }

        [Fact]
        public void SavingToTheLibraryWritesThePictureAndItsSampleWhichOpenWithItAgain()
        {
            string file = Picture("street.jpg", ImageFormat.Jpeg);
            var shown = new PictureInfoEventArgs(file);
            var pic = Box();
            Show(pic, shown);
            DrawRectangleAndText(pic);
            // These values are set on the shown picture's sample before saving, so reading them
            // back proves the sample file was written and found.
            shown.SampleInfoOperator.CarInfoOperator.CarNum = "A12345";
            shown.SampleInfoOperator.BasicInfoOperator.TargetName = "目标1";

            // SaveLibCommand: <DefaultDestDir>\Image\<time>_<name>.jpg from the marker's local settings in the program
            // folder, and the sample beside it under the result extension.
            string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Consts.LOCALCONFIGPATH.Replace('\\', '/'));
            Directory.CreateDirectory(Path.GetDirectoryName(config));
            // A UTF-16 key=value line naming the temporary folder as the destination, which
            // ConfigManager reads back on the next line.
            File.WriteAllText(config, "DefaultDestDir=" + _dir + "\r\n", Encoding.Unicode);
            // The second argument is the fallback used when the key is missing; here the file
            // supplies _dir, so pictures go under _dir's Image folder.
            string saveDir = new ConfigManager(config)["DefaultDestDir", AppDomain.CurrentDomain.BaseDirectory + @"\Results", false] + @"\Image";
            Directory.CreateDirectory(saveDir);
            string saved = string.Format(@"{0}\{1}_{2}.jpg", saveDir, DateTime.Now.ToString("yyyyMMddHHmmss"), Path.GetFileNameWithoutExtension(file));
            using (var source = PicUtil.GetImage(file))
            using (var marked = pic.GetFigures(source))
            using (var stream = File.Create(saved)) // GDI+ under Mono takes a path as it is, with its backslashes
                marked.Save(stream, ImageFormat.Jpeg);
            shown.SampleInfoOperator.SampleObject.SourceFileName = saved;
            // The sample file shares the saved picture's name with the result extension, which is
            // where opening the picture looks for it.
            Soft.Core.Serializer.PackFullPathFile(Path.ChangeExtension(saved, Consts.RESULT_EXTENSION), shown.SampleInfoOperator.SampleObject);

            string savedFile = Directory.GetFiles(Path.Combine(_dir, "Image"), "*_street.jpg").Single();
            using (var result = new Bitmap(savedFile))
                Assert.True(IsRed(result.GetPixel(100, 160)));
            // Opening the saved picture reads its sample back.
            var again = new PictureInfoEventArgs(savedFile);
            Assert.Equal("A12345", again.SampleInfoOperator.CarInfoOperator.CarNum);
            // TargetName was set through the basic panel but is read through the person panel: the
            // panels share one target name.
            Assert.Equal("目标1", again.SampleInfoOperator.ManInfoOperator.TargetName);
            Assert.Equal(savedFile, again.SampleInfoOperator.SampleObject.SourceFileName);
        }

        [Fact]
        public void ASampleIsDescribedThroughItsPanelsIntoOneSampleObjectAndBack()
        {
            var sample = new SampleInfoOperator();
            sample.BasicInfoOperator.TargetName = "嫌疑人";
            sample.BasicInfoOperator.OccurTime = "2017-08-30 15:30:07";
            sample.BasicInfoOperator.ImportantFeature = "左手纹身";
            sample.ManInfoOperator.GenderIndex = 1;
            sample.ManInfoOperator.HeightMin = 170;
            sample.ManInfoOperator.HeightMax = 180;
            sample.ManInfoOperator.IsWearGlasses = true;
            sample.CarInfoOperator.CarNum = "B67890";
            sample.CarInfoOperator.RayingPostionIndex = 2;
            sample.ThingInfoOperator.ThingTypeIndex = 3;
            sample.ThingInfoOperator.ThingPrice = 12000;

            var obj = sample.SampleObject;
            // ImportantFeature is stored as Features, RayingPostionIndex as CarIrradiatedSiteIndex
            // and ThingTypeIndex as ThingStyleIndex, as the assertions below show.
            Assert.Equal("左手纹身", obj.Features);
            Assert.Equal("嫌疑人", sample.ThingInfoOperator.TargetName);
            Assert.Equal(new[] { 1, 170, 180 }, new[] { obj.Manobj.GenderIndex, obj.Manobj.HeightMin, obj.Manobj.HeightMax });
            Assert.True(obj.Manobj.IsWearGlasses);
            Assert.Equal(2, obj.Carobj.CarIrradiatedSiteIndex);
            Assert.Equal(3, obj.Thingobj.ThingStyleIndex);

            string picture = Path.Combine(_dir, "p.jpg");
            Soft.Core.Serializer.PackFullPathFile(Path.ChangeExtension(picture, Consts.RESULT_EXTENSION), obj);
            // Built from the picture path, the operator reads the packed sample stored beside it
            // and sets SourceFileName to that picture path.
            var back = new SampleInfoOperator(picture);
            Assert.Equal("2017-08-30 15:30:07", back.BasicInfoOperator.OccurTime);
            Assert.Equal(180, back.ManInfoOperator.HeightMax);
            Assert.True(back.ManInfoOperator.IsWearGlasses);
            Assert.Equal("B67890", back.CarInfoOperator.CarNum);
            Assert.Equal(2, back.CarInfoOperator.RayingPostionIndex);
            Assert.Equal(12000, back.ThingInfoOperator.ThingPrice);
            Assert.Equal(picture, back.SampleObject.SourceFileName);
            // The option lists come from NPWinFormControl's enums, which no file of the repo fills.
            Assert.Empty(back.CarInfoOperator.CarModelList);
        }

        [Fact]
        public void TheShoeColourIsKeptApartFromTheSkinColour()
        {
            var sample = new SampleInfoOperator();
            // Two different indices, so a stored value going to the wrong field would show in
            // either assertion.
            sample.ManInfoOperator.SkinColorIndex = 2;
            sample.ManInfoOperator.ShoesColorIndex = 5;

            string picture = Path.Combine(_dir, "p.jpg");
            Soft.Core.Serializer.PackFullPathFile(Path.ChangeExtension(picture, Consts.RESULT_EXTENSION), sample.SampleObject);
            var back = new SampleInfoOperator(picture);
            Assert.Equal(2, back.ManInfoOperator.SkinColorIndex);
            Assert.Equal(5, back.ManInfoOperator.ShoesColorIndex);
        }

        [Fact]
        public void ASampleGoesThroughTheRuntimeSerializerWithItsPersonThingAndCar()
        {
            var sample = new SampleObject("p.jpg");
            sample.Manobj.HeightMax = 180;
            using (var stream = new MemoryStream())
            {
                // The round trip needs SampleObject and its person object to be serializable by
                // BinaryFormatter.
                new BinaryFormatter().Serialize(stream, sample);
                stream.Position = 0;
                Assert.Equal(180, ((SampleObject)new BinaryFormatter().Deserialize(stream)).Manobj.HeightMax);
            }
        }

        [Fact]
        public void APictureWhoseSampleFileIsUnreadableIsDescribedAfresh()
        {
            string picture = Picture("street.jpg", ImageFormat.Jpeg);
            // A sample file that cannot be read; the operator still starts a fresh sample, and the
            // panel edits reach its SampleObject.
            File.WriteAllText(Path.ChangeExtension(picture, Consts.RESULT_EXTENSION), "not a sample");

            var shown = new PictureInfoEventArgs(picture);
            shown.SampleInfoOperator.ManInfoOperator.HeightMax = 180;
            Assert.Equal(180, shown.SampleInfoOperator.SampleObject.Manobj.HeightMax);
        }
    }
}
