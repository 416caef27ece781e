using System.Windows;

namespace CaseAssistant
{
    /// <summary>
    /// The program's start: the main window with the case list.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            MainWindow mainWindow = new MainWindow();
            Current.MainWindow = mainWindow;
            mainWindow.Show();
        }
    }
}
