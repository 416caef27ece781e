using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace QuabeFen
{
    /// <summary>
    /// Lets a window be dragged from any element this behaviour is attached to.
    /// </summary>
    public class WindowMoveBehavior : Behavior<DependencyObject>
    {
        private Window _win;

        protected override void OnAttached()
        {
            base.OnAttached();
            var element = AssociatedObject as FrameworkElement;
            if (element != null)
            {
                // The window is looked up at attach time, and again on mouse down if the element
                // was not yet in a window.
                _win = Window.GetWindow(element);
                element.MouseDown += element_MouseDown;
            }
        }

        private void element_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (_win == null)
                _win = Window.GetWindow(AssociatedObject);
            // DragMove needs the left button held down; calling it otherwise throws.
            if (e.LeftButton == MouseButtonState.Pressed && _win != null)
            {
                _win.DragMove();
            }
        }

        protected override void OnDetaching()
        {
            // The MouseDown handler added in OnAttached stays subscribed after detaching.
            base.OnDetaching();
        }
    }
}
