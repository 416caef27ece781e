/*
 * Declares, for COM late binding, the three members of the WSH shortcut dispatch interface that
 * ShortcutDetector uses, with strings marshalled as BSTR. Calls are bound by the dispatch IDs, so
 * each DispId must match the COM object. Other shortcut properties cannot be reached through this
 * interface.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
    //////////////////////////////////////////////////////////////////////
    // IWshShortcut interface
    //////////////////////////////////////////////////////////////////////
    [ComImport, DefaultMember("FullName"), Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWshShortcut
    {
        [DispId(1003)]
        string IconLocation { [DispId(1003)] [return:MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(1005)]
        string TargetPath { [DispId(1005)] [return:MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Writes the changed properties back to the .lnk path the shortcut object was opened for.
        /// </summary>
        [DispId(2001)]
        void Save();
    }
}
