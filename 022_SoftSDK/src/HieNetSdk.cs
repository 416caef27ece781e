/*
 * Declares managed bindings to the native hieclient.dll client library, all using the stdcall
 * convention, along with the constants, enums and structs those calls pass. Integer handles link
 * the calls, going by parameter names: the int from MP4Net_ClientLogin pairs with the hdev
 * arguments, the find handle from FileFindStart with FileFindNext and FileFindClose, the download
 * handle from GetFileByName with StopGetFile and GetDownloadPos, and the play handle from
 * PlayBackByName with StopPlayBack and PlayBackControl. Structs holding fixed arrays need Init
 * called before they are passed by ref.
 */
using System.Runtime.InteropServices;
using System;

namespace Soft.SDK
{
    public class HieNetSdk
    {
        /// <summary>
        /// Plain int status values numbered 1000 through 1005, comparable with the int results of
        /// calls such as MP4Net_ClientFileFindNext.
        /// </summary>
        public const int NET_DVR_FILE_SUCCESS = 1000;
        public const int NET_DVR_FILE_NOFIND = 1001;
        public const int NET_DVR_ISFINDING = 1002;
        public const int NET_DVR_NOMOREFILE = 1003;
        public const int NET_DVR_FILE_EXCEPTION = 1004;
        public const int NET_DVR_FIND_TIMEOUT = 1005;
        /// <summary>
        /// Sentinel of -1 for the int handles used below.
        /// </summary>
        public const int INVALID_HANDLE_VALUE = -1;
        /// <summary>
        /// Element count of the serial-number array; with uint elements it reserves 48 × 4 = 192
        /// bytes in the marshalled struct.
        /// </summary>
        public const int SERIALNO_LEN = 48;
        /// <summary>
        /// Same value as the Windows WM_USER base (0x0400); MP4Net_ClientStartup takes its message
        /// number as a short, so an id built from this base must still fit in 32767.
        /// </summary>
        public const int WM_USER = 1024;
        /// <summary>
        /// Length of the fixed file-name buffer; with the default Ansi struct marshaling each char
        /// takes one byte, so the field occupies 256 bytes.
        /// </summary>
        public const int MAX_FILE_NAME_LEN = 256;

        /// <summary>
        /// Values cast to uint for the fileType argument of MP4Net_ClientFileFindStart;
        /// FILETYPE_NUM equals the number of values before it.
        /// </summary>
        public enum FileTypeEnum
        {
            FILETYPE_ALL = 0, //全部文件
            FILETYPE_TIMED = 1, //定时录象
            FILETYPE_ALARM = 2, //报警录象
            FILETYPE_MOTION_DETECT = 3, //移动侦测
            FILETYPE_NUM = 4,
        }
        /// <summary>
        /// Control codes for MP4Net_ClientPlayBackControl, which takes them as uint, so cast before
        /// the call; HY_DVR_CTRL_NUM (21) is one past the last code, 20.
        /// </summary>
        public enum PlayBackControlEnum
        {
            // 0x01 播放
            HY_DVR_PLAYSTART = 1,

            // 0x02 停止
            HY_DVR_PLAYSTOP = 2,

            // 0x03 暂停/恢复
            HY_DVR_PLAYPAUSE = 3,

            // 0x04 恢复
            HY_DVR_PLAYRESTART = 4,

            // 0x05 快放
            HY_DVR_PLAYFAST = 5,

            // 0x06 慢放
            HY_DVR_PLAYSLOW = 6,

            // 0x07 正常速度
            HY_DVR_PLAYNORMAL = 7,

            // 0x08 单帧
            HY_DVR_PLAYFRAME = 8,

            // 0x09 打开音频
            HY_DVR_PLAYSTARTAUDIO = 9,

            // 0x0a 关闭音频
            HY_DVR_PLAYSTOPAUDIO = 10,

            // 0x0b 音量调节
            HY_DVR_PLAYAUDIOVOLUME = 11,

            // 0x0c 按时间定位
            HY_DVR_PLAYSETPOS = 12,

            // 0x0d 获取当前位置
            HY_DVR_PLAYGETPOS = 13,

            // 0x0e 获取当前时间
            HY_DVR_PLAYGETTIME = 14,

            // 0x0f 获取当前帧号
            HY_DVR_PLAYGETFRAME = 15,

            // 0x10 获取文件帧数
            HY_DVR_GETTOTALFRAMES = 16,

            // 0x11 获取文件时间
            HY_DVR_GETTOTALTIME = 17,

            // 0x12 丢B帧
            HY_DVR_THROWBFRAME = 18,

