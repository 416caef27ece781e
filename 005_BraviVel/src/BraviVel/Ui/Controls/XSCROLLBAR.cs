/*
 * ScrollBar subclass whose static constructor makes WPF look up a default style keyed by
 * XScrollBar instead of ScrollBar's theme style.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace BraviVel.Ui.Controls
{
    public class XScrollBar : ScrollBar
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static XScrollBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(XScrollBar), new FrameworkPropertyMetadata(typeof(XScrollBar)));
        }
    }
}
