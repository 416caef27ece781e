using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace Soft.Controls.Wpf
{
    /// <summary>
    /// A text box limited to digits, for number fields such as the date stamp's font size.
    /// </summary>
    public class LimitTextBox : TextBox
    {
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            e.Handled = !e.Text.All(char.IsDigit);
            base.OnPreviewTextInput(e);
        }
    }
}
