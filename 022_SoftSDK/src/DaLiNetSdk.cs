using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    /// <summary>
    /// Managed P/Invoke surface for the native recorder library; every entry point, callback and
    /// struct here must match the native signatures and layouts exactly, because a mismatch
    /// corrupts the stack or reads the wrong bytes.
    /// </summary>
    public class DaLiNetSdk
    {
        #region 常量及枚举

        /// <summary>
        /// The length constants size the fixed inline arrays in the structs below, so changing one
        /// shifts every field after that array in the native layout.
        /// </summary>
        public const int NAME_LEN = 32;                 //用户名长度
        public const int PASSWD_LEN = 16;               //密码长度
        public const int SERIALNO_LEN = 48;             //序列号长度

        public const int MACADDR_LEN = 6;				//mac地址长度
        public const int MAX_ETHERNET = 2;			    //2个以太网口

        public const int PATHNAME_LEN = 128;			//路径长度
        public const int MAX_CHANNUM = 16;			    //最大通道数
        public const int MAX_ALARMOUT = 4;			    //最大报警输出数

        public const int MAX_TIMESEGMENT = 4;			//最多4个时间段

        public const int MAX_PRESET = 128;			    //最多支持的云台预置点数
        public const int MAX_DAYS = 7;				    //每周天数

        public const int PHONENUMBER_LEN = 32;		    //电话号码的长度

        public const int MAX_DISKNUM = 8;				//8块

        public const int MAX_WINDOW = 16;				//一路最多16个窗口

        public const int MAX_VGA = 1;					//VGA个数

        public const int MAX_USERNUM = 16;			    //16个用户

        public const int MAX_EXCEPTIONNUM = 16;		    //异常数

        public const int MAX_LINK = 6;				    //如果一录一放，则一个视频通道有两个link

        public const int MAX_ALARMIN = 16;			    //最大报警输入个数

        public const int MAX_VIDEOOUT = 2;			    //最大回显个数

        public const int MAX_NAMELEN = 16;			    //DVR本地登陆名

        public const int MAX_RIGHT = 32;			    //设备支持的权限（1-12表示本地权限，13-32表示远程权限）

        public const int CARDNUM_LEN = 20;			    //卡号长度

        public const int MAX_SHELTERNUM = 4;			//视频遮挡最大个数
        public const int MAX_DECPOOLNUM = 4;			//解码池个数
        public const int MAX_DECNUM = 4;				//最大解码路数
        public const int MAX_TRANSPARENTNUM = 2;		//前面板透明通道
        public const int MAX_STRINGNUM = 4;			    //OSD字符行数
        public const int MAX_AUXOUT = 4;                //最大辅助输出个数
        public const int MAX_CHANNUM_EX = 32;			//支持32路视频

        /// <summary>
        /// Player state codes are plain integers that the wrapper never passes to the native
        /// library; they only label what a player window is currently doing.
        /// </summary>
        public const int PLAYER_STATE_NONE = 0;
        public const int PLAYER_STATE_MONITOR = 1;
        public const int PLAYER_STATE_PLAYBACK = 2;
        public const int PLAYER_STATE_PLAYBACKBYTIME = 3;
        public const int PLAYER_STATE_PLAYFILE = 4;
        public const int PLAYER_STATE_PLAYUSBFILE = 5;

        /// <summary>
        /// Command codes for NET_DLDVR_GetDVRConfig; code 3 pairs with the NET_DLDVR_GetDVRPIC
        /// overload, which fills NET_DLDVR_PICCFG directly.
        /// </summary>
        public const int NET_DLDVR_GET_DEVICECFG = 1;
        public const int NET_DLDVR_GET_PICCFG = 3;
        public const int NET_DLDVR_GET_TIMECFG = 10;

        /// <summary>
        /// Control codes passed as controlCode to NET_DLDVR_PlayBackControl; the values are not
        /// contiguous, with 18 and 19 unused, so a code cannot be derived by counting.
        /// </summary>
        public const int NET_DLDVR_PLAYSTART = 1;
        public const int NET_DLDVR_PLAYSTOP = 2;
        public const int NET_DLDVR_PLAYPAUSE = 3;		//暂停
        public const int NET_DLDVR_PLAYRESTART = 4;	    //暂停后恢复播放
        public const int NET_DLDVR_PLAYFAST = 5;		//快放
        public const int NET_DLDVR_PLAYSLOW = 6;		//慢放
        public const int NET_DLDVR_PLAYNORMAL = 7;		//正常速度播放
        public const int NET_DLDVR_PLAYFRAME = 8;		//单帧播放
        public const int NET_DLDVR_PLAYSTARTAUDIO = 9;	//打开伴音
        public const int NET_DLDVR_PLAYSTOPAUDIO = 10;	//关闭伴音
        public const int NET_DLDVR_PLAYAUDIOVOLUME = 11;//调节音量
        public const int NET_DLDVR_PLAYSETPOS = 12;	    //改变文件回放的进度
        public const int NET_DLDVR_PLAYGETPOS = 13;	    //获取文件回放的进度
        public const int NET_DLDVR_PLAYGETTIME = 14;	//获取当前已经播放的时间
        public const int NET_DLDVR_PLAYGETFRAME = 15;	//获取当前已经播放的帧数
        public const int NET_DLDVR_GETTOTALFRAMES = 16;	//获取当前播放文件总的帧数
        public const int NET_DLDVR_GETTOTALTIME = 17;	//获取当前播放文件总的时间
        public const int NET_DLDVR_THROWBFRAME = 20;	//丢B帧
        public const int NET_DLDVR_GETPLAYAUDIOVOLUME = 21;//获取音量
        public const int NET_DLDVR_PLAY_DOUBLESPEED = 22;	//2倍速放
        public const int NET_DLDVR_PLAY_HALFSPEED = 23;	//1/2倍速放
        /// <summary>
        /// Only valid for playback opened by time; a handle from playback by file name is not a
        /// valid target for this code.
        /// </summary>
        public const int NET_DLDVR_PLAY_SETPOS_BYTIME = 24;	//设置回放文件位置(只能用于基于时间搜索的文件)
        public const int NET_DLDVR_PLAY_OCTUPLESPEED = 25;	//8倍速放
        public const int NET_DLDVR_PLAY_SIXTEENSPEED = 26;	//16倍速放
        public const int NET_DLDVR_PLAY_32SPEED = 27;		//32倍速放


        /// <summary>
        /// Result codes from the file search calls; zero means a record was returned, and the
        /// negative values are sentinels, not counts.
        /// </summary>
        public const int NET_DLDVR_ERROR_FINDFILE_SUCCESS = 0;
        public const int NET_DLDVR_ERROR_FILE_NOFIND = -1001;
        public const int NET_DLDVR_ERROR_ISFINDING = -1002;
        /// <summary>
        /// Ends a NET_DLDVR_FindNextFile loop normally, as opposed to -1004, which is an error;
        /// either way the search handle still goes to NET_DLDVR_FindClose.
        /// </summary>
        public const int NET_DLDVR_ERROR_NOMOREFILE = -1003;
        public const int NET_DLDVR_ERROR_FILE_EXCEPTION = -1004;
        public const int NET_DLDVR_ERROR_NO_PLAYSPACE = -1005;
        public const int NET_DLDVR_ERROR_NO_POTENCE = -1006;


        /// <summary>
        /// Message command value delivered to DLNetMessageCallBack when the recorder reports an
        /// exception.
        /// </summary>
        public const int EXCEPTION_NOTIFY = 0x1900;			//DVR异常通知


        /// <summary>
        /// 网络SDK
        /// </summary>
        private const string DllName = "DaLiSdk\\NetSDK.dll";

        #endregion

        #region 方法及回调函数
       
        /// <summary>
        /// 初始化网络sdk
        /// </summary>
        /// <returns>允许成功</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern bool NET_DLDVR_Init();

        /// <summary>
        /// 释放sdk
        /// </summary>
        /// <returns>允许成功</returns>
        [DllImport(DllName)]
        public static extern bool
            NET_DLDVR_Cleanup();

        /// <summary>
        /// 设置网络消息回掉函数
        /// </summary>
        /// <param name="proc">回调函数实现</param>
        /// <returns>允许成功</returns>
        [DllImport(DllName)]
        public static extern bool
            NET_DLDVR_SetDVRMessCallBack(DLNetMessageCallBack proc);

        /// <summary>
        /// 设置网络超时时间及重连次数
        /// </summary>
        /// <param name="waitTime">等待时间 单位ms</param>
        /// <param name="tryTimes">尝试重连的次数</param>
        /// <returns>允许成功</returns>
        [DllImport(DllName)]
        public static extern bool
            NET_DLDVR_SetConnectTime(uint waitTime, uint tryTimes);

        /// <summary>
        /// 获取错误代码
        /// </summary>
        /// <returns>错误代码</returns>
        [DllImport(DllName)]
        public static extern uint
            NET_DLDVR_GetLastError();

        /// <summary>
        /// 向指定的服务端注册身份
        /// </summary>
        /// <param name="sDVRIP">服务器的IP地址，目前仅支持IPV4标准</param>
        /// <param name="wDVRPort">服务端侦听的端口</param> 
        /// <param name="sUserName">用户名</param>
        /// <param name="sPassword">用户密码</param>
        /// <param name="lpDeviceInfo">用于返回服务端的端口信息</param>
        /// <returns>大于0注册成功返回客户端的ID，作为其他接口的参数；等于-1表示失败</returns>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int
            NET_DLDVR_Login(string sDVRIP,
                    ushort wDVRPort,
                    string sUserName,
                    string sPassword,
                    ref NET_DLDVR_DEVICEINFO lpDeviceInfo);

        /// <summary>
        /// 注销用户相应信息
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <returns>是否成功</returns>
        [DllImport(DllName)]
        public static extern bool
            NET_DLDVR_Logout(int userID);

        /// <summary>
        /// 打开服务端指定的通道
        /// </summary>
        /// <param name="userId">Soft.SDK.DaLiNetSdk.NET_DLDVR_Login登陆成功的返回值</param>
        /// <param name="clientInfo">客户端信息，可设置窗口，并指定播放的通道</param>
        /// <returns>成功返回realHandle，大于0，失败返回-1</returns>
        [DllImport(DllName)]
        public static extern int
            NET_DLDVR_RealPlay(int userId, IntPtr clientInfo);

        /// <summary>
        /// 终止实时监视
        /// </summary>
        /// <param name="realHandle">NET_DLDVR_RealPlay成功返回的实时监视对应realHandle</param>
        /// <returns>成功返回true,失败返回false</returns>
        [DllImport(DllName)]
        public static extern bool
            NET_DLDVR_StopRealPlay(int realHandle);

        /// <summary>
        /// 设置实时监视数据回调函数
        /// </summary>
        /// <param name="realHandle">NET_DLDVR_RealPlay成功返回的实时监视对应realHandle</param>
        /// <param name="proc">回调函数实现</param>
        /// <param name="user">用户数据</param>
        /// <returns>成功返回true,失败返回false</returns>
        [DllImport(DllName)]
        public static extern bool
            NET_DLDVR_SetRealDataCallBack(int realHandle, DLNetRealDataCallBack proc, uint user);

        /// <summary>
        /// 本地抓图
        /// </summary>
        /// <param name="lPlayHandle">NET_DLDVR_RealPlay成功返回的实时监视对应realHandle</param>
        /// <param name="sFileName">图片文件名</param>
        /// <returns>成功返回true,失败返回false</returns>
        [DllImport(DllName)]
        public static extern bool
            NET_DLDVR_CapturePicture(int lPlayHandle, string sFileName);

        /// <summary>
        /// 云台控制-讲解代码部分
        /// </summary>
        /// <param name="lUserID">登录返回ID</param>
        /// <param name="lChannel">指定通道</param>
        /// <param name="dwPTZCommand">控制</param>
        /// <param name="dwStop">停止</param>
        /// <returns>成功返回true,失败返回false</returns>
        [DllImport(DllName)]
        public static extern bool
            NET_DLDVR_PTZControl_Other(int lUserID, int lChannel, int dwPTZCommand, uint dwStop);

        /// <summary>
        /// 云台预置点控制-讲解代码部分
        /// </summary>
        /// <param name="lUserID">登录返回ID</param>
        /// <param name="lChannel">指定通道</param>
        /// <param name="dwPTZPresetCmd">云台控制命令,见宏定义</param>
        /// <param name="dwPresetIndex">预置位号</param>
        /// <returns>成功返回true,失败返回false</returns>
        [DllImport(DllName)]
        public static extern bool
            NET_DLDVR_PTZPreset_Other(int lUserID, int lChannel, int dwPTZCommand, uint dwPresetIndex);

        /// <summary>
        /// 云台控制扩展-讲解代码部分
        /// </summary>
        /// <param name="lUserID">登录返回ID</param>
        /// <param name="lChannel">指定通道</param>
        /// <param name="dwPTZCommand">控制</param>
        /// <param name="dwStop">停止</param>
        /// <param name="speed">云台速度 ：0:表示转动;1:表示停止;2-8:表示速度值</param>
        /// <returns>成功返回true,失败返回false</returns>
        [DllImport(DllName)]
        public static extern bool
            NET_DLDVR_PTZControlWithSpeed_Other(int lUserID, int lChannel, int dwPTZCommand, uint dwStop, uint speed);

        /// <summary>
        /// The buffer is passed as IntPtr, so the native side writes into the memory it points to;
        /// the caller allocates that memory with at least bufferSize bytes.
        /// </summary>
        [DllImport(DllName)]
        public static extern bool
            NET_DLDVR_GetDVRConfig(int userID, uint dwCommand, int channel, IntPtr buffer, ref int bufferSize, ref int lpBytesReturned);

        /// <summary>
        /// Same native export bound a second time with a typed struct, so the marshaller copies the
        /// picture settings straight into NET_DLDVR_PICCFG; call Init on the struct first so its
        /// fixed arrays have the declared sizes.
        /// </summary>
        [DllImport(DllName, EntryPoint = "NET_DLDVR_GetDVRConfig")]
        public static extern bool
            NET_DLDVR_GetDVRPIC(int userID, uint dwCommand, int channel, ref NET_DLDVR_PICCFG buffer, ref int bufferSize, ref int lpBytesReturned);

        #endregion

        #region 回调函数


        /// <summary>
        /// 网络消息回调函数
        /// </summary>
        /// <param name="command">设备结果信息标识</param>
        /// <param name="dvrIp">设备IP</param>
        /// <param name="pData">具体内容</param>
        /// <param name="dataLen">pData的长度</param>
        /// <returns>允许成功</returns>
        public delegate bool DLNetMessageCallBack(int command, string dvrIp, string pData, uint dataLen);

        /// <summary>
        /// 实时视频数据回调
        /// </summary>
        /// <param name="realHandle">对应的实时监视</param>
        /// <param name="dataType">数据类型,目前支持的数据类型有 推送PS流:307</param>
        /// <param name="pData">数据缓冲区-这是指示而且，使用IntPtr在dll接口才可读取信息</param>
        /// <param name="dataLen">数据缓冲区大小</param>
        /// <param name="user">用户数据</param>
        public delegate void DLNetRealDataCallBack(int realHandle, uint dataType, IntPtr pData, uint dataLen, int error, uint user);
        
        /// <summary>
        /// 实时视频数据回调
        /// </summary>
        /// <param name="lPlayHandle">对应的实时监视</param>
        /// <param name="dwDataType">数据类型,目前支持的数据类型有 0,1,2 PSMP4数据,3原始数据</param>
        /// <param name="pBuffer">数据缓冲区-这是指示而且，使用IntPtr在dll接口才可读取信息</param>
        /// <param name="dwBufSize">数据缓冲区大小</param>
        /// <param name="nFrameType">帧类型</param>
        /// <param name="nFrameRate">帧率</param>
        /// <param name="nWidth">图像宽</param>
        /// <param name="nHeight">图像高</param>
        /// <param name="pTime">时间</param>
        /// <param name="user">用户数据</param>
        public delegate void DLRealDataCallBack_EX(int playHandle, uint dataType, IntPtr pData, uint dataLen, int frameType, int frameRate, uint width, uint height, IntPtr time, uint user);


        #endregion

        #region //预览参数

        /// <summary>
        /// 客户端连接设备参数结构体
        /// </summary>
        public struct NET_DLDVR_CLIENTINFO
        {
            /// <summary>
            /// Channel number to open; the field order and widths are the native layout, and the
            /// struct is passed to NET_DLDVR_RealPlay as an IntPtr, so it has to be marshalled to
            /// unmanaged memory that stays alive during the call.
            /// </summary>
            public int channel;
            public int linkMode;
            /// <summary>
            /// Window handle for rendering; IntPtr.Zero is simply passed through to the native
            /// side.
            /// </summary>
            public IntPtr playWnd;
            public IntPtr multiCastIP;
        }

        #endregion

        #region //设备状态参数结构

        /// <summary>
        /// 设备基本信息
        /// </summary>
        public struct NET_DLDVR_DEVICEINFO
        {
            /// <summary>
            /// Allocates serialNumber at exactly SERIALNO_LEN bytes; a null or differently sized
            /// array breaks marshalling of the ByValArray field before NET_DLDVR_Login.
            /// </summary>
            public void Init()
            {
                serialNumber = new Byte[SERIALNO_LEN];
            }

            /// <summary>
            /// Reads the packed native layout byte by byte: 48 serial bytes, then six single-byte
            /// counts at offsets 48 to 53, so the buffer must hold at least 54 readable bytes.
            /// </summary>
            public unsafe void FromIntPtr(IntPtr buffer)
            {
                serialNumber = new Byte[SERIALNO_LEN];
                Byte* p = (Byte*)buffer;
                int i = 0;
                for (; i < serialNumber.Length; i++)
                {
                    serialNumber[i] = p[i];
                }
                // The post-increment relies on i already equalling SERIALNO_LEN after the loop, so
                // these six assignments must stay in native field order.
                alarmInPortNum = p[i++];
                alarmOutPortNum = p[i++];
                diskNum = p[i++];
                DVRType = p[i++];
                chanNum = p[i++];
                startChan = p[i++];
            }

            /// <summary>
            /// SizeConst must equal SERIALNO_LEN so the inline array occupies the same 48 bytes as
            /// in the native struct.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SERIALNO_LEN)]
            public Byte[] serialNumber;     //设备序列号
            public Byte alarmInPortNum;     //模拟报警输入个数
            public Byte alarmOutPortNum;    //模拟报警输出个数
            public Byte diskNum;            //硬盘个数
            public Byte DVRType;			//设备类型,见宏定义
            public Byte chanNum;			//模拟通道个数
            public Byte startChan;			//模拟通道起始通道号
        }


        /// <summary>
        /// 时间
        /// </summary>
        public struct NET_DLDVR_TIME
        {
            /// <summary>
            /// Six 32-bit fields in native order, 24 bytes in all; this struct is passed by ref to
            /// the search, download and playback calls.
            /// </summary>
            public Int32 year;
            public Int32 month;
            public Int32 day;
            public Int32 hour;
            public Int32 minute;
            public Int32 second;

            /// <summary>
            /// Stores the values with no range check; validation only happens when Convert builds a
            /// DateTime.
            /// </summary>
            public void init(Int32 tyear, Int32 tmonth, Int32 tday, Int32 thour, Int32 tminute, Int32 tsecond)
            {
                year = tyear;
                month = tmonth;
                day = tday;
                hour = thour;
                minute = tminute;
                second = tsecond;
            }

            /// <summary>
            /// Returns DateTime.MinValue when the fields do not form a valid date, for example
            /// month 0 or day 31 in April, because the exception is swallowed; callers cannot tell
            /// that from a real minimum time.
            /// </summary>
            public DateTime Convert()
            {
                DateTime dt = new DateTime();
                try
                {
                    dt = new DateTime(year, month, day, hour, minute, second);
                }
                catch
                {
                }
                return dt;
            }

        }


        /// <summary>
        /// 网络图像参数配置
        /// </summary>
        public struct NET_DLDVR_PICCFG
        {
            /// <summary>
            /// Must run before the struct is marshalled; it sizes sChanName and the nested arrays
            /// that the ByValArray attributes expect.
            /// </summary>
            public void Init()
            {
                sChanName = new char[NAME_LEN];
                struVILost.Init();
                struMotion.Init();
                strHideAlarm.Init();
            }

            /// <summary>
            /// Leading size field of the native struct.
            /// </summary>
            public UInt32 dwSize;
            /// <summary>
            /// Char arrays take their marshalled width from the struct's CharSet, so the bytes this
            /// name occupies depend on that setting, not only on NAME_LEN.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = NAME_LEN)]
            public char[] sChanName;	//通道名称

            /// <summary>
            /// 0 means PAL and 1 means NTSC.
            /// </summary>
            public UInt32 dwVideoFormat;		//视频制式0-pal,1-NTSC
            public Byte byBrightness;			//亮度
            public Byte byContrast;			//对比度
            public Byte bySaturation;			//饱和度
            public Byte byHue;					//色调

            //时间字符叠加
            public UInt32 dwShowChanName;     //是否显示通道名称,0-不显示,1-显示
            /// <summary>
            /// Signed 16-bit coordinates, matching the native short fields; values above 32767
            /// cannot be stored.
            /// </summary>
            public Int16 wShowNameTopLeftX;   //通道名称显示位置的x坐标 与wOSDTopLeftX区别: 可适用于复合主码流
            public Int16 wShowNameTopLeftY;   //通道名称显示位置的y坐标

            //视频丢失报警
            public NET_DLDVR_VILOST struVILost;       //视频丢失报警

            //移动侦测
            public NET_DLDVR_MOTION struMotion;       //移动帧

            //遮挡报警
            public NET_DLDVR_HIDEALARM strHideAlarm;  //遮挡报警


            //图像遮挡
            public UInt32 dwEnableHide;        //是否启动遮挡0-不启动,1-启动
            /// <summary>
            /// Hide area rectangle; only applied when dwEnableHide is 1.
            /// </summary>
            public Int16 wHideAreaTopLeftX;    //遮挡区域的x坐标
            public Int16 wHideAreaTopLeftY;    //遮挡区域的y坐标
            public Int16 wHideAreaWidth;       //遮挡区域的宽度
            public Int16 wHideAreaHeight;      //遮挡区域的高度


            //时间字符叠加
            public UInt32 dwShowOsd;        //是否在压缩后的视频流上叠加日期
            /// <summary>
            /// Position of the date overlay, separate from the channel name position.
            /// </summary>
            public Int16 wOSDTopLeftX;		//OSD的x坐标
            public Int16 wOSDTopLeftY;		//OSD的y坐标
            /// <summary>
            /// Selects one of six date orders, 0 to 5, as listed.
            /// </summary>
            public Byte byOSDType;			//OSD类型,(0:XXXX-XX-XX 年月日)(1:XX-XX-XXXX 月日年)(2:XXXX年XX月XX日)(3:XX月XX日XXXX年)(4:XX-XX-XXXX 日月年)(5:XX日XX月XXXX年)
            public Byte byDispWeek;		//是否显示星期
            public Byte byOSDAttrib;		//OSD属性（保留）
        }


        /// <summary>
        /// 处理方式
        /// </summary>
        public struct NET_DLDVR_HANDLEEXCEPTION
        {
            /// <summary>
            /// Sizes byRelAlarmOut to MAX_ALARMOUT so the inline array matches the native width of
            /// 4.
            /// </summary>
            public void Init()
            {
                byRelAlarmOut = new byte[MAX_ALARMOUT];
            }

            /// <summary>
            /// Handling type flags, passed through as the raw uint.
            /// </summary>
            public uint dwHandleType;

            /// <summary>
            /// One byte per alarm output, MAX_ALARMOUT in all.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_ALARMOUT)]
            public byte[] byRelAlarmOut;
        }

        /// <summary>
        /// 定时计划
        /// </summary>
        public struct NET_DLDVR_SCHEDTIME
        {
            /// <summary>
            /// One time window as start and stop hour and minute, 4 bytes natively.
            /// </summary>
            public byte byStartHour;
            public byte byStartMin;
            public byte byStopHour;
            public byte byStopMin;

        }

        /// <summary>
        /// 视频丢失报警输出参数配置
        /// </summary>
        public struct NET_DLDVR_VILOST
        {
            /// <summary>
            /// Allocates the 7 by 4 schedule grid and initialises the nested handling struct;
            /// skipping this leaves null arrays that fail to marshal.
            /// </summary>
            public void Init()
            {
                strVILostHandleType.Init();
                // The rank must stay days by segments; the ByValArray SizeConst counts the 28
                // elements of the flattened grid.
                struAlarmTime = new NET_DLDVR_SCHEDTIME[MAX_DAYS, MAX_TIMESEGMENT];
            }

            /// <summary>
            /// Nonzero enables video loss handling.
            /// </summary>
            public byte byEnableHandleVILost;		//是否处理视频丢失
            public NET_DLDVR_HANDLEEXCEPTION strVILostHandleType; //视频丢失处理方式


            /// <summary>
            /// 7 days by 4 segments, so 28 schedule entries stored inline.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_DAYS * MAX_TIMESEGMENT)]
            public NET_DLDVR_SCHEDTIME[,] struAlarmTime;

        }

        /// <summary>
        /// 移动侦测报警输出参数配置
        /// </summary>
        public struct NET_DLDVR_MOTION
        {
            /// <summary>
            /// Allocates every inline array, including the 18 by 22 motion grid, to the sizes the
            /// attributes declare.
            /// </summary>
            public void Init()
            {
                // The 18 and 22 here must match the SizeConst 18 * 22 below.
                byMotionScope = new byte[18, 22];
                strMotionHandleType.Init();
                struAlarmTime = new NET_DLDVR_SCHEDTIME[MAX_DAYS, MAX_TIMESEGMENT];
                byRelRecordChan = new byte[MAX_CHANNUM];
            }

            /// <summary>
            /// 18 rows by 22 columns, 396 bytes, one flag per cell; 0 excludes a cell and 1
            /// includes it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18 * 22)]
            public byte[,] byMotionScope; //侦测区域,共有18行×22列,0-表示不侦测,1-表示侦测
            public byte byMotionSenstive;		//侦测灵敏度

            public byte byEnableHandleMotion;		//是否处理动态侦测
            public NET_DLDVR_HANDLEEXCEPTION strMotionHandleType; //处理方式
            /// <summary>
            /// Same 28 entry weekly schedule layout as the other alarm structs.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_DAYS * MAX_TIMESEGMENT)]
            public NET_DLDVR_SCHEDTIME[,] struAlarmTime;
            /// <summary>
            /// Indexed by channel, MAX_CHANNUM entries; a 1 marks a channel to record on alarm.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CHANNUM)]
            public byte[] byRelRecordChan;		//报警触发的录象通道,为1表示触发该通道
        }
        /// <summary>
        /// 遮挡报警输出参数配置
        /// </summary>
        public struct NET_DLDVR_HIDEALARM
        {
            /// <summary>
            /// Initialises the handling struct and allocates the 7 by 4 schedule grid.
            /// </summary>
            public void Init()
            {
                strHideAlarmHandleType.Init();
                struAlarmTime = new NET_DLDVR_SCHEDTIME[MAX_DAYS, MAX_TIMESEGMENT];
            }

            /// <summary>
            /// Nonzero enables the cover alarm for the area that follows.
            /// </summary>
            public UInt32 dwEnableHideAlarm;     //是否启动遮挡报警
            /// <summary>
            /// Signed 16-bit rectangle fields, matching the native layout.
            /// </summary>
            public Int16 wHideAlarmAreaTopLeftX; //遮挡区域的x坐标
            public Int16 wHideAlarmAreaTopLeftY; //遮挡区域的y坐标
            public Int16 wHideAlarmAreaWidth;    //遮挡区域的宽度
            public Int16 wHideAlarmAreaHeight;   //遮挡区域的高度

            /// <summary>
            /// Handling applied when the cover alarm fires.
            /// </summary>
            public NET_DLDVR_HANDLEEXCEPTION strHideAlarmHandleType;//处理方式

            /// <summary>
            /// 28 schedule entries for 7 days by 4 segments.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_DAYS * MAX_TIMESEGMENT)]
            public NET_DLDVR_SCHEDTIME[,] struAlarmTime;
        }


        /// <summary>
        /// 设备当前状态
        /// </summary>
        public struct NET_DLDVR_WORKSTATE
        {
            /// <summary>
            /// 0 means normal, 1 means CPU usage above 85 percent, and 2 means a hardware error.
            /// </summary>
            public uint dwDeviceStatic;	//设备的状态,0-正常,1-CPU占用率太高,超过85%,2-硬件错误
            /// <summary>
            /// One entry per disk slot, MAX_DISKNUM in all.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_DISKNUM)]
            public NET_DLDVR_DISKSTATE[] struHardDiskStatic;//硬盘的状态

            /// <summary>
            /// One entry per channel, MAX_CHANNUM in all.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_CHANNUM)]
            public NET_DLDVR_CHANNELSTATE[] struChanStatic;//通道号static - 0-空闲，1-占用，2-占用

            /// <summary>
            /// Alarm input states, MAX_ALARMIN bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_ALARMIN)]
            public byte[] byAlarmInStatic;//16个报警输入的状态

            /// <summary>
            /// Alarm output states, MAX_ALARMOUT bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_ALARMOUT)]
            public byte[] byAlarmOutStatic;//报警输出的状态

            /// <summary>
            /// Trailing field; it is placed after all four inline arrays, so their sizes decide its
            /// offset.
            /// </summary>
            public uint dwLocalDisplay;	//本地显示状态

            /// <summary>
            /// Allocates every array and also runs Init on each channel entry, because each channel
            /// state holds its own inline array.
            /// </summary>
            public void Init()  //为了兼容之前的自定义数组
            {
                struHardDiskStatic = new NET_DLDVR_DISKSTATE[MAX_DISKNUM];
                struChanStatic = new NET_DLDVR_CHANNELSTATE[MAX_CHANNUM];
                for (int i = 0; i < MAX_CHANNUM; i++)
                {
                    struChanStatic[i].Init();
                }
                byAlarmInStatic = new byte[MAX_ALARMIN];
                byAlarmOutStatic = new byte[MAX_ALARMOUT];
            }
        }

        /// <summary>
        /// 硬盘状态
        /// </summary>
        public struct NET_DLDVR_DISKSTATE
        {
            /// <summary>
            /// Capacity and free space are reported as unsigned 32-bit values.
            /// </summary>
            public uint dwVolume;	//硬盘的容量
            public uint dwFreeSpace;//硬盘的剩余空间
            public uint dwHardDiskStatic;//硬盘的状态
        }
        /// <summary>
        /// 通道码流状态
        /// </summary>
        public struct NET_DLDVR_CHANNELSTATE
        {
            /// <summary>
            /// Sizes dwClientIP to 6; its ByValArray attribute requires exactly that length.
            /// </summary>
            public void Init()  //为了兼容之前的自定义数组
            {

                dwClientIP = new uint[6];
            }

            /// <summary>
            /// 0 means not recording and 1 means recording.
            /// </summary>
            public byte byRecordStatic;//通道是否在录像,0－不录像,1－录像
            public byte bySignalStatic;//连接的信号状态,0－正常,1－信号丢失{SDK中会填 8004，115服务器会填8494}
            public byte byHardwareStatic;//通道硬件状态,0－正常,1－通道异常,例如DSP死掉
            /// <summary>
            /// A char reserved slot; its marshalled width depends on the charset, which affects the
            /// alignment of dwBitRate.
            /// </summary>
            public char reservedData;//保留

            /// <summary>
            /// Actual bit rate as reported by the recorder.
            /// </summary>
            public uint dwBitRate;//实际码率
            public uint dwLinkNum;//客户端连接的个数

            /// <summary>
            /// Six client addresses stored inline as unsigned integers; the field is private and
            /// only written by the marshaller.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            private uint[] dwClientIP;//客户端的IP地址
        }

        /// <summary>
        /// 文件信息
        /// </summary>
        public struct NET_DLDVR_FIND_DATA
        {
            /// <summary>
            /// The name is 100 chars inline; call Init before NET_DLDVR_FindNextFile so the array
            /// has the matching length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
            public char[] fileName;  // 文件名

            /// <summary>
            /// Recording start and stop as NET_DLDVR_TIME; use Convert to get a DateTime, which
            /// gives MinValue when the fields are invalid.
            /// </summary>
            public NET_DLDVR_TIME startTime;

            public NET_DLDVR_TIME stopTime;

            /// <summary>
            /// Signed 32-bit, so sizes of 2 GB or more cannot be represented.
            /// </summary>
            public int fileSize;    // 文件的大小

            /// <summary>
            /// Must run before the struct is passed by ref to NET_DLDVR_FindNextFile.
            /// </summary>
            public void Init()  //为了兼容之前的自定义数组
            {
                fileName = new char[100];
            }
        }

        #endregion

        #region //playback

        /// <summary>
        /// 回放数据回调函数
        /// </summary>
        /// <param name="playHandle">标识播放的句柄</param>
        /// <param name="dataType">数据类型</param>
        /// <param name="pData">视频数据</param>
        /// <param name="dataLen">视频数据长度</param>
        /// <param name="user">用户数据</param>
        public delegate void DLNetPlayDataCallBack(Int32 playHandle, uint dataType, IntPtr pData, uint dataLen, uint user);


        /// <summary>
        /// 查找指定时间段的远程录象文件
        /// </summary>
        /// <param name="userId">设备ID</param>
        /// <param name="channel">通道号</param>
        /// <param name="fileType">查找文件的类型, 0－全部录象,1－定时录象,2－报警录象,3－手动录象,4－动态监测,5－定时抓图,6－报警抓图,7－动态监测抓图,8－动态监测和报警抓拍同时触发,9－动态监测或报警抓拍触发,0xff－全部录象和抓图</param>
        /// <param name="startTime">起始时间</param>
        /// <param name="stopTime">终止时间</param>
        /// <returns>成功，通过其他返回，失败返回-1, -1001:请求文件列表错误，-1002:文件正在查询，-1003:请求文件列表成功，当前无文件,-1004:请求文件列表错误</returns>
        [DllImport(DllName)]
        public static extern int NET_DLDVR_FindFile(Int32 userId, Int32 channel, Int32 fileType, ref NET_DLDVR_TIME startTime, ref NET_DLDVR_TIME stopTime);

        /// <summary>
        /// 查找指定通道的远程录象文件
        /// </summary>
        /// <param name="userId">设备ID</param>
        /// <param name="channel">通道号</param>
        /// <param name="fileType">查找文件的类型, 0－全部录象,1－定时录象,2－报警录象,3－手动录象,4－动态监测,5－定时抓图,6－报警抓图,7－动态监测抓图,8－动态监测和报警抓拍同时触发,9－动态监测或报警抓拍触发,0xff－全部录象和抓图</param>
        /// <param name="startTime">起始时间</param>
        /// <param name="stopTime">终止时间</param>
        /// <returns>成功，通过其他返回，失败返回-1, -1001:请求文件列表错误，-1002:文件正在查询，-1003:请求文件列表成功，当前无文件,-1004:请求文件列表错误</returns>
        [DllImport(DllName)]
        public static extern int NET_DLDVR_FindFile_OneChanel(Int32 userId, Int32 channel, Int32 fileType, ref NET_DLDVR_TIME startTime, ref NET_DLDVR_TIME stopTime);

        /// <summary>
        /// 按卡号查找
        /// </summary>
        /// <param name="userId">设备ID</param>
        /// <param name="channel">通道号</param>
        /// <param name="fileType">查找文件的类型, 0－全部录象,1－定时录象,2－报警录象,3－手动录象,4－动态监测,5－定时抓图,6－报警抓图,7－动态监测抓图,8－动态监测和报警抓拍同时触发,9－动态监测或报警抓拍触发,0xff－全部录象和抓图</param>
        /// <param name="needCardNum">是否需要卡号</param>
        /// <param name="cardNumber">卡号小于0比示为全部卡号</param>
        /// <param name="startTime">起始时间</param>
        /// <param name="stopTime">终止时间</param>
        /// <returns>成功，通过其他返回，失败返回-1, -1001:请求文件列表错误，-1002:文件正在查询，-1003:请求文件列表成功，当前无文件,-1004:请求文件列表错误</returns>
        [DllImport(DllName)]
        public static extern int NET_DLDVR_FindFileByCard(Int32 userId, Int32 channel, Int32 fileType, Boolean needCardNum, byte cardNumber, ref NET_DLDVR_TIME startTime, ref NET_DLDVR_TIME stopTime);

        /// <summary>
        /// 逐个获取查找文件信息，成功后返回，此接口和 NET_DLDVR_FindFile配套使用.
        /// </summary>
        /// <param name="lFindHandle">文件查询句柄,NET_DLDVR_FindFile成功返回值</param>
        /// <param name="lpFindData">找到的文件信息</param>
        /// <returns>成功，通过其他返回，失败返回-1001:句柄为空 -1003:没有文件了 -1004:其他错误</returns>
        [DllImport(DllName)]
        public static extern int NET_DLDVR_FindNextFile(Int32 lFindHandle, ref NET_DLDVR_FIND_DATA lpFindData);

        /// <summary>
        /// 停止查询
        /// </summary>
        /// <param name="lFindHandle"></param>
        /// <returns>允许成功</returns>
        [DllImport(DllName)]
        public static extern bool NET_DLDVR_FindClose(Int32 lFindHandle);

        /// <summary>
        /// 按文件名下载录像
        /// </summary>
        /// <param name="userId">设备ID</param>
        /// <param name="dvrFileName">文件名</param>
        /// <param name="saveFileName">下载后的文件名</param>
        /// <returns>成功，返回下载的句柄，失败返回-1,,-1001:请求下载失败,-1004:文件打开失败</returns>
        [DllImport(DllName)]
        public static extern int NET_DLDVR_GetFileByName(Int32 userId, string dvrFileName, string saveFileName);

        /// <summary>
        /// 按时间下载录像
        /// </summary>
        /// <param name="userId">设备ID</param>
        /// <param name="channel">通道号</param>
        /// <param name="startTime">起始时间</param>
        /// <param name="endTime">终止时间</param>
        /// <param name="saveFileName">下载后的文件名</param>
        /// <returns>成功，返回下载的句柄，失败返回-1,,-1001:请求下载失败,-1004:文件打开失败</returns>
        [DllImport(DllName)]
        public static extern int NET_DLDVR_GetFileByTime(Int32 userId, Int32 channel, ref NET_DLDVR_TIME startTime, ref NET_DLDVR_TIME endTime,
                string saveFileName);

        /// <summary>
        /// 停止下载录像   
        /// </summary>
        /// <param name="lFileHandle">下载文件句柄,NET_DLDVR_GetFileByTime 和 NET_DLDVR_GetFileByName 成功返回值</param>
        /// <returns>允许成功</returns>
        [DllImport(DllName)]
        public static extern bool NET_DLDVR_StopGetFile(Int32 lFileHandle);

        /// <summary>
        /// 获取录像文件下载进度
        /// </summary>
        /// <param name="lFileHandle">下载文件句柄,NET_DLDVR_GetFileByTime 和 NET_DLDVR_GetFileByName 成功返回值</param>
        /// <returns>成功，返回下载进度0-100,失败返回-1,-200：视频文件超过2个G</returns>
        [DllImport(DllName)]
        public static extern Int32 NET_DLDVR_GetDownloadPos(Int32 lFileHandle);

        /// <summary>
        /// 获取录像文件本地文件时间
        /// </summary>
        /// <param name="fileName">文件路径</param>
        /// <param name="startTime">起始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <returns></returns>
        [DllImport(DllName)]
        public static extern Boolean NET_DLDVR_GetLocalFileTime(string fileName, ref Int32 startTime, ref Int32 endTime);

        /// <summary>
        /// 指定窗口播放本地视频文件
        /// </summary>
        /// <param name="fileName">视频文件</param>
        /// <param name="hWnd">用于播放的窗口</param>
        /// <returns>成功，通过其他返回，失败返回-1</returns>
        [DllImport(DllName)]
        public static extern Int32 NET_DLDVR_PlayFiles(string fileName, IntPtr hWnd);

        /// <summary>
        /// 停止播放本地视频文件
        /// </summary>
        /// <param name="lFileHandle">NET_DLDVR_PlayFiles 成功返回值</param>
        /// <returns>操作结果</returns>
        [DllImport(DllName)]
        public static extern Int32 NET_DLDVR_StopPlayFiles(Int32 lFileHandle);

        /// <summary>
        /// 设置视频数据回调函数(扩展)
        /// </summary>
        /// <param name="lPlayHandle">标识播放的句柄</param>
        /// <param name="proc">回调函数实现</param>
        /// <param name="user">用户数据</param>
        /// <returns>允许成功</returns>
        [DllImport(DllName)]
        public static extern bool NET_DLDVR_SetRealDataCallBack_EX(Int32 lPlayHandle, DLRealDataCallBack_EX proc, uint user);

        /// <summary>
        ///  指定窗口播放远程视频文件
        /// </summary>
        /// <param name="userId">设备ID</param>
        /// <param name="playBackFileName">文件名</param>
        /// <param name="hWnd">用于播放的窗口</param>
        /// <returns>成功，通过其他返回，失败返回-1，-1001：文件找不到，-1004：操作错误</returns>
        [DllImport(DllName)]
        public static extern Int32 NET_DLDVR_PlayBackByName(Int32 userId, string playBackFileName, IntPtr hWnd);

        /// <summary>
        /// 指定窗口按时间播放远程视频文件
        /// </summary>
        /// <param name="userId">设备ID</param>
        /// <param name="channel">通道号</param>
        /// <param name="startTime">起始时间</param>
        /// <param name="endTime">终止时间</param>
        /// <param name="hWnd">用于播放的窗口</param>
        /// <returns>成功，通过其他返回，失败返回-1，-1001：文件找不到，-1004：操作错误</returns>
        [DllImport(DllName)]
        public static extern Int32 NET_DLDVR_PlayBackByTime(Int32 userId, Int32 channel, ref NET_DLDVR_TIME startTime, ref NET_DLDVR_TIME endTime, IntPtr hWnd);


        /// <summary>
        /// 停止远程录像回放
        /// </summary>
        /// <param name="lPlayHandle">标识回放的句柄，NET_DLDVR_PlayBack 的成功返回值</param>
        /// <returns>允许成功</returns>
        [DllImport(DllName)]
        public static extern bool NET_DLDVR_StopPlayBack(Int32 lPlayHandle);


        /// <summary>
        /// 设置视频数据回调函数
        /// </summary>
        /// <param name="lPlayHandle">标识播放的句柄，NET_DLDVR_PlayBack 的成功返回值</param>
        /// <param name="proc">回调函数实现</param>
        /// <param name="user">用户数据</param>
        /// <returns>允许成功</returns>
        [DllImport(DllName)]
        public static extern bool NET_DLDVR_SetPlayDataCallBack(Int32 lPlayHandle, DLNetPlayDataCallBack proc, uint user);


        /// <summary>
        /// 保存回放时文件数据
        /// </summary>
        /// <param name="lPlayHandle">标识播放的句柄，NET_DLDVR_PlayBack 的成功返回值</param>
        /// <param name="fileName">文件名</param>
        /// <returns>允许成功</returns>
        [DllImport(DllName)]
        public static extern bool NET_DLDVR_PlayBackSaveData(Int32 lPlayHandle, string fileName);

        /// <summary>
        /// 远程放像控制
        /// </summary>
        /// <param name="lPlayHandle">标识播放的句柄，NET_DLDVR_PlayBack 的成功返回值</param>
        /// <param name="controlCode">录像控制码</param>
        /// <param name="dwInValue">设置位置是指定的文件位置，设置速度是指定的倍率,范围0-32, 拖动放像</param>
        /// <param name="lpOutValue">获取文件位置是查询到的文件位置，获取帧数是播放的帧数，获取时间是播放的时间</param>
        /// <returns>允许成功</returns>
        [DllImport(DllName)]
        public static extern bool NET_DLDVR_PlayBackControl(Int32 lPlayHandle, uint controlCode, uint dwInValue, ref uint lpOutValue);

        /// <summary>
        /// 根据时间来进行放像控制（注意此函数不支持NET_RECORD_INDEX_BYNAME 方式查询信息）
        /// </summary>
        /// <param name="lPlayHandle">标识播放的句柄，NET_DLDVR_PlayBack 的成功返回值</param>
        /// <param name="osdTime">获取的时间</param>
        /// <returns>允许成功</returns>
        [DllImport(DllName)]
        public static extern bool NET_DLDVR_GetPlayBackOsdTime(Int32 lPlayHandle, ref NET_DLDVR_TIME osdTime);
        #endregion
    }
}
