// Stand-in for the vendor's JVSSDK playback SDK (Jovision JVSP_), which is not in the repo and is Windows-only: it opens no
// file, so the Soft.VideoBase decoder that uses it declines every file and VideoDecoder goes on to the next one.
// Only the members Soft.VideoBase calls are here.
using System;

namespace Soft.SDK
{
    public static class JVSSDK
    {
        public delegate void CALLBACK_YV12_DATA(int playerId, IntPtr yPlane, IntPtr uPlane, IntPtr vPlane, uint yStride, uint uvStride);

        public static bool JVSP_InitSDK() { return false; }
        public static void JVSP_ReleaseSDK() { }
        public static bool JVSP_OpenFile(int playerId, string fileName) { return false; }
        public static bool JVSP_ReleasePlayer(int playerId) { return false; }
        public static bool JVSP_GetBitmapSize(int playerId, ref int width, ref int height) { return false; }
        public static bool JVSP_Play(int playerId) { return false; }
        public static bool JVSP_Stop(int playerId) { return false; }
        public static int JVSP_GetTotalFrames(int playerId) { return 0; }
        public static int JVSP_GetCurFrameNum(int playerId) { return 0; }
        public static bool JVSP_GotoKeyFrame(int playerId, int frame, bool flag) { return false; }
    }
}
