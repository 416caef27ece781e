using System.Windows;
using BraviVel.ViewModel;

namespace BraviVel.Ui
{
    /// <summary>
    /// BraviVel.exe's start: opens the main window, which creates the view models.
    /// </summary>
    public partial class Application : System.Windows.Application
    {
        /// <summary>
        /// The program's file name, which the autorun entry starts.
        /// </summary>
        public const string AppName = "BraviVel.exe";

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            var mainWindow = new MainWindow();
            Current.MainWindow = mainWindow;
            mainWindow.Show();
        }

        /// <summary>
        /// The start button of the cut and transcode dialogs.
        /// </summary>
        private void Start_Click(object sender, RoutedEventArgs e)
        {
            var context = ((FrameworkElement)sender).DataContext;
            var cut = context as VideoCutOperator;
            if (cut != null) cut.Start();
            var transcoder = context as TranscoderOperator;
            if (transcoder != null) transcoder.Start();
        }
    }

    /// <summary>
    /// A dialog that shows a view model through its template and is the window the view model closes.
    /// </summary>
    public class Dialog : Window, BraviVel.Model.Data.IWindowBase, BraviVel.Model.Data.IControlBase
    {
        public Dialog(Window owner, string title)
        {
            Owner = owner;
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            MinWidth = 360;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
    }
}