            // 0x13 画面对比度
            HY_DVR_SETCONTRAST = 19,

            // 0x14 
            HY_DVR_SETLIGHT = 20,

            //总数
            HY_DVR_CTRL_NUM = 21,
        }

        /// <summary>
        /// Same names and values as PlayBackControlEnum, so either enum cast to uint gives the same
        /// dwControlCode.
        /// </summary>
        public enum HiePlayControl
        {

            // 0x01 播放
            HY_DVR_PLAYSTART = 1,

            // 0x02 停止
            HY_DVR_PLAYSTOP = 2,

            // 0x03 暂停/恢复
            HY_DVR_PLAYPAUSE = 3,

            // 0x04 恢复
            HY_DVR_PLAYRESTART = 4,

            // 0x05 快放
            HY_DVR_PLAYFAST = 5,

            // 0x06 慢放
            HY_DVR_PLAYSLOW = 6,

            // 0x07 正常速度
            HY_DVR_PLAYNORMAL = 7,

            // 0x08 单帧
            HY_DVR_PLAYFRAME = 8,

            // 0x09 打开音频
            HY_DVR_PLAYSTARTAUDIO = 9,

            // 0x0a 关闭音频
            HY_DVR_PLAYSTOPAUDIO = 10,

            // 0x0b 音量调节
            HY_DVR_PLAYAUDIOVOLUME = 11,

            // 0x0c 按时间定位
            HY_DVR_PLAYSETPOS = 12,

            // 0x0d 获取当前位置
            HY_DVR_PLAYGETPOS = 13,

            // 0x0e 获取当前时间
            HY_DVR_PLAYGETTIME = 14,

            // 0x0f 获取当前帧号
            HY_DVR_PLAYGETFRAME = 15,

            // 0x10 获取文件帧数
            HY_DVR_GETTOTALFRAMES = 16,

            // 0x11 获取文件时间
            HY_DVR_GETTOTALTIME = 17,

            // 0x12 丢B帧
            HY_DVR_THROWBFRAME = 18,

            // 0x13 画面对比度
            HY_DVR_SETCONTRAST = 19,

            // 0x14 
            HY_DVR_SETLIGHT = 20,

