/*
 * Drives an on-screen guide by finding named elements in two views and toggling their visibility,
 * with a pulsing opacity animation on the element the user should click next. All state is static
 * and shared. Container and ChildElement must be assigned before use, and each Run method replaces
 * the one stored storyboard. Setting IsWizard to true starts the add-files guide, and setting it
 * to false hides the add-files, start and open guides in turn. Each guide has a Run method that
 * shows its hint text, arrow and target, and a matching _Completed method that collapses them
 * again.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace NPVideoTranscode
{
    /// <summary>
    /// Used only through its static members. The protected constructor keeps outside code from
    /// creating instances while still allowing a derived class.
    /// </summary>
    class Wizard
    {
        /// <summary>
        /// Root view searched by the import and open guides. It must be set before those methods or
        /// IsWizard run, because they call FindName on it directly.
        /// </summary>
        private static FrameworkElement _fmContainer;
        /// <summary>
        /// View searched by the start guide. It may be null, in which case RunStartClick and
        /// RunStart_Completed return without doing anything.
        /// </summary>
        private static FrameworkElement _fmChildElement;
        /// <summary>
        /// Starts as true, but the setter's side effects run only when IsWizard is assigned.
        /// </summary>
        private static bool _isWizard = true;
        /// <summary>
        /// Holds only the storyboard from the latest Run call.
        /// </summary>
        private static Storyboard _importStoryboard;

        protected Wizard()
        {
        }

        public static FrameworkElement Container
        {
            get { return _fmContainer; }
            set
            { _fmContainer = value; }

        }
        public static FrameworkElement ChildElement
        {
            get { return _fmChildElement; }
            set
            {
                _fmChildElement = value;
            }
        }

        public static bool IsWizard
        {
            get
            {
                return _isWizard;
            }
            set
            {
                _isWizard = value;
                if (_isWizard)
                {
                    // Turning the guide on starts from the first step, the add-files hint.
                    RunImportFiles();
                }
                else
                {
                    // Turning it off collapses the elements of all three steps. The start step is
                    // skipped when ChildElement is null.
                    RunImport_Completed();
                    RunStart_Completed();
                    RunOpenClick_Completed();
                }
            }
        }

        public static void RunImportFiles()
        {
            // Each FindName result is checked, so a name missing from the container's name scope
            // is skipped rather than failing.
            UIElement uiTxtShortcut = _fmContainer.FindName("TxtShortcut") as UIElement;
            if (uiTxtShortcut != null)
            {
                uiTxtShortcut.Visibility = Visibility.Visible;
            }

            UIElement uiTxtClickAdd = _fmContainer.FindName("TxtClickAdd") as UIElement;
            if (uiTxtClickAdd != null)
            {
                uiTxtClickAdd.Visibility = Visibility.Visible;
            }

            UIElement uiBtnAddDropfile = _fmContainer.FindName("btnAddDropfile") as UIElement;
            if (uiBtnAddDropfile != null)
            {
                uiBtnAddDropfile.Visibility = Visibility.Visible;
            }
            UIElement uiRectLargenArrow = _fmContainer.FindName("RectLargenArrow") as UIElement;
            if (uiRectLargenArrow != null)
            {
                uiRectLargenArrow.Visibility = Visibility.Visible;
            }

            // Fades the button from full opacity to 0.1 over 600 ms. The two ratios of 0.5 split
            // that time, so the fade speeds up in the first half and slows in the second.
            DoubleAnimation faDele = new DoubleAnimation();
            faDele.From = 1;
            faDele.To = 0.1;
            faDele.Duration = new Duration(TimeSpan.FromMilliseconds(600));
            faDele.AccelerationRatio = 0.5;
            faDele.DecelerationRatio = 0.5;
            _importStoryboard = new Storyboard();
            // AutoReverse plays each iteration forward and back, so one pulse takes 1.2 s. 30000
            // iterations come to 36000 s, about ten hours of pulsing.
            _importStoryboard.AutoReverse = true;
            _importStoryboard.RepeatBehavior = new System.Windows.Media.Animation.RepeatBehavior(30000);
            _importStoryboard.Children.Add(faDele);
            // The target is resolved by name when the storyboard begins in the container below, so
            // btnAddDropfile must be registered in that container's name scope.
            Storyboard.SetTargetName(faDele, "btnAddDropfile");
            Storyboard.SetTargetProperty(faDele, new PropertyPath(UIElement.OpacityProperty));
            _importStoryboard.Begin(_fmContainer);
        }

        public static void RunImport_Completed()
        {
            // TxtShortcut is not collapsed here. It is shared with the open guide and hidden by
            // RunOpenClick_Completed.
            UIElement uiTxtClickAdd = _fmContainer.FindName("TxtClickAdd") as UIElement;
            if (uiTxtClickAdd != null)
            {
                uiTxtClickAdd.Visibility = Visibility.Collapsed;
            }

            UIElement uiBtnAddDropfile = _fmContainer.FindName("btnAddDropfile") as UIElement;
            if (uiBtnAddDropfile != null)
            {
                uiBtnAddDropfile.Visibility = Visibility.Collapsed;
            }

            UIElement uiRectLargenArrow = _fmContainer.FindName("RectLargenArrow") as UIElement;
            if (uiRectLargenArrow != null)
            {
                uiRectLargenArrow.Visibility = Visibility.Collapsed;
            }
        }

        public static void RunStartClick()
        {
            if (_fmChildElement == null)
                return;
            UIElement uiTxtShortcut = _fmChildElement.FindName("TxtChoiceTask") as UIElement;
            if (uiTxtShortcut != null)
            {
                uiTxtShortcut.Visibility = Visibility.Visible;
            }

            UIElement uiTxtClickStartInfo = _fmChildElement.FindName("TxtClickStart") as UIElement;
            if (uiTxtClickStartInfo != null)
            {
                uiTxtClickStartInfo.Visibility = Visibility.Visible;
            }

            UIElement uiBtnClickStart = _fmChildElement.FindName("EllStart") as UIElement;
            if (uiBtnClickStart != null)
            {
                uiBtnClickStart.Visibility = Visibility.Visible;
            }

            UIElement uiRectLittleArrow = _fmChildElement.FindName("RectArrow") as UIElement;
            if (uiRectLittleArrow != null)
            {
                uiRectLittleArrow.Visibility = Visibility.Visible;
            }

            // Same pulse as the import step, but fading only to 0.2.
            DoubleAnimation faDele = new DoubleAnimation();
            faDele.From = 1;
            faDele.To = 0.2;
            faDele.Duration = new Duration(TimeSpan.FromMilliseconds(600));
            faDele.AccelerationRatio = 0.5;
            faDele.DecelerationRatio = 0.5;

            _importStoryboard = new Storyboard();
            _importStoryboard.AutoReverse = true;
            _importStoryboard.RepeatBehavior = new System.Windows.Media.Animation.RepeatBehavior(30000);
            _importStoryboard.Children.Add(faDele);
            Storyboard.SetTargetName(faDele, "EllStart");
            Storyboard.SetTargetProperty(faDele, new PropertyPath(UIElement.OpacityProperty));
            // Begun in ChildElement, so EllStart is looked up in that element's name scope.
            _importStoryboard.Begin(_fmChildElement);
        }

        public static void RunStart_Completed()
        {
            if (_fmChildElement == null)
                return;

            UIElement uiTxtClickStartInfo = _fmChildElement.FindName("TxtClickStart") as UIElement;
            if (uiTxtClickStartInfo != null)
            {
                uiTxtClickStartInfo.Visibility = Visibility.Collapsed;
            }

            UIElement uiBtnClickStart = _fmChildElement.FindName("EllStart") as UIElement;
            if (uiBtnClickStart != null)
            {
                uiBtnClickStart.Visibility = Visibility.Collapsed;
            }

            UIElement uiRectLittleArrow = _fmChildElement.FindName("RectArrow") as UIElement;
            if (uiRectLittleArrow != null)
            {
                uiRectLittleArrow.Visibility = Visibility.Collapsed;
            }
        }

        public static void RunOpenClick()
        {
            //头部指引
            UIElement uiTxtShortcut = _fmContainer.FindName("TxtShortcut") as UIElement;
            if (uiTxtShortcut != null)
            {
                uiTxtShortcut.Visibility = Visibility.Visible;
            }

            //任务区文字
            UIElement uiTxtClickOpenInfo = _fmContainer.FindName("TxtClickOpenInfo") as UIElement;
            if (uiTxtClickOpenInfo != null)
            {
                uiTxtClickOpenInfo.Visibility = Visibility.Visible;
            }

            //任务区省略号
            UIElement uiEllClickOpen = _fmContainer.FindName("EllClickOpen") as UIElement;
            if (uiEllClickOpen != null)
            {
                uiEllClickOpen.Visibility = Visibility.Visible;
            }

            //箭头
            UIElement uiRectOpenArrow = _fmContainer.FindName("RectOpenArrow") as UIElement;
            if (uiRectOpenArrow != null)
            {
                uiRectOpenArrow.Visibility = Visibility.Visible;
            }

            DoubleAnimation faDele = new DoubleAnimation();
            faDele.From = 1;
            faDele.To = 0.2;
            faDele.Duration = new Duration(TimeSpan.FromMilliseconds(600));
            faDele.AccelerationRatio = 0.5;
            faDele.DecelerationRatio = 0.5;

            _importStoryboard = new Storyboard();
            _importStoryboard.AutoReverse = true;
            _importStoryboard.RepeatBehavior = new System.Windows.Media.Animation.RepeatBehavior(30000);
            _importStoryboard.Children.Add(faDele);
            // Pulses the open target found in the container, with the same timing as the start
            // step.
            Storyboard.SetTargetName(faDele, "EllClickOpen");
            Storyboard.SetTargetProperty(faDele, new PropertyPath(UIElement.OpacityProperty));
            _importStoryboard.Begin(_fmContainer);
        }

        public static void RunOpenClick_Completed()
        {
            // Also collapses TxtShortcut, the heading hint that both the add-files and open guides
            // show.
            UIElement uiTxtShortcut = _fmContainer.FindName("TxtShortcut") as UIElement;
            if (uiTxtShortcut != null)
            {
                uiTxtShortcut.Visibility = Visibility.Collapsed;
            }

            UIElement uiTxtClickOpenInfo = _fmContainer.FindName("TxtClickOpenInfo") as UIElement;
            if (uiTxtClickOpenInfo != null)
            {
                uiTxtClickOpenInfo.Visibility = Visibility.Collapsed;
            }

            UIElement uiBtnClickOpen = _fmContainer.FindName("EllClickOpen") as UIElement;
            if (uiBtnClickOpen != null)
            {
                uiBtnClickOpen.Visibility = Visibility.Collapsed;
            }

            UIElement uiRectOpenArrow = _fmContainer.FindName("RectOpenArrow") as UIElement;
            if (uiRectOpenArrow != null)
            {
                uiRectOpenArrow.Visibility = Visibility.Collapsed;
            }
        }
    }
}
