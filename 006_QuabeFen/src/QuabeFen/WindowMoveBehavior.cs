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
                // The window is looked up once at attach time, so an element not yet in a window
                // never drags.
                _win = Window.GetWindow(element);
                element.MouseDown += element_MouseDown;
            }
        }

        private void element_MouseDown(object sender, MouseButtonEventArgs e)
        {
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
