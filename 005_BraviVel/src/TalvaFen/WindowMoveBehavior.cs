using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Interop;
using BraviVel.Model.Common;

namespace TalvaFen
{
    ////窗口拖动行为类
    public class WindowMoveBehavior : Behavior<DependencyObject>
    {
        Window win;

        protected override void OnAttached()
        {
            base.OnAttached();

            var controlEvent = AssociatedObject as FrameworkElement;
            // The window is looked up once at attach time. If the element is not yet in a window,
            // win stays null and dragging does nothing.
            win = Window.GetWindow(controlEvent);

            if (controlEvent != null)
            {
                controlEvent.MouseDown += element_MouseDown;
            }
        }


        void element_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && win != null)
            {
                var windowHandle = new WindowInteropHelper(win);
                // Hands the press over to the window's own move handling, so a windowless window
                // can be dragged by this element.
                WinAPI.SendMessage(windowHandle.Handle, 161, 2, 0);
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
        }
    }
}
