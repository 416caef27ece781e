/*
 * Code-behind for a user control that only builds its XAML-defined content; its Loaded handler
 * does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Web;

namespace TalvaFen
{
    /// <summary>
    /// UCBasicInfo.xaml 的交互逻辑
    /// </summary>
    public partial class UCBasicInfo : UserControl
    {
        public UCBasicInfo()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
