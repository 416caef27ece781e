// Stand-in for the vendor's HanBang2SDK playback SDK (HanBang HB_PLAY2), which is not in the repo and is Windows-only: it opens no
// file, so the Soft.VideoBase decoder that uses it declines every file and VideoDecoder goes on to the next one.
// Only the members Soft.VideoBase calls are here.
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public static class HanBang2SDK
    {
        // The vendor's value is unknown; this stand-in delivers no frame.
        public const int HBPLAY2_PIXEL_YV12 = 0;

        public delegate void PHB_PLAY2_DECODE_PROC(int nPort, IntPtr pFrame, IntPtr pUserData);

        public delegate void PHB_PLAY2_FILE_ENDED_PROC(int nPort, IntPtr pUserData);

        public delegate void PHB_PLAY2_FILE_INDEX_COMPLETED_PROC(int nPort, IntPtr pUserData);

        public enum HBPLAY2_FRAME_TYPE
        {
            HBPLAY2_FRAME_TYPE_UNKNOWN,
            HBPLAY2_FRAME_TYPE_VIDEO,
            HBPLAY2_FRAME_TYPE_AUDIO
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct HBPLAY2_FRAME_VIDEO
        {
            public int nWidth;
            public int nHeight;
            public IntPtr pBuffer;
            public uint dwBufferLength;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct HBPLAY2_FRAME_UNION
        {
            public HBPLAY2_FRAME_VIDEO frameVideo;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct HBPLAY2_FRAME
        {
            public HBPLAY2_FRAME_TYPE FrameType;
            public HBPLAY2_FRAME_UNION u;
        }

        /// <summary>0 when the file opened; this stand-in opens none.</summary>
        public static int HB_PLAY2_OpenFile(ref int nPort, string fileName) { nPort = -1; return -1; }
        public static int HB_PLAY2_RegisterDecodeCallback(int nPort, int pixelFormat, PHB_PLAY2_DECODE_PROC callback, IntPtr pUserData) { return -1; }
        public static int HB_PLAY2_RegisterFileIndexCompletedCallback(int nPort, PHB_PLAY2_FILE_INDEX_COMPLETED_PROC callback, IntPtr pUserData) { return -1; }
        public static int HB_PLAY2_RegisterFileEndedCallback(int nPort, PHB_PLAY2_FILE_ENDED_PROC callback, IntPtr pUserData) { return -1; }
        public static int HB_PLAY2_Play(int nPort) { return -1; }
        public static int HB_PLAY2_SetSpeed(int nPort, float speed) { return -1; }
        public static int HB_PLAY2_Stop(int nPort) { return -1; }
        public static int HB_PLAY2_Close(int nPort) { return -1; }
        public static int HB_PLAY2_GetFileVideoFrameCount(int nPort, ref int frameCount) { return -1; }
        public static int HB_PLAY2_GetFileDuration(int nPort, ref int duration) { return -1; }
        public static int HB_PLAY2_SeekByIndex(int nPort, uint index) { return -1; }
    }
}
