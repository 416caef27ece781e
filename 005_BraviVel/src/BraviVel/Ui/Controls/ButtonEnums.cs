/*
 * Plain value types for buttons: how a button sizes to its content, one of two styles, and a step
 * size paired with a border width.
 */
namespace Soft.Controls.Wpf
{
    public enum ButtonSizeToContent
    {
        None = 0,
        Width = 1,
        Height = 2,
        /// <summary>
        /// WidthAndHeight is 3, the same value as Width | Height (1 | 2), although the enum is not
        /// marked [Flags].
        /// </summary>
        WidthAndHeight = 3,
    }

    public enum ButtonStyle
    {
        NormalButtonStyle = 0,
        NotNormalButtonStyle = 1,
    }

    public struct StepChange
    {
        public double StepSize;
        public double BorderWidth;
    }
}
