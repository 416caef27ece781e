using System.Collections.Generic;
using System.Drawing;

namespace QuabeFen
{
    /// <summary>
    /// Geometry drawn for one frame: a rectangle and the points of an arrow.
    /// </summary>
    class MarkInfo
    {
        private int _frameNum;
        private Rectangle _rect;
        /// <summary>
        /// Stays null until assigned; no constructor creates the list.
        /// </summary>
        private List<Point> _arrowPoints;

        public int FrameNum
        {
            set { _frameNum = value; }
            get { return _frameNum; }
        }
        public Rectangle Rect
        {
            set { _rect = value; }
            get { return _rect; }
        }
        public List<Point> ArrowPoints
        {
            get { return _arrowPoints; }
            set { _arrowPoints = value; }
        }
    }
}
