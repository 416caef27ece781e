/*
 * Code-behind for a user control that only loads its XAML layout.
 */
namespace VideoJoin
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// VideoShowControl.xaml 的交互逻辑
    /// </summary>
    public partial class VideoShowControl : UserControl
    {
        public VideoShowControl()
        {
            InitializeComponent();
        }
    }
}
