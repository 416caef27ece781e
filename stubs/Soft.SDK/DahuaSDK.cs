// Stand-in for the vendor's DahuaSDK playback SDK (Dahua play SDK, another version than 022's DaHuaSDK), which is not in the repo and is Windows-only: it opens no
// file, so the Soft.VideoBase decoder that uses it declines every file and VideoDecoder goes on to the next one.
// Only the members Soft.VideoBase calls are here (its cutter finds no key frame either).
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public static class DahuaSDK
    {
        public delegate void DecCallBack(int nPort, IntPtr pBuf, int nSize, IntPtr pFrameInfo, int nUser, int nReserved2);

        public delegate void FileRefDone(int nPort, int nUser);

        public delegate void FileEnd(int nPort, int nUser);

        [StructLayout(LayoutKind.Sequential)]
        public struct DAHU_FRAME_INFO
        {
            public int width;
            public int height;
            public int type;
        }

        public static bool GetFreePort(ref int nPort) { nPort = -1; return false; }
        public static bool ReleasePort(int nPort) { return false; }
        public static bool SetFileRefCallBack(int nPort, FileRefDone callback, int nUser) { return false; }
        public static bool OpenFile(int nPort, string fileName) { return false; }
        public static bool SetDecCallBack(int nPort, DecCallBack callback) { return false; }
        public static bool SetFileEndCallBack(int nPort, FileEnd callback, int nUser) { return false; }
        public static bool Play(int nPort, IntPtr hWnd) { return false; }
        public static bool Stop(int nPort) { return false; }
        public static bool CloseFile(int nPort) { return false; }
        public static bool DestroyFile(int nPort) { return false; }
        public static int GetFileTotalFrames(int nPort) { return 0; }
        public static int GetFileTime(int nPort) { return 0; }
        public static bool Pause(int nPort, bool pause) { return false; }
        public static bool ResetSourceBuffer(int nPort) { return false; }
        public static bool SetCurrentFrameNum(int nPort, int frameNum) { return false; }

        /// <summary>A key frame's place (only the byte offset the cutter reads is named).</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PFRAME_POS
        {
            public int nFilePos;
        }

        /// <summary>-1: header length unknown.</summary>
        public static int PLAY_GetFileHeadLength() { return -1; }
        public static bool PLAY_GetKeyFramePos(int nPort, uint nValue, int nType, ref PFRAME_POS pos) { return false; }
        public static bool PLAY_GetNextKeyFramePos(int nPort, uint nValue, int nType, ref PFRAME_POS pos) { return false; }
    }
}
