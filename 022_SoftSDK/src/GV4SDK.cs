using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    /// <summary>
    /// Same GVPlaySDK.dll interface as GVPlaySDK, but loaded from the SDK\GVPlay folder; both
    /// classes sit in Soft.SDK and must keep distinct names.
    /// </summary>
    public class GV4SDK
    {
        /// <summary>
        /// Five 32-bit ints in declaration order, matching the native structure passed through
        /// pFrameInfo.
        /// </summary>
        public struct FRAME_INFO
        {
            /// <summary>
            /// Field order must match the native layout for pFrameInfo to read correctly.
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
        /// Relative path, so the DLL is expected in SDK\GVPlay below the search path.
        /// </summary>
        const string DllName = @"SDK\GVPlay\GVPlaySDK.dll";  // 动态库名称
        /********************************************************************/
        //回调函数类型
        //显示数据回调函数
        public delegate void GVPlaySDKCallBack(int nChannel, IntPtr pBuf, int nSize, int nWidth, int nHeight, int nStamp, int nType, int nReserved);

        //解码回调，因为在用的过程用不到，就只定义类型。
        public delegate void GVPlayDecCallBack(int nChannel, IntPtr pBuf, int nSize, IntPtr pFrameInfo, int nReserved1, int nReserved2);

        //文件播放完成回调
        public delegate void GVPlayFileRefCallBack(int nChannel, int pUser);

        /********************************************************************/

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

        /// <summary>
        /// 打开指定文件
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <param name="sFileName">指定文件的完整路径名</param>
        /// <returns>
        /// True ：成功
        /// False ：失败
        /// </returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_OpenFile(int nChannel, string sFileName);

        /// <summary>
        /// 关闭文件，结束解码
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <returns>
        /// True ：成功
        /// False ：失败
        /// </returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_CloseFile(int nChannel);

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
        /// 快进（如果已由快进/慢进/逐帧等状态，将从当前状态进一步快进）
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <returns>
        /// True ：成功
        /// False ：失败
        /// </returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_Fast(int nChannel);

        /// <summary>
        /// 慢进（如果已由快进/慢进/逐帧等状态，将从当前状态进一步慢进）
        /// ：参回一次慢放4倍，2次16倍，3次64倍
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <returns>
        /// True ：成功
        /// False ：失败
        /// </returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_Slow(int nChannel);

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

        /// <summary>
        /// 设置数据播放完毕后的消息响应参数
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <param name="hWnd"></param>
        /// <param name="nMsg"></param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_SetFileEndMsg(int nChannel, IntPtr hWnd, ushort nMsg);

        /// <summary>
        /// 得到正在播放文件的总播放时间（单位秒）
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <returns>文件播放总时间</returns>
        [DllImport(DllName)]
        public static extern uint GVPlay_GetFileTime(int nChannel);

        /// <summary>
        /// 得到正在播放文件的总帧数
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <returns>文件播放总帧数</returns>
        [DllImport(DllName)]
        public static extern uint GVPlay_GetFileTotalFrames(int nChannel);

        /// <summary>
        /// 获取当前播放帧率
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <returns>
        /// 当前的播放帧率
        /// </returns>
        [DllImport(DllName)]
        public static extern uint GVPlay_GetCurrentFrameRate(int nChannel);

        /// <summary>
        /// 获取当前已播放的帧数
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <returns>
        /// 文件当前已播放的帧数
        /// </returns>
        [DllImport(DllName)]
        public static extern uint GVPlay_GetCurrentFrameNum(int nChannel);

        /// <summary>
        /// 显示数据回调函数地址
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <param name="proc"></param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_SetDisplayCallBack(int nChannel, GVPlaySDKCallBack proc);

        /// <summary>
        /// 设置解码回调函数地址，回调的是I420格式的原始数据；设为NULL停止回调。
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <param name="proc">
        /// 回调的I420格式的原始数据。同时还回调该帧数据的长宽，时间戳等信息。
        /// nChannel：通道号 
        /// pBuf：YV12数据
        /// nSize：大小
        /// nFrame：播放帧率
        /// nNumber：帧数
        /// nReserved1：保留参数
        /// nReserved2：保留参数
        /// </param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_SetDecCallBack(int nChannel, GVPlayDecCallBack proc);

        /// <summary>
        /// 设置文件播放完成回调
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <param name="proc">回调函数</param>
        /// <param name="pUser">回调用户参数</param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_SetFileRefCallBack(int nChannel, GVPlayFileRefCallBack proc, int pUser);

        /// <summary>
        /// 设置当前播放文件的离开始位置的相对位置
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <param name="fRelativePos">fRelativePos=离开始位置时长/文件总长</param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_SetPlayPos(int nChannel, float fRelativePos);

        /// <summary>
        /// 设置当前播放文件的离开始位置的相对位置
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <param name="fRelativePos">fRelativePos=离开始位置时长/文件总长</param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_SetPlayPosEx(int nChannel, float fRelativePos);

        /// <summary>
        /// 获取已经播放时间，在回放模式下支持断电续播
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <returns>返回已播放的时间，单位秒。或者返回播放进度</returns>
        [DllImport(DllName)]
        public static extern int GVPlay_GetPlayedTime(int nChannel);

        /// <summary>
        /// 获取已经播放时间，在回放模式下支持断电续播
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <returns>返回已播放的时间，单位秒。或者返回播放进度</returns>
        [DllImport(DllName)]
        public static extern int GVPlay_GetPlayedTimeEx(int nChannel);

        /// <summary>
        /// 设置内部定时方式
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <param name="nTimerType">TIMER_1或TIMER_2，默认为TIMER_2</param>
        /// <param name="nReserved">保留参数</param>
        /// <returns>若返回0，表示设置成功；其他值为失败。</returns>
        [DllImport(DllName)]
        public static extern int GVPlay_SetTimerType(int nChannel, int nTimerType, int nReserved);

        /// <summary>
        /// 得到当前定时器类型
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <param name="pTimerType">mmTimer或mmWaitable</param>
        /// <param name="nReserved">保留参数</param>
        /// <returns>若返回0，表示获取成功；其他值为失败。</returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_GetTimerType(int nChannel, ref int pTimerType, int nReserved);

        /// <summary>
        /// 设置当前播放文件中帧号的位置
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <param name="nFrameNum">帧号</param>
        /// <returns>若返回0，表示设置成功；其他值为失败。</returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_SetCurrentFrameNum(int nChannel, int nFrameNum);

        /// <summary>
        /// Frame-number seek variant taking the same arguments as GVPlay_SetCurrentFrameNum.
        /// </summary>
        [DllImport(DllName)]
        public static extern bool GVPlay_SetCurrentFrameNumEx(int nChannel, int nFrameNum);

        /// <summary>
        /// 设置保存码流数据的buf的大小
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <param name="nNum"></param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_SetDisplayBuf(int nChannel, int nNum);

        /// <summary>
        /// Steps forward a single frame; returns int rather than bool, so callers check the native
        /// result code themselves.
        /// </summary>
        [DllImport(DllName)]
        public static extern int GVPlay_OneByOne(int nChannel);

        /// <summary>
        /// 单帧回退
        /// </summary>
        /// <param name="nChannel"></param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern int GVPlay_OneByOneBack(int nChannel);

        /// <summary>
        /// 暂停播放
        /// </summary>
        /// <param name="nChannel">指定通道，范围在0-15</param>
        /// <param name="bPause">是否暂停 true:暂停播放 false:恢复播放</param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_Pause(int nChannel, bool bPause);

        /// <summary>
        /// Frame type codes, compared with nType in the display callback and FRAME_INFO.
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
        /// Values for nTimerType in GVPlay_SetTimerType.
        /// </summary>
        public const int TIMER_1 = 1;
        public const int TIMER_2 = 2;
    }
}
