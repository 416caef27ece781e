using System.Diagnostics;
using System.Threading;
using System.Windows;

namespace TalvaFen
{
    /// <summary>
    /// TalvaFen's start (its App is not in the repo), as the other tools start: one instance at a time. A
    /// second launch signals ProgramStarted and ends; the running window then takes the picture named in
    /// %TEMP%\marks.txt (MainWindow.AcceptImageMessage), as it does once at its own start.
    /// </summary>
    public partial class App : Application
    {
        public static EventWaitHandle ProgramStarted;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            bool createdNew;
            ProgramStarted = new EventWaitHandle(false, EventResetMode.AutoReset, "TalvaFen", out createdNew);
            if (createdNew)
            {
                var mainWindow = new MainWindow();
                mainWindow.Show();
                mainWindow.AcceptImageMessage();
            }
            else
            {
                ProgramStarted.Set();
                Thread.Sleep(200);
                Process.GetCurrentProcess().Kill();
            }
        }
    }
}
