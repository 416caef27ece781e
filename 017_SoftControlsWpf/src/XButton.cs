using System.Windows.Controls;

namespace Soft.Controls.Wpf
{
    /// <summary>
    /// The plain text button of the programs' XAML; it looks and works as a Button.
    /// </summary>
    public class XButton : Button
    {
    }
}
