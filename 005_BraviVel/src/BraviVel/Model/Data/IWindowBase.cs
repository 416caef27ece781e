using System.Windows;
using System.Windows.Threading;

namespace BraviVel.Model.Data
{
    /// <summary>
    /// A window handed to a view model, which changes its state, calls back on its dispatcher and closes it.
    /// </summary>
    public interface IWindowBase : IWindowPara
    {
        WindowState WindowState { get; set; }

        Dispatcher Dispatcher { get; }

        void Close();

        /// <summary>
        /// The platform login window: shown again after a failed login, hidden while logging in.
        /// </summary>
        bool? ShowDialog();

        void Hide();
    }
}
