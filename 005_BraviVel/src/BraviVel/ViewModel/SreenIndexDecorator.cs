/*
 * Centres the wrapped window inside the working area of the screen chosen by the ScreenIndex
 * setting, then applies any child decorators. The working area comes from Windows Forms in
 * physical pixels and is divided by the desktop DPI factor so that it matches the window's
 * device-independent units. Unlike the sibling decorators, this one positions the window before
 * running its children, so a child that moves the window has the last word.
 */
using Soft.Logging;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows;
using BraviVel.Model.Data;

namespace BraviVel.ViewModel
{
    /// <summary>
    /// 设置窗体位置在屏幕的装饰器类
    /// </summary>
    public class SreenIndexDecorator : WindowDecorator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SreenIndexDecorator(IWindowPara window) : base(window)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Apply()
        {
            if (m_window != null)
            {
                var index = 0;
                // A missing or non-numeric setting leaves index at 0, because TryParse writes 0
                // when parsing fails.
                Int32.TryParse(GlobalConfig.NomalConfig["ScreenIndex", "0"], out index);

                try
                {
                    var allScreen = System.Windows.Forms.Screen.AllScreens.Length;

                    if (allScreen == 1)
                        index = allScreen;

                    // An index past the last screen skips centring and leaves the window where it
                    // is.
                    if (allScreen > index)
                    {
                        float dpi = 1;
                        var area = System.Windows.Forms.Screen.AllScreens[index].WorkingArea;

                        using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                        {
                            var horizontal = g.DpiX;
                            // For example, 144 DPI gives a factor of 1.5, so a working area 1920
                            // pixels wide becomes 1280 units.
                            dpi = horizontal / 96.0f;  //缩放比例 
                        }

                        var sossce = new RectangleF(area.Left / dpi, area.Top / dpi, area.Width / dpi, area.Height / dpi);

                        // Example: a working area with left 0 and width 1280 and a window width of
                        // 1000 gives 0 + 640 - 500 = 140.
                        var left = sossce.Left + (sossce.Width / 2f - m_window.Width / 2);
                        var top = sossce.Top + (sossce.Height / 2f - m_window.Height / 2);

                        m_window.Left = left;
                        m_window.Top = top;
                        SoftLogger.Logger.InfoFormat("设置窗体的 Left 为 {0} Top 为 {1}", left, top);
                    }

                }
                catch
                { }
            }

            if (decorators != null)
            {
                foreach (var decorator in decorators)
                {
                    decorator.Apply();
                }
            }
        }
    }
}
