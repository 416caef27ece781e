/*
 * Shows this library's own message boxes (MsgBox, plus MessageWindow for the buttonless case) with
 * localized captions, an icon path, DPI-scaled sizes and a chosen button set. Every public Show
 * overload first makes sure the style dictionary is merged into the application's resources. It
 * then builds the window through CreateMessageBox inside Dispatcher.Invoke, sets its text and
 * buttons, and shows it modally; the overload returns the MsgBox Result once the dialog closes.
 * The static text fields are filled by InitMsgText and refilled whenever the language manager
 * raises LanguageChanged. ShowNotice and ShowMessage show the box non-modally, and the timed Show
 * overload counts down and closes it with a DispatcherTimer.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using Soft.Language;
using System.Windows.Controls;
using System.Windows.Resources;

namespace Soft.Controls.Wpf
{
    /// <summary>
    /// Metro风格弹出对话框
    /// </summary>
    public class CMessageBox
    {
        #region 变量定义

        /// <summary>
        /// Localized caption, countdown format and button or checkbox texts, filled by InitMsgText
        /// from the language resource "Soft.Controls.Wpf.Msgbox.Msgbox". CreateMessageBox copies
        /// them into each new box when the box is built, so a language change reaches only boxes
        /// created after it.
        /// </summary>
        private static string strMessageBoxTitle;
        private static string strMessageBoxTitleTime;
        private static string strMessageBoxBtnOKText;
        private static string strMessageBoxBtnCancelText;
        private static string strMessageBoxBtnYesText;
        private static string strMessageBoxBtnNoText;
        private static string strMessageBoxchkNVHintText;
        /// <summary>
        /// Six relative image paths that GetImage appends to the application base directory. The
        /// index depends on the image kind: Error 0, Question 1, Warning 2, Information 3, Ok 4,
        /// None 5.
        /// </summary>
        private static List<string> lstImageSource;

        #endregion

        /// <summary>
        /// Runs once, before first use of the class: it creates the image list, subscribes to
        /// language changes and loads the current texts, so the fields are set before any Show call
        /// reads them.
        /// </summary>
        static CMessageBox()
        {
            lstImageSource = new List<string> { "", "", "", "", "", "" };

            // The handler is static and never removed, so the language manager keeps it for the
            // life of the process and every language switch reloads the texts.
            LanguageManager.GetInstance("Soft.Controls.Wpf.Msgbox.Msgbox").LanguageChanged +=
           new EventHandler(WpfChanged);

            InitMsgText();
        }

        /// <summary>
        /// LanguageChanged handler; it only rereads the texts, and open boxes keep the strings they
        /// were built with.
        /// </summary>
        private static void WpfChanged(object a, EventArgs d)
        {
            InitMsgText();
        }

        #region 调用方法
        /// <summary>
        /// 初始化语言
        /// </summary>
        private static void InitMsgText()
        {
            // Each key is looked up by the same name as the field it fills; the result is stored
            // as returned, without a null or empty check.
            LanguageManager l = LanguageManager.GetInstance("Soft.Controls.Wpf.Msgbox.Msgbox");
            strMessageBoxTitle = l.GetLanguageText("strMessageBoxTitle");
            strMessageBoxTitleTime = l.GetLanguageText("strMessageBoxTitleTime");
            strMessageBoxBtnOKText = l.GetLanguageText("strMessageBoxBtnOKText");
            strMessageBoxBtnCancelText = l.GetLanguageText("strMessageBoxBtnCancelText");
            strMessageBoxBtnYesText = l.GetLanguageText("strMessageBoxBtnYesText");
            strMessageBoxBtnNoText = l.GetLanguageText("strMessageBoxBtnNoText");
            strMessageBoxchkNVHintText = l.GetLanguageText("strMessageBoxchkNVHintText");

        }

        /// <summary>
        /// Builds a MsgBox with icon path and localized button and checkbox texts, then sizes it.
        /// The size comes from theme resources when present and is scaled down for 120 or 144 DPI.
        /// Callers invoke it on the application dispatcher.
        /// </summary>
        private static MsgBox CreateMessageBox(CMessageBoxImage cMessageBoxImage)
        {
            MsgBox cMessageBox = new MsgBox
            {
                ImagePath = GetImage(cMessageBoxImage),
                OKButton = { Content = strMessageBoxBtnOKText },
                CancelButton = { Content = strMessageBoxBtnCancelText },
                YesButton = { Content =  strMessageBoxBtnYesText},
                NoButton = { Content =  strMessageBoxBtnNoText},
                chkNVHint = { Content = strMessageBoxchkNVHintText }
            };

            // Fallback size, used when the "cmsgWidth" and "cmsgHeight" resources are not found.
            double windowWidth = 400;
            double windowHeight =215;
            try
            {
                // TryFindResource returns null for a missing key rather than throwing, and the
                // value is parsed from its string form so that a double or a string resource both
                // work.
                object cmsgWidth = cMessageBox.TryFindResource("cmsgWidth");
                object cmsgHeight = cMessageBox.TryFindResource("cmsgHeight");
                if (cmsgWidth != null)
                {
                    Double.TryParse(cmsgWidth.ToString(),out windowWidth);
                }
                if (cmsgHeight != null)
                {
                    Double.TryParse(cmsgHeight.ToString(), out windowHeight);
                }
            }
            catch (Exception)
            {
            	
            }
            // A Graphics for the null window handle reads the desktop DPI; the using block
            // releases the device context right after the read.
            using (System.Drawing.Graphics graphics =
    System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                float dpiX = graphics.DpiX;
                switch ((int)dpiX)
                {
                    // Only 120 and 144 DPI are scaled; any other DPI keeps the size as read.
                    // Example at 120: 400 x 215 becomes 320 x 172.
                    case 120:////系统放大125%
                        windowWidth = windowWidth / 1.25;
                        windowHeight = windowHeight / 1.25;
                        break;
                    case 144://系统放大150%
                        windowWidth = windowWidth / 1.5;
                        windowHeight = windowHeight / 1.5;
                        break;
                }
            }

            cMessageBox.Width = windowWidth;
            cMessageBox.Height = windowHeight;
            return cMessageBox;
        }


        /// <summary>
        /// 带确认提示的提示框
        /// </summary>
        /// <param name="cmessageBoxText"></param>
        /// <returns></returns>
        public static CMessageBoxResult Show(string cmessageBoxText)
        {
            // Uses the localized default caption and continues through the caption overload, then
            // OK-only, then no image.
            return Show(cmessageBoxText, strMessageBoxTitle);
        }

        /// <summary>
        /// 带确认提示的提示框
        /// </summary>
        /// <param name="cmessageBoxText"></param>
        /// <param name="caption"></param>
        /// <returns></returns>
        public static CMessageBoxResult Show(string cmessageBoxText, string caption)
        {
            // Defaults to a single OK button and continues to the overload that adds the image
            // argument.
            return Show(cmessageBoxText, caption, CMessageBoxButton.OK);
        }

        /// <summary>
        /// 不带标题的提示框
        /// </summary>
        /// <param name="cmessageBoxText"></param>
        /// <param name="CMessageBoxButton"></param>
        /// <returns></returns>
        public static CMessageBoxResult Show(string cmessageBoxText, CMessageBoxButton CMessageBoxButton)
        {
            CMessageBoxResult Result = CMessageBoxResult.None;
            // With no buttons the text goes to the non-modal MessageWindow. That call returns at
            // once, so this path always returns None.
            if (CMessageBoxButton == CMessageBoxButton.None)
            {
                ShowMessage(cmessageBoxText, CMessageBoxButton);
            }
            else
            {
                // Any other button set uses the localized default caption in the modal MsgBox
                // path.
                Result = CMessageBox.Show(cmessageBoxText, strMessageBoxTitle, CMessageBoxButton);
            }
            return Result;
        }

        /// <summary>
        /// 带确认提示的提示框
        /// </summary>
        /// <param name="cmessageBoxText"></param>
        /// <param name="caption"></param>
        /// <param name="cMessageBoxButton"></param>
        /// <returns></returns>
        public static CMessageBoxResult Show(string cmessageBoxText, string caption, CMessageBoxButton cMessageBoxButton)
        {
            // Adds CMessageBoxImage.None, which GetImage maps to list entry 5, and shows modally.
            return Show(cmessageBoxText, caption, cMessageBoxButton, CMessageBoxImage.None);
        }


        /// <summary>
        /// 自动关闭的提示框
        /// </summary>
        /// <param name="cmessageBoxText"></param>
        /// <param name="cMessageBoxButton"></param>
        /// <param name="cMessageBoxImage"></param>
        /// <param name="vartime"></param>
        /// <returns></returns>
        public static CMessageBoxResult Show(string cmessageBoxText,
            CMessageBoxButton cMessageBoxButton, CMessageBoxImage cMessageBoxImage, int vartime)
        {

            // Modal box that closes itself after vartime seconds. It takes no caption: the title
            // is the localized title followed by the formatted remaining seconds, refreshed on
            // each timer tick.
            MsgBox window = null;
            //加载样式
            try
            {
                // FindResource throws when the key is absent from the application's resources.
                // That exception is the signal to load the style dictionary, so later calls skip
                // the load.
                Application.Current.FindResource("ConfirmMessageStyle");
            }
            catch (Exception)
            {
                ResourceDictionary windowResourceDictionary =
                        (ResourceDictionary)Application.LoadComponent
                        (new Uri(CMessageBox.strStyleFilePath, UriKind.Relative));
                // Inserting at index 0 puts the style dictionary before every other merged
                // dictionary, and lookups give later merged dictionaries precedence. Application
                // styles with the same keys therefore override it.
                Application.Current.Resources.MergedDictionaries.Insert(0, windowResourceDictionary);
            }

            // Invoke is synchronous, so window is assigned when the call returns and the code
            // below can use it.
            Application.Current.Dispatcher.Invoke(new Action(
                  () =>
                      {
                          window = CreateMessageBox(cMessageBoxImage);
                          // A Window created while MainWindow is unset can itself become
                          // MainWindow. The Equals check keeps the box from being made its own
                          // owner, which WPF rejects.
                          if (Application.Current.MainWindow != null && !Equals(Application.Current.MainWindow, window))
                          {
                              window.Owner = Application.Current.MainWindow;
                          }
                      })
            );
            window.MessageBoxText = cmessageBoxText;
            // strMessageBoxTitleTime is a composite format string whose {0} receives the seconds,
            // e.g. vartime 5 puts 5 into the title at first.
            window.MessageBoxTitle = strMessageBoxTitle+String.Format(strMessageBoxTitleTime,vartime);
            // Only the buttons of the requested set are made visible here. Any other value,
            // including None, falls to the OK-only case.
            switch (cMessageBoxButton)
            {
                case CMessageBoxButton.OKCancel:
                    window.OKButtonVisibility = Visibility.Visible;
                    window.CancelButtonVisibility = Visibility.Visible;
                    break;

                case CMessageBoxButton.YesNo:
                    window.YesButtonVisibility = Visibility.Visible;
                    window.NoButtonVisibility = Visibility.Visible;
                    break;

                case CMessageBoxButton.YesNoCancel:
                    window.YesButtonVisibility = Visibility.Visible;
                    window.NoButtonVisibility = Visibility.Visible;
                    window.CancelButtonVisibility = Visibility.Visible;
                    break;

                case CMessageBoxButton.OK:
                default:
                    window.OKButtonVisibility = Visibility.Visible;
                    break;
            }

            //启动计时器
            DispatcherTimer timer = new DispatcherTimer();
            // One-second interval; the timer runs on the calling thread's dispatcher and is
            // started before the dialog opens, so ticks are handled by the dialog's message loop.
            timer.Interval = new TimeSpan(0, 0, 0, 1);
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
            window.TimeValue = vartime;
            // Timer and window point at each other through Tag, so each event handler can reach
            // its partner from the sender alone.
            timer.Tag = window;
            window.Tag = timer;
            // Stops the timer when the user closes the box before the countdown ends, so later
            // ticks do not touch a closed window.
            window.Closed += new EventHandler(window_Closed);
            // ShowDialog blocks until the box closes, and Invoke waits for it, so the Result below
            // is read after the user answered or the countdown ran out.
            Application.Current.Dispatcher.Invoke(new Action(
                 () =>
                     window.ShowDialog())
            );
            // Result is whatever the MsgBox holds at close; this method does not set it when the
            // timer closes the box.
            return window.Result;
        }

        /// <summary>
        /// 停止计时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void window_Closed(object sender, EventArgs e)
        {
            // This stops the timer of the box that closed.
            ((DispatcherTimer)((MsgBox)sender).Tag).Stop();
        }

        /// <summary>
        /// 计时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void timer_Tick(object sender, EventArgs e)
        {
            // The window comes from the timer's Tag set by the timed Show; the null check covers a
            // timer whose Tag is not a MsgBox.
            DispatcherTimer tickTimer = (DispatcherTimer)sender;
            MsgBox window = tickTimer.Tag as MsgBox;
            if (window != null)
            {
                // Example with vartime 3: ticks show 2, 1, then 0, and the third tick closes the
                // box about three seconds after it opened.
                window.TimeValue--;
                window.MessageBoxTitle = strMessageBoxTitle + String.Format(strMessageBoxTitleTime, window.TimeValue);
                // Close also raises Closed, whose handler stops the same timer; the second Stop
                // call has no further effect.
                if (window.TimeValue <= 0)
                {
                    window.Close();
                    tickTimer.Stop();
                }
            }
        }

        /// <summary>
        /// Non-modal box with no buttons or caption, used for CMessageBoxButton.None. It loads its
        /// own style dictionary under the key "MessageStyle" and always uses the None image.
        /// </summary>
        private static void ShowMessage(string cmessageBoxText, CMessageBoxButton cMessageBoxButton)
        {
            MessageWindow window = null;

            //加载样式
            try
            {
                // Same load-once check as the MsgBox path, but keyed on the MessageWindow style.
                Application.Current.FindResource("MessageStyle");
            }
            catch (Exception)
            {
                ResourceDictionary windowResourceDictionary =
                        (ResourceDictionary)Application.LoadComponent
                        (new Uri("/Soft.Controls.Wpf;component/WPF/MsgBox/MessageStype.xaml", UriKind.Relative));
                Application.Current.Resources.MergedDictionaries.Insert(0, windowResourceDictionary);
            }

            // The window is created on the application's dispatcher thread and assigned before
            // Invoke returns.
            Application.Current.Dispatcher.Invoke(new Action(
                () => window = new MessageWindow
                          {
                              ImagePath = GetImage(CMessageBoxImage.None)
                          }));

            window.MessageBoxText = cmessageBoxText;
            // Show returns immediately, without owner or result, so the caller continues while the
            // message stays open.
            window.Show();
        }

        #endregion

        /// <summary>
        /// Main modal path for caption, button set and image. The shorter Show overloads end here.
        /// It returns the MsgBox Result after the dialog closes.
        /// </summary>
        public static CMessageBoxResult Show(
            string cmessageBoxText, string caption,
            CMessageBoxButton cMessageBoxButton, CMessageBoxImage cMessageBoxImage)
        {
            MsgBox window = null;

            //加载样式
            try
            {
                Application.Current.FindResource("ConfirmMessageStyle");
            }
            catch (Exception)
            {
                ResourceDictionary windowResourceDictionary =
                        (ResourceDictionary)Application.LoadComponent
                        (new Uri(CMessageBox.strStyleFilePath, UriKind.Relative));
                Application.Current.Resources.MergedDictionaries.Insert(0, windowResourceDictionary);
            }

            Application.Current.Dispatcher.Invoke(new Action(
                () =>
                {
                    window = CreateMessageBox(cMessageBoxImage);
                    if (Application.Current.MainWindow != null && !Equals(Application.Current.MainWindow, window))
                    {
                        window.Owner = Application.Current.MainWindow;
                    }
                }));

            window.MessageBoxText = cmessageBoxText;
            // The caption is used as given; the localized default title applies only when a
            // shorter overload passed it in.
            window.MessageBoxTitle = caption;
            switch (cMessageBoxButton)
            {
                case CMessageBoxButton.OKCancel:
                    window.OKButtonVisibility = Visibility.Visible;
                    window.CancelButtonVisibility = Visibility.Visible;
                    break;

                case CMessageBoxButton.YesNo:
                    window.YesButtonVisibility = Visibility.Visible;
                    window.NoButtonVisibility = Visibility.Visible;
                    break;

                case CMessageBoxButton.YesNoCancel:
                    window.YesButtonVisibility = Visibility.Visible;
                    window.NoButtonVisibility = Visibility.Visible;
                    window.CancelButtonVisibility = Visibility.Visible;
                    break;

                case CMessageBoxButton.OK:
                default:
                    window.OKButtonVisibility = Visibility.Visible;
                    break;
            }
            // ShowDialog runs on the dispatcher thread and blocks until the box closes.
            Application.Current.Dispatcher.Invoke(new Action(() => window.ShowDialog()));

            // Read after the dialog closes, so it reflects the button the user chose.
            return window.Result;
        }




        /// <summary>
        /// Modal box that can also be topmost and show a checkbox with caller text. A ticked
        /// checkbox turns OK or Cancel into their Ignore variants.
        /// </summary>
        public static CMessageBoxResult Show(bool topMost, bool isShowCheckbox, string cmessageBoxText, string caption, string checkboxContent,
            CMessageBoxButton cMessageBoxButton, CMessageBoxImage cMessageBoxImage)
        {
            MsgBox window = null;
            //加载样式
            try
            {
                Application.Current.FindResource("ConfirmMessageStyle");
            }
            catch (Exception)
            {
                ResourceDictionary windowResourceDictionary =
                        (ResourceDictionary)Application.LoadComponent
                        (new Uri(CMessageBox.strStyleFilePath, UriKind.Relative));
                Application.Current.Resources.MergedDictionaries.Insert(0, windowResourceDictionary);
            }


            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                window = CreateMessageBox(cMessageBoxImage);
                if (Application.Current.MainWindow != null && !Equals(Application.Current.MainWindow, window))
                {
                    window.Owner = Application.Current.MainWindow;
                }
            }));
            window.MessageBoxText = cmessageBoxText;
            window.MessageBoxTitle = caption;
            // Topmost is set before the dialog opens, so it applies from the first display.
            window.Topmost = topMost;
            window.IsShowCheckbox = isShowCheckbox;
            // When the checkbox is hidden its content is cleared, so checkboxContent is ignored.
            window.CheckBoxContent = isShowCheckbox ? checkboxContent : "";
            switch (cMessageBoxButton)
            {
                case CMessageBoxButton.OKCancel:
                    window.OKButtonVisibility = Visibility.Visible;
                    window.CancelButtonVisibility = Visibility.Visible;
                    break;

                case CMessageBoxButton.YesNo:
                    window.YesButtonVisibility = Visibility.Visible;
                    window.NoButtonVisibility = Visibility.Visible;
                    break;

                case CMessageBoxButton.YesNoCancel:
                    window.YesButtonVisibility = Visibility.Visible;
                    window.NoButtonVisibility = Visibility.Visible;
                    window.CancelButtonVisibility = Visibility.Visible;
                    break;

                case CMessageBoxButton.OK:
                default:
                    window.OKButtonVisibility = Visibility.Visible;
                    break;
            }
            Application.Current.Dispatcher.Invoke(new Action(() => window.ShowDialog()));

            // IsIgnore is queried after the dialog closes, so it reports the final state of the
            // checkbox.
            if (window.IsIgnore())
            {
                // Only OK and Cancel have Ignore variants; Yes, No and None are returned unchanged
                // even when IsIgnore is true.
                switch (window.Result)
                {
                    case CMessageBoxResult.OK:
                        window.Result = CMessageBoxResult.OKIgnore;
                        break;
                    case CMessageBoxResult.Cancel:
                        window.Result = CMessageBoxResult.CancelIgnore;
                        break;
                }
            }

            return window.Result;
        }

        /// <summary>
        /// Modal box like the four-argument Show, but the caller also picks which button gets the
        /// highlighted style.
        /// </summary>
        public static CMessageBoxResult Show(string cmessageBoxText, string caption,
            CMessageBoxButton cMessageBoxButton, CMessageBoxImage cMessageBoxImage,
            CMessageBoxDefaultButton cMessageBoxDefaultButton)
        {
            MsgBox window = null;
            //加载样式
            try
            {
                Application.Current.FindResource("ConfirmMessageStyle");
            }
            catch (Exception)
            {
                ResourceDictionary windowResourceDictionary =
                        (ResourceDictionary)Application.LoadComponent
                        (new Uri(CMessageBox.strStyleFilePath, UriKind.Relative));
                Application.Current.Resources.MergedDictionaries.Insert(0, windowResourceDictionary);
            }

            Application.Current.Dispatcher.Invoke(new Action(
                () =>
                {
                    window = CreateMessageBox(cMessageBoxImage);
                    if (Application.Current.MainWindow != null && !Equals(Application.Current.MainWindow, window))
                    {
                        window.Owner = Application.Current.MainWindow;
                    }
                }));

            window.MessageBoxText = cmessageBoxText;
            window.MessageBoxTitle = caption;
            switch (cMessageBoxButton)
            {
                case CMessageBoxButton.OKCancel:
                    window.OKButtonVisibility = Visibility.Visible;
                    window.CancelButtonVisibility = Visibility.Visible;
                    break;

                case CMessageBoxButton.YesNo:
                    window.YesButtonVisibility = Visibility.Visible;
                    window.NoButtonVisibility = Visibility.Visible;
                    break;

                case CMessageBoxButton.YesNoCancel:
                    window.YesButtonVisibility = Visibility.Visible;
                    window.NoButtonVisibility = Visibility.Visible;
                    window.CancelButtonVisibility = Visibility.Visible;
                    break;

                case CMessageBoxButton.OK:
                default:
                    window.OKButtonVisibility = Visibility.Visible;
                    break;
            }
            // Exactly one button receives NormalButtonStyle and the other three
            // NotNormalButtonStyle, whether or not they are visible. None, or any value not
            // listed, leaves the styles as the MsgBox sets them.
            switch (cMessageBoxDefaultButton)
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
                // No default button requested, so the styles are left untouched.
                case CMessageBoxDefaultButton.None:
                    break;
            }
            Application.Current.Dispatcher.Invoke(new Action(() => window.ShowDialog()));

            return window.Result;
        }


        /// <summary>
        /// Builds an absolute image path by appending the list entry for the image kind to the
        /// application base directory. An undefined enum value falls to default and returns the
        /// initial empty path.
        /// </summary>
        private static string GetImage(CMessageBoxImage imageType)
        {
            // BaseDirectory normally ends with a directory separator, which is why the parts are
            // joined with no separator between them.
            string basepath = AppDomain.CurrentDomain.BaseDirectory;
            string path = "";
            switch (imageType)
            {
                case CMessageBoxImage.None:
                    // None uses the last list entry, index 5, not index 0.
                    path = string.Format("{0}{1}", basepath, lstImageSource[5]);
                    break;
                case CMessageBoxImage.Ok:
                    path = string.Format("{0}{1}", basepath, lstImageSource[4]);
                    break;
                case CMessageBoxImage.Error:
                    path = string.Format("{0}{1}", basepath, lstImageSource[0]);
                    break;
                case CMessageBoxImage.Question:
                    path = string.Format("{0}{1}", basepath, lstImageSource[1]);
                    break;
                case CMessageBoxImage.Warning:
                    path = string.Format("{0}{1}", basepath, lstImageSource[2]);
                    break;
                case CMessageBoxImage.Information:
                    path = string.Format("{0}{1}", basepath, lstImageSource[3]);
                    break;
                default:
                    break;
            }
            return path;
        }

        /// <summary>
        /// 消息提示框
        /// </summary>
        /// <param name="cmessageBoxText"></param>
        /// <param name="caption"></param>
        /// <param name="cMessageBoxButton"></param>
        /// <param name="cMessageBoxImage"></param>
        /// <param name="closEventHandler"></param>
        /// <returns></returns>
        public static CMessageBoxResult ShowNotice(string cmessageBoxText, string caption,
            CMessageBoxButton cMessageBoxButton, CMessageBoxImage cMessageBoxImage, Action<object> closEventHandler)
        {
            // Passes true for isOwer, so the notice is owned by the main window when one exists.
            return ShowNotice(cmessageBoxText, caption, cMessageBoxButton, cMessageBoxImage, closEventHandler, true);
        }

        /// <summary>
        /// 消息提示框
        /// </summary>
        /// <param name="cmessageBoxText"></param>
        /// <param name="caption"></param>
        /// <param name="cMessageBoxButton"></param>
        /// <param name="cMessageBoxImage"></param>
        /// <param name="closEventHandler"></param>
        /// <param name="isOwer"></param>
        /// <returns></returns>
        public static CMessageBoxResult ShowNotice(string cmessageBoxText, string caption,
            CMessageBoxButton cMessageBoxButton,
            CMessageBoxImage cMessageBoxImage, Action<object> closEventHandler, bool isOwer)
        {
            // Shows a non-modal notice placed near the bottom-right corner of the screen that
            // holds the main window's top-left point. The user's answer is delivered through
            // closEventHandler, handed to the box by SetEventHandle, rather than through the
            // return value.
            MsgBox window = null;

            //加载样式
            try
            {
                Application.Current.FindResource("ConfirmMessageStyle");
            }
            catch (Exception)
            {
                ResourceDictionary windowResourceDictionary =
                        (ResourceDictionary)Application.LoadComponent
                        (new Uri(CMessageBox.strStyleFilePath, UriKind.Relative));
                Application.Current.Resources.MergedDictionaries.Insert(0, windowResourceDictionary);
            }

            Application.Current.Dispatcher.Invoke(new Action(
                    () =>
                    {
                        window = CreateMessageBox(cMessageBoxImage);
                        // With isOwer false the notice gets no owner, so it is not tied to the
                        // main window.
                        if (isOwer && Application.Current.MainWindow != null && !Equals(Application.Current.MainWindow, window))
                        {
                            window.Owner = Application.Current.MainWindow;
                        }
                    }));

            window.MessageBoxText = cmessageBoxText;
            window.MessageBoxTitle = caption;
            switch (cMessageBoxButton)
            {
                case CMessageBoxButton.OKCancel:
                    window.OKButtonVisibility = Visibility.Visible;
                    window.CancelButtonVisibility = Visibility.Visible;
                    break;

                case CMessageBoxButton.YesNo:
                    window.YesButtonVisibility = Visibility.Visible;
                    window.NoButtonVisibility = Visibility.Visible;
                    break;

                case CMessageBoxButton.YesNoCancel:
                    window.YesButtonVisibility = Visibility.Visible;
                    window.NoButtonVisibility = Visibility.Visible;
                    window.CancelButtonVisibility = Visibility.Visible;
                    break;

                case CMessageBoxButton.OK:
                default:
                    window.OKButtonVisibility = Visibility.Visible;
                    break;
            }

            // Handler registration, positioning and Show run together on the dispatcher thread.
            Application.Current.Dispatcher.Invoke(new Action(
                () =>
                {
                    // The close callback is registered before Show, so it is in place before the
                    // box can be closed.
                    window.SetEventHandle(closEventHandler);
                    int mainWindowX = 0;
                    int mainWindowY = 0;
                    // Without a main window the point stays (0,0), which selects the screen whose
                    // working area contains that point.
                    if (Application.Current.MainWindow != null)
                    {
                        mainWindowX = (int)Application.Current.MainWindow.Left;
                        mainWindowY = (int)Application.Current.MainWindow.Top;
                    }
                    System.Drawing.Point newPoint = new System.Drawing.Point(mainWindowX, mainWindowY);

                    int height = 0;
                    int widht = 0;

                    // First screen whose working area contains the point wins. If none contains
                    // it, width and height stay 0 and the box is placed at negative coordinates.
                    foreach (System.Windows.Forms.Screen s in System.Windows.Forms.Screen.AllScreens)
                    {
                        if (s.WorkingArea.Contains(newPoint))
                        {
                            height = s.WorkingArea.Height;
                            widht = s.WorkingArea.Width;
                            break;
                        }
                    }
                    //获取绘制区域
                    double X = widht - window.Width + 10;
                    // At unscaled DPI the box's right and bottom edges sit 10 units past the
                    // working area's width and height. Example: 1920 x 1040 area and a 320 x 172
                    // box give X 1610 and Y 878.
                    double Y = height - window.Height + 10;
                    window.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;

                    //确保窗体不会显示到屏幕的最外围
                    using (
                    System.Drawing.Graphics graphics =
     System.Drawing.Graphics.FromHwnd(IntPtr.Zero)
                    )
                    {
                        // The Screen working area is in physical pixels while Left and Top are in
                        // WPF units. At 120 or 144 DPI the position is recomputed by scaling the
                        // box up and the result down.
                        float dpiX = graphics.DpiX;
                        switch ((int)dpiX)
                        {
                            case 120:
                                // Example at 120 DPI with a 1920 x 1040 area and a 320 x 172 box:
                                // X = (1920 - 400) / 1.25 + 10 = 1226 and Y = (1040 - 215) / 1.25
                                // + 10 = 670.
                                X = (widht - window.Width * 1.25) / 1.25 + 10;
                                Y = (height - window.Height * 1.25) / 1.25 + 10;
                                break;
                            case 144:
                                X = (widht - window.Width * 1.5) / 1.5 + 10;
                                Y = (height - window.Height * 1.5) / 1.5 + 10;
                                break;
                        }
                    }

                    // Left and Top take effect because WindowStartupLocation was set to Manual
                    // above.
                    window.Left = X;
                    window.Top = Y;
                    // Show does not block, so this Invoke returns while the notice is still open.
                    window.Show();
                }));


            // Read right after the non-modal Show, so it is the Result the box holds on opening,
            // not the user's answer.
            return window.Result;
        }

        #region 对话框参数

        /// <summary>
        /// Pack-style relative URI of the MsgBox style dictionary inside the Soft.Controls.Wpf
        /// assembly, loaded by every MsgBox path when the "ConfirmMessageStyle" key is missing.
        /// </summary>
        private const string strStyleFilePath = "/Soft.Controls.Wpf;component/WPF/MsgBox/MsgBoxStyle.xaml";

        #endregion
    }
}
