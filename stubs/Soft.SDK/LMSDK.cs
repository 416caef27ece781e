// Stand-in for the vendor's LMSDK playback SDK (LM), which is not in the repo and is Windows-only: it opens no
// file, so the Soft.VideoBase decoder that uses it declines every file and VideoDecoder goes on to the next one.
// Only the members Soft.VideoBase calls are here.
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public static class LMSDK
    {
        // Frame types in LM_FRAME_INFO.nFrameType; the vendor's values are unknown (this stand-in delivers no frame).
        public const int VIDEO_TYPE_I420 = 1;
        public const int VIDEO_TYPE_YV12 = 2;

        public delegate uint LM_CALLBACK(IntPtr frameData, IntPtr frameInfo, IntPtr pUser, uint reserved);

        public delegate void LM_PLAY_CALLBACK_FILEREFDONE(int playerId, IntPtr pUser);

        [StructLayout(LayoutKind.Sequential)]
        public struct LM_FRAME_INFO
        {
            public int nFrameType;
            public int nWidth;
            public int nHeight;
            public int nStride;
            public int nSize;
        }

        public static bool LM_InitDirectX(IntPtr hWnd) { return false; }
        public static void LM_ReleaseDirectX() { }
        public static bool LM_SetFileRefCallBack(LM_PLAY_CALLBACK_FILEREFDONE callback, IntPtr pUser) { return false; }
        public static bool LM_OpenFile(int playerId, string fileName) { return false; }
        public static bool LM_SetPlayCallBack(int playerId, LM_CALLBACK callback, IntPtr pUser) { return false; }
        public static bool LM_Play(int playerId, IntPtr hWnd) { return false; }
        public static bool LM_Stop(int playerId) { return false; }
        public static bool LM_Close(int playerId) { return false; }
        public static uint LM_GetFileTotalFrames(int playerId) { return 0; }
        public static uint LM_GetFileTotalTime(int playerId) { return 0; }
        public static bool LM_SetPlayFrameNum(int playerId, uint frameNum) { return false; }
        public static void LM_Yv12ToBgr(IntPtr bgr, int bgrStride, IntPtr yv12, int yv12Stride, int width, int height) { }
    }
}
