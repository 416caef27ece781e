using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    /// <summary>
    /// Each playback uses a port obtained from the native player; the calls below take that port
    /// number.
    /// </summary>
    public class ZLPlayer
    {

        /// <summary>
        /// Relative path, so the native library is resolved against the process's DLL search
        /// directory.
        /// </summary>
        const string DllName = "ZLNetSdk\\zlplaysdk.dll";

        /// <summary>
        /// 获取播放器空闲通道
        /// </summary>
        /// <param name="Port"></param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool ZLPLAY_GetFreePort(ref int Port);

        /// <summary>
        /// 打开播放文件
        /// </summary>
        /// <param name="port"></param>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool ZLPLAY_OpenFile(int port, string sFileName);

        /// <summary>
        /// 播放
        /// </summary>
        /// <param name="Port"></param>
        /// <param name="hWnd"></param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool ZLPLAY_Play(int Port, IntPtr hWnd);

        /// <summary>
        /// 停止播放
        /// </summary>
        /// <param name="Port">播放通道</param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool ZLPLAY_Stop(int Port);

        /// <summary>
        /// 关闭文件
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool ZLPLAY_CloseFile(int port);

        /// <summary>
        /// 释放通道
        /// </summary>
        /// <param name="Port">创建播放的通道</param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool ZLPLAY_ReleasePort(int Port);

        /// <summary>
        /// 暂停播放
        /// </summary>
        /// <param name="Port">播放的通道</param>
        /// <param name="pause">True暂停，False恢复播放</param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool ZLPLAY_Pause(int Port, bool pause);

        /// <summary>
        /// 获取文件时间
        /// </summary>
        /// <param name="Port">播放的通道</param>
        /// <returns>单位ms，失败返回-1</returns>
        [DllImport(DllName)]
        public static extern int ZLPLAY_GetFileTime(int Port);

        /// <summary>
        /// 获取当前时间
        /// </summary>
        /// <param name="Port">播放的通道</param>
        /// <returns>单位ms，失败返回-1</returns>
        [DllImport(DllName)]
        public static extern int ZLPLAY_GetPlayedTime(int Port);

        /// <summary>
        /// 设置播放位置
        /// </summary>
        /// <param name="Port">播放的通道</param>
        /// <param name="pos">位置0后面</param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool ZLPLAY_SetPlayPos(int Port, float pos);

        /// <summary>
        /// 获取当前播放widht,height
        /// </summary>
        /// <param name="Port">通道</param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern bool ZLPLAY_GetPictureSize(int Port, out int width, out int height);
    }
}
