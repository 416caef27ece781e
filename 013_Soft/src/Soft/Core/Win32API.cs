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

        /// <summary>
        /// Adds the string to the global atom table (kernel32 GlobalAddAtom), where other programs find that this one
        /// runs; the atom, or zero on failure.
        /// </summary>
        public static IntPtr AddAtom(string key)
        {
            return (IntPtr)GlobalAddAtom(key);
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern ushort GlobalAddAtom(string lpString);
    }
}
