/*
 * Pair of 32-bit coordinates with sequential layout, used as CursorInfo's ptScreenPos field.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.Core
{
    [StructLayout(LayoutKind.Sequential)]
    public struct CursorPoint
    {
        public Int32 X;
        public Int32 Y;
    }
}
