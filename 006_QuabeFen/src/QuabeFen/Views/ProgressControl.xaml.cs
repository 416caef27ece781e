/*
 * Hosts the progress view defined in XAML; the code-behind only loads the markup.
 */
using System.Windows.Controls;

namespace QuabeFen.Views
{
    /// <summary>
    /// ProgressControl.xaml 的交互逻辑
    /// </summary>
    public partial class ProgressControl : UserControl
    {
        public ProgressControl()
        {
            InitializeComponent();
        }
    }
}
