using System.Windows.Controls;

namespace Soft.Controls.Wpf
{
    /// <summary>
    /// The plain text box of the programs' XAML; it looks and works as a TextBox.
    /// </summary>
    public class XTextBox : TextBox
    {
    }
}
