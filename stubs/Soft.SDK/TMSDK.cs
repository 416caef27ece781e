// Stand-in for the vendor's TMSDK playback SDK (TM playback (PB_)), which is not in the repo and is Windows-only: it opens no
// file, so the Soft.VideoBase decoder that uses it declines every file and VideoDecoder goes on to the next one.
// Only the members Soft.VideoBase calls are here.
using System;

namespace Soft.SDK
{
    public static class TMSDK
    {
        public delegate void CALLBACK_DECODE_YUV_DATA(IntPtr handle, IntPtr buffer, IntPtr reserved1, IntPtr reserved2, int width, int height, int pitch, IntPtr pUser);

        public static int PB_IniPlayer(ref IntPtr player, IntPtr hWnd, bool flag) { player = IntPtr.Zero; return -1; }
        public static int PB_Release(ref IntPtr player) { player = IntPtr.Zero; return -1; }
        public static int PB_RegDecodeDataCallBack(IntPtr player, CALLBACK_DECODE_YUV_DATA callback) { return -1; }
        /// <summary>Not negative when the file opened; this stand-in opens none.</summary>
        public static int PB_OpenFile(IntPtr player, string fileName, bool flag) { return -1; }
        public static int PB_Play(IntPtr player) { return -1; }
        public static int PB_Stop(IntPtr player) { return -1; }
        public static int PB_GetFileInfo(IntPtr player, ref long info1, ref long frameCount, ref int info3, ref int info4) { return -1; }
        public static int PB_SetPlayPosition(IntPtr player, float position) { return -1; }
    }
}
