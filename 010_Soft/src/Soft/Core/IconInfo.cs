/*
 * Icon or cursor description with sequential layout: an icon flag, hotspot coordinates, and mask
 * and color bitmap handles.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.Core
{
    [StructLayout(LayoutKind.Sequential)]
    public struct IconInfo
    {
        /// <summary>
        /// A Boolean struct field marshals as a four-byte value by default.
        /// </summary>
        public Boolean fIcon;
        public Int32 xHotspot;
        public Int32 yHotspot;
        public IntPtr hbmMask;
        public IntPtr hbmColor;
    }
}
