/*
 * User control whose code only loads its XAML-defined content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using Soft.Controls.Wpf;


namespace VideoJoin
{
    /// <summary>
    /// 输出框架
    /// </summary>
    public partial class ConfigParamCtl : UserControl
    {
        /// <summary>
        /// 默认构造
        /// </summary>
        public ConfigParamCtl()
        {
            InitializeComponent();
        }

    }
}
