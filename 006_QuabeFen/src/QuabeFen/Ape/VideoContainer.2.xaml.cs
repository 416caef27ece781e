/*
 * Code-behind for the video container control. A mouse press on markerSlider1 hit-tests the click
 * and, when it finds a Rectangle, makes it the view model's selected rectangle. The save button
 * gets merge arguments from the view model and shows them in a modal VideoMarkWindow. Afterwards
 * it records in the static SaveVideoFlag whether the target file now exists. Both handlers do
 * nothing when DataContext is not a MainWindowViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using QuabeFen.Views;
using Soft.Controls.Wpf;
using VideoEditCommon;
using Grid = System.Windows.Controls.Grid;
using Image = System.Windows.Controls.Image;
using UserControl = System.Windows.Controls.UserControl;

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
            var vm = DataContext as MainWindowViewModel;
            var p = e.GetPosition(markerSlider1);
            // The hit test uses the point relative to the slider, so the result is null when
            // nothing visual lies under the click and the handler exits.
            var hitResult = VisualTreeHelper.HitTest(markerSlider1, p);
            if (hitResult == null)
            {
                return;
            }

            // Common.FindVisualParent resolves a Rectangle from the hit visual; if none is found,
            // the current selection is left as it was.
            var hitBlock = Common.FindVisualParent<Rectangle>(hitResult.VisualHit);
            if (hitBlock != null)
            {
                if (vm != null)
                {
                    vm.VideControlModel.SelectedRectangle = hitBlock;
                }
            }
        }

        private void BtnSave_OnClick(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as MainWindowViewModel;
            if (vm == null)
            {
                return;
            }

            // A null result means there is nothing to merge, so no window opens and SaveVideoFlag
            // keeps its old value.
            VideoMarkMergerEventArgs mergerEventArgs = vm.OperationViewControl.GetVideoMarkMergerArgs();

            if (mergerEventArgs != null)
            {
                VideoMarkWindow app = new VideoMarkWindow(mergerEventArgs, vm.OperationViewControl.DateTimer);
                app.ShowDialog();
                // ShowDialog blocks until the mark window closes, so this existence check sees
                // whatever that window wrote to TargetUrl.
                MainWindowViewModel.SaveVideoFlag = System.IO.File.Exists(vm.OperationViewControl.TargetUrl);
            }
        }
    }

}
