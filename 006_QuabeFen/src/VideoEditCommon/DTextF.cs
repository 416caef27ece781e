/*
 * Text overlay shape: it stores the text, font and brush color, draws the text wrapped to the
 * bounding width with a dashed frame around it, and records the measured area. Each Draw call
 * updates both the bounding height and TextRectangle, so they reflect the most recent draw.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

namespace VideoEditCommon
{
    [Serializable]
    [XmlInclude(typeof (DShapeF))]
    [XmlInclude(typeof (DTextF))]
    public class DTextF : DShapeF
    {
        public Color brushColor;
        public string Text;
        public Font font;
        /// <summary>
        /// 持续帧数
        /// </summary>
        public int ContinueFrameNum;

        //记录当前图形的位置和大小
        public RectangleF TextRectangle;

        public DTextF()
        {
        }

        public DTextF(PointF[] p, Color brushColor, string Text, SizeF size, Font font)
        {
            // Only p[0] is read, as the top-left corner, so p needs at least one point. The point
            // list stays empty.
            bounding = new RectangleF(p[0], size);

            this.brushColor = brushColor;
            this.Text = Text;
            this.font = font;
        }

        public override void pointchange(PointF[] p)
        {
        }

        public override void Draw(Graphics g, Image im)
        {
            using (Brush b = new SolidBrush(brushColor))
            {
                // The layout width is truncated to an int, so a bounding width of 120.8 wraps the
                // text at 120.
                SizeF ss = g.MeasureString(Text, font, (int) bounding.Width);
                bounding.Height = ss.Height;
                g.DrawString(Text, font, b, bounding);

                //画虚线框
                Pen pen = new Pen(brushColor);
                pen.DashStyle = DashStyle.Dash;
                RectangleF rectF2 = new RectangleF(bounding.X, bounding.Y, ss.Width, ss.Height);
                // The frame is drawn 2 pixels above the stored rectangle, while TextRectangle
                // keeps the unshifted Y.
                g.DrawRectangle(pen, rectF2.X, rectF2.Y -2, rectF2.Width, rectF2.Height);

                TextRectangle = rectF2;
                pen.Dispose();
            }
        }

        public override DShapeF Clone()
        {
            // The copy shares the same point list and font objects by reference instead of
            // duplicating them.
            return new DTextF {Bounding = bounding, DrawArrow = _drawArrow, LineStyle = _lineStyle, PenColor = penColor, PenWidth = penWidth, Pointlist = pointlist, brushColor = brushColor, Text = Text, font = font, ContinueFrameNum = ContinueFrameNum};
        }
    }
}
