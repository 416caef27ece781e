/*
 * Shows modal message dialogs built on the MsgBox window and returns the pressed button as a
 * CMessageBoxResult. The short Show overloads fill in the product caption, an OK button and no
 * image, then forward step by step to the four-argument form. Each full overload creates the
 * window on the application's dispatcher and sets its owner, image path, text, title and visible
 * buttons. It then shows the window modally through the dispatcher and reads Result once the
 * window closes. The timed overload adds a one-second DispatcherTimer, linked to its window
 * through Tag, that counts the title down and closes the window at zero. Two other overloads add a
 * topmost flag and checkbox, or a styled default button.
 */
using System;
using System.Collections.Generic;

namespace BraviVel.Ui.Controls
{
    /// <summary>
    /// The class keeps no state besides the image path table, and every Show blocks until its
    /// dialog closes before returning the window's Result.
    /// </summary>
    public class CMessageBox
    {
        #region 字段
        /// <summary>
        /// 图片源
        /// </summary>
        private static List<string> _imageSource = new List<string>
            {
                "Images/LogoBraviVelSmall.png",
                "Images/Question.png",  //问题
                "Images/Warning.png", //警告
                "Images/info.png",  //信息
                "Images/xiaoe.png"
            };

        #endregion
        #region 公共方法
        /// <summary>
        /// Show方法
        /// </summary>
        /// <param name="cmessageBoxText">显示的内容</param>
        /// <returns>属于CMessageBoxResult结构的值</returns>
        public static CMessageBoxResult Show(string cmessageBoxText)
        { 
            // Supplies the fixed product caption and continues down the overload chain to an
            // OK-only dialog with no image.
            return Show(cmessageBoxText, "BraviVel企业版"); 
        }
        /// <summary>
        /// Show方法
        /// </summary>
        /// <param name="cmessageBoxText">显示的内容</param>
        /// <param name="caption">标题内容</param>
        /// <returns>属于CMessageBoxResult结构的值</returns>
        public static CMessageBoxResult Show(string cmessageBoxText, string caption)
        {
            // Defaults to an OK button, and this call then reaches the four-argument overload with
            // no image.
            return Show(cmessageBoxText, caption, CMessageBoxButton.OK);
        }
        /// <summary>
        /// Show方法
        /// </summary>
        /// <param name="cmessageBoxText">显示的内容</param>
        /// <param name="CMessageBoxButton">使用的按钮类型</param>
        /// <returns>属于CMessageBoxResult结构的值</returns>
        public static CMessageBoxResult Show(string cmessageBoxText, CMessageBoxButton CMessageBoxButton)
        {
            // Uses the same fixed caption as the single-argument form, but with the caller's
            // buttons.
            return Show(cmessageBoxText, "BraviVel企业版", CMessageBoxButton);
        }
        /// <summary>
        /// Show方法
        /// </summary>
        /// <param name="cmessageBoxText">显示的内容</param>
        /// <param name="caption">标题内容</param>
        /// <param name="CMessageBoxButton">使用的按钮类型</param>
        /// <returns>属于CMessageBoxResult结构的值</returns>
        public static CMessageBoxResult Show(string cmessageBoxText, string caption, CMessageBoxButton CMessageBoxButton)
        {
            // CMessageBoxImage.None makes GetMessageBoxImagePath return an empty string, so these
            // short forms show no image.
            return Show(cmessageBoxText, caption, CMessageBoxButton, CMessageBoxImage.None);
        }


