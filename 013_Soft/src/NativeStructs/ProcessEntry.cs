/*
 * Owner, flag, address, context, offset, length and handle fields in the default sequential layout
 * of C# structs, so reordering the fields changes the marshaled layout.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeStructs
{
    internal struct ProcessEntry
    {
        internal QCN8TqoVCu0FAeYVN2j.ObjectOwner Owner;

        [MarshalAs(UnmanagedType.U4)]
        internal uint Flags;

        internal nint Address;

        internal lxuKOx3C8dAdEIQb8Zs.ThreadContext Context;

        internal nint Offset;

        internal uint Length;

        internal nint Handle;
    }
}
