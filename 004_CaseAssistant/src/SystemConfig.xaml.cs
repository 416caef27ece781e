/*
 * Settings dialog owned by the main window. A single ConfigOperator serves as the DataContext of
 * both the window and its ParamCtl, and either its CloseEvent or the close button closes the
 * window.
 */
using System;
using System.Windows;

namespace CaseAssistant
{
    /// <summary>
    /// SystemConfig.xaml 的交互逻辑
    /// </summary>
    public partial class SystemConfig : Window
    {
        public SystemConfig()
        {
            InitializeComponent();
            ConfigOperator oper = new ConfigOperator();
            oper.CloseEvent += new EventHandler(config_CloseEvent);
            ParamCtl.DataContext = oper;
            this.DataContext = oper;
            Owner = Application.Current.MainWindow;
        }

        private void config_CloseEvent(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
