/*
 * Declares static P/Invoke bindings into the native CUDAEncH264.dll for writing H.264 video files.
 * A port number filled in by EncoderSdk_GetPort is the handle passed to the open, frame-write,
 * close and free calls.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    /// <summary>
    /// 要使用CUDA编码，windows上必须装有nvidia的视频编码硬件，同时必须安装相应显卡的驱动
    /// cuvidc64.dll  nvcuda.dll  nvcuvenc64.dll这三个文件是调用GPU编码必须的
    /// </summary>
    public class CUDAEncH264
    {
        private const string DllName = "CUDAEncH264.dll";
        /// <summary>
        /// The port is written back through the ref argument, so the caller's int holds it after
        /// the call.
        /// </summary>
        [DllImport(CUDAEncH264.DllName, EntryPoint = "EncoderSdk_GetPort")]
        public static extern bool EncoderSdk_GetPort(ref int port);
        [DllImport(CUDAEncH264.DllName, EntryPoint = "EncoderSdk_FreePort")]
        public static extern bool EncoderSdk_FreePort(int port);

        [DllImport(CUDAEncH264.DllName, EntryPoint = "EncoderSdk_OpenFile")]
        public static extern bool EncoderSdk_OpenFile(int nPort, string sFileName, int width, int height, int frameRate, int bitrate);

        [DllImport(CUDAEncH264.DllName, EntryPoint = "EncoderSdk_CloseFile")]
        public static extern bool EncoderSdk_CloseFile(int nPort);
        /// <summary>
        /// The managed name drops the EncoderSdk_ prefix of the export; data is a raw unmanaged
        /// pointer to length bytes of frame data.
        /// </summary>
        [DllImport(CUDAEncH264.DllName, EntryPoint = "EncoderSdk_WriteVideoFrame")]
        public static extern bool WriteVideoFrame(int nPort, IntPtr data, int length, bool switchUV);

    }
}
