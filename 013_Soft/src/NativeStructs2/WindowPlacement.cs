/*
 * A handle, a length, a context and eleven int fields including Length; under the default
 * sequential layout, the field order sets the marshaled offsets.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeStructs2
{
    internal struct WindowPlacement
    {
        public nint Handle;

        /// <summary>
        /// I4 matches the default marshaling of an int, so this attribute and the one on MaxY leave
        /// the size unchanged.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int Length;

        public lxuKOx3C8dAdEIQb8Zs.ThreadContext Context;

        public int Flags;
        public int ShowCmd;
        public int MinX;
        public int MinY;
        public int MaxX;

        [MarshalAs(UnmanagedType.I4)]
        public int MaxY;

        public int NormalLeft;
        public int NormalTop;
        public int NormalRight;
        public int NormalBottom;
    }
}
