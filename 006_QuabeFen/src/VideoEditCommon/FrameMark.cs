/*
 * A per-frame mark: a frame number, an ellipse rectangle and a list of figure paint data. Clone
 * produces a copy whose figure list is a new list holding the same entries.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using Soft.Drawings;

namespace VideoEditCommon
{
    public class FrameMark
    {
        private int _frameNumber;
        private RectangleF _ellipse;

        /// <summary>
        /// 标记的图形数据
        /// </summary>
        private List<FigurePaintInfo> _shapeList;

        /// <summary>
        /// 帧数
        /// </summary>
        public int FrameNumber
        {
            get { return _frameNumber; }
            set { _frameNumber = value; }
        }

        /// <summary>
        /// 椭圆的边框
        /// </summary>
        public RectangleF Ellipse
        {
            get { return _ellipse; }
            set { _ellipse = value; }
        }

        /// <summary>
        /// 标记的图形数据
        /// </summary>
        public List<FigurePaintInfo> ShapeList
        {
            get { return _shapeList; }
            set { _shapeList = value; }
        }

        public FrameMark()
        {
            _shapeList = new List<FigurePaintInfo>();
        }

        public FrameMark Clone()
        {
            // Ellipse is not carried over, so the clone's ellipse is the default empty rectangle.
            var result = new FrameMark {FrameNumber = _frameNumber, ShapeList = new List<FigurePaintInfo>()};
            // The new list holds the same items as this mark's list; adding or removing items in
            // one list does not affect the other.
            result.ShapeList.AddRange(_shapeList);

            return result;
        }
    }
}
