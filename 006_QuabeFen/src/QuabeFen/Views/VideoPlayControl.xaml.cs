using VideoEditCommon;
using System.Windows;
using System.Windows.Controls;

namespace QuabeFen.Views
{
	/// <summary>
	/// VideoPlayControl.xaml 的交互逻辑
	/// </summary>
	public partial class VideoPlayControl : UserControl
	{
		public VideoPlayControl()
		{
			InitializeComponent();
			DataContextChanged += VideoPlayControl_DataContextChanged;
		}

		/// <summary>
		/// Hands the slider to the view model only when the new DataContext is a
		/// VideoControlViewModel; other contexts leave it unset.
		/// </summary>
		void VideoPlayControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			VideoControlViewModel vcvm = e.NewValue as VideoControlViewModel;
			if(vcvm!=null)
				vcvm.Slider = this.progressSlider;
		}

		/// <summary>
		/// Releasing the slider seeks: the view model's MouseUpCmd takes the frame the slider was left at.
		/// </summary>
		void ProgressSlider_OnPreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			VideoControlViewModel vcvm = DataContext as VideoControlViewModel;
			if(vcvm!=null)
				vcvm.MouseUpCmd.Execute((int)progressSlider.Value);
		}
	}
}
