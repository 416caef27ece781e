/*
 * Wraps the native playback library VidPlay.dll as static P/Invoke entry points, with a frame-info
 * struct and callback delegates, and adds two managed helpers that probe a file before playback. A
 * caller first obtains a port through VID_PlaySdk_GetPort (or a stream server or client GetPort)
 * and passes that number to every later open, callback, play, seek and close call. The port goes
 * back through the matching FreePort. Decoded frames reach managed code through a
 * VID_DecodeCallBack, whose pFrameInfo pointer can be copied out with VID_FRAME_INFO.FromIntPtr.
 * CheckSplitterFile uses VID_PlaySdk_Inspect to choose between a file and a sibling "_Splitter"
 * copy.
 */
using System;
using System.Runtime.InteropServices;
namespace Soft.SDK
{
    ///<summary>VID播放控制类</summary>
    public class VIDPlayCtrl
    {
        //YUV格式
        public const int T_UYVY = 1;
        public const int T_YV12 = 3;
        public const int T_I420 = 4;
        /// <summary>
        /// The type field of VID_FRAME_INFO carries these image codes, so a decode callback can
        /// compare it with T_YV12 and the others to tell which pixel format pBuf holds.
        /// </summary>
        public const int T_RGB32 = 7;
        /**************************音频定义************************/
        public const int T_AUDIO8 = 100;
        public const int T_AUDIO16 = 101;

