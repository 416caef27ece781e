/*
 * Declares P/Invoke bindings to two native libraries, along with the structs, enums, length
 * constants and return codes those calls exchange. The core library handles instance lifetime,
 * platform login, the department and device tree, record queries, record-stream pause and resume,
 * and PTZ control. The extension library handles real-time preview, playback, download and
 * local-file playback. Every function except DPSDK_Create, DPSDK_InitExt and DPSDK_UnitExt takes
 * the integer instance handle that DPSDK_Create writes back. Sessions started by the start and
 * download calls are named afterwards by the sequence numbers those calls return through ref
 * parameters. Some calls come in pairs where the first reports a size or count used by the second:
 * DPSDK_LoadDGroupInfo before DPSDK_GetDGroupStr, and DPSDK_QueryRecord before
 * DPSDK_GetRecordInfo.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    /// <summary>
    /// Holds only nested types, constants and extern declarations, so the class has no instance
    /// state of its own; the native libraries keep all session state behind the integer handle and
    /// the sequence numbers. Each extern binds lazily, on first use. A missing DLL or export
    /// therefore shows up as DllNotFoundException or EntryPointNotFoundException on the first call
    /// to that function, not when the class is first touched.
    /// </summary>
    public class WeldeNixDaHuaPlatSdk
    {
        /// <summary>
        /// Passed by ref to the native login call, so the field order here is the native layout.
        /// With ANSI fixed buffers the marshaled size is 184 bytes: the 46-byte IP at 0, 2 padding
        /// bytes, the port at 48, two 64-byte credential buffers at 52 and 116, and the protocol at
        /// 180. Reordering or resizing any field shifts every later offset.
        /// </summary>
        public struct Login_Info_t
        {
            /// <summary>
            /// An inline ANSI character array of DPSDK_CORE_IP_LEN bytes, not a pointer. The last
            /// byte holds the terminator, so at most 45 single-byte characters reach the native
            /// side and longer text is cut off. SizeConst can reference a constant declared near
            /// the end of the class because C# constants don't depend on declaration order.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_IP_LEN)]
            public string szIP;      /*平台服务器IP*/
            /// <summary>
            /// Unsigned 32-bit value with no range check here, so anything above 65535 is passed
            /// through unchanged.
            /// </summary>
            public uint nPort;      /*平台服务器端口*/
            /// <summary>
            /// Same fixed-buffer rule as szIP, with 64 bytes, so 63 ANSI characters at most fit
            /// before the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_USER_NAME_LEN)]
            public string szUsername; /*平台服务器认证用户名*/
            /// <summary>
            /// Kept as an ordinary managed string and copied into a 64-byte native buffer for the
            /// duration of the call; like the user name, it is limited to 63 ANSI characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_PASSWORD_LEN)]
            public string szPassword;  /*平台服务器认证密码*/
            /// <summary>
            /// Marshals as the enum's underlying int. A struct made with new Login_Info_t() carries
            /// 0 here, a value neither member of dpsdk_protocol_version_e names.
            /// </summary>
            public dpsdk_protocol_version_e nProtocol; /*客户端向服务器请求的协议版本*/
        }

        /// <summary>
        /// Numbering starts at 1, which leaves the zero of a default-initialised Login_Info_t
        /// unnamed.
        /// </summary>
        public enum dpsdk_protocol_version_e
        {
            DPSDK_PROTOCOL_VERSION_I = 1,
            DPSDK_PROTOCOL_VERSION_II = 2,
        }

        //平台服务器认证
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_Login(int nPDLLHandle,
                                             ref Login_Info_t pLoginInfo,
                                             int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);

        //登出平台服务器
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_Logout(int nPDLLHandle,
                                              int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);

        //获取登录用户ID
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_GetUserID(int nPDLLHandle,
                                                 ref int nUserId);

        /// <summary>
        /// In/out argument of DPSDK_GetDGroupCount. Ref marshaling copies the whole struct in, lets
        /// the native side fill the two counts, then copies it back. Its 136 marshaled bytes are a
        /// 128-byte coding followed by two 4-byte ints.
        /// </summary>
        public struct Get_Dep_Count_Info_t
        {
            /// <summary>
            /// 128-byte ANSI buffer, so a department coding longer than 127 characters is truncated
            /// on the way in and then names a different or unknown department.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_DGROUP_DGPCODE_LEN)]
            public string szCoding;                               /* 部门的编码，用于指定相应的部门*/
            /// <summary>
            /// Both counts are written by the native side and appear in the caller's variable only
            /// after the call returns, through the ref copy-back.
            /// </summary>
            public int nDepCount;                                     /* 部门的个数*/
            public int nDeviceCount;                                  /* 设备的个数*/

        }

        ///<summary>
        ///<para>获取指定部门下的部门与设备个数</para>
        ///<para>单线程调用，使用其它线程尝试调用将可能失败</para>
        ///</summary>
        ///<returns> 执行成功返回DPSDK_RET_SUCCESS，请参考公共返回值或接口相关错误返回值</returns>
        ///<param name="nPDLLHandle">DPSDK实例的ID</param>
        ///<param name="pGetInfo">信息</param>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_GetDGroupCount(int nPDLLHandle,
                                                      ref Get_Dep_Count_Info_t pGetInfo);


        /*部门信息*/
        public struct Dep_Info_t
        {
            /// <summary>
            /// Dep_Info_t marshals to 384 bytes: a 128-byte coding then a 256-byte display name,
            /// both ANSI. The coding, not the name, matches the szCoding fields that the department
            /// calls take.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_DGROUP_DGPCODE_LEN)]
            public string szCoding;         /* 用于传输时部门的编码*/
            /// <summary>
            /// Sized by DPSDK_CORE_DGROUP_DGPNAME_LEN, so names are limited to 255 ANSI bytes in
            /// either direction.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_DGROUP_DGPNAME_LEN)]
            public string szDepName;       /* 部门的显示名称*/
        };

        /*设备设备信息*/
        public struct Device_Info_t
        {
            /// <summary>
            /// Device_Info_t is 508 bytes marshaled: ID 0–63, name 64–319, user 320–383, password
            /// 384–447, IP 448–493, two padding bytes, then port at 496, factory at 500 and channel
            /// count at 504. This ID buffer has the same 64-byte size as
            /// Get_Channel_Info_t.szDeviceId, so a value copied across fits without truncation.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_DEV_ID_LEN)]
            public string szId;             /* 设备的ID*/
            /// <summary>
            /// 256-byte buffer from DPSDK_CORE_DGROUP_DEVICENAME_LEN; the display name is for
            /// showing only and other calls don't take it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_DGROUP_DEVICENAME_LEN)]
            public string szName;           /* 设备的显示名称*/
            /// <summary>
            /// The device's own login user and, below, its password are both returned inside this
            /// struct as plain managed strings, each limited to 63 ANSI characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_USER_NAME_LEN)]
            public string szUser;           /* 设备登陆的用户名*/
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_PASSWORD_LEN)]
            public string szPassword;      /* 设备登陆的密码*/
            /// <summary>
            /// Same 46-byte size as Login_Info_t.szIP. The marshaler adds 2 padding bytes after it
            /// so the following int starts on a 4-byte boundary at 496.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_IP_LEN)]
            public string szIP;             /* 设备登陆的目标IP*/
            /// <summary>
            /// Signed here, unlike the unsigned port in Login_Info_t; both are 4 bytes, so the
            /// layout is the same either way.
            /// </summary>
            public int nPort;                       /* 设备登陆的端口号*/

            /// <summary>
            /// Stored as an int. A value outside dpsdk_device_factory_type_e is kept as-is by the
            /// enum and prints as a plain number rather than a member name.
            /// </summary>
            public dpsdk_device_factory_type_e nFactory;   /* 设备对应的厂家类型*/
            /// <summary>
            /// Mirrors the field of the same name in Get_Channel_Info_t, which carries the channel
            /// count for a channel query on one device.
            /// </summary>
            public int nEncChannelChildCount;       /* 设备的通道个数*/

        }

        /*编码通道信息*/
        public struct Enc_Channel_Info_t
        {
            /// <summary>
            /// Enc_Channel_Info_t marshals to 320 bytes: a 64-byte ID then a 256-byte name. Every
            /// szCameraId field in the record, stream, playback and PTZ structs uses the same
            /// 64-byte DPSDK_CORE_CHL_ID_LEN buffer, so this ID fits into any of them unchanged.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_CHL_ID_LEN)]
            public string szId;             /* 通道的ID*/
            /// <summary>
            /// 256-byte ANSI name buffer from DPSDK_CORE_DGROUP_CHNNAME_LEN.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_DGROUP_CHNNAME_LEN)]
            public string szName;           /* 通道的显示名称*/
        }

        /// <summary>
        /// Argument of DPSDK_GetChannelInfo, 388 bytes marshaled: a 64-byte device ID, a 4-byte
        /// count, then one embedded 320-byte Enc_Channel_Info_t. It is passed by ref, so what the
        /// native side writes into the embedded entry is copied back into the caller's struct.
        /// </summary>
        public struct Get_Channel_Info_t
        {
            /// <summary>
            /// The same 64-byte size as Device_Info_t.szId, so the ID read from the device tree is
            /// passed through without truncation.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_DEV_ID_LEN)]
            public string szDeviceId;                                                 /* 设备的ID 必须先前获取DPSDK_GetDGroupStr接口*/
            public int nEncChannelChildCount;                                         /* 当前传入的通道个数*/
            /// <summary>
            /// Embedded inline, not a pointer: its 320 bytes start directly after the count, at
            /// offset 68 of the marshaled block.
            /// </summary>
            public Enc_Channel_Info_t pEncChannelnfo;    /* 通道信息，请传入指定空间用于保存通道信息，空间可以传入多个*/
        }

        //获取设备的编码通道信息
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_GetChannelInfo(int nPDLLHandle,
                                                      ref Get_Channel_Info_t pGetInfo);

        /// <summary>
        /// Values that arrive in Device_Info_t.nFactory. Zero marks an undefined type, so a
        /// zero-initialised Device_Info_t reads as undefined.
        /// </summary>
        public enum dpsdk_device_factory_type_e
        {
            DPSDK_CORE_DEVICE_FACTORY_UNDEFINE = 0,                         /* 未定义类型*/
            DPSDK_CORE_DEVICE_FACTORY_DAHUA   = 1,                          /* 大华 */
            DPSDK_CORE_DEVICE_FACTORY_HIK       = 2,                                /* 海康 */
        }
        /// <summary>
        /// Passed by value to DPSDK_CREATE as a 4-byte int; 1 is the only member declared.
        /// </summary>
        public enum dpsdk_sdk_type_e
        {
            DPSDK_CORE_SDK_SERVER  = 1,                       /* 直接服务器通讯类别*/
        }
        ///<summary>
        ///<para>DPSDK实例管理，初始化DPSDK功能</para>
        ///<para>分配DPSDK功能,初始化有关资源，这个函数必须首先调用</para>
        ///<para>单线程调用，使用其它线程尝试调用将可能失败</para>
        ///</summary>
        ///<returns> 执行成功返回DPSDK_RET_SUCCESS，请参考公共返回值或接口相关错误返回值</returns>
        ///<param name="nType">DPSDK实例类型</param>
        ///<param name="nPDLLHandle">创建成功后，赋值的实例ID</param>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_Create(dpsdk_sdk_type_e nType,
                                              ref int nPDLLHandle);

        ///<summary>
        ///<para>DPSDK实例管理，回收DPSDK资源</para>
        ///<para>在程序退出之前调用这个函数，释放并回收所有DPSDK所占用的资源</para>
        ///<para>单线程调用，使用其它线程尝试调用将可能失败</para>
        ///</summary>
        ///<returns> 执行成功返回DPSDK_RET_SUCCESS，请参考公共返回值或接口相关错误返回值</returns>
        ///<param name="nPDLLHandle">DPSDK实例的ID</param>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_Destroy(int nPDLLHandle);

        //设置日志
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_SetLog(int nPDLLHandle,
                                              int nLevel,
                                              string szFileName,
                                              bool bScreen,
                                              bool bDebugger);

        #region DPSDK_LoadDGroupInfo
        /// <summary>
        /// Passed by value, not by ref, to DPSDK_LoadDGroupInfoLayered, so it is copied into the
        /// call and nothing the native side writes to it comes back. Marshaled size is 132 bytes: a
        /// 128-byte coding and a 4-byte operation.
        /// </summary>
        public struct Load_Dep_Info_t
        {
            /// <summary>
            /// The fully qualified attribute is equivalent to the short MarshalAs used elsewhere,
            /// since System.Runtime.InteropServices is already imported; the buffer is 128 ANSI
            /// bytes.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_DGROUP_DGPCODE_LEN)]
            public string szCoding;                        /* 部门的编码，如果传入空则表示获取根目录*/
            /// <summary>
            /// Marshals as a 4-byte int, so the -1 member travels as all bits set (0xFFFFFFFF).
            /// </summary>
            public dpsdk_getgroup_operation_e nOperation;                 /* 对应的操作，值见dpsdk_getgroup_operation_e定义*/

        }
        /// <summary>
        /// Values run -1, 0, 1. A new Load_Dep_Info_t therefore carries 0 and selects SELF unless
        /// nOperation is set.
        /// </summary>
        public enum dpsdk_getgroup_operation_e
        {
            DPSDK_CORE_GEN_GETGROUP_OPERATION_ALL = -1,          /* 更新树上所有的数据，取得最大*/
            DPSDK_CORE_GEN_GETGROUP_OPERATION_SELF = 0,               /* 取得UnitID的自身数据（部门，设备）*/
            DPSDK_CORE_GEN_GETGROUP_OPERATION_CHILD = 1,              /* 只更新UnitID的孩子数据（部门，设备*/
        };

        ///<summary>
        ///<para>加载平台服务器的部门及设备信息，加载后通过DPSDK_GetDGroupStr获取XML数据</para>
        ///<para>注意：只是用于几个设备，用于简单的信息互导。一个系统请使用此接口DPSDK_LoadDGroupInfoLayered</para>
        ///<para>单线程调用，使用其它线程尝试调用将可能失败</para>
        ///</summary>
        ///<returns> 执行成功返回DPSDK_RET_SUCCESS，请参考公共返回值或接口相关错误返回值</returns>
        ///<param name="nPDLLHandle">DPSDK实例的ID</param>
        ///<param name="nGroupLen">传出加载后XML数据的长度，用于分配DPSDK_GetDGroupStr的缓存</param>
        ///<param name="nTimeout">接口或回调函数超时时间，默认时间至少10秒</param>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_LoadDGroupInfo(int nPDLLHandle,
                                                      ref int nGroupLen,
                                                      int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);
        /// <summary>
        /// Takes the same nGroupLen out-parameter as DPSDK_LoadDGroupInfo, written through ref. The
        /// EntryPoint repeats the method name, so the C# name could be renamed without changing
        /// which export is bound. The request struct goes by value, as noted on Load_Dep_Info_t.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "DPSDK_LoadDGroupInfoLayered")]
        public static extern int DPSDK_LoadDGroupInfoLayered(int nPDLLHandle,
                                                             Load_Dep_Info_t pGetInfo,
                                                             ref int nGroupLen,
                                                             int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);

        ///<summary>
        ///<para>获取DPSDK_LoadDGroupInfo加载的部门及设备XML数据</para>
        ///<para>说明：保存在szGroupBuf的XML数据并不存在层级关系，保存为顺序关系</para>
        ///<para>单线程调用，使用其它线程尝试调用将可能失败</para>
        ///</summary>
        ///<returns> 执行成功返回DPSDK_RET_SUCCESS，请参考公共返回值或接口相关错误返回值</returns>
        ///<param name="nPDLLHandle">DPSDK实例的ID</param>
        ///<param name="szGroupBuf">存储XML数据的缓存，需要预先分配好，且必须为SDK之前返回的长度</param>
        ///<param name="nGroupLen">缓存的长度，必须等于DPSDK_LoadDGroupInfo返回的长度</param>
        ///<param name="nTimeout">接口或回调函数超时时间，默认时间至少10秒</param>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_GetDGroupStr(int nPDLLHandle,
                                                    byte[] szGroupBuf,  /*out*/
                                                    int nGroupLen,
                                                    int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);

        ///<summary>
        ///<para>获取设备树L1级节点信息的接口</para>
        ///<para>单线程调用，使用其它线程尝试调用将可能失败</para>
        ///</summary>
        ///<returns> 执行成功返回DPSDK_RET_SUCCESS，请参考公共返回值或接口相关错误返回值</returns>
        ///<param name="nPDLLHandle">DPSDK实例的ID</param>
        ///<param name="pGetInfo">获取1级的部门或设备</param>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_GetDGroupRootInfo(int nPDLLHandle,
                                                         /*in*/ ref Get_Dep_Info_t pGetInfo);
        /// <summary>
        /// Takes the same Get_Dep_Info_t as DPSDK_GetDGroupRootInfo, which fetches first-level
        /// nodes. The result comes back through the ref copy-back, so the counts and embedded
        /// entries are readable only after the call returns.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_GetDGroupInfo(int nPDLLHandle,
                                                     ref Get_Dep_Info_t pGetInfo);

        /// <summary>
        /// Marshaled layout is 1028 bytes: coding 0–127, DepCount at 128, one Dep_Info_t at
        /// 132–515, nDeviceCount at 516 and one Device_Info_t at 520–1027. The entries are embedded
        /// inline, so the block has the same size whatever the counts say.
        /// </summary>
        public struct Get_Dep_Info_t
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_DGROUP_DGPCODE_LEN)]
            public string szCoding;                                               /* 部门的编码，用于指定相应的部门*/
            /// <summary>
            /// Lacks the n prefix that nDeviceCount has. The marshaler places fields by declaration
            /// order, not by name, so only the position matters for the native side.
            /// </summary>
            public int DepCount;                                                      /* 当前传入的部门个数*/
            public Dep_Info_t pDepInfo;                                /* 部门信息，请传入指定空间用于保存部门信息，空间可以传入多个*/
            public int nDeviceCount;                                                  /* 当前传入的设备个数*/
            public Device_Info_t pDeviceInfo;                          /* 设备信息，请传入指定空间用于保存设备信息，空间可以传入多个*/
        }
        #endregion

        /*回调函数定义*/
        public delegate int fDownloadFinishedCallback(int nPDLLHandle,
                                                      int nDownloadSeq, IntPtr pUserParam);
        /// <summary>
        /// Delegate types are turned into StdCall native function pointers, the platform default on
        /// Windows. The int each callback returns is handed back to the native caller. The
        /// nDownloadSeq argument is the sequence number that DPSDK_DownloadRecordByFile or
        /// DPSDK_DownloadRecordByTime wrote back.
        /// </summary>
        public delegate int fDownloadProgressCallback(int nPDLLHandle,
                                                      int nDownloadSeq, int nPos, IntPtr pUserParam);


        #region DPSDK_QueryRecord
        /// <summary>
        /// Zero means check rights. The check-rights field of any zero-initialised request struct
        /// (record query, real-time stream, playback) therefore asks for a rights check unless
        /// changed.
        /// </summary>
        public enum dpsdk_check_right_e
        {
            DPSDK_CORE_CHECK_RIGHT = 0,                                       /* 检查权限*/
            DPSDK_CORE_NOT_CHECK_RIGHT = 1,                                   /* 不检查权限*/
        }
        /// <summary>
        /// Shared by Query_Record_Info_t, Single_Record_Info_t, Get_RecordStream_Time_Info_t and
        /// DPSDK_DownloadRecordByTime. It starts at 1, so a zero-initialised source field names no
        /// member.
        /// </summary>
        public enum dpsdk_recsource_type_e
        {
            DPSDK_CORE_PB_RECSOURCE_ALL  = 1,                                 /* 全部录像库中查找*/
            DPSDK_CORE_PB_RECSOURCE_DEVICE = 2,                               /* 设备录像库中查找*/
            DPSDK_CORE_PB_RECSOURCE_PLATFORM  = 3,                            /* 平台录像库中查找*/
        }
        /// <summary>
        /// Zero means the type is not distinguished, so a freshly created Query_Record_Info_t
        /// queries without a record-type filter.
        /// </summary>
        public enum dpsdk_record_type_e
        {
            DPSDK_CORE_PB_RECORD_UNKONWN = 0,                                 /*, 不区分*/
            DPSDK_CORE_PB_RECORD_MANUAL = 1,                                  /* 手动录像*/
            DPSDK_CORE_PB_RECORD_ALARM = 2,                                   /* 报警*/
            DPSDK_CORE_PB_RECORD_MOTION_DETECT = 3,                     /* 移动侦测*/
            DPSDK_CORE_PB_RECORD_VIDEO_LOST = 4,                    /* 视频丢失*/
            DPSDK_CORE_PB_RECORD_VIDEO_SHELTER = 5,                   /* 视频被遮掩*/
            DPSDK_CORE_PB_RECORD_TIMER = 6,                          /* 定时录像*/
            DPSDK_CORE_PB_RECORD_ALL_DAY = 7,                        /* 全天录像*/
        }
        /// <summary>
        /// Marshaled size 96 bytes: the 64-byte ID, three 4-byte enums ending at 76, 4 padding
        /// bytes so the first UInt64 aligns at 80, and the end time at 88. The 64-bit times are
        /// passed through unchanged, and nothing here converts from DateTime.
        /// </summary>
        public struct Query_Record_Info_t
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_CHL_ID_LEN)]
            public string szCameraId;                                          /* 编码通道ID*/
            public dpsdk_check_right_e nRight;                                    /* 检查权限，参考dpsdk_check_right_e定义*/
            public dpsdk_recsource_type_e nSource;                                /* 录像文件来源，参考dpsdk_recsource_type_e定义*/
            public dpsdk_record_type_e nRecordType;                               /* 录像类型参考dpsdk_record_type_e定义*/
            public UInt64 uBeginTime;                                              /* 开始时间 Linux时间*/
            public UInt64 uEndTime;                                                /* 结束时间 Linux时间*/
        }

        ///<summary>
        ///<para>查询录像的文件</para>
        ///<para>在调用后需要使用DPSDK_GetRecordInfo获取录像文件信息</para>
        ///<para>单线程调用，使用其它线程尝试调用将可能失败</para>
        ///</summary>
        ///<returns> 执行成功返回DPSDK_RET_SUCCESS，请参考公共返回值或接口相关错误返回值</returns>
        ///<param name="nPDLLHandle">DPSDK实例的ID</param>
        ///<param name="pQueryInfo">指定通道和并查询信息</param>
        ///<param name="nRecordCount">传出参数，返回查询到的录像文件个数</param>
        ///<param name="nTimeout">接口或回调函数超时时间，默认时间至少10秒</param>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_QueryRecord(int nPDLLHandle,
                                                   ref Query_Record_Info_t pQueryInfo,
                                                   ref int nRecordCount,
                                                   int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);

        ///<summary>
        ///<para>获取查询到的录像文件信息</para>
        ///<para>在调用DPSDK_QueryRecord后使用，按指定的开始位置和个数获取录像文件信息</para>
        ///<para>单线程调用，使用其它线程尝试调用将可能失败</para>
        ///</summary>
        ///<returns> 执行成功返回DPSDK_RET_SUCCESS，请参考公共返回值或接口相关错误返回值</returns>
        ///<param name="nPDLLHandle">DPSDK实例的ID</param>
        ///<param name="pRecords">录像文件信息</param>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_GetRecordInfo(int nPDLLHandle, ref Record_Info_t pRecords);

        /// <summary>
        /// Marshals to 40 bytes: index, source and type at 0, 4 and 8, 4 padding bytes at 12, then
        /// three UInt64 fields at 16, 24 and 32. It is passed by ref to DPSDK_DownloadRecordByFile
        /// together with a separate camera ID string.
        /// </summary>
        public struct Single_Record_Info_t
        {
            /// <summary>
            /// Both uint here and UInt32 in Get_RecordStream_File_Info_t are the same 32-bit type,
            /// so the index copies between the two structs without conversion.
            /// </summary>
            public uint nFileIndex;                                                    /* 录像文件序号*/
            public dpsdk_recsource_type_e nSource;                                /* 录像文件来源，参考dpsdk_recsource_type_e定义*/
            public dpsdk_record_type_e nRecordType;                               /* 录像类型参考dpsdk_record_type_e定义*/
            public UInt64 uBeginTime;                                              /* 开始时间*/
            public UInt64 uEndTime;                                                /* 结束时间*/
            public UInt64 uLength;                                                 /*  录像长度*/
        }




        /// <summary>
        /// Argument of DPSDK_GetRecordInfo after DPSDK_QueryRecord. The caller fills the camera ID
        /// plus nBegin and nCount to pick a window of the queried results, and the native side
        /// writes nRetCount back through the ref copy-back. Marshaled size is 80 bytes: 64 bytes of
        /// ID and four 4-byte fields.
        /// </summary>
        public struct Record_Info_t
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_CHL_ID_LEN)]
            public string szCameraId;         /* 相机ID*/
            public uint nBegin;                      /* 开始的位置*/
            public uint nCount;                      /* 需要获取的个数*/
            /// <summary>
            /// Read this field after the call, not nCount, to see how many entries came back.
            /// </summary>
            public uint nRetCount;                   /* 实际返回的个数*/
            public int pSingleRecord;                /* 单个录像信息*/
        };
        #endregion

        #region DPSDK_PlayBack_Method


        #region Realplay

        /// <summary>
        /// Get_RealStream_Info_t is 80 bytes: a 64-byte ID followed by four 4-byte enums. A zeroed
        /// struct carries 0 for rights (check) and transport (UDP), but 0 for stream and media type
        /// is a value neither of those enums names.
        /// </summary>
        public struct Get_RealStream_Info_t
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_CHL_ID_LEN)]
            public string szCameraId;                             /* 编码通道ID*/
            public dpsdk_check_right_e nRight;                           /* 检查权限，参考dpsdk_check_right_e定义*/

            public dpsdk_stream_type_e nStreamType;              /* 码流类型，参考dpsdk_stream_type_e定义*/

            public dpsdk_media_type_e nMediaType;                        /* 媒体类型，参考dpsdk_media_type_e定义*/

            public dpsdk_trans_type_e nTransType;                        /* 传输方式，参考dpsdk_trans_type_e定义*/


        }
        /// <summary>
        /// Main and sub stream are 1 and 2; zero is not a member.
        /// </summary>
        public enum dpsdk_stream_type_e
        {
            DPSDK_CORE_STREAMTYPE_MAIN = 1,
            DPSDK_CORE_STREAMTYPE_SUB = 2,
        }
        /// <summary>
        /// ALL's value 3 is numerically 1 | 2, the bitwise OR of VIDEO and AUDIO.
        /// </summary>
        public enum dpsdk_media_type_e
        {
            DPSDK_CORE_MEDIATYPE_VIDEO = 1,
            DPSDK_CORE_MEDIATYPE_AUDIO = 2,
            DPSDK_CORE_MEDIATYPE_ALL = 3,
        }
        /// <summary>
        /// Unlike the other stream enums this one starts at 0, so a default-initialised
        /// Get_RealStream_Info_t selects UDP.
        /// </summary>
        public enum dpsdk_trans_type_e
        {
            DPSDK_CORE_TRANSTYPE_UDP = 0,
            DPSDK_CORE_TRANSTYPE_TCP = 1,
        }

        ///<summary>
        ///<para>开始视频预览</para>
        ///<para>此处传入指定的相机ID的取流参数，开始预览后返回预览序号，之后对该预览的操作都通过预览序号来指定</para>
        ///<para>单线程调用，使用其它线程尝试调用将可能失败</para>
        ///</summary>
        ///<returns> 执行成功返回DPSDK_RET_SUCCESS，请参考公共返回值或接口相关错误返回值</returns>
        ///<param name="nPDLLHandle">DPSDK实例的ID</param>
        ///<param name="nRealSeq">返回的预览序号，用于在进行交互操作时指定预览序号使用，且为唯一ID</param>
        ///<param name="pGetInfo">获取的指定通道取流信息</param>
        ///<param name="hDestWnd">窗口句柄，通过句柄与播放器绑定预览，如传入0/NULL则不进行预览，回调函数一直起作用</param>
        ///<param name="nTimeout">接口或回调函数超时时间，默认时间至少10秒</param>
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_StartRealplay(int nPDLLHandle,
                                                     ref int nRealSeq,
                                                     ref Get_RealStream_Info_t pGetInfo,
                                                     IntPtr hDestWnd,
                                                     int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);
        #endregion


        #region Playback

        ///<summary>
        ///<para>向平台发送录像回放请求回放录像文件</para>
        ///<para>若pRecordInfo.nMode不为DPSDK_CORE_PB_MODE_DOWNLOAD，向平台发送录像回放请求回放录像文件</para>
        ///<para>单线程调用，使用其它线程尝试调用将可能失败</para>
        ///</summary>
        ///<returns> 执行成功返回DPSDK_RET_SUCCESS，请参考公共返回值或接口相关错误返回值</returns>
        ///<param name="nPDLLHandle">DPSDK实例的ID</param>
        ///<param name="nPlaybackSeq">回放的ID，用于在进行交互操作时指定录像回放ID使用，且为唯一ID</param>
        ///<param name="pRecordInfo">指定的录像文件信息</param>
        ///<param name="hDestWnd">窗口句柄，通过句柄与播放器绑定预览，如传入0/NULL则不进行预览，回调函数一直起作用</param>
        ///<param name="nTimeout">接口或回调函数超时时间，默认时间至少10秒</param>
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_StartPlaybackByFile(int nPDLLHandle,
                                                           ref int nPlaybackSeq,
                                                           ref Get_RecordStream_File_Info_t pRecordInfo,
                                                           IntPtr hDestWnd,
                                                           int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);

        /// <summary>
        /// Argument of DPSDK_StartPlaybackByFile, 96 bytes marshaled: a 64-byte ID, three 4-byte
        /// fields ending at 76, 4 padding bytes, then the two UInt64 times at 80 and 88.
        /// </summary>
        public struct Get_RecordStream_File_Info_t
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_CHL_ID_LEN)]
            public string szCameraId;                                           /* 编码通道ID*/
            public dpsdk_check_right_e nRight;                                     /* 检查权限，参考dpsdk_check_right_e定义*/

            public dpsdk_pb_mode_e nMode;                                          /* 回放方式，见dpsdk_pb_mode_e定义*/
            /// <summary>
            /// Carries the same record-file index as Single_Record_Info_t.nFileIndex, and the same
            /// 32-bit type.
            /// </summary>
            public UInt32 nFileIndex;                                               /* 录像文件序号*/

            public UInt64 uBeginTime;                                               /* 回放的开始时间，使用GetRecordInfo返回时无任何意义*/
            public UInt64 uEndTime;                                                 /* 回放的结束时间，使用GetRecordInfo返回时无任何意义*/
        }
        /// <summary>
        /// Starts at 1, so nMode in a new Get_RecordStream_File_Info_t or
        /// Get_RecordStream_Time_Info_t names neither mode until set.
        /// </summary>
        public enum dpsdk_pb_mode_e
        {
            DPSDK_CORE_PB_MODE_NORMAL = 1,                   /* 正常回放*/
            DPSDK_CORE_PB_MODE_DOWNLOAD = 2,                                    /* 下载回放*/
        }

        ///<summary>
        ///<para>关闭指定录像回放ID的录像</para>
        ///<para>注意：在停止回放后，执行有关回放ID的操作较可期待尚未定义的行为。</para>
        ///<para>单线程调用，使用其它线程尝试调用将可能失败</para>
        ///<para>注：在暂停后调用关闭播放需要先恢复</para>
        ///</summary>
        ///<returns> 执行成功返回DPSDK_RET_SUCCESS，请参考公共返回值或接口相关错误返回值</returns>
        ///<param name="nPDLLHandle">DPSDK实例的ID</param>
        ///<param name="nPlaybackSeq">回放的ID，用于在进行交互操作时指定录像回放ID使用，且为唯一ID</param>
        ///<param name="nTimeout">接口或回调函数超时时间，默认时间至少10秒</param>
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_StopPlaybackBySeq(int nPDLLHandle,
                                                         int nPlaybackSeq,
                                                         int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);

        //暂停回放
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_PausePlaybackBySeq(int nPDLLHandle,
                                                          int nPlaybackSeq,
                                                          int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);

        //恢复回放
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_ResumePlaybackBySeq(int nPDLLHandle,
                                                           int nPlaybackSeq,
                                                           int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);

        ///<summary>
        ///<para>按时间方式回放入口</para>
        ///<para>单线程调用，使用其它线程尝试调用将可能失败</para>
        ///</summary>
        ///<returns> 执行成功返回DPSDK_RET_SUCCESS，请参考公共返回值或接口相关错误返回值</returns>
        ///<param name="nPDLLHandle">DPSDK实例的ID</param>
        ///<param name="nPlaybackSeq">回放的ID，用于在进行交互操作时指定录像回放ID使用，且为唯一ID</param>
        ///<param name="pRecordInfo">回放指定的录像类型</param>
        ///<param name="hDestWnd">窗口句柄，通过句柄与播放器绑定预览，如传入0/NULL则不进行预览，回调函数一直起作用</param>
        ///<param name="nTimeout">接口或回调函数超时时间，默认时间至少10秒</param>
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_StartPlaybackByTime(int nPDLLHandle,
                                                           ref int nPlaybackSeq,
                                                           ref Get_RecordStream_Time_Info_t pRecordInfo,
                                                           IntPtr hDestWnd,
                                                           int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);
        /// <summary>
        /// Speeds are encoded as value = 8 × rate. NORMAL is 8, each fast step doubles it (16, 32,
        /// 64 for ×2, ×4, ×8) and each slow step halves it (4, 2, 1 for ½, ¼, ⅛). For example FAST4
        /// = 8 × 4 = 32 and SLOW4 = 8 ÷ 4 = 2. The declaration order has no effect on the values.
        /// </summary>
        public enum dpsdk_playback_speed_e
        {
            DPSDK_CORE_PB_NORMAL = 8,                      /* 正常方式*/
            DPSDK_CORE_PB_FAST2 = 16,                                           /* 快进2倍*/
            DPSDK_CORE_PB_FAST4 = 32,                                           /* 快进4倍*/
            DPSDK_CORE_PB_FAST8 = 64,                                           /* 快进8倍*/
            DPSDK_CORE_PB_SLOW2 = 4,                                            /* 慢放2倍*/
            DPSDK_CORE_PB_SLOW4 = 2,                                            /* 慢放4倍*/
            DPSDK_CORE_PB_SLOW8 = 1,                                            /* 慢放8倍*/
        }

        //获取当前回放帧的时间
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_GetFrameTime(int nPDLLHandle,
                                                    int nPlaybackSeq,
                                                    ref UInt64 nFrameTime);
        #endregion


        #region Download
        /// <summary>
        /// Request for DPSDK_StartPlaybackByTime, even though it sits in the Download region. It is
        /// 96 bytes marshaled: a 64-byte ID, three enums ending at 76, padding, then UInt64 times
        /// at 80 and 88. DPSDK_DownloadRecordByTime takes the same source and times as separate
        /// arguments instead of this struct.
        /// </summary>
        public struct Get_RecordStream_Time_Info_t
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_CHL_ID_LEN)]
            public string szCameraId;                                           /* 编码通道ID*/
            public dpsdk_check_right_e nRight;                                     /* 检查权限，参考dpsdk_check_right_e定义*/
            public dpsdk_pb_mode_e nMode;                                          /* 回放方式，见dpsdk_pb_mode_e定义*/
            public dpsdk_recsource_type_e nSource;                                 /* 录播类型*/

            public UInt64 uBeginTime;                                               /* 开始时间*/
            public UInt64 uEndTime;                                                 /* 结束时间*/
        }
        #endregion

        #endregion


        /// <summary>
        /// A relative path with a subfolder, resolved only when the first core function is called,
        /// so a missing folder or DLL surfaces then rather than at startup. The doubled backslash
        /// is the C# escape for one separator. The process bitness must match the DLL's, or loading
        /// fails with BadImageFormatException.
        /// </summary>
        public const string DllName = "WeldeNixDaHuaSDK\\DPSDK_core.dll";
        /// <summary>
        /// The second native library, hosting preview, playback, download and local-file functions.
        /// It is loaded on its own the first time any of its functions is called, independently of
        /// the core DLL.
        /// </summary>
        public const string DPSDK_EXT_NAME = "WeldeNixDaHuaSDK\\DPSDK_ext.dll";
        /// <summary>
        /// These lengths are SizeConst values for inline ANSI buffers, so each must equal the
        /// matching native array size. Changing one shifts the offset of every later field in each
        /// struct that uses it. C# constants are also compiled into callers in other assemblies, so
        /// those callers only see a change after rebuilding.
        /// </summary>
        public const int DPSDK_CORE_IP_LEN = 46;							/*平台服务器IP长度*/
        public const int DPSDK_CORE_USER_NAME_LEN = 64;					/*平台登陆用户名长度*/
        public const int DPSDK_CORE_PASSWORD_LEN = 64;						/*平台登陆密码长度*/
        public const int DPSDK_CORE_REC_FILENAME_LEN = 64;					/*录像文件名长度*/
        public const int DPSDK_CORE_DEV_ID_LEN = 64;						/*设备ID的长度*/
        public const int DPSDK_CORE_REC_DISKID_LEN = 64;					/*录像DISK ID长度*/
        public const int DPSDK_CORE_CHL_ID_LEN = 64;						/*通道ID的长度*/
        public const int DPSDK_TAG_URL_LEN = 1024;							/*URL的长度*/

        /// <summary>
        /// Sizes the inline array of Ptz_Prepoint_Info_t. At 36 bytes per entry, the 300 entries
        /// alone take 10800 bytes of the marshaled block.
        /// </summary>
        public const int DPSDK_CORE_POINT_COUNT = 300;						/*预置点个数*/
        /// <summary>
        /// Gives Ptz_Single_Prepoint_Info_t a 32-byte name buffer, so 31 ANSI characters fit before
        /// the terminator.
        /// </summary>
        public const int DPSDK_CORE_POINT_NAME_LEN = 32;					/*预置点名字长度*/
        public const int DPSDK_CORE_ALARM_MSG_LEN = 4096;					/*报警描述长度*/
        public const int DPSDK_CORE_ALARM_TITLE_LEN = 256;					/*报警消息标题长度*/

        /// <summary>
        /// Default for every nTimeout parameter. Optional-parameter defaults are baked into each
        /// call site at compile time, so changing this value reaches callers only when they are
        /// recompiled. It pairs with the documented ten-second default, making the unit
        /// milliseconds.
        /// </summary>
        public const int DPSDK_CORE_DEFAULT_TIMEOUT = 10000;				/*同步调用返回最大时间值*/
        public const int DPSDK_CORE_DGROUP_DGPNAME_LEN = 256;				/*部门名称的长度*/
        /// <summary>
        /// Sets the 128-byte coding buffer in Get_Dep_Count_Info_t, Dep_Info_t, Load_Dep_Info_t and
        /// Get_Dep_Info_t, so a coding read from one fits into the others.
        /// </summary>
        public const int DPSDK_CORE_DGROUP_DGPCODE_LEN = 128;				/*部门编码的长度*/

        public const int DPSDK_CORE_28181_SN_LENGTH = 64;					/*28181协议中设备唯一标识长度*/
        public const int DPSDK_CORE_TIME_LENGTH = 32;						/*日期时间长度*/
        public const int DPSDK_CORE_DGROUP_DEVICENAME_LEN = 256;			/*设备名称的长度*/
        /// <summary>
        /// Bounds Get_Record_Local_Info_t.szFilePath to 255 ANSI bytes plus terminator. Longer
        /// paths are truncated, and characters needing several bytes in the code page use up the
        /// space faster.
        /// </summary>
        public const int DPSDK_CORE_FILEPATH_LEN = 256;						/*文件名称长度*/

        public const int DPSDK_CORE_IMG_PATH_LEN = 256;						/*图片路径长度*/

        public const int DPSDK_CORE_BAY_IMG_NUM = 6;						/*显示界面显示图片个数*/
        public const int DPSDK_CORE_IMG_URL = 1024;						/*图片URL地址长度*/
        public const int DPSDK_CORE_DGROUP_CHNNAME_LEN = 256;				/*通道名长度*/
        /// <summary>
        /// Same numbers as DPSDK_CORE_DGROUP_DGPCODE_LEN (128) and, on the next line,
        /// DPSDK_CORE_DGROUP_DGPNAME_LEN (256), though they are declared under separate names.
        /// </summary>
        public const int DPSDK_CORE_ORG_CODE_LEN = 128;						/*部门编码长度*/
        public const int DPSDK_CORE_ORG_NAME_LEN = 256;						/*部门名称长度*/
        public const int DPSDK_CORE_ORG_SN_LEN = 256;						/*部门序列号长度*/
        public const int DPSDK_CORE_ORG_TYPE_LEN = 16;						/*部门类型长度*/
        public const int DPSDK_CORE_ORG_GPS_LEN = 64;						/*部门GPS信息长度*/
        public const int DPSDK_CORE_ORG_MEMO_LEN = 1024;					/*部门描述信息长度*/

        public const int DPSDK_CORE_DIRECT_LEN = 4;							/*车道方向长度*/

        public const int DPSDK_CORE_CAR_RECORD_ID_LEN = 128;				/*车辆识别标识长度*/
        public const int DPSDK_CORE_OPT_NOTE_LEN = 256;						/*事件标识长度*/
        public const int DPSDK_CORE_TIME_LEN = 128;							/*时间长度*/
        public const int DPSDK_CORE_COORDINATE_LEN = 4;						/*坐标长度*/


        public const int DPSDK_CORE_PERSON_CODE_LEN = 256;					/*人员编码长度*/
        public const int DPSDK_CORE_PERSON_NAME_LEN = 256;					/*人员名称长度*/
        public const int DPSDK_CORE_PERSON_DEPTCODE_LEN = 128;				/*部门编码长度*/
        public const int DPSDK_CORE_PERSON_SN_LEN = 256;					/*人员SN序列号长度*/
        public const int DPSDK_CORE_PERSON_TYPE_LEN = 16;					/*人员类型长度*/
        public const int DPSDK_CORE_PERSON_OFFICE_LEN = 256;				/*办公室长度*/
        public const int DPSDK_CORE_PERSON_MOBILENUM_LEN = 64;				/*手机号长度*/
        public const int DPSDK_CORE_PERSON_VIRTUALNUM_LEN = 64;				/*虚拟号长度*/
        public const int DPSDK_CORE_PERSON_STATE_LEN = 16;					/*状态长度*/

        public const int DPSDK_CORE_CAR_CODE_LEN = 50;						/*车辆编码长度*/
        public const int DPSDK_CORE_CAR_COLOR_LEN = 16;						/*车辆颜色长度*/
        public const int DPSDK_CORE_CAR_TYPE_LEN = 16;						/*车辆类型长度*/
        public const int DPSDK_CORE_CAR_MODEL_LEN = 256;					/*车辆型号长度*/
        public const int DPSDK_CORE_CAR_SIZE_LEN = 64;						/*车辆大小长度*/
        public const int DPSDK_CORE_CAR_VIN_LEN = 64;						/*车辆VIN长度*/
        public const int DPSDK_CORE_ENG_NO_LEN = 64;						/*发动机号长度*/
        public const int DPSDK_CORE_REGIST_LEN = 64;						/*注册类型长度*/
        public const int DPSDK_CORE_REGIST_DATE_LEN = 32;					/*注册日期长度*/
        public const int DPSDK_CORE_CAR_PICPATH_LEN = 256;					/*车辆营运证路径长度*/
        public const int DPSDK_CORE_CAR_PLATENO_LEN = 64;					/*车牌号*/
        public const int DPSDK_CORE_CAR_PLATECOLOR_LEN = 16;				/*车牌颜色长度*/
        public const int DPSDK_CORE_CAR_PLATETYPE_LEN = 16;					/*车牌类型长度*/
        public const int DPSDK_CORE_CAR_OWNERNAME_LEN = 256;				/*车辆拥有者长度*/
        public const int DPSDK_CORE_CAR_OWNERPHONE_LEN = 64;				/*车辆拥有者电话长度*/
        public const int DPSDK_CORE_DEPTCODE_LEN = 128;						/*车辆登记机关*/
        public const int DPSDK_CORE_DBID_LEN = 32;							/*数据库ID长度*/

        public const int DH_MAX_CORE_LANE_NUM = 8;							/* 当前简易卡口配置中设置的最大车道数*/
        public const int DPSDK_CORE_TVWALL_NAME_LEN = 256;					/*电视墙名称长度*/
        public const int DPSDK_CORE_BAY_IP_LEN = 64;						/*卡口IP长度*/
        public const int DPSDK_CORE_CAR_NUM_LENGTH = 32;					/*车牌长度*/
        public const int DPSDK_CORE_BAY_URL_LEN = 1024;						/*卡口URL长度*/

        /// <summary>
        /// Is 200, on a different scale from dpsdk_retval_e where success is 0. The two success
        /// values can't be compared against each other's results.
        /// </summary>
        public const int CFL_ERROR_SUCCESS = (200);		/* 成功*/

        /// <summary>
        /// Offsets added to a server's range start: client-side codes begin 420 into the range and
        /// server-side codes 520 into it. For CMS, 1000000 + 420 = 1000420 and 1000000 + 520 =
        /// 1000520.
        /// </summary>
        public const int CLIENT_ERROR_BASE = (420);
        public const int SERVER_ERROR_BASE = (520);

        //DPSDKResult
        #region dpsdk_retval_e
        public const int DSS_ERROR_BASE = (720); /* DSS服务器 */
        /// <summary>
        /// Equals SERVER_RET_CMS_ERR_BEGIN. The DSS_*_BASE offsets below line up with the enum's
        /// range starts: +1000 = 1001000 (DMS), +2000 = 1002000 (VMS), +3000 = 1003000 (RTSP),
        /// +5000 = 1005000 (MS), +6000 = 1006000 (PCS). The enum computes its starts from chained
        /// END members and doesn't reference these constants.
        /// </summary>
        public const int DSS_ERROR_CODE_BASE = 1000000;
        public const int DSS_DMS_BASE = 1000;
        public const int DSS_VMS_BASE = 2000;
        public const int DSS_RTSP_BASE = 3000;
        /// <summary>
        /// 1000000 + 4000 gives 1004000, the RTSP range end. The alarm range in the enum begins
        /// DSS_ERROR_BASE further on: 1004000 + 720 = 1004720.
        /// </summary>
        public const int DSS_ALARM_BASE = 4000;
        public const int DSS_MS_BASE = 5000;
        public const int DSS_PCS_BASE = 6000;

        /// <summary>
        /// 1050000 lies above the PCS range end of 1007000, outside every range the enum defines.
        /// </summary>
        public const int PSS_ERROR_CODE_BASE = 1050000;
        /// <summary>
        /// Layout of the codes: -1 to 69 are general SDK results, 1000–2000 core errors, 5000 an
        /// end marker, then server ranges from 1000000 up. Most server ranges are 1000 wide and
        /// split at +420 (client) and +520 (server). To classify a returned int, compare it with
        /// the BEGIN/END pairs. For example, 1005427 lies in [1005000, 1006000), so it is an MS
        /// code, and in [1005420, 1005520), the client sub-range; it is
        /// SERVER_RET_MS_ERR_CAMERA_SESSION_EXIST.
        /// </summary>
        public enum dpsdk_retval_e
        {
            /// <summary>
            /// The only negative code. A test of result != 0 catches it, but result &gt; 0 does
            /// not.
            /// </summary>
            DPSDK_RET_SYNC_FAIL = -1,                                                    /* 同步调用失败，实际调用过程是成功，但实际执行失败，这多是由于网络环境不好导致， */
                                                                                         /* 请检查网络，在谨慎尝试调用*/
            DPSDK_RET_SUCCESS = 0,                                                       /* 成功*/
            DPSDK_RET_PSS_FAILED = 1,                                                    /* 产生PSS包失败*/
            DPSDK_RET_SERIALIZE_PDU_FAILED = 2,                                          /* 序列化PDU包失败*/
            DPSDK_RET_SENDDATA_FAILED = 3,                                               /* 发送数据失败*/
            DPSDK_RET_NET_CONNECT_FAILED = 4,                                            /* 连接网络失败*/
            DPSDK_RET_ALREADY_LOGIN = 5,                                                 /* 已经登录了*/
            DPSDK_RET_ALREADY_LOGOUT = 6,                                                /* 已经登出了*/
            DPSDK_RET_SERIALIZE_XML_FAILED = 7,                                          /* 序列化XML包失败*/
            DPSDK_RET_NODE_NO_RIGHT = 8,                                                 /* 节点上没有对应的权限*/
            DPSDK_RET_UNKNOW_DEVICE = 9,                                                 /* 未知设备*/
            DPSDK_RET_UNKNOW_CHANNEL = 10,                                                 /* 未知通道*/
            DPSDK_RET_DEVICE_OFFLINE = 11,                                                 /* 设备不在线*/
            DPSDK_RET_RTSP_CONNECT_FAILED = 12,                                                 /* 连接RTSP服务器失败*/
            DPSDK_RET_RTP_LISTEN_FAILED = 13,                                                 /* 监听本地RTP套接字失败*/
            DPSDK_RET_RTP_CONNECT_FAILED = 14,                                                 /* 连接RTP失败*/
            DPSDK_RET_PARSE_TRANSPORT_FAILED = 15,                                                 /* 设备对端消息解析失败*/
            DPSDK_RET_ALREADY_CANCELED = 16,                                                 /* 已经取消了*/
            DPSDK_RET_UNKNOWN_SESSION = 17,                                                 /* 未知会话*/
            DPSDK_RET_TALK_INNVALIDPARAM = 18,                                                 /* 对讲参数错误*/
            DPSDK_RET_TALK_NOT_SUPPORT = 19,                                                 /* 不支持对讲*/
            DPSDK_RET_DMSSESSION_NOT_FOUND = 20,                                                 /* 没有找到DMS有关的会话*/
            DPSDK_RET_ADSSESSION_NOT_FOUND = 21,                                                 /* 没有找到ADS有关的会话*/
            DPSDK_RET_ADSSESSION_NOT_LOGIN = 22,                                                 /* 有关ADS会话的会话连接没有建立*/
            DPSDK_RET_DATABASE_NO_RECORD = 23,                                                 /* 在数据库中没有找到制定的数据*/
            DPSDK_RET_ALARMTYPE_NOT_MATCH = 24,                                                 /* 类型路由不匹配*/
            DPSDK_RET_PLAYBACK_SESSION_NOT_FOUND = 25,                                                 /* 没有找到PLAYBACK有关的会话*/
            DPSDK_RET_PLAYBACK_UNKNOW_PLAYTYPE = 26,                                                 /* 未知播放类型*/
            DPSDK_RET_PLAYBACK_NETSDK_SEEK_FAIL = 27,                                                 /* SDK设置位置失败*/
            DPSDK_RET_PLAYBACK_SEEK_SIZE_ERROR = 28,                                                 /* 设置Seek类型错误，基于大小单位设置Seek位置*/
            DPSDK_RET_PLAYBACK_SEEK_TIME_ERROR = 29,                                                 /* 设置Seek类型错误，基于时间单位设置Seek位置*/
            DPSDK_RET_PLAYBACK_DEVICE_NOT_FOUND = 30,                                                 /* 设备没有找到*/
            DPSDK_RET_PLAYBACK_PLAY_REPEAT = 31,                                                 /* 重复播放，此次操作没有任何意义*/
            DPSDK_RET_INVALID_CONFIGTYPE = 32,                                                 /* 无效配置类型*/
            DPSDK_RET_UNSUPPORTED_STREAM = 33,                                                 /* 不支持的传送流*/
            DPSDK_RET_PLAYBACK_NOTFIND_DEV = 34,                                                 /* 录像文件没有找到*/
            DPSDK_RET_PLAYBACK_PARAM = 35,                                                 /* 录像回放参数错误*/
            DPSDK_RET_PLAYBACK_PARAM_CAMERA = 36,                                         /* 录像回放参数cameraID错误*/
            DPSDK_RET_FTPSERVER_NOT_FIND = 37,                                                 /* FTP 服务器的ID没有找到合适的ID*/
            DPSDK_RET_FTPCURL_ERROR = 38,                                                 /* FTP返回错误信息*/
            DPSDK_RET_FTPCURL_LOCALFILE_NOT_OPEN = 39,                                                 /* FTP传送本地没有打开*/
            DPSDK_RET_FTPCURL_LOCALFILE_NOT_READ = 40,                                                 /* FTP传送本地读取错误*/
            DPSDK_RET_FTPCURL_FTPFILE_ERROR = 41,                                                 /* FTP服务器打开文件错误*/
            DPSDK_RET_FTPCURL_FREE_ERROR = 42,                                                 /* FTP服务器关闭文件错误*/
            DPSDK_RET_PCS_ERROR = 43,                                                 /* 通过DPSDKManager调用PCS失败*/
            DPSDK_RET_PES_ERROR = 44,                                                 /* 通过DPSDKManager调用PES失败*/
            DPSDK_RET_PES_NOT_LOGIN = 45,                                                 /* 通过DPSDKManager调用PES没有登录*/
            DPSDK_RET_PES_ENCODE_AHSOTCMD_FAILED = 46,                                                 /* 通过DPSDKManager调用PES编码ASHOTCMD失败*/
            DPSDK_RET_PES_ENCODE_DCTRL_FAILED = 47,                                                 /* 通过DPSDKManager调用PES编码DCTRL失败*/
            DPSDK_RET_CHANNEL_EMPTY = 48,                                                 /* 通道ID为空*/
            DPSDK_RET_MSG_EMPTY = 49,                                                 /* 消息体为空*/
            DPSDK_RET_MSG_INVALID_CMD = 50,                                                 /* 无效的消息类型*/
            DPSDK_RET_DECODE_PDU_FAILED = 51,                                                 /* PDU解码失败*/
            DPSDK_RET_SENDDATA_EMPTY = 52,                                                 /* 发送数据为空*/
            DPSDK_RET_PESSESSION_NOT_FOUND = 53,                                                 /* PES会话没有找到*/
            DPSDK_RET_ALARMREPORT_NEW_FAILED = 54,                                                 /* 创建AlarmReportInfo失败*/
            DPSDK_RET_PCS_NOT_LOGIN = 55,                                                 /* 通过DPSDKManager调用PCS线程没有登*/
            DPSDK_RET_RTSPMDL_NOT_FIND = 56,                                                 /* RTSP调用RTSP服务器模块查找失败*/
            DPSDK_RET_RTSPMSG_INVALID_CMD = 57,                                                 /* RTSP调用RTSP服务器TCP无效命令错误*/
            DPSDK_RET_LOAD_XML = 58,                                                 /* 加载XML错误*/
            DPSDK_RET_CONFIGEX_LOGIN_FAIL = 59,                                                 /* CONFIGEX登陆失败*/
            DPSDK_RET_CONFIGEX_LOGINOUT_FAIL = 60,                                                 /* CONFIGEX登陆退出失败*/
            DPSDK_RET_NETSDK_ERROR = 61,                                                 /* 调用NETSDK失败*/
            DPSDK_RET_DEVCONFIG_STRUCT_UNABLE_OPERATOR = 62,                                                 /* 结构体m_Struct无法解析*/
            DPSDK_RET_LOCAL_INVALID_USERNAME = 63,                                                 /* 本地用户名错误*/
            DPSDK_RET_LOCAL_INVALID_PASSWORD = 64,                                                 /* 本地密码错误*/
            DPSDK_RET_CMS_RET_ERROR = 65,                                         /*	CMS服务器提示错误:返回的错误码对应到下面SERVER_RET_CMS_ERR_BEGIN*/
            DPSDK_RET_DMS_RET_ERROR = 66,                                         /*	DMS服务器提示错误:返回的错误码对应到下面SERVER_RET_DMS_ERR_BEGIN*/
            DPSDK_RET_PCS_RET_ERROR = 67,                                         /*	PCS服务器提示错误:返回的错误码对应到下面SERVER_RET_PCS_ERR_BEGIN*/
            DPSDK_RET_RTSP_RET_ERROR = 68,                                         /*	RTSP服务器提示错误:返回的错误码对应到下面SERVER_RET_RTSP_ERR_BEGIN*/
            DPSDK_RET_CMS_ERR_NOT_FOUND = 69,

            /// <summary>
            /// DPSDK_CORE_BEGIN and DPSDK_CORE_END are range markers that bracket the core errors,
            /// which run 1001–1029 here.
            /// </summary>
            DPSDK_CORE_BEGIN = 1000,                                                 /* DPSDK错误代码开始*/
            DPSDK_CORE_ERROR_NOT_SUPPORT = 1001,                                     /* 下级设备不支持相关功能*/
            DPSDK_CORE_ERROR_GET_MEMORY_FAIL = 1002,                                 /* 获取内存不足*/
            DPSDK_CORE_ERROR_WITHOUT_CREATE = 1003,                                  /* 无创建实例*/
            DPSDK_CORE_ERROR_CREATE_FAIL = 1004,                                     /* 实例创建失败*/
            DPSDK_CORE_ERROR_INIT_FAIL = 1005,                                       /* 初始化失败*/
            DPSDK_CORE_ERROR_UINIT_FAIL = 1006,                                      /* 初始化回收失败*/
            DPSDK_CORE_ERROR_WITHOUT_INIT = 1007,                                    /* 没有初始化*/
            DPSDK_CORE_ERROR_INVALID_HANDLE = 1008,                                  /* 句柄无效*/
            DPSDK_CORE_ERROR_INVALID_PARAM = 1009,                                   /* 参数无效*/
            DPSDK_CORE_ERROR_TIMEOUT = 1010,                                         /* 同步模式下调用超时*/
            DPSDK_CORE_ERROR_SYNCFUN_ERROR = 1011,                                   /* SDK同步模式函数内部错误*/
            DPSDK_CORE_ERROR_SERIES = 1012,                                          /* 序列化或反序列化数据错误*/
            DPSDK_CORE_ERROR_FOUND_FAIL = 1013,                                      /* 查找失败*/
            DPSDK_CORE_ERROR_SIZE_ZERO = 1014,                                       /* 数据大小为零*/
            DPSDK_CORE_ERROR_PARSE_ALARM_ENABLE_FAIL = 1015,                         /* 解析报警使能配置XML失败*/
            DPSDK_CORE_ERROR_GET_FREEPORT_FAIL = 1016,                               /* 获取空闲端口失败*/
            DPSDK_CORE_ERROR_INVALID_SEQ = 1017,                                     /* 标识序列无效*/


            DPSDK_CORE_ERROR_WITHOUT_LOGIN = 1018,                                   /* 没有登陆*/
            DPSDK_CORE_ERROR_WITHOUT_LODEGROUP = 1019,                               /* 没有读取从服务器获取的组*/
            DPSDK_CORE_ERROR_ERROR_LEN = 1020,                                       /* 错误长度*/
            DPSDK_CORE_ERROR_RANGE_OVER = 1021,                                      /* 超出范围*/
            DPSDK_CORE_ERROR_CAPTURE_FAIL = 1022,                                    /* 图像抓拍失败*/

            DPSDK_CORE_ERROR_OPEN_FILE_FAIL = 1023,                          /* 打开文件失败*/
            DPSDK_CORE_ERROR_SAVE_FILE_FAIL = 1024,                            /* 直接保存文件失败*/

            DPSDK_CORE_ERROR_STARTRECORD_FAIL = 1025,                         /* 平台录像开始失败*/
            DPSDK_CORE_ERROR_STOPRECORD_FAIL = 1026,                            /* 平台录像结束失败*/
            DPSDK_CORE_ERROR_SETOSDTXT_FAIL = 1027,                           /* 设置OSD失败*/
            DPSDK_CORE_ERROR_CLEANUP_OSDTXT_FAIL = 1028,                      /* 清理OSD失败*/

            DPSDK_CORE_ERROR_OPENWINDOW_FAIL = 1029,                         /* 句柄打开媒体流失败(句柄 )*/
            DPSDK_CORE_END = 2000,

            /// <summary>
            /// Every later member comes from a server range starting at 1000000, far above this
            /// marker, so a code above 5000 is a server-reported error.
            /// </summary>
            DPSDK_RET_END = 5000,

            /* 用户管理服务器返回错误码*/
            SERVER_RET_CMS_ERR_BEGIN = (1000000),				  /* CMS服务器错误代码开始	 1000000*/
            SERVER_RET_CMS_ERR_QUERY_PU_SUCCESS = (1000001),   /* 查询设备成功*/
            SERVER_RET_CMS_ERR_QUERY_CENTER_SUCCESS = (1000002),				  /*查询域间服务器成功*/
            /// <summary>
            /// Derived as SERVER_RET_CMS_ERR_BEGIN + CLIENT_ERROR_BASE = 1000000 + 420 = 1000420.
            /// </summary>
            SERVER_RET_CMS_CLIENT_ERROR_BEGIN = (SERVER_RET_CMS_ERR_BEGIN + CLIENT_ERROR_BASE),	  /* 1000420*/
            SERVER_RET_CMS_ERR_NO_USER_ID      = (1000421),				  /*无此用户ID	 1000421*/
            SERVER_RET_CMS_ERR_NO_USER_NAME_TO_ID      = (1000422),				   /* 用户名对应的用户不存在 1000422*/
            SERVER_RET_CMS_ERR_NO_USER_NAME      = (1000423),				  /*无此用户名	 1000423*/
            SERVER_RET_CMS_ERR_PASSWORD_INVALID      = (1000424),				  /*密码错误	 1000424*/
            SERVER_RET_CMS_ERR_INVALID_USER_ID      = (1000425),				  /* 用户ID无效	 1000425*/
            SERVER_RET_CMS_ERR_USER_LOCKED       = (1000426),				  /* 用户被锁*/
            SERVER_RET_CMS_ERR_SESSION_EXIST      = (1000427),				  /*Session存在	 1000427*/
            SERVER_RET_CMS_ERR_NO_SESSION       = (1000428),				  /* 没有发现Session	 1000428*/
            SERVER_RET_CMS_ERR_SERVER_REGISTERED       = (1000429),				  /* 服务器已注册	 1000429*/
            SERVER_RET_CMS_ERR_SERVER_NOT_REGISTER    = (1000430),	/* 服务器未注册	 1000430*/
            SERVER_RET_CMS_ERR_INVALID_CAMERA_ID        = (1000431),				  /* 无效CAMERA ID	 1000431*/
            SERVER_RET_CMS_ERR_NO_DEVICE       = (1000432),				  /* 设备不存在	 1000432*/
            SERVER_RET_CMS_ERR_MEDIA_SESSION_EXIST      = (1000433),				  /* 媒体会话已存在	 1000433*/
            SERVER_RET_CMS_ERR_GRANT_SESSION_EXIST      = (1000434),				  /* 授权会话已存在	 1000434*/
            SERVER_RET_CMS_ERR_NO_CAMERA_ROW       = (1000435),				  /* 无数据资源表数据	 1000435*/
            SERVER_RET_CMS_ERR_UNKNOWN_TYPE      = (1000436),				  /* 未知的资源类型	 1000436*/
            SERVER_RET_CMS_ERR_TOO_MANY_GROUP_COUNT       = (1000437),				   /* 串联关系太多	 1000437*/
            SERVER_RET_CMS_ERR_TOO_MANY      = (1000438),				  /* 批量查询对象太多	 1000438*/
            SERVER_RET_CMS_ERR_EXIST_HIGH_USER      = (1000439),				  /* 被高级用户占用	 1000439*/
            /// <summary>
            /// 1000000 + 420 + 100 = 1000520, the same value as SERVER_RET_CMS_SERVER_ERROR_BEGIN
            /// below. C# allows duplicate enum values, and Enum.ToString on such a value may return
            /// either name. The client sub-range is half-open: [1000420, 1000520).
            /// </summary>
            SERVER_RET_CMS_CLIENT_ERROR_END      = (SERVER_RET_CMS_ERR_BEGIN + CLIENT_ERROR_BASE + 100),	/*   1000520*/

            SERVER_RET_CMS_SERVER_ERROR_BEGIN     = (SERVER_RET_CMS_ERR_BEGIN + SERVER_ERROR_BASE),	/* 1000520 */
            SERVER_RET_CMS_ERR_NO_CONNECTION       = (1000521),				  /* 非法的连接	 1000521*/
            SERVER_RET_CMS_ERR_INVALID_SERVER      = (1000522),				  /* 无效服务器	 1000522*/

            SERVER_RET_CMS_ERR_NO_DOMAIN       = (1000523),				  /* 域ID未配置	 1000523*/
            SERVER_RET_CMS_ERR_NO_SERVER_BEAN     = (1000524),				  /* 系统配置数据不存在 1000524*/
            SERVER_RET_CMS_ERR_NO_MTS_TO_USE      = (1000525),				  /* 无多媒体服务器	 1000525*/
            SERVER_RET_CMS_ERR_SESSION_DELETE     = (1000526),				  /* 用户会话已删除	 1000526*/

            SERVER_RET_CMS_ERR_SERVER_RECONNECT      = (1000527),				  /* 服务已重新启动	 1000527*/
            SERVER_RET_CMS_ERR_ADD_CAMERA_FAILED     = (1000528),				  /* 通道添加到用户会话失败	 1000528*/
            SERVER_RET_CMS_ERR_ADD_CLIENT_FAILED     = (1000529),				  /* 客户端添加到会话失败	 1000529*/
            SERVER_RET_CMS_ERR_DATABASE_ACCESS_FAILED      = (1000530),   /* 数据库访问失败	 1000530*/

            SERVER_RET_CMS_ERR_DATABASE_NO_RECORD     = (1000531),				  /* 数据库没有找到此记录	 1000531*/
            SERVER_RET_CMS_ERR_DATA_TOO_LONG     = (1000532),				  /* 发送数据超长	 1000532*/
            SERVER_RET_CMS_ERR_NO_GROUPS_OF_USER      = (1000533),				  /* 用户不属于任何组	 1000533*/
            SERVER_RET_CMS_ERR_QUERY_RECORD_FAILED     = (1000534),				  /* 查询录像失败	 1000534*/

            SERVER_RET_CMS_ERR_OTHER_USER_PLAYBACK      = (1000535),				  /* 被其它用户占用播放	 1000535*/
            SERVER_RET_CMS_ERR_REACH_PU_PLAYBACK_LIMIT      = (1000536),	/* 达到设备回放限制	 1000536*/
            SERVER_RET_CMS_ERR_NO_DMS_TO_USE      = (1000537),				  /* 无媒体转发服务器	 1000537*/
            SERVER_RET_CMS_ERR_DEV_GRANT_CHANGED      = (1000538),				  /* 设备权限已变更，无法获取媒体流	 1000538*/
            SERVER_RET_CMS_ERR_ADD_DVR_FAILED     = (1000539),				  /* 录像添加到会话失败	 1000539*/
            SERVER_RET_CMS_ERR_GRANT_FAILED      = (1000540),				  /* 授权失败	 1000540*/

            SERVER_RET_CMS_ERR_SS_PLAYBACK_FAILED      = (1000541),				  /* 存储服务器历史回放功能失败	 1000541*/
            SERVER_RET_CMS_ERR_REACH_SYSTEM_LIMIT       = (1000542),	/*  系统资源已达到系统所支持的最大值，不可再新增资源 1000542*/
            SERVER_RET_CMS_ERR_INVALID_DEVICE_PROVIDER       = (1000543),  /* 设备提供商无效	 1000543*/
            SERVER_RET_CMS_ERR_NO_URL     = (1000544),				  /* 无URL信息 1000544*/
            SERVER_RET_CMS_ERR_NO_SS_TO_USE       = (1000545),				  /* 无存储服务器	 1000545*/
            SERVER_RET_CMS_ERR_PU_QUERY_TIMEOUT       = (1000546),				  /* 设备查询超时	 1000546*/
            SERVER_RET_CMS_ERR_PU_QUERY_RECORD_FAILED      = (1000547),				  /* 设备查询录像失败	 1000547*/

            SERVER_RET_CMS_ERR_NO_MTS_FOR_DEVICE       = (1000548),				  /* 无可用的mts为此设备进行服务	 1000548*/
            SERVER_RET_CMS_ERR_DEVICE_IN_TALKING      = (1000549),				  /* 设备正在对讲	 1000549*/
            SERVER_RET_CMS_ERR_DEVICE_NOT_TALKING      = (1000550),				  /* 设备不对讲	 1000550*/
            SERVER_RET_CMS_ERR_ENCODE_PDU      = (1000551),				  /* 编码失败	 1000551*/
            SERVER_RET_CMS_ERR_DECODE_PDU      = (1000552),				  /* 解码失败	 1000552*/
            SERVER_RET_CMS_ERR_NOT_FOUND_LOWER_DOMAIN       = (1000553),				  /* 域间设备未找到	 1000553*/
            SERVER_RET_CMS_ERR_NOT_LOGIN_LOWER_DOMAIN      = (1000554),			      /* 域间设备没有登录	 1000554*/
            SERVER_RET_CMS_ERR_NO_RIGHT      = (1000555),				  /* 权限不足*/
            SERVER_RET_CMS_ERR_QUERY_ALARM_FAILED      = (1000556),				  /* 查询报警失败*/
            SERVER_RET_CMS_ERR_DEIVCE_OFFLINE       = (1000557),			      /* 设备不在线*/
            SERVER_RET_CMS_ERR_LOWER_DOMAIN_EXCEPTION      = (1000558),				  /* 下级域链接异常*/
            SERVER_RET_CMS_ERR_ALARM_PRE_RECORD_OPENED      = (1000559),				  /* 报警预录像已开启*/
            SERVER_RET_CMS_ERR_RECONNECT_DEVICE      = (1000560),				  /* 重新连接设备*/
            SERVER_RET_CMS_ERR_SEND_FUN_SVR_REQ_FAIL       = (1000561),   /* Send Fun Svr req fail*/
            SERVER_RET_CMS_ERR_CU_START_RECORD_FAIL       = (1000562),   /* client 开始录像失败*/
            SERVER_RET_CMS_ERR_CU_RECORING_NOW       = (1000563),   /* client 开始录像数量已达到的最大*/
            SERVER_RET_CMS_ERR_CU_STOP_RECORD_FAIL       = (1000564),   /* client 录像停止失败*/
            SERVER_RET_CMS_ERR_CU_OTHERUSER_RECORDING       = (1000565),   /* client 其他用户正在录像*/
            SERVER_RET_CMS_ERR_CU_START_RECORD_RUNNING       = (1000566),   /* client 该通道正在录像*/
            SERVER_RET_CMS_ERR_CU_START_RECORD_LIMITE       = (1000567),   /* client 对方录像已达上限*/
            SERVER_RET_CMS_ERR_CU_START_RECORD_NO_SS       = (1000568),   /* client 没有存储服务器*/
            SERVER_RET_CMS_ERR_NO_PES_TO_USE = 1000569,		/*没有多媒体外部服务器 1000569*/
            SERVER_RET_CMS_ERR_UNKNOWN_PROTOCOL = 1000570,		/*此设备不支持该协议 1000570*/
            SERVER_RET_CMS_ERR_CONFIG_FILE_TIMEOUT = 1000571,		/*设备配置文件处理超时 1000571*/
            SERVER_RET_CMS_ERR_NO_BOLCK = 1000572,		/*设备无可用配额 1000572*/
            /// <summary>
            /// 1000000 + 1000 = 1001000. It becomes the DMS start, so each range is chained from
            /// the previous END.
            /// </summary>
            SERVER_RET_CMS_ERR_END = (SERVER_RET_CMS_ERR_BEGIN + 1000),   /* CMS服务器错误代码结束*/

            SERVER_RET_DMS_ERR_BEGIN = (SERVER_RET_CMS_ERR_END),					       /* DMS服务器错误代码开始	 1001000*/
            /// <summary>
            /// 1001000 + 401 = 1001401, which sits below the DMS client sub-range start of 1001420.
            /// </summary>
            SERVER_RET_DMS_ERR_HAS_NO_RIGHT = (SERVER_RET_DMS_ERR_BEGIN + 401),			/* 无权限	 1001401*/
            SERVER_RET_DMS_CLIENT_ERROR_BEGIN = (SERVER_RET_DMS_ERR_BEGIN + CLIENT_ERROR_BASE),		/* 1001420*/
            SERVER_RET_DMS_ERR_NO_PRIVILEGE = (1001421),							/* 没有权限*/
            SERVER_RET_DMS_CLIENT_ERROR_END = (SERVER_RET_DMS_ERR_BEGIN + CLIENT_ERROR_BASE + 100),	/*1001520*/

            /// <summary>
            /// 1001000 + 520 = 1001520, sharing its value with SERVER_RET_DMS_CLIENT_ERROR_END just
            /// above.
            /// </summary>
            SERVER_RET_DMS_SERVER_ERROR_BEGIN = (SERVER_RET_DMS_ERR_BEGIN + SERVER_ERROR_BASE),		/* 1001520 */
            SERVER_RET_DMS_ERR_PTZ_FAILED = (1001521),						/* PTZ操作失败	 1001521*/
            SERVER_RET_DMS_ERR_CONFIG_SET_FAILED = (1001522),				/* 设备配置失败	 1001522*/
            SERVER_RET_DMS_ERR_CONFIG_GET_FAILED = (1001523),				/* 获取设备配置失败	 1001523*/
            SERVER_RET_DMS_ERR_CAMERA_OCCUPY = (1001524),       		/* 通道被占用	 1001524*/
            SERVER_RET_DMS_ERR_PTZ_ACCESS_FAILED = (1001525),      	/* 获取PTZ失败	 1001525*/
            SERVER_RET_DMS_ERR_TCP_COMM_NO_CLIENT = (1001526),				/* NCIP获取客户端失败	 1001526*/
            SERVER_RET_DMS_ERR_CLIENT_UNIT_NOT_FOUND = (1001527),			/* NCIP中不包含该客户端设备组ID	 1001527*/
            SERVER_RET_DMS_ERR_DEVICE_NOT_FOUND = (1001528),       		/* NCIP中不包含设备ID	 1001528*/
            SERVER_RET_DMS_ERR_PRIVILEGE_NOT_FOUND = (1001529),				/* NCIP中不包含用户ID	 1001529*/
            SERVER_RET_DMS_ERR_UNKNOWN_COMMAND = (1001530),					/* 未知指令	 1001530*/
            SERVER_RET_DMS_ERR_OCCUPY_BY_HIGHER_USER = (1001531),			/* 高级别用户占用	 1001531*/
            SERVER_RET_DMS_ERR_NORMAL_LOCK_FAILED = (1001532),				/* 锁定PTZ失败	 1001532*/
            SERVER_RET_DMS_ERR_OCCUPY_BY_OTHER_USER = (1001533),			/* 被其他用户占用	 1001533*/
            SERVER_RET_DMS_ERR_NORMAL_UNLOCK_FAILED = (1001534),			/* 解锁PTZ失败	 1001534*/
            SERVER_RET_DMS_ERR_NO_DEVICE = (1001535),						/* 设备不存在	 1001535*/
            SERVER_RET_DMS_ERR_NO_RIGHT = (1001536),						/* 权限不足	 1001536*/
            SERVER_RET_DMS_ERR_NOT_FOUND_LOWER_DOMAIN = (1001537),			/* 没有下级域	 1001537*/
            SERVER_RET_DMS_ERR_NOT_LOGIN_LOWER_DOMAIN = (1001538),			/* 下级域没有登陆	 1001538*/
            SERVER_RET_DMS_ERR_QUERY_DIAGNOSIS_ID = (1001539),				/* 未知的诊断通道	 1001539*/
            SERVER_RET_DMS_ERR_QUERY_DIAGNOSIS_TYPE_COUNT = (1001540),		/* 请求分析类型过多	 1001540*/
            SERVER_RET_DMS_ERR_QUERY_DIAGNOSIS_INFO = (1001541),			/* 请求分析信息失败	 1001541*/
            SERVER_RET_DMS_ERR_STOP_QUERY_DIAGNOSIS_INFO = (1001542),		/* 停止请求分析信息失败	 1001542*/
            SERVER_RET_DMS_ERR_START_QUERY_PERSON_COUNT = (1001543),		/* 开始请求人脸检测结果失败	 1001543*/
            SERVER_RET_DMS_ERR_QUERY_PERSON_COUNT = (1001544),				/* 请求人脸检测结果失败	 1001544*/
            SERVER_RET_DMS_ERR_STOP_QUERY_PERSON_COUNT = (1001545),			/* 停止请求人脸检测结果失败	 1001545*/
            SERVER_RET_DMS_ERR_END = (SERVER_RET_DMS_ERR_BEGIN + 1000),				    /* DMS服务器错误代码结束 1002000*/

            /// <summary>
            /// VMS has no client sub-range. Its server start, 1002000 + 520 = 1002520, is the same
            /// value as SERVER_RET_VMS_ERR_FAILED.
            /// </summary>
            SERVER_RET_VMS_ERR_BEGIN = (SERVER_RET_DMS_ERR_END),						/* VMS服务器错误代码开始	 1002000*/
            SERVER_RET_VMS_SERVER_ERROR_BEGIN = (SERVER_RET_VMS_ERR_BEGIN + SERVER_ERROR_BASE),	/*  1002520*/
            SERVER_RET_VMS_ERR_FAILED = (1002520),							/* 操作失败	 1002520*/
            SERVER_RET_VMS_ERR_ID_ALREADY_EXIST = (1002521),						/* 视图ID已存在	 1002521*/
            SERVER_RET_VMS_ERR_INVALID_ID = (1002522),						/* 视图ID不能为空或长度大于20	 1002522*/
            SERVER_RET_VMS_ERR_REACH_LIMIT = (1002523),						/* 视图个数已经到最大个数20	 1002523*/
            SERVER_RET_VMS_ERR_END = (SERVER_RET_VMS_ERR_BEGIN + 1000),					/* VMS服务器错误代码结束	 1003000*/

            SERVER_RET_RTSP_ERR_BEGIN = (SERVER_RET_VMS_ERR_END),					       /*	RTSP服务器错误代码开始 1003000*/
            /// <summary>
            /// 1003000 + 503 = 1003503, below the RTSP server sub-range start of 1003520.
            /// </summary>
            SERVER_RET_RTSP_ERR_SETUP_FAILED = (SERVER_RET_RTSP_ERR_BEGIN + 503),  		/*	RTSP建立连接失败 1003503*/
            SERVER_RET_RTSP_SERVER_ERROR_BEGIN = (SERVER_RET_RTSP_ERR_BEGIN + SERVER_ERROR_BASE),	/*  1003520*/
            SERVER_RET_RTSP_ERR_RECONNECT_DEVICE = (1003521),				/*	RTSP重连失败 1003521*/
            SERVER_RET_RTSP_ERR_END = (SERVER_RET_RTSP_ERR_BEGIN + 1000),				   /*	RTSP服务器错误代码结束 1004000*/

            /// <summary>
            /// SERVER_RET_RTSP_ERR_END + DSS_ERROR_BASE = 1004000 + 720 = 1004720.
            /// </summary>
            SERVER_RET_ALARM_ERR_BEGIN = (SERVER_RET_RTSP_ERR_END + DSS_ERROR_BASE),			       /*	ALARM服务器错误代码开始 1004720*/
            SERVER_RET_ALARM_ERR_URL      = (1004721),				  /* 无URL消息	 1004721*/
            SERVER_RET_ALARM_ERR_RES      = (1004722),				  /* 无推送资源	 1004722*/
            SERVER_RET_ALARM_ERR_MDL_TYPE       = (1004723),				  /* 无此报警类型	 1004723*/
            SERVER_RET_ALARM_ERR_SCHEME_INDEX      = (1004724),				  /* 报警方案的索引错误	 1004724*/
            SERVER_RET_ALARM_ERR_SCHEME_TYPE     = (1004725),				  /* 报警方案中的类型的错误	 1004725*/
            SERVER_RET_ALARM_ERR_SCHEME_STRING      = (1004726),				  /* 报警方案的设备不存在或者类型不准确 */
            SERVER_RET_ALARM_ERR_ALARM_NODE     = (1004727),				  /* 订阅的设备 不存在报警节点	 1004727*/
            SERVER_RET_ALARM_ERR_END = (SERVER_RET_ALARM_ERR_BEGIN + 1000),			       /*	ALARM服务器错误代码结束 1005720*/

            /// <summary>
            /// Computed from the RTSP end, not the alarm end: 1004000 + 1000 = 1005000.
            /// </summary>
            SERVER_RET_MS_ERR_BEGIN = (SERVER_RET_RTSP_ERR_END + 1000),						/* MS服务器错误代码开始	 1005000*/
            SERVER_RET_MS_CLIENT_ERROR_BEGIN = (SERVER_RET_MS_ERR_BEGIN + CLIENT_ERROR_BASE),		/*  1005420*/
            SERVER_RET_MS_ERR_ALREADY_LOGIN = (1005421),						/* 已登录	 1005421*/
            SERVER_RET_MS_ERR_INVALID_SESSION_ID = (1005422),					/* 会话ID无效	 1005422*/
            SERVER_RET_MS_ERR_NOT_LOGIN = (1005423),						/* 未登录	 1005423*/
            SERVER_RET_MS_ERR_INVALID_CONNECTION = (1005424),					/* 无效连接	 1005424*/
            SERVER_RET_MS_ERR_INVALID_DEV_TYPE = (1005425),					/* 无效的设备类型	 1005425*/
            SERVER_RET_MS_ERR_INVALID_CAMERA_ID = (1005426),					/* 无效的通道id	 1005426*/
            SERVER_RET_MS_ERR_CAMERA_SESSION_EXIST = (1005427),				/* 通道会话已存在	 1005427*/
            SERVER_RET_MS_ERR_NO_CAMERA_SESSION = (1005428),					/* 通道会话不存在	 1005428*/
            SERVER_RET_MS_ERR_FIND_SAME_TOKEN = (1005429),						/* 找到一个相等令牌	 1005429*/
            SERVER_RET_MS_ERR_UNKNOWN_RECORD_TYPE = (1005430),					/* 未知的录像类型	 1005430*/
            SERVER_RET_MS_ERR_INVALID_FILE_NAME = (1005431),					/*无效的文件名	 1005431*/
            SERVER_RET_MS_ERR_INVALID_TIME_VALUE = (1005432),					/*无效的时间值	 1005432*/
            SERVER_RET_MS_ERR_NOT_FOUND_SESSION = (1005433),					/* 没有找到会话	 1005433*/
            SERVER_RET_MS_ERR_INVALID_RTSP_URL = (1005434),						/* 无效的RTSP URL	 1005434*/
            SERVER_RET_MS_ERR_PLAN_EXIST = (1005435),							/* 计划存在	 1005435*/
            SERVER_RET_MS_CLIENT_ERROR_END = (SERVER_RET_MS_ERR_BEGIN + CLIENT_ERROR_BASE + 100),   /* 1005520*/

            SERVER_RET_MS_SERVER_ERROR_BEGIN = (SERVER_RET_MS_ERR_BEGIN + SERVER_ERROR_BASE),		/*  1005520*/
            SERVER_RET_MS_ERR_DEV_NOT_LOGIN = (1005521),						 /* 设备未登录	 1005521*/
            SERVER_RET_MS_ERR_SDK_OPERATE_FAILED = (1005522),					/* 通过调用SDK失败	 1005522*/
            SERVER_RET_MS_ERR_SESSION_USE_OUT = (1005523),						/* 会话个数不足	 1005523*/
            SERVER_RET_MS_ERR_RTSP_CONNECT_FAILED = (1005524),					/* 连接失败	 1005524*/
            SERVER_RET_MS_ERR_RTP_LISTEN_FAILED = (1005525),					/* RTP监听失败	 1005525*/
            SERVER_RET_MS_ERR_RTSP_SETUP_FAILED = (1005526),					/* 建立RTSP失败	 1005526*/
            SERVER_RET_MS_ERR_RTSP_PLAY_FAILED = (1005527),					/* 播放失败	 1005527*/
            SERVER_RET_MS_ERR_ADD_RTP_SESSION_FAILED = (1005528),					/* 添加RTP会话失败	 1005528*/
            SERVER_RET_MS_ERR_DISK_SPACE_NOT_ENOUGH = (1005529),					/* 磁盘空间不足	 1005529*/
            SERVER_RET_MS_ERR_OPEN_FILE_FAILED = (1005530),					 /* 无法打开文件	 1005530*/
            SERVER_RET_MS_ERR_NOT_FOUND_RTSP_CLIENT = (1005531),					/* 没有找到RTSP客户端	 1005531*/
            SERVER_RET_MS_ERR_RTSP_DISCONNECTED = (1005532),					/* RTSP断开	 1005532*/
            SERVER_RET_MS_ERR_RECORD_QUERY_TIMEOUT = (1005533),					 /* 录像查询超时	 1005533*/
            SERVER_RET_MS_ERR_SDK_CALLBACK_INVALID_DATA = (1005534),				/* SDK回调无效数据	 1005534*/
            SERVER_RET_MS_ERR_SNAP_STORE_PATH_INVALID = (1005535),					/* 抓拍路径无效	 1005535*/
            SERVER_RET_MS_ERR_SNAP_STORE_FILE_FAILED = (1005536),					/* 抓拍文件失败	 1005536*/
            SERVER_RET_MS_ERR_SNAP_ENCODE_FAILED = (1005537),					/* 抓拍编码失败	 1005537*/
            SERVER_RET_MS_ERR_IFRAME_2_BMP = (1005538),						/* 转换BMP失败	 1005538*/
            SERVER_RET_MS_ERR_DUPLICATE_PLAN_FOUND = (1005539),					/* 发现重复的计划	 1005539*/
            SERVER_RET_MS_ERR_SDK_CALLBACK_TIMEOUT = (1005540),					/* SDK回调超时	 1005540*/
            SERVER_RET_MS_ERR_NOT_FOUND_SESSION_ID = (1005541),					/* 未找到会话ID	 1005541*/
            SERVER_RET_MS_ERR_INVALID_STREAM_TYPE = (1005542),					 /* 流类型无效	 1005542*/
            SERVER_RET_MS_ERR_ADD_LIVECHANNEL_FAILED = (1005543),					/* 添加直播通道失败	 1005543*/
            SERVER_RET_MS_ERR_GET_TALKDECODE_FAILED = (1005544),				    /* 获得对讲解码信息失败	 1005544*/
            SERVER_RET_MS_ERR_LOGIN_DEV_FAILED = (1005545),						 /* 登陆设备失败	 1005545*/
            SERVER_RET_MS_ERR_NOT_MATCH_AUDIO_TYPE = (1005546),					/* 流数据的音频编码格式与文件中不匹配	 1005546*/
            SERVER_RET_MS_ERR_NOT_FOUND_DISK = (1005547),						/* 没有找到磁盘	 1005547*/
            SERVER_RET_MS_ERR_NOT_FOUND_RECORD_PLAN = (1005548),					/* 录像计划不存在	 1005548*/
            /// <summary>
            /// 1005000 + 520 + 100 = 1005620. The last named MS server code, 1005548, lies inside
            /// that bound.
            /// </summary>
            SERVER_RET_MS_SERVER_ERROR_END = (SERVER_RET_MS_ERR_BEGIN + SERVER_ERROR_BASE + 100),  /*  1005620*/
            SERVER_RET_MS_ERR_END = (SERVER_RET_MS_ERR_BEGIN + 1000),					   /* MS服务器错误代码结束	 1006000*/

            SERVER_RET_PCS_ERR_BEGIN = (SERVER_RET_MS_ERR_END),						   /* PCS服务器错误代码开始	 1006000*/
            /// <summary>
            /// The offsets 404 and 406 fall below the 420 client offset, and the 710–715 offsets
            /// below lie above 620. PCS codes therefore sit outside the client and server
            /// sub-ranges the other servers use.
            /// </summary>
            SERVER_RET_PCS_ERR_NOT_FOUND = (SERVER_RET_PCS_ERR_BEGIN + 404),						/* 设备不存在	 1006404*/
            SERVER_RET_PCS_ERR_NOT_ACCEPTABLE = (SERVER_RET_PCS_ERR_BEGIN + 406),					/* 无效参数	 1006406*/
            SERVER_RET_PCS_ERR_DEVICE_OFFLINE = (SERVER_RET_PCS_ERR_BEGIN + 710),					/* 设备未上线	 1006710*/
            SERVER_RET_PCS_ERR_DOMIAN_OFFLINE = (SERVER_RET_PCS_ERR_BEGIN + 713),					/* 域处于离线状态	 1006713*/
            SERVER_RET_PCS_ERR_PTS_CANNOT_PING = (SERVER_RET_PCS_ERR_BEGIN + 714),					/* 设备未到达PTS	 1006714*/
            SERVER_RET_PCS_ERR_NO_ACK = (SERVER_RET_PCS_ERR_BEGIN + 715),							/* 未找到设备	 1006715*/
            SERVER_RET_PCS_ERR_END = (SERVER_RET_PCS_ERR_BEGIN + 1000),					/* PCS服务器错误代码结束	 1007000*/

        }

        #endregion

        #region DPSDK_PlayBack_Method

        //取流
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_PauseRecordStreamBySeq(int nPDLLHandle,
                                                              int nPlaybackSeq,
                                                              int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);

        /// <summary>
        /// Core-library record-stream pause and resume take the same handle, sequence and timeout
        /// parameters as the extension library's DPSDK_PausePlaybackBySeq and
        /// DPSDK_ResumePlaybackBySeq, but bind to a different DLL.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_ResumeRecordStreamBySeq(int nPDLLHandle,
                                                               int nPlaybackSeq,
                                                               int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);


        #region PTZ
        /// <summary>
        /// Marshals to 36 bytes: a 4-byte code then a 32-byte ANSI name. It appears both in
        /// Ptz_Prepoint_Info_t's array and as the single entry in Ptz_Prepoint_Operation_Info_t.
        /// </summary>
        public struct Ptz_Single_Prepoint_Info_t
        {
            uint nCode;                           /* 预置点编码*/
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_POINT_NAME_LEN)]
            string szName;                  /* 预置点名称*/
        }
        /// <summary>
        /// Argument of DPSDK_QueryPrePoint: a 64-byte camera ID at 0, a count at 64, then 300
        /// inline entries of 36 bytes from 68, for 10868 bytes marshaled. Because it is passed by
        /// ref, the whole block is copied in and back out on every call.
        /// </summary>
        public struct Ptz_Prepoint_Info_t
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_CHL_ID_LEN)]
            public string szCameraId;                                   /*  通过ID来查找汇报状态*/
            uint nCount;                                                  /* 返回预置点的个数*/
                                                                                    /* 返回的具体预置点信息，最多300个*/
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = DPSDK_CORE_POINT_COUNT)]
            Ptz_Single_Prepoint_Info_t[] pPoints;
        }

        /// <summary>
        /// Preset commands start at 1; zero names no command.
        /// </summary>
        public enum dpsdk_ptz_prepoint_cmd_e
        {
            DPSDK_CORE_PTZ_PRESET_LOCATION = 1,                              /* 到预置点*/
            DPSDK_CORE_PTZ_PRESET_ADD = 2,                               /* 添加预置点*/
            DPSDK_CORE_PTZ_PRESET_DEL = 3,                               /* 删除预置点*/
        }

        /// <summary>
        /// Argument of DPSDK_PtzPrePointOperation: a 64-byte ID, a 4-byte command, then one 36-byte
        /// preset entry inline, 104 bytes in all.
        /// </summary>
        public struct Ptz_Prepoint_Operation_Info_t
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_CHL_ID_LEN)]
            public string szCameraId;                                    /* 通过ID来查找汇报状态*/

            dpsdk_ptz_prepoint_cmd_e nCmd;                               /* 预置点的操作类型*/
            Ptz_Single_Prepoint_Info_t pPoints;                                   /* 具体操作的预置点参数*/

        }

        /// <summary>
        /// Argument of DPSDK_PtzCameraOperation, 76 bytes: the 64-byte ID, a 4-byte operation, a
        /// 4-byte step and the stop flag.
        /// </summary>
        public struct Ptz_Operation_Info_t
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_CHL_ID_LEN)]
            public string szCameraId;                           /* 通过ID来查找汇报状态*/

            dpsdk_camera_operation_e nOperation;                  /* 使用的操作，参考dpsdk_camera_operation_e定义*/
            uint nStep;                                                    /* 操作的步调，一般设置为4*/
            /// <summary>
            /// A bool field marshals by default as a 4-byte Win32 BOOL, so true travels as 1 and
            /// false as 0, keeping the struct at 76 bytes.
            /// </summary>
            bool bStop;                                                    /* 是否为停止动作*/
        }

        /// <summary>
        /// The zoom, focus and aperture members pair up as add = n and reduce = n + 3. For example
        /// ADD_FOCUS 1 pairs with REDUCE_FOCUS 4.
        /// </summary>
        public enum dpsdk_camera_operation_e
        {
            DPSDK_CORE_PTZ_ADD_ZOOM = 0,                     /* 镜头变倍增加*/
            DPSDK_CORE_PTZ_ADD_FOCUS = 1,                                /* 镜头焦距增加*/
            DPSDK_CORE_PTZ_ADD_APERTURE = 2,                                 /* 镜头光圈增加（变亮）*/
            DPSDK_CORE_PTZ_REDUCE_ZOOM = 3,                                  /* 镜头变倍减少*/
            DPSDK_CORE_PTZ_REDUCE_FOCUS = 4,                                 /* 镜头焦距减少*/
            DPSDK_CORE_PTZ_REDUCE_APERTURE = 5,                          /* 镜头光圈减少（变暗）*/
        }
        //控制PTZ转动
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_PtzDirection(int nPDLLHandle,
                                                    ref Ptz_Direct_Info_t pDirectInfo,
                                                    int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);

        //用于控制镜头转动
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_PtzCameraOperation(int nPDLLHandle,
                                                          ref Ptz_Operation_Info_t pOperationInfo,
                                                          int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);
        //用于锁定PTZ
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_PtzLockCamera(int nPDLLHandle,
                                                     ref Ptz_Lock_Info_t pLockInfo,
                                                     int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);
        //查询PTZ具体预置点信息
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_QueryPrePoint(int nPDLLHandle,
                                                     ref Ptz_Prepoint_Info_t pPrepoint,
                                                     int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);
        //用于控制PTZ预置点，也含对预置点相关操作
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_PtzPrePointOperation(int nPDLLHandle,
                                                            ref Ptz_Prepoint_Operation_Info_t pOperation,
                                                            int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);

        /// <summary>
        /// Eight directions numbered 1–8; a zero-initialised direction field names none of them.
        /// </summary>
        public enum dpsdk_ptz_direct_e
        {
            DPSDK_CORE_PTZ_GO_UP = 1,                                                        /* 云台往上*/
            DPSDK_CORE_PTZ_GO_DOWN = 2,                                 /* 云台往下*/
            DPSDK_CORE_PTZ_GO_LEFT = 3,                                 /* 云台向左*/
            DPSDK_CORE_PTZ_GO_RIGHT = 4,                                    /* 云台向右*/
            DPSDK_CORE_PTZ_GO_LEFTUP = 5,                               /* 云台左前方*/
            DPSDK_CORE_PTZ_GO_LEFTDOWN = 6,                                 /* 云台左后方*/
            DPSDK_CORE_PTZ_GO_RIGHTUP = 7,                              /* 云台右前方*/
            DPSDK_CORE_PTZ_GO_RIGHTDOWN = 8,                                /* 云台右后方*/
        }

        /// <summary>
        /// Values 1–3 for lock, unlock own and unlock all; zero is not a member, so a new
        /// Ptz_Lock_Info_t names no action.
        /// </summary>
        public enum dpsdk_ptz_locktype_e
        {
            DPSDK_CORE_PTZ_CMD_LOCK = 1,										/* 锁定PTZ，锁定优先级比其他高的PTZ不能控制被锁定的PTZ*/
            DPSDK_CORE_PTZ_CMD_UNLOCK_ONE = 2,									/* 解锁被自己锁定的PTZ*/
            DPSDK_CORE_PTZ_CMD_UNLOCK_ALL = 3,									/* 解锁被任何人锁定的PTZ*/
        }

        /// <summary>
        /// Argument of DPSDK_PtzDirection, 76 bytes: the same shape as Ptz_Operation_Info_t with a
        /// direction in place of the operation.
        /// </summary>
        public struct Ptz_Direct_Info_t
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_CHL_ID_LEN)]
            public string szCameraId;			/* 通过ID来查找汇报状态*/
            dpsdk_ptz_direct_e nDirect;                                         /* 控制云台转动的方向*/
            uint nStep;                                                                /* 控制云台的转动速度*/
            /// <summary>
            /// Marshaled as a 4-byte BOOL, like bStop in Ptz_Operation_Info_t.
            /// </summary>
            bool bStop;                                                                 /* 设备是否停止转动*/
        }


        /// <summary>
        /// Argument of DPSDK_PtzLockCamera, 68 bytes: the 64-byte ID followed by the 4-byte lock
        /// type.
        /// </summary>
        public struct Ptz_Lock_Info_t
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_CHL_ID_LEN)]
            public string szCameraId;			/* 通过ID来查找汇报状态*/
            dpsdk_ptz_locktype_e nLock;										/* 锁定PTZ*/
        }
        #endregion


        #region Download


        /// <summary>
        /// Reads a download's position into nPos through ref, for the sequence written by
        /// DPSDK_DownloadRecordByFile or DPSDK_DownloadRecordByTime. Unlike most calls here it
        /// takes no timeout.
        /// </summary>
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_GetDownloadPos(int nPDLLHandle,
                                                      int nDownloadSeq,
                                                      ref int nPos);

        /// <summary>
        /// Starts downloading one record file described by pSingleRecord, for the camera named by
        /// szCameraId, into szFileName. The new sequence number is written to nDownloadSeq. Plain
        /// string parameters marshal as ANSI null-terminated pointers, so path characters outside
        /// the code page may not survive the conversion.
        /// </summary>
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_DownloadRecordByFile(int nPDLLHandle,
                                                           ref int nDownloadSeq,
                                                            string szCameraId,
                                                           ref Single_Record_Info_t pSingleRecord,
                                                            string szFileName,
                                                            int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);

        /// <summary>
        /// The marshaler keeps the delegate alive only during this registration call. The caller
        /// must hold a reference in a field for as long as the native side may call back, or the GC
        /// can collect it and the callback then jumps into freed memory. pUser is handed to the
        /// native side as an opaque pointer.
        /// </summary>
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_SetDownloadFinishedCallback(int nPDLLHandle,
                                                                   fDownloadFinishedCallback cb,
                                                                   IntPtr pUser);

        /// <summary>
        /// The same lifetime rule applies: keep the fDownloadProgressCallback instance referenced
        /// while downloads can report progress.
        /// </summary>
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_SetDownloadProgressCallback(int nPDLLHandle,
                                                                   fDownloadProgressCallback cb,
                                                                   IntPtr pUser);

        /// <summary>
        /// Time-range download: source, begin and end are passed as separate arguments instead of a
        /// struct, with the UInt64 times as 8-byte values. It writes a sequence number to
        /// nDownloadSeq just as the by-file call does.
        /// </summary>
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_DownloadRecordByTime(int nPDLLHandle,
                                                                   ref int nDownloadSeq,
                                                                   string szCameraId,
                                                                   dpsdk_recsource_type_e nSourceType,
                                                                   UInt64 uBeginTime,
                                                                   UInt64 uEndTime,
                                                                   string szFileName,
                                                                   int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);

        /// <summary>
        /// Ends the download named by the sequence number. It has no timeout parameter, unlike most
        /// calls in this class.
        /// </summary>
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_StopDownloadRecord(int nPDLLHandle,
                                                          int nDownloadSeq);

        #endregion


        #region Local


        /*本地录像回放*/
        public struct Get_Record_Local_Info_t
        {
            /// <summary>
            /// The only field, so the struct is exactly 256 bytes; the path is an ANSI string
            /// limited to 255 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = DPSDK_CORE_FILEPATH_LEN)]
            public string szFilePath;                /* 本地文件路径*/
        }

        /// <summary>
        /// Starts playing a local file and writes a sequence number to nPlaybackSeq, which the
        /// position, seek and speed calls below take. It has no timeout parameter, and IntPtr.Zero
        /// may be passed for hDestWnd.
        /// </summary>
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_StartPlaybackByLocal(int nPDLLHandle,
                                                                    ref int nPlaybackSeq,
                                                                    ref Get_Record_Local_Info_t pRecordInfo,
                                                                    IntPtr hDestWnd);

        /// <summary>
        /// Writes the current position of the given playback sequence into nPos through ref; no
        /// timeout parameter.
        /// </summary>
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_GetPlayPos(int nPDLLHandle,
                                                          int nPlaybackSeq,
                                                         ref int nPos);

        /// <summary>
        /// Moves the given playback sequence to nPos, passed by value as a 4-byte int, with the
        /// usual default timeout.
        /// </summary>
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_SeekLocalPlaybackBySeq(int nPDLLHandle,
                                                                 int nPlaybackSeq,
                                                                 int nPos,
                                                                 int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);
        /// <summary>
        /// Takes the 8 × rate encoding of dpsdk_playback_speed_e. For example FAST2 sends 16 and
        /// SLOW2 sends 4.
        /// </summary>
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_SetPlaybackSpeed(int nPDLLHandle,
                                                               int nPlaybackSeq,
                                                               dpsdk_playback_speed_e nSpeed,
                                                               int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);
        #endregion

        #endregion


        #region DPSDK_EXT
        /*DPSDK扩展库初始化与回收*/
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_InitExt();

        /// <summary>
        /// Counterpart of DPSDK_InitExt. Declared with no arguments, it acts on the extension
        /// library as a whole rather than on one instance handle.
        /// </summary>
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_UnitExt();


        #region realplay

        ///<summary>
        ///<para>按流的序号关闭相关的视频预览或语音对讲</para>
        ///<para>此接口用于关闭预览回放及语音对讲</para>
        ///</summary>
        ///<returns> 执行成功返回DPSDK_RET_SUCCESS，请参考公共返回值或接口相关错误返回值</returns>
        ///<param name="nPDLLHandle">DPSDK实例的ID</param>
        ///<param name="nRealSeq">返回的预览序号，用于在进行交互操作时指定预览序号使用</param>
        ///<param name="nTimeout">接口或回调函数超时时间，默认时间至少10秒</param>
        [DllImport(DPSDK_EXT_NAME, CallingConvention = CallingConvention.StdCall)]
        public static extern int DPSDK_StopRealplayBySeq(int nPDLLHandle,
                                                            int nRealSeq,
                                                            int nTimeout = DPSDK_CORE_DEFAULT_TIMEOUT);
        #endregion

        #endregion
    }
}
