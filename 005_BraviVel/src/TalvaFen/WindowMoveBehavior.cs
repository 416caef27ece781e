/*
 * Attaches a mouse-down handler to the associated element; on a left-button press, the handler
 * sends a Win32 message through WinAPI.SendMessage to the native handle of the window that
 * contains the element.
 */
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
        /// <summary>
        /// Cached containing window; once set, it is not looked up again.
        /// </summary>
        Window win;

        protected override void OnAttached()
        {
            base.OnAttached();

            var controlEvent = AssociatedObject as FrameworkElement;
            // The window is looked up at attach time, and again on mouse down if the element was
            // not yet in a window.
            win = controlEvent != null ? Window.GetWindow(controlEvent) : null;

            if (controlEvent != null)
            {
                controlEvent.MouseDown += element_MouseDown;
            }
        }


        void element_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (win == null)
                win = Window.GetWindow((DependencyObject)sender);
            if (e.LeftButton == MouseButtonState.Pressed && win != null)
            {
                // WindowInteropHelper supplies the native handle that the Win32 call needs.
                var windowHandle = new WindowInteropHelper(win);
                WinAPI.SendMessage(windowHandle.Handle, 161, 2, 0);
            }
        }

        protected override void OnDetaching()
        {
            // Only the base runs, so the MouseDown handler added in OnAttached stays attached.
            base.OnDetaching();
        }
    }
}
