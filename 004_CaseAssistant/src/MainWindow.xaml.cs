using System.Windows;
using BraviVel.Model.Data;

namespace CaseAssistant
{
    /// <summary>
    /// The window that hosts the case list; MainWindowOperator closes, minimizes and maximizes it.
    /// </summary>
    public partial class MainWindow : Window, IControlBase
    {
        public MainWindow()
        {
            InitializeComponent();
            DataContext = new MainWindowOperator(this);
        }
    }
}
