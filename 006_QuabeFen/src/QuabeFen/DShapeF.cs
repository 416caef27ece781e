/*
 * Abstract base for drawable shapes. It keeps a bounding rectangle, a point list, pen colour, pen
 * width, dash style and an arrow flag. Each of these is exposed as a public property marked with
 * XmlElement, so XmlSerializer can write and read them. Subclasses supply Draw, which renders onto
 * a Graphics, and pointchange, which takes new points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace QuabeFen
{
    /*
     * 形状类的定义
     */
    [XmlInclude(typeof(DShapeF))]
    [Serializable]
    abstract class DShapeF
    {
        //构成几何图形的矩形
        protected RectangleF bounding;
        //定点的集合
        protected List<PointF> pointlist = new List<PointF>();
        //颜色
        protected Color penColor = new Color();
        //粗
        protected float penWidth;
        protected DashStyle _lineStyle = DashStyle.Solid;

        protected bool _drawArrow = false;

        public abstract void Draw(Graphics g, Image im);
        public abstract void pointchange(PointF[] p);

        [XmlElement("Bounding")]
        public RectangleF Bounding
        {
            get { return bounding; }
            set { bounding = value; }
        }
        [XmlElement("Pointlist")]
        public List<PointF> Pointlist
        {
            get { return pointlist; }
            set { pointlist = value; }
        }
        /// <summary>
        /// Returns null by default, so calling pathChange on a subclass that does not override it
        /// gives back no path.
        /// </summary>
        public virtual GraphicsPath pathChange(GraphicsPath path, bool pick) { return null; }
        [XmlElement("PenColor")]
        public Color PenColor
        {
            get { return penColor; }
            set { penColor = value; }
        }
        [XmlElement("PenWidth")]
        public float PenWidth
        {
            get { return penWidth; }
            set { penWidth = value; }
        }

        [XmlElement("LineStyle")]
        public DashStyle LineStyle
        {
            get
            {
                return _lineStyle;
            }
            set
            {
                _lineStyle = value;
            }
        }

        [XmlElement("DrawArrow")]
        public bool DrawArrow
        {
            get
            {
                return _drawArrow;
            }
            set
            {
                _drawArrow = value;
            }
        }
        
        /// <summary>
        /// The base version returns a new DTextF with default field values and copies nothing from
        /// this shape. DTextF overrides it with a field-by-field copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DShapeF Clone()
        {
            return new DTextF();
        }
    }
}
