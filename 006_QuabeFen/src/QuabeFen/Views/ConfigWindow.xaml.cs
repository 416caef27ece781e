/*
 * Settings window bound to a ConfigWindwoViewModel. Each time it becomes visible it reloads
 * OsdHeight from Local, and on load it sets the application's main window as its owner.
 */
using System;
using System.Windows;
using VideoEditCommon;

namespace QuabeFen.Views
{
    /// <summary>
    /// ConfigWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ConfigWindow : Window, IWindow
    {
        private ConfigWindwoViewModel _cwvm;

        public ConfigWindow()
        {
            InitializeComponent();
            _cwvm = new ConfigWindwoViewModel(this);
            DataContext = _cwvm;
            Loaded += ConfigWindow_Loaded;
            IsVisibleChanged += ConfigWindow_IsVisibleChanged;
        }

        /// <summary>
        /// Only the change to visible refreshes the value; hiding the window leaves the view model
        /// unchanged.
        /// </summary>
        void ConfigWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_cwvm != null && IsVisible)
            {
                _cwvm.OsdHeight = Local.OsdHeight;
            }
        }

        void ConfigWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Any exception from setting Owner is swallowed, and the window stays unowned.
            try
            {
                if (Application.Current.MainWindow != null)
                {
                    Owner = Application.Current.MainWindow;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
