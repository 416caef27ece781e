/*
 * Declares the same port-based P/Invoke calls, callback delegates, frame-info struct and constant
 * tables as HiePlayer. It differs in loading HIE_MP4Play.dll from an SDK\Hie subfolder and in
 * adding EN_DATE_TYPE over the picture-format codes. A caller gets a port through
 * MP4Play_LockNewPort's ref argument and passes it as nPort to the file, playback and query calls.
 * Decoded frames reach managed code through MP4Play_DisplayCallBack or DecCBFun. Their nType can
 * be compared with the T_* codes or EN_DATE_TYPE, and FRAME_INFO.FromIntPtr copies a native
 * frame-info record into managed fields. The class keeps no state.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace Soft.SDK
{
    public class HieSDK
    {
        #region DLLImport
        // 设置显示回调函数
        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_SetDisplayCallBack(int nPort, MP4Play_DisplayCallBack proc);//回调函数
        /// <summary>
        /// The fun delegate must remain referenced while registered, because the native side holds
        /// only a function pointer. nUser is a plain int, so any per-caller context has to be
        /// expressed as an int.
        /// </summary>
        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_SetDecCallBackUser(int nPort, DecCBFun fun, int nUser);

        /// <summary>
        /// ref hands over the address of pdwPort, letting the DLL store the new port number in the
        /// caller's variable. The bool result, like every bool return here, travels as a 4-byte
        /// Win32 BOOL.
        /// </summary>
        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_LockNewPort(ref int pdwPort);
        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_UnlockPort(int pdwPort);

        /// <summary>
        /// sFileName is sent as an ANSI string because no CharSet is given, so names outside the
        /// system code page may be altered in transit.
        /// </summary>
        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_OpenFile(int nPort, String sFileName);

        // 关闭文件
        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_CloseFile(int nPort);

        // 操作控制
        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_Play(int nPort, IntPtr hWnd);
        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_Stop(int nPort);
        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_Fast(int nPort);
        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_Slow(int nPort);
        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_OneByOne(int nPort);
        /// <summary>
        /// pBuffer is pinned for the call and passed as a pointer, so native writes appear in the
        /// array; size it before calling. The four ref ints are passed by address and may come back
        /// changed.
        /// </summary>
        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_SnapBMP(int nPort, byte[] pBuffer, ref int nSize, ref int nWidth, ref int nHeight, ref int nType);

        // 获取文件参数
        [DllImport(HieSDK.DllName)]
        public static extern int MP4Play_GetCurrentFrameRate(int nPort);
        [DllImport(HieSDK.DllName)]
        public static extern int MP4Play_GetFileTotalFrames(int nPort); //总帧数
        [DllImport(HieSDK.DllName)]
        public static extern int MP4Play_GetFileTime(int nPort); // 时间
        [DllImport(HieSDK.DllName)]
        public static extern int MP4Play_GetCurrentFrameNum(int nPort); //当前播放到的帧数
        [DllImport(HieSDK.DllName)]
        public static extern int MP4Play_GetPlayedTime(int nPort); //已播放的时间
        /// <summary>
        /// The picture dimensions are returned only through pWidth and pHeight, not through the int
        /// result.
        /// </summary>
        [DllImport(HieSDK.DllName)]
        public static extern int MP4Play_GetPictureSize(int nPort, out int pWidth, out int pHeight);

        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_SetPlayPos(int nPort, float fRelativePos);
        /// <summary>
        /// bool isPause goes out as a 4-byte BOOL of 1 or 0.
        /// </summary>
        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_Pause(int nPort, bool isPause);
        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_SetPlaySpeed(int nPort, int speed);
        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_OneByOneBack(int nPort);
        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_SetCurrentFrameNum(int nPort, int frameNo);

        // 设置播放完文件后的回调消息
        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_SetFileRefCallBack(int nPort, pFileRefDone fileRefDoneEvent, UInt32 user);
        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_SetFileEndMsg(int nPort, IntPtr hwnd, UInt32 nMsg);
        [DllImport(HieSDK.DllName)]
        public static extern bool MP4Play_SetColor(int nPort, UInt16 nRegionNum, int nBrightness, int nContrast, int nSaturation, int nHue);

        [DllImport(HieSDK.DllName)]
        public static extern int MP4Play_GetFileHeadLength();

        #endregion
        /// <summary>
        /// frameInfoBuf is an unmanaged pointer that FRAME_INFO.FromIntPtr can turn into managed
        /// values; pBuf is likewise raw memory of nSize bytes.
        /// </summary>
        public delegate void DecCBFun(int nPort, IntPtr pBuf, int nSize, IntPtr frameInfoBuf, int nUser, int nReserved2);


        public struct FRAME_POS//两种方式确定当前的位置
        {
            private Int64 nFrameNum;  //视频为帧计数，纯音频为音频包计数
            private UInt32 nFrameTime;  //时间，只有纯视频或纯音频时有效，单位ms
            private UInt64 nFilePos;    //当前帧在文件中的位置
        }
        /// <summary>
        /// Sequential layout of five ints, 20 bytes, which is what FromIntPtr reads field by field.
        /// </summary>
        public struct FRAME_INFO
        {
            public int nWidth;           // picture width
            public int nHeight;          // picture height
            public int nStamp;           // time stamp of the picture, ms
            // type of the picture, can be one of the following values
            // T_AUDIO16, T_RGB32, T_UYVY, T_YV12
            public int nType;            // T_AUDIO16, T_RGB32, T_UYVY, T_YV12
            public int nFrameRate;

            /// <summary>
            /// Requires unsafe code enabled. The pointer is dereferenced without a zero check, so p
            /// must address at least 20 bytes laid out in this field order. The method writes into
            /// this struct, so invoking it on a readonly field or another copy updates only the
            /// copy.
            /// </summary>
            public unsafe void FromIntPtr(IntPtr p)
            {
                FRAME_INFO* pFrame = (FRAME_INFO*)p;

                nWidth = pFrame->nWidth;
                nHeight = pFrame->nHeight;
                nStamp = pFrame->nStamp;
                nType = pFrame->nType;
                nFrameRate = pFrame->nFrameRate;
            }
        }

        public struct FRAME_TYPE
        {
            private unsafe char* pDataBuf;    //数据
            private Int64 nSize;        //大小
            private Int64 nFrameNum;  //视频为帧计数，纯音频为音频包计数
            private bool bIsAudio;  //是否纯音频                
            private Int64 nReserved;    //保留
        }


        //回调函数
        public delegate void MP4Play_DisplayCallBack(int nPort, IntPtr pBuf, int nSize, int nWidth, int nHeight, int nStamp, int nType, int nReserved);
        /// <summary>
        /// Gets user as int while MP4Play_SetFileRefCallBack sends a UInt32, so values above
        /// int.MaxValue, such as 0x80000000, show up negative (-2147483648).
        /// </summary>
        public delegate void pFileRefDone(int nPort, int user);

        /// <summary>
        /// Codes 0 through 23 are consecutive. Being static readonly, not const, they are usable in
        /// if comparisons but not as switch case labels.
        /// </summary>
        public static readonly int MP4Play_MAX_SUPPORTS = 64;
        public static readonly int MP4Play_NOERROR = 0;
        public static readonly int MP4Play_PARA_OVER = 1;  //参数错误
        public static readonly int MP4Play_ORDER_ERROR = 2; //调用线序有错
        public static readonly int MP4Play_NOT_SUPPORT = 3; //不支持的文件格式
        public static readonly int MP4Play_DEC_VIDEO_ERROR = 4;     //视频解码出错
        public static readonly int MP4Play_DEC_AUDIO_ERROR = 5;     //音频解码出错
        public static readonly int MP4Play_ALLOC_MEMORY_ERROR = 6;  //分配内存出错
        public static readonly int MP4Play_OPEN_FILE_ERROR = 7;     //打开文件出错
        public static readonly int MP4Play_SUPPORT_OPEN_ONLY = 8;   //只支持OPEN操作，平如调用播放等操作
        public static readonly int MP4Play_CREATE_DDRAW_ERROR = 9;  //创建DDRAW出错
        public static readonly int MP4Play_CREATE_OFFSCREEN_ERROR = 10; //创建后缓冲失败
        public static readonly int MP4Play_BUF_OVER = 11;   //后缓冲不够，显示数据失败
        public static readonly int MP4Play_CREATE_SOUND_ERROR = 12; //创建SOUND失败
        public static readonly int MP4Play_SET_VOLUME_ERROR = 13;   //设置音量失败
        public static readonly int MP4Play_SUPPORT_FILE_ONLY = 14;  //只支持播放文件
        public static readonly int MP4Play_SUPPORT_STREAM_ONLY = 15;    //只支持流播放
        public static readonly int MP4Play_SYS_NOT_SUPPORT = 16;    //系统不支持（如WIN95不支持解码器支持的指令集）
        public static readonly int MP4Play_FILEHEADER_UNKNOWN = 17; //没有文件头
        public static readonly int MP4Play_VERSION_INCORRECT = 18;  // 文件版本不相符
        public static readonly int MP4Play_INIT_DECODER_ERROR = 19; // 初始化解码器失败
        public static readonly int MP4Play_CHECK_FILE_ERROR = 20;   // 文件太短或码流无法识别
        public static readonly int MP4Play_SUPPORT_FILESTREAM_ONLY = 21;    //只支持文件或流
        public static readonly int MP4Play_BLT_ERROR = 22;  //blt失败
        public static readonly int MP4Play_UPDATE_ERROR = 23;  //update失败

        public static readonly int MAX_DISPLAY_WND = 4;    //每个通道可以最多同时显示窗口（叠加显示）
        public static readonly int DISPLAY_NORMAL = 1;  //正常比例显示
        public static readonly int DISPLAY_QUARTER = 2; // 1/4大小比例显示

        /// <summary>
        /// Bit flags that combine with OR: SUPPORT_DDRAW | SUPPORT_BLT | SUPPORT_SSE = 1 + 2 + 128
        /// = 131. Check one with (flags &amp; SUPPORT_BLT) != 0.
        /// </summary>
        public static readonly int SUPPORT_DDRAW = 1;   //支持DDRAW
        public static readonly int SUPPORT_BLT = 2; //支持DDRAW的blt操作
        public static readonly int SUPPORT_BLTFOURCC = 4;  //支持DDRAW的blt颜色朗士转换
        public static readonly int SUPPORT_BLTSHRINKX = 8;  //支持DDRAW的blt X轴缩小
        public static readonly int SUPPORT_BLTSHRINKY = 16;  //Y轴
        public static readonly int SUPPORT_BLTSTRETCHX = 32;  //X轴放大
        public static readonly int SUPPORT_BLTSTRETCHY = 64;  //Y轴
        public static readonly int SUPPORT_SSE = 128;   //支持SSE指令集
        public static readonly int SUPPORT_MMX = 256;   //支持MMX指令集

        public static readonly int MAX_DIS_FRAMES = 50; //最大缓冲值
        public static readonly int MIN_DIS_FRAMES = 6;  //最小缓冲值

        //actionFlag
        public static readonly int BY_FRAMENUM = 1;    //按帧方式
        public static readonly int BY_FRAMETIME = 2;   //按时间方式

        /// <summary>
        /// 8,192,000 bytes (1024 × 100 × 80); the minimum below is 51,200 bytes (1024 × 50).
        /// </summary>
        public static readonly int SOURCE_BUF_MAX = 1024 * 100 * 80;
        public static readonly int SOURCE_BUF_MIN = 1024 * 50;

        public static readonly int STREAME_REALTIME = 0;    //流模式，表示实时
        public static readonly int STREAME_FILE = 1;        //流模式，表示文件

        /// <summary>
        /// A relative path, so the DLL is looked up as SDK\Hie\HIE_MP4Play.dll under the loader's
        /// search locations. It must be const because DllImport attributes take only constants.
        /// </summary>
        private const String DllName = @"SDK\Hie\HIE_MP4Play.dll";
        /// <summary>
        /// Declared const so EN_DATE_TYPE can use them as member values and a switch on nType can
        /// use them as case labels.
        /// </summary>
        public const int T_AUDIO16 = 101;
        public const int T_UYVY = 1;
        public const int T_YV12 = 3;
        public const int T_RGB32 = 7;

        /// <summary>
        /// The frame type codes above as the enum the decoders compare nType with.
        /// </summary>
        public enum EN_DATE_TYPE
        {
            /// <summary>
            /// Members take their values from the const T_* fields, so DATA_TYPE_UYVY is 1,
            /// DATA_TYPE_YV12 is 3 and DATA_TYPE_RGB32 is 7. T_AUDIO16 (101) has no member, so
            /// casting an audio nType yields an unnamed value for which Enum.IsDefined returns
            /// false.
            /// </summary>
            DATA_TYPE_UYVY = T_UYVY,
            DATA_TYPE_YV12 = T_YV12,
            DATA_TYPE_RGB32 = T_RGB32
        }

        /// <summary>
        /// All methods are static, so an instance holds nothing.
        /// </summary>
        public HieSDK()
        {
        }
    }

}
