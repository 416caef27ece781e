using Soft.Core;
using Soft.Drawings;

namespace TalvaFen
{
    ///<summary>
    /// 图形标记配置项 。
    ///</summary>
    [Configurable("TalvaFenConfig.xml")]
    public class TalvaFenConfig
    {
        /// <summary>
        /// 画笔类型
        /// </summary>
        public FigureEnum SelectedFigure { get; set; }

        /// <summary>
        /// 画笔宽度
        /// </summary>
        public int SelectedDrawlineWidth { get; set; }

        /// <summary>
        /// 线条描边  颜色的十六进制码
        /// </summary>
        public string SelectedDrawColor { get; set; }

        //构造
        public TalvaFenConfig()
        {
            // Defaults apply only until stored settings are loaded over them; the shape starts as
            // a filled rectangle.
            SelectedFigure = FigureEnum.FILLEDRECTANGLE; //初始化的时候  画笔类型 
            SelectedDrawlineWidth = 3;
            // ARGB hex text: alpha FF, then red FF, green 00, blue 00, which gives opaque red.
            SelectedDrawColor = "#FFFF0000";
        }
    }
}
