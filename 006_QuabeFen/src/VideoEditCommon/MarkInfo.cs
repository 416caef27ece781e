using System.Collections.Generic;
using System.Drawing;

namespace VideoEditCommon
{
    /// <summary>
    /// Geometry drawn for one frame: a rectangle, the points of an arrow and the pen colour.
    /// </summary>
    class MarkInfo
    {
        private int _frameNum;
        private RectangleF _rect;
        /// <summary>
        /// Stays null until assigned; no constructor creates the list.
        /// </summary>
        private List<PointF> _arrowPoints;
        private Color _markColor;

        public int FrameNum
        {
            set { _frameNum = value; }
            get { return _frameNum; }
        }
        public RectangleF Rect
        {
            set { _rect = value; }
            get { return _rect; }
        }
        public List<PointF> ArrowPoints
        {
            get { return _arrowPoints; }
            set { _arrowPoints = value; }
        }
        public Color MarkColor
        {
            get { return _markColor; }
            set { _markColor = value; }
        }
    }
}
