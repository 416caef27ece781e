/*
 * Wraps the native HBPlaySDK.dll playback library through P/Invoke, exposing its HB_PLAY_ exports
 * as static methods. OpenFileEx returns a channel index, and the other calls take that index to
 * control playback, seek, read frame counts or register callbacks. IsHBDecode uses these calls to
 * test a file's format: it opens the file with indexing enabled, waits up to five seconds for the
 * index callback, reads the total frame count, and closes the channel again. The callback delegate
 * and the wait event are static, so every call shares them.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public class HanBangV2SDK
    {
        /// <summary>
        /// The path is relative, so loading depends on where the process searches for libraries.
        /// </summary>
        private const string DllName = @"SDK\hbv2\HBPlaySDK.dll";

        [DllImport(DllName, EntryPoint = "HB_PLAY_SetIndexInfoCallBack")]
        public static extern bool SetIndexInfoCallBack(int channelIndex, IndexCBFun cbFun, int reserved);

        /// <summary>
        /// Output format codes for the outFormat argument of SetDecCallBackEx; they are passed to
        /// the library unchanged.
        /// </summary>
        public static readonly int OUT_FMT_YUV_420 = 0X0601;

        public static readonly int OUT_FMT_YUV_422 = 0X0102;

        public static readonly int OUT_FMT_RGB_032 = 0X0204;

        public static readonly int OUT_FMT_RGB_024 = 0X0303;

        public static readonly int OUT_FMT_RGB_565 = 0X0402;

        public static readonly int OUT_FMT_RGB_555 = 0X0502;

        public static readonly int OUT_FMT_AUDIO = 0X0602;

        /// <summary>
        /// Holds the delegate handed to native code so the garbage collector keeps it alive while
        /// the library may still call it; each IsHBDecode call replaces it.
        /// </summary>
        static IndexCBFun _indexCbFun = null;
        /// <summary>
        /// Auto-reset and initially unsignalled: IndexCallback sets it, and the WaitOne in
        /// IsHBDecode consumes the signal.
        /// </summary>
        static System.Threading.AutoResetEvent _indexEvent = new System.Threading.AutoResetEvent(false);

        [DllImport(DllName, EntryPoint = "HB_PLAY_SetPlayOption")]
        public static extern bool SetPlayOption(int channelIndex, int enableDisplay, int enableSound);

        /// <summary>
        /// IsHBDecode treats a returned index of 0 as a failed open.
        /// </summary>
        [DllImport(DllName, EntryPoint = "HB_PLAY_OpenFileEx")]
        public static extern int OpenFileEx(string fileName);

        public delegate void DecCBFun(int channelIndex, IntPtr pBuf, int length, IntPtr frameInfo, IntPtr context, int reserved);

        [DllImport(DllName, EntryPoint = "HB_PLAY_SetDecCallBackEx")]
        public static extern bool SetDecCallBackEx(int channelIndex, DecCBFun cbFun, IntPtr context, int reserved, int outFormat);

        [DllImport(DllName, EntryPoint = "HB_PLAY_Play")]
        public static extern bool Play(int channelIndex, IntPtr hWnd);

        [DllImport(DllName, EntryPoint = "HB_PLAY_EnableIndexThread")]
        public static extern bool EnableIndexThread(bool enable);

        [DllImport(DllName, EntryPoint = "HB_PLAY_Stop")]
        public static extern bool Stop(int channelIndex);

        [DllImport(DllName, EntryPoint = "HB_PLAY_Fast")]
        public static extern bool Fast(int channelIndex);

        [DllImport(DllName, EntryPoint = "HB_PLAY_GetCurrentFrameNum")]
        public static extern int GetCurrentFrameNum(int channelIndex);

        [DllImport(DllName, EntryPoint = "HB_PLAY_SetCurrentFrameNum")]
        public static extern bool SetCurrentFrameNum(int channelIndex, int frameNum);

        [DllImport(DllName, EntryPoint = "HB_PLAY_CloseFile")]
        public static extern bool CloseFile(int channelIndex);

        [DllImport(DllName, EntryPoint = "HB_PLAY_SetFileEndMsg")]
        public static extern bool SetFileEndMsg(int channelIndex, IntPtr hWnd, int nMsg);

        [DllImport(DllName, EntryPoint = "HB_PLAY_GetFileTime")]
        public static extern int GetFileTime(int channelIndex);

        [DllImport(DllName, EntryPoint = "HB_PLAY_GetFileTotalFrames")]
        public static extern int GetFileTotalFrames(int channelIndex);

        [DllImport(DllName, EntryPoint = "HB_PLAY_GetCurrFrameRate")]
        public static extern int GetCurrFrameRate(int channelIndex);

        [DllImport(DllName, EntryPoint = "HB_PLAY_OneByOne")]
        public static extern bool HB_PLAY_OneByOne(int channelIndex);

        [DllImport(DllName, EntryPoint = "HB_PLAY_OneByOneBack")]
        public static extern bool HB_PLAY_OneByOneBack(int channelIndex);

        [DllImport(DllName, EntryPoint = "HB_PLAY_Pause")]
        public static extern bool HB_PLAY_Pause(int channelIndex);

        [DllImport(DllName, EntryPoint = "HB_PLAY_SetPlayPos")]
        public static extern int SetPlayPos(int channelIndex, float relativePos);

        #region Format check
        /// <summary>
        /// Returns true only when the opened file reports more than one frame after indexing.
        /// </summary>
        public static bool IsHBDecode(string fileName)
        {
            int channelIndex = -1;

            EnableIndexThread(true);

            channelIndex = OpenFileEx(fileName);

            // No channel was opened, so nothing is stopped or closed; the index thread stays
            // enabled.
            if (channelIndex == 0)
            {
                return false;
            }

            // The callback is registered only after the channel exists, because registration needs
            // its index.
            _indexCbFun = new IndexCBFun(IndexCallback);
            SetIndexInfoCallBack(channelIndex, _indexCbFun, 0);

            // The wait result is ignored; after a 5000 ms timeout the frame count is still read.
            _indexEvent.WaitOne(5000, false);

            int totalF = GetFileTotalFrames(channelIndex);
            // The channel is stopped and closed before either result is returned.
            Stop(channelIndex);
            CloseFile(channelIndex);

            // For example, a reported total of 0 or 1 gives false, and 2 gives true.
            if (totalF <= 1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Called by the library; it only signals the waiting IsHBDecode call.
        /// </summary>
        private static void IndexCallback(int channelIndex, int reserved)
        {
            _indexEvent.Set();
        }
        #endregion Format check

        public delegate void IndexCBFun(int channelIndex, int reserved);

        /// <summary>
        /// Sequential layout keeps the five int fields in declared order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct HB_FRAME_INFO
        {
            public int width;
            public int height;
            public int stamp;
            public int type;
            public int frameRate;
        }
    }
}
