/*
 * Code-behind for a user control that only loads its XAML markup and adds no behavior of its own.
 */
using System.Windows.Controls;
using Soft.Utils;

namespace CaseAssistant
{
    /// <summary>
    /// ConfigParamCtl.xaml 的交互逻辑
    /// </summary>
    public partial class ConfigParamCtl : UserControl
    {
        public ConfigParamCtl()
        {
            InitializeComponent();
        }
    }
}
