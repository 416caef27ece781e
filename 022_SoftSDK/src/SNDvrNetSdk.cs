/*
 * Declares the managed bindings for a native DVR library loaded from an SNSdk folder, together
 * with the structs it exchanges. The int session number returned by SN_DVR_UserLogon is what the
 * logoff, download and playback calls and SN_DVR_FILECONDITION take. SN_DVR_FindFirstFile returns
 * a find handle, which is walked with SN_DVR_FindNextFile and released with SN_DVR_FindClose. The
 * download and playback calls return int handles that their progress, control and stop calls take.
 * Device messages reach managed code through a delegate registered with
 * SN_DVR_SetDVRMessageCallBack, and several constants supply the SizeConst values that fix the
 * struct layouts.
 */
namespace Soft.SDK
{
    using System;
    using System.Runtime.InteropServices;

    public class SNDvrNetSdk
    {
        private const int MAX_USERNAME_LEN = 32;
        private const int MAX_NAME_LEN = 32;
        private const int MAX_URL_STR_LEN = 64;
        private const int SN_DEVICE_SERIALNO_LEN = 64;
        private const int DEVICE_NAME_LEN = 64;
        private const int MAX_CHANNEL_NAME_LEN = 45;
        private const int MACADDR_LEN = 6;
        private const int IPADDRESS_MAX_LEN = 48;
        private const int MAX_DEVICE_FILENAME_LEN = 100;
        private const int PTZ_PROTOCOL_DESCRIPT_LEN = 32;
        private const int PTZ_PROTOCOL_MAX_COUNT = 200;
        private const int LOG_INFO_LEN = 11840;
        private const int MAX_LINK = 16;
        private const int MAX_DISKNUM = 32;
        private const int MAX_CHANNUM = 32;
        private const int MAX_NVR_CHANNUM = 255;
        private const int MAX_ALARMIN = 25;
        private const int MAX_ALARMOUT = 16;
        private const int PASSWD_LEN = 16;
        private const int MAX_ETHERNET = 2;
        private const int MAX_DOMAIN_NAME = 64;
        private const int MAX_SCHEDULE_DAYS = 7;
        private const int MAX_TIMESEGMENT = 8;
        private const int MAX_SHELTERNUM = 4;
        private const int MAX_PTZ_PRESET = 256;
        private const int MAX_PTZ_TRACK = 256;
        private const int MAX_PTZ_CRUISE = 256;
        private const int PHONENUMBER_LEN = 32;
        private const int MAX_ANALOG_CHANNUM = 32;
        private const int MAX_VIDEOOUT = 4;
        private const int MAX_VGA = 4;
        private const int MAX_MATRIXOUT = 16;
        private const int MAX_RIGHT = 32;
        private const int MAX_USERNUM = 32;
        private const int MAX_GROUPNUM = 20;
        private const int MAX_EXCEPTIONNUM = 32;
        private const int MAX_STRINGNUM = 8;
        private const int MAX_DDNS_NUMS = 10;
        private const int MAX_ONLINE_USER_COUNT = 20;
        private const int MAX_NFS_DISK = 8;
        private const int MAX_WINDOW = 16;
        private const int MAX_AUXOUT = 4;
        private const int CRUISE_MAX_PRESET_NUMS = 32;
        private const int MAX_MOTION_AREA = 16;
        private const int MAX_HIDE_AREA = 16;
        private const int MAX_COVER_AREA = 16;
        private const int MAX_PRODUCT_TYPE_LEN = 20;
        private const int MAX_AUDIO_LISTEN_NUM = 16;
        private const string DllName = "SNSdk\\DVRSDK.dll";

        /// <summary>
        /// The delegate becomes a native function pointer, so keep it in a field for as long as it
        /// is registered; if the delegate is collected, the next message callback will fail.
        /// </summary>
        [DllImport(DllName, EntryPoint="SN_DVR_SetDVRMessageCallBack", CallingConvention=CallingConvention.StdCall)]
        public static extern bool SN_DVR_SetDVRMessageCallBack(SNDvrNetSdk.PFN_DEVICEMSGCallBack fMessageCallBack, IntPtr pContext);

        [DllImport(DllName, EntryPoint="SN_DVR_GetLastError", CallingConvention=CallingConvention.StdCall)]
        public static extern uint SN_DVR_GetLastError();

        [DllImport(DllName, EntryPoint="SN_DVR_SDKInit", CallingConvention=CallingConvention.StdCall)]
        public static extern int SN_DVR_SDKInit();

        [DllImport(DllName, EntryPoint="SN_DVR_SDKUninit", CallingConvention=CallingConvention.StdCall)]
        public static extern int SN_DVR_SDKUninit();

        /// <summary>
        /// Strings marshal as ANSI by the DllImport default. Call Init on lpDeviceInfo first, so
        /// that its byte arrays match their SizeConst lengths before the native side fills them.
        /// </summary>
        [DllImport(DllName, EntryPoint="SN_DVR_UserLogon", CallingConvention=CallingConvention.StdCall)]
        public static extern int SN_DVR_UserLogon(string strDeviceIP, int Port, string UserName, string Passwd, ref SNDvrNetSdk.SN_DEVICEINFO lpDeviceInfo);

