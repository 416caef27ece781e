/*
 * Binds TEncoder.dll. CreatEncoder returns an encoder handle, RunEncoding takes that handle with
 * each frame's data, and ShutDown releases it.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public class MPEGEncoder
    {
        /// <summary>
        /// Mutable static defaults shared by the whole process: 352x288 at 25 frames per second.
        /// </summary>
        public static int _desWidth = 352;
        public static int _desHeight = 288;
        public static int _Framerate = 25;
        [DllImport("TEncoder.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CreatEncoder(string filename, int fps, int w, int h, string coder);
        [DllImport("TEncoder.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int RunEncoding(IntPtr pt, IntPtr Framedata);
        [DllImport("TEncoder.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void ShutDown(IntPtr pt);
    }
}
