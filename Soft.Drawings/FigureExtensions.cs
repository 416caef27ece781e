using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Soft.Drawings
{
    /// <summary>
    /// 图形绘制扩展: figure drawing on any PictureBox. FigureActive starts it on a box; the others work on
    /// the box's Figure object and do nothing (or give nothing) on a box where it was not started.
    /// </summary>
    public static class FigureExtensions
    {
        private static readonly ConditionalWeakTable<PictureBox, Figure> Figures = new ConditionalWeakTable<PictureBox, Figure>();

        /// <summary>The picture last shown for marking; a mosaic pixelates it when the box shows no image itself.</summary>
        public static Image CurBgImage { get; set; }

        /// <summary>激活图形绘制 on the box; a watermark text, if given, is shown in its lower right corner.</summary>
        public static void FigureActive(this PictureBox pic, string watermark = null)
        {
            Figures.GetValue(pic, p => new Figure(p)).Watermark = watermark;
            pic.Invalidate();
        }

        public static Figure GetFigureObject(this PictureBox pic)
        {
            Figure figure;
            return Figures.TryGetValue(pic, out figure) ? figure : null;
        }

        /// <summary>Sets the kind, pen, font and overflow rule of the figures drawn from now on.</summary>
        public static void SetCurrentFigureStruct(this PictureBox pic, FigurePaintInfo info)
        {
            var figure = pic.GetFigureObject();
            if (figure != null)
                figure.SetCurrent(info);
        }

        /// <summary>The box's figures (a new list holding them).</summary>
        public static List<FigurePaintInfo> GetFigureStruct(this PictureBox pic)
        {
            var figure = pic.GetFigureObject();
            return figure == null ? new List<FigurePaintInfo>() : new List<FigurePaintInfo>(figure._items);
        }

        /// <summary>The selected figure (or the text being typed), else null.</summary>
        public static FigurePaintInfo GetSelectFigureStruct(this PictureBox pic)
        {
            var figure = pic.GetFigureObject();
            return figure == null ? null : figure.Selected;
        }

        /// <summary>Removes every figure from the box. The box takes a new list; a list handed in through _items keeps its figures.</summary>
        public static void FigureClear(this PictureBox pic)
        {
            var figure = pic.GetFigureObject();
            if (figure != null)
                figure.Clear();
        }

        /// <summary>true opens the selected text figure for typing; false ends typing and drops the selection.</summary>
        public static void FigureEdit(this PictureBox pic, bool edit)
        {
            var figure = pic.GetFigureObject();
            if (figure != null)
                figure.Edit(edit);
        }

        /// <summary>撤销: undoes the last drawing, move or text edit.</summary>
        public static void RestoreFigure(this PictureBox pic)
        {
            var figure = pic.GetFigureObject();
            if (figure != null)
                figure.Restore();
        }

        public static bool GetFigureModdifyFlag(this PictureBox pic)
        {
            var figure = pic.GetFigureObject();
            return figure != null && figure.IsModiffy;
        }

        /// <summary>
        /// Draws the figures (the box's own, or those in list) onto a copy of image at its full size: points
        /// and pen widths are scaled from the box to the image, font sizes are kept. Null for a null image.
        /// </summary>
        public static Image GetFigures(this PictureBox pic, Image image, List<FigurePaintInfo> list = null)
        {
            if (image == null)
                return null;
            var result = new Bitmap(image.Width, image.Height);
            using (var g = Graphics.FromImage(result))
            {
                g.DrawImage(image, 0, 0, image.Width, image.Height);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                foreach (var f in list ?? pic.GetFigureStruct())
                    Figure.Draw(g, f, result.Size, image, f.BoxSize.IsEmpty ? (SizeF)pic.ClientSize : f.BoxSize);
            }
            return result;
        }
    }
}
