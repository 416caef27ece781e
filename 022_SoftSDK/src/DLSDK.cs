/*
 * Declares P/Invoke entry points into one native library for file playback, playback control,
 * decoded-frame callbacks and pushed-stream playback. The class holds no state beyond the library
 * path. The Int32 handles returned by NET_DLDVR_PlayFiles and NET_DLDVR_OpenStream are the values
 * that the stop, feed, close and clear calls take.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public class DLSDK
    {
        /// <summary>
        /// Every import below shares this constant, so moving the native library only means
        /// changing this relative path.
        /// </summary>
        const string DllName = @"DALISDK\NetSDK.dll";  // 动态库名称
        /********************************************************************/
        public enum PlayControl
        {
            /// <summary>
            /// Codes count up from 1, so PLAYSTOP is 2 and GETTOTALTIME is 17. Callers cast a
            /// member to Int32 to pass it as the dwControlCode argument of
            /// NET_DLDVR_PlayBackControl.
            /// </summary>
            NET_DLDVR_PLAYSTART = 1,
            NET_DLDVR_PLAYSTOP,
            NET_DLDVR_PLAYPAUSE,
            NET_DLDVR_PLAYRESTART,
            NET_DLDVR_PLAYFAST,
            NET_DLDVR_PLAYSLOW,
            NET_DLDVR_PLAYNORMAL,
            NET_DLDVR_PLAYFRAME,
            NET_DLDVR_PLAYSTARTAUDIO,
            NET_DLDVR_PLAYSTOPAUDIO,
            NET_DLDVR_PLAYAUDIOVOLUME,
            NET_DLDVR_PLAYSETPOS,
            NET_DLDVR_PLAYGETPOS,
            NET_DLDVR_PLAYGETTIME,
            NET_DLDVR_PLAYGETFRAME,
            NET_DLDVR_GETTOTALFRAMES,
            NET_DLDVR_GETTOTALTIME,
            /// <summary>
            /// The explicit 20 skips 18 and 19, and the members after it run from 21 to 27.
            /// </summary>
            NET_DLDVR_THROWBFRAME = 20,
            NET_DLDVR_GETPLAYAUDIOVOLUME,
            NET_DLDVR_PLAY_DOUBLESPEED, //两倍速
            NET_DLDVR_PLAY_HALFSPEED, //半速
            NET_DLDVR_PLAY_SETPOS_BYTIME, //设置播放位置(按文件时间戳设置)
            NET_DLDVR_PLAY_OCTUPLESPEED, //八倍速
            NET_DLDVR_PLAY_SIXTEENSPEED, //十六倍速
            NET_DLDVR_PLAY_32SPEED, //三十二倍速
        }

        /********************************************************************/
        //回调函数类型
        //码流解码回调函数,一帧完整的码流回调。
        public delegate void DecodeCallBack(int lHandle, int dwFrameRate, IntPtr pBuffer, int nWidth, int nHeight, int err, int dwUser);
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Boolean NET_DLDVR_Init();

        /// <summary>
        /// Keep a reference to the delegate for as long as frames may arrive, or the garbage
        /// collector can reclaim it while native code still calls the marshaled pointer.
        /// </summary>
        [DllImport(DllName)]
        public static extern Boolean NET_DLDVR_SetYUVDataCallBack(int lRealHandle, DecodeCallBack yuvDataCallBack, int dwUser);

        [DllImport(DllName)]
        public static extern Int32 NET_DLDVR_PlayFiles(string fileName, IntPtr hWnd);

        /// <summary>
        /// Imports without a CallingConvention use the platform default, Winapi, so only the Cdecl
        /// ones here differ, and each must match its native export.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 NET_DLDVR_GetLastError();

        [DllImport(DllName)]
        public static extern Int32 NET_DLDVR_StopPlayFiles(Int32 lFileHandle);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern Boolean NET_DLDVR_Cleanup();

        [DllImport(DllName)]
        public static extern Boolean NET_DLDVR_PlayBackControl(Int32 lPlayHandle, Int32 dwControlCode, Int32 dwInValue, ref Int32 lpOutValue);

        [DllImport(DllName)]
        public static extern Boolean NET_DLDVR_GetLocalFileTime(string sfile, ref Int32 start_time, ref Int32 end_time);

        [DllImport(DllName, EntryPoint = "NET_DLDVR_OpenStream")]       //流回放
        public static extern Int32 NET_DLDVR_OpenStream(IntPtr hWnd, IntPtr sysHead, Int32 len, Int32 mode, Int32 video_enc);

        [DllImport(DllName, EntryPoint = "NET_DLDVR_SetStreamBuf")]    //一次多次发送视频数据
        public static extern Int32 NET_DLDVR_SetStreamBuf(Int32 handle, IntPtr buf, uint len);

        [DllImport(DllName, EntryPoint = "NET_DLDVR_CloseStream")]     //关闭流播放
        public static extern Int32 NET_DLDVR_CloseStream(Int32 handle);


        [DllImport(DllName, EntryPoint = "NET_DLDVR_EmptyStreamBuf")]
        public static extern Int32 NET_DLDVR_EmptyStreamBuf(Int32 handle);  // 流回放时清空回放缓冲区接口
    }
}
