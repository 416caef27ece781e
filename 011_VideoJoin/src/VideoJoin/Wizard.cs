/*
 * Runs a step-by-step on-screen guide built from named elements inside Container. Each step method
 * makes the instruction text and that step's tooltip elements visible, then starts a pulsing
 * opacity storyboard on the step's text panel; the matching _Completed method collapses those
 * elements again. Assigning IsWizard either restarts the guide at the import step or hides the
 * tooltips of all four steps at once. Container must be set before any of these calls, and the
 * single storyboard field only ever refers to the most recently begun animation.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace VideoJoin
{
    /// <summary>
    /// Holds only static members; the protected constructor keeps it from being created directly
    /// while still allowing a derived type.
    /// </summary>
    class Wizard
    {
        /// <summary>
        /// Every name lookup goes through this element's name scope, so if it is null each method
        /// throws on its first FindName call.
        /// </summary>
        public static FrameworkElement Container { get; set; }
        protected Wizard()
        {
            // nothing to do here. This is a static class
        }

        /// <summary>
        /// Starts as true without running the setter, so no step is shown until IsWizard is
        /// actually assigned.
        /// </summary>
        private static bool _isWizard = true;
        public static bool IsWizard
        {
            get { return _isWizard; }
            // Runs on every assignment, even of the same value, so setting true twice restarts the
            // import step and begins a new storyboard each time.
            set
            {
                _isWizard = value;
                // Index is reset on both branches; nothing in this class reads it afterwards.
                Index = 0;
                if (_isWizard)
                {
                    RunImportFiles("1");
                }
                else
                {
                    // Hides all four steps regardless of which one is showing; only
                    // OpenFile_Completed also collapses tbxInstruction.
                    RunImport_Completed();
                    RunRightClickt_Completed();
                    JoinClick_Completed();
                    OpenFile_Completed();
                }
            }
        }

        /// <summary>
        /// Shared by all four step methods; each one replaces the reference with its own new
        /// storyboard.
        /// </summary>
        private static Storyboard _importStoryboard;
        public static int Index = 0;
        /// <summary>
        /// txt is a resource key looked up from the main window; null or empty leaves the image as
        /// it is, while a key that exists but is not an ImageSource is ignored.
        /// </summary>
        public static void RunImportFiles(string txt)
        {
            UIElement element = Container.FindName("tbxInstruction") as UIElement;
            if (element != null)
            {
                element.Visibility = Visibility.Visible;
            }

            UIElement element1 = Container.FindName("brdTooltip1") as UIElement;
            if (element1 != null)
            {
                element1.Visibility = Visibility.Visible;
            }

            UIElement element2 = Container.FindName("textbrdTooltip1") as UIElement;
            if (element2 != null)
            {
                element2.Visibility = Visibility.Visible;
            }

            UIElement element3 = Container.FindName("imgTooltip1") as UIElement;
            // The image source is only set when imgTooltip1 is an Image, but the element is still
            // made visible below if it is any other UIElement.
            Image instructionkkt = element3 as Image;
            if (instructionkkt != null && !string.IsNullOrEmpty(txt))
            {
                // FindResource throws when the key is not found at all, unlike TryFindResource.
                ImageSource s = Application.Current.MainWindow.FindResource(txt) as ImageSource;
                if (s != null)
                {
                    instructionkkt.Source = s;
                }
            }
            if (element3 != null)
            {
                element3.Visibility = Visibility.Visible;
            }
            // Fades from full opacity to 0.1 over 600 ms; acceleration and deceleration of 0.5
            // each make it ease in over the first 300 ms and ease out over the last 300 ms.
            DoubleAnimation opacityAnimation = new DoubleAnimation
            {
                From = 1,
                To = 0.1,
                Duration = new Duration(TimeSpan.FromMilliseconds(600)),
                AccelerationRatio = 0.5,
                DecelerationRatio = 0.5,
            };

            _importStoryboard = new Storyboard();
            _importStoryboard.AutoReverse = true;
            // The integer is taken as an iteration count, not a duration: with AutoReverse each
            // iteration lasts 1200 ms, so 30000 iterations pulse for about 36000 seconds, roughly
            // ten hours.
            _importStoryboard.RepeatBehavior = new RepeatBehavior(30000);
            _importStoryboard.Children.Add(opacityAnimation);
            // The target is named rather than referenced, so it is resolved in Container's name
            // scope when Begin is called; a name missing from that scope makes Begin throw.
            Storyboard.SetTargetName(opacityAnimation, "textbrdTooltip1");
            Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(UIElement.OpacityProperty));

            _importStoryboard.Begin(Container);
        }

        public static void RunImport_Completed()
        {
            UIElement element = Container.FindName("brdTooltip1") as UIElement;
            if (element != null)
            {
                element.Visibility = Visibility.Collapsed;
            }
            UIElement element2 = Container.FindName("textbrdTooltip1") as UIElement;
            if (element2 != null)
            {
                element2.Visibility = Visibility.Collapsed;
            }
            UIElement element3 = Container.FindName("imgTooltip1") as UIElement;
            if (element3 != null)
            {
                element3.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Shows the second step, which points at the item row selected for the right-click; count
        /// is the number of rows above and including that item.
        /// </summary>
        public static void RunRightClick(int count)
        {
            UIElement element = Container.FindName("tbxInstruction") as UIElement;
            if (element != null)
            {
                element.Visibility = Visibility.Visible;
            }
            StackPanel element1 = Container.FindName("textbrdTooltip1") as StackPanel;
            // Shifts the first text panel down 28 units per row after the first, added to its
            // current top margin: count 3 adds 56, count 1 adds nothing, and zero or negative
            // counts skip the move. Repeated calls keep adding, since the existing margin is the
            // base.
            if (element1 != null && count > 0)
            {
                double tmpData = element1.Margin.Top + 28 * (count - 1);
                element1.Margin = new Thickness(element1.Margin.Left, tmpData, element1.Margin.Right, element1.Margin.Bottom);
            }
            UIElement element2 = Container.FindName("brdTooltip2") as UIElement;
            if (element2 != null)
            {
                element2.Visibility = Visibility.Visible;
            }
            UIElement element3 = Container.FindName("textbrdTooltip2") as UIElement;
            if (element3 != null)
            {
                element3.Visibility = Visibility.Visible;
            }
            UIElement element4 = Container.FindName("Line3") as UIElement;
            if (element4 != null)
            {
                element4.Visibility = Visibility.Visible;
            }
            // Same 600 ms pulse as the import step but down to 0.2, targeting textbrdTooltip2.
            DoubleAnimation opacityAnimation = new DoubleAnimation
            {
                From = 1,
                To = 0.2,
                Duration = new Duration(TimeSpan.FromMilliseconds(600)),
                AccelerationRatio = 0.5,
                DecelerationRatio = 0.5,
            };

            _importStoryboard = new Storyboard();
            _importStoryboard.AutoReverse = true;
            _importStoryboard.RepeatBehavior = new RepeatBehavior(30000);
            _importStoryboard.Children.Add(opacityAnimation);
            Storyboard.SetTargetName(opacityAnimation, "textbrdTooltip2");
            Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(UIElement.OpacityProperty));

            _importStoryboard.Begin(Container);
        }

        /// <summary>
        /// Collapses only the second step's elements and Line3; the instruction text stays visible
        /// for the next step.
        /// </summary>
        public static void RunRightClickt_Completed()
        {
            UIElement element = Container.FindName("brdTooltip2") as UIElement;
            if (element != null)
            {
                element.Visibility = Visibility.Collapsed;
            }
            UIElement element1 = Container.FindName("textbrdTooltip2") as UIElement;
            if (element1 != null)
            {
                element1.Visibility = Visibility.Collapsed;
            }
            UIElement element2 = Container.FindName("Line3") as UIElement;
            if (element2 != null)
            {
                element2.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Shows the third step's tooltip, image and text panel and starts the same 0.2 opacity
        /// pulse on textbrdTooltip3.
        /// </summary>
        public static void JoinClick()
        {
            UIElement element = Container.FindName("tbxInstruction") as UIElement;
            if (element != null)
            {
                element.Visibility = Visibility.Visible;
            }

            UIElement element1 = Container.FindName("brdTooltip3") as UIElement;
            if (element1 != null)
            {
                element1.Visibility = Visibility.Visible;
            }
            UIElement element2 = Container.FindName("textbrdTooltip3") as UIElement;
            if (element2 != null)
            {
                element2.Visibility = Visibility.Visible;
            }
            UIElement element3 = Container.FindName("imgTooltip3") as UIElement;
            if (element3 != null)
            {
                element3.Visibility = Visibility.Visible;
            }

            DoubleAnimation opacityAnimation = new DoubleAnimation
            {
                From = 1,
                To = 0.2,
                Duration = new Duration(TimeSpan.FromMilliseconds(600)),
                AccelerationRatio = 0.5,
                DecelerationRatio = 0.5,
            };

            _importStoryboard = new Storyboard();
            _importStoryboard.AutoReverse = true;
            _importStoryboard.RepeatBehavior = new RepeatBehavior(30000);
            _importStoryboard.Children.Add(opacityAnimation);
            Storyboard.SetTargetName(opacityAnimation, "textbrdTooltip3");
            Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(UIElement.OpacityProperty));

            _importStoryboard.Begin(Container);
        }
        /// <summary>
        /// Leaves tbxInstruction visible, like the other step completions except the last.
        /// </summary>
        public static void JoinClick_Completed()
        {
            UIElement element = Container.FindName("brdTooltip3") as UIElement;
            if (element != null)
            {
                element.Visibility = Visibility.Collapsed;
            }
            UIElement element1 = Container.FindName("textbrdTooltip3") as UIElement;
            if (element1 != null)
            {
                element1.Visibility = Visibility.Collapsed;
            }
            UIElement element2 = Container.FindName("imgTooltip3") as UIElement;
            if (element2 != null)
            {
                element2.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Shows the fourth step; unlike RunImportFiles it does not change the tooltip image, so
        /// imgTooltip4 keeps whatever source it already has.
        /// </summary>
        public static void OpenFileClick()
        {
            UIElement element = Container.FindName("tbxInstruction") as UIElement;
            if (element != null)
            {
                element.Visibility = Visibility.Visible;
            }
            UIElement element1 = Container.FindName("brdTooltip4") as UIElement;
            if (element1 != null)
            {
                element1.Visibility = Visibility.Visible;
            }
            UIElement element2 = Container.FindName("textbrdTooltip4") as UIElement;
            if (element2 != null)
            {
                element2.Visibility = Visibility.Visible;
            }
            UIElement element3 = Container.FindName("imgTooltip4") as UIElement;
            if (element3 != null)
            {
                element3.Visibility = Visibility.Visible;
            }

            DoubleAnimation opacityAnimation = new DoubleAnimation
            {
                From = 1,
                To = 0.2,
                Duration = new Duration(TimeSpan.FromMilliseconds(600)),
                AccelerationRatio = 0.5,
                DecelerationRatio = 0.5,
            };

            // Overwrites the shared field; the storyboard begun by an earlier step is not stopped
            // here.
            _importStoryboard = new Storyboard();
            _importStoryboard.AutoReverse = true;
            _importStoryboard.RepeatBehavior = new RepeatBehavior(30000);
            _importStoryboard.Children.Add(opacityAnimation);
            Storyboard.SetTargetName(opacityAnimation, "textbrdTooltip4");
            Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(UIElement.OpacityProperty));

            _importStoryboard.Begin(Container);
        }
        /// <summary>
        /// The only completion method that also collapses tbxInstruction, ending the guide's
        /// visible text after the last step.
        /// </summary>
        public static void OpenFile_Completed()
        {
            UIElement element = Container.FindName("tbxInstruction") as UIElement;
            if (element != null)
            {
                element.Visibility = Visibility.Collapsed;
            }
            UIElement element1 = Container.FindName("brdTooltip4") as UIElement;
            if (element1 != null)
            {
                element1.Visibility = Visibility.Collapsed;
            }
            UIElement element2 = Container.FindName("textbrdTooltip4") as UIElement;
            if (element2 != null)
            {
                element2.Visibility = Visibility.Collapsed;
            }
            UIElement element3 = Container.FindName("imgTooltip4") as UIElement;
            if (element3 != null)
            {
                element3.Visibility = Visibility.Collapsed;
            }
        }
    }
}
