/*
 * Holds one frame's mark: its frame number, an ellipse rectangle and the list of figures drawn on
 * that frame.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Soft.Drawings;
using System.Drawing;

namespace QuabeFen
{
    /// <summary>
    /// 数据标记
    /// </summary>
    public class FrameMark
    {
        int _frameNumber;
        RectangleF _ellipse;
        List<FigurePaintInfo> _shapeList;
        /// <summary>
        /// 帧编号
        /// </summary>
        public int FrameNumber
        {
            get
            {
                return _frameNumber;
            }
            set
            {
                _frameNumber = value;
            }
        }
        /// <summary>
        /// 圆形
        /// </summary>
        public RectangleF Ellipse
        {
            get
            {
                return _ellipse;
            }
            set
            {
                _ellipse = value;
            }
        }
        /// <summary>
        /// 图形集合
        /// </summary>
        public List<FigurePaintInfo> ShapeList
        {
            get
            {
                return _shapeList;
            }
            set
            {
                _shapeList = value;
            }
        }
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns>FrameMark</returns>
        public FrameMark Clone()
        {
            // The copy gets its own list holding the same figure objects. Ellipse is not copied
            // and stays an empty RectangleF in the clone.
            FrameMark mark = new FrameMark();
            mark.FrameNumber = this._frameNumber;
            mark.ShapeList = new List<FigurePaintInfo>();
            mark.ShapeList.AddRange(this._shapeList);
            return mark;
        }

        /// <summary>
        /// The shape list starts empty, so Clone can copy it without a null check, unless ShapeList
        /// has been set to null.
        /// </summary>
        public FrameMark()
        {
            _shapeList = new List<FigurePaintInfo>();
        }
    }
}
