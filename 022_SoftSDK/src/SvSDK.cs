/*
 * Exposes the same native player calls, frame-info struct, constants and delegate types as
 * SvPlayCtrl, but every import resolves the library through the DllName constant. Callers obtain a
 * port with SV_PlaySdk_GetPort and pass that int to the per-channel calls. Decode and file
 * callbacks deliver a frame-info pointer that SV_FRAME_INFO.FromIntPtr copies into a managed
 * value.
 */
using System;
using System.Runtime.InteropServices;


namespace Soft.SDK
{
    public class SvSDK
    {
        /// <summary>
        /// The path includes the SDK\SvPlay subfolder, so the library is loaded from that relative
        /// location rather than by bare file name. Relocating the DLL means changing only this
        /// constant.
        /// </summary>
        private const String DllName = @"SDK\SvPlay\SvPlaySdk.dll";
        #region 动态库调用

        /// <summary>
        /// Default marshaling applies: strings go as ANSI pointers, and bool or Boolean as a
        /// four-byte BOOL.
        /// </summary>
        [DllImport(DllName)]
        public static extern void SV_PlaySdk_SetFileRefCallBack(int port, SV_FileRefDoneCallBack pFileRefDone, int user);

        [DllImport(DllName)]
        public static extern void SV_PlaySdk_SetFileEndCallBack(int port, SV_FileEndCallback pFileRefDone, int user);
        /// <summary>
        /// //解码库的初始化操作
        /// </summary>
        [DllImport(DllName)]
        public static extern void SV_PlaySdk_Initialize(string szCustomer, uint registerId);
        /// <summary>
        /// //播放本地文件
        /// </summary>
        [DllImport(DllName)]
        public static extern bool SV_PlaySdk_OpenFile(int port, string fileName);
        /// <summary>
        /// //检查文件是否能解码
        /// </summary>
        [DllImport(DllName)]
        public static extern int SV_PlaySdk_Inspect(string fileName);
        /// <summary>
        /// //关闭文件
        /// </summary>
        [DllImport(DllName)]
        public static extern bool SV_PlaySdk_CloseFile(int port);
        /// <summary>
        /// //播放文件
        /// </summary>
        [DllImport(DllName)]
        public static extern bool SV_PlaySdk_Play(int port, IntPtr hWnd);
        /// <summary>
        /// //停止播放
        /// </summary>
        [DllImport(DllName)]
        public static extern bool SV_PlaySdk_Stop(int port);
        /// <summary>
        /// //获取文件总共的时间
        /// </summary>
        [DllImport(DllName)]
        public static extern int SV_PlaySdk_GetFileDuration(int port);
        /// <summary>
        /// //获取当前播放文件的播放时间
        /// </summary>
        [DllImport(DllName)]
        public static extern ushort SV_PlaySdk_GetPlayedTime(int nPort);
        /// <summary>
        /// Only a 0 from SV_PlaySdk_Inspect yields false; any nonzero result, including negative
        /// ones, yields true.
        /// </summary>
        public static bool IsDecode(string fileName)
        {
            if (SV_PlaySdk_Inspect(fileName) == 0)
                return false;
            return true;
        }
         
        /// <summary>
        /// This count is an int, while seeking takes a uint frame number, so -1 would be cast to
        /// 4294967295.
        /// </summary>
        [DllImport(DllName)]
        public static extern int SV_PlaySdk_GetFileTotalFrames(int port);
        /// <summary>
        /// 设置解码路调用
        /// </summary>
        [DllImport(DllName)]
        public static extern bool SV_PlaySdk_SetDecCallBack(int nPort, SV_DecodeCallBack dcbf, int nUser);

        /// <summary>
        /// //跳到当前指定帧  isAlwayDec=1时,pos=当前帧号
        /// </summary>
        [DllImport(DllName)]
        public static extern bool SV_PlaySdk_SetCurrentFrameNum(int nPort, uint pos);

        /// <summary>
        /// //进行快进处理
        /// </summary>
        [DllImport(DllName)]
        public static extern bool SV_PlaySdk_Fast(int nPort);

        /// <summary>
        /// //获取可用的播放通道
        /// </summary>
        [DllImport(DllName)]
        public static extern bool SV_PlaySdk_GetPort(ref int port);
        /// <summary>
        /// //释放播放通道
        /// </summary>
        [DllImport(DllName)]
        public static extern bool SV_PlaySdk_FreePort(int port);
        /// <summary>
        /// //暂停播放功能
        /// </summary>
        [DllImport(DllName)]
        public static extern bool SV_PlaySdk_Pause(int port, Boolean isPause);



        #endregion

        #region 解出来的图像信息
        /// <summary>
        /// Fields stay in declared order: four ints and one float, 20 bytes, matching the native
        /// block the pointer refers to.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SV_FRAME_INFO
        {
            public int width;       //图像宽
            public int height;      //图像高
            public int stamp;       //时标
            public float frameRate; // 帧率
            public int type;        //数据类型

            /// <summary>
            /// Reads each field through the raw pointer into this value. p must point to readable
            /// memory with this layout, and the build must allow unsafe code.
            /// </summary>
            public unsafe void FromIntPtr(IntPtr p)
            {
                SV_FRAME_INFO* info = (SV_FRAME_INFO*)p;
                width = info->width;
                height = info->height;
                stamp = info->stamp;
                frameRate = info->frameRate;
                type = info->type;
            }
        }

        //YUV数据类型
        public const int T_YV12 = 3;
        //音频数据
        public const int T_AUDIO16 = 101;     //16位线性PCM, 单声道

        public const int T_AUDIO8 = 100;     //8位PCM, 单声道

        //RGB数据类型
        public const int T_RGB32 = 7;
        //UYVY的
        public const int T_UYVY = 1;

        //I420的数据类型
        public const int T_I420 = 4;

        #endregion

        #region 错误代码

        public const int ERR_SUCCEED = 0;
        public const int ERR_SV_FILE_OPEN_FAILD = 1;      // 打开文件错误
        public const int ERR_SV_FILE_BAD_FORMAT = 2;      // 文件格式错误
        public const int ERR_MEMORY_INSUFFICIENT = 3;     // 内存不足

        #endregion

        #region 解码回调函数
        /// <summary>
        /// The delegate passed to a registration call must stay referenced in managed code for as
        /// long as native code may invoke it, or it can be collected while the library still holds
        /// its pointer.
        /// </summary>
        public delegate void SV_DecodeCallBack(int nPort, IntPtr pBuf, int nSize, IntPtr pFrameInfo, int nReserved1);

        public delegate void SV_FileRefDoneCallBack(int nPort, int nUser);

        public delegate void SV_FileEndCallback(int nPort, int nUser);
        #endregion
    }
}
