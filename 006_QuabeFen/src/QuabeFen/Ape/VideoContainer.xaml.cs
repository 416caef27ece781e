/*
 * Handles two actions in the video container. A press on the marker slider selects the rectangle
 * under the pointer. The save button gets merge arguments, shows them in a modal marking window,
 * and then records whether the target file exists.
 */
using QuabeFen.Ape;
using QuabeFen.Properties;
using QuabeFen.Views;
using Soft.Controls.Wpf;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Soft.Language;
using VideoEditCommon;

namespace QuabeFen.Ape
{
	/// <summary>
	/// VideoContainer.xaml 的交互逻辑
	/// </summary>
	public partial class VideoContainer : UserControl
	{
		public VideoContainer()
		{
			InitializeComponent();
		}

		private void MarkerSlider1_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			var rootVm = this.DataContext as VideoEditCommon.MainWindowViewModel;
			Point p = e.GetPosition(markerSlider1);
			// The hit test returns the deepest visual under the point, and FindVisualParent walks
			// up from it to the enclosing Rectangle. A press on empty slider area, or with no main
			// view model, changes nothing.
			HitTestResult result = VisualTreeHelper.HitTest(markerSlider1, p);
			if(result == null)
				return;
			Rectangle rectangle = VideoEditCommon.Common.FindVisualParent<Rectangle>(result.VisualHit);
			if(rectangle != null && rootVm != null)
				rootVm.VideControlModel.SelectedRectangle = rectangle;
		}

		private void BtnSave_OnClick(object sender, RoutedEventArgs e)
		{
			var mv = this.DataContext as VideoEditCommon.MainWindowViewModel;
			if(mv == null)
				return;
			var args = mv.OperationViewControl.GetVideoMarkMergerArgs();
			if(args != null)
			{
				var markWindow = new VideoMarkWindow(args,  mv.OperationViewControl.DateTimer);
				// ShowDialog blocks until the marking window closes, so the existence check below
				// sees the finished output.
				markWindow.ShowDialog();
				MainWindowViewModel.SaveVideoFlag = System.IO.File.Exists(mv.OperationViewControl.TargetUrl);
			}
		}
	}
}
