// Stand-in for the vendor's MbfSDK playback SDK (POSA play (NET_POSAPLAY_)), which is not in the repo and is Windows-only: it opens no
// file, so the Soft.VideoBase decoder that uses it declines every file and VideoDecoder goes on to the next one.
// Only the members Soft.VideoBase calls are here.
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public static class MbfSDK
    {
        /// <summary>Frame types in JALNONOR_FRAME_INFO.nType (0 is an unknown video frame).</summary>
        public const int POSA_FRAME_I420 = 1;
        public const int POSA_FRAME_YV12 = 2;

        public delegate void NET_POSAPLAY_DecodeCallBack(int nPort, IntPtr pBuf, uint size, IntPtr pInfo, uint reserved1, uint reserved2);

        [StructLayout(LayoutKind.Sequential)]
        public struct JALNONOR_FRAME_INFO
        {
            public int nWidth;
            public int nHeight;
            public int nType;
        }

        public static bool NET_POSAPLAY_Init() { return false; }
        public static bool NET_POSAPLAY_Cleanup() { return false; }
        public static bool NET_POSAPLAY_OpenFile(int playerId, string fileName) { return false; }
        public static bool NET_POSAPLAY_SetDecCallBackMend(int playerId, NET_POSAPLAY_DecodeCallBack callback, int flag) { return false; }
        public static bool NET_POSAPLAY_Play(int playerId, int hWnd) { return false; }
        public static bool NET_POSAPLAY_Stop(int playerId) { return false; }
        public static bool NET_POSAPLAY_CloseFile(int playerId) { return false; }
        public static uint NET_POSAPLAY_GetTotalFrames(int playerId) { return 0; }
        public static uint NET_POSAPLAY_GetFileTime(int playerId) { return 0; }
        public static bool NET_POSAPLAY_SetPlayPos(int playerId, float ratio) { return false; }
    }
}
