using System.Windows;
using System.Windows.Threading;

namespace BraviVel.Model.Data
{
    /// <summary>
    /// A window handed to a view model, which changes its state, calls back on its dispatcher and closes it.
    /// </summary>
    public interface IWindowBase
    {
        WindowState WindowState { get; set; }

        Dispatcher Dispatcher { get; }

        void Close();
    }
}
