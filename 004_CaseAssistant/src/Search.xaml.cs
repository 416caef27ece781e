/*
 * Code-behind for a search user control that only loads its XAML markup.
 */
using System.Windows.Controls;

namespace CaseAssistant
{
    /// <summary>
    /// Search.xaml 的交互逻辑
    /// </summary>
    public partial class Search : UserControl
    {
        public Search()
        {
            InitializeComponent();
        }
    }
}
