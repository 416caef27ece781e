/*
 * Rectangle given by its four edge coordinates, with sequential layout so it marshals field by
 * field.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.Core
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Rect
    {
        public Int32 Left;
        public Int32 Top;
        public Int32 Right;
        public Int32 Bottom;
    }
}
