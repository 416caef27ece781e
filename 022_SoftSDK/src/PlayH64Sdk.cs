using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    /// <summary>
    /// Static P/Invoke surface over hvPlaySDK.dll; every call takes a channel number, which has to
    /// be opened with GVPlay_OpenFile before the play, seek and query calls act on it.
    /// </summary>
    public class PlayH64Sdk
    {
       
        #region 结构

        /// <summary>
        /// Layout of the frame info a decode callback receives through pFrameInfo; read it with
        /// Marshal.PtrToStructure, and keep the five int fields in this order since the native side
        /// fills them by position.
        /// </summary>
        public struct FRAME_INFO
        {
            public int nWidth;			//画面宽
            public int nHeight;			//画面高
            public int nStamp;			//时标信息
            public int nType;			//数据类型
            public int nFrameRate;		//编码时产生的图像帧率
        };
      

        #endregion

        #region  常量 音频解码类型

        //数据类型
        public const int T_AUDIO16 = 101;
        /// <summary>
        /// Values compared against FRAME_INFO.nType and the nType argument of the display callback
        /// to tell audio from the video pixel formats.
        /// </summary>
        public const int T_AUDIO8 = 100;
        public const int T_UYVY = 1;
        public const int T_YV12 = 3;
        public const int T_RGB32 = 7;
        #endregion
        #region 回调函数声明

        //解码回调函数
        public delegate void GVPlayDecCallBack(int nChannel, IntPtr pBuf, int nSize, IntPtr pFrameInfo, int nReserved1, int nReserved2);
        //文件播放结束回调函数
        public delegate void GVPlayFileRefCallBack(int nChannel, int pUser);
        //显示回调函数  
        public delegate void GVPlaySDKCallBack(int nChannel, IntPtr pBuf, int nSize, int nWidth, int nHeight, int nStamp, int nType, int nReserved);
        #endregion

        #region  API申明
        /// <summary>
        /// Bare file name, so the DLL is resolved through the normal Windows search path, unlike
        /// the PVG libraries, which use a relative subfolder.
        /// </summary>
        private const string DllName = "hvPlaySDK.dll";
        /// <summary>
        /// [函数说明]：用来初始化DirectDraw显示环境，在使用回放播放功能之前必须先调用此函数，
        /// 如果需要多路播放，则只需要调用一次即可，不需要调用多次
        /// [参	数]：
        /// hWnd，[In]当前使用的应用程序窗口句柄
        /// [返 回 值]：
        /// true：解码器初始化成功
        /// false：解码器初始化失败
        /// [备注]：无
        /// </summary>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_InitDDraw(IntPtr hWnd);

        /// <summary>
        /// [函数说明]:
        ///完成DirectDraw显示环境的清理退出
        /// [参	数]：
        /// 无
        /// [返 回 值]：
        ///true：成功
        ///false：失败
        ///[备注]：无
        /// </summary>
        [DllImport(DllName)]
        public static extern bool GVPlay_RealeseDDraw();


        /// <summary>
        /// [函数说明]:
        /// 用来打开GVX格式的文件
        /// [参	数]：
        /// In]当前播放的通道号
        /// sFileName，[In]录像文件全路径
        /// pFileHeadInfo, [Out]返回当前录像文件的描述信息
        /// [返 回 值]：
        /// true：打开成功
        /// false：打开失败
        /// [备注]：无
        /// </summary>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_OpenFile(int nChannel, [MarshalAs(UnmanagedType.LPStr)] string sFileName);

        /// <summary>
        /// [函数说明]:
        /// 关闭播放文件
        /// [参	数]：
        /// [In]hPlayChannel为OpenFile打开的句柄
        /// [返 回 值]：
        /// true：关闭成功
        /// false：关闭失败
        /// [备注]：无
        /// </summary>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_CloseFile(int nChannel);


        /// <summary>
        /// [函数说明]:
        /// 用来把OpenFile打开的录像文件播放到显示屏上
        /// [参	数]：
        /// [In]OpenFile打开的句柄
        /// [返 回 值]：
        /// true：操作成功
        /// false：操作失败
        ///[备注]：无
        /// </summary>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_Play(int nChannel, IntPtr hWnd);

        /// <summary>
        /// [函数说明]:
        /// 用来控制正常的录像播放或者暂停
        /// [参	数]：
        /// hPlayChannel,[In]通道号，从0开始
        /// isPause, [In]播放控制标识: true 暂停; false 继续播放。
        /// [返 回 值]：
        /// true：操作成功
        /// false：操作失败
        /// </summary>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_Pause(int nChannel, bool isPause);

        /// <summary>
        /// [函数说明]:
        ///用来设置快速回放
        /// [参	数]：
        /// hPlayChannel,[In]通道号，从0开始
        /// [返 回 值]：
        /// true：操作成功
        /// false：操作失败
        /// </summary>
        /// <returns></returns>
         [DllImport(DllName)]
        public static extern bool GVPlay_Fast(int nChannel);

        /// <summary>
        /// [函数说明]:
        /// 用来停止OpenFile打开的录像播放
        /// [参	数]：
        /// hPlayChannel,[In]通道号，从0开始
        /// [返 回 值]：
        /// true：操作成功
        /// false：操作失败
        /// </summary>
        /// <returns></returns>
         [DllImport(DllName)]
        public static extern bool GVPlay_Stop(int nChannel);

        /// <summary>
        /// [函数说明]:
        /// 用来设置录像文件播放结束通知
        /// [参	数]：
        /// hPlayChannel,[In]通道号，从0开始
        /// [In]用户定义消息的窗口句柄
        /// nMsg, [In]用户定义消息
        /// [返 回 值]：
        /// true：操作成功
        /// false：操作失败
        /// [备注]：无
        /// </summary>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_SetFileEndMsg(int nChannel, IntPtr hWnd, ushort nMsg);

        /// <summary>
        /// [函数说明]:
        /// 用来获取录像文件总时间 单位秒
        /// [参	数]：
        /// [In]OpenFile打开的句柄
        /// [返 回 值]：
        ///文件总时间
        ///[备注]：无
        /// </summary>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern uint GVPlay_GetFileTime(int nChannel);

        /// <summary>
        /// [函数说明]:
        /// 用来获取录像文件总长度
        /// [参	数]：
        /// [In]OpenFile打开的句柄
        /// [返 回 值]：
        /// 录像文件总长度
        /// [备注]：无
        /// </summary>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern uint GVPlay_GetFileTotalFrames(int nChannel);

        /// <summary>
        /// [函数说明]:
        /// 用来获取正常录像播放当前的帧率
        /// [参	数]：
        /// [In]hPlayChannel为OpenFile打开的句柄
        /// [返 回 值]：
        /// （帧每秒）
        /// 0：出错
        /// [备注]：无
        /// </summary>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern uint GVPlay_GetCurrentFrameRate(int nChannel);

        /// <summary>
        /// [函数说明]:
        /// 用来获取当前播放录像的帧数
        /// [参	数]：
        /// [In]OpenFile打开的句柄
        /// [返 回 值]：
        /// <当前录像的帧数
        /// [备注]：无
        /// </summary>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern uint GVPlay_GetCurrentFrameNum(int nChannel);

        /// <summary>
        /// [函数说明]:
        /// 用来重置当前播放录像的帧数(注意每秒25帧，多路需确定性能)
        /// [参	数]：
        /// [In]OpenFile打开的句柄
        /// [返 回 值]：
        /// TRUE： 重置成功
        ///FALSE：操作失败
        /// [备注]：无
        /// </summary>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern uint GVPlay_SetCurrentFrameNum(int nChannel, int frameNum);


        /// <summary>
        /// The native side keeps only a function pointer, so the caller must hold a reference to
        /// the delegate for as long as the channel can call back; if the GC collects it, the next
        /// callback crashes the process.
        /// </summary>
        [DllImport(DllName)]
        public static extern bool GVPlay_SetDisplayCallBack(
            int nChannel,
            GVPlaySDKCallBack proc
            );

        /// <summary>
        /// Same lifetime rule as the display callback: keep the delegate referenced until the
        /// channel is closed.
        /// </summary>
        [DllImport(DllName)]
        public static extern bool GVPlay_SetDecCallBack(
            int nChannel,
            GVPlayDecCallBack proc
            );

        /// <summary>
        /// pUser is passed back unchanged as the second argument of GVPlayFileRefCallBack, and it
        /// is an int, so it cannot carry a 64-bit pointer.
        /// </summary>
        [DllImport(DllName)]
        public static extern bool GVPlay_SetFileRefCallBack(
             int nChannel,
             GVPlayFileRefCallBack proc,
             int pUser
             );

        /// <summary>
        /// [函数说明]:
        /// 用来设置正常录像播放位置
        /// [参	数]：
        /// [In]OpenFile打开的句柄
        /// [返 回 值]：
        /// TRUE： 重置成功
        ///FALSE：操作失败
        /// [备注]：无
        /// </summary>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_SetPlayPos(int nChannel, float fRelativePos);
        /// <summary>
        /// [函数说明]:
        /// 用来设置正常录像播放时间位置
        /// [参	数]：
        /// [In]OpenFile打开的句柄
        /// [返 回 值]：
        /// TRUE： 重置成功
        ///FALSE：操作失败
        /// [备注]：无
        /// </summary>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool GVPlay_SetPlayedTime(int nChannel, uint time);

        /// <summary>
        /// [函数说明]:
        /// 用来获取正常录像播放当前的时间位置
        /// [参	数]：
        /// [In]hPlayChannel为OpenFile打开的句柄
        /// [返 回 值]：
        /// 当前录像播放实际时间（秒）
        /// 0：出错
        /// [备注]：无
        /// </summary>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern int GVPlay_GetPlayedTime(int nChannel);
        /// <summary>
        /// [函数说明]:
        /// 用来获取正常录像播放当前的时间
        /// [参	数]：
        /// [In]hPlayChannel为OpenFile打开的句柄
        /// [返 回 值]：
        /// 当前时间(毫秒)
        /// [备注]：无
        /// </summary>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern int GVPlay_GetPlayedTimeEx(int nChannel);


        /// <summary>
        /// On input pSize should hold the length of pBuffer; the library reports the filled size
        /// back through the same ref.
        /// </summary>
        [DllImport(DllName)]
        public static extern bool GVPlay_GetRefValue(
            int nChannel,
            byte[] pBuffer,
            ref uint pSize
            );

        /// <summary>
        /// Takes a buffer in the form GVPlay_GetRefValue returns, so the two are used as a pair.
        /// </summary>
        [DllImport(DllName)]
        public static extern bool GVPlay_SetRefValue(
           int nChannel,
           byte[] pBuffer,
           uint pSize
           );


        #endregion
    }

    
}
