/*
 * Declares StdCall P/Invoke entry points into a native file player. The port number filled in by
 * H264_PLAY_GetPort is the key that every other call takes, and H264_PLAY_FreePort releases it.
 * Opening, playing and closing a file therefore happen between those two calls.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public class H264Player
    {
        const string DllName = @"H264Play.dll";  // 动态库名称
        /// <summary>
        /// The port is passed by reference so the native call can write the allocated number back.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool H264_PLAY_GetPort(ref int port);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool H264_PLAY_FreePort(int port);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool H264_PLAY_OpenFile(int port, string fileName);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool H264_PLAY_Play(int port, IntPtr playHandle);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool H264_PLAY_Pause(int port, bool pause);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool H264_PLAY_Stop(int port);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool H264_PLAY_CloseFile(int port);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern uint H264_PLAY_GetPlayedTime(int port);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern uint H264_PLAY_GetFileTime(int port);

        /// <summary>
        /// This takes a float position rather than a time, unlike the uint values that the two time
        /// getters return.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool H264_PLAY_SetPlayPos(int port, float pos);
    }
}
