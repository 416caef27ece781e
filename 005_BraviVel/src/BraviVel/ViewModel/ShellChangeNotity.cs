/*
 * Imports Shell32 SHChangeNotify and offers one call that tells the shell that file associations
 * have changed.
 */
using System;
using System.Runtime.InteropServices;

namespace BraviVel.ViewModel
{
    public class ShellChangeNotity
    {
        [DllImport("Shell32.dll")]
        public static extern void SHChangeNotify(
            Int32 eventID,
            Int32 flag,
            IntPtr p1,
            IntPtr p2);

        public void SHChangeNotity()
        {
            // SHCNE_ASSOCCHANGED is sent with SHCNF_IDLIST and both item pointers set to zero,
            // because this event names no single item.
            const Int32 SHCNE_ASSOCCHANGED = 0x8000000;
            const Int32 SHCNF_IDLIST = 0;
            SHChangeNotify(SHCNE_ASSOCCHANGED, SHCNF_IDLIST, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
