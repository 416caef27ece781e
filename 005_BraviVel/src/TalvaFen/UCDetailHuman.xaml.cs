/*
 * Code-behind for a user control that only loads its XAML layout; its Loaded handler does nothing.
 */
using System.Timers;
using System.Windows;
using System.Windows.Controls;

namespace TalvaFen
{
    /// <summary>
    /// UCDetailHuman.xaml 的交互逻辑
    /// </summary>
    public partial class UCDetailHuman : UserControl
    {
        public UCDetailHuman()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
