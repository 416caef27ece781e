using System;

namespace Soft.SDK
{
    /// <summary>
    /// PcmSoundCtrl.dll 声音
    /// </summary>
    public class PcmSoundCtrl
    {
        /// <summary>
        /// The members are implicitly numbered 0 to 7 in declaration order, so inserting one shifts
        /// every later code.
        /// </summary>
        public enum PSC_ERROR_CODE
        {
            PSC_ERR_OK = 0,     //!< 成功
            PSC_ERR_FALSE,      //!< 失败
            PSC_ERR_OBJECT_NULL,    //!< 对象为空
            PSC_ERR_INIT_SOUND, //!< 初始化声卡失败
            PSC_ERR_RELESE_SOUND,   //!< 释放声卡失败
            PSC_ERR_OPEN_SOUND, //!< 打开声卡失败
            PSC_ERR_CLOSE_SOUND,    //!< 关闭声卡失败
            PSC_ERR_PLAY_SOUND, //!< 播放失败

        };


        /// <summary>
        /// This relative path is resolved against the process's DLL search locations, so the
        /// SDK\Audio folder must sit under one of them.
        /// </summary>
        private const string DllName = @"SDK\Audio\PcmSoundCtrl.dll";

        /// <summary>
        /// 1、初始化声卡
        /// </summary>
        /// <param name="str">需要显示的字符串 由于sdk接口传入有问题float *val 传空值</param>
        /// <param name="value">选中的值</param>
        /// <returns>返回值 0 为成功，1 失败</returns>
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "PSC_Initialize")]
        public static extern int PSC_Initialize(string str, int value);

        /// <summary>
        /// 2、释放声卡；当初始化成功后，播放完成后一定要调用释放，否则退出会出现问题
        /// </summary>
        /// <returns>返回值 0 为成功，1 失败</returns>
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "PSC_Release")]
        public static extern int PSC_Release();

        /// <summary>
        /// 3、打开声音设备
        /// </summary>
        /// <param name="instance">声音对象的地址</param>
        /// <param name="nChannels">wav文件的通道</param>
        /// <param name="nSamplesPerSec">wav文件的速率</param>
        /// <param name="wBitsPerSample">wav文件的大小</param>
        /// <returns>返回值 0 为成功，1 失败，3 对象为空</returns>
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "PSC_OpenSound")]
        public static extern int PSC_OpenSound(ref int instance, ushort nChannels, ushort nSamplesPerSec,             ushort wBitsPerSample);

         /// <summary>
         /// 4、关闭声音设备
         /// </summary>
         /// <param name="instance">声音对象的地址</param>
         /// <returns>返回值 0 为成功，1 关闭声卡失败</returns>
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "PSC_CloseSound")]
        public static extern int PSC_CloseSound(int instance);

        /// <summary>
        /// 5、播放
        /// </summary>
        /// <param name="instance">声音对象的地址</param>
        /// <param name="buf">流数据指针</param>
        /// <param name="nSize">数据流大小</param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport(DllName, EntryPoint = "PSC_PlaySound")]
        public static extern int PSC_PlaySound(int instance, IntPtr buf, uint nSize);
    }
}
