/*
 * Settings window driven by a ConfigOperator. Assigning ConfigOper subscribes to its CloseEvent
 * and makes it the DataContext, so the bound OK and Cancel commands close the window after saving
 * or reverting.
 */
using System.Windows;
using System.Windows.Input;

namespace NPVideoTranscode
{
    /// <summary>
    /// Interaction logic for ConfigWnd.xaml
    /// </summary>
    public partial class ConfigWnd : Window
    {
        private ConfigOperator _configOper;
        public ConfigOperator ConfigOper
        {
            get { return _configOper; }
            set
            {
                _configOper = value;
                _configOper.CloseEvent += _configOper_CloseEvent;
                DataContext = _configOper;
            }
        }

        void _configOper_CloseEvent(object sender, System.EventArgs e)
        {
            Close();
        }

        public ConfigWnd()
        {
            InitializeComponent();
            // Ties the window to the main window so it stays above it.
            Owner = Application.Current.MainWindow;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove works only while the left button is held, hence the check.
            if (e.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }


    }
}
