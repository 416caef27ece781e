/*
 * Declares managed entry points into the native SvPlaySdk.dll player library, along with the
 * frame-info struct, data-type and error constants, and callback delegate types that those calls
 * exchange. Most calls take an int port, which SV_PlaySdk_GetPort writes through its ref argument
 * and which is then passed to the open, play, seek, pause, stop, close and free calls. Decoded
 * frame metadata arrives as a pointer, and SV_FRAME_INFO.FromIntPtr copies it into a managed
 * value.
 */
using System;
using System.Runtime.InteropServices;


namespace Soft.SDK
{
    /// <summary>
    /// 视频监控系统播放器sdk动态库调用类
    /// </summary>
    public class SvPlayCtrl
    {
        private const String DllName = "SvPlaySdk.dll";
        #region 动态库调用

        /// <summary>
        /// These imports use default marshaling: strings go out as ANSI char pointers, and bool or
        /// Boolean map to a four-byte Win32 BOOL, so the native signatures must use those widths.
        /// </summary>
        [DllImport("SvPlaySdk.dll")]
        public static extern void SV_PlaySdk_SetFileRefCallBack(int port, SV_FileRefDoneCallBack pFileRefDone, int user);

        [DllImport("SvPlaySdk.dll")]
        public static extern void SV_PlaySdk_SetFileEndCallBack(int port, SV_FileEndCallback pFileRefDone, int user);
        /// <summary>
        /// //解码库的初始化操作
        /// </summary>
        [DllImport("SvPlaySdk.dll")]
        public static extern void SV_PlaySdk_Initialize(string szCustomer, uint registerId);
        /// <summary>
        /// //播放本地文件
        /// </summary>
        [DllImport("SvPlaySdk.dll")]
        public static extern bool SV_PlaySdk_OpenFile(int port, string fileName);
        /// <summary>
        /// //检查文件是否能解码
        /// </summary>
        [DllImport("SvPlaySdk.dll")]
        public static extern int SV_PlaySdk_Inspect(string fileName);
        /// <summary>
        /// //关闭文件
        /// </summary>
        [DllImport("SvPlaySdk.dll")]
        public static extern bool SV_PlaySdk_CloseFile(int port);
        /// <summary>
        /// //播放文件
        /// </summary>
        [DllImport("SvPlaySdk.dll")]
        public static extern bool SV_PlaySdk_Play(int port, IntPtr hWnd);
        /// <summary>
        /// //停止播放
        /// </summary>
        [DllImport("SvPlaySdk.dll")]
        public static extern bool SV_PlaySdk_Stop(int port);
        /// <summary>
        /// //获取文件总共的时间
        /// </summary>
        [DllImport("SvPlaySdk.dll")]
        public static extern int SV_PlaySdk_GetFileDuration(int port);
        /// <summary>
        /// //获取当前播放文件的播放时间
        /// </summary>
        [DllImport("SvPlaySdk.dll")]
        public static extern ushort SV_PlaySdk_GetPlayedTime(int nPort);
        /// <summary>
        /// Turns the int from SV_PlaySdk_Inspect into a bool: only 0 gives false, and any other
        /// result, whether 1 or -1, gives true.
        /// </summary>
        public static bool IsDecode(string fileName)
        {
            if (SV_PlaySdk_Inspect(fileName) == 0)
                return false;
            return true;
        }

        /// <summary>
        /// The frame count comes back as int, but SV_PlaySdk_SetCurrentFrameNum takes a uint, so a
        /// negative value cast for seeking turns huge; for example, -1 becomes 4294967295.
        /// </summary>
        [DllImport("SvPlaySdk.dll")]
        public static extern int SV_PlaySdk_GetFileTotalFrames(int port);
        /// <summary>
        /// 设置解码路调用
        /// </summary>
        [DllImport("SvPlaySdk.dll")]
        public static extern bool SV_PlaySdk_SetDecCallBack(int nPort, SV_DecodeCallBack dcbf, int nUser);

        /// <summary>
        /// //跳到当前指定帧  isAlwayDec=1时,pos=当前帧号
        /// </summary>
        [DllImport("SvPlaySdk.dll")]
        public static extern bool SV_PlaySdk_SetCurrentFrameNum(int nPort, uint pos);

        /// <summary>
        /// //进行快进处理
        /// </summary>
        [DllImport("SvPlaySdk.dll")]
        public static extern bool SV_PlaySdk_Fast(int nPort);

        /// <summary>
        /// //获取可用的播放通道
        /// </summary>
        [DllImport("SvPlaySdk.dll")]
        public static extern bool SV_PlaySdk_GetPort(ref int port);
        /// <summary>
        /// //释放播放通道
        /// </summary>
        [DllImport("SvPlaySdk.dll")]
        public static extern bool SV_PlaySdk_FreePort(int port);
        /// <summary>
        /// //暂停播放功能
        /// </summary>
        [DllImport("SvPlaySdk.dll")]
        public static extern bool SV_PlaySdk_Pause(int port, Boolean isPause);



        #endregion

        #region 解出来的图像信息
        /// <summary>
        /// Sequential layout keeps the fields in declared order, matching a native block of four
        /// ints and one float, 20 bytes in all.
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
            /// Copies every field out of native memory into this value, so the copy stays valid
            /// after the native buffer changes. p must point to readable memory with exactly this
            /// layout, and the project must allow unsafe code.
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
        /// Native code calls these delegates through function pointers. A delegate handed to a
        /// Set...CallBack method must stay referenced in managed code while the library may call
        /// it, or the garbage collector can reclaim it. pFrameInfo is an IntPtr, the form
        /// FromIntPtr accepts.
        /// </summary>
        public delegate void SV_DecodeCallBack(int nPort, IntPtr pBuf, int nSize, IntPtr pFrameInfo, int nReserved1);

        public delegate void SV_FileRefDoneCallBack(int nPort, int nUser);

        public delegate void SV_FileEndCallback(int nPort, int nUser);
        #endregion
    }
}
