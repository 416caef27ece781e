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
                // The window is looked up on attach, and again on mouse down if the element was
                // not yet in a window.
                _win = Window.GetWindow(element);
                element.MouseDown += new MouseButtonEventHandler(element_MouseDown);
            }
        }

        private void element_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (_win == null)
                _win = Window.GetWindow((DependencyObject)sender);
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
