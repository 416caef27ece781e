/*
 * Wraps a native library that plays local files on an integer port. RSPlayGetPort obtains a port,
 * which open, play, pause, seek, stop, close and the callback setters then use before
 * RSPlayFreePort hands it back. Imports set no calling convention, so the platform default applies
 * (stdcall on Windows), and strings go as ANSI. Callbacks are plain delegates marshalled the same
 * way, and they carry an int user value rather than a pointer. RS_FRAME_INFO reads a native
 * frame-info block from a raw pointer.
 */
namespace Soft.SDK
{
    using System;
    using System.Runtime.InteropServices;

    public class RSPlayCtrl
    {
        public const int T_AUDIO16 = 0x65;
        public const int T_AUDIO8 = 100;
        public const int T_I420 = 4;
        public const int T_RGB32 = 7;
        public const int T_UYVY = 1;
        public const int T_YV12 = 3;
        private const string DllName = @"RsNetSdk\RsPlay.dll";

        [DllImport(@"RsNetSdk\RsPlay.dll")]
        public static extern int RSPlayGetFileDuration(int port);
        [DllImport(@"RsNetSdk\RsPlay.dll")]
        public static extern int RSPlayGetFileFrameRate(int Port);
        [DllImport(@"RsNetSdk\RsPlay.dll")]
        public static extern int RSPlayGetFileTotalFrames(int port);
        /// <summary>
        /// port is ref, so it needs an initial value, and the bool result tells whether a port was
        /// assigned.
        /// </summary>
        [DllImport(@"RsNetSdk\RsPlay.dll")]
        public static extern bool RSPlayGetPort(ref int port);
        [DllImport(@"RsNetSdk\RsPlay.dll")]
        public static extern bool RSPlayFreePort(int port);
        [DllImport(@"RsNetSdk\RsPlay.dll")]
        public static extern void RSPlayInitialize(string szCustomer, uint registerId);
        [DllImport(@"RsNetSdk\RsPlay.dll")]
        public static extern bool RSPlayInspect(string fileName);
        [DllImport(@"RsNetSdk\RsPlay.dll")]
        public static extern bool RSPlayPause(int port, bool isPause);
        [DllImport(@"RsNetSdk\RsPlay.dll")]
        public static extern bool RSPlaySetCurrentFrameNum(int nPort, uint pos);
        /// <summary>
        /// The decode delegate must stay referenced as long as the port can call it, or the garbage
        /// collector may reclaim it while native code still holds its pointer.
        /// </summary>
        [DllImport(@"RsNetSdk\RsPlay.dll", EntryPoint="RSPlaySetDecCallBack")]
        public static extern bool RSPlaySetDecCallBack(int nPort, RS_DecodeCallBack dcbf, int nUser);
        /// <summary>
        /// Unlike the file-end setter, this one returns nothing, so failure cannot be detected
        /// here.
        /// </summary>
        [DllImport(@"RsNetSdk\RsPlay.dll")]
        public static extern void RSPlaySetFileRefCallBack(int port, RS_FileRefDoneCallBack pFileRefDone, int user);
        [DllImport(@"RsNetSdk\RsPlay.dll")]
        public static extern bool RSPlaySetFileEndCallBack(int port, RS_FileEndCallback pFileRefDone, int user);
        [DllImport(@"RsNetSdk\RsPlay.dll")]
        public static extern bool RSPlayOpenFile(int port, string fileName);
        [DllImport(@"RsNetSdk\RsPlay.dll")]
        public static extern bool RSPlayCloseFile(int port);
        [DllImport(@"RsNetSdk\RsPlay.dll")]
        public static extern bool RSPlayStartPlay(int port, IntPtr hWnd);
        [DllImport(@"RsNetSdk\RsPlay.dll")]
        public static extern bool RSPlayStop(int port);
        /// <summary>
        /// Returns RSPlayInspect's result for fileName unchanged.
        /// </summary>
        public static bool IsDecode(string fileName)
        {
            return RSPlayInspect(fileName);
        }
        /// <summary>
        /// Field order and types must match the native layout, because FromIntPtr copies the fields
        /// through a pointer to this same struct type, which uses default sequential layout.
        /// </summary>
        public struct RS_FRAME_INFO
        {
            public int width;
            public int height;
            public int stamp;
            public float frameRate;
            public int type;
            /// <summary>
            /// p must be non-null and point to at least sizeof(RS_FRAME_INFO) readable bytes. Each
            /// field is copied by value, so the struct keeps its values after the native memory is
            /// released. The method needs unsafe code enabled to compile.
            /// </summary>
            public unsafe void FromIntPtr(IntPtr p)
            {
                RSPlayCtrl.RS_FRAME_INFO* rs_frame_infop = (RSPlayCtrl.RS_FRAME_INFO*) p;
                this.width = rs_frame_infop->width;
                this.height = rs_frame_infop->height;
                this.stamp = rs_frame_infop->stamp;
                this.frameRate = rs_frame_infop->frameRate;
                this.type = rs_frame_infop->type;
            }
        }

        /// <summary>
        /// pBuf and pFrameInfo are unmanaged pointers; pFrameInfo can be read with
        /// RS_FRAME_INFO.FromIntPtr when it points at that layout.
        /// </summary>
        public delegate void RS_DecodeCallBack(int nPort, IntPtr pBuf, int nSize, IntPtr pFrameInfo, int nReserved1);

        public delegate void RS_FileEndCallback(int nPort, int nUser);

        public delegate void RS_FileRefDoneCallBack(int nPort, int nUser);
    }
}