            //总数
            HY_DVR_CTRL_NUM = 21,
        }
        /// <summary>
        /// Filled by MP4Net_ClientLogin through its ref parameter; fields are laid out in
        /// declaration order, so reordering or retyping them changes the native layout.
        /// </summary>
        public struct LPNET_DVR_DEVICEINFO
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = SERIALNO_LEN)]
            public uint[] sSerialNumber;
            public uint byAlarmInPortNum; //DVR报警输入个数
            public uint byAlarmOutPortNum; //DVR报警输出个数
            public uint byDiskNum; //DVR硬盘个数
            public uint byDVRType; //DVR 类型, 1:DVR 2:ATM DVR 3:DVS......
            public uint byChanNum;//DVR通道个数/hiDVS为通道总数

            public void Init()
            {
                // Allocates exactly SERIALNO_LEN elements so the array matches the ByValArray
                // SizeConst the marshaler expects.
                sSerialNumber = new uint[SERIALNO_LEN];
            }
        }
        /// <summary>
        /// Six consecutive uint fields, passed by ref as the search range and embedded twice in
        /// each find result.
        /// </summary>
        public struct LPNET_DVR_TIME
        {
            public uint dwYear; //年
            public uint dwMonth; //月
            public uint dwDay; //日
            public uint dwHour; //时
            public uint dwMinute; //分
            public uint dwSecond; //秒

            /// <summary>
            /// Casts each int straight to uint without range checks; a negative argument such as -1
            /// wraps to 4294967295.
            /// </summary>
            public void init(int tyear, int tmonth, int tday, int thour, int tminute, int tsecond)
            {
                dwYear = (uint)tyear;
                dwMonth = (uint)tmonth;
                dwDay = (uint)tday;
                dwHour = (uint)thour;
                dwMinute = (uint)tminute;
                dwSecond = (uint)tsecond;
            }

            /// <summary>
            /// Returns default(DateTime), 0001-01-01 00:00:00, when the fields do not form a valid
            /// date; for example a zeroed struct has dwMonth 0, the constructor throws and the
            /// empty catch leaves the default. Values above int.MaxValue turn negative in the int
            /// cast and are rejected the same way.
            /// </summary>
            public System.DateTime Convert()
            {
                var result = new System.DateTime();
                try
                {
                    result = new System.DateTime((int)dwYear, (int)dwMonth, (int)dwDay, (int)dwHour, (int)dwMinute,
                        (int)dwSecond);
                }
                catch
                { }
                return result;
            }
        }
        /// <summary>
        /// One search result written by MP4Net_ClientFileFindNext through its ref parameter;
        /// dwFileType is a two-byte ushort here, unlike the uint fileType filter passed to
        /// FileFindStart.
        /// </summary>
        public struct LPHY_DVR_FIND_DATA
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_FILE_NAME_LEN)]
            public char[] sFileName; //文件名
            public ushort dwFileType; //文件类型,参考FILETYPE
            public uint dwFileSize; //文件大小
            public LPNET_DVR_TIME StartTime; //文件的开始时间
            public LPNET_DVR_TIME StopTime; //文件的结束时间

            public void Init()
            {
                // Gives the name buffer the 256-element length declared for marshalling before the
                // struct is passed by ref.
                sFileName = new char[MAX_FILE_NAME_LEN];
            }
        }


        /// <summary>
        /// Every import below names its entry point explicitly in this one library.
        /// </summary>
        const string DllName = "hieclient.dll";

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "MP4Net_ClientSetNetPort")]
        public static extern bool MP4Net_ClientSetNetPort(ushort cmdPort, ushort mediaPort);

        /// <summary>
        /// bool results here marshal as a 4-byte Win32 BOOL, since no MarshalAs overrides the
        /// default.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "MP4Net_ClientStartup")]
        public static extern bool MP4Net_ClientStartup(short nMessage, IntPtr m_hWnd);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "MP4Net_ClientCleanup")]
        public static extern bool MP4Net_ClientCleanup();

        /// <summary>
        /// Strings marshal as ANSI by default because no CharSet is set; the device info is written
        /// through ref, so its Init must run first to size the serial array.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "MP4Net_ClientLogin")]
        public static extern int MP4Net_ClientLogin(
        string ip, UInt16 port, string userName, string password, string mac,
        ref LPNET_DVR_DEVICEINFO lPNET_DVR_DEVICEINFO);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "MP4Net_ClientLogout")]
        public static extern bool MP4Net_ClientLogout(int hdev);

        /// <summary>
        /// Queries by IP string alone, taking no login handle.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "MP4Net_ClientGetServerChannelNum")]
        public static extern ushort MP4Net_ClientGetServerChannelNum(string ip);

        /// <summary>
        /// Both time bounds go by ref, so they must be assigned locals or fields; build them with
        /// LPNET_DVR_TIME.init.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "MP4Net_ClientFileFindStart")]
        public static extern int MP4Net_ClientFileFindStart(
        int hdev, int channel, uint fileType, ref LPNET_DVR_TIME startTime, ref LPNET_DVR_TIME endTime);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "MP4Net_ClientFileFindClose")]
        public static extern bool MP4Net_ClientFileFindClose(int findHandle);

        /// <summary>
        /// Each call writes into the same findData passed by ref, so copy out fields before the
        /// next call.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "MP4Net_ClientFileFindNext")]
        public static extern int MP4Net_ClientFileFindNext(int findHandle, ref LPHY_DVR_FIND_DATA findData);

        /// <summary>
        /// Takes both the device-side name and a local save path as ANSI strings.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "MP4Net_ClientGetFileByName")]
        public static extern int MP4Net_ClientGetFileByName(int hdev, string dvrFileName, string saveFileName);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "MP4Net_ClientStopGetFile")]
        public static extern bool MP4Net_ClientStopGetFile(int fileDownHandle);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "MP4Net_ClientGetDownloadPos")]
        public static extern int MP4Net_ClientGetDownloadPos(int fileDownHandle);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "MP4Net_ClientGetLastError")]
        public static extern int MP4Net_ClientGetLastError();

        /// <summary>
        /// hWnd is the window handle given to the native player for this playback.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "MP4Net_ClientPlayBackByName")]
        public static extern int MP4Net_ClientPlayBackByName(
            int hdev, string playBackFileName, IntPtr hWnd);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "MP4Net_ClientStopPlayBack")]
        public static extern bool MP4Net_ClientStopPlayBack(int hPlayHandle);

        /// <summary>
        /// lpOutValue must be passed by ref even for codes that only set a value, so callers supply
        /// an int variable every time.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "MP4Net_ClientPlayBackControl")]
        public static extern bool MP4Net_ClientPlayBackControl(
                     int hPlayHandle, //播放句柄
                     uint dwControlCode, //控制码,参照HieDvrCodecApi.h中的HY_DVR_PLAYCONTROL定义
                     uint dwInValue, //控制参数
                     ref int lpOutValue); //输出的参数                                                   
    }

}
