/*
 * Declares P/Invoke bindings to the native DVR_NET_SDK.dll for initialisation, login, device
 * messages, live view, recording search, download and playback, plus the callback delegates and
 * structs whose field order must match the native memory layout. The int returned by TWNetLogin is
 * the user id that the search, download, live and playback calls take as input. Those calls return
 * their own int handles, which go to the matching next, position, control, stop or close
 * functions. Success is reported through bool or int results, and TWNetGetLastError gives the
 * error code of the last operation.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace Soft.SDK
{
    /// <summary>
    /// 获取vbb文件的帮助类
    /// </summary>
    public class ZalnoDexNetSdk
    {
        public const int NET_SDK_FILE_SUCCESS = 85;
        public const int NET_SDK_OPERNOTFINISH = 39;
        /// <summary>
        /// Sets the byte length of the fixed name buffer in DD_CHANNEL_CONFIG, so the struct size
        /// depends on this value.
        /// </summary>
        public const int DD_MAX_CAMERA_NAME_BUF_LEN = 132;
        public const int DD_CONFIG_ITEM_CHNN_CONFIG = 0x301;

        /// <summary>
        /// When one of these delegates is passed to native code, the function pointer works only
        /// while the delegate object stays alive; keep a reference, such as in a field, for as long
        /// as the library may call back, or a garbage collection can leave it with a dangling
        /// pointer.
        /// </summary>
        public delegate bool TWNetMessageCallBack(int command, int dvrIp, string pData, uint dataLen, IntPtr user);
        public delegate void EXCEPTION_CALLBACK(int dwType, int lUserID, int lHandle, IntPtr user);
        public delegate void TWNetRealDataCallBack(int realHandle, IntPtr pData, uint dataLen, IntPtr user);

        #region 服务器交互代码

        /// <summary>
        /// Every import below binds to this library name; the runtime loads it on the first call,
        /// so a missing DLL or export fails then, not at startup.
        /// </summary>
        const string DllName = "DVR_NET_SDK.dll";

        /// <summary>
        /// 初始化
        /// </summary>

        [DllImport(DllName, EntryPoint = "NET_SDK_Init")]
        public static extern bool TWNetDvrInit();

        /// <summary>
        /// 登录
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_Login")]
        public static extern int TWNetLogin(string dvrIp, ushort dvrPort, string userName, string passWord, IntPtr deviceInfo);

        /// <summary>
        /// This overload uses the same native export but lets the runtime marshal a
        /// NET_SDK_DEVICEINFO by reference, so the library can fill it in; the IntPtr overload
        /// above lets callers pass unmanaged memory or IntPtr.Zero instead.
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_Login")]
        public static extern int TWNetLogin(string dvrIp, ushort dvrPort, string userName, string passWord, ref NET_SDK_DEVICEINFO deviceInfo);

        /// <summary>
        /// 登出
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_Logout")]
        public static extern bool TWNetLogout(int userId);

        /// <summary>
        /// 设置接收设备状态和报警信息
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_SetDVRMessageCallBack")]
        public static extern bool TWNetSetDVRMessageCallBack(TWNetMessageCallBack proc, IntPtr user);
        /// <summary>
        /// 设置接收SDK内部异常的信息
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_SetSDKMessageCallBack")]
        public static extern bool NET_SDK_SetSDKMessageCallBack(int nMsg, IntPtr hWnd,
          EXCEPTION_CALLBACK fExceptionCallBack, IntPtr pUser);


        /// <summary>
        /// 清理
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_Cleanup")]
        public static extern bool TWNetDvrCleanup();

        /// <summary>
        /// 设置登录连接服务器的等待时间和尝试次数
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_SetConnectTime")]
        public static extern bool TWNetSetConnectTime(uint waitTime, uint tryTimes);

        /// <summary>
        /// 回放抓图的图片路径和文件名
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_PlayBackCaptureFile")]
        public static extern bool TWNetPlayBackCaptureFile(int lPlayHandle, string sFileName);

        /// <summary>
        /// 获取DVR的配置信息
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_GetDVRConfig")]
        public static extern bool TWNetGetDvrConfig(int lUserID, uint command, int lChannel, IntPtr cfg, uint length, ref uint returnBytes, bool flag);

        /// <summary>
        /// 开启通道监视和接收数据回调
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_LivePlay")]
        public static extern int TWNetRealPlay(int userId, IntPtr clientInfo, TWNetRealDataCallBack realdataCallBack, IntPtr client);

        /// <summary>
        /// 关闭通道监视
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_StopLivePlay")]
        public static extern bool TWNeStopRealPlay(int realHandle);


        /// <summary>
        /// SDK查找录像文件
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_FindFile")]
        public static extern int TWNetFindFile(int userId, int channel, ref DD_TIME startTime, ref DD_TIME stopTime);

        /// <summary>
        /// Has the same parameters as TWNetFindFile but binds to a different export name in the
        /// same library, resolved when it is first called.
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_DVR_FindFileByCard")]
        public static extern int HikNetFindFileByCard(int userId, int channel, ref DD_TIME startTime, ref DD_TIME stopTime);

        /// <summary>
        /// SDK返回录像文件信息
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_FindNextFile")]
        public static extern int TWNetFindNextFile(int lFindHandle, ref NET_SDK_REC_FILE lpFindData);

        /// <summary>
        /// 关闭文件查询句柄
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_FindClose")]
        public static extern bool TWNetFindClose(int lFindHandle);

        /// <summary>
        /// 按时间下载录像文件.
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_GetFileByTime")]
        public static extern int TWNetGetFileByTime(int userId, int channel, ref DD_TIME startTime, ref DD_TIME endTime, string saveFileName);

        /// <summary>
        /// 停止下载录像文件.
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_StopGetFile")]
        public static extern bool TWNetStopGetFile(int lFileHandle);

        /// <summary>
        /// 取下载文件进度
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_GetDownloadPos")]
        public static extern int TWNetGetDownloadPos(int lFileHandle);

        /// <summary>
        /// 通过时间回放
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_PlayBackByTime")]
        public static extern int TWNetPlayBackByTime(int userId, int[] channel, int channelNum, ref DD_TIME startTime, ref DD_TIME endTime, IntPtr[] hwn);

        /// <summary>
        /// 回放控制
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_PlayBackControl")]
        public static extern bool TWNetPlayBackControl(int lPlayHandle, uint controlCode, int dwInValue, ref int lpOutValue);

        /// <summary>
        /// 停止回放
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_StopPlayBack")]
        public static extern bool TWNetStopPlayBack(int lPlayHandle);

        /// <summary>
        /// 返回最后操作的错误码
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_SDK_GetLastError")]
        public static extern int TWNetGetLastError();

        #endregion

        #region 其他参数

        /// <summary>
        /// No StructLayout attribute is given, so C# uses sequential layout; every field, including
        /// the private ones, takes up space in the marshalled block. Adding, removing or reordering
        /// a field shifts all later offsets against the native struct. The fixed buffers need the
        /// project to compile with unsafe code.
        /// </summary>
        public struct NET_SDK_DEVICEINFO
        {
            public int localVideoInputNum;//DVR本地视频输入通道个数
            int audioInputNum;//DVR语音输入通道个数
            int sensorInputNum;//DVR报警输入个数
            int sensorOutputNum;//DVR报警输出个数
            uint displayResolutionMask;//显示分辨率掩码，按位表示VGA各种分辨率
            int videoOuputNum;//DVR视频输出个数
            int netVideoOutputNum;//DVR网络视频输出个数
            /// <summary>
            /// Only this count and localVideoInputNum are public, so these two are the only fields
            /// other code can read after login.
            /// </summary>
            public int netVideoInputNum;//DVR网络视频输入的个数
            int IVSNum;//每POD支持的智能分析路数
            int presetNumOneCH;//每个通道支持的预设点数量
            int cruiseNumOneCH;//每个通道支持的巡航线条数
            int presetNumOneCruise;//每个巡航支持的预设点个数
            int trackNumOneCH;//每个通道支持的轨迹条数
            int userNum;//支持的用户数
            int netClientNum;//DVR总共支持的最大网络客户端数量
            int netFirstStreamNum;//DVR最大主码流传输通道数量
            int deviceType;//DVR设备型号
            int doblueStream;//是否支持双码流,0不支持1支持
            int audioStream;//是否支持音频独立传输0不支持1支持
            int talkAudio;//语音对讲类型
            int bPasswordCheck;//登录时是否校验密码0不需要1需要	
            int defBrightness; //默认亮度		
            int defContrast;  //默认对比度	
            int defSaturation;  //默认饱和度	
            int defHue; //默认色度	
            ushort videoInputNum;
            ushort deviceID; //设备ID用于WIFI设备中搜索
            uint videoFormat;
            /// <summary>
            /// Each fixed buffer is stored inline in the struct, not as a reference, so its element
            /// count adds directly to the struct size.
            /// </summary>
            unsafe fixed uint function[8];//可用功能模块掩码
            uint deviceIP;//网卡的IP地址，32bit整数
            unsafe fixed int uintdeviceMAC[8];//网卡物理地址
            uint buildDate;//编译日期年/月/日
            uint buildTime;//编译时间时：分：秒
            unsafe fixed char deviceName[36];
            unsafe fixed char firmwareVersion[36];//固件版本
            unsafe fixed char kernelVersion[64];//内核版本号	
            unsafe fixed char hardwareVersion[36]; //硬件版本	
            unsafe fixed char MCUVersion[36];//单片机版本	
        }

        /// <summary>
        /// 摄像头名称
        /// </summary>
        public struct DD_CHANNEL_CONFIG
        {
            /// <summary>
            /// Lives in a struct that has fixed buffers, so it is meant to be filled through an
            /// IntPtr block such as the cfg argument of TWNetGetDvrConfig, with a length that
            /// matches the struct size.
            /// </summary>
            public int iSize;
            public int hide;
            /// <summary>
            /// Holds raw bytes with no string conversion; reading it as text needs an unsafe copy
            /// from the fixed buffer.
            /// </summary>
            public unsafe fixed byte name[DD_MAX_CAMERA_NAME_BUF_LEN];
        };


        #endregion

        /// <summary>
        /// TWNetRealPlay takes this struct as an IntPtr, so it has to be copied into unmanaged
        /// memory first, and that memory freed by the caller afterwards.
        /// </summary>
        public struct NET_SDK_CLIENTINFO
        {
            public int channel;//Channel Number
            public int streamType;//Stream Type
            public IntPtr playWnd;//播放窗口的句柄，为NULL表示不显示图象但仍然接收数据
        }

        #region 读取文件相关结构体
        /// <summary>
        /// With sequential layout, the six byte fields take offsets 0 to 5 and year sits at offset
        /// 6, so the struct is 8 bytes. To set 13:05:00, use hour = 13, minute = 5 and second = 0.
        /// </summary>
        public struct DD_TIME
        {
            public byte second;
            public byte minute;
            public byte hour;
            public byte wday;
            public byte mday;
            public byte month;
            public ushort year;
        }


        /// <summary>
        /// Three uints (12 bytes), then two DD_TIME values (16), then three uints (12), give 40
        /// bytes. TWNetFindNextFile overwrites the whole struct through ref on each call.
        /// </summary>
        public struct NET_SDK_REC_FILE
        {
            public uint channel; //channel num[0  31]
            public uint locked;  //lock flag[0   no lock,1  lock]
            public DD_TIME startTime; //start time
            public DD_TIME stopTime;  //stop time
            public uint dwRecType; //enumError define
            public uint dwPartion; //enumPartionType
            /// <summary>
            /// Kept in the record returned by the file search, so it stays with the channel and
            /// times when the file is later handled.
            /// </summary>
            public uint dwFileIndex;//file index for download
        }
        #endregion

        #region 回放 相关结构体

        /// <summary>
        /// To use it, cast a member to uint and pass it as controlCode to TWNetPlayBackControl.
        /// </summary>
        public enum NET_SDK_PLAYCTRL_TYPE
        {
            NET_SDK_PLAYCTRL_PAUSE = 0,//0暂停
            NET_SDK_PLAYCTRL_FF = 1,//快速播放
            NET_SDK_PLAYCTRL_REW = 2,//慢速播放
            NET_SDK_PLAYCTRL_RESUME = 3,//恢复
            NET_SDK_PLAYCTRL_STOP = 4,//停止
            NET_SDK_PLAYCTRL_FRAME = 5,//单帧进
            NET_SDK_PLAYCTRL_NORMAL = 6,//正常
            NET_SDK_PLAYCTRL_STARTAUDIO = 7,//开启声音:失效，用NET_SDK_PLAYCTRL_AUDIOVOLUME
            NET_SDK_PLAYCTRL_STOPAUDIO = 8,//关闭声音：失效，用NET_SDK_PLAYCTRL_AUDIOVOLUME
            /// <summary>
            /// Has no explicit value, so C# numbers it one past STOPAUDIO, giving 9, and SETPOS
            /// below gets 10; inserting a member above would shift both.
            /// </summary>
            NET_SDK_PLAYCTRL_AUDIOVOLUME,//设置音量(0-100)
            NET_SDK_PLAYCTRL_SETPOS,//速度0(1-9)
        }



        #endregion

    }
}
