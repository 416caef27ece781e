/*
 * Exposes User32 functions through P/Invoke: foregrounding a window, checking a handle, and
 * sending or posting window messages.
 */
using System;
using System.Runtime.InteropServices;

namespace BraviVel.ViewModel
{
    public class WinAPI
    {
        [DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
        public static extern IntPtr SetForegroundWindow(IntPtr hWnd);
        [DllImport("User32.dll", EntryPoint = "IsWindow")]
        public static extern bool IsWindow(IntPtr hWnd);
        [DllImport("User32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Marshals lParam as a string, for messages whose lParam carries text; it shares the
        /// SendMessage entry point with the private overload.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hWnd, int Msg, int wParam, string lParam);
        [DllImport("User32.dll", EntryPoint = "PostMessage")]
        private static extern IntPtr PostMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);
        public WinAPI()
        {
        }
    }
}
