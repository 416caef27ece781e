/*
 * Declares the playback half of the partial VIDSDK class: format codes, a frame-info struct,
 * callback delegates, and file and stream playback imports bound to SDK\VidPlay\VidPlay.dll,
 * including OpenFileEx and OpenFileWithRef variants. The private DllName is also the library path
 * for the encoder and transfer imports declared in the other VIDSDK files. Playback follows the
 * port sequence: get a port, open a file, set callbacks, play or pull packets, close, then free.
 * IsDecode and CheckSplitterFile probe a file through this class's own VID_PlaySdk_Inspect import.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public partial class VIDSDK
    {
        public const int T_UYVY = 1;
        public const int T_YV12 = 3;
        public const int T_I420 = 4;
        public const int T_RGB32 = 7;
        /**************************音频定义************************/
        public const int T_AUDIO8 = 100;
        public const int T_AUDIO16 = 101;

        //播放库名
        private const string DllName = "SDK\\VidPlay\\VidPlay.dll";
        /// <summary>
        /// Lays out width, height, stamp, frameRate and type as 20 consecutive bytes, the layout
        /// FromIntPtr reads through its pointer cast.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        public struct VID_FRAME_INFO
        {
            public int width; //画面宽(视频)  采样率(音频)
            public int height;//画面高(视频)  声道数(音频)
            public int stamp;//数据类型(音频专用) 0:8位PCM  1:16位PCM  2:AAC
            public float frameRate;
            public int type; //数据类型(图像专用) 1:UYVY 3:YV12 4:I420 7:RGB32 

            /// <summary>
            /// Reads the native frame description at p field by field into this struct; p must
            /// reference at least 20 readable bytes, and after the call the copy no longer depends
            /// on that memory.
            /// </summary>
            public unsafe void FromIntPtr(IntPtr p)
            {
                var pStruct = (VID_FRAME_INFO*)p;
                this.width = pStruct->width;
                this.height = pStruct->height;
                this.stamp = pStruct->stamp;
                this.frameRate = pStruct->frameRate;
                this.type = pStruct->type;
            }
        }

        /// <summary>回调函数</summary>
        public delegate void VID_DecodeCallBack(int nPort, IntPtr pBuf, int nSize, IntPtr pFrameInfo, int nReserved1);
        //打开文件播放结束时的回调函数
        public delegate void VID_FileEndCallback(int nPort, int nUser);
        /// <summary> 打开文件参考时播放完成时的回调函数</summary>
        public delegate void VID_FileRefDoneCallBack(int nPort, int nUser);
        /// <summary>
        /// A single Int32, readable from a pointer with Marshal.ReadInt32 or
        /// Marshal.PtrToStructure.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        public struct VID_FILE_PROCESS
        {
            public Int32 iFileProcess;
        };
        /// <summary>
        /// The delegate given to VID_PlaySdk_CutVideo must stay referenced in managed code while
        /// the cut runs, because native code keeps only a raw function pointer.
        /// </summary>
        public delegate void VID_FileCutProcessCallBack(int nPort, IntPtr pFileProcess);

        ///<summary>设置播放结束回调函数</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_SetFileEndCallBack(int port, VID_FileEndCallback pFileRefDone, int user);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern void VID_PlaySdk_SetFileRefCallBack(int port, VID_FileRefDoneCallBack pFileRefDone, int user);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_OpenFile(int port, string fileName);
        /// <summary>
        /// Adds two int flags to the OpenFile arguments; VID_PlaySdk_OpenFileWithRef instead takes
        /// a second path, pairing by name with the callback set through
        /// VID_PlaySdk_SetFileRefCallBack.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_OpenFileEx(int port, string fileName, int hwFlag, int audioFlag);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_OpenFileWithRef(int lPort, string fileName, string refFile);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_CloseFile(int port);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_Play(int port, IntPtr hWnd);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_Stop(int port);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int VID_PlaySdk_GetFileDuration(int port);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int VID_PlaySdk_GetFileTotalFrames(int port);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_SetDecCallBack(int nPort, VID_DecodeCallBack dcbf, int nUser);
        /// <summary>
        /// The port number comes back through the ref argument; initialise it, for instance to -1
        /// as in the transfer example, and check the bool result before passing the port on.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_GetPort(ref int port);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_FreePort(int port);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern void VID_PlaySdk_Initialize(string szCustomer, uint registerId);
        /// <summary>
        /// frameNum is uint, so casting a negative index wraps around; -1 becomes 4294967295.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_SetCurrentFrameNum(int nPort, uint frameNum);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_Pause(int port, bool isPause);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int VID_PlaySdk_GetFileFrameRate(int Port);
        /// <summary>
        /// Path-based, so it works without a port; IsDecode returns its result unchanged.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_Inspect(String fileName);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int VID_PlaySdk_GetFileHeadLength(int Port);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_CutVideo(int Port, String dstFileName, uint startFrame, uint endFrame, VID_FileCutProcessCallBack pFileCutProcess);


        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern uint VID_PlaySdk_GetVideoSize(int Port, uint startFrame, uint endFrame);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ServerGetPort(ref int port);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ServerFreePort(int port);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ServerOpenFile(int port, string fileName);

        /// <summary>
        /// Returns a library-allocated buffer and writes its length into packetLenght; each pointer
        /// obtained here goes back through VID_StreamPlaySdk_ServerFreeFramePacket on the same
        /// port.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr VID_StreamPlaySdk_ServerGetFramePacket(int port, ref Int64 packetLenght);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern void VID_StreamPlaySdk_ServerFreeFramePacket(int port, IntPtr data);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ServerCloseStreamFile(int port);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ServerSetCurrentFrameNum(int Port, UInt32 Frames);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ClientGetPort(ref int port);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ClientFreePort(int port);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ClientSetDecCallBack(int port, VID_DecodeCallBack pDecodeCallback, int nUser);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ClientOpen(int port);
        /// <summary>
        /// Takes only a packet pointer, with no length argument; decoded output is delivered to the
        /// callback registered with VID_StreamPlaySdk_ClientSetDecCallBack.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ClientDecodeFramePacket(int port, IntPtr data);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ClientCloseStreamFile(int port);

        public static bool IsDecode(String fileName) {
            return VID_PlaySdk_Inspect(fileName);
        }

        /// <summary>
        /// Example: D:\clips\x.avi gives the candidate D:\clips\x_Splitter.avi. That candidate is
        /// returned only when it exists and VID_PlaySdk_Inspect accepts it; otherwise it is deleted
        /// (a no-op if absent) and filePath is returned unchanged.
        /// </summary>
        public static string CheckSplitterFile(string filePath) {
            string fileFolder = System.IO.Path.GetDirectoryName(filePath);
            string fileName = System.IO.Path.GetFileNameWithoutExtension(filePath);
            string extention = System.IO.Path.GetExtension(filePath);
            string splitterPath = string.Format("{0}\\{1}_Splitter{2}", fileFolder, fileName, extention);
            bool isDecode = false;
            if (!string.IsNullOrEmpty(splitterPath) && System.IO.File.Exists(splitterPath)) {
                isDecode = VIDSDK.IsDecode(splitterPath);
            }
            if (isDecode)
                return splitterPath;
            // An existing candidate that fails inspection is removed here, so later calls fall
            // straight back to the original path.
            System.IO.File.Delete(splitterPath);
            return filePath;
        }
    }
}
