/*
 * Read-only theme contract: an implementation supplies sizes, colors, fonts, a flat style and
 * images for buttons, hints, the body and a close button, plus four icon images.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Soft.Utils
{
    /// <summary>
	/// 系统样式
	/// </summary>
    public interface ISystemStyle
    {
        float Opacity { get; }
        int ButtonWidth { get; }
        int ButtonHeight { get; }
        int ButtonPadding { get; }
        int ButtonBottom { get; }
        float ButtonFontSize { get; }
        int IconSize { get; }
        /// <summary>
        /// HintFontStyle is a FontStyle, which is a flags enum, so one value can combine Bold and
        /// Italic.
        /// </summary>
        Color HintBackColor { get; }
        Color HintForeColor { get; }
        FontStyle HintFontStyle { get; }

        float ColorFontSize { get; }
        float FontSize { get; }
        /// <summary>
        /// FontFamily is a family name string, not a System.Drawing.FontFamily object; building a
        /// Font from it also needs a size such as FontSize.
        /// </summary>
        string FontFamily { get; }
        FlatStyle ButtonFlatStyle { get; }
        Color ButtonBackColor { get; }
        Color ButtonOverColor { get; }
        Color ButtonDownColor { get; }
        Color ButtonForeColor { get; }
        Color BodyBackColor { get; }
        Color BodyForeColor { get; }
        Image CloseNoraml { get; }
        Image CloseHover { get; }
        Image ClosePressed { get; }
        int CloseWidth { get; }
        int CloseHeight { get; }
        Color ButtonBorderColor { get; }
        Image IconError { get; }
        Image IconInformation { get; }
        Image IconWarning { get; }
        Image IconQuestion { get; }
    }
}
