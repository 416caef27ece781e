using System.Windows;
using System.Windows.Input;


namespace CaseAssistant
{
    public class WindowMoveBehavior : System.Windows.Interactivity.Behavior<DependencyObject>
    {
        private Window win;

        protected override void OnAttached()
        {
            base.OnAttached();

            // Only a FrameworkElement gets the handler, and the window is captured at attach
            // time, or on the first mouse down if it is not yet known.
            var element = this.AssociatedObject as FrameworkElement;
            win = element != null ? Window.GetWindow(element) : null;
            if (element != null)
                element.MouseDown += element_MouseDown;
        }

        private void element_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (win == null)
                win = Window.GetWindow((DependencyObject)sender);
            // DragMove is only valid while the left button is down, hence the button check.
            if (e.LeftButton == MouseButtonState.Pressed && win != null)
                win.DragMove();
        }

        protected override void OnDetaching()
        {
            // The MouseDown handler added in OnAttached is not removed here.
            base.OnDetaching();
        }
    }
}
