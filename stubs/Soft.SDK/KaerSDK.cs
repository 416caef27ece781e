// Stand-in for the vendor's KaerSDK playback SDK (Kaer (KE_)), which is not in the repo and is Windows-only: it opens no
// file, so the Soft.VideoBase decoder that uses it declines every file and VideoDecoder goes on to the next one.
// Only the members Soft.VideoBase calls are here.
using System;

namespace Soft.SDK
{
    public static class KaerSDK
    {
        public delegate void PFVideoData(int nPort, int reserved1, int reserved2, IntPtr data, int size, bool flag, int reserved3, int reserved4);

        public static int KE_Initial(int flag) { return -1; }
        public static int KE_Free() { return -1; }
        /// <summary>0 when the file opened; this stand-in opens none.</summary>
        public static int KE_OpenFile_Ex(int playerId, string fileName, int flag) { return -1; }
        public static int KE_SetCallbackAfterDecode(int playerId, int reserved1, int reserved2, PFVideoData videoCallback, Delegate otherCallback, string reserved3) { return -1; }
        public static int KE_Play(int playerId, IntPtr hWnd) { return -1; }
        public static int KE_CloseFile_Ex(int playerId) { return -1; }
        public static int KE_GetFileTotalFrames(int playerId) { return 0; }
        public static int KE_GetFileTotalTimes(int playerId) { return 0; }
        public static bool KE_SetPlayPos(int playerId, int percent) { return false; }
    }
}
