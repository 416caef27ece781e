/*
 * Code-behind for a user control whose constructor loads the XAML content; the Loaded handler is
 * empty.
 */
using System.Windows;
using System.Windows.Controls;

namespace TalvaFen
{
    /// <summary>
    /// UCDetailCar.xaml 的交互逻辑
    /// </summary>
    public partial class UCDetailCar : UserControl
    {
        public UCDetailCar()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
