/*
 * Declares the managed bindings for two native libraries, a network library and a playback
 * library, both called with the stdcall convention. The nested structs mirror native layouts field
 * by field, so declaration order, field types and SizeConst values decide the bytes the marshaler
 * produces. Callers build parameter structs, use Init to allocate the fixed-size arrays, and pass
 * the structs by reference. The IntPtr returned by RSNetConnectionStart is the connection argument
 * that the device-info, query, download and record-play calls take. Delegate fields carry managed
 * callbacks across to native code as function pointers.
 */
namespace Soft.SDK
{
    using System;
    using System.Runtime.InteropServices;

    public class RsNetSdk
    {
        private const int MaxIpLen = 16;
        private const int MaxNameLen = 36;
        private const int MAX_NET_PARAMS_LEN = 32;
        private const int MAX_PATH = 260;
        /// <summary>
        /// Integer play types with -1 for an unknown type; RSPlayCreatePlayInstance takes its
        /// play_type as an int, and these are the named values declared beside it.
        /// </summary>
        public const int PLAY_UNKNOW_TYPE = -1;
        public const int PLAY_LOCALFILE_TYPE = 0;
        public const int PLAY_NETFILE_TYPE = 1;
        public const int PLAY_NETSTREAM_TYPE = 2;
        public const int PLAY_DUALTALK_TYPE = 3;
        public const int PLAY_SYNC_TYPE = 4;
        /// <summary>
        /// Both library names include a relative folder, so the DLLs must be found under an
        /// RsNetSdk folder at load time; the first call into a missing library throws
        /// DllNotFoundException.
        /// </summary>
        private const string DllName = "RsNetSdk\\RSNet.dll";
        private const string PLAYDllName = "RsNetSdk\\RSPlay.dll";

        /// <summary>
        /// Returns a raw pointer rather than a managed string, so the caller has to convert it, for
        /// example with Marshal.PtrToStringAnsi if it points at text.
        /// </summary>
        [DllImport(DllName, EntryPoint="RSNetGetLastError", CallingConvention=CallingConvention.StdCall)]
        public static extern IntPtr RSNetGetLastError();

        /// <summary>
        /// A bool return marshals as a 4-byte Win32 BOOL by default, so any nonzero native value
        /// reads as true.
        /// </summary>
        [DllImport(DllName, EntryPoint="RSNetInit", CallingConvention=CallingConvention.StdCall)]
        public static extern bool RSNetInit();

        [DllImport(DllName, EntryPoint="RSNetRelease", CallingConvention=CallingConvention.StdCall)]
        public static extern void RSNetRelease();

        /// <summary>
        /// The string fields of param become ANSI string pointers and its delegates become function
        /// pointers, and a function pointer is only valid while its delegate is reachable; keep the
        /// delegates referenced for as long as callbacks can arrive.
        /// </summary>
        [DllImport(DllName, EntryPoint="RSNetConnectionStart", CallingConvention=CallingConvention.StdCall)]
        public static extern IntPtr RSNetConnectionStart(ref RsNetSdk.RSNetConnectionParam param);

        /// <summary>
        /// The handle is passed by reference, so the native side receives the address of the
        /// caller's variable rather than its value.
        /// </summary>
        [DllImport(DllName, EntryPoint="RSNetConnectionStop", CallingConvention=CallingConvention.StdCall)]
        public static extern void RSNetConnectionStop(ref IntPtr RSNetConnection);

        /// <summary>
        /// infoSize is the byte count of the buffer behind info;
        /// Marshal.SizeOf(typeof(RsNetSdk.LoginRsp)) gives the marshaled size, and LoginRsp.Init
        /// must run first so its inline arrays exist at their declared lengths.
        /// </summary>
        [DllImport(DllName, EntryPoint="RSNetGetDevInfo", CallingConvention=CallingConvention.StdCall)]
        public static extern bool RSNetGetDevInfo(IntPtr RSNetConnection, ref RsNetSdk.LoginRsp info, uint infoSize);

