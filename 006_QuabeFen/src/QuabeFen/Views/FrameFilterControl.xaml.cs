/*
 * Hosts the frame filter view defined in XAML; the code-behind only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuabeFen.Views
{
    /// <summary>
    /// FrameFilterControl.xaml 的交互逻辑
    /// </summary>
    public partial class FrameFilterControl : UserControl
    {
        public FrameFilterControl()
        {
            InitializeComponent();
        }
    }
}
