using System;
using System.Runtime.InteropServices;

namespace Soft.Core
{
    /// <summary>
    /// Windows API helpers the libraries share (ICommon's Win32API has the same calls behind DALFactory).
    /// </summary>
    public class Win32API
    {
        /// <summary>
        /// Copies length bytes from source to destination (kernel32 CopyMemory), in managed code so it runs on Mono too.
        /// </summary>
        public static unsafe void CopyMemory(IntPtr destination, IntPtr source, uint length)
        {
            Buffer.MemoryCopy((void*)source, (void*)destination, length, length);
        }

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// Starts moving the window as if its caption were dragged (WM_SYSCOMMAND, SC_MOVE + HTCAPTION); call it on a mouse press
        /// after ReleaseCapture.
        /// </summary>
        public static int SendMessage(IntPtr hWnd)
        {
            return SendMessage(hWnd, 0x0112, 0xF012, 0);
        }
    }
}
