/*
 * A sequential-layout struct whose ThreadId and Flags marshal as four-byte unsigned integers; the
 * field order sets the native offsets.
 */
using System;
using System.Runtime.InteropServices;

namespace ThreadRecords
{
    internal struct ThreadRecord
    {
        [MarshalAs(UnmanagedType.U4)]
        internal uint ThreadId;

        internal TdJNaGoq1DV3PKmE5wW.ModuleRecord Owner;

        internal nint Handle;

        [MarshalAs(UnmanagedType.U4)]
        internal uint Flags;
    }
}
