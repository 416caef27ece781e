using System.Windows;

namespace BraviVel.Model.Data
{
    /// <summary>
    /// The window that a view model closes, minimizes and maximizes (TalvaFen, CaseAssistant, the cut and transcode screens).
    /// </summary>
    public interface IControlBase
    {
        WindowState WindowState { get; set; }

        void Close();
    }
}