        [DllImport(DllName, EntryPoint="SN_DVR_UserLogoff", CallingConvention=CallingConvention.StdCall)]
        public static extern int SN_DVR_UserLogoff(int SessionID);

        /// <summary>
        /// This import leaves out CallingConvention, so it uses the default Winapi convention,
        /// which is stdcall on Windows x86 like the other imports.
        /// </summary>
        [DllImport(DllName, EntryPoint="SN_DVR_FindFirstFile")]
        public static extern int SN_DVR_FindFirstFile(ref SNDvrNetSdk.SN_DVR_FILECONDITION lpFileCondition, ref SNDvrNetSdk.SN_DVR_FILEDATA lpFileData);

        /// <summary>
        /// The bool return is a 4-byte BOOL; a loop keeps calling this until it returns false, then
        /// passes the same handle to SN_DVR_FindClose.
        /// </summary>
        [DllImport(DllName, EntryPoint="SN_DVR_FindNextFile", CallingConvention=CallingConvention.StdCall)]
        public static extern bool SN_DVR_FindNextFile(int lFindHandle, ref SNDvrNetSdk.SN_DVR_FILEDATA lpFileData);

        [DllImport(DllName, EntryPoint="SN_DVR_FindClose", CallingConvention=CallingConvention.StdCall)]
        public static extern bool SN_DVR_FindClose(int lFindHandle);

        /// <summary>
        /// Both file names go across as ANSI strings, and the returned int is the handle that
        /// SN_DVR_GetDownloadPos and SN_DVR_StopDownloadFile take.
        /// </summary>
        [DllImport(DllName, EntryPoint="SN_DVR_DownloadFileByName", CallingConvention=CallingConvention.StdCall)]
        public static extern int SN_DVR_DownloadFileByName(int lSessionID, string sDVRFileName, string sSavedFileName);

        [DllImport(DllName, EntryPoint="SN_DVR_StopDownloadFile", CallingConvention=CallingConvention.StdCall)]
        public static extern bool SN_DVR_StopDownloadFile(int lDownloadHandle);

        [DllImport(DllName, EntryPoint="SN_DVR_GetDownloadPos", CallingConvention=CallingConvention.StdCall)]
        public static extern int SN_DVR_GetDownloadPos(int lDownloadHandle);

        /// <summary>
        /// Both times are passed by reference, so the native side receives pointers to the caller's
        /// LPSN_DVR_TIME values.
        /// </summary>
        [DllImport(DllName, EntryPoint="SN_DVR_PlayBackByTime", CallingConvention=CallingConvention.StdCall)]
        public static extern int SN_DVR_PlayBackByTime(int lSessionID, int lChannel, ref SNDvrNetSdk.LPSN_DVR_TIME lpStartTime, ref SNDvrNetSdk.LPSN_DVR_TIME lpStopTime, IntPtr hWnd);

        [DllImport(DllName, EntryPoint="SN_DVR_StopPlayBack", CallingConvention=CallingConvention.StdCall)]
        public static extern bool SN_DVR_StopPlayBack(int lPlayHandle);

        [DllImport(DllName, EntryPoint="SN_DVR_PlayBackControl", CallingConvention=CallingConvention.StdCall)]
        public static extern bool SN_DVR_PlayBackControl(int lPlayHandle, int dwControlCode, int dwInValue, int lpOutValue);

