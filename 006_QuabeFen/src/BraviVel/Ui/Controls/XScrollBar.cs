/*
 * A scroll bar whose static constructor overrides the default style key, so WPF applies the theme
 * style keyed to XScrollBar.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
namespace BraviVel.Ui.Controls
{
    public class XScrollBar : ScrollBar
    {
        static XScrollBar() 
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(XScrollBar), new FrameworkPropertyMetadata(typeof(XScrollBar)));
        }
    }
}
