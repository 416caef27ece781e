/*
 * Video player control that hands its progress slider to whichever VideoControlViewModel becomes
 * its DataContext, so the view model can drive the slider directly.
 */
using System.Windows;
using System.Windows.Controls;

namespace VideoJoin
{
    /// <summary>
    /// VideoPlayControl.xaml 的交互逻辑
    /// </summary>
    public partial class VideoPlayControl
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public VideoPlayControl()
        {
            InitializeComponent();
            DataContextChanged += VideoPlayControl_DataContextChanged;
        }

        /// <summary>
        /// 绑定数据完成的事件
        /// </summary>
        /// <param name="sender">发生此事件的对象(常为指向该类的指针)</param>
        /// <param name="e">事件参数</param>
        private void VideoPlayControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any other DataContext value, null included, is ignored and leaves the previous model
            // holding the slider.
            var model = e.NewValue as VideoControlViewModel;
            if (model != null)
            {
                model.Slider = progressSlider;
            }
        }
    }
}
