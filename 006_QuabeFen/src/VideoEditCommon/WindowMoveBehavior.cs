using System.Windows.Interactivity;
using System.Windows;
using System.Windows.Input;

namespace VideoEditCommon
{
    /// <summary>
    /// Lets the user drag the host window by pressing on the attached element.
    /// </summary>
    public class WindowMoveBehavior : Behavior<DependencyObject>
    {
        private Window _win;
        protected override void OnAttached()
        {
            base.OnAttached();
            FrameworkElement element = AssociatedObject as FrameworkElement;
            if (element != null)
            {
                // The window is looked up once on attach. If the element is not yet in a window,
                // _win stays null and dragging never works.
                _win = Window.GetWindow(element);
                element.MouseDown += new MouseButtonEventHandler(element_MouseDown);
            }
        }

        private void element_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, hence the check.
            if (e.LeftButton == MouseButtonState.Pressed && _win != null)
            {
                _win.DragMove();
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
        }
    }
}
