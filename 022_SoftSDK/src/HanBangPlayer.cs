/*
 * Wraps a native playback library through P/Invoke in two classes with matching members. One class
 * loads HBPlaySDK.dll by bare name, and the other loads it from the HBV2 folder. Callers open a
 * file to get a channel index, then pass that index to the play, pause, step, seek, query, stop
 * and close imports. IsHBDecode in each class runs enable-index, open, index callback, frame
 * count, stop and close in that order to decide whether the file is usable. Each class keeps its
 * own static callback delegate and event, which every call to that class's IsHBDecode shares.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Soft.SDK
{
    /// <summary>
    /// All members are static and bind to HBPlaySDK.dll, found by the normal DLL search, with the
    /// StdCall convention.
    /// </summary>
    public class HanBangPlayer
    {
        /// <summary>
        /// Output format codes to pass as the outFormat argument of SetDecCallBackEx. They are
        /// static readonly fields rather than const, so callers read them at run time instead of
        /// copying the values in.
        /// </summary>
        public static readonly int OUT_FMT_YUV_420 = 0x0601;
        public static readonly int OUT_FMT_YUV_422 = 0x0102;
        public static readonly int OUT_FMT_RGB_032 = 0x0204;
        public static readonly int OUT_FMT_RGB_024 = 0x0303;
        public static readonly int OUT_FMT_RGB_565 = 0x0402;
        public static readonly int OUT_FMT_RGB_555 = 0x0502;
        public static readonly int OUT_FMT_AUDIO = 0x0602;

        /// <summary>
        /// Signature of the callback the native index thread calls; IsHBDecode uses it only to wake
        /// its waiting thread.
        /// </summary>
        public delegate void IndexCBFun([In] int  channelIndex, [In] int reserved);
        /// <summary>
        /// Held in a static field so the garbage collector keeps the delegate alive while native
        /// code still holds the function pointer made from it.
        /// </summary>
        private static IndexCBFun _indexCbFun = null;
        /// <summary>
        /// Set by IndexCallback and waited on by IsHBDecode. As an AutoResetEvent it releases one
        /// waiter and then resets, and a signal that arrives with no waiter stays set until the
        /// next wait.
        /// </summary>
        private static AutoResetEvent _indexEvent = new AutoResetEvent(false);

        /// <summary>
        /// Per-frame decode callback. The caller must keep its own reference to the delegate passed
        /// to SetDecCallBackEx for as long as decoding can call it.
        /// </summary>
        public delegate void DecCBFun(
        [In]int channelIndex,    // 通道索引
        [In]IntPtr pBuf,     // 数据指针
        [In]int length,           // 数据长度
        [In]IntPtr frameInfo,     // 帧信息指针，对应HB_FRAME_INFO结构体
        [In]IntPtr context,      // 用户上下文
        [In]int reserved);
        
        /// <summary>
        /// Sequential layout of five ints, 20 bytes in all, matching the memory behind the
        /// frameInfo pointer, so it can be read with Marshal.PtrToStructure.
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

        private const string DllName = "HBPlaySDK.dll";
        [DllImport("HBPlaySDK.dll",CallingConvention = CallingConvention.StdCall,EntryPoint = "HB_PLAY_SetIndexInfoCallBack")]
        public static extern bool SetIndexInfoCallBack(int channelIndex, IndexCBFun cbFun, int reserved);
        [DllImport("HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_SetPlayOption")]
        public static extern bool SetPlayOption(int channelIndex, int enableDisplay, int enableSound);
        /// <summary>
        /// With no CharSet given, fileName is marshaled as an ANSI string. IsHBDecode treats a
        /// return of 0 as a failed open and any other value as the channel index.
        /// </summary>
        [DllImport("HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_OpenFileEx")]
        public static extern int OpenFileEx(string fileName);
        [DllImport("HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_SetDecCallBackEx")]
        public static extern bool SetDecCallBackEx(int channelIndex, DecCBFun cbFun, IntPtr context, int reserved, int outFormat);
        [DllImport("HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_Play")]
        public static extern bool Play(int channelIndex, IntPtr hWnd);
        /// <summary>
        /// The managed bool is marshaled as a 4-byte Win32 BOOL by default.
        /// </summary>
        [DllImport("HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_EnableIndexThread")]
        public static extern bool EnableIndexThread(bool enable);
        [DllImport("HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_Stop")]
        public static extern bool Stop(int channelIndex);
        [DllImport("HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_Fast")]
        public static extern bool Fast(int channelIndex);
        [DllImport("HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_CloseFile")]
        public static extern bool CloseFile(int channelIndex);
        [DllImport("HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_SetFileEndMsg")]
        public static extern bool SetFileEndMsg(int channelIndex, IntPtr hWnd, int nMsg);
        [DllImport("HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_GetFileTime")]
        public static extern int GetFileTime(int channelIndex);
        [DllImport("HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_GetFileTotalFrames")]
        public static extern int GetFileTotalFrames(int channelIndex);
        [DllImport("HBPlaySDK.dll",CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_GetCurrFrameRate")]
        public static extern int GetCurrFrameRate(int channelIndex);
        [DllImport("HBPlaySDK.dll",CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_OneByOne")]
        public static extern bool HB_PLAY_OneByOne(int channelIndex);
        [DllImport("HBPlaySDK.dll",CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_OneByOneBack")]
        public static extern bool HB_PLAY_OneByOneBack(int channelIndex);
        [DllImport("HBPlaySDK.dll",CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_Pause")]
        public static extern bool HB_PLAY_Pause(int channelIndex);
        /// <summary>
        /// relativePos is handed to the native call as given, with no range check here.
        /// </summary>
        [DllImport("HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_SetPlayPos")]
        public static extern int SetPlayPos(int channelIndex, float relativePos);

        /// <summary>
        /// 判断是否是涵邦的码流文件（内部加载SDK解压索引数据）
        /// </summary>
        public static bool IsHBDecode(string fileName)
        {
            // The -1 is replaced by the OpenFileEx result before it is ever read.
            int channelIndex = -1;
            // Turned on before OpenFileEx so the index thread is already enabled when the file
            // opens.
            EnableIndexThread(true);
            channelIndex = OpenFileEx(fileName);
            // 0 means the open failed, so there is no channel to stop or close and the method
            // returns at once.
            if (channelIndex == 0)
            {
                return false;
            }
            // Stored in the static field before registration so the delegate cannot be collected
            // while the native side may still call it.
            _indexCbFun = new IndexCBFun(IndexCallback);
            SetIndexInfoCallBack(channelIndex, _indexCbFun, 0);
            // Waits at most 5000 ms. The result of WaitOne is ignored, so after a timeout the
            // frame count is still read and the normal path continues.
            _indexEvent.WaitOne(5000,false);
            // Read while the channel is still open, before Stop and CloseFile release it.
            int totalFrmaes = GetFileTotalFrames(channelIndex);

            // Stop and then CloseFile run on both the true and false outcomes, so a successful
            // open is always closed here.
            Stop(channelIndex);
            CloseFile(channelIndex);

            // Worked cases: a count of 0 or 1 gives false, 2 or more gives true, and a negative
            // count also gives false.
            if (totalFrmaes <= 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called from native code. Both arguments are ignored, so an index report for any channel
        /// wakes the waiter.
        /// </summary>
        private static void IndexCallback(int channelIndex, int reserved)
        {
            _indexEvent.Set();
        }
    }


    /// <summary>
    /// Same members as HanBangPlayer plus GetCurrentFrameNum and SetCurrentFrameNum. Every import
    /// loads HBPlaySDK.dll through the relative path HBV2\HBPlaySDK.dll instead of the bare name.
    /// </summary>
    public class HanBangV2Player
    {
        /// <summary>
        /// Same codes and values as in HanBangPlayer, for this class's SetDecCallBackEx.
        /// </summary>
        public static readonly int OUT_FMT_YUV_420 = 0x0601;
        public static readonly int OUT_FMT_YUV_422 = 0x0102;
        public static readonly int OUT_FMT_RGB_032 = 0x0204;
        public static readonly int OUT_FMT_RGB_024 = 0x0303;
        public static readonly int OUT_FMT_RGB_565 = 0x0402;
        public static readonly int OUT_FMT_RGB_555 = 0x0502;
        public static readonly int OUT_FMT_AUDIO = 0x0602;

        /// <summary>
        /// Separate delegate type from HanBangPlayer.IndexCBFun, even though the signature matches.
        /// </summary>
        public delegate void IndexCBFun([In] int channelIndex, [In] int reserved);
        /// <summary>
        /// Typed as this class's IndexCBFun because it is passed to this class's
        /// SetIndexInfoCallBack import.
        /// </summary>
        private static IndexCBFun _indexCbFun = null;
        /// <summary>
        /// Separate from HanBangPlayer's event, so an index report handled by one class does not
        /// release a waiter in the other.
        /// </summary>
        private static AutoResetEvent _indexEvent = new AutoResetEvent(false);

        /// <summary>
        /// Same contract as HanBangPlayer.DecCBFun: the caller must keep the delegate referenced
        /// while the native side may call it.
        /// </summary>
        public delegate void DecCBFun(
        [In]int channelIndex,    // 通道索引
        [In]IntPtr pBuf,     // 数据指针
        [In]int length,           // 数据长度
        [In]IntPtr frameInfo,     // 帧信息指针，对应HB_FRAME_INFO结构体
        [In]IntPtr context,      // 用户上下文
        [In]int reserved);

        /// <summary>
        /// Same 20-byte sequential layout as HanBangPlayer.HB_FRAME_INFO, read from the frameInfo
        /// pointer of this class's decode callback.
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

        private const string DllName = @"HBV2\HBPlaySDK.dll";
        [DllImport(@"HBV2\HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_SetIndexInfoCallBack")]
        public static extern bool SetIndexInfoCallBack(int channelIndex, IndexCBFun cbFun, int reserved);
        [DllImport(@"HBV2\HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_SetPlayOption")]
        public static extern bool SetPlayOption(int channelIndex, int enableDisplay, int enableSound);
        /// <summary>
        /// fileName is marshaled as ANSI by default; 0 is treated as failure by IsHBDecode below.
        /// </summary>
        [DllImport(@"HBV2\HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_OpenFileEx")]
        public static extern int OpenFileEx(string fileName);
        [DllImport(@"HBV2\HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_SetDecCallBackEx")]
        public static extern bool SetDecCallBackEx(int channelIndex, DecCBFun cbFun, IntPtr context, int reserved, int outFormat);
        [DllImport(@"HBV2\HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_Play")]
        public static extern bool Play(int channelIndex, IntPtr hWnd);
        [DllImport(@"HBV2\HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_EnableIndexThread")]
        public static extern bool EnableIndexThread(bool enable);
        [DllImport(@"HBV2\HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_Stop")]
        public static extern bool Stop(int channelIndex);
        [DllImport(@"HBV2\HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_Fast")]
        public static extern bool Fast(int channelIndex);
        /// <summary>
        /// Present only in this class. Like the other channel calls, it takes the index returned by
        /// OpenFileEx.
        /// </summary>
        [DllImport(@"HBV2\HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_GetCurrentFrameNum")]
        public static extern int GetCurrentFrameNum(int channelIndex);
        /// <summary>
        /// Sets the current frame by number, as opposed to SetPlayPos, which takes a float
        /// position.
        /// </summary>
        [DllImport(@"HBV2\HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_SetCurrentFrameNum")]
        public static extern bool SetCurrentFrameNum(int channelIndex, int frameNum);
        [DllImport(@"HBV2\HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_CloseFile")]
        public static extern bool CloseFile(int channelIndex);
        [DllImport(@"HBV2\HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_SetFileEndMsg")]
        public static extern bool SetFileEndMsg(int channelIndex, IntPtr hWnd, int nMsg);
        [DllImport(@"HBV2\HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_GetFileTime")]
        public static extern int GetFileTime(int channelIndex);
        [DllImport(@"HBV2\HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_GetFileTotalFrames")]
        public static extern int GetFileTotalFrames(int channelIndex);
        [DllImport(@"HBV2\HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_GetCurrFrameRate")]
        public static extern int GetCurrFrameRate(int channelIndex);
        [DllImport(@"HBV2\HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_OneByOne")]
        public static extern bool HB_PLAY_OneByOne(int channelIndex);
        [DllImport(@"HBV2\HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_OneByOneBack")]
        public static extern bool HB_PLAY_OneByOneBack(int channelIndex);
        [DllImport(@"HBV2\HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_Pause")]
        public static extern bool HB_PLAY_Pause(int channelIndex);
        [DllImport(@"HBV2\HBPlaySDK.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HB_PLAY_SetPlayPos")]
        public static extern int SetPlayPos(int channelIndex, float relativePos);

        /// <summary>
        /// 判断是否是涵邦的码流文件（内部加载SDK解压索引数据）
        /// </summary>
        public static bool IsHBDecode(string fileName)
        {
            int channelIndex = -1;
            // This check goes through this class's imports, so it loads the library under HBV2,
            // and its callback and event are the ones declared in this class.
            EnableIndexThread(true);
            channelIndex = OpenFileEx(fileName);
            // A return of 0 ends the check before any callback is registered or any channel is
            // closed.
            if (channelIndex == 0)
            {
                return false;
            }
            // Kept in this class's static field so the delegate stays reachable while the library
            // under HBV2 holds its pointer.
            _indexCbFun = new IndexCBFun(IndexCallback);
            SetIndexInfoCallBack(channelIndex, _indexCbFun, 0);
            // Bounded wait of 5000 ms. A timeout is not distinguished from a signal, so the frame
            // count is read either way.
            _indexEvent.WaitOne(5000, false);
            int totalFrmaes = GetFileTotalFrames(channelIndex);

            // The channel is released before the result is decided, so both return paths leave no
            // file open.
            Stop(channelIndex);
            CloseFile(channelIndex);

            // The same threshold as in HanBangPlayer: only a total frame count of 2 or more
            // returns true.
            if (totalFrmaes <= 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ignores both arguments and only releases the single thread waiting in IsHBDecode.
        /// </summary>
        private static void IndexCallback(int channelIndex, int reserved)
        {
            _indexEvent.Set();
        }
    }
}
