/*
 * Abstracts a WPF window's closing, hiding, modal display, dispatcher and state behind an
 * interface.
 */
namespace VideoEditCommon
{
    public interface IWindow
    {
        void Close();

        void Hide();

        System.Windows.Threading.Dispatcher Dispatcher { get; }

        System.Windows.WindowState WindowState { get; set; }

        bool? ShowDialog();
    }
}
