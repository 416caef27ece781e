/*
 * Plays short hint animations on named images inside two caller-assigned containers: Container
 * holds the completion and save hints, and UsingContainer holds the add-mark and using hints. Each
 * public Run method returns at once when Local.ShowTip is off or its own static counter has
 * reached five. Otherwise it increments that counter, makes the named images visible and starts a
 * storyboard that pulses one image's opacity. That animation's Completed handler then hides or
 * collapses the images again. All state is static and shared across the process, and Reset clears
 * three of the four counters.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace VideoEditCommon
{
    public class Wizard
    {
        /// <summary>
        /// Per-hint showing counts; each Run method stops showing its hint once its count reaches
        /// five.
        /// </summary>
        private static int _completeCount;
        private static int _addMarkCount;
        private static int _saveVideoCount;
        private static int _usingCount;
        /// <summary>
        /// The protected constructor blocks plain instantiation; every member is static.
        /// </summary>
        protected Wizard()
        {
        }
        /// <summary>
        /// Images are found with FindName, so they must be registered in this element's namescope.
        /// </summary>
        private static FrameworkElement _container;
        public static FrameworkElement Container
        {
            get { return _container; }
            set { _container = value; }
        }
        private static FrameworkElement _usingContainer;
        public static FrameworkElement UsingContainer
        {
            get { return _usingContainer; }
            set { _usingContainer = value; }
        }
        public static void Reset()
        {
            _completeCount = 0;
            _addMarkCount = 0;
            _saveVideoCount = 0;
        }
        public static void Run()
        {
            // The counter is incremented before the null check on Container, so a call made while
            // Container is unset still uses up one of the five showings.
            if (!Local.ShowTip || _completeCount >= 5) return;
            ++_completeCount;
            if (Container == null)
                return;
            var completedY = Container.FindName("completedYImage") as UIElement;
            if (completedY != null)
                completedY.Visibility = Visibility.Visible;
            var completedX = Container.FindName("completedXImage") as UIElement;
            if (completedX != null)
                completedX.Visibility = Visibility.Visible;

            // Fades from 0.2 to full opacity over 600 ms, easing in for the first half and out for
            // the second.
            var xAnimation = new DoubleAnimation
            {
                From = 0.2,
                To = 1,
                Duration = new Duration(TimeSpan.FromMilliseconds(600)),
                AccelerationRatio = .5,
                DecelerationRatio = .5
            };
            // Subscribed before Begin so the handler runs when the animation completes.
            xAnimation.Completed += xAnimation_Completed;
            // With AutoReverse and two repeats, the storyboard runs about 2.4 seconds: each of its
            // two iterations plays 600 ms forward and 600 ms back. The static field keeps only the
            // latest board, and each call replaces it.
            _completedBoard = new Storyboard { AutoReverse = true, RepeatBehavior = new RepeatBehavior(2) };
            _completedBoard.Children.Add(xAnimation);
            // The target name is resolved against the element passed to Begin, so completedXImage
            // must be in Container's namescope.
            Storyboard.SetTargetName(xAnimation, "completedXImage");
            Storyboard.SetTargetProperty(xAnimation, new PropertyPath(UIElement.OpacityProperty));
            _completedBoard.Begin(Container);
        }
        private static void yAnimation_Completed(object sender, EventArgs e)
        {
            var completedY = Container.FindName("completedYImage") as UIElement;
            if (completedY != null)
                completedY.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Reads Container at completion time, so it acts on whatever Container holds then; Hidden
        /// keeps the images' layout space.
        /// </summary>
        private static void xAnimation_Completed(object sender, EventArgs e)
        {
            var completedX = Container.FindName("completedXImage") as UIElement;
            if (completedX != null)
                completedX.Visibility = Visibility.Hidden;
            var completedY = Container.FindName("completedYImage") as UIElement;
            if (completedY != null)
                completedY.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Follows the same pattern as Run, with its own counter and using UsingContainer instead
        /// of Container.
        /// </summary>
        public static void RunAddMark()
        {
            if (!Local.ShowTip)
                return;
            if (_addMarkCount >= 5) return;
            ++_addMarkCount;
            if (UsingContainer == null)
                return;
            var imgAddMark = UsingContainer.FindName("addMarkImage") as UIElement;
            if (imgAddMark != null)
                imgAddMark.Visibility = Visibility.Visible;
            var imgUsing = UsingContainer.FindName("usingMarkTextImage") as UIElement;
            if (imgUsing != null)
            {
                imgUsing.Visibility = Visibility.Visible;
                // The text image is shown at full opacity, because only addMarkImage's opacity is
                // animated.
                imgUsing.Opacity = 1;
            }

            var xAnimation = new DoubleAnimation
            {
                From = 0.2,
                To = 1,
                AccelerationRatio = .5,
                DecelerationRatio = .5,
                Duration = new Duration(TimeSpan.FromMilliseconds(600)),

            };
            xAnimation.Completed += MarkImageAnimation_Completed;
            _addMarkBoard = new Storyboard();
            _addMarkBoard.AutoReverse = true;
            _addMarkBoard.RepeatBehavior = new RepeatBehavior(2);
            _addMarkBoard.Children.Add(xAnimation);
            Storyboard.SetTargetName(xAnimation, "addMarkImage");
            Storyboard.SetTargetProperty(xAnimation, new PropertyPath(UIElement.OpacityProperty));
            _addMarkBoard.Begin(UsingContainer);
        }
        /// <summary>
        /// Collapses both images, so unlike the Container hints they give up their layout space.
        /// </summary>
        private static void MarkImageAnimation_Completed(object sender, EventArgs e)
        {
            var imgAddMark = UsingContainer.FindName("addMarkImage") as UIElement;
            if (imgAddMark != null)
                imgAddMark.Visibility = Visibility.Collapsed;
            var imgUsing = UsingContainer.FindName("usingMarkTextImage") as UIElement;
            if (imgUsing != null)
                imgUsing.Visibility = Visibility.Collapsed;
        }
        private static void MarkTextAnimation_Completed(object sender, EventArgs e)
        {
            var imgUsing = UsingContainer.FindName("usingMarkTextImage") as UIElement;
            if (imgUsing != null)
                imgUsing.Visibility = Visibility.Collapsed;
        }

        public static void RunSave()
        {
            if (!Local.ShowTip)
                return;
            if (_saveVideoCount >= 5)
                return;
            ++_saveVideoCount;
            if (Container == null)
                return;
            var saveImage = Container.FindName("saveVideoImage") as UIElement;
            if (saveImage != null)
                saveImage.Visibility = Visibility.Visible;
            var saveXimage = Container.FindName("saveVideoTextImage") as UIElement;
            if (saveXimage != null)
                saveXimage.Visibility = Visibility.Visible;

            // No Duration is set in this initializer; it is assigned below, still before Begin, so
            // the timing matches the other hints.
            var xAnimation = new DoubleAnimation
            {
                From = 0.2,
                To = 1,
                AccelerationRatio = .5,
                DecelerationRatio = .5,
            };
            xAnimation.Completed += SaveVideoImageAnimation_Completed;
            xAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(600));

            _saveVideoBorad = new Storyboard { AutoReverse = true, RepeatBehavior = new RepeatBehavior(2) };
            _saveVideoBorad.Children.Add(xAnimation);
            Storyboard.SetTargetName(xAnimation, "saveVideoImage");
            Storyboard.SetTargetProperty(xAnimation, new PropertyPath(UIElement.OpacityProperty));
            _saveVideoBorad.Begin(Container);
        }
        /// <summary>
        /// Hides rather than collapses, so the save images keep their layout space.
        /// </summary>
        private static void SaveVideoImageAnimation_Completed(object sender, EventArgs e)
        {
            var saveImage = Container.FindName("saveVideoImage") as UIElement;
            if (saveImage != null)
                saveImage.Visibility = Visibility.Hidden;
            var saveXimage = Container.FindName("saveVideoTextImage") as UIElement;
            if (saveXimage != null)
                saveXimage.Visibility = Visibility.Hidden;
        }
        private static void SaveTextAnimation_Completed(object sender, EventArgs e)
        {
            var saveXimage = Container.FindName("saveVideoTextImage") as UIElement;
            if (saveXimage != null)
                saveXimage.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Reset does not clear _usingCount, so after five showings this hint stays off for the
        /// rest of the process.
        /// </summary>
        public static void RunUsing()
        {
            if (!Local.ShowTip)
                return;
            if (_usingCount >= 5) return;
            ++_usingCount;
            if (UsingContainer == null)
                return;
            var usingY = UsingContainer.FindName("usingYImage") as UIElement;
            if (usingY != null)
                usingY.Visibility = Visibility.Visible;
            var usingX = UsingContainer.FindName("usingXImage") as UIElement;
            if (usingX != null)
                usingX.Visibility = Visibility.Visible;
            var usingText = UsingContainer.FindName("usingTextImage") as UIElement;
            if (usingText != null)
                usingText.Visibility = Visibility.Visible;
            var xAnimation = new DoubleAnimation
            {
                From = 0.2,
                To = 1,
                Duration = new Duration(TimeSpan.FromMilliseconds(600)),
                AccelerationRatio = .5,
                DecelerationRatio = .5
            };
            xAnimation.Completed += UsingAnimation_Completed;

            // Kept in a local rather than a static field like the other three boards.
            var usingBoard = new Storyboard { AutoReverse = true, RepeatBehavior = new RepeatBehavior(2) };
            usingBoard.Children.Add(xAnimation);
            // Only usingXImage pulses; the Y and text images stay fully visible until the
            // completion handler collapses them.
            Storyboard.SetTargetName(xAnimation, "usingXImage");
            Storyboard.SetTargetProperty(xAnimation, new PropertyPath(UIElement.OpacityProperty));
            usingBoard.Begin(UsingContainer);
        }
        /// <summary>
        /// Collapses all three images shown by RunUsing.
        /// </summary>
        private static void UsingAnimation_Completed(object sender, EventArgs e)
        {
            var usingY = UsingContainer.FindName("usingYImage") as UIElement;
            if (usingY != null)
                usingY.Visibility = Visibility.Collapsed;
            var usingX = UsingContainer.FindName("usingXImage") as UIElement;
            if (usingX != null)
                usingX.Visibility = Visibility.Collapsed;
            var usingText = UsingContainer.FindName("usingTextImage") as UIElement;
            if (usingText != null)
                usingText.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Each field holds the storyboard most recently started by its Run method.
        /// </summary>
        private static Storyboard _completedBoard;
        private static Storyboard _addMarkBoard;
        private static Storyboard _saveVideoBorad;
    }
}
