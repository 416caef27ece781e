/*
 * Resizes the wrapped window to the WindowSize setting after running its child decorators, and
 * leaves the size alone when the setting equals 1000 by 600.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using BraviVel.Model.Data;

namespace BraviVel.ViewModel
{
    public class WindowSizeDecorator : WindowDecorator
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected WindowSizeDecorator(IWindowPara window) : base(window)
        {
            m_window = window;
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
                // Size.Parse expects text such as "1000, 600"; malformed text throws, and with no
                // try block here the exception reaches whoever called Apply.
                var size = Size.Parse(GlobalConfig.NomalConfig["WindowSize", "1000, 600"]);
                // The casts truncate, so "1000.9, 600.4" also counts as the default and is
                // skipped.
                if ((int)size.Width == 1000 && (int)size.Height == 600)
                {
                    return;
                }

                m_window.Height = size.Height;
                m_window.Width = size.Width;
            }
        }
    }
}
