/*
 * Code-behind for a user control that only loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using TransCodeBase;

namespace NPVideoTranscode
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
