/*
 * Code-behind for a test window that binds a DemoViewModel and registers callbacks on a
 * VideoDecoder. Clicking the button starts decoding a fixed stream on a worker thread. Two routed
 * commands grow or shrink a text block's font in steps of 5.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;

using Soft.VideoBase;
using System.Threading;

namespace QuabeFen
{
    /// <summary>
    /// Window1.xaml 的交互逻辑
    /// </summary>
    public partial class Window1 : Window
    {
        VideoDecoder _decoder;
        /// <summary>
        /// Keeping the frame delegate in a field keeps it reachable for as long as the window
        /// lives, while the decoder holds it.
        /// </summary>
        FrameDataDecodedCallback _frameCallBack;
        public Window1()
        {
            InitializeComponent();
            this.DataContext = new DemoViewModel();
            _decoder = new VideoDecoder();
            _frameCallBack = FrameCallBack;
            _decoder.SetCallback(SanpCallBack, _frameCallBack, CompleteCallBack);
        }

        private void SanpCallBack()
        { 
        
        }

        private void CompleteCallBack()
        {
 
        }

        private void FrameCallBack(int id, FrameData data)
        {
            // Each frame is released as soon as it arrives; nothing keeps its contents.
            data.Dispose();
        }

        private void slider1_PreviewMouseDown_1(object sender, MouseButtonEventArgs e)
        {
        }

        private void slider1_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void slider1_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void slider1_PreviewStylusButtonDown(object sender, StylusButtonEventArgs e)
        {
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Open and Start run on a new foreground thread so the UI thread stays free; because
            // the thread is foreground, it keeps the process alive until Run returns.
            Thread t = new Thread(Run);
            t.Start();
        }

        public void Run()
        {
            _decoder.Open("rtsp://192.168.1.254/live");
            _decoder.Start();
        }

        private void CommandBinding_Increase_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Allowed while FontSize is 50 or less, so the largest reachable size is 55: one step
            // from 50 gives 55, after which the command disables.
            if (textBlock1.FontSize > 50)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
        }

        private void CommandBinding_Increase_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            textBlock1.FontSize += 5.0;
        }

        private void CommandBinding_Decrease_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Allowed only above 5; from 8 one step gives 3, and at 5 the command is disabled.
            if (textBlock1.FontSize <= 5)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
        }

        private void CommandBinding_Decrease_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            textBlock1.FontSize -= 5.0;
        }

        
    }
}
