/*
 * Places windows on a chosen monitor and sets their state, using Windows Forms screen data to turn
 * positions relative to a screen's working area into desktop coordinates. ScreenIndexChanging
 * shifts a window's current position by the target working-area origin, PostionChanging puts it at
 * a given offset inside that area, and WindowStateChanging only forwards the state. Null windows
 * are ignored and exceptions are caught and dropped.
 */
using System.Windows.Interop;
using System.Windows;
using System.Drawing;
using System;
using BraviVel.Model.Data;

namespace BraviVel.ViewModel
{
    public sealed class WindowDecoration : IWindowDecoration
    {
        /// <summary>
        /// 屏幕切换
        /// </summary>
        public void ScreenIndexChanging(IWindowBase window, int screenIndex)
        {
            if (window == null) return;

            try
            {
                int len = System.Windows.Forms.Screen.AllScreens.Length;
                // On a single monitor the window stays where it is.
                if (len == 1)
                    return;
                // An index at or past the screen count changes nothing; for example, index 2 with
                // two screens.
                if (len > screenIndex)
                {
                    Rectangle screen = System.Windows.Forms.Screen.AllScreens[screenIndex].WorkingArea;
                    // The shift adds to the current position, so calling this twice for the same
                    // screen moves the window twice.
                    window.Left = screen.Left + window.Left;
                    window.Top = screen.Top + window.Top;
                }
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// 窗口位置切换
        /// </summary>
        public void PostionChanging(IWindowBase window, int screenIndex, double left, double top)
        {
            if (window == null) return;
            // Negative offsets are rejected before any screen lookup.
            if (left<0||top<0) return;
            try
            {
                int len = System.Windows.Forms.Screen.AllScreens.Length;
                // With one monitor any index falls back to screen 0, whereas ScreenIndexChanging
                // returns without moving.
                if (len == 1)
                    screenIndex = 0;
                if (len > screenIndex)
                {
                    Rectangle screen = System.Windows.Forms.Screen.AllScreens[screenIndex].WorkingArea;
                    window.Left = screen.Left + left;
                    window.Top = screen.Top + top;
                }
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// 窗口状态改变
        /// </summary>
        public void WindowStateChanging(IWindowBase window, WindowState state)
        {
            if (window == null) return;
            try
            {
                window.WindowState = state;
            }
            catch (Exception ex)
            {

            }
        }
    }
}
