// Stand-in for the vendor's HikSDK playback SDK (Hikvision PlayCtrl style), which is not in the repo and is Windows-only: it opens no
// file, so the Soft.VideoBase decoder that uses it declines every file and VideoDecoder goes on to the next one.
// Only the members Soft.VideoBase calls are here (its cutter finds no key frame either).
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public static class HikSDK
    {
        public delegate void HikPlayDecCallBack(int nPort, IntPtr pBuf, int nSize, IntPtr pFrameInfo, int nReserved1, int nReserved2);

        public delegate void FileEndCallback(int nPort, IntPtr pUser);

        public delegate void FileRefDone(int nPort, ushort nUser);

        [StructLayout(LayoutKind.Sequential)]
        public struct FRAME_INFO
        {
            public int width;
            public int height;
            public int type;
        }

        public static bool HikPlayGetPort(ref int nPort) { nPort = -1; return false; }
        public static bool HikPlayFreePort(int nPort) { return false; }
        public static bool PlayM4_SetFileRefCallBack(int nPort, FileRefDone callback, ushort nUser) { return false; }
        public static bool HikPlayOpenFile(int nPort, string fileName) { return false; }
        public static bool HikPlaySetDecCallBack(int nPort, HikPlayDecCallBack callback) { return false; }
        public static bool PlayM4_SetFileEndCallback(int nPort, FileEndCallback callback, IntPtr pUser) { return false; }
        public static bool HikPlayPlay(int nPort, IntPtr hWnd) { return false; }
        public static bool HikPlayStop(int nPort) { return false; }
        public static bool HikPlayCloseFile(int nPort) { return false; }
        public static int HikPlayM4GetFileTotalFrames(int nPort) { return 0; }
        public static float PlayM4_GetCurrentFrameRate(int nPort) { return 0f; }
        public static int HikPlayM4GetFileTime(int nPort) { return 0; }
        public static bool PlayM4_Pause(int nPort, bool pause) { return false; }
        public static bool PlayM4_SetCurrentFrameNum(int nPort, int frameNum) { return false; }
        public static int PlayM4_GetLastError(int nPort) { return 0; }

        public enum PAN_POS_SRART
        {
            BY_FRAMENUM = 1,
            BY_I_FRAME = 2
        }

        /// <summary>A key frame's place (only the byte offset the cutter reads is named).</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PFRAME_POS
        {
            public int nFilePos;
        }

        /// <summary>-1: header length unknown.</summary>
        public static int PlayM4_GetFileHeadLength() { return -1; }
        public static bool PlayM4_GetKeyFramePos(int nPort, uint nValue, ushort nType, ref PFRAME_POS pos) { return false; }
        public static bool PlayM4_GetNextKeyFramePos(int nPort, uint nValue, ushort nType, ref PFRAME_POS pos) { return false; }
    }
}
