/*
 * Imports stdcall file-playback calls from one native library. SN_File_AllocFilePlayHandle returns
 * an int handle that every other call takes to open a local file, play it into a window, pause,
 * stop and close it, and free the handle.
 */
namespace Soft.SDK
{
    using System;
    using System.Runtime.InteropServices;

    public class SNPlayer
    {
        private const string DllName = @"SNSdk\DVRSDK.dll";

        [DllImport(@"SNSdk\DVRSDK.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern bool SN_File_CloseFile(int lFilePlay);
        [DllImport(@"SNSdk\DVRSDK.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern bool SN_File_FreeFilePlayHandle(int lFilePlay);
        /// <summary>
        /// Returns the handle as a plain int, so failure can show only in the value, whose meaning
        /// the native side defines.
        /// </summary>
        [DllImport(@"SNSdk\DVRSDK.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern int SN_File_AllocFilePlayHandle();
        [DllImport(@"SNSdk\DVRSDK.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern bool SN_File_OpenFile(int lFilePlay, string sLocalFileName);
        [DllImport(@"SNSdk\DVRSDK.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern bool SN_File_Pause(int lFilePlay, bool bPause);
        [DllImport(@"SNSdk\DVRSDK.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern bool SN_File_Play(int lFilePlay, IntPtr hWnd);
        [DllImport(@"SNSdk\DVRSDK.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern bool SN_File_Stop(int lFilePlay);
    }
}
