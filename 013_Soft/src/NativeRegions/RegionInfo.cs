/*
 * Pairs a ProcessEntry header with a Size that is marshaled as a 4-byte unsigned integer.
 */
using System.Runtime.InteropServices;

namespace NativeRegions
{
    internal struct RegionInfo
    {
        internal NativeStructs.ProcessEntry Header;

        [MarshalAs(UnmanagedType.U4)]
        internal uint Size;
    }
}
