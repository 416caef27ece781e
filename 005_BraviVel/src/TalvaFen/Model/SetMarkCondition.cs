/*
 * Collects the drawing settings from one side panel into a single FigureInfo created with the
 * object, and after each change publishes that same instance through
 * DelegateClass.FigureInfoEvent. Shape type and colour are picked from the clicked ImageButton's
 * Name, and line width is stored as given. Each setter changes one field only, so the published
 * object carries all earlier choices, such as a colour chosen before the shape.
 */
using System.Drawing;
using TalvaFen;

namespace TalvaFen.Model
{
    /// <summary>
    /// 标画Condition类，MarkView页面最右边一列所有的设置参数集中在此类中进行处理
    /// 包括：图形类别、图形颜色、线段宽度
    /// </summary>
    class SetMarkCondition : ViewModelBase
    {
        #region
        private const int OneWidth = 1;
        private const int TwoWidth = 3;
        private const int ThreeWidth = 6;
        private const int FourWidth = 9;
        #endregion

        /// <summary>
        /// 图形信息
        /// </summary>
        private FigureInfo _figureInfo = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public SetMarkCondition()
        {
            // One instance is kept and mutated for the object's whole life, so subscribers keep
            // seeing the same object.
            this._figureInfo = new FigureInfo();
        }

        /// <summary>
        /// 设置图像类型
        /// </summary>
        /// <param name="btn">点击的按钮</param>
        public void SetImageType(ImageButton btn)
        {
            if (btn == null)
            {
                return;
            }

            // The shape is taken from the button's Name, so renaming a button changes which shape
            // it selects.
            ImageType imageType = GetImageType(btn.Name);
            _figureInfo.ImageType = imageType;
            this.UpdateFigureInfo();
        }

        /// <summary>
        /// 设置图像颜色
        /// </summary>
        /// <param name="btn">点击图像颜色的按钮</param>
        public void SetImageTypeColor(ImageButton btn)
        {
            if (btn == null)
            {
                return;
            }
            //移植NPMarker设置图形时，只是给TempColor赋值而已
            //没有其他对TempColor赋值的情况.更改设置图形相关的
            //只有图形形状和显示图形的线条宽度两个参数.
            Color color;
            // Any name not listed, including a null Name, takes the default colour.
            switch (btn.Name)
            {
                case "btnRed":
                    color = CommonMethods.StringToDrawingColor("#FFE60505");
                    break;
                case "btnGreen":
                    color = CommonMethods.StringToDrawingColor("#FF07D40C");
                    break;
                case "btnYellow":
                    color = CommonMethods.StringToDrawingColor("#FFFFF300");
                    break;
                case "btnBlue":
                    color = CommonMethods.StringToDrawingColor("#FF0DACFA");
                    break;
                default:
                    color = CommonMethods.StringToDrawingColor("#FFF90151");
                    break;
            }
            // Only TempColor is set here; shape and width stay as they were.
            this._figureInfo.TempColor = color;
            this.UpdateFigureInfo();
        }

        /// <summary>
        /// 设置线宽
        /// </summary>
        /// <param name="lineWidth">线宽</param>
        public void SetLineWidth(int lineWidth)
        {
            // No range check is made, so any integer, zero or negative included, is stored and
            // published.
            this._figureInfo.LineWidth = lineWidth;
            this.UpdateFigureInfo();
        }

        /// <summary>
        /// 获得图形类型,根据按钮名称判断
        /// </summary>
        /// <param name="controlName">按钮名称</param>
        /// <returns></returns>
        private ImageType GetImageType(string controlName)
        {
            //移植NPMarker中SetMarkCondition,由于NPMarker使用的是windowformControl
            //有MouseEventWithTag,可以根据Tag判断当前点击的对象,WPF中没有此功能
            //所以直接点击后判断其名称，在外部实现
            ImageType result = ImageType.Path;

            switch (controlName)
            {
                case "btnEllipse":
                    result = ImageType.Ellipse;
                    break;
                case "btnRectangle":
                    result = ImageType.Rectangle;
                    break;
                case "btnPath":
                    result = ImageType.Path;
                    break;
                case "btnLine":
                    result = ImageType.Line;
                    break;
                case "btnArrow":
                    result = ImageType.ArrowLine;
                    break;
                case "btnText":
                    result = ImageType.Text;
                    break;
                case "btnMosaic":
                    result = ImageType.Mosaic;
                    break;
            }

            return result;
        }

        /// <summary>
        /// 更新图形信息
        /// </summary>
        private void UpdateFigureInfo()
        {
            // With no subscriber the change is kept in the FigureInfo and reaches listeners only
            // with the next published update.
            if (DelegateClass.FigureInfoEvent != null)
            {
                DelegateClass.FigureInfoEvent(_figureInfo);
            }
        }
    }
}
