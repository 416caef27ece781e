/*
 * Defines the abstract, XML-serializable base for drawable overlay shapes. It holds a point list,
 * a bounding rectangle and pen settings (color, width, dash style and arrow flag), each exposed as
 * a serializable property. Subclasses must implement Draw to render onto a Graphics and
 * pointchange to take new points. pathChange and Clone have virtual defaults.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

namespace VideoEditCommon
{
    [Serializable]
    [XmlInclude(typeof (DShapeF))]
    public abstract class DShapeF
    {
        protected List<PointF> pointlist;
        protected RectangleF bounding;

        protected Color penColor;
        protected float penWidth;

        protected DashStyle _lineStyle;
        protected bool _drawArrow;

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
        /// The base version returns null, so only an override supplies a path.
        /// </summary>
        public virtual GraphicsPath pathChange(GraphicsPath path, bool pick)
        {
            return null;
        }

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
            get { return _lineStyle; }
            set { _lineStyle = value; }
        }

        [XmlElement("DrawArrow")]
        public bool DrawArrow
        {
            get { return _drawArrow; }
            set { _drawArrow = value; }
        }

        protected DShapeF()
        {
            // Because the list is created here, a newly built shape has a non-null Pointlist.
            pointlist = new List<PointF>();
        }

        public abstract void Draw(Graphics g, Image im);

        public abstract void pointchange(PointF[] p);

        public virtual DShapeF Clone()
        {
            // The base returns a new DTextF with default fields and copies nothing from this
            // shape; DTextF overrides it with a field-by-field copy.
            return new DTextF();
        }
    }
}
