namespace Soft.Drawings
{
    /// <summary>
    /// 图形种类. The toolbars of TalvaFen and QuabeFen parse their button names (Ellipse, Quadrilateral, Pen,
    /// StraightLine, ArrowLine, Mosaic, Text) into this enum, the video export looks figures up as Rectangle,
    /// Ellipse, ArrowLine and Mosaic, and TalvaFen's older marker uses the Figure* names: names for the same
    /// kind share one value.
    /// </summary>
    public enum FigureEnum
    {
        /// <summary>不绘图: the mouse only selects and moves figures.</summary>
        None = 0,
        Pointer = None,
        FigureNull = None,

        /// <summary>矩形</summary>
        Rectangle = 1,
        Quadrilateral = Rectangle,
        FigureRect = Rectangle,

        /// <summary>填充矩形</summary>
        FILLEDRECTANGLE = 2,

        /// <summary>椭圆</summary>
        Ellipse = 3,
        FigureEclipse = Ellipse,

        /// <summary>直线</summary>
        StraightLine = 4,
        FigureLine = StraightLine,

        /// <summary>箭头</summary>
        ArrowLine = 5,
        FigureArrowLine = ArrowLine,
        FigurePolygon = ArrowLine,

        /// <summary>画笔 (free hand)</summary>
        Pen = 6,
        Pen_ = Pen,
        FigurePoint = Pen,

        /// <summary>文字</summary>
        Text = 7,
        FigureText = Text,

        /// <summary>马赛克</summary>
        Mosaic = 8,
        FigureSpray = Mosaic,
    }
}
