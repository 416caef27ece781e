using System;
using System.Collections.Generic;
using System.Drawing;

namespace Soft.Drawings
{
    /// <summary>
    /// 图形绘制信息: one drawn figure, or (through SetCurrentFigureStruct) the style of the next one.
    /// Points are in the coordinates of the picture box at BoxSize. The pen and font are kept as plain
    /// values, so a list of figures can be stored with the XML serializer (FrameMarkCollection does).
    /// </summary>
    [Serializable]
    public class FigurePaintInfo
    {
        private List<PointF> _allPoints = new List<PointF>();

        /// <summary>图形种类</summary>
        public FigureEnum StyleOfFigure { get; set; }

        /// <summary>
        /// 图形的点. Rectangles, ellipses, mosaics and texts hold their top-left and bottom-right corner,
        /// lines and arrows their start and end, a pen stroke every point of its path.
        /// </summary>
        public List<PointF> AllPoints
        {
            get { return _allPoints; }
            set { _allPoints = value; }
        }

        /// <summary>Size of the picture box that AllPoints refer to.</summary>
        public SizeF BoxSize { get; set; }

        /// <summary>左上角, with Width and Height the bounds of AllPoints (kept by UpdateBounds).</summary>
        public PointF leftTopPoint;

        public float Width { get; set; }

        public float Height { get; set; }

        /// <summary>The bounds' width, as the video export reads it.</summary>
        public float GetRealWidth
        {
            get { return Width; }
        }

        public float GetRealHeight
        {
            get { return Height; }
        }

        /// <summary>文字内容 of a text figure.</summary>
        public string TextInfo { get; set; }

        /// <summary>Whether the figure may be drawn or moved past the edge of the picture box.</summary>
        public bool IfPaintOverflow { get; set; }

        public int ColorAOfDrawPen { get; set; } = 255;

        public int ColorROfDrawPen { get; set; } = 255;

        public int ColorGOfDrawPen { get; set; }

        public int ColorBOfDrawPen { get; set; }

        public float DrawPenWidth { get; set; } = 2;

        public string TextFontName { get; set; }

        public float TextFontSize { get; set; } = 12;

        public bool IsFigureText
        {
            get { return StyleOfFigure == FigureEnum.Text; }
        }

        public void SetDrawPen(Color color, float width)
        {
            ColorAOfDrawPen = color.A;
            ColorROfDrawPen = color.R;
            ColorGOfDrawPen = color.G;
            ColorBOfDrawPen = color.B;
            DrawPenWidth = width;
        }

        public Pen GetDrawPen()
        {
            return new Pen(Color.FromArgb(ColorAOfDrawPen, ColorROfDrawPen, ColorGOfDrawPen, ColorBOfDrawPen), DrawPenWidth);
        }

        public void SetTextFont(string fontName, float fontSize)
        {
            TextFontName = fontName;
            TextFontSize = fontSize;
        }

        /// <summary>A font name the language table does not give (null) falls back to the default sans serif.</summary>
        public Font GetTextFont()
        {
            if (string.IsNullOrEmpty(TextFontName))
                return new Font(FontFamily.GenericSansSerif, TextFontSize);
            return new Font(TextFontName, TextFontSize);
        }

        /// <summary>A copy with its own point list.</summary>
        public FigurePaintInfo Clone()
        {
            var result = (FigurePaintInfo)MemberwiseClone();
            result._allPoints = new List<PointF>(_allPoints);
            return result;
        }

        internal RectangleF Bounds
        {
            get { return new RectangleF(leftTopPoint, new SizeF(Width, Height)); }
        }

        internal void UpdateBounds()
        {
            if (_allPoints.Count == 0)
                return;
            float l = float.MaxValue, t = float.MaxValue, r = float.MinValue, b = float.MinValue;
            foreach (var p in _allPoints)
            {
                l = Math.Min(l, p.X);
                t = Math.Min(t, p.Y);
                r = Math.Max(r, p.X);
                b = Math.Max(b, p.Y);
            }
            leftTopPoint = new PointF(l, t);
            Width = r - l;
            Height = b - t;
        }
    }
}