        //播放库名
        private const string DllName = "VidPlay.dll";
        /// <summary>
        /// Sequential layout keeps the five 4-byte fields (four ints and a float, 20 bytes) in
        /// declaration order, which is what FromIntPtr relies on when it reinterprets native memory
        /// as this struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct VID_FRAME_INFO
        {
            public int width; //画面宽(视频)  采样率(音频)
            public int height;//画面高(视频)  声道数(音频)
            public int stamp;//数据类型(音频专用) 0:8位PCM  1:16位PCM  2:AAC
            public float frameRate;
            public int type; //数据类型(图像专用) 1:UYVY 3:YV12 4:I420 7:RGB32 

            /// <summary>
            /// Copies the five fields out of native memory, such as the pFrameInfo argument of
            /// VID_DecodeCallBack; p must reference at least 20 readable bytes, and the assembly
            /// must be compiled with unsafe code enabled.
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
        /// Holds a single 32-bit value, so if a callback pointer refers to this struct it can be
        /// read with Marshal.ReadInt32 or Marshal.PtrToStructure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct VID_FILE_PROCESS
        {
            public Int32 iFileProcess;
        };
        /// <summary>
        /// Native code calls this while VID_PlaySdk_CutVideo runs. The delegate instance passed
        /// there must stay referenced from managed code for as long as the library may call it,
        /// because the garbage collector does not track the native copy of the function pointer.
        /// </summary>
        public delegate void VID_FileCutProcessCallBack(int nPort, IntPtr pFileProcess);

        ///<summary>设置播放结束回调函数</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_SetFileEndCallBack(int port, VID_FileEndCallback pFileRefDone, int user);
        /// <summary>设置参考文件播放完成回调函数</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern void VID_PlaySdk_SetFileRefCallBack(int port, VID_FileRefDoneCallBack pFileRefDone, int user);
        /// <summary>打开文件</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_OpenFile(int port, string fileName);
        /// <summary>关闭文件</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_CloseFile(int port);
        /// <summary>开始播放</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_Play(int port, IntPtr hWnd);
        /// <summary>停止播放</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_Stop(int port);
        /// <summary>获取文件播放时间</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int VID_PlaySdk_GetFileDuration(int port);
        /// <summary>获取文件播放长度（总帧数</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int VID_PlaySdk_GetFileTotalFrames(int port);
        /// <summary>设置解码回调</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_SetDecCallBack(int nPort, VID_DecodeCallBack dcbf, int nUser);
        /// <summary>获取一个未使用的通道</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_GetPort(ref int port);
        /// <summary>释放一个通道</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_FreePort(int port);
        /// <summary>
        /// String parameters in these imports use the default ANSI marshalling, so names and paths
        /// are converted through the system code page before they reach the library.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern void VID_PlaySdk_Initialize(string szCustomer, uint registerId);
        /// <summary>
        /// frameNum is unsigned, so a negative int cast to uint becomes a huge frame number; for
        /// example -1 becomes 4294967295.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_SetCurrentFrameNum(int nPort, uint frameNum);
        /// <summary>
        /// A managed bool parameter is marshalled as a 4-byte Win32 BOOL by default, and the bool
        /// results of these imports are read back the same way.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_Pause(int port, bool isPause);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int VID_PlaySdk_GetFileFrameRate(int Port);
        /// <summary>
        /// Takes a path instead of a port, so it can be called before any port is obtained;
        /// IsDecode and CheckSplitterFile pass its result through.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_Inspect(String fileName);
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int VID_PlaySdk_GetFileHeadLength(int Port);

        /// <summary>
        /// startFrame and endFrame are uint frame indexes here, unlike the Int64 frame arguments of
        /// VID_Transfer_Start.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_PlaySdk_CutVideo(int Port, String dstFileName, uint startFrame, uint endFrame, VID_FileCutProcessCallBack pFileCutProcess);

        public static bool IsDecode(String fileName) {
            return VID_PlaySdk_Inspect(fileName);
        }

        /// <summary>
        /// Returns the sibling splitter file when it exists and passes inspection; otherwise it
        /// deletes that sibling path and returns the original. Example: C:\v\a.mp4 gives the
        /// candidate C:\v\a_Splitter.mp4. If that file exists and VID_PlaySdk_Inspect returns true,
        /// it is returned; in every other case it is deleted and C:\v\a.mp4 comes back.
        /// </summary>
        public static string CheckSplitterFile(string filePath) {
            string fileFolder = System.IO.Path.GetDirectoryName(filePath);
            string fileName = System.IO.Path.GetFileNameWithoutExtension(filePath);
            string extention = System.IO.Path.GetExtension(filePath);
            // Uses a literal backslash rather than Path.Combine. A file with no extension gives a
            // candidate with none, e.g. C:\v\a becomes C:\v\a_Splitter.
            string splitterPath = string.Format("{0}\\{1}_Splitter{2}", fileFolder, fileName, extention);
            bool isDecode = false;
            if (!string.IsNullOrEmpty(splitterPath) && System.IO.File.Exists(splitterPath)) {
                isDecode = VIDPlayCtrl.IsDecode(splitterPath);
            }
            if (isDecode)
                return splitterPath;
            // Reached whenever the candidate is missing or fails inspection; File.Delete does not
            // throw for a file that is simply absent, so the missing case just falls through to
            // return filePath.
            System.IO.File.Delete(splitterPath);
            return filePath;
        }
        /// <summary>
        /// Takes a frame range on an opened port and returns an unsigned value. The stream imports
        /// after it use separate server and client ports: each buffer from ServerGetFramePacket is
        /// released with ServerFreeFramePacket on the same port, and a client port is fed packets
        /// through ClientDecodeFramePacket.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern uint VID_PlaySdk_GetVideoSize(int Port, uint startFrame, uint endFrame);
        /// <summary>获取一个未使用的通道</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ServerGetPort(ref int port);

        /// <summary>释放一个通道</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ServerFreePort(int port);

        /// <summary>打开流文件接口</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ServerOpenFile(int port, string fileName);

        /// <summary>获取流文件当前帧数据</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr VID_StreamPlaySdk_ServerGetFramePacket(int port, ref Int64 packetLenght);

        /// <summary>释放一个帧数据所分配的内存</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern void VID_StreamPlaySdk_ServerFreeFramePacket(int port, IntPtr data);

        /// <summary>关闭流文件接口</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ServerCloseStreamFile(int port);

        /// <summary>设置当前解码的视频帧数</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ServerSetCurrentFrameNum(int Port, UInt32 Frames);

        /// <summary>获取一个未使用的通道</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ClientGetPort(ref int port);

        /// <summary>释放一个通道</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ClientFreePort(int port);

        /// <summary>设置解码回调</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ClientSetDecCallBack(int port, VID_DecodeCallBack pDecodeCallback, int nUser);

        /// <summary>打开客户端</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ClientOpen(int port);

        /// <summary>解码一帧视频数据</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ClientDecodeFramePacket(int port, IntPtr data);

        /// <summary>关闭客户端</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VID_StreamPlaySdk_ClientCloseStreamFile(int port);
    }
}
