/*
 * Registers four named text and image elements for Wizard.UsingContainer. It also turns
 * mouse-downs on markerSlider1 into a selected Rectangle on the main view model, found by
 * hit-testing the click point.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using VideoEditCommon;
using Point = System.Windows.Point;
using Common = VideoEditCommon.Common;

namespace QuabeFen.Views
{
    /// <summary>
    /// VideoContainer.xaml 的交互逻辑
    /// </summary>
    public partial class VideoContainer : UserControl
    {
        public VideoContainer()
        {
            InitializeComponent();
            RegisterName(UsingText.Name, UsingText);
            RegisterName(UsingImage.Name, UsingImage);
            RegisterName(MarkImage.Name, MarkImage);
            RegisterName(MarkText.Name, MarkText);
            Wizard.UsingContainer = this;
        }

        private void MarkerSlider1_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            var viewModel = this.DataContext as MainWindowViewModel;
            Point markerClickPoint = e.GetPosition(markerSlider1);
            // The hit test runs against markerSlider1 at the click position and returns null when
            // no visual lies under the point.
            System.Windows.Media.HitTestResult hitTest = System.Windows.Media.VisualTreeHelper.HitTest(markerSlider1, markerClickPoint);
            if (hitTest == null)
            {
                return;
            }
            // Looks for a Rectangle starting from the visual that was hit, so a click on a child
            // element still selects its marker.
            Rectangle rectangle = Common.FindVisualParent<Rectangle>(hitTest.VisualHit);
            // A click that finds no Rectangle, or a DataContext that is not a MainWindowViewModel,
            // leaves the current selection unchanged.
            if (rectangle != null && viewModel != null)
            {
                viewModel.VideControlModel.SelectedRectangle = rectangle;
            }
        }
    }
}