        [DllImport(DllName, EntryPoint="RSNetQueryRecord", CallingConvention=CallingConvention.StdCall)]
        public static extern bool RSNetQueryRecord(IntPtr RSNetConnection, ref RsNetSdk.RSNetQueryRecordParam param);

        /// <summary>
        /// RSNetDownloadRecordParam holds raw pointers and a callback, and these may still be used
        /// after this call returns, so they must stay valid for the whole download.
        /// </summary>
        [DllImport(DllName, EntryPoint="RSNetStartDownloadRecord", CallingConvention=CallingConvention.StdCall)]
        public static extern IntPtr RSNetStartDownloadRecord(IntPtr RSNetConnection, ref RsNetSdk.RSNetDownloadRecordParam param);

        [DllImport(DllName, EntryPoint="RSNetStopDownloadRecord", CallingConvention=CallingConvention.StdCall)]
        public static extern void RSNetStopDownloadRecord(ref IntPtr RSNetDownloadRecord);

        /// <summary>
        /// Returns a uint player id, which is the player_id argument that the window and start
        /// calls take.
        /// </summary>
        [DllImport(PLAYDllName, EntryPoint="RSPlayCreatePlayInstance", CallingConvention=CallingConvention.StdCall)]
        public static extern uint RSPlayCreatePlayInstance(int play_type);

        [DllImport(PLAYDllName, EntryPoint="RSPlaySetPlayWnd", CallingConvention=CallingConvention.StdCall)]
        public static extern int RSPlaySetPlayWnd(uint player_id, IntPtr hwnd);

        [DllImport(PLAYDllName, EntryPoint="RSPlayDelPlayWnd", CallingConvention=CallingConvention.StdCall)]
        public static extern int RSPlayDelPlayWnd(uint player_id, IntPtr hwnd);

        [DllImport(PLAYDllName, EntryPoint="RSPlayStartPlay", CallingConvention=CallingConvention.StdCall)]
        public static extern int RSPlayStartPlay(uint player_id);

        /// <summary>
        /// Unlike the calls around it, this entry point is in the network library and takes the
        /// connection handle rather than a player id.
        /// </summary>
        [DllImport(DllName, EntryPoint="RSNetStartRecordPlay", CallingConvention=CallingConvention.StdCall)]
        public static extern IntPtr RSNetStartRecordPlay(IntPtr connection, ref RsNetSdk.RSNetRecordPlayParam param);

