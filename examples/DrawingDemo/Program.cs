/*
 * Lets the user mark a picture with figures through the Soft.Drawings extensions on a PictureBox.
 * Radio buttons pass a new style to the box for each figure kind, while plain buttons undo, clear,
 * or save the marked picture. FigureActive must run before the other calls, because they do
 * nothing on a box where it has not started.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Soft.Drawings;

namespace DrawingDemo
{
    /// <summary>
    /// Draw figures with the left mouse button on a picture (the file given as argument, else a made one).
    /// The buttons are the marking toolbar's: figure kind, undo, clear; Save writes marked.png at the picture's size.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Image picture = args.Length > 0 ? Image.FromFile(args[0]) : MakePicture();
            var pic = new PictureBox { Dock = DockStyle.Fill, BackgroundImage = picture, BackgroundImageLayout = ImageLayout.Stretch };
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            var form = new Form { Text = "Soft.Drawings", ClientSize = new Size(1000, 640) };
            // WinForms docks the control added last first, so the bar takes the top and the
            // picture box fills the rest.
            form.Controls.Add(pic);
            form.Controls.Add(bar);
            pic.FigureActive();
            // GetFigureStruct returns a new list, but it holds the box's own figure objects, so
            // each one reaches ResetFigureSize.
            pic.SizeChanged += (s, e) => pic.GetFigureStruct().ForEach(f => pic.GetFigureObject().ResetFigureSize(f));

            // Each name must be a FigureEnum member for Enum.Parse to succeed; Pointer is None and
            // Quadrilateral is Rectangle.
            foreach (var name in new[] { "Pointer", "Quadrilateral", "FILLEDRECTANGLE", "Ellipse", "StraightLine", "ArrowLine", "Pen", "Text", "Mosaic" })
            {
                var button = new RadioButton { Name = name, Text = name, AutoSize = true };
                button.CheckedChanged += (s, e) =>
                {
                    // CheckedChanged also fires on the button being unchecked, which must not
                    // replace the style.
                    if (!button.Checked)
                        return;
                    var info = new FigurePaintInfo { StyleOfFigure = (FigureEnum)Enum.Parse(typeof(FigureEnum), button.Name) };
                    info.SetDrawPen(Color.FromArgb(255, 39, 39), 3);
                    // A null font name makes GetTextFont fall back to the generic sans serif font.
                    info.SetTextFont(null, 20F);
                    pic.SetCurrentFigureStruct(info);
                };
                bar.Controls.Add(button);
            }
            AddButton(bar, "Undo", () => pic.RestoreFigure());
            AddButton(bar, "Clear", () => pic.FigureClear());
            AddButton(bar, "Save", () =>
            {
                // GetFigures draws onto a copy at the picture's full size. For example, a
                // 1600-pixel-wide picture shown in a 1000-pixel-wide box scales points and pen
                // widths by 1.6.
                using (var marked = pic.GetFigures(picture))
                    marked.Save("marked.png", ImageFormat.Png);
                form.Text = "Soft.Drawings: saved " + Path.GetFullPath("marked.png");
            });
            ((RadioButton)bar.Controls[1]).Checked = true;
            Application.Run(form);
        }

        private static void AddButton(Control bar, string text, Action click)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += (s, e) => click();
            bar.Controls.Add(button);
        }

        private static Image MakePicture()
        {
            // When no file is given, builds a 1600 by 1000 picture with a gradient, white lines
            // and large text to draw on.
            var bmp = new Bitmap(1600, 1000);
            using (var g = Graphics.FromImage(bmp))
            using (var brush = new LinearGradientBrush(new Rectangle(0, 0, 1600, 1000), Color.SteelBlue, Color.Khaki, 30f))
            {
                g.FillRectangle(brush, 0, 0, 1600, 1000);
                for (int i = 0; i < 1600; i += 40)
                    g.DrawLine(Pens.White, i, 0, 1600 - i, 1000);
                using (var font = new Font(FontFamily.GenericSansSerif, 60, FontStyle.Bold))
                    g.DrawString("AB 1234", font, Brushes.Black, 560, 440);
            }
            return bmp;
        }
    }
}
