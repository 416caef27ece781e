/*
 * A draggable preview window for a date-time overlay whose state lives in a
 * DateTimePreviewViewModel data context. After loading, it reads the saved overlay colour from
 * configuration and checks the matching button. It then hands the view model the colour and the
 * stored position, and has it build the overlay image. The apply button and key-up in the text box
 * copy the overlay's canvas position into the view model's static OsdLeft and OsdTop, then run
 * OkCmd. IWindow members are implemented explicitly by passing each call on to the Window.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Soft.Controls.Wpf;
using VideoEditCommon;

namespace QuabeFen
{
    /// <summary>
    /// Interaction logic for DateTimePreviewWindow.xaml
    /// </summary>
    public partial class DateTimePreviewWindow : Window, IWindow
    {
        #region private member 

        /// <summary>
        /// The view model is cached from DataContext on the first ExcuteCmd call, and until then
        /// the arrow-key handler does not run OkCmd.
        /// </summary>
        private DateTimePreviewViewModel _oper;

        #endregion private member

        #region MyRegion

        public DateTimePreviewWindow()
        {
            InitializeComponent();
            if (Application.Current.MainWindow != null && Common.UseId == 0)
            {
                Owner = Application.Current.MainWindow;
            }
            Loaded += DateTimePreviewWindow_Loaded;
        }

        private void DateTimePreviewWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // LoadOsdSetting runs on a worker thread so its wait does not block the UI thread; the
            // control work is marshalled back to it.
            Task.Factory.StartNew(LoadOsdSetting);
        }

        #endregion

        #region private method

        /// <summary>
        /// A known colour name checks its button, while an unknown name checks none but is still
        /// passed to SelectColorCmd. The colour is selected before the border is placed from the
        /// static position and CreateOsdImg is called.
        /// </summary>
        private void SetCheckItem(string colorName)
        {
            if (string.IsNullOrEmpty(colorName))
            {
                return;
            }
            switch (colorName)
            {
                case "red":
                    RedBtn.IsChecked = true;
                    break;
                case "yellow":
                    YellowBtn.IsChecked = true;
                    break;
                case "black":
                    BlackBtn.IsChecked = true;
                    break;
                case "white":
                    WhiteBtn.IsChecked = true;
                    break;
                case "purple":
                    PurpleBtn.IsChecked = true;
                    break;
                case "green":
                    GreenBtn.IsChecked = true;
                    break;

            }
            var dataContext = DataContext as DateTimePreviewViewModel;
            if (dataContext != null)
            {
                dataContext.SelectColorCmd.Execute(colorName);
                bordOsd.SetValue(Canvas.LeftProperty, DateTimePreviewViewModel.OsdLeft);
                bordOsd.SetValue(Canvas.TopProperty, DateTimePreviewViewModel.OsdTop);
                dataContext.CreateOsdImg();
            }
        }

        #endregion

        #region event handler

        private void LimitTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            ExcuteCmd();
        }

        /// <summary>
        /// The static position is updated first, then OkCmd is executed with a null parameter.
        /// </summary>
        private void ExcuteCmd()
        {
            if (_oper == null)
            {
                _oper = DataContext as DateTimePreviewViewModel;
            }
            if (_oper != null)
            {
                DateTimePreviewViewModel.OsdLeft = GetOsdLeft();
                DateTimePreviewViewModel.OsdTop = GetOsdTop();
                _oper.OkCmd.Execute(null);
            }
        }

        #region 上下箭头  控制文本框数字增加减少

        /// <summary>
        /// Up and Down raise or lower the integer in Ltx by one and pass the new text to OkCmd.
        /// Text that is not an integer is left alone, and other keys pass through.
        /// </summary>
        private void Ltx_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            int nValue = 0;
            switch (e.Key)
            {
                case Key.Up:
                    if (int.TryParse(Ltx.Text.Trim(), out nValue))
                    {
                        Ltx.Text = (nValue + 1).ToString();
                        if (_oper != null)
                        {
                            _oper.OkCmd.Execute(Ltx.Text);
                        }
                    }
                    break;

                case Key.Down:
                    if (int.TryParse(Ltx.Text.Trim(), out nValue))
                    {
                        Ltx.Text = (nValue - 1).ToString();
                        if (_oper != null)
                        {
                            _oper.OkCmd.Execute(Ltx.Text);
                        }
                    }
                    break;
            }
        }

        #endregion

        private void UIElement_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
          
            // DragMove throws when the left button is not pressed, so it is called only while the
            // button is down.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        #region 获取osd 设置位置

        /// <summary>
        /// Reads Canvas.Left through its string form and returns 0 when that text does not parse.
        /// </summary>
        private double GetOsdLeft()
        {
            double left = 0;
            double.TryParse(bordOsd.GetValue(Canvas.LeftProperty).ToString(), out left);
            return left;
        }

        private double GetOsdTop()
        {
            
            double top = 0;
            double.TryParse(bordOsd.GetValue(Canvas.TopProperty).ToString(), out top);
            return top;
        }

        #endregion

        private void LblOsd_OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
           
        }

        private void BtnApply_OnClick(object sender, RoutedEventArgs e)
        {
            ExcuteCmd();
        }

        #endregion

        #region IWindow

        Dispatcher IWindow.Dispatcher
        {
            get { return Dispatcher; }
        }

        void IWindow.Close()
        {
            base.Close();
        }

        void IWindow.Hide()
        {
            Hide();
        }

        WindowState IWindow.WindowState
        {
            get { return WindowState; }
            set { WindowState = value; }
        }

        bool? IWindow.ShowDialog()
        {
            return ShowDialog();
        }
        #endregion

        private void LoadOsdSetting()
        {
            // Waits 100 ms on the worker thread, then on the UI thread reads the configured
            // overlay colour, defaulting to "black", and applies it, since that touches controls.
            Thread.Sleep(100);
            Dispatcher.Invoke(new Action(() =>
            {
                string color =
                    VideoEditCommon.Local.Config[XmlConfigField.OsdColorNode, "black"];
                SetCheckItem(color);
            }));
        }
    }
}
