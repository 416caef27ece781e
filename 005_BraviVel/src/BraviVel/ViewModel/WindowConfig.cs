/*
 * Restores a window's saved screen, position and state by reading them from the normal
 * configuration and passing them to an IWindowDecoration. The three hooks run in a fixed order:
 * screen index, then position, then window state. Any exception inside the try block is logged
 * with its message and swallowed, so a failure skips the remaining hooks and does not reach the
 * caller.
 */
using Soft.Logging;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using BraviVel.Model.Data;

namespace BraviVel.ViewModel
{
    public static class WindowConfig
    {
        /// <summary>
        /// The type argument is not read, and every call returns a new WindowDecoration.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IWindowDecoration GetWindowDecoration(int type)
        {
            return new WindowDecoration();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Config(this IWindowBase window,
            IWindowDecoration windowCoordies)
        {
            // These argument checks sit outside the try block, so their exceptions do reach the
            // caller.
            if (window == null)
                throw new ArgumentException("window参数不能为空");
            if (windowCoordies == null)
                throw new ArgumentException("windowCoordies参数不能为空");

            try
            {
                int screenindex = 0;
                int left = -1;
                int top = -1;

                var state = WindowState.Normal;

                Int32.TryParse(GlobalConfig.NomalConfig["ScreenIndex", "0"], out screenindex);
                Int32.TryParse(GlobalConfig.NomalConfig["Left", "-1"], out left);
                Int32.TryParse(GlobalConfig.NomalConfig["Top", "-1"], out top);
                // An unrecognised state name leaves state as Normal, the zero value TryParse
                // writes on failure, and numeric strings also parse.
                Enum.TryParse<WindowState>(GlobalConfig.NomalConfig["WindowState", "Normal"], out state);

                windowCoordies.ScreenIndexChanging(window, screenindex);
                windowCoordies.PostionChanging(window, screenindex, left, top);
                windowCoordies.WindowStateChanging(window, state);
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.ErrorFormat("初始化窗体过程中发生错误：{0}", ex.Message);
            }
        }
    }
}