        /// <summary>
        /// Mirrors the device description byte for byte: field order, widths and SizeConst values
        /// set every offset. The fields whose names start with dw here are declared as byte, so
        /// each holds only 0 to 255.
        /// </summary>
        public struct SN_DEVICEINFO
        {
            public uint cbsize;
            public uint dwVersion;
            public uint wLinkPort;
            public byte byAlarmInPortCount;
            public byte byAlarmOutPortCount;
            public byte byDiskCount;
            public byte byDeviceType;
            public byte byChannelCount;
            public byte byStartChannel;
            public byte byAudioChannelCount;
            public byte byIPChannelCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=SN_DEVICE_SERIALNO_LEN)]
            public byte[] sSerialNumber;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=MACADDR_LEN)]
            public byte[] byMacAddr;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=DEVICE_NAME_LEN)]
            public byte[] sDeviceName;
            public byte byRS232Num;
            public byte byRS485Num;
            public byte byNetworkPortNum;
            public byte byDiskCtrlNum;
            public byte byDecodeChans;
            public byte byVGANum;
            public byte byUSBNum;
            public byte byAuxoutNum;
            public byte dwSoftwareVersion;
            public byte dwSoftwareBuildDate;
            public byte dwDSPSoftwareVersion;
            public byte dwDSPSoftwareBuildDate;
            public byte dwPanelVersion;
            public byte dwHardwareVersion;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=MAX_PRODUCT_TYPE_LEN)]
            public byte[] ProductType;
            public byte u8HideAreaNum;
            public byte u8MotionAreaNum;
            public byte u8CoverAreaNum;
            public byte u8EmaiDestNUm;
            public byte u8DDNSMaxNum;
            public byte bGSM;
            public uint dwHttpPort;
            public uint dwSinglePort;
            public uint dwRPCPort;
            public uint dwDataPort;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
            public byte[] strGSMVersion;
            public uint dwTalkport;
            public byte byDeviceClass;
            public byte by3GDevNum;
            public byte byWIFIDevNum;
            /// <summary>
            /// 0x1c0 is 448 reserved bytes, and Init allocates the same length.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x1c0)]
            public byte[] Reserved;
            /// <summary>
            /// Must run before the struct is passed to native code, because each inline array has
            /// to exist at its SizeConst length.
            /// </summary>
            public void Init()
            {
                this.sSerialNumber = new byte[SN_DEVICE_SERIALNO_LEN];
                this.byMacAddr = new byte[MACADDR_LEN];
                this.sDeviceName = new byte[DEVICE_NAME_LEN];
                this.ProductType = new byte[MAX_PRODUCT_TYPE_LEN];
                this.strGSMVersion = new byte[40];
                this.Reserved = new byte[0x1c0];
            }
        }

        /// <summary>
        /// Six uint fields, 24 bytes in all. Init stores the values with no calendar check, so a
        /// month of 13, for example, passes through unchanged.
        /// </summary>
        public struct LPSN_DVR_TIME
        {
            public uint dwYear;
            public uint dwMonth;
            public uint dwDay;
            public uint dwHour;
            public uint dwMinute;
            public uint dwSecond;
            public void Init(uint year, uint month, uint day, uint hour, uint minute, uint second)
            {
                this.dwYear = year;
                this.dwMonth = month;
                this.dwDay = day;
                this.dwHour = hour;
                this.dwMinute = minute;
                this.dwSecond = second;
            }
        }

        /// <summary>
        /// Protect is a single byte followed by a uint, so sequential layout inserts three padding
        /// bytes before dwFileSizeLow. Inside this struct, the nested MAX_DEVICE_FILENAME_LEN hides
        /// the outer constant, which has the same value.
        /// </summary>
        public struct SN_DVR_FILEDATA
        {
            public const int MAX_DEVICE_FILENAME_LEN = 100;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=100)]
            public char[] strFileName;
            public int FileType;
            public byte Protect;
            public uint dwFileSizeLow;
            public uint dwFileSizeHigh;
            public SNDvrNetSdk.LPSN_DVR_TIME tmFileStartTime;
            public SNDvrNetSdk.LPSN_DVR_TIME tmFileEndTime;
            /// <summary>
            /// Only strFileName needs allocating; all the other fields are value types.
            /// </summary>
            public void Init()
            {
                this.strFileName = new char[100];
            }
        }

        /// <summary>
        /// Unlike SN_DEVICEINFO, the name and IP buffers here are char arrays, and under the
        /// default ANSI character set each element marshals as one byte.
        /// </summary>
        public struct SN_DVR_ALARMER
        {
            public uint cbsize;
            public uint flag;
            public int lSessionID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=SN_DEVICE_SERIALNO_LEN)]
            public byte[] sSerialNumber;
            public uint dwDeviceVersion;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=DEVICE_NAME_LEN)]
            public char[] sDeviceName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=MACADDR_LEN)]
            public byte[] byMacAddr;
            public uint wLinkPort;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=IPADDRESS_MAX_LEN)]
            public char[] sDeviceIP;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=IPADDRESS_MAX_LEN)]
            public char[] sSocketIP;
            public byte byIpProtocol;
            /// <summary>
            /// sDeviceIP and sSocketIP are sized with the literal 48, which equals
            /// IPADDRESS_MAX_LEN.
            /// </summary>
            public void Init()
            {
                this.sSerialNumber = new byte[SN_DEVICE_SERIALNO_LEN];
                this.sDeviceName = new char[DEVICE_NAME_LEN];
                this.byMacAddr = new byte[MACADDR_LEN];
                this.sDeviceIP = new char[48];
                this.sSocketIP = new char[48];
            }
        }

        /// <summary>
        /// pAlarmer arrives by value and pAlarmInfo as a marshaled string, with dwInfoLen passed
        /// alongside it.
        /// </summary>
        public delegate void PFN_DEVICEMSGCallBack(uint dwMsgType, SNDvrNetSdk.SN_DVR_ALARMER pAlarmer, string pAlarmInfo, uint dwInfoLen, IntPtr pContext);

        /// <summary>
        /// The search condition passed to SN_DVR_FindFirstFile: lSessionID carries the logon
        /// session number, and the two LPSN_DVR_TIME values carry the start and end times.
        /// </summary>
        public struct SN_DVR_FILECONDITION
        {
            public int lSessionID;
            public int lChannel;
            public uint dwFileType;
            public uint dwIsLocked;
            public SNDvrNetSdk.LPSN_DVR_TIME tmStartTime;
            public SNDvrNetSdk.LPSN_DVR_TIME tmEndTime;
        }
    }
}
