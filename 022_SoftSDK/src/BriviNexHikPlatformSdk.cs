/*
 * Declares managed P/Invoke bindings to a native platform library loaded from a relative path,
 * plus the constants and enums its calls take. Most calls take an integer user handle as their
 * last argument. Stream-level calls take an integer stream handle instead. Resource data is read
 * cursor-style: open a resource type with Plat_QueryResource, step with Plat_MoveNext, and read
 * each field by name with Plat_GetValueStr or Plat_GetValueInt using the string keys below. Two
 * private extern functions return raw char pointers, and public wrappers turn those pointers into
 * managed strings.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DWORD = System.UInt32;
namespace Soft.SDK
{
    /// <summary>
    /// 公路管理终端SDK
    /// </summary>
    public class BriviNexHikPlatformSdk
    {
        #region c#属性

        //theCellItem
        public const string ControlUnitID = "ControlUnitID";
        /// <summary>
        /// Each key's string value, not the constant's name, is what crosses to native code as
        /// propertyName. Renaming a constant is harmless, but editing its literal changes which
        /// property is requested.
        /// </summary>
        public const string ControlUnitName = "ControlUnitName";
        public const string UpControlUnitID = "UpControlUnitID";

        //theRegionItem
        public const string region_id = "region_id";
        /// <summary>
        /// Keys for region resources. They are read the same way as the control unit keys, through
        /// the propertyName argument.
        /// </summary>
        public const string region_name = "region_name";
        public const string region_high = "region_high";
        public const string region_level = "region_level";
        public const string region_cellLsh = "region_cellLsh";

        //theDeviceItem
        public const string device_id = "device_id";
        /// <summary>
        /// Keys for device resources. No attribute in this class fixes their value types, so the
        /// caller chooses between Plat_GetValueStr and Plat_GetValueInt for each key.
        /// </summary>
        public const string device_name = "device_name";
        public const string device_type = "device_type";
        public const string device_state = "device_state";
        public const string device_talk = "device_talk";
        public const string device_chan = "device_chan";
        public const string ip_address = "ip_address";
        public const string device_port = "device_port";

        //theDeviceRes From DeviceItem
        public const string cell_id = "cell_id";
        /// <summary>
        /// These device resource keys sit under the DeviceItem group, with cell_id next to the
        /// alarm input and output entries.
        /// </summary>
        public const string device_alarmin = "device_alarmin";
        public const string device_alarmout = "device_alarmout";

        //theCameraItem
        public const string category_id = "category_id";

        //theAlarminIteam
        //from DeviceItem
        public const string inport = "inport";

        //theAlarmOutItem
        public const string ConnectType = "ConnectType";

        //theStreamMediaItem
        public const string controlunit_id = "controlunit_id";
        /// <summary>
        /// Keys for stream media items. Plat_QueryRecordFile takes its start and end times as int,
        /// so any time read back through starttime or endtime has to fit that range before it is
        /// passed in again.
        /// </summary>
        public const string parent_device_id = "parent_device_id";
        public const string starttime = "starttime";
        public const string endtime = "endtime";
        public const string type = "type";
        public const string filename = "filename";
        public const string size = "size";

        //aticveProperty
        public const int PLAY_START = 10001;
        /// <summary>
        /// These are consecutive int codes from 10001 to 10005, the same type as Plat_PlayControl's
        /// iCommand parameter. Any extra argument for a command goes in iParam.
        /// </summary>
        public const int PLAY_PAUSE = 10002;
        public const int PLAY_FAST = 10003;
        public const int PLAY_SLOW = 10004;
        public const int PLAY_OFFSET = 10005;
        #endregion
        /// <summary>
        /// 处理资源类型
        /// </summary>
        public enum iResourceType
        {
            /// <summary>
            /// Callers cast these values to int for Plat_QueryResource and Plat_GetResourceState.
            /// The numbering has a gap: after ALARMOUT = 5 comes CROSSING = 0x00A, which is 10, so
            /// 6 through 9 are not defined here.
            /// </summary>
            CELL = 0x000,     /*< 监控中心*/
            REGION = 0x001,     /*< 区域*/
            DEVICE = 0x002,     /*< 设备*/
            CAMERA = 0x003,     /*< 摄像机*/
            ALARMIN = 0x004,     /*< 报警输入*/
            ALARMOUT = 0x005,     /*< 报警输出*/
            CROSSING = 0x00A,     /*< 卡口*/
        };
        /// <summary>
        /// 流媒体查找的存储设备类型
        /// </summary>
        public enum FindVideoFileType
        {
            /// <summary>
            /// The Description text can be read by reflection through DescriptionAttribute, for
            /// example for display. No signature in this class takes this enum, so callers convert
            /// it themselves, to its int value 0–4 or its name.
            /// </summary>
            [Description("IPSAN")]
            IPSAN = 0,
            [Description("DEVICE")]
            DEVICE = 1,
            [Description("PCNVR")]
            PCNVR = 2,
            [Description("帮诺存储")]
            BANGNUOCUNCHU = 3,
            [Description("所有")]
            ALL = 4
        }
        /// <summary>
        /// Plat_StartDownLoad, Plat_PlayVideo and Plat_PlayPlayBackVideo take this delegate and
        /// hand it to native code. The caller must keep the delegate instance referenced for as
        /// long as native code may invoke it, or the garbage collector can reclaim it.
        /// </summary>
        public delegate void fStreamCallback(int handle, IntPtr data, int size, IntPtr pUser, int iDataType);
        /// <summary>
        /// The path is relative, so the DLL is resolved against the process's DLL search order
        /// (normally the application directory first); the Platform.dll must sit in a
        /// BriviNexHikSdk subfolder there.
        /// </summary>
        private const string DllName = "BriviNexHikSdk\\Platform.dll";
        /// <summary>
        /// 初始化平台SDK
        /// </summary>
        [DllImport(DllName, EntryPoint = "Plat_Init")]
        public static extern int Plat_Init();
        /// <summary>
        /// 释放SDK
        /// </summary>
        [DllImport(DllName, EntryPoint = "Plat_Free")]
        public static extern int Plat_Free();

        /// <summary>
        /// 登入平台
        /// </summary>
        /// <param name="cscmsURL">平台服务器地址</param>
        /// <param name="csUserName">用于验证的账号</param>
        /// <param name="csPSW">密码</param>
        /// <param name="csPort">端口</param>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Plat_LoginCMS")]
        public static extern int Plat_LoginCMS(string cscmsURL, string csUserName, string csPSW, string csPort, int iLoginType = 0);
        /// <summary>
        /// 登出当前平台
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Plat_LogoutCMS")]
        public static extern int Plat_LogoutCMS(int iUserhandle);
        /// <summary>
        /// 返回上一个操作失败的错误码
        /// </summary>
        [DllImport(DllName, EntryPoint = "Plat_GetLastError")]
        public static extern int Plat_GetLastError();
        /// <summary>
        /// 打开当前平台服务下的资源
        /// </summary>
        /// <param name="iResourceType">资源类型</param>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Plat_QueryResource")]
        public static extern int Plat_QueryResource(int iResourceType, int iUserHandle);
        /// <summary>
        /// 获取平台中的下一个资源
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Plat_MoveNext")]
        public static extern int Plat_MoveNext(int iUserHandle);
        /// <summary>
        /// 获取字符串类型资源属性值
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Plat_GetValueStr")]
        private static extern IntPtr Plat_GetValueStrPtr(string propertyName, int iUserHandle);
        /// <summary>
        /// The native function returns a char pointer. Marshal.PtrToStringAnsi copies that text
        /// into a managed string, so no raw pointer escapes to callers. A null pointer from native
        /// code yields a null string instead of an exception.
        /// </summary>
        public static string Plat_GetValueStr(string propertyName, int iUserHandle)
        {
            // The propertyName string is marshalled as the default ANSI string for DllImport. Keys
            // containing characters outside the current code page may therefore not round-trip.
            return Marshal.PtrToStringAnsi(Plat_GetValueStrPtr(propertyName, iUserHandle));
        }
        /// <summary>
        /// 获取int类型资源属性值
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Plat_GetValueInt")]
        public static extern int Plat_GetValueInt(string propertyName, int iUserHandle);
        /// <summary>
        /// 获取摄像头的视频文件
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Plat_QueryRecordFile")]
        public static extern int Plat_QueryRecordFile(string csCameraID, int lStartTime, int lEndtime, string csQueryCondition, int iUserHandle);
        /// <summary>
        /// 获取摄像头实时流媒体播放url
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Plat_QueryRealStreamURL")]
        private static extern IntPtr Plat_QueryRealStreamURLPtr(string csCameraID, int iUserHandle);
        /// <summary>
        /// This wrapper follows the same pattern as Plat_GetValueStr: the private Ptr variant is
        /// the raw extern call, and this method copies the ANSI text. It returns a string, which is
        /// the type Plat_PlayVideo's URL parameter takes.
        /// </summary>
        public static string Plat_QueryRealStreamURL(string csCameraID, int iUserHandle)
        {
            // The returned URL is a copy, so keeping it does not depend on the native buffer
            // staying valid after later calls.
            return Marshal.PtrToStringAnsi(Plat_QueryRealStreamURLPtr(csCameraID, iUserHandle));
        }
        /// <summary>
        /// 下载视频文件
        /// </summary>
        /// <param name="csURL">传入URL</param>
        /// <param name="csSaveFilePath">下载文件的保存路径</param>
        /// <param name="lStartTime">下载的文件的起始时间</param>
        /// <param name="lEndtime">下载的文件的结束时间</param>
        /// <param name="lMAXFileSize">下载的文件的最大文件值</param>
        /// <param name="fstreamCallback">下载过程中的回调函数</param>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Plat_StartDownLoad")]
        public static extern int Plat_StartDownLoad(string csURL, string csSaveFilePath, int lStartTime, int lEndtime, long lMAXFileSize, int iUserHandle, fStreamCallback fstreamCallback, IntPtr pUser);
        /// <summary>
        /// 停止下载
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Plat_StopDownLoad")]
        public static extern int Plat_StopDownLoad(int streamhandle);
        /// <summary>
        /// 下载文件的进度
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Plat_GetFilePercent")]
        public static extern int Plat_GetFilePercent(int hStream, ref long pVal);
        /// <summary>
        /// 实时流播放视频
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Plat_PlayVideo")]
        public static extern int Plat_PlayVideo(string URL, int hWnd, int iUserHandle, fStreamCallback StreamCallback, IntPtr pUser);
        /// <summary>
        /// 流媒体回放播放视频
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Plat_PlayPlayBackVideo")]
        public static extern int Plat_PlayPlayBackVideo(Int64 hWnd, int iUserHandle, int lStartTime, int lEndTime, fStreamCallback fstreamCallback, IntPtr pUser);
        /// <summary>
        /// 停止播放
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Plat_StopVideo")]
        public static extern int Plat_StopVideo(int hStream);
        /// <summary>
        /// 获取回放视频的长宽
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Plat_GetVideoSize")]
        public static extern bool Plat_GetVideoSize(int hStream, ref Int64 pWidth, ref Int64 pHeitgh);
        /// <summary>
        /// 播放控制
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Plat_PlayControl")]
        public static extern int Plat_PlayControl(int hStream, int iCommand, int iParam);
        /// <summary>
        /// 获取回访视频的进度
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Plat_GetPlaybackPercent")]
        public static extern int Plat_GetPlaybackPercent(int hStream, ref long pVal);
        /// <summary>
        /// 获取资源状态
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "Plat_GetResourceState")]
        public static extern int Plat_GetResourceState(string csResourceID, int iResourceType, ref long currentState, int iUserHandle);
    }
}
