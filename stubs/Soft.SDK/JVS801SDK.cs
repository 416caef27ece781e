// Stand-in for the vendor's JVS801SDK playback SDK (Jovision JVSP_), which is not in the repo and is Windows-only: it opens no
// file, so the Soft.VideoBase decoder that uses it declines every file and VideoDecoder goes on to the next one.
// Only the members Soft.VideoBase calls are here (its cutter finds no key frame either).
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public static class JVS801SDK
    {
        public static bool JVSP_InitSDK(bool flag) { return false; }
        public static bool JVSP_GetDecodedFrame(int playerId, IntPtr buffer) { return false; }
        public static void JVSP_ReleaseSDK() { }
        public static bool JVSP_OpenFile(int playerId, string fileName) { return false; }
        public static bool JVSP_ReleasePlayer(int playerId) { return false; }
        public static bool JVSP_GetBitmapSize(int playerId, ref int width, ref int height) { return false; }
        public static bool JVSP_Play(int playerId) { return false; }
        public static bool JVSP_Stop(int playerId) { return false; }
        public static int JVSP_GetTotalFrames(int playerId) { return 0; }
        public static int JVSP_GetCurFrameNum(int playerId) { return 0; }
        public static bool JVSP_GotoKeyFrame(int playerId, int frame, bool flag) { return false; }

        /// <summary>The file header a cutter copies (only the frame count it rewrites is named).</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct _JVS_HEADER
        {
            public uint i_total_frames;
        }

        public static int JVSP_CreatePlayer(bool flag) { return -1; }
        public static bool JVSP_GetKeyFramePos(int playerId, ref int filePos, ref int frame) { return false; }
        public static bool JVSP_GetHeaderData(int playerId, IntPtr header) { return false; }
    }
}
