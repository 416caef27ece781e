/*
 * Exercises the figure-drawing extension methods on a PictureBox the way a user would.
 * FigureActive attaches drawing, SetCurrentFigureStruct picks the tool and pen, and Control's
 * protected OnMouseDown, OnMouseMove and OnMouseUp are invoked by reflection to draw. Each test
 * then reads back the figure list, the selection, a move with undo, clearing, rescaling with the
 * box, and rendering onto a larger image through GetFigures. Every box starts at 200x100, so box
 * coordinates scale to an image by the ratio of the image size to the box size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Soft.Drawings;
using Xunit;

namespace BraviVel.Tests.Drawings
{
    /// <summary>
    /// Drives a PictureBox as TalvaFen's UCDisplayControl and QuabeFen's DisplayControl do: FigureActive, then the
    /// toolbar's SetCurrentFigureStruct, then left-button mouse down, moves and up raised on the box.
    /// </summary>
    public class DrawingTests
    {
        /// <summary>
        /// Pixel checks compare ToArgb values against this exact colour.
        /// </summary>
        private static readonly Color Red = Color.FromArgb(255, 39, 39);

        /// <summary>
        /// FigureActive runs before the first Use, because the tool is set on a box already made
        /// ready for drawing.
        /// </summary>
        private static PictureBox Box(FigureEnum kind)
        {
            var pic = new PictureBox { Size = new Size(200, 100) };
            pic.FigureActive(null);
            Use(pic, kind);
            return pic;
        }

        // As ShapeCommandViewModel.UpdateFigureInfo and FigureShapeViewModel.UpdateFigureInfo build it.
        private static void Use(PictureBox pic, FigureEnum kind)
        {
            // Red pen of width 3 and a size-20 font with no family given; overflow painting is
            // turned off.
            var info = new FigurePaintInfo { StyleOfFigure = kind };
            info.SetDrawPen(Red, 3);
            info.SetTextFont(null, 20F);
            info.IfPaintOverflow = false;
            pic.SetCurrentFigureStruct(info);
        }

        private static void Mouse(PictureBox pic, string what, Point p)
        {
            // The handlers are protected on Control, hence reflection; what must be "Down", "Move"
            // or "Up", and every event is a single left-button click.
            typeof(Control).GetMethod("OnMouse" + what, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(pic, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
        }

        /// <summary>
        /// Press at the first point, move through each later point, release at the last; with two
        /// points there is exactly one move.
        /// </summary>
        private static void Drag(PictureBox pic, params Point[] points)
        {
            Mouse(pic, "Down", points[0]);
            foreach (var p in points.Skip(1))
                Mouse(pic, "Move", p);
            Mouse(pic, "Up", points[points.Length - 1]);
        }

        private static PointF[] Points(FigurePaintInfo f)
        {
            // ToArray takes a snapshot of the points, so later edits to the figure do not change
            // what is compared.
            return f.AllPoints.ToArray();
        }

        [Fact]
        public void EachToolbarKindIsDrawnAndComesBackAsItsPaintInfo()
        {
            var pic = Box(FigureEnum.None);
            foreach (var name in new[] { "Ellipse", "Quadrilateral", "Pen", "StraightLine", "ArrowLine", "Mosaic", "FILLEDRECTANGLE" })
            {
                var kind = (FigureEnum)Enum.Parse(typeof(FigureEnum), name);
                pic.FigureClear();
                Use(pic, kind);
                // Dragging from bottom-right to top-left gives bounds starting at (100,50) with
                // size 150-100=50 by 80-50=30.
                Drag(pic, new Point(150, 80), new Point(120, 60), new Point(100, 50));
                var f = pic.GetFigureStruct().Single();
                Assert.Equal(kind, f.StyleOfFigure);
                Assert.Equal(Red, f.GetDrawPen().Color);
                Assert.Equal(new RectangleF(100, 50, 50, 30), new RectangleF(f.leftTopPoint, new SizeF(f.GetRealWidth, f.GetRealHeight)));
                // Lines keep their direction; areas are turned to top-left, bottom-right, as the video export reads them.
                var expected = kind == FigureEnum.Pen ? new[] { new PointF(150, 80), new PointF(150, 80), new PointF(120, 60), new PointF(100, 50) }
                    : kind == FigureEnum.StraightLine || kind == FigureEnum.ArrowLine ? new[] { new PointF(150, 80), new PointF(100, 50) }
                    : new[] { new PointF(100, 50), new PointF(150, 80) };
                // For Pen the press point is stored twice before the moves, and the release at
                // (100,50) adds no extra point.
                Assert.Equal(expected, Points(f));
            }
            // The toolbar's "Quadrilateral" is the figure the export looks up as Rectangle.
            Assert.Equal(FigureEnum.Rectangle, FigureEnum.Quadrilateral);

            Use(pic, FigureEnum.Text);
            // A press and release with the Text tool places the text figure at (20,30), selects it
            // and adds an editing TextBox; FigureEdit(false) then commits that box's text and
            // removes it.
            Mouse(pic, "Down", new Point(20, 30));
            Mouse(pic, "Up", new Point(20, 30));
            Assert.True(pic.GetSelectFigureStruct().IsFigureText);
            pic.Controls.OfType<TextBox>().Single().Text = "车牌";
            pic.FigureEdit(false);
            var text = pic.GetFigureStruct().Last();
            Assert.Equal("车牌", text.TextInfo);
            Assert.Equal(new PointF(20, 30), text.leftTopPoint);
            Assert.True(text.Width > 0 && text.Height > 0);
            Assert.Empty(pic.Controls);
        }

        [Fact]
        public void ASelectedFigureMovesAsACopyAndUndoPutsItBack()
        {
            var pic = Box(FigureEnum.Quadrilateral);
            Drag(pic, new Point(20, 20), new Point(60, 50));
            // As OperationViewModel.AddMarkCommand keeps the frame's figures.
            var mark = new List<FigurePaintInfo>(pic.GetFigureObject().Items);
            pic.GetFigureObject().IsModiffy = false;

            Use(pic, FigureEnum.Pointer);
            // A press at (40,35), inside the rectangle (20,20)-(60,50) but away from its edges,
            // selects nothing.
            Drag(pic, new Point(40, 35), new Point(45, 40));
            Assert.Null(pic.GetSelectFigureStruct());

            // A press on the left edge at x=20 selects the rectangle. The drag offset (50-20,
            // 45-35) = (30,10) moves (20,20)-(60,50) to (50,30)-(90,60), stored as a new object
            // while mark[0] keeps the old points.
            Drag(pic, new Point(20, 35), new Point(35, 40), new Point(50, 45));
            var moved = pic.GetSelectFigureStruct();
            Assert.Same(moved, pic.GetFigureStruct().Single());
            Assert.Equal(new[] { new PointF(50, 30), new PointF(90, 60) }, Points(moved));
            Assert.Equal(new[] { new PointF(20, 20), new PointF(60, 50) }, Points(mark[0]));
            Assert.True(pic.GetFigureModdifyFlag());

            // RestoreFigure puts back the very object kept in mark.
            pic.RestoreFigure();
            Assert.Same(mark[0], pic.GetFigureStruct().Single());
        }

        [Fact]
        public void ClearEmptiesTheBoxButNotThePicturesOwnList()
        {
            var pic = Box(FigureEnum.Ellipse);
            var pictureList = new List<FigurePaintInfo>();
            // The box's figure list is replaced with an outside list, so drawing adds into
            // pictureList.
            pic.GetFigureObject()._items = pictureList;
            Drag(pic, new Point(20, 20), new Point(60, 50));
            Assert.Single(pictureList);

            // Clearing empties the box's own figures and selection, yet pictureList still holds
            // its one figure.
            pic.FigureClear();
            Assert.Empty(pic.GetFigureStruct());
            Assert.Null(pic.GetSelectFigureStruct());
            Assert.Single(pictureList);
        }

        [Fact]
        public void FiguresFollowTheBoxSizeAndAreDrawnAtTheImagesFullSize()
        {
            var pic = Box(FigureEnum.FILLEDRECTANGLE);
            Drag(pic, new Point(20, 20), new Point(60, 40));
            // UCDisplayControl's zoom: the box grows, every figure is reset to the new size.
            pic.Size = new Size(400, 200);
            foreach (var f in pic.GetFigureStruct())
                pic.GetFigureObject().ResetFigureSize(f);
            Assert.Equal(new[] { new PointF(40, 40), new PointF(120, 80) }, Points(pic.GetFigureStruct()[0]));

            using (var image = new Bitmap(800, 400))
            {
                using (var g = Graphics.FromImage(image))
                    g.Clear(Color.White);
                // The 800x400 image is twice the 400x200 box, so the rectangle covers
                // (80,80)-(240,160); (160,120) lies inside it, while (70,70) and (300,200) lie
                // outside. Passing an empty list draws nothing, and the source image stays white,
                // so GetFigures paints onto a new bitmap.
                using (var full = (Bitmap)pic.GetFigures(image))
                using (var none = (Bitmap)pic.GetFigures(image, new List<FigurePaintInfo>()))
                {
                    Assert.Equal(image.Size, full.Size);
                    Assert.Equal(Red.ToArgb(), full.GetPixel(160, 120).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), full.GetPixel(70, 70).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), full.GetPixel(300, 200).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), none.GetPixel(160, 120).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), image.GetPixel(160, 120).ToArgb());
                }
            }
            // Rendering leaves the figure's box coordinates untouched.
            Assert.Equal(new PointF(40, 40), pic.GetFigureStruct()[0].AllPoints[0]);
        }

        [Fact]
        public void AMosaicPixelatesOnlyItsArea()
        {
            var pic = Box(FigureEnum.Mosaic);
            Drag(pic, new Point(40, 20), new Point(120, 80));
            using (var image = new Bitmap(400, 200))
            {
                // A checkerboard makes every pair of horizontal neighbours differ, so any area
                // left unpixelated shows up as neighbours that still differ.
                for (int x = 0; x < image.Width; x++)
                    for (int y = 0; y < image.Height; y++)
                        image.SetPixel(x, y, (x + y) % 2 == 0 ? Color.Black : Color.White);
                using (var result = (Bitmap)pic.GetFigures(image))
                {
                    // The area is (80,40)-(240,160) in the image, in blocks of 12 box pixels = 24 image pixels.
                    int block = result.GetPixel(82, 42).ToArgb();
                    // A 20x20 square at the corner of the first block must be a single colour.
                    for (int x = 82; x < 102; x++)
                        for (int y = 42; y < 62; y++)
                            Assert.Equal(block, result.GetPixel(x, y).ToArgb());
                    // Pixels outside the area, including just right of its edge at x=240, still
                    // alternate.
                    Assert.NotEqual(result.GetPixel(10, 10).ToArgb(), result.GetPixel(11, 10).ToArgb());
                    Assert.NotEqual(result.GetPixel(241, 100).ToArgb(), result.GetPixel(242, 100).ToArgb());
                }
            }
        }

        [Fact]
        public void ADragWithNoSizeAddsNothingAndOnePastTheEdgeStopsThere()
        {
            var pic = Box(FigureEnum.Quadrilateral);
            // None of these adds a figure: a zero-size drag, a rectangle only 1 pixel high, a
            // 1-pixel line, or a text press with no release committed while empty.
            Drag(pic, new Point(30, 30), new Point(30, 30));
            Drag(pic, new Point(30, 30), new Point(80, 31));
            Use(pic, FigureEnum.StraightLine);
            Drag(pic, new Point(30, 30), new Point(31, 30));
            Use(pic, FigureEnum.Text);
            Mouse(pic, "Down", new Point(30, 30));
            pic.FigureEdit(false);
            Assert.Empty(pic.GetFigureStruct());

            Use(pic, FigureEnum.Ellipse);
            // The release at (260,130) lies past the 200x100 box, so the end point stops at the
            // last pixel, (199,99).
            Drag(pic, new Point(150, 80), new Point(260, 130));
            Assert.Equal(new[] { new PointF(150, 80), new PointF(199, 99) }, Points(pic.GetFigureStruct().Single()));
        }
    }
}
