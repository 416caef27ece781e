/*
 * Places the window at a configured Left/Top offset from the origin of the screen selected by
 * ScreenIndex, after first applying its child decorators. If either offset is -1, no position is
 * stored and the window is not moved. The offsets are added to the screen's working-area origin,
 * which is rescaled from physical pixels using the primary screen's ratio of device-independent
 * width to pixel width.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using BraviVel.Model.Data;

namespace BraviVel.ViewModel
{
    /// <summary>
    /// 设置窗体在屏幕的位置装饰器
    /// </summary>
    public class SreenPositonDecorator : WindowDecorator
    {
        /// <summary>
        /// The constructor is protected, so only a derived class can create this decorator.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected SreenPositonDecorator(IWindowPara window) : base(window)
        {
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
                    int left = -1;
                    int top = -1;
                    Int32.TryParse(GlobalConfig.NomalConfig["ScreenIndex", "0"], out index);
                    Int32.TryParse(GlobalConfig.NomalConfig["Left", "-1"], out left);
                    Int32.TryParse(GlobalConfig.NomalConfig["Top", "-1"], out top);
                    // Returning here ends Apply, but the child decorators have already run above.
                    if (left == -1 || top == -1)
                    {
                        return;
                    }

                    var allScreen = System.Windows.Forms.Screen.AllScreens.Length;

                    // With one screen the raw offsets are set first, and when index is 0 the block
                    // below then overwrites them with origin-relative values.
                    if (allScreen == 1)
                    {
                        m_window.Left = left;
                        m_window.Top = top;
                    }

                    if (allScreen > index)
                    {
                        var selectedScreen = System.Windows.Forms.Screen.AllScreens[index].WorkingArea;
                        // The working area is in physical pixels; convert its origin to device-independent units.
                        double scale = SystemParameters.PrimaryScreenWidth / System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                        // Example: a primary screen 1920 pixels wide reported as 1280 units gives
                        // a scale of 0.667, so a screen starting at pixel 1920 puts the window at
                        // 1280 + left.
                        m_window.Left = selectedScreen.Left * scale + left;
                        m_window.Top = selectedScreen.Top * scale + top;
                    }
                }
                catch
                { }
            }
        }
    }
}
