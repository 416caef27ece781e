/*
 * Declares a TabControl subclass that looks up a theme style keyed by its own type.
 */
using System.Windows;
using System.Windows.Controls;

namespace BraviVel.Ui.Controls
{
    public class XTabControl : TabControl
    {
        static XTabControl() { DefaultStyleKeyProperty.OverrideMetadata(typeof(XTabControl), new FrameworkPropertyMetadata(typeof(XTabControl))); }
    }
}
