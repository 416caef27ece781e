/*
 * Shows hints as pulsing overlays in a WPF view. Each public Run method checks the Local.ShowTip
 * setting and its own counter, makes two named elements visible, then starts a storyboard that
 * animates two named targets; the animations' Completed handlers hide the elements again. All
 * state is static, so the counters, storyboards and both containers are shared across the process.
 * Container must be assigned before Run, RunAddMark or RunSave are called, and UsingContainer
 * before RunUsing, because each method calls FindName on it directly.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;

namespace QuabeFen
{
    class Wizard
    {
        /// <summary>
        /// Caps how many times each hint can start: with 5, the sixth call returns early without
        /// showing anything.
        /// </summary>
        private const int MaxCount = 5;
        /// <summary>
        /// Storyboard repeat count; with AutoReverse and 600 ms animations, one hint run lasts 600
        /// × 2 × 2 = 2400 ms.
        /// </summary>
        private const int HintCount = 2;

        /// <summary>
        /// Per-hint counters, each compared with MaxCount and incremented only after the ShowTip
        /// check passes.
        /// </summary>
        private static int _completeCount = 0;
        private static int _addMarkCount = 0;
        private static int _saveVideoCount = 0;
        private static int _usingCount = 0;
        /// <summary>
        /// Holds the latest storyboard for each hint; each call replaces the reference with a new
        /// storyboard.
        /// </summary>
        private static Storyboard _completedBoard;
        private static Storyboard _addMarkBoard;
        private static Storyboard _saveVideoBorad;
        /// <summary>
        /// Used both for FindName lookups and as the name scope passed to Storyboard.Begin; while
        /// it is null, the matching Run methods throw.
        /// </summary>
        private static FrameworkElement _container;
        private static FrameworkElement _usingContainer;

        /// <summary>
        /// 原始容器
        /// </summary>
        public static FrameworkElement Container
        {
            get { return Wizard._container; }
            set { Wizard._container = value; }
        }

        /// <summary>
        /// 自由割取的容器
        /// </summary>
        public static FrameworkElement UsingContainer
        {
            get { return Wizard._usingContainer; }
            set { Wizard._usingContainer = value; }
        }

        /// <summary>
        /// 重置巡展次数
        /// </summary>
        public static void Reset()
        {
            // Only these three counters are cleared; _usingCount is left as is, so the free-cut
            // hint keeps its count across resets.
            _saveVideoCount = 0;
            _addMarkCount = 0;
            _completeCount = 0;            
        }

        /// <summary>
        /// 基本提示
        /// </summary>
        public static void Run()
        {
            // While the ShowTip setting is off, hints are skipped entirely and no count is used
            // up.
            if (!Local.ShowTip)
            {
                return;
            }

            // After five counted runs, later calls do nothing until Reset is called.
            if (_completeCount >= MaxCount)
            {
                return;
            }

            _completeCount += 1;

            // The hint images are revealed before animating; a name that Container cannot find is
            // skipped rather than throwing.
            UIElement x = Container.FindName("xHintImage") as UIElement;
            if (x != null)
            {
                x.Visibility = Visibility.Visible;
            }

            UIElement y = Container.FindName("yHintImage") as UIElement;
            if (y != null)
            {
                y.Visibility = Visibility.Visible;
            }

            // Opacity rises from 0.2 to 1 in 600 ms, spending half the time accelerating and half
            // decelerating, so the pulse eases in and out.
            DoubleAnimation xAnimation = new DoubleAnimation();
            xAnimation.Completed += new EventHandler(xAnimation_Completed);
            xAnimation.From = 0.2;
            xAnimation.To = 1;
            xAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(600));
            xAnimation.AccelerationRatio = 0.5;
            xAnimation.DecelerationRatio = 0.5;

            DoubleAnimation yAnimation = new DoubleAnimation();
            yAnimation.Completed += new EventHandler(yAnimation_Completed);
            yAnimation.From = 0.2;
            yAnimation.To = 1;
            yAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(600));
            yAnimation.AccelerationRatio = 0.5;
            yAnimation.DecelerationRatio = 0.5;

            // AutoReverse fades the target back to 0.2, and RepeatBehavior(HintCount) plays that
            // forward-and-back cycle twice.
            _completedBoard = new Storyboard();
            _completedBoard.AutoReverse = true;
            _completedBoard.RepeatBehavior = new RepeatBehavior(HintCount);
            _completedBoard.Children.Add(xAnimation);
            _completedBoard.Children.Add(yAnimation);
            // The animations target xAnimationPanel and yAnimationPanel, which are different
            // elements from the images revealed above. Begin(Container) resolves these names in
            // Container's name scope, so they must be registered there or the storyboard cannot
            // start.
            Storyboard.SetTargetName(xAnimation, "xAnimationPanel");
            Storyboard.SetTargetName(yAnimation, "yAnimationPanel");
            Storyboard.SetTargetProperty(xAnimation, new PropertyPath(FrameworkElement.OpacityProperty));
            Storyboard.SetTargetProperty(yAnimation, new PropertyPath(FrameworkElement.OpacityProperty));
            _completedBoard.Begin(Container);
        }

        /// <summary>
        /// Hides the y hint image once its animation reports completion, so the image does not stay
        /// visible after the pulse; a missing name is ignored.
        /// </summary>
        static void yAnimation_Completed(object sender, EventArgs e)
        {
            UIElement y = Container.FindName("yHintImage") as UIElement;
            if (y != null)
            {
                y.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Counterpart for the x hint image, driven by the x animation's Completed event.
        /// </summary>
        static void xAnimation_Completed(object sender, EventArgs e)
        {
            UIElement x = Container.FindName("xHintImage") as UIElement;
            if (x != null)
            {
                x.Visibility = Visibility.Hidden;
            }
        }


        /// <summary>
        /// 添加关键帧的提示
        /// </summary>
        public static void RunAddMark()
        {
            if (!Local.ShowTip)
            {
                return;
            }

            if (_addMarkCount >= MaxCount)
            {
                return;
            }

            // Follows the same pattern as Run, with its own counter, so the key-frame hint is
            // capped independently of the basic one.
            _addMarkCount += 1;

            UIElement image = Container.FindName("MarkImageAnimationPanel") as UIElement;
            if (image != null)
            {
                image.Visibility = Visibility.Visible;
            }

            UIElement text = Container.FindName("MarkTextAnimationPanel") as UIElement;
            if (text != null)
            {
                text.Visibility = Visibility.Visible;
            }

            // Pulses the ImageAnimation1 and TextAnimation targets, which again differ from the
            // two panels revealed above.
            DoubleAnimation imageAnimation = new DoubleAnimation();
            imageAnimation.Completed += new EventHandler(MarkImageAnimation_Completed);
            imageAnimation.From = 0.2;
            imageAnimation.To = 1;
            imageAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(600));
            imageAnimation.AccelerationRatio = 0.5;
            imageAnimation.DecelerationRatio = 0.5;

            DoubleAnimation textAnimation = new DoubleAnimation();
            textAnimation.Completed += new EventHandler(MarkTextAnimation_Completed);
            textAnimation.From = 0.2;
            textAnimation.To = 1;
            textAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(600));
            textAnimation.AccelerationRatio = 0.5;
            textAnimation.DecelerationRatio = 0.5;

            _addMarkBoard = new Storyboard();
            _addMarkBoard.AutoReverse = true;
            _addMarkBoard.RepeatBehavior = new RepeatBehavior(HintCount);
            _addMarkBoard.Children.Add(imageAnimation);
            _addMarkBoard.Children.Add(textAnimation);
            Storyboard.SetTargetName(imageAnimation, "ImageAnimation1");
            Storyboard.SetTargetName(textAnimation, "TextAnimation");
            Storyboard.SetTargetProperty(imageAnimation, new PropertyPath(FrameworkElement.OpacityProperty));
            Storyboard.SetTargetProperty(textAnimation, new PropertyPath(FrameworkElement.OpacityProperty));
            _addMarkBoard.Begin(Container);
        }

        /// <summary>
        /// Hides the image panel revealed by RunAddMark; the text handler below does the same for
        /// the text panel.
        /// </summary>
        static void MarkImageAnimation_Completed(object sender, EventArgs e)
        {
            UIElement image = Container.FindName("MarkImageAnimationPanel") as UIElement;
            if (image != null)
            {
                image.Visibility = Visibility.Hidden;
            }
        }

        static void MarkTextAnimation_Completed(object sender, EventArgs e)
        {
            UIElement text = Container.FindName("MarkTextAnimationPanel") as UIElement;
            if (text != null)
            {
                text.Visibility = Visibility.Hidden;
            }
        }

        #region save button animation


        /// <summary>
        /// 添加保存视频的提示
        /// </summary>
        public static void RunSave()
        {
            if (!Local.ShowTip)
            {
                return;
            }

            if (_saveVideoCount >= MaxCount)
            {
                return;
            }

            // Same pattern again for the save-video hint, with its own counter and with every
            // element looked up in Container.
            _saveVideoCount += 1;

            UIElement image = Container.FindName("SaveVideoImageAnimationPanel") as UIElement;
            if (image != null)
            {
                image.Visibility = Visibility.Visible;
            }

            UIElement text = Container.FindName("SaveVideoTextAnimationPanel") as UIElement;
            if (text != null)
            {
                text.Visibility = Visibility.Visible;
            }

            DoubleAnimation imageAnimation = new DoubleAnimation();
            imageAnimation.Completed += new EventHandler(SaveVideoImageAnimation_Completed);
            imageAnimation.From = 0.2;
            imageAnimation.To = 1;
            imageAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(600));
            imageAnimation.AccelerationRatio = 0.5;
            imageAnimation.DecelerationRatio = 0.5;

            DoubleAnimation textAnimation = new DoubleAnimation();
            textAnimation.Completed += new EventHandler(SaveTextAnimation_Completed);
            textAnimation.From = 0.2;
            textAnimation.To = 1;
            textAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(600));
            textAnimation.AccelerationRatio = 0.5;
            textAnimation.DecelerationRatio = 0.5;

            _saveVideoBorad = new Storyboard();
            _saveVideoBorad.AutoReverse = true;
            _saveVideoBorad.RepeatBehavior = new RepeatBehavior(HintCount);
            _saveVideoBorad.Children.Add(imageAnimation);
            _saveVideoBorad.Children.Add(textAnimation);
            // SaveVideoImageAnimation and SaveVideoTextAnimation must exist in Container's name
            // scope for Begin to resolve them.
            Storyboard.SetTargetName(imageAnimation, "SaveVideoImageAnimation");
            Storyboard.SetTargetName(textAnimation, "SaveVideoTextAnimation");
            Storyboard.SetTargetProperty(imageAnimation, new PropertyPath(FrameworkElement.OpacityProperty));
            Storyboard.SetTargetProperty(textAnimation, new PropertyPath(FrameworkElement.OpacityProperty));
            _saveVideoBorad.Begin(Container);
        }

        /// <summary>
        /// Hides the save-video image panel once its animation completes; the text handler below
        /// hides the text panel.
        /// </summary>
        static void SaveVideoImageAnimation_Completed(object sender, EventArgs e)
        {
            UIElement image = Container.FindName("SaveVideoImageAnimationPanel") as UIElement;
            if (image != null)
            {
                image.Visibility = Visibility.Hidden;
            }
        }

        static void SaveTextAnimation_Completed(object sender, EventArgs e)
        {
            UIElement text = Container.FindName("SaveVideoTextAnimationPanel") as UIElement;
            if (text != null)
            {
                text.Visibility = Visibility.Hidden;
            }
        }
        #endregion

        #region using animation
        /// <summary>
        /// 添加自由割取提示
        /// </summary>
        public static void RunUsing()
        {
            if (!Local.ShowTip)
            {
                return;
            }

            if (_usingCount >= MaxCount)
            {
                return;
            }

            // Unlike the other hints, this one looks up every element in UsingContainer, so that
            // property must be set before the call.
            _usingCount += 1;

            UIElement layer = UsingContainer.FindName("UsingLayer") as UIElement;
            if (layer != null)
            {
                layer.Visibility = Visibility.Visible;
            }

            UIElement panel = UsingContainer.FindName("UsingHintPanel") as UIElement;
            if (panel != null)
            {
                panel.Visibility = Visibility.Visible;
            }

            // Slides the xUsingAnimation target's Canvas.Left from 200 to 280 and, through
            // AutoReverse, back to 200; the attached property only moves the element when it sits
            // in a Canvas.
            DoubleAnimation xAni = new DoubleAnimation();
            xAni.Completed += new EventHandler(UsingAnimation_Completed);
            xAni.From = 200;
            xAni.To = 280;
            xAni.Duration = new Duration(TimeSpan.FromMilliseconds(600));
            xAni.AccelerationRatio = 0.5;
            xAni.DecelerationRatio = 0.5;

            DoubleAnimation opacityAni = new DoubleAnimation();
            // Both animations share one completion handler that hides both elements; hiding an
            // already hidden element has no further effect.
            opacityAni.Completed += new EventHandler(UsingAnimation_Completed);
            opacityAni.From = 0.2;
            opacityAni.To = 1;
            opacityAni.Duration = new Duration(TimeSpan.FromMilliseconds(600));
            opacityAni.AccelerationRatio = 0.5;
            opacityAni.DecelerationRatio = 0.5;

            // Kept in a local variable instead of a static field, and started in UsingContainer's
            // name scope rather than Container's.
            Storyboard usingBorad = new Storyboard();
            usingBorad.AutoReverse = true;
            usingBorad.RepeatBehavior = new RepeatBehavior(HintCount);
            usingBorad.Children.Add(xAni);
            usingBorad.Children.Add(opacityAni);
            Storyboard.SetTargetName(xAni, "xUsingAnimation");
            Storyboard.SetTargetName(opacityAni, "UsingPanelAnimation");
            Storyboard.SetTargetProperty(xAni, new PropertyPath(Canvas.LeftProperty));
            Storyboard.SetTargetProperty(opacityAni, new PropertyPath(FrameworkElement.OpacityProperty));
            usingBorad.Begin(UsingContainer);
        }

        /// <summary>
        /// Hides the layer and the hint panel revealed by RunUsing; it runs once for each of the
        /// two animations.
        /// </summary>
        static void UsingAnimation_Completed(object sender, EventArgs e)
        {
            UIElement layer = UsingContainer.FindName("UsingLayer") as UIElement;
            if (layer != null)
            {
                layer.Visibility = Visibility.Hidden;
            }

            UIElement panel = UsingContainer.FindName("UsingHintPanel") as UIElement;
            if (panel != null)
            {
                panel.Visibility = Visibility.Hidden;
            }

        }
        #endregion
    }
}