        /// <summary>
        /// Permission block nested inside LoginRsp, made of nine uint fields followed by 16
        /// reserved uints; Init must allocate Reserved before marshaling so that the array matches
        /// its SizeConst.
        /// </summary>
        public struct UserRightWrap
        {
            public uint UserSetRight;
            public uint PreviewChannel;
            public uint PlayBackChannel;
            public uint BackupChannel;
            public uint PtzControlChannel;
            public uint UserPreview;
            public uint UserPlayBack;
            public uint UserBackup;
            public uint UserPtzControl;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=16)]
            public uint[] Reserved;
            public void Init()
            {
                this.Reserved = new uint[16];
            }
        }

        /// <summary>
        /// Field order, types and sizes define the native layout byte for byte, so fields must not
        /// be reordered or resized. Under the default ANSI setting, each char array marshals as one
        /// byte per element. The private fields still hold their slots in the layout, even though
        /// they cannot be read from outside.
        /// </summary>
        public struct LoginRsp
        {
            public int DevType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=36)]
            public char[] DevVer;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=36)]
            public char[] DeviceName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=36)]
            public char[] MacAddr;
            private uint DeviceID;
            public RsNetSdk.UserRightWrap UserRight;
            public uint UserKey;
            public uint TotalFPS;
            public int ChannelNum;
            public byte VideoFormat;
            public byte AlarmInNum;
            public byte AlarmOutNum;
            public byte AIAnalyzeCap;
            public byte AIAnalyzeChannels;
            private byte SerialNum;
            private byte ISAdmin;
            private byte AudioNum;
            private byte ResolutioFrameFix;
            public byte PreviewOff;
            public byte VideoCoverNum;
            public byte SupportSpot;
            public byte SubStreamMin;
            public uint SubStreamMax;
            public char PlatformSupport;
            public ushort ChnInfoSize;
            public byte SubStreamRestrict;
            public byte DualtalkShowTag;
            public byte RouterShowTag;
            public byte LANShowTag;
            public uint PlatFormShowTag;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=24)]
            public char[] ProductName;
            public uint PlatFormSwitch;
            public byte VideoActivateSwitch;
            public byte MotionMode;
            public byte ResolutionMode;
            public byte HidePhonePage;
            public byte UpgradeType;
            public byte ElecLockFlag;
            public ushort TotalFPS_960;
            public byte WifiStatus;
            public byte Reserved1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
            public byte[] Reserved2;
            /// <summary>
            /// Allocates every inline array at its SizeConst length; 0x18 is 24, which matches
            /// ProductName.
            /// </summary>
            public void Init()
            {
                this.DevVer = new char[36];
                this.DeviceName = new char[36];
                this.MacAddr = new char[36];
                this.ProductName = new char[0x18];
                this.Reserved2 = new byte[3];
            }
        }

        /// <summary>
        /// An 8-byte date made of a ushort year followed by six bytes. Inside RsNetSdk this name
        /// hides System.DateTime, and other members refer to it as RsNetSdk.DateTime.
        /// </summary>
        public struct DateTime
        {
            public ushort Year;
            public byte Month;
            public byte Day;
            public byte Hour;
            public byte Minute;
            public byte Second;
            public byte Reserved;
            /// <summary>
            /// Copies the values without any range check and leaves Reserved alone, so a freshly
            /// created struct keeps Reserved at zero.
            /// </summary>
            public void Init(ushort year, byte month, byte day, byte hour, byte minute, byte second)
            {
                this.Year = year;
                this.Month = month;
                this.Day = day;
                this.Hour = hour;
                this.Minute = minute;
                this.Second = second;
            }
        }

        public struct QueryRecordReq
        {
            public uint Channel;
            public RsNetSdk.DateTime BeginTime;
            public RsNetSdk.DateTime EndTime;
            public uint Type;
            /// <summary>
            /// QueryRecordReq is a struct, so this changes only the instance it is called on.
            /// Calling param.Req.InitBegin on a local RSNetQueryRecordParam updates param in place,
            /// but calling it on a copy leaves param unchanged.
            /// </summary>
            public void InitBegin(ushort year, byte month, byte day, byte hour, byte minute, byte second)
            {
                this.BeginTime = new RsNetSdk.DateTime();
                this.BeginTime.Init(year, month, day, hour, minute, second);
            }

            public void InitEnd(ushort year, byte month, byte day, byte hour, byte minute, byte second)
            {
                this.EndTime = new RsNetSdk.DateTime();
                this.EndTime.Init(year, month, day, hour, minute, second);
            }
        }

        /// <summary>
        /// FileName is a fixed buffer of 260 elements, marshaled as ANSI, so a path longer than
        /// that cannot be stored in it.
        /// </summary>
        public struct RSNetDownloadRecordLocalParam
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=260)]
            public char[] FileName;
            public uint FileType;
            public void Init()
            {
                this.FileName = new char[260];
            }
        }

        public enum FileDownState
        {
            FileDowm_Not,
            FileDowm_Waitting,
            FileDowm_Downing,
            FileDowm_Complete
        }

        public struct PreviewParam
        {
            public uint Channel;
            public byte Type;
            public byte Content;
            public byte Reserved;
        }

        /// <summary>
        /// A delegate passed to native code must stay referenced while callbacks can arrive;
        /// otherwise the garbage collector may free its thunk, and the next callback fails.
        /// </summary>
        public delegate void RSNetAlarmRptCallback(ushort type, IntPtr data, int size, IntPtr userParam);

        public delegate void RSNetConnectionCallback(IntPtr wparam, IntPtr lparam);

        public struct RSNetConnectionParam
        {
            public string IP;
            public int Port;
            public string UserName;
            public string Password;
            public IntPtr Wnd;
            public int Message;
            public IntPtr UserParam;
            public bool AutoReconnect;
            public RsNetSdk.RSNetAlarmRptCallback AlarmRptCallback;
            public bool AlarmRptDesired;
            public RsNetSdk.RSNetConnectionCallback ConnCallback;
        }

        /// <summary>
        /// DevRecordFile and LocalParam are raw pointers. Whatever they point at must be copied
        /// into unmanaged memory by the caller, for example with Marshal.AllocHGlobal and
        /// Marshal.StructureToPtr, and freed by the caller afterwards.
        /// </summary>
        public struct RSNetDownloadRecordParam
        {
            public uint Channel;
            public IntPtr DevRecordFile;
            public IntPtr LocalParam;
            public IntPtr UserParam;
            public RsNetSdk.RSNetDownloadRecordStatusCallback StatusCallback;
        }

        /// <summary>
        /// code and param are passed by reference, so the native side hands over their addresses.
        /// </summary>
        public delegate void RSNetDownloadRecordStatusCallback(ref uint code, ref uint param, IntPtr userParam);

        public delegate void RSNetPreviewDataCallback(IntPtr data, uint size, IntPtr userParam);

        public struct RSNetPreviewParam
        {
            public RsNetSdk.PreviewParam Param;
            public uint Protocol;
            public bool AutoReconnect;
            public RsNetSdk.RSNetPreviewDataCallback DataCallback;
            public IntPtr UserParam;
            public IntPtr Wnd;
            public uint Message;
        }

        public delegate void RSNetQueryRecordDayOutlineCallback(ref RsNetSdk.RecordDayOutlineRsp rsp, IntPtr userParam);

        public delegate void RSNetQueryRecordDetailCallback(ref RsNetSdk.RecordDetailRsp rsp, IntPtr UserParam);

        public struct RSNetQueryRecordParam
        {
            public uint Type;
            public RsNetSdk.QueryRecordReq Req;
            public RsNetSdk.RSNetQueryRecordDetailCallback DetailCallback;
            public RsNetSdk.RSNetQueryRecordDayOutlineCallback DayOutlineCallback;
            public IntPtr UserParam;
        }

        /// <summary>
        /// The bool return marshals back to native code as a 4-byte BOOL.
        /// </summary>
        public delegate bool RSNetRecordPlayDataCallback(IntPtr data, uint size, IntPtr userParam);

        public struct RSNetRecordPlayParam
        {
            public uint Channel;
            public uint Type;
            public RsNetSdk.DateTime Begin;
            public RsNetSdk.DateTime End;
            public RsNetSdk.RSNetRecordPlayDataCallback DataCallback;
            public IntPtr UserParam;
            public IntPtr Wnd;
            public uint Message;
        }

        /// <summary>
        /// Every field is 4 bytes wide, giving a 32-byte sequential layout with no padding.
        /// </summary>
        public struct RecordDayOutlineRsp
        {
            public uint StructSize;
            public int Year;
            public int Month;
            public int Day;
            public int Hour;
            public int Minute;
            public int Second;
            public int Type;
        }

        /// <summary>
        /// The layout is 4 + 8 + 8 + 4 + 4 = 28 bytes. Each DateTime is 8 bytes with 2-byte
        /// alignment, so Type falls at offset 20 and Size at 24 without padding.
        /// </summary>
        public struct RecordDetailRsp
        {
            public uint StructSize;
            public RsNetSdk.DateTime Begin;
            public RsNetSdk.DateTime End;
            public uint Type;
            public uint Size;
        }

        /// <summary>
        /// state is declared as int rather than FileDownState, so storing an enum value in it needs
        /// an explicit cast.
        /// </summary>
        public struct recfile_info_t
        {
            public int state;
            public RsNetSdk.RecordDetailRsp rsp;
            public IntPtr RSNetDownloadRecord;
        }
    }
}
