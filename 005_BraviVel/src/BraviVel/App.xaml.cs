namespace BraviVel.Ui
{
    /// <summary>
    /// BraviVel.exe's start: creates the main view model and opens the main window on it.
    /// </summary>
    public partial class Application : System.Windows.Application
    {
        /// <summary>
        /// The program's file name, which the autorun entry starts.
        /// </summary>
        public const string AppName = "BraviVel.exe";
    }
}
