/*
 * Declares static P/Invoke entry points into the native vnplayer library. Each call is keyed by an
 * integer port: a port comes from VN_PLAY_GetPort, or is returned by VN_PLAY_CreateFile or
 * VN_PLAY_CreateStream, and is then given a file or stream data, played, queried and released by
 * the matching free or destroy call. The native side reports back through the delegate types
 * declared here. FRAME_INFO copies a frame description out of a raw pointer such as the one a
 * decode callback receives. IsDecode runs create, frame count and destroy in that order to test
 * whether a file can be decoded.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public class VNPlayer
    {
        //宏定义

        //解码错误码
        public const int PLAY_NOERROR = 0;              // no error,解码无错误
        /// <summary>
        /// Codes run from 0 to 23 with no gaps. They are plain ints, and this class has nothing
        /// that maps a code back to its name.
        /// </summary>
        public const int PLAY_PARA_OVER = 1;            // input parameter is invalid;输入参数无效
        public const int PLAY_ORDER_ERROR = 2;          // The order of the function to be called is error.函数调用顺序错误
        public const int PLAY_TIMER_ERROR = 3;          // Create multimedia clock failed;创建多媒体时钟失败
        public const int PLAY_DEC_VIDEO_ERROR = 4;      // Decode video data failed.视频解码失败
        public const int PLAY_DEC_AUDIO_ERROR = 5;      // Decode audio data failed.音频解码失败
        public const int PLAY_ALLOC_MEMORY_ERROR = 6;   // Memory allocation failed.内存分配失败
        public const int PLAY_OPEN_FILE_ERROR = 7;      // Open the file failed.打开文件失败
        public const int PLAY_CREATE_OBJ_ERROR = 8;     // Create thread or event failed.创建线程或事件失败
        public const int PLAY_CREATE_DDRAW_ERROR = 9;   // Create DirectDraw object failed.创建视频渲染实例失败
        public const int PLAY_CREATE_OFFSCREEN_ERROR = 10;// failed when creating off-screen surface.创建视频渲染表面失败
        public const int PLAY_BUF_OVER = 11;            // buffer is overflow.缓冲区满
        public const int PLAY_CREATE_SOUND_ERROR = 12;  // failed when creating audio device.创建音频设备失败
        public const int PLAY_SET_VOLUME_ERROR = 13;    // Set volume failed.设置音量失败
        public const int PLAY_SUPPORT_FILE_ONLY = 14;   // The function only support play file.该功能只支持文件操作
        public const int PLAY_SUPPORT_STREAM_ONLY = 15; // The function only support play stream.该功能只支持流操作
        public const int PLAY_SYS_NOT_SUPPORT = 16;     // System not support.解码器不支持当前系统
        public const int PLAY_FILEHEADER_UNKNOWN = 17;  // No file header.没有文件头
        public const int PLAY_VERSION_INCORRECT = 18;   // The version of decoder and encoder is not adapted.解码器和编码器版本不适合
        public const int PLAY_INIT_DECODER_ERROR = 19;  // Initialize decoder failed.初始化解码器失败
        public const int PLAY_CHECK_FILE_ERROR = 20;    // The file data is unknown.文件数据未知
        public const int PLAY_INIT_TIMER_ERROR = 21;    // Initialize multimedia clock failed.初始化多媒体时钟失败
        public const int PLAY_BLT_ERROR = 22;           // Blt failed.位拷贝失败
        public const int PLAY_UPDATE_ERROR = 23;        // Update failed.显示器分辨率大小改变

        //显示模式
        public const int T_AUDIO16 = 101;                   // PCM 16
        /// <summary>
        /// Audio codes are 100 and above and image codes are below 100, so a range check on one int
        /// separates audio from image.
        /// </summary>
        public const int T_AUDIO8 = 100;                    // 音频8位
        public const int T_CH2_AUDIO16 = 201;
        public const int T_CH2_AUDIO8 = 200;
        public const int T_UYVY = 1;                        // 图像YUV
        public const int T_YV12 = 3;                        // 图像YUV
        public const int T_RGB32 = 7;                       // 图像RGB

        /// <summary>
        /// The path is relative, so the native loader resolves it through its normal DLL search
        /// locations, not from the working directory of any caller.
        /// </summary>
        private const string DllName = "svac\\vnplayer.dll";


        /// <summary>
        /// Only this import and VN_PLAY_FreePort set Cdecl. Every other import here uses the
        /// DllImport default calling convention.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "VN_PLAY_GetPort")]
        public static extern bool VN_PLAY_GetPort(ref int nPort);

        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "VN_PLAY_FreePort")]
        public static extern bool VN_PLAY_FreePort(int nPort);

        /// <summary>
        /// With no CharSet set, DllImport marshals the file name as an ANSI char pointer, so
        /// characters outside the system code page do not survive. The same applies to every string
        /// parameter here.
        /// </summary>
        [DllImport(DllName, EntryPoint = "VN_PLAY_OpenFile")]
        public static extern bool VN_PLAY_OpenFile(int nPort, string sFileName);
        [DllImport(DllName, EntryPoint = "VN_PLAY_CloseFile")]
        public static extern bool VN_PLAY_CloseFile(int nPort);
        /// <summary>
        /// Returns the port directly instead of filling a ref argument. IsDecode pairs it with
        /// VN_PLAY_DestroyFile on the same port.
        /// </summary>
        [DllImport(DllName, EntryPoint = "VN_PLAY_CreateFile")]
        public static extern int VN_PLAY_CreateFile(string sFileName);
        [DllImport(DllName, EntryPoint = "VN_PLAY_DestroyFile")]
        public static extern bool VN_PLAY_DestroyFile(int nPort);
        /// <summary>
        /// Like VN_PLAY_CreateFile, this returns the new port as its result.
        /// </summary>
        [DllImport(DllName, EntryPoint = "VN_PLAY_CreateStream")]
        public static extern int VN_PLAY_CreateStream(int nBufPoolSize);
        [DllImport(DllName, EntryPoint = "VN_PLAY_DestroyStream")]
        public static extern bool VN_PLAY_DestroyStream(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_Play")]
        public static extern bool VN_PLAY_Play(int nPort, IntPtr hWnd);
        [DllImport(DllName, EntryPoint = "VN_PLAY_Stop")]
        public static extern bool VN_PLAY_Stop(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_Pause")]
        public static extern bool VN_PLAY_Pause(int nPort, uint nPause);
        [DllImport(DllName, EntryPoint = "VN_PLAY_Fast")]
        public static extern bool VN_PLAY_Fast(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_Slow")]
        public static extern bool VN_PLAY_Slow(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_OneByOne")]
        public static extern bool VN_PLAY_OneByOne(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_SetPlayPos")]
        public static extern bool VN_PLAY_SetPlayPos(int nPort, float fRelativePos);
        [DllImport(DllName, EntryPoint = "VN_PLAY_GetPlayPos")]
        public static extern float VN_PLAY_GetPlayPos(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_SetFileEndMsg")]
        public static extern bool VN_PLAY_SetFileEndMsg(int nPort, IntPtr hWnd, int nMsg);
        /// <summary>
        /// nUser is passed back unchanged to the callback. The delegate must stay referenced in
        /// managed code for as long as the native side may call it, otherwise the garbage collector
        /// can reclaim it. This applies to every delegate registered here.
        /// </summary>
        [DllImport(DllName, EntryPoint = "VN_PLAY_SetFileRefCallBack")]
        public static extern bool VN_PLAY_SetFileRefCallBack(int nPort, VNNetpFileRefDone proc, int nUser);
        [DllImport(DllName, EntryPoint = "VN_PLAY_SetFileEndCallBack")]
        public static extern bool VN_PLAY_SetFileEndCallBack(int nPort, VNNetpFileEnd proc, int nUser);
        /// <summary>
        /// ushort limits the volume to 0 through 65535 on the managed side.
        /// </summary>
        [DllImport(DllName, EntryPoint = "VN_PLAY_SetVolume")]
        public static extern bool VN_PLAY_SetVolume(int nPort, ushort nVolume);
        [DllImport(DllName, EntryPoint = "VN_PLAY_GetVolume")]
        public static extern ushort VN_PLAY_GetVolume(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_CatchPic")]
        public static extern bool VN_PLAY_CatchPic(int nPort, string sFileName);
        /// <summary>
        /// Takes no port, so it is not tied to any single port.
        /// </summary>
        [DllImport(DllName, EntryPoint = "VN_PLAY_StopSound")]
        public static extern bool VN_PLAY_StopSound();
        [DllImport(DllName, EntryPoint = "VN_PLAY_PlaySound")]
        public static extern bool VN_PLAY_PlaySound(int nPort);
        /// <summary>
        /// pFileHeadBuf must point to unmanaged or pinned memory holding at least nSize bytes for
        /// the duration of the call. The same holds for pBuf in VN_PLAY_InputData.
        /// </summary>
        [DllImport(DllName, EntryPoint = "VN_PLAY_OpenStream")]
        public static extern bool VN_PLAY_OpenStream(int nPort, IntPtr pFileHeadBuf, int nSize, int nBufPoolSize);
        [DllImport(DllName, EntryPoint = "VN_PLAY_InputData")]
        public static extern bool VN_PLAY_InputData(int nPort, IntPtr pBuf, int nSize);
        [DllImport(DllName, EntryPoint = "VN_PLAY_CloseStream")]
        public static extern bool VN_PLAY_CloseStream(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_GetFileTime")]
        public static extern int VN_PLAY_GetFileTime(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_GetPlayedTime")]
        public static extern int VN_PLAY_GetPlayedTime(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_GetPlayedFrames")]
        public static extern int VN_PLAY_GetPlayedFrames(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_BackOne")]
        public static extern bool VN_PLAY_BackOne(int nPort);
        /// <summary>
        /// Unlike the display and file callbacks, this registration takes no user value.
        /// </summary>
        [DllImport(DllName, EntryPoint = "VN_PLAY_SetDecCallBack")]
        public static extern bool VN_PLAY_SetDecCallBack(int nPort, VNNetDecCallBack pro);
        /// <summary>
        /// The default nUser of 0 is filled in by the C# compiler at each call site, so the native
        /// function always receives an explicit value.
        /// </summary>
        [DllImport(DllName, EntryPoint = "VN_PLAY_SetDisplayCallBack")]
        public static extern bool VN_PLAY_SetDisplayCallBack(int nPort, VNNetDisplayCallBack pro, int nUser = 0);
        /// <summary>
        /// Works on a caller-supplied buffer with its own width, height and type, and takes no
        /// port.
        /// </summary>
        [DllImport(DllName, EntryPoint = "VN_PLAY_ConvertToBmpFile")]
        public static extern bool VN_PLAY_ConvertToBmpFile(IntPtr pBuf, int nSize, int nWidth, int nHeight, int nType, string sFileNale);
        /// <summary>
        /// Both dimensions come back through ref arguments that the native side writes.
        /// </summary>
        [DllImport(DllName, EntryPoint = "VN_PLAY_GetPictureSize")]
        public static extern int VN_PLAY_GetPictureSize(int nPort, ref int pWidth, ref int pHeight);
        [DllImport(DllName, EntryPoint = "VN_PLAY_GetFileTotalFrames")]
        public static extern int VN_PLAY_GetFileTotalFrames(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_GetCurrentFrameRate")]
        public static extern int VN_PLAY_GetCurrentFrameRate(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_GetPlayedTimeEx")]
        public static extern int VN_PLAY_GetPlayedTimeEx(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_SetPlayedTimeEx")]
        public static extern bool VN_PLAY_SetPlayedTimeEx(int nPort, int nTime);
        [DllImport(DllName, EntryPoint = "VN_PLAY_SetCurrentFrameNum")]
        public static extern bool VN_PLAY_SetCurrentFrameNum(int nPort, int nFrameNum);
        [DllImport(DllName, EntryPoint = "VN_PLAY_GetCurrentFrameNum")]
        public static extern int VN_PLAY_GetCurrentFrameNum(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_SetStreamOpenMode")]
        public static extern bool VN_PLAY_SetStreamOpenMode(int nPort, int nMode);
        [DllImport(DllName, EntryPoint = "VN_PLAY_GetStreamOpenMode")]
        public static extern int VN_PLAY_GetStreamOpenMode(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_GetFileHeadLength")]
        public static extern int VN_PLAY_GetFileHeadLength();
        [DllImport(DllName, EntryPoint = "VN_PLAY_GetLastError")]
        public static extern int VN_PLAY_GetLastError(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_SetDecCBStream")]
        public static extern bool VN_PLAY_SetDecCBStream(int nPort, int nStream);
        [DllImport(DllName, EntryPoint = "VN_PLAY_GetSourceBufferRemain")]
        public static extern int VN_PLAY_GetSourceBufferRemain(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_ResetSourceBuffer")]
        public static extern bool VN_PLAY_ResetSourceBuffer(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_SetDisplayBuf")]
        public static extern bool VN_PLAY_SetDisplayBuf(int nPort, int nNum);
        [DllImport(DllName, EntryPoint = "VN_PLAY_SetColor")]
        public static extern bool VN_PLAY_SetColor(int nPort, int nRegionNum, int nBrightness, int nContrast, int nSaturation, int nHue);
        [DllImport(DllName, EntryPoint = "VN_PLAY_SetEncTypeChangeCallBack")]
        public static extern bool VN_PLAY_SetEncTypeChangeCallBack(int nPort, EncChange ec, int nUser);
        /// <summary>
        /// SrcRect is passed by address because it is an out parameter, and the four ints map one
        /// to one onto left, top, right and bottom.
        /// </summary>
        [DllImport(DllName, EntryPoint = "VN_PLAY_SetDisplayRegion")]
        public static extern bool VN_PLAY_SetDisplayRegion(int nPort, int nRegionNum, out SrcRect pSrcRect, IntPtr hDestWnd, bool bEnable);
        [DllImport(DllName, EntryPoint = "VN_PLAY_RefreshPlayEx")]
        public static extern bool VN_PLAY_RefreshPlayEx(int nPort, int nRegionNum);
        [DllImport(DllName, EntryPoint = "VN_PLAY_GetDisplayBuf")]
        public static extern int VN_PLAY_GetDisplayBuf(int nPort);
        [DllImport(DllName, EntryPoint = "VN_PLAY_ResetBuffer")]
        public static extern bool VN_PLAY_ResetBuffer(int nPort, int nBufType);
        [DllImport(DllName, EntryPoint = "VN_PLAY_OpenStreamEx")]
        public static extern bool VN_PLAY_OpenStreamEx(int nPort, IntPtr fileHeadBuf, int size, int bufPoolSize);
        [DllImport(DllName, EntryPoint = "VN_PLAY_CloseStreamEx")]
        public static extern bool VN_PLAY_CloseStreamEx(int nPort);

        //线程文件返回
        public delegate void VNNetpFileRefDone(int nPort, int nUser);
        //线程文件播放结束回调函数
        public delegate void VNNetpFileEnd(int nPort, int nUser);

        /// <summary>
        /// The default sequential layout makes this five consecutive 4-byte ints, 20 bytes in all.
        /// That layout is what FromIntPtr relies on when it reads native memory.
        /// </summary>
        public struct FRAME_INFO
        {
            public int nWidth;
            public int nHeight;
            public int nStamp;
            public int nType;
            public int nFrameRate;
            /// <summary>
            /// Casts p to a FRAME_INFO pointer and copies the five fields one by one. p must point
            /// to at least 20 readable bytes in this field order, for example pFrameInfo inside a
            /// VNNetDecCallBack. Compiling it needs unsafe code enabled.
            /// </summary>
            public unsafe void FromIntPtr(IntPtr p)
            {
                FRAME_INFO* p1 = (FRAME_INFO*)p;
                this.nWidth = p1->nWidth;
                this.nHeight = p1->nHeight;
                this.nStamp = p1->nStamp;
                this.nType = p1->nType;
                this.nFrameRate = p1->nFrameRate;
            }

        }

        // 解码回调结构
        public delegate void VNNetDecCallBack(
            int nPort,
            IntPtr pBuf, // 数据本身是解码后视频数据-UYVY, 或音频数据-pcm16
            int nSize,
            IntPtr pFrameInfo,
            int nReserved1,  //上一帧视频时间戳
            int nReserved2
            );
        /// <summary>
        /// nWidth and nHeight come as arguments here, while the decode callback passes a pointer
        /// that FromIntPtr has to read.
        /// </summary>
        public delegate void VNNetDisplayCallBack(
            int nPort,
            IntPtr pBuf,//数据本身是解码后视频数据-YV12
            int nSize,
            int nWidth,
            int nHeight,
            int nStramp,
            int nType,
            int nReserved	// 用户相关数据
            );

        /// <summary>
        /// The values 1 to 4 are explicit, so casting a member to int gives the same number however
        /// the members are ordered.
        /// </summary>
        public enum BufType
        {
            BUF_VIDEO_SRC = 1,
            BUF_AUDIO_SRC = 2,
            BUF_VIDEO_RENDER = 3,
            BUF_AUDIO_RENDER = 4
        }

        public struct SrcRect
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// Has the same shape as the file callbacks: a port plus the nUser given at registration.
        /// </summary>
        public delegate void EncChange(int nPort, int nUser);

        //是否可解码
        public static bool IsDecode(string fileName)
        {
            // Stays 0 if any step throws, so a missing library or entry point makes IsDecode
            // return false instead of throwing.
            int number = 0;
            try
            {
                // The port is used without checking it. The frame count read on the next line is
                // the only test of whether the file opened.
                int port = VN_PLAY_CreateFile(fileName);
                number = VN_PLAY_GetFileTotalFrames(port);
                VN_PLAY_DestroyFile(port);
            }
            catch (Exception)
            {
                
            }
            // Any frame count other than 0 counts as decodable. For example, 250 frames returns
            // true, while a count of 0 or an exception returns false.
            if (number != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// The name Soft.VideoBase's VnVideoDecoder calls this SDK by.
    /// </summary>
    public class SvacSDK : VNPlayer
    {
    }
}
