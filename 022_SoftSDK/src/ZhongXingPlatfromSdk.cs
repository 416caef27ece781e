/*
 * Declares the managed side of a native platform SDK: session setup, device and record-file
 * queries, live and file playback, and downloads, each a stdcall import taking ANSI strings and
 * ints. The string constants hold exact key names whose type matches the propertyName argument of
 * ZXVNMS_GetValueStr and ZXVNMS_GetValueInt. The integer constants and the two enums supply the
 * codes expected by the int parameters devType, ValidateType and Bound. No managed state is kept;
 * anything carried between calls lives inside the native library.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public class ZhongXingPlatfromSdk
    {
        /// <summary>
        /// The casing of these keys is inconsistent ("Map", "OfficeID", "cmsType", "user_name").
        /// Pass each value exactly as written, since the names of the C# constants do not predict
        /// the spelling of their values.
        /// </summary>
        public const string Domain       = "domain";
        public const string Id           = "id";
        public const string Name         = "name";
        public const string Ip           = "ip";
        public const string Port         = "port";
        public const string Link_mode    = "link_mode";
        public const string CmsType      = "cmsType";
        public const string Mduip        = "mduip";
        public const string Mduport      = "mduport";
        public const string State        = "state";
        public const string Domain_type  = "domain_type";
        public const string User_name    = "user_name";
        public const string User_password = "user_password";
        public const string Domain_dll   = "domain_dll";
        public const string Map          = "Map";
        public const string OfficeID     = "OfficeID";
        public const string OfficeName   = "OfficeName";
        public const string UpOfficeID   = "UpOfficeID";
        public const string city_id      = "city_id";
        public const string province_id  = "province_id";
        public const string device_id    = "device_id";
        public const string device_name  = "device_name";
        public const string device_type  = "device_type";
        public const string login_state  = "login_state";
        public const string office_id    = "office_id";
        public const string privilege_flag = "privilege_flag";
        public const string service_addr = "service_addr";
        public const string service_port = "service_port";
        public const string web_page     = "web_page";
        public const string connect_server_id = "connect_server_id";
        public const string dispatch_server_id = "dispatch_server_id";
        public const string encoder_state = "encoder_state";
        public const string encoder_type  = "encoder_type";
        public const string ip_address    = "ip_address";
        public const string address      = "address";
        public const string category_id  = "category_id";
        public const string control_port = "control_port";
        public const string inport       = "inport";
        public const string is_controlable = "is_controlable";
        public const string parent_device_id = "parent_device_id";
        public const string port_param   = "port_param";
        public const string pos_control  = "pos_control";
        public const string ptz_protocol = "ptz_protocol";
        public const string do_port      = "do_port";
        public const string do_state     = "do_state";
        public const string encoder_deviceid = "encoder_deviceid";
        public const string alarm_level  = "alarm_level";
        public const string alarm_type   = "alarm_type";
        public const string description  = "description";
        public const string di_port      = "di_port";
        public const string di_state     = "di_state";
        public const string encoder_id   = "encoder_id";
        public const string outport      = "outport";
        public const string starttime    = "starttime";
        public const string endtime      = "endtime";
        public const string type         = "type";
        public const string filename     = "filename";
        public const string size         = "size";

        /// <summary>
        /// ZXVNMS_InitSession takes this as a plain int, so callers cast it, as in
        /// (int)ValidateType.MacValidate. MACUSBValidate's value 3 equals MacValidate (1) |
        /// USBValidate (2).
        /// </summary>
        public enum ValidateType
        {
            NotValidate = 0,
            MacValidate = 1,
            USBValidate = 2,
            MACUSBValidate = 3
        };

        /// <summary>
        /// Bound is 0 and NotBound is 1. Code that treats the value as a yes/no flag must not read
        /// 1 as "bound". It is passed as the last, int argument of ZXVNMS_InitSession.
        /// </summary>
        public enum BoundType
        {
            Bound = 0,
            NotBound = 1
        };

        /// <summary>
        /// These codes fall in three groups: 0 to 7, 16 to 19, and 32. They match the int devType
        /// parameters of ZXVNMS_QueryDevices, ZXVNMS_QueryDevicesForDomain and
        /// ZXVNMS_SetCurrentDevType. Nothing here rejects other values, so a code outside these
        /// groups still reaches the native call.
        /// </summary>
        public const int OFFICE = 0;
        public const int PLATFORM_DEVICE = 1;
        public const int ENCODER = 2;
        public const int DECODER = 3;
        public const int CAMERA = 4;
        public const int DI_DEVICE = 5;
        public const int DO_DEVICE = 6;
        public const int TV_WALL = 7;
        public const int PRESET = 16;
        public const int RECORDFILE = 17;
        public const int ALARMLINKAGE = 18;
        public const int ENCODERTYPE = 19;
        public const int PLATE_DOMAIN = 32;

        public const int Zero = 0;

        private const string DllName = "ZhongXingPlatformSdk\\ZxvnmsSDK.dll";

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_Init();

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_Free();

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_SetLoginField(string fieldName);

        /// <summary>
        /// UserMacAddr and UserUsbKey are marshaled as ANSI strings like every other string
        /// argument in this class.
        /// </summary>
        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_InitSession(string ip, int port, string userName, string pswd, int ValidateType, string UserMacAddr, string UserUsbKey, int Bound);

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_TerminateSession(int handle);

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_SwitchCMS(int handle);

        /// <summary>
        /// For a string return, the marshaller copies the native ANSI text into a managed string
        /// and then frees the native buffer with CoTaskMemFree. The same applies to
        /// ZXVNMS_GetSessionID and ZXVNMS_GetCMSIP.
        /// </summary>
        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern string ZXVNMS_GetUserID();

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_GetUserType();

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern string ZXVNMS_GetSessionID();

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern string ZXVNMS_GetCMSIP();

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_GetCMSPort();

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_QueryDevices(int devType);

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_QueryDevicesForDomain(int devType, string domain);

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_QueryPreset(string cameraID);

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_QueryAlarmLinkage(string alarm_device_id);


        /// <summary>
        /// ZXVNMS_MoveNext and ZXVNMS_MoveFirst take no handle and no query id. Whatever position
        /// they move is therefore held inside the native library, not passed in on each call.
        /// </summary>
        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_MoveNext();

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_MoveFirst();

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_SetCurrentDevType(int devType);

        /// <summary>
        /// Declared as IntPtr, so the native pointer comes back unchanged and nothing is freed. The
        /// caller reads the text itself, for example with Marshal.PtrToStringAnsi, and should check
        /// for IntPtr.Zero first.
        /// </summary>
        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr ZXVNMS_GetValueStr(string propertyName);

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_GetValueInt(string propertyName);

        /// <summary>
        /// The start and end times are passed as plain strings. No format is checked on the managed
        /// side, so any mistake in the format only shows in the native result.
        /// </summary>
        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_QueryRecordFileEx(string cameraID, string startTime, string endTime, int nType, int locate);

        /// <summary>
        /// filesize is an int, so it can express at most 2,147,483,647 bytes. The save path is
        /// marshaled as ANSI, so characters outside the current code page do not survive the
        /// conversion.
        /// </summary>
        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_DownloadFile(string cameraID, string filename, int filesize, int locate, string savefilepath);

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_StopFileDownload(int handle);

		/// <summary>
		/// hWnd is an int here rather than an IntPtr, so a window handle must be converted before
		/// the call, for example with handle.ToInt32().
		/// </summary>
		[DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_PlayVideo(string cameraID, int hWnd);

		[DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_StopVideo(int handle);

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_PlayFile(string cameraID, string filename, int filesize, int locate, int hWnd);

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_StopFilePlay(int handle);

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_SetFilePlayOffset(int handle, int offset);

        /// <summary>
        /// bPause is marshaled as a 4-byte Win32 BOOL: true becomes 1 and false becomes 0.
        /// </summary>
        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_PauseFilePlay(int handle, bool bPause);

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_SlowFilePlay(int handle);

        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_FastFilePlay(int handle);

        /// <summary>
        /// Only CharSet is given here, so the calling convention falls back to the platform
        /// default, which is StdCall on Windows. ref int passes the address of the caller's
        /// variable, and the value the native side writes there is visible after the call returns.
        /// </summary>
        [DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CharSet = CharSet.Ansi)]
        public static extern int ZXVNMS_GetFilePercent(int handle, ref int pVal);

		[DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_GetFilePercentEx(int sessionhandle, int handle, ref int pVal);

		[DllImport("ZhongXingPlatformSdk\\ZxvnmsSDK.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int ZXVNMS_GetDownloadRemainTime(int handle, ref int pVal);

	}
}
