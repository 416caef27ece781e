/*
 * Reads license records through a native StdCall library and turns them into managed
 * NPLCSAuthorInfo values. GetLicenseInfo fills a byte buffer sized for 20 raw NPLCS_AuthorInfo
 * records, then slices it record by record through bytesToStruct. Failures are not thrown: the
 * method returns null and stores the native code in a static field that GetLastError reads.
 * GetHardware asks for the maximum hardware-ID size, fetches the ID into a buffer of that size and
 * decodes it as text.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Soft.SDK
{
    /// <summary>
    /// 授权信息
    /// </summary>
    public class JalnoNorLcsInfo
    {
        /// <summary>
        /// Shared static state, written only when the native check returns nonzero and never reset
        /// on success; after a successful call GetLastError still returns the last failure's code,
        /// or NPLCS_ERR_NONE (the zero default) if none occurred.
        /// </summary>
        private static ErrorCode _errorCode;

         internal const string DllName = @"NPLCS_GetLcsInfo.dll";

        #region DLL方法

        [DllImport(DllName, EntryPoint = "NPLCS_GetLicenseInfo", CallingConvention = CallingConvention.StdCall)]
        internal static extern int NPLCS_GetLicenseInfo(string lcsFilePath, byte[] lcsFileInfo, ref int maxCount);

        [DllImport(DllName, EntryPoint = "NPLCS_GetLicenseInfoByJson", CallingConvention = CallingConvention.StdCall)]
        internal static extern int NPLCS_GetLicenseInfoByJson(string lcsFilePath, IntPtr lcsFileInfo, ref int maxCount);

        /// <summary>
        /// Gets the buffer's capacity in records through maxCount; GetLicenseInfo treats the value
        /// left in maxCount after the call as the number of records written.
        /// </summary>
        [DllImport(DllName, EntryPoint = "NPLCS_CheckLicenseInfo", CallingConvention = CallingConvention.StdCall)]
        internal static extern int NPLCS_CheckLicenseInfo(string lcsFilePath, byte[] lcsFileInfo, ref int maxCount);

        [DllImport(DllName, EntryPoint = "NPLCS_CheckLicenseInfoByJson", CallingConvention = CallingConvention.StdCall)]
        internal static extern int NPLCS_CheckLicenseInfoByJson(string lcsFilePath, IntPtr lcsFileInfo, ref int maxCount);

        [DllImport(DllName, EntryPoint = "NPLCS_GetHardwareInfoMaxSize", CallingConvention = CallingConvention.StdCall)]
        internal static extern int NPLCS_GetHardwareInfoMaxSize();

        [DllImport(DllName, EntryPoint = "NPLCS_GetHardwareInfo", CallingConvention = CallingConvention.StdCall)]
        internal static extern int NPLCS_GetHardwareInfo(byte[] szHardWareInfo, ref int nInfoLen);
        #endregion
        /// <summary>
        /// 获取最后一次错误信息
        /// </summary>
        /// <returns></returns>
        public static ErrorCode GetLastError()
        {
            return _errorCode;
        }

        /// <summary>
        /// 透过授权文件获取授权内容，失败时返回null，用GetLastError()查看错误码
        /// </summary>
        /// <param name="lcsFilePath">授权文件路径，默认为空</param>
        /// <returns>返回授权内容</returns>
        public static NPLCSAuthorInfo[] GetLicenseInfo(string lcsFilePath)
        {
            // Capacity in records, not bytes; it is passed by ref so the native call can lower it
            // to the number of records actually present.
            int count = 20;
            // Stride of one raw record in the buffer, taken from the marshalled layout of
            // NPLCS_AuthorInfo rather than its managed size, so record i starts at byte i ×
            // nInfoLen.
            int nInfoLen = Marshal.SizeOf(typeof(NPLCS_AuthorInfo));
            byte[] lcsFileInfo = new byte[count * nInfoLen];

            var ret = NPLCS_CheckLicenseInfo(lcsFilePath, lcsFileInfo, ref count);

            // Any nonzero result counts as a failure and is cast straight to ErrorCode, so a code
            // not listed in the enum is kept as an unnamed numeric value.
            if (ret != 0)
            {
                _errorCode = (ErrorCode)ret;
                return null;
            }
            // An array of structs: each ainfos[i].Field assignment below writes into the element
            // stored in the array, not into a copy.
            NPLCSAuthorInfo[] ainfos = new NPLCSAuthorInfo[count];
            for (int i = 0; i < count; i++)
            {
                byte[] bytes = new byte[nInfoLen];
                // Copies exactly one record, so bytesToStruct always receives nInfoLen bytes and
                // never takes its null branch here.
                Array.Copy(lcsFileInfo, i * nInfoLen, bytes, 0, nInfoLen);
                var obj = (NPLCS_AuthorInfo)bytesToStruct(bytes, typeof(NPLCS_AuthorInfo));
                // The enum cast does no validation; a ProductKey of 12, which has no name, simply
                // stays 12.
                ainfos[i].Product = (NPLCS_ALG_MODULE_TYPE)obj.ProductKey;
                ainfos[i].AI_Locker_Enable = obj.TimeLimit != 0;
                // DateTime(0) is the start of year 1. The code adds the seconds first and then
                // 1969 years, so the value reads as seconds since the start of 1970. For example,
                // 86400 gives one day after that start, and 0 gives the start itself.
                ainfos[i].TimeLimit = new DateTime(0).AddSeconds(obj.TimeLimit).AddYears(1969);
                ainfos[i].SubTypeDefine = obj.SubTypeDefine;
                ainfos[i].MaxChannel = obj.MaxChannel;
                ainfos[i].Reserved = obj.Reserved;
            }

            return ainfos;
        }

        /// <summary>
        /// 获取硬件ID
        /// </summary>
        /// <returns>返回字符串形式的硬件ID</returns>
        public static string GetHardware()
        {
            // len is used twice. First it is the buffer size the library reports. Then it is
            // passed by ref as the length the fetch returns, and Take(len) keeps that many bytes,
            // never more than the buffer holds.
            int len = NPLCS_GetHardwareInfoMaxSize();
            byte[] nHardWareInfo = new byte[len];
            var ret = NPLCS_GetHardwareInfo(nHardWareInfo, ref len);

            var bytes = nHardWareInfo.Take(len).ToArray();
            // Encoding.Default is the system ANSI code page on .NET Framework and UTF-8 on .NET
            // Core and later, so the decoded text depends on the runtime.
            return Encoding.Default.GetString(bytes);
        }

        /// <summary>
        /// Copies the bytes to temporary unmanaged memory and lets the marshaller read them back,
        /// which applies ByValArray and the other marshalling attributes; it returns null when
        /// given fewer bytes than the marshalled size and ignores any extra bytes.
        /// </summary>
        internal static object bytesToStruct(byte[] bytes, Type type)
        {
            int iLength = Marshal.SizeOf(type);
            if (bytes.Length < iLength)
                return null;
            IntPtr iPtr = Marshal.AllocHGlobal(iLength);
            Marshal.Copy(bytes, 0, iPtr, iLength);
            object oRet = Marshal.PtrToStructure(iPtr, type);
            Marshal.FreeHGlobal(iPtr);
            return oRet;
        }

        /// <summary>
        /// 授权错误枚举
        /// </summary>
        public enum ErrorCode
        {
            /// <summary>
            /// 正常
            /// </summary>
            NPLCS_ERR_NONE = 0,

            /// <summary>
            /// 无授权
            /// </summary>
            NPLCS_ERR_UNAUTH = -1,

            /// <summary>
            /// 授权文件无效
            /// </summary>
            NPLCS_ERR_INVALID_AUTH = -2,

            /// <summary>
            /// 授权模块不对
            /// </summary>
            NPLCS_ERR_MOUDLE_AUTH = -3,

            /// <summary>
            /// 授权超时
            /// </summary>
            NPLCS_ERR_TIMEOUT_AUTH = -4,

            /// <summary>
            /// 授权不支持的类型
            /// </summary>
            NPLCS_ERR_UNSUPPORT_TYPE_AUTH = -5,

            /// <summary>
            /// 无效调用
            /// </summary>
            NPLCS_ERR_INVALIDCALL = -10,

            /// <summary>
            /// 异常捕获
            /// </summary>
            NPLCS_ERR_EXCEPTION = -11,

            /// <summary>
            /// 内存申请失败
            /// </summary>
            NPLCS_ERR_MEMORYALLOC = -12,

            /// <summary>
            /// SDK未初始化
            /// </summary>
            NPLCS_ERR_SDKNOTINIT = -13,

            /// <summary>
            /// 获取模块路径
            /// </summary>
            NPLCS_ERR_GETMODULEPATH = -14,

            /// <summary>
            /// 文件IO
            /// </summary>
            NPLCS_ERR_FILEIO = -15,

            /// <summary>
            /// 调用函数失败
            /// </summary>
            NPLCS_ERR_FUNCALL = -16,
        }

        /// <summary>
        /// Bit flags; per the SubTypeDefine comment, a vehicle license ORs them, so 0x1 | 0x4 = 5
        /// means base plate plus logo.
        /// </summary>
        internal enum VehicleFuncEnum
        {
            NPLCS_VEH_FUNC_BASE_PLATE = 0x1,    //基础识别功能
            NPLCS_VEH_FUNC_TRACKING = 0x2,  //抓拍
            NPLCS_VEH_FUNC_LOGO = 0x4,  //车标
            NPLCS_VEH_FUNC_CLRTYPE = 0x8,   //车颜色车类型
            NPLCS_VEH_FUNC_EVENT = 0x10,    //车辆事件
            NPLCS_VEH_FUNC_FACE = 0x20, //车脸识别
        };

        /// <summary>
        /// 授权信息（DLL返回的原始结构）
        /// </summary>
        internal struct NPLCS_AuthorInfo
        {
            /// <summary>
            /// Field order and types set the record stride the library writes, so reordering or
            /// resizing any field misaligns every record after the first.
            /// </summary>
            public int ProductKey;
            public int SubTypeDefine;
            public long TimeLimit;
            public int MaxChannel;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11, ArraySubType = UnmanagedType.I1)]
            public int[] Reserved;
        };

        /// <summary>
        /// 授权信息（导出时）
        /// </summary>
        public struct NPLCSAuthorInfo
        {
            //授权模块类型
            public NPLCS_ALG_MODULE_TYPE Product;

            /// <summary>
            /// 保留关联信息
            /// </summary>
            public int SubTypeDefine;   //AI_Vehicle: NPLCS_VehicleFuncEnum位或；AI_Face: 最大人脸个数；AI_Borad_Tracking: 枪球视频宽度（4种8种通道）；其它模块暂不使用

            /// <summary>
            /// 授权超时时若为是 则授权超时会强制退出多余的算法
            /// </summary>
            public bool AI_Locker_Enable;

            /// <summary>
            /// 授权超时时间 考虑算法需时间初始化及防止点授权算法无法使用的问题 设置的授权时间为真实情况少一天
            /// </summary>
            public DateTime TimeLimit;

            /// <summary>
            /// 授权
            /// </summary>
            public int MaxChannel;

            /// <summary>
            /// 保留
            /// </summary>
            public int[] Reserved;
        };

        /// <summary>
        /// 模块定义(目前只定义了部分模块)
        /// </summary>
        public enum NPLCS_ALG_MODULE_TYPE
        {
            /// <summary>
            /// Values are cast directly from ProductKey, and the numbering has gaps (1, 8, 12, 17
            /// and 21 have no name); such keys come through as plain numbers.
            /// </summary>
            ALG_VIDEO_QUALITY_DIAGNOSIS = 0,               // 视频质量诊断
            ALG_PLATE = 2,               // 车牌分析
            ALG_VEHICLE_ALL = 3,               // 车辆智能上下文
            ALG_IMAGE_MATCHING = 4,               // 以图搜图(局部)(废除)
            SDK_COLOR_MATCHING = 5,               // 颜色匹配_共用实例
            SDK_MOVEOBJ_TRACK = 6,               // 视频移动侦测与跟踪
            SDK_FACE = 7,               //人脸算法
            SDK_SKETCH_MATCHING = 9,               //快速搜图
            AUTHORIZE_SERVER = 10,      //语言(授权服务器)
            SDK_FACE_3DPT = 11,		//人脸算法增加3D点检测功能
            SOFTWARE_GRIDCOMPUTE = 13,	//格子计算
            SDK_IMAGE_PROCESS = 14,     // 视频图像处理
            SOFTWARE_PCC_ALL_SERVER = 15, //一键切换后台

            SDK_PEDESTRIAN_DETECTION = 16,  //行人检测

            SDK_CAR_FACE_DETECT = 18, //车脸检测
            SDK_CAR_CLASSIFY = 19, //车辆粗分类
            SDK_CAR_CLASSIFY_DETAIL = 20, //车辆细分类

            PCC_TRANS_CODEC = 22,       // 国标转码
            PCC_AUTH_CMS = 23			//CMS权限
        };
    }
}
