/*
 * Text shape that draws its string in the brush colour inside the bounding rectangle. It fits the
 * rectangle's height to the measured text, outlines the text with a dashed frame and records the
 * measured area in TextRectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace QuabeFen
{
    //文本形状
    [XmlInclude(typeof(DShapeF))]
    [XmlInclude(typeof(DTextF))]
    [Serializable]
    class DTextF : DShapeF
    {
        public Color brushColor;
        public string Text;
        public Font font;
        /// <summary>
        /// 为多帧使用，累计标记帧数量
        /// </summary>
        public int ContinueFrameNum;
        /// <summary>
        /// 实际绘制的文字区域
        /// </summary>
        public RectangleF TextRectangle=new RectangleF();

        public DTextF() { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DTextF(PointF[] p, Color brushColor, string Text, SizeF size, Font font)
        {
            // Only the first point is read, as the top-left corner, so p must hold at least one
            // element. Pointlist stays empty.
            bounding = new RectangleF(p[0], size);
            this.brushColor = brushColor;
            this.Text = Text;
            this.font = font;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void pointchange(PointF[] p)
        {
           
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Draw(Graphics g, Image im)
        {
            using (Brush brush = new SolidBrush(brushColor))
            {
                // The width is truncated to int for wrapping, so a bounding width of 120.8 wraps
                // at 120 pixels. The measured height then overwrites bounding.Height, which means
                // Draw changes the shape's bounds.
                SizeF _strSize = g.MeasureString(Text, font, (int)bounding.Width);
                bounding.Height = _strSize.Height;//调整当前的Height
                g.DrawString(Text, font, brush, bounding);
                Pen pen = new Pen(brushColor);
                pen.DashStyle = DashStyle.Dash;

                RectangleF rect = new RectangleF(bounding.X, bounding.Y, _strSize.Width, _strSize.Height);
                // The frame is drawn 2 pixels above the text top, but TextRectangle stores the
                // unshifted rectangle.
                g.DrawRectangle(pen, rect.X, rect.Y - 2, rect.Width, rect.Height);

                TextRectangle = rect;//赋值
                pen.Dispose();
            }
        }

   
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override DShapeF Clone()
        {
            // Pointlist and font are assigned by reference, so the copy shares the same point list
            // and Font object with this shape. TextRectangle is not copied.
            DTextF _text = new DTextF()
            {
                Bounding = this.bounding,
                DrawArrow = this._drawArrow,
                LineStyle = this._lineStyle,
                PenColor = this.penColor,
                PenWidth = this.penWidth,
                Pointlist = this.pointlist,
                brushColor = this.brushColor,
                Text = this.Text,
                font = this.font,
                ContinueFrameNum=this.ContinueFrameNum
            };
            return _text;
        }
    }
}