        /// <summary>
        /// Show方法 倒计时后自动关闭的弹出框
        /// </summary>
        /// <param name="cmessageBoxText">显示的内容</param>
        /// <param name="CMessageBoxButton">使用的按钮类型</param>
        /// <param name="CMessageBoxImage">图片类型</param>
        /// <param name="vartime">自动关闭前的秒数</param>
        /// <returns>属于CMessageBoxResult结构的值</returns>
        public static CMessageBoxResult Show(string cmessageBoxText, CMessageBoxButton CMessageBoxButton, CMessageBoxImage CMessageBoxImage, int vartime)
        {
            // The window is created inside Dispatcher.Invoke so it belongs to the application's UI
            // thread. Invoke runs synchronously, so window is already assigned when the lines
            // after it read it.
            MsgBox window = null;
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                window = new MsgBox();
                // If no main window exists yet, WPF makes the first window created the MainWindow,
                // so the new MsgBox may be MainWindow itself. The check avoids making a window its
                // own owner, which WPF rejects with an exception.
                if (!Equals(System.Windows.Application.Current.MainWindow, window))
                    window.Owner = System.Windows.Application.Current.MainWindow;
                window.ImagePath = GetMessageBoxImagePath(CMessageBoxImage);
            }));

            window.MessageBoxText = cmessageBoxText;
            // This overload takes no caption. The title always shows the product name and the
            // seconds left, and timer_Tick rewrites it on each tick, so vartime 5 first shows 5
            // and then 4, 3 and so on.
            window.MessageBoxTitle = "BraviVel企业版 " + vartime.ToString() + "秒" + "钟后关闭";
            // Only the buttons of the chosen set are made visible here, and any other buttons keep
            // the visibility MsgBox gives them. A value that is not listed falls back to OK.
            switch (CMessageBoxButton)
            {
                case CMessageBoxButton.OK:
                    window.OKButtonVisibility = System.Windows.Visibility.Visible;
                    break;
                case CMessageBoxButton.OKCancel:
                    window.OKButtonVisibility = System.Windows.Visibility.Visible;
                    window.CancelButtonVisibility = System.Windows.Visibility.Visible;
                    break;
                case CMessageBoxButton.YesNo:
                    window.YesButtonVisibility = System.Windows.Visibility.Visible;
                    window.NoButtonVisibility = System.Windows.Visibility.Visible;
                    break;
                case CMessageBoxButton.YesNoCancel:
                    window.YesButtonVisibility = System.Windows.Visibility.Visible;
                    window.NoButtonVisibility = System.Windows.Visibility.Visible;
                    window.CancelButtonVisibility = System.Windows.Visibility.Visible;
                    break;
                default:
                    window.OKButtonVisibility = System.Windows.Visibility.Visible;
                    break;
            }


            // The timer ticks once a second at Background priority on the application dispatcher,
            // so timer_Tick runs on the same thread as the window.
            var timer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Background, System.Windows.Application.Current.Dispatcher);
            timer.Interval = new TimeSpan(0, 0, 0, 1);
            timer.Tick += timer_Tick;
            timer.Start();
            window.TimeValue = vartime;
            // The timer and the window point at each other through Tag: timer_Tick uses it to find
            // the window and window_Closed uses it to find the timer. Both handlers cast Tag
            // directly, so these links must be set before the dialog is shown.
            timer.Tag = window;
            window.Tag = timer;
            // If the user closes the dialog before the countdown ends, window_Closed stops the
            // timer so it no longer ticks against a closed window.
            window.Closed += window_Closed;

            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // ShowDialog blocks until the window closes and Invoke waits for it. Result is
                // therefore read only after the dialog has ended, whether by a button or by the
                // countdown.
                window.ShowDialog();
            }));

            return window.Result;
        }

        /// <summary>
        /// One static handler serves every timed dialog, and the sender tells it which dialog
        /// closed.
        /// </summary>
        static void window_Closed(object sender, EventArgs e)
        {
            // This stops the timer of the dialog that closed.
            ((System.Windows.Threading.DispatcherTimer)((MsgBox)sender).Tag).Stop();
        }

        static void timer_Tick(object sender, EventArgs e)
        {
            // The sender is the timer of one dialog, and its Tag leads back to that dialog. This
            // lets several timed dialogs count down independently through this one static handler.
            System.Windows.Threading.DispatcherTimer tickTimer = (System.Windows.Threading.DispatcherTimer)sender;
            MsgBox msgbox = tickTimer.Tag as MsgBox;
            // Trace with vartime 3: the ticks give 2, 1 and 0, and on the third tick, about three
            // seconds after the start, the window closes. A vartime of 0 or less still keeps the
            // dialog open until the first tick, about one second, because the check runs only
            // after a decrement.
            msgbox.TimeValue -= 1;
            msgbox.MessageBoxTitle = "BraviVel企业版 " + msgbox.TimeValue.ToString() + "秒" + "钟后关闭";

            if (msgbox.TimeValue <= 0)
            {
                msgbox.Close();
                // Closing the window also raises Closed, whose handler stops this same timer too.
                tickTimer.Stop();
            }
        }


        /// <summary>
        /// Show方法
        /// </summary>
        /// <param name="cmessageBoxText">显示的内容</param>
        /// <param name="caption">标题内容</param>
        /// <param name="CMessageBoxButton">使用的按钮类型</param>
        /// <param name="CMessageBoxImage">图片类型</param>
        /// <returns>属于CMessageBoxResult结构的值</returns>
        public static CMessageBoxResult Show(string cmessageBoxText, string caption, CMessageBoxButton CMessageBoxButton, CMessageBoxImage CMessageBoxImage)
        {
            // Same build, show and return sequence as the timed overload, but with the caller's
            // caption and no timer, so the dialog stays open until the user closes it.
            MsgBox window = null;
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                window = new MsgBox();
                if (!Equals(System.Windows.Application.Current.MainWindow, window))
                    window.Owner = System.Windows.Application.Current.MainWindow;
                window.ImagePath = GetMessageBoxImagePath(CMessageBoxImage);
            }));

            window.MessageBoxText = cmessageBoxText;
            window.MessageBoxTitle = caption;
            switch (CMessageBoxButton)
            {
                case CMessageBoxButton.OK:
                    window.OKButtonVisibility = System.Windows.Visibility.Visible;
                    break;
                case CMessageBoxButton.OKCancel:
                    window.OKButtonVisibility = System.Windows.Visibility.Visible;
                    window.CancelButtonVisibility = System.Windows.Visibility.Visible;
                    break;
                case CMessageBoxButton.YesNo:
                    window.YesButtonVisibility = System.Windows.Visibility.Visible;
                    window.NoButtonVisibility = System.Windows.Visibility.Visible;
                    break;
                case CMessageBoxButton.YesNoCancel:
                    window.YesButtonVisibility = System.Windows.Visibility.Visible;
                    window.NoButtonVisibility = System.Windows.Visibility.Visible;
                    window.CancelButtonVisibility = System.Windows.Visibility.Visible;
                    break;
                default:
                    window.OKButtonVisibility = System.Windows.Visibility.Visible;
                    break;
            }

            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                window.ShowDialog();
            }));

            return window.Result;
        }


        /// <summary>
        /// Show方法
        /// </summary>
        /// <param name="topMost">是否置顶</param>
        /// <param name="isShowCheckbox">是否显示复选框</param>
        /// <param name="cmessageBoxText">显示的内容</param>
        /// <param name="caption">标题内容</param>
        /// <param name="checkboxContent">复选框内容</param>
        /// <param name="CMessageBoxButton">使用的按钮类型</param>
        /// <param name="CMessageBoxImage">图片类型</param>
        /// <returns>属于CMessageBoxResult结构的值</returns>
        public static CMessageBoxResult Show(bool topMost, bool isShowCheckbox, string cmessageBoxText, string caption, string checkboxContent, CMessageBoxButton CMessageBoxButton, CMessageBoxImage CMessageBoxImage)
        {
            // Adds a topmost flag and an optional checkbox to the four-argument form, and can
            // remap the result after the dialog closes.
            MsgBox window = null;
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                window = new MsgBox();
                if (!Equals(System.Windows.Application.Current.MainWindow, window))
                    window.Owner = System.Windows.Application.Current.MainWindow;
                window.ImagePath = GetMessageBoxImagePath(CMessageBoxImage);
            }));

            window.MessageBoxText = cmessageBoxText;
            window.MessageBoxTitle = caption;
            // Topmost is set on the window directly, in addition to the owner set above.
            window.Topmost = topMost;
            window.IsShowCheckbox = isShowCheckbox;
            // When the checkbox is hidden its content is forced to an empty string, so
            // checkboxContent is ignored in that case.
            window.CheckBoxContent = isShowCheckbox ? checkboxContent : "";
            switch (CMessageBoxButton)
            {
                case CMessageBoxButton.OK:
                    window.OKButtonVisibility = System.Windows.Visibility.Visible;
                    break;
                case CMessageBoxButton.OKCancel:
                    window.OKButtonVisibility = System.Windows.Visibility.Visible;
                    window.CancelButtonVisibility = System.Windows.Visibility.Visible;
                    break;
                case CMessageBoxButton.YesNo:
                    window.YesButtonVisibility = System.Windows.Visibility.Visible;
                    window.NoButtonVisibility = System.Windows.Visibility.Visible;
                    break;
                case CMessageBoxButton.YesNoCancel:
                    window.YesButtonVisibility = System.Windows.Visibility.Visible;
                    window.NoButtonVisibility = System.Windows.Visibility.Visible;
                    window.CancelButtonVisibility = System.Windows.Visibility.Visible;
                    break;
                default:
                    window.OKButtonVisibility = System.Windows.Visibility.Visible;
                    break;
            }

            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                window.ShowDialog();
            }));

            // After the dialog closes, the window's IsIgnore decides whether the result is
            // remapped. OK becomes OKIgnore and Cancel becomes CancelIgnore, while every other
            // result, including Yes and No, comes back unchanged. For example, OK pressed with
            // IsIgnore true returns OKIgnore.
            if (window.IsIgnore())
            {
                switch (window.Result)
                {
                    case CMessageBoxResult.None:
                        break;
                    case CMessageBoxResult.Abort:
                        break;
                    case CMessageBoxResult.Retry:
                        break;
                    case CMessageBoxResult.Ignore:
                        break;
                    case CMessageBoxResult.Yes:
                        break;
                    case CMessageBoxResult.No:
                        break;
                    case CMessageBoxResult.OKIgnore:
                        break;
                    case CMessageBoxResult.CancelIgnore:
                        break;
                    case CMessageBoxResult.OK:
                        window.Result = CMessageBoxResult.OKIgnore;
                        break;
                    case CMessageBoxResult.Cancel:
                        window.Result = CMessageBoxResult.CancelIgnore;
                        break;
                    default:
                        break;
                }
            }


            return window.Result;
        }

        /// <summary>
        /// Works like the four-argument overload, and also chooses which button gets
        /// NormalButtonStyle.
        /// </summary>
        public static CMessageBoxResult Show(string cmessageBoxText, string caption, CMessageBoxButton CMessageBoxButton, CMessageBoxImage CMessageBoxImage, CMessageBoxDefaultButton CMessageBoxDefaultButton)
        {
            MsgBox window = null;
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                window = new MsgBox();
                if (!Equals(System.Windows.Application.Current.MainWindow, window))
                    window.Owner = System.Windows.Application.Current.MainWindow;
                window.ImagePath = GetMessageBoxImagePath(CMessageBoxImage);
            }));

            window.MessageBoxText = cmessageBoxText;
            window.MessageBoxTitle = caption;
            switch (CMessageBoxButton)
            {
                case CMessageBoxButton.OK:
                    window.OKButtonVisibility = System.Windows.Visibility.Visible;
                    break;
                case CMessageBoxButton.OKCancel:
                    window.OKButtonVisibility = System.Windows.Visibility.Visible;
                    window.CancelButtonVisibility = System.Windows.Visibility.Visible;
                    break;
                case CMessageBoxButton.YesNo:
                    window.YesButtonVisibility = System.Windows.Visibility.Visible;
                    window.NoButtonVisibility = System.Windows.Visibility.Visible;
                    break;
                case CMessageBoxButton.YesNoCancel:
                    window.YesButtonVisibility = System.Windows.Visibility.Visible;
                    window.NoButtonVisibility = System.Windows.Visibility.Visible;
                    window.CancelButtonVisibility = System.Windows.Visibility.Visible;
                    break;
                default:
                    window.OKButtonVisibility = System.Windows.Visibility.Visible;
                    break;
            }
            // The chosen default button gets NormalButtonStyle and the other three get
            // NotNormalButtonStyle. None, or any value not listed, leaves all four styles as
            // MsgBox sets them. Styles are set on hidden buttons as well, so choosing Yes as the
            // default with OK buttons marks no visible button.
            switch (CMessageBoxDefaultButton)
            {
                case CMessageBoxDefaultButton.OK:
                    window.OKButtonStyle = ButtonStyle.NormalButtonStyle;
                    window.CancelButtonStyle = ButtonStyle.NotNormalButtonStyle;
                    window.YesButtonStyle = ButtonStyle.NotNormalButtonStyle;
                    window.NoButtonStyle = ButtonStyle.NotNormalButtonStyle;
                    break;
                case CMessageBoxDefaultButton.Cancel:
                    window.OKButtonStyle = ButtonStyle.NotNormalButtonStyle;
                    window.CancelButtonStyle = ButtonStyle.NormalButtonStyle;
                    window.YesButtonStyle = ButtonStyle.NotNormalButtonStyle;
                    window.NoButtonStyle = ButtonStyle.NotNormalButtonStyle;
                    break;
                case CMessageBoxDefaultButton.Yes:
                    window.OKButtonStyle = ButtonStyle.NotNormalButtonStyle;
                    window.CancelButtonStyle = ButtonStyle.NotNormalButtonStyle;
                    window.YesButtonStyle = ButtonStyle.NormalButtonStyle;
                    window.NoButtonStyle = ButtonStyle.NotNormalButtonStyle;
                    break;
                case CMessageBoxDefaultButton.No:
                    window.OKButtonStyle = ButtonStyle.NotNormalButtonStyle;
                    window.CancelButtonStyle = ButtonStyle.NotNormalButtonStyle;
                    window.YesButtonStyle = ButtonStyle.NotNormalButtonStyle;
                    window.NoButtonStyle = ButtonStyle.NormalButtonStyle;
                    break;
                case CMessageBoxDefaultButton.None:
                    break;
            }
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                window.ShowDialog();
            }));

            return window.Result;
        }



        #endregion

        #region 私有方法
        /// <summary>
        /// Builds a file path by appending an entry of _imageSource to the application base
        /// directory. None, or any value not listed, gives an empty string. For Warning the result
        /// is the base directory followed by Images/Warning.png. No separator is inserted, so the
        /// join relies on BaseDirectory already ending in one.
        /// </summary>
        private static string GetMessageBoxImagePath(CMessageBoxImage CMessageBoxImage)
        {
            string path = AppDomain.CurrentDomain.BaseDirectory;
            string start = "";
            switch (CMessageBoxImage)
            {
                case CMessageBoxImage.None:
                    break;
                case CMessageBoxImage.Ok:
                    start = string.Format("{0}{1}", path, _imageSource[4]);
                    break;
                case CMessageBoxImage.Question:
                    start = string.Format(@"{0}{1}", path, _imageSource[1]);
                    break;
                case CMessageBoxImage.Warning:
                    start = string.Format(@"{0}{1}", path, _imageSource[2]);
                    break;
                case CMessageBoxImage.Information:
                    start = string.Format(@"{0}{1}", path, _imageSource[3]);
                    break;
                case CMessageBoxImage.Error:
                    // Error uses index 0, the logo entry.
                    start = string.Format(@"{0}{1}", path, _imageSource[0]);//失败
                    break;
                default:
                    break;
            }

            return start;
        }
        #endregion
    }
}
