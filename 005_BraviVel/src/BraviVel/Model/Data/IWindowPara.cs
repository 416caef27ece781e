using System.Windows;

namespace BraviVel.Model.Data
{
    /// <summary>
    /// The placement of a window (position, size, size limits, state) that the main window's placement steps and
    /// the maximize command read and set.
    /// </summary>
    public interface IWindowPara
    {
        double Left { get; set; }

        double Top { get; set; }

        double Width { get; set; }

        double Height { get; set; }

        double MaxWidth { get; set; }

        double MaxHeight { get; set; }

        WindowState WindowState { get; set; }
    }

    /// <summary>
    /// A placement step applied to a control (the window decorators).
    /// </summary>
    public interface IControlPara
    {
        void Apply();
    }

    /// <summary>
    /// Puts a window on its saved screen, at its saved position and in its saved state.
    /// </summary>
    public interface IWindowDecoration
    {
        void ScreenIndexChanging(IWindowBase window, int screenIndex);

        void PostionChanging(IWindowBase window, int screenIndex, double left, double top);

        void WindowStateChanging(IWindowBase window, WindowState state);
    }

    /// <summary>
    /// The server page of the main window, which plays a file that another program hands over.
    /// </summary>
    public interface IServerCenterBase
    {
        void AcceptMessage(string fileName);
    }
}
