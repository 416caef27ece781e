using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    //H64
    public class H64SDK
    {
        /// <summary>
        /// Five 32-bit ints in declaration order, matching the native frame info layout.
        /// </summary>
        public struct FRAME_INFO
        {
            /// <summary>
            /// Field order must match the native layout.
            /// </summary>
            public int nWidth;
            public int nHeight;
            public int nStamp;
            public int nType;
            /// <summary>
            /// Last field; adding a field here changes the expected native struct size.
            /// </summary>
            public int nFrameRate;
        }

        /// <summary>
        /// Relative path, so the DLL is expected in SDK\H64 below the search path; it exposes
        /// GVPlay_ names with a partly different set of calls.
        /// </summary>
        const string DllName = @"SDK\H64\hvPlaySDK.dll";  // 动态库名称

        /********************************************************************/
        //回调函数类型
        //显示数据回调函数
        public delegate void GVPlaySDKCallBack(int nChannel, IntPtr pBuf, int nSize, int nWidth, int nHeight, int nStamp, int nType, int nReserved);

        //解码回调，因为在用的过程用不到，就只定义类型。
        public delegate void GVPlayDecCallBack(int nChannel, IntPtr pBuf, int nSize, IntPtr pFrameInfo, int nReserved1, int nReserved2);

        //文件播放完成回调
        public delegate void GVPlayFileRefCallBack(int nChannel, int pUser);

        /********************************************************************/

        /*命令解码查询相关接口*/
        // 应用程序初始化Direct Draw
        // hWnd : 要显示视频图像的窗口。
        // 返回：TRUE  初始化Direct X成功
        /// <summary>
        /// 应用程序初始化Direct Draw
        /// </summary>
        /// <param name="hWnd">要显示视频图像的窗口。</param>
        /// <returns>
        /// true ：表示初始化Direct X成功
        /// false ：表示初始化失败
        /// </returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_InitDDraw(IntPtr hWnd);

        /// <summary>
        /// 应用程序注销Direct Draw资源
        /// </summary>
        /// <returns>
        /// TRUE ：注销成功
        /// FALSE：注销时出现错误
        /// </returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_RealeseDDraw();

        // 打开指定文件。
        // 参数：nChannel 指定通道，范围在0-15
        //       sFileName 指定文件的完整路径名
        // 返回值：TRUE : 成功；FALSE : 失败
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <param name="sFileName">指定文件的完整路径名</param>
        /// <returns>
        /// True ：成功
        /// False ：失败
        /// </returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_OpenFile(int nChannel, string sFileName);

        // 关闭文件。
        // 参数：nChannel 指定通道，范围在0-15
        // 返回值：TRUE : 成功；FALSE : 失败
        [DllImport(DllName)]
        public static extern bool GVPlay_CloseFile(int nChannel);

        // 启动播放
        // 参数：nChannel 指定通道，范围在0-15
        //       hWnd 用于显示图像的窗口句柄
        // 返回值：TRUE : 成功；FALSE : 失败
        /// <summary>
        /// 启动播放
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <param name="hWnd">用于显示图像的窗口句柄</param>
        /// <returns>
        /// True ：成功
        /// False ：失败
        /// </returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_Play(int nChannel, IntPtr hWnd);

        /// <summary>
        /// 暂停播放
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <param name="isPause">是否暂停 true:暂停播放 false:恢复播放</param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_Pause(int nChannel, bool isPause);

        // 快进（如果已由快进/慢进/逐帧等状态，将从当前状态进一步快进）。
        // 参数：nChannel 指定通道，范围在0-15
        // 返回值：TRUE : 成功；FALSE : 失败
        /// <summary>
        /// 快进（如果已由快进/慢进/逐帧等状态，将从当前状态进一步快进）
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <returns>
        /// True ：成功
        /// False ：失败
        /// </returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_Fast(int nChannel);

        // 停止播放（注意只是暂停播放过程，而不关闭文件，如果要关闭文件请使用GVPlay_CloseFile接口）
        // 参数：nChannel 指定通道，范围在0-15
        // 返回值：TRUE : 成功；FALSE : 失败
        /// <summary>
        /// 停止播放（注意只是暂停播放过程，而不关闭文件，如果要关闭文件请使用GVPlay_CloseFile接口）
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <returns>
        /// True ：成功
        /// False ：失败
        /// </returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_Stop(int nChannel);

        // 设置数据播放完毕后的消息响应参数
        [DllImport(DllName)]
        public static extern bool GVPlay_SetFileEndMsg(int nChannel, IntPtr hWnd, ushort nMsg);

        // 得到正在播放文件的总播放时间（单位秒）
        // 参数：nChannel 指定通道，范围在0-15
        // 返回值：文件播放总时间
        [DllImport(DllName)]
        public static extern uint GVPlay_GetFileTime(int nChannel);

        /// <summary>
        /// 得到正在播放文件的总帧数
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <returns>文件播放总帧数</returns>
        [DllImport(DllName)]
        public static extern uint GVPlay_GetFileTotalFrames(int nChannel);

        // 获取当前播放帧率。
        //参数：nChannel 指定通道，范围在0-15
        // 返回值：当前的播放帧率
        [DllImport(DllName)]
        public static extern uint GVPlay_GetCurrentFrameRate(int nChannel);

        // 获取当前已播放的帧数。
        // 参数:nChannel 指定通道，范围在0-15
        // 返回值: 文件当前已播放的帧数
        [DllImport(DllName)]
        public static extern uint GVPlay_GetCurrentFrameNum(int nChannel);

        /// <summary>
        /// 设置当前播放文件中帧号的位置
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <param name="frameNum">帧号</param>
        /// <returns>若返回0，表示设置成功；其他值为失败。</returns>
        [DllImport(DllName)]
        public static extern uint GVPlay_SetCurrentFrameNum(int nChannel,int frameNum);

        // 显示数据回调函数地址 
        [DllImport(DllName)]
        public static extern bool GVPlay_SetDisplayCallBack(int nChannel, GVPlaySDKCallBack proc);

        // 设置解码回调函数地址，回调的是I420格式的原始数据。设为NULL停止回调。
        [DllImport(DllName)]
        public static extern bool GVPlay_SetDecCallBack(int nChannel, GVPlayDecCallBack proc);

        // 设置文件播放完成回调
        [DllImport(DllName)]
        public static extern bool GVPlay_SetFileRefCallBack(int nChannel, GVPlayFileRefCallBack proc, int pUser);

        // 设置当前播放文件的离开始位置的相对位置
        [DllImport(DllName)]
        public static extern bool GVPlay_SetPlayPos(int nChannel, float fRelativePos);

        // 设置已经播放时间，H64支持断点续播
        [DllImport(DllName)]
        public static extern bool GVPlay_SetPlayedTime(int nChannel, uint time);

        // 获取已经播放时间，支持断电续播
        [DllImport(DllName)]
        public static extern int GVPlay_GetPlayedTime(int nChannel);

        // 获取已经播放时间，支持断电续播
        [DllImport(DllName)]
        public static extern int GVPlay_GetPlayedTimeEx(int nChannel);

        // 获取通道的标签数据，返回值是1表示获取成功，=0失败
        [DllImport(DllName)]
        public static extern bool GVPlay_GetRefValue(int nChannel, byte[] pBuffer, ref uint pSize);

        // 设置通道的标签数据
        [DllImport(DllName)]
        public static extern bool GVPlay_SetRefValue(int nChannel, byte[] pBuffer, uint pSize);

        /// <summary>
        /// Frame type codes compared with nType in GVPlaySDKCallBack.
        /// </summary>
        public const int T_AUDIO16 = 101;
        public const int T_AUDIO8 = 100;
        /// <summary>
        /// Video types are small codes and audio types start at 100, so the two ranges do not
        /// overlap.
        /// </summary>
        public const int T_UYVY = 1;
        public const int T_YV12 = 3;
        /// <summary>
        /// RGB32 has four bytes per pixel, so a 640 by 480 frame is 1,228,800 bytes.
        /// </summary>
        public const int T_RGB32 = 7;

        /// <summary>
        /// The frame type codes above as the enum the decoders compare nType with.
        /// </summary>
        public enum EN_DATE_TYPE
        {
            DATA_TYPE_UYVY = T_UYVY,
            DATA_TYPE_YV12 = T_YV12,
            DATA_TYPE_RGB32 = T_RGB32
        }
    }
}
