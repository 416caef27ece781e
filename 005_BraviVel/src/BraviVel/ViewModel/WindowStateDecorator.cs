/*
 * Caps the wrapped window's maximum size to the working area of the screen chosen by ScreenIndex,
 * then applies the maximized state, after running its child decorators. The working area is
 * divided by the desktop DPI factor to turn physical pixels into device-independent units. When a
 * ControlOperator is supplied, maximizing goes through its IsMaxState flag instead of the window's
 * WindowState property.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows;
using BraviVel.Model.Data;

namespace BraviVel.ViewModel
{
    public class WindowStateDecorator : WindowDecorator
    {
        /// <summary>
        /// This stays null when the decorator is built through the protected constructor, and the
        /// state then goes straight to the window.
        /// </summary>
        private ControlOperator m_control;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected WindowStateDecorator(IWindowPara window)
            : base(window)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WindowStateDecorator(IWindowPara window, ControlOperator oper)
            : base(window)
        {
            m_control = oper;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Apply()
        {
            if (decorators != null)
            {
                foreach (var decorator in decorators)
                {
                    decorator.Apply();
                }
            }

            if (m_window != null)
            {
                try
                {
                    int index = 0;
                    WindowState state = WindowState.Maximized;

                    Int32.TryParse(GlobalConfig.NomalConfig["ScreenIndex", "0"], out index);

                    float dpi = 1;

                    using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                    {
                        var horizontal = g.DpiX;
                        // The factor comes from the desktop device context, so the same value
                        // divides every screen's size.
                        dpi = horizontal / 96.0f;  //缩放比例 
                    }

                    //最大化窗体的大小
                    if (System.Windows.Forms.Screen.AllScreens.Length > index)
                    {
                        // Example: a working area 1040 pixels high at 120 DPI (factor 1.25) gives
                        // a MaxHeight of 832.
                        m_window.MaxHeight = System.Windows.Forms.Screen.AllScreens[index].WorkingArea.Height / dpi;
                        m_window.MaxWidth = System.Windows.Forms.Screen.AllScreens[index].WorkingArea.Width / dpi;
                    }
                    else
                    {
                        // An out-of-range index falls back to the primary screen, unlike the
                        // centring decorator, which then leaves the window untouched.
                        m_window.MaxHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height/ dpi;
                        m_window.MaxWidth = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width/ dpi;
                    }

                    if (m_control != null)
                    {
                        // state holds Maximized as set above, so this branch runs and sets the
                        // operator's flag.
                        if (state == WindowState.Maximized)
                        {
                            m_control.IsMaxState = true;
                        }
                        else if (state == WindowState.Minimized)
                        {
                            m_window.WindowState = state;
                        }
                    }
                    else
                    {
                        m_window.WindowState = state;
                    }
                }
                catch
                { }
            }
        }
    }
}
