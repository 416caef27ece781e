/*
 * Cursor state record whose sequential layout keeps fields in declared order, so it can be passed
 * to native code.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.Core
{
    [StructLayout(LayoutKind.Sequential)]
    public struct CursorInfo
    {
        public Int32 cbSize;
        public Int32 flags;
        public IntPtr hCursor;
        public CursorPoint ptScreenPos;
    }
}
