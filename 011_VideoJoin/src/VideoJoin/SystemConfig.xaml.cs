/*
 * Settings dialog bound to the operator's ConfigProgram and owned by the application's main
 * window. It closes from its own close button or whenever ConfigProgram raises CloseEvent, which
 * lets the bound settings object dismiss the dialog.
 */
using System.Windows;
using System.Windows.Input;

namespace VideoJoin
{
    /// <summary>
    /// SystemConfig.xaml 的交互逻辑
    /// </summary>
    public partial class SystemConfig : Window
    {
        public SystemConfig(MainOperator mainOper)
        {
            InitializeComponent();
            // Subscribing here lets the settings object close this window.
            mainOper.ConfigProgram.CloseEvent += ConfigProgram_CloseEvent;
            DataContext = mainOper.ConfigProgram;
            Owner = Application.Current.MainWindow;
        }

        void ConfigProgram_CloseEvent(object sender, System.EventArgs e)
        {
            Close();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void SystemConfig_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
    }
}
