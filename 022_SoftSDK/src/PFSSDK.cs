using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
  /// <summary>
  /// Static Platform Invoke bindings into the native storage SDK, plus the nested types they
  /// marshal. Call PFS_Init once before any other function here, and call PFS_Cleanup before the
  /// process exits. Nearly every function returns an int that should be compared against
  /// PFSEnumErrors. Most error codes are negative, but PFS_ERR_EOF, PFS_ERR_NO_MORE_FILES and
  /// PFS_ERR_NO_SYSTEM_ERROR are positive, so a plain "result &lt; 0" test does not catch them.
  /// </summary>
  public class PFSSDK
  {
    /// <summary>
    /// 句柄,对应一个打开的文件
    /// </summary>
    public struct FileHD2ServiceHD
    {
      /// <summary>
      /// The layout is sequential by default, so the order of these two ints must match the native
      /// struct. This struct is also overlaid at offset 0 inside PFS_ServiceStatus, so changing its
      /// size changes that union too.
      /// </summary>
      public int fileHD;
      /// <summary>
      /// This is read back through PFS_ServiceStatus.fileHD2ServiceHD after a
      /// PFS_GET_SERVICE_HANDLE query. Whether fileHD must be filled in before the call is not
      /// shown here.
      /// </summary>
      public int serviceHD;
    }
  #region Functions

    #region Common Functions
    /// <summary>
    /// Every DllImport in this class uses this one relative path, so it is resolved through the
    /// normal Windows DLL search order rather than against this assembly's folder. Renaming or
    /// moving the DLL means changing only this constant. All imports use Cdecl and ANSI strings, so
    /// paths and names containing characters outside the current ANSI code page will not reach the
    /// native side intact.
    /// </summary>
    const string PowerFS_SDKDllPath = "SDK\\PFS\\PowerFS_SDK.dll";
    /// <summary>
    /// 初始化sdk，在所有操作之前调用
    /// </summary>
    /// <returns>返回操作是否成功，程序退出之前需要调用PFS_Cleanup()清理操作</returns>
    /// <remarks>调用了PFS_Init()的程序，退出之前需要调用PFS_Cleanup()清理PFS初始化操作</remarks>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_Init();


    /// <summary>
    /// 清理操作，程序退出之前调用
    /// </summary>
    /// <returns>是否清理成功</returns>
    /// <remarks>调用了PFS_Init()的程序，退出之前需要调用PFS_Cleanup()清理PFS初始化操作</remarks>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_Cleanup();

    /// <summary>
    /// 服务端操作返回值枚举
    /// </summary>
    public enum PFSEnumErrors
    {
        /// <summary>操作成功完成</summary>
        [Description("操作成功完成")]
        PFS_OK = 0,
        /// <summary>未分类错误</summary>
        [Description("未分类错误")]
        PFS_ERROR = -1,

        /// <summary>功能暂未实现</summary>
        [Description("功能暂未实现")]
        PFS_ERR_FUNCTION_NOT_IMPLEMENTED = -30002,
        /// <summary>流不存在或没流化</summary>
        [Description("流不存在或没流化")]
        PFS_ERR_STREAM_NO = -30003,
        /// <summary>不能识别</summary>
        [Description("不能识别")]
        PFS_ERR_STREAM_NOT_RECOGNIZED = -30004,
        /// <summary>正在转码</summary>
        [Description("正在转码")]
        PFS_ERR_STREAM_TRANSCODING = -30005,
        /// <summary>转码失败</summary>
        [Description("转码失败")]
        PFS_ERR_STREAM_TRANSCODE_FAILED = -30006,
        /// <summary>正在流化</summary>
        [Description("正在流化")]
        PFS_ERR_STREAM_TURNING = -30007,
        /// <summary>流化失败</summary>
        [Description("流化失败")]
        PFS_ERR_STREAM_TURN_FAILED = -30008,
        /// <summary>流数据损坏</summary>
        [Description("流数据损坏")]
        PFS_ERR_STREAM_BAD = -30009,
        /// <summary>版本不一致</summary>
        [Description("版本不一致")]
        PFS_ERR_STREAM_VERSION_ERR = -30010,
        /// <summary>等待流化中</summary>
        [Description("等待流化中")]
        PFS_ERR_STREAM_WAITING = -30011,
        /// <summary>对象不可写</summary>
        [Description("对象不可写")]
        PFS_ERR_NOT_WRITABLE = -30012,
        /// <summary>没有打开</summary>
        [Description("没有打开")]
        PFS_ERR_INTERNAL_LOGIC_ERROR = -30013,
        /// <summary>写入不完整</summary>
        [Description("写入不完整")]
        PFS_ERR_WRITE_INCOMPLATE = -30014,
        /// <summary>文件不完整</summary>
        [Description("文件不完整")]
        PFS_ERR_FILE_INCOMPLATE = -30015,
        /// <summary>读不完整</summary>
        [Description("读不完整")]
        PFS_ERR_READ_INCOMPLATE = -30016,
        /// <summary>丢失文件</summary>
        [Description("丢失文件")]
        PFS_ERR_LOSS_FILE = -30017,
        /// <summary>上传流失败，可能是原始文件已经存在或者无法打开</summary>
        [Description("上传流失败，可能是原始文件已经存在或者无法打开")]
        PFS_ERR_STREAM_UPLOAD_FAILD = -30018,
        /// <summary>流状态不正常</summary>
        [Description("流状态不正常")]
        PFS_ERR_STREAM_STATUS_NOT_OK = -30019,
        /// <summary>任务已经被取消</summary>
        [Description("任务已经被取消")]
        PFS_ERR_TASK_CANCLE = -30020,
        /// <summary>函数调用顺序不正确</summary>
        [Description("函数调用顺序不正确")]
        PFS_ERR_FUNCTION_CALL_ORDER = -30021,
        /// <summary>无效的数据</summary>
        [Description("无效的数据")]
        PFS_ERR_INVALID_DATA = -30022,
        /// <summary>集群不存在</summary>
        [Description("集群不存在")]
        PFS_ERR_NO_CLUSTER = -30023,
        /// <summary>成员不在集群中</summary>
        [Description("成员不在集群中")]
        PFS_ERR_NUMBER_NOT_IN_CLUSTER = -30024,
        /// <summary>成员已经在当前集群中了</summary>
        [Description("成员已经在当前集群中了")]
        PFS_ERR_NUMBER_IS_IN_CLUSTER = -30025,
        /// <summary>成员已经在另外一个集群中了</summary>
        [Description("成员已经在另外一个集群中了")]
        PFS_ERR_NUMBER_IS_IN_OTHER_CLUSTER = -30026,
        /// <summary>更新成员信息失败，可能是</summary>
        [Description("更新成员信息失败，可能是")]
        PFS_ERR_UPDATE_MEMBERS_INFO = -30027,
        /// <summary>系统繁忙，请稍后再试</summary>
        [Description("系统繁忙，请稍后再试")]
        PFS_ERR_SYSTEM_BUSY = -30028,
        /// <summary>引用的模块发生了错误</summary>
        [Description("引用的模块发生了错误")]
        PFS_ERR_MODULE_ERROR = -30029,
        /// <summary>数据校对出错</summary>
        [Description("数据校对出错")]
        PFS_ERR_DATACHECK = -30030,

        /// <summary>文件不存在</summary>
        [Description("文件不存在")]
        PFS_ERR_FILE_NOT_EXIST = -40000,
        /// <summary>IO错误</summary>
        [Description("IO错误")]
        PFS_ERR_IO = -40001,
        /// <summary>无效的句柄</summary>
        [Description("无效的句柄")]
        PFS_ERR_INVALID_ID = -40002,
        /// <summary>配置信息错误</summary>
        [Description("配置信息错误")]
        PFS_ERR_CONFIGURATION = -40003,
        /// <summary>无效的参数</summary>
        [Description("无效的参数")]
        PFS_ERR_INVALID_PARARM = -40004,
        /// <summary>创建句柄失败</summary>
        [Description("创建句柄失败")]
        PFS_ERR_CREATE_ID_FAILED = -40005,
        /// <summary>无效的路径</summary>
        [Description("无效的路径")]
        PFS_ERR_INVALID_PATH = -40006,
        /// <summary>文件已经存在</summary>
        [Description("文件已经存在")]
        PFS_ERR_FILE_EXIST = -40007,
        /// <summary>对象被写保护</summary>
        [Description("对象被写保护")]
        PFS_ERR_WRITE_PROTECT = -40009,
        /// <summary>存储空间已满</summary>
        [Description("存储空间已满")]
        PFS_ERR_DISK_FULL = -40011,
        /// <summary>对象不能创建</summary>
        [Description("对象不能创建")]
        PFS_ERR_CANNOT_MAKE = -40012,
        /// <summary>路径太长</summary>
        [Description("路径太长")]
        PFS_ERR_PATH_TOO_LONG = -40013,
        /// <summary>无效的名称</summary>
        [Description("无效的名称")]
        PFS_ERR_INVALID_NAME = -40014,
        /// <summary>设备IO错误</summary>
        [Description("设备IO错误")]
        PFS_ERR_IO_DEVICE = -40015,
        /// <summary>文件已经删除</summary>
        [Description("文件已经删除")]
        PFS_ERR_FILE_DELETED = -40016,
        /// <summary>文件太大</summary>
        [Description("文件太大")]
        PFS_ERR_FILE_TOO_LARGE = -40017,
        /// <summary>不能偏移</summary>
        [Description("不能偏移")]
        PFS_ERR_CANNOT_SEEK = -40018,
        /// <summary>操作被禁止</summary>
        [Description("操作被禁止")]
        PFS_ERR_OPERATION_FORBIDDEN = -40019,
        /// <summary>目录非空</summary>
        [Description("目录非空")]
        PFS_ERR_DIR_NOT_EMPTY = -40020,
        /// <summary>对象没有初始化</summary>
        [Description("对象没有初始化")]
        PFS_ERR_NOT_INIT = -40022,
        /// <summary>内存不足</summary>
        [Description("内存不足")]
        PFS_ERR_NOT_ENOUGH_MEM = -40023,
        /// <summary>打开太多句柄，系统资源不足</summary>
        [Description("打开太多句柄，系统资源不足")]
        PFS_ERR_NOT_ENOUGH_ID = -40024,
        /// <summary>对象正在被使用</summary>
        [Description("对象正在被使用")]
        PFS_ERR_SHARING_VIOLATION = -40028,
        /// <summary>文件结束/桶结束</summary>
        [Description("文件结束/桶结束")]
        PFS_ERR_EOF = 40025,
        /// <summary>没有更多文件</summary>
        [Description("没有更多文件")]
        PFS_ERR_NO_MORE_FILES = 40026,
        /// <summary>没有系统错误</summary>
        [Description("没有系统错误")]
        PFS_ERR_NO_SYSTEM_ERROR = 40027,

        /// <summary>zk初始化失败</summary>
        [Description("zk初始化失败")]
        PFS_ERR_ZK_INIT = -44000,
        /// <summary>节点添加失败</summary>
        [Description("节点添加失败")]
        PFS_ERR_ZK_NODE_ADD_FAILED = -44001,
        /// <summary>节点获取失败</summary>
        [Description("节点获取失败")]
        PFS_ERR_ZK_NODE_GET_FAILED = -44002,
        /// <summary>节点修改失败</summary>
        [Description("节点修改失败")]
        PFS_ERR_ZK_NODE_SET_FAILED = -44003,
        /// <summary>节点删除失败</summary>
        [Description("节点删除失败")]
        PFS_ERR_ZK_NODE_DEL_FAILED = -44004,
        /// <summary>节点已存在</summary>
        [Description("节点已存在")]
        PFS_ERR_ZK_NODE_EXIST = -44005,
        /// <summary>节点不存在</summary>
        [Description("节点不存在")]
        PFS_ERR_ZK_NODE_NOT_EXIST = -44006,
        /// <summary>获取节点值不完整</summary>
        [Description("获取节点值不完整")]
        PFS_ERR_ZK_NODE_GETVALUE_NOTFULL = -44007,

        /// <summary>连接zookeeper失败</summary>
        [Description("连接zookeeper失败")]
        PFS_ERR_CONNECT_ZK_FAILED = -44020,

        /// <summary>桶索引已经被打开</summary>
        [Description("桶索引已经被打开")]
        PFS_ERR_SF_INDEX_OPEND = -45001,
        /// <summary>桶操作 new 申请内存失败</summary>
        [Description("桶操作 new 申请内存失败")]
        PFS_ERR_SF_NEW_FAILED = -45002,
        /// <summary>打开桶索引文件失败</summary>
        [Description("打开桶索引文件失败")]
        PFS_ERR_SF_INDEX_OPEN_FAILE = -45003,
        /// <summary>索引文件写失败</summary>
        [Description("索引文件写失败")]
        PFS_ERR_SF_INDEX_WRITE_FAILED = -45004,
        /// <summary>连接主节点超时</summary>
        [Description("连接主节点超时")]
        PFS_ERR_SF_CONN_MATER_TIMEOUT = -45006,
        /// <summary>key-v内存写入失败</summary>
        [Description("key-v内存写入失败")]
        PFS_ERR_SF_KV_INSERT = -45007,
        /// <summary>写dat文件失败</summary>
        [Description("写dat文件失败")]
        PFS_ERR_SF_DAT_WRITE_FAILED = -45008,
        /// <summary>关闭dat文件失败</summary>
        [Description("关闭dat文件失败")]
        PFS_ERR_SF_DAT_CLOSE_FAILED = -45009,
        /// <summary>attr文件打开失败</summary>
        [Description("attr文件打开失败")]
        PFS_ERR_SF_ATTR_OPEN_FAILED = -45010,
        /// <summary>attr为空</summary>
        [Description("attr为空")]
        PFS_ERR_SF_ATTR_EMPTY = -45011,
        /// <summary>写入文件超时</summary>
        [Description("写入文件超时")]
        PFS_ERR_SF_MEM_WRITE_TIMEOUT = -45012,
        /// <summary>获取zk中桶打开个数失败</summary>
        [Description("获取zk中桶打开个数失败")]
        PFS_ERR_SF_GET_OPEN_NUM_FAILED = -45013,
        /// <summary>桶正在被使用</summary>
        [Description("桶正在被使用")]
        PFS_ERR_SF_BUCKET_USING = -45014,
        /// <summary>桶被损坏</summary>
        [Description("桶被损坏")]
        PFS_ERR_SF_BUCKET_BROKEN = -45015,

        /// <summary>小文件系统初始化失败</summary>
        [Description("小文件系统初始化失败")]
        PFS_ERR_SFS_INIT = -50000,
        /// <summary>获取桶Index文件错误</summary>
        [Description("获取桶Index文件错误")]
        PFS_ERR_BUCKET_PATH_GET_INDEX = -50001,
        /// <summary>桶已存在</summary>
        [Description("桶已存在")]
        PFS_ERR_BUCKET_EXIST = -50002,
        /// <summary>监测桶存在失败</summary>
        [Description("监测桶存在失败")]
        PFS_ERR_BUCKET_EXIST_FAILED = -50003,
        /// <summary>监测桶路径错误，路径为/或为空或者此目录下含有其他文件夹</summary>
        [Description("监测桶路径错误，路径为/或为空或者此目录下含有其他文件夹")]
        PFS_ERR_BUCKET_PATH = -50004,
    }

    /// <summary>
    /// 服务端状态表示
    /// </summary>
    public struct Version
    {
      /// <summary>
      /// 小版本号
      /// </summary>
      public int minor;
      /// <summary>
      /// 大版本号
      /// </summary>
      public int major;
      /// <summary>
      /// 发布号
      /// </summary>
      public int built;
    }

    /// <summary>
    /// PFSSDK版本140930发布之后新增的状态参数
    /// </summary>
    public enum PFS_ServiceCMD
    {
      /// <summary>
      /// 获取连接状态
      /// </summary>
      PFS_GET_CONNECT_STATUS,
      /// <summary>
      /// 获取SDK版本，输出结构为Version
      /// </summary>
      PFS_GET_VERSION,
      /// <summary>
      /// 获取serviceHD对应的服务句柄，输出结构正FileHD2ServiceHD
      /// </summary>
      PFS_GET_SERVICE_HANDLE
    };

    /// <summary>
    /// 服务端状态表示
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct PFS_ServiceStatus
    {
      /// <summary> 标记文件系统连接是否成功 </summary>
      [FieldOffset(0)]       public bool isConnected;
      /// <summary>
      /// 版本信息。本结构是-t 140930 发布之后增加的项目
      /// </summary>
      [FieldOffset(0)]       public Version version;
      /// <summary>
      /// 特定句柄对应的服务端信息。本结构是-t 140930 发布之后增加的项目
      /// </summary>
      [FieldOffset(0)]       public FileHD2ServiceHD fileHD2ServiceHD;
    }

    /// <summary>
    /// 根据不同的状态标志参数返回不同的状态包体
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="cmd">查询状态标志</param>
    /// <param name="status">状态指针（输出）</param>
    /// <returns>详细操作返回值</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_ServiceControl(int serviceHD, PFS_ServiceCMD cmd, ref PFS_ServiceStatus status);


   /// <summary>
   /// 获取错误文字
   /// </summary>
   /// <param name="serviceHD">文件系统服务的句柄。如果与错误码对应的服务句柄不明确，可以传入-1，传入-1时返回的提示信息为英文</param>
   /// <param name="errorCode">操作返回的错误码</param>
   /// <param name="errorText">输出参数-错误提示信息文字</param>
   /// <returns>详细的服务端调用返回码</returns>
   /// <see cref="PFSEnumErrors"/>
   [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
   public static extern int PFS_GetErrorText(int serviceHD, PFSEnumErrors errorCode, out string errorText);

    #endregion

    #region SpaceInfo Functions
    /// <summary>
    /// 高可用存储系统可用空间信息
    /// </summary>
    public struct PFS_SpaceInfo
    {
      /// <summary>全部空间</summary>
      public long totalBytes;
      /// <summary>已经被使用的空间</summary>
      public long usedBytes;
      /// <summary>剩余空间</summary>
      public long freeBytes;
      /// <summary>可使用空间</summary>
     public long availBytes;
    }

    /// <summary>
    /// 获取指定目录路径的空间信息
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="path">
    /// <para>目标目录的路径值 ，[root@localhost pfs]# ./pfs PFS_GetSpaceInfo_UT  ../../data/test/ </para>
    /// <para>/ 代表整个系统的空间信息</para>
    /// <para>/temp/  代表/temp/路径下的空间信息</para>
    /// </param>
    /// <param name="buf">输出参数-空间信息
    /// <para>struct PFS_SpaceInfo    //使用方法参见 [PFS_GetSpaceInfo]</para>
    /// <para>    uint64_t totalBytes;  //全部空间</para>
    /// <para>    uint64_t usedBytes;   //已经被使用的空间</para>
    /// <para>    uint64_t freeBytes;   //剩余空间</para>
    /// <para>    uint64_t availBytes;  //可使用空间</para>
    /// <para>};</para></param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_GetSpaceInfo(int serviceHD, string path, out PFS_SpaceInfo buf);
    #endregion

    #region File&&Dir Functions
    /// <summary>
    /// 创建目录
    /// 如果/n/a/b/c 为一整条路径,如果b 路径不存在，则会创建 b 和 c 两个文件夹
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="path">目标路径</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_CreatePath(int serviceHD, string path);


    /// <summary>
    /// 删除目录
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="path">目标路径 /n/a/b/c</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_DeleteDir(int serviceHD, string path);


    /// <summary>
    /// 重命名对象（目录或者文件）
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="oldPath">已经存在的对象（目录或者文件）的路径 例如:/n/a/b/c </param>
    /// <param name="newPath">用来更改对象（目录或者文件）的路径 例如:/n/a/d/c </param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_Rename(int serviceHD, string oldPath, string newPath);


    /// <summary>
    /// 删除目标路径的文件
    /// 文件系统中的删除操作为逻辑删除，即PFS_DeleteStream或PFS_DeleteFile调用返回成功后，存储空间并未回收，只是该文件对用户不可见了
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="path">文件路径 /n/a/b/c </param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_DeleteFile(int serviceHD, string path);


    /// <summary>
    /// 读取文件前
    /// 在使用文件系统功能时，文件系统中的文件指针（利用 PFS_SeekFile 或 PFS_SeekStream操作）一直在向后移动. 如果要从文件头开始读取数据，
    /// 首先应该使用 PFS_SeekFile 或 PFS_SeekStream 移动指针到文件头之后再读取文件。
    /// </summary>
    /// <param name="hd">文件或者流的句柄</param>
    /// <param name="buf">读取出来的信息</param>
    /// <param name="bytes">读取数据的请求bytes</param>
    /// <param name="realLen">读取数据的真实bytes</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_ReadFile(int hd, byte[] buf, long bytes, out long realLen);


    /// <summary>
    /// 写入数据
    /// 在使用文件系统功能时，文件系统中的文件指针（利用 PFS_SeekFile 或 PFS_SeekStream 操作）一直在向后移动。 如果要把数据写到
    /// 指定目录下的文件的起始处，首先应该使用 PFS_SeekFile 或 PFS_SeekStream 移动指针到文件头之后再写入数据。
    /// </summary>
    /// <param name="hd">文件或者流的句柄</param>
    /// <param name="buf">数据缓冲区</param>
    /// <param name="bytes">需要写入的数据长度</param>
    /// <param name="wroteLen">实际写入的数据长度</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_WriteFile(int hd, byte[] buf, long bytes, out long wroteLen);


    /// <summary>
    /// 读取整个文件
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="path">文件路径 /n/a/b/c </param>
    /// <param name="buf">读取出来的信息</param>
    /// <param name="bytes">读取数据的请求longs，如果读取整个文件，则设置为 -1</param>
    /// <param name="wroteLen">实际读取的数据长度</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_ReadWholeFile(int serviceHD, string path, ref IntPtr buf, long bytes, out long wroteLen);


    /// <summary>
    /// 读取整个目标路径的文件
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="dstPath">文件路径 /n/a/b/c </param>
    /// <param name="buf">目标缓冲，将读取文件的内容到该缓冲区</param>
    /// <param name="bytes">需要写入的数据长度</param>
    /// <param name="wroteLen">实际写入的数据长度</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_WriteWholeFile(int serviceHD, string dstPath, IntPtr buf, long bytes, out long wroteLen);


    /// <summary>
    /// 文件系统中的文件指针
    /// </summary>
    public enum PFS_WhenceFlag
    {
      /// <summary>从文件头开始向后偏移</summary> 
      PFS_SEEK_SET,
      /// <summary>从当前位置向后偏移</summary> 
      PFS_SEEK_CUR,
      /// <summary>从文件结束位置向后偏移</summary> 
      PFS_SEEK_END
    }


    /// <summary>
    /// 改变文件偏移
    /// 文件系统中的文件指针（利用 PFS_SeekFile 或 PFS_SeekStream 操作）一直在向后移动. 如果要使写操作写到指定目录下的文件的起始处，首先应该使用
    /// PFS_SeekStream 移动指针到文件头之后再读取文件。
    /// 普遍适用于文件、流、桶。
    /// </summary>
    /// <param name="hd">文件或者流的句柄</param>
    /// <param name="whence">指针移动的位置</param>
    /// <see cref="PFS_WhenceFlag"/>
    /// <param name="offset">为开始到结尾的偏移字节</param>
    /// <param name="resultOffset">指针移动后当前位置相对于文件头的偏移</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_SeekFile(int hd, PFS_WhenceFlag whence, long offset, out long resultOffset);


    /// <summary>
    /// 设置文件尺寸
    /// 设置为打开文件的大小；如果新文件大小小于原文件大小则裁剪文件：即舍弃文件末尾的部分数据
    /// </summary>
    /// <param name="hd">打开文件的句柄</param>
    /// <param name="newSize">文件要满的大小（字节）</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_SetFileSize(int hd, long newSize);


    /// <summary>
    /// 裁剪文件
    /// 设置文件的大小；如果新文件大小小于原文件大小则裁剪文件：即舍弃文件末尾的部分数据
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="path">文件路径 /n/a/b/c </param>
    /// <param name="length">文件满的大小（字节）\</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    /// <see cref="PFS_SetFileSize"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_TruncateFile(int serviceHD, string path, long length);

    /// <summary>
    /// 判断文件是否存在
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="path">文件路径 /n/a/b/c </param>
    /// <param name="isExist">输出参数--该文件是否存在</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_IsExistFile(int serviceHD, string path, out bool isExist);


    /// <summary>
    /// 以java中文件类型返回消息
    /// 类型 1：流
    ///      2：文件
    ///      3：目录
    ///      其他：错误
    /// </summary>
    public struct PFS_FileAttribute
    {
      /// <summary>文件的名字 or 路径</summary>
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
      public string name;
      /// <summary>为 true 表示指定的项是一个目录</summary>
      public bool isDir;
      /// <summary>文件的尺寸【如果该文件是目录，根据操作系统的不同（Linux、Windows），size的取值不同】</summary>
      public long size;
      /// <summary>该文件被创建的时间</summary>
      public long createTime;
      /// <summary>该文件的最近访问时间，e.g. The newly modified file, were either opened or read the time of last</summary>
      public long lastAccessTime;
      /// <summary>该文件的最近修改时间，e.g. Modified file time is newly opened or written to the last</summary>
      public long lastWriteTime;
    }

    /// <summary>
    /// 根据path路径返回属性
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="path">文件路径 /n/a/b/c </param>
    /// <param name="attr">输出参数--该文件属性<see cref=" PFS_FileAttribute"/></param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_GetFileAttributeByPath(int serviceHD, string path, out PFS_FileAttribute attr);


    /// <summary>
    /// 根据hd返回文件属性
    /// </summary>
    /// <param name="hd">文件或者流的句柄</param>
    /// <param name="attr">输出参数--该文件属性<see cref=" PFS_FileAttribute"/></param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_GetFileAttribute(int hd, out PFS_FileAttribute attr);


    /// <summary>
    /// 以java中的 File 类返回 listFiles 信息发送给客户端【PFS文件系统遍历主目录的第一个文件或目录的操作】
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="path">打开主目录的路径 /n/a/b/c </param>
    /// <param name="attr">输出参数--该文件属性<see cref=" PFS_FileAttributeEx"/></param>
    /// <param name="findHD">输出参数--文件句柄</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_FindFirstFileEx(int serviceHD, string path, out PFS_FileAttributeEx attr, out int findHD);


    /// <summary>
    /// 以java中的 File 类返回 listFiles 信息发送给客户端【PFS文件系统打开主目录的后续其他文件或目录的操作】
    /// </summary>
    /// <param name="findHD">PFS_FindFirstFileEx 返回的文件句柄</param>
    /// <param name="attr">输出参数--该文件属性 <see cref=" PFS_FileAttributeEx"/></param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_FindNextFileEx(int findHD, out PFS_FileAttributeEx attr);

    /// <summary>
    /// 以java中文件类型返回消息
    /// 类型 1：流
    ///      2：文件
    ///      3：目录
    ///      其他：错误
    /// </summary>
    public struct PFS_FileAttributeEx
    {
      /// <summary>存储文件名（不含全路径）</summary>
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
      public string name;
      /// <summary>对象是否为目录，当为目录时 size = 0</summary>
      public bool isDir;
      /// <summary>文件大小</summary>
      public long size;
      /// <summary>创建时间（Time_t）</summary>
      public long createTime;
      /// <summary>最近访问时间（Time_t）</summary>
      public long lastAccessTime;
      /// <summary>最近文件修改时间（Time_t）</summary>
      public long lastWriteTime;
    }

    /// <summary>
    /// 返回PFS文件系统主目录的下一个文件或目录的操作
    /// </summary>
    public struct PFS_FileData
    {
      /// <summary>文件的名字 or 路径</summary>
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
      public string name;
      /// <summary>读取出来的信息</summary>
      public IntPtr buf;
      /// <summary>读取出来的长度</summary>
      public int bytes;
    }

    /// <summary>
    /// 超过10个文件或者总大小超过200M的目录不能删除
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="path">文件路径 /n/a/b/c </param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_DeleteStream(int serviceHD, string path);

    /// <summary>
    /// 在文件上开启一个转码流化的初始化任务，如果PFS_MF_IGNORE_CHANGEFILE已设置，则不检查文件是否更改
    /// </summary>
    /// <param name="streamHD">文件或者流的句柄</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_StreamTurn(int streamHD);


    /// <summary>
    /// 转码流化进度状态查询<see cref="PFS_StreamTurn"/>
    /// </summary>
    /// <param name="streamHD">文件或者流的句柄</param>
    /// <param name="errorCode">输出参数--完成转码后的错误码</param>
    /// <param name="schedule">输出参数--进度状态，若为-1则转码已经完成</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_QueryStreamTurning(int streamHD, out PFSEnumErrors errorCode, out int schedule);


    /// <summary>
    /// 查询文件转码流化进度
    /// 文件上一次进行转码流化的状态可以通过pfssdk获取：调用PFS_OpenStream -> PFS_GetStreamInfo -> info.错误码 errorCode 
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="pathname">文件路径 /n/a/b/c </param>
    /// <param name="errorCode">进度状态，只有当pFileSchedule=100时，该参数的值才有意义</param>
    /// <param name="schedule">流化任务的进度状态 0~100：0是任务未开始，100是任务已经成功完成</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_QueryStreamTurningByPath(int serviceHD, string pathname, out int errorCode, out int schedule);


    /// <summary>
    /// 取消指定流在MediaFile中的任务，此函数将通过ID在MediaFile中找到PFS_StreamTurn创建的任务并通知文件服务取消
    /// 在文件进度没有到达 100 的时候取消任务，然后再次执行PFS_StreamTurn 则会重新转码
    /// </summary>
    /// <param name="streamHD">文件或者流的句柄</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_CancleStreamTurn(int streamHD);


    /// <summary>
    /// 取消指定路径指向在MediaFile中的任务
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="pathname">文件路径 /n/a/b/c </param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_CancleStreamTurnByPath(int serviceHD, string pathname);

    #endregion

    #region Stream Functions

    /// <summary>
    /// mpeg2ts、flv编码的媒体视频帧和媒体视频两者之间的类型转换
    /// <para>PFS_SVF_UNKNOWN：未知流类型</para>
    /// <para>PFS_SVF_H261: H.261/RTP</para>
    /// <para>PFS_SVF_H263: H.263/RTP</para>
    /// <para>PFS_SVF_H263I: H.263+/RTP</para>
    /// <para>PFS_SVF_H264: H.264/RTP 即h.264 ES</para>
    /// <para>PFS_SVF_MPEG1: MPEG1 ES</para>
    /// <para>PFS_SVF_MPEG2Video: MPEG2 ES</para>
    /// <para>PFS_SVF_MPEG2TS: MPEG2TS</para>
    /// <para>PFS_SVF_MPEG4: MPEG4/RTP（此标识暂时没使用）</para>
    /// <para>PFS_SVF_MJPEG: MJPEG</para>
    /// <para>PFS_SVF_AVS AVS ES</para>
    /// <para>PFS_SVF_FLV: FLV</para>
    /// <para>PFS_SVF_MSMPEG4V1: MSMpeg4 w/o length/2-4-byte-start-code sepration</para>
    /// <para>PFS_SVF_MSMPEG4V2: MSMpeg4 w/ length/2-4-byte-start-code sepration</para>
    /// <para>PFS_SVF_MSMPEG4V3: MSMpeg4 w/o length/2-4-byte-start-code sepration</para>
    /// <para>PFS_SVF_WMV1: WMV1</para>
    /// <para>PFS_SVF_WMV2: WMV2</para>
    /// <para>PFS_SVF_WMV3: WMV3</para>
    /// <para>PFS_SVF_VC1: VC-1</para>
    /// <para>PFS_SVF_PNG: PNG</para>
    /// <para>PFS_SVF_JPEGLS: JPEGLS</para>
    /// </summary>
    public enum PFS_StreamVideoType
    {
      /// <summary>
      /// These values cross the native boundary as plain ints, the out value of
      /// PFS_GetStreamVideoType. Only the first one is set explicitly; each later one is its
      /// position in the list. For example PFS_SVF_H264 = 4, PFS_SVF_MPEG2TS = 7, PFS_SVF_FLV = 11
      /// and PFS_SVF_JPEGLS = 20.
      /// </summary>
      PFS_SVF_UNKNOWN = 0,
      /// <summary>
      /// Value 1. Inserting, removing or reordering any member from here down shifts every
      /// following number and breaks the mapping with the native library.
      /// </summary>
      PFS_SVF_H261,
      PFS_SVF_H263,
      PFS_SVF_H263I,
      /// <summary>
      /// Value 4. The summary above calls this an H.264 elementary stream.
      /// </summary>
      PFS_SVF_H264,
      PFS_SVF_MPEG1,
      PFS_SVF_MPEG2Video,
      /// <summary>
      /// Value 7.
      /// </summary>
      PFS_SVF_MPEG2TS,
      /// <summary>
      /// Value 8. The summary above notes this identifier is not used for now.
      /// </summary>
      PFS_SVF_MPEG4,
      PFS_SVF_MJPEG,
      PFS_SVF_AVS,
      /// <summary>
      /// Value 11.
      /// </summary>
      PFS_SVF_FLV,
      /// <summary>
      /// Values 12 to 14 are the three MSMPEG4 variants; the summary above describes how they
      /// differ in start-code separation.
      /// </summary>
      PFS_SVF_MSMPEG4V1,
      PFS_SVF_MSMPEG4V2,
      PFS_SVF_MSMPEG4V3,
      /// <summary>
      /// Values 15 to 17 are WMV1 to WMV3.
      /// </summary>
      PFS_SVF_WMV1,
      PFS_SVF_WMV2,
      PFS_SVF_WMV3,
      /// <summary>
      /// Value 18.
      /// </summary>
      PFS_SVF_VC1,
      /// <summary>
      /// Value 19.
      /// </summary>
      PFS_SVF_PNG,
      /// <summary>
      /// Value 20, the last member. New types can only be appended after this one if they are to
      /// stay compatible.
      /// </summary>
      PFS_SVF_JPEGLS
    }


    /// <summary>
    /// 流信息结构体，存储流的信息
    /// </summary>
    public struct PFS_StreamInfo
    {
      /// <summary>流的文件工作状态</summary>
      public int           status;
      /// <summary>流的转码文件完成之后的状态码</summary><see cref="PFSEnumErrors"/>
      public int           errorCode;
      /// <summary>流的创建时间</summary>
      public long          createTime;
      /// <summary>流的更新时间</summary>
      public long          updateTime;
      /// <summary>流的尺寸</summary>
      public long          size;
      /// <summary>流的格式</summary>
      public long          format;
      /// <summary>流的开始时间</summary>
      public long          beginTime;
      /// <summary>流的起始时间</summary>
      public long          firstPTS;
      /// <summary>流的视频帧数目</summary>
      public long          videoFrames;
      /// <summary>流的音频桢数</summary>
      public long          audioFrames;
      /// <summary>流的帧数</summary>
      public long          frames;
      /// <summary>流的时长总秒数</summary>
      public uint          times;
      /// <summary>流的帧率，如果由毫秒时间戳计算，可以用 1000.0/ frameRate 求出每帧含有的毫秒</summary>
      public float         frameRate;
      /// <summary>流的画面像素宽度</summary>
      public int           width;
      /// <summary>流的画面像素高度</summary>
      public int           height;
    }

    /// <summary>
    /// One frame record for the read and upload calls. PFS_ReadPoSlices takes it by ref, so only
    /// the first element is passed by address and count says how many records the native side may
    /// treat as following it. Any buffers that the native side fills in there must be released with
    /// PFS_FreePoSlices, not through the managed heap. IntPtr is 4 or 8 bytes depending on process
    /// bitness, so this struct's size and padding differ between 32-bit and 64-bit builds, and the
    /// DLL must match. customLen of 0 means no custom data.
    /// </summary>
    public struct PFS_PoSlice
    {
      /// <summary>媒属性针对该属性的数据存储，该数据可以从 PFS_QueryStreamProperty 返回的提示中获取</summary>
      public IntPtr        sliceBuf;
      /// <summary>属性数据的长度</summary>
      public int           sliceLen;
      /// <summary>用户自定义帧数据指针，为 null 或分配失败返回 null</summary>
      public IntPtr        customBuf;
      /// <summary>用户自定义帧数据长度，不需要则为 0，分配失败则返回 0</summary>
      public int           customLen;     
    }

    /// <summary>
    /// 媒体对象类型中针对视频帧序号搜寻的定位参数
    /// </summary>
    public enum PFS_StreamTimeSeek
    {
      /// <summary>实际说明：停在最近一个 i 帧上</summary>
      PFS_TIME_SEEK_SPECIAL = 0,
      /// <summary>实际说明：从定位位置向前找</summary>
      PFS_TIME_SEEK_CAN_FORWARD = 1,
      /// <summary>实际说明：从定位位置向后找</summary>
      PFS_TIME_SEEK_CAN_BACKWARD = 2
    }

    /// <summary>
    /// 媒体对象类型中针对视频帧序号搜寻的返回的帧属性结构体
    /// </summary>
    public struct PFS_FrameInfo
    {
      /// <summary>视频帧偏移序号</summary>
      public long offset;
      /// <summary>toPFS时使用的时间戳</summary>
      public long time;
      /// <summary>该帧关联kye_offset</summary>
      public long keyOffset;
      /// <summary>该帧关联keyOffset的时间戳</summary>
      public long keyTime;
    }

    /// <summary>
    /// 媒体对象类型中对于不同标志类型创建的流文件属性
    /// 标志	          含义	                                         能否	  缺省	是否使用转码流化	如果缺省失败则
    /// PFS_READ_ONLY	只读（文件句柄）	                             √	  √	
    /// PFS_READ_WRITE	读写（文件句柄）	                             √	      √	                    非转码
    /// PFS_READ_WRITE_EX  读写（流句柄）
    /// PFS_CREATE       	文件不存在创建，读写（文件句柄）	                 √	      √	                    非转码	同PFS_READ_WRITE
    /// PFS_CREATE_ALWAYS	不管文件是否存在，打开的同时清空，读写（文件句柄）	√	      √	                    非转码	同PFS_CREATE
    /// </summary>
    public enum PFS_OpenFlag
    {
      /// <summary>
      /// Value 0 is set explicitly; the others follow as 1 to 4, and the native side receives them
      /// as ints. Per the table above, only PFS_READ_ONLY opens without write access, and the two
      /// create flags fall back to the behavior of the flag before them when the default fails.
      /// </summary>
      PFS_READ_ONLY = 0,
      /// <summary>
      /// Value 1. Read and write through a file handle, without transcoding.
      /// </summary>
      PFS_READ_WRITE,
      /// <summary>
      /// Value 2. Read and write through a stream handle.
      /// </summary>
      PFS_READ_WRITE_EX,
      /// <summary>
      /// Value 3. Creates the file if it is missing.
      /// </summary>
      PFS_CREATE,
      /// <summary>
      /// Value 4. Empties an existing file when it is opened, so existing content is lost.
      /// </summary>
      PFS_CREATE_ALWAYS
    }

    /// <summary>
    /// A bit mask passed as dataMask to PFS_ReadPoSlices. The values are single bits and are meant
    /// to be combined. For example, video plus audio is 0x01 | 0x02 = 0x03, and all three parts
    /// together are 0x07. The enum has no [Flags] attribute, so a combined value prints as a number
    /// rather than as member names.
    /// </summary>
    public enum PFS_StreamDataMask
    {
      /// <summary>
      /// Bit 0.
      /// </summary>
      PFS_STREAM_VIDEO    = 0x01,
      /// <summary>
      /// Bit 1.
      /// </summary>
      PFS_STREAM_AUDIO    = 0x02,
      /// <summary>
      /// Bit 2. It selects the per-frame user data set by PFS_SetStreamCustomData.
      /// </summary>
      PFS_STREAM_CUSTOM   = 0x04,
    }


    /// <summary>
    /// 从当前文件头开始读取媒体数据，返回一个媒体数据帧
    /// </summary>
    /// <param name="streamHD">文件或者流的句柄</param>
    /// <param name="dataMask">所要返回的流数据部分的掩码</param>
    /// <see cref="PFS_StreamDataMask"/>
    /// <param name="poSlices">帧数据请求结构实例</param><see cref="PFS_PoSlice"/>
    /// <param name="count">帧数据请求数目</param>
    /// <param name="realCount">帧数据返回数目</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_ReadPoSlices(int streamHD, PFS_StreamDataMask dataMask, ref PFS_PoSlice poSlices, int count, out int realCount);


    /// <summary>
    /// 根据时间查询，返回帧偏移。如没有找到给定时间戳则返回false。
    /// </summary>
    /// <param name="streamHD">文件或者流的句柄</param>
    /// <param name="seekFlag">定位参数，具体定位位置见 <see cref="PFS_StreamTimeSeek"/>枚举注释 </param>
    /// <param name="time">视频帧的时间（单位毫秒 ms）</param>
    /// <param name="info">返回的帧属性结构体</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_TimeToFrameOffset(int streamHD, PFS_StreamTimeSeek seekFlag, uint time, out PFS_FrameInfo info);


    /// <summary>
    /// 从指定目录路径创建一个流
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="path">文件路径 /n/a/b/c </param>
    /// <param name="flag">所要返回的流数据部分</param>
    /// <see cref="PFS_OpenFlag"/>
    /// <param name="streamHD">返回的文件创建句柄</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_OpenStream(int serviceHD, string path, PFS_OpenFlag flag, out int streamHD);

    /// <summary>
    /// 获取文件信息，如果文件是创建的，则是创建成功就返回成功
    /// </summary>
    /// <param name="streamHD">文件或者流的句柄</param>
    /// <param name="info">输出参数-文件信息<see cref=" PFS_StreamInfo" /></param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_GetStreamInfo(int streamHD, out PFS_StreamInfo info);


    /// <summary>
    /// 获取文件视频帧的格式，如果文件是创建的，则是创建成功就返回成功
    /// </summary>
    /// <param name="streamHD">文件或者流的句柄</param>
    /// <param name="type">输出参数-视频帧的格式<see cref="PFS_StreamVideoType"/></param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_GetStreamVideoType(int streamHD, out PFS_StreamVideoType type);

    /// <summary>
    /// 视频帧属性写入万能媒体文件系统
    /// 只能对转走流化的媒体文件操作
    /// </summary>
    /// <param name="streamHD">文件或者流的句柄</param>
    /// <param name="poSlices">要写入的媒体文件结构体-<see cref="PFS_PoSlice"/></param>
    /// <param name="count">媒体数据结构的个数</param>
    /// <param name="wroteCount">写入的媒体数据结构个数</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_UploadPoSlices(int streamHD, PFS_PoSlice[] poSlices, int count, out int wroteCount);



    /// <summary>
    /// 设置开始时间戳
    /// </summary>
    /// <param name="streamHD">文件或者流的句柄</param>
    /// <param name="time">要被设置成的时间戳</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_SetStreamBeginTime(int streamHD, long time);


    /// <summary>
    /// 设置缩略图
    /// </summary>
    /// <param name="streamHD">文件或者流的句柄</param>
    /// <param name="buf">JPEG数据</param>
    /// <param name="len">JPEG数据长度</param>
    /// <param name="frameOffset">绑定的帧位置，从0开始</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_SetStreamThumbnail(int streamHD, IntPtr buf, int len, long frameOffset);


    /// <summary>
    /// 删除缩略图
    /// </summary>
    /// <param name="streamHD">文件或者流的句柄</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_DelStreamThumbnail(int streamHD);


    /// <summary>
    /// 读取缩略图
    /// 只在转码流化进度为100%时有用，- streamHD 不是一个完成转码流化的转码流化文件 不会返回同一张图片
    /// </summary>
    /// <param name="streamHD">文件或者流的句柄</param>
    /// <param name="buf">缩略图jpeg图片数据，调用 PFS_FreeBuf 释放</param>
    /// <param name="len">标序印象缓存区大小</param>
    /// <param name="frameOffset">用来输出缩略图在流中的帧位置(-1表示没有找到缩略图)</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_ReadStreamThumbnail(int streamHD, out IntPtr buf, out int len, out long frameOffset);

    /// <summary>
    /// 释放缓冲区
    /// </summary>
    /// <param name="buf">需要释放的缓冲区</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_FreeBuf(IntPtr buf);


    /// <summary>
    /// 帧自定义数据接口
    /// </summary>
    /// <param name="streamHD">文件或者流的句柄</param>
    /// <param name="frameOffset">目标帧的位置，从0开始</param>
    /// <param name="buf">自定义数据缓冲区</param>
    /// <param name="len">自定义数据实际长度</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_SetStreamCustomData(int streamHD, long frameOffset, IntPtr buf, int len);


    /// <summary>
    /// 删除帧自定义数据
    /// </summary>
    /// <param name="streamHD">文件或者流的句柄</param>
    /// <param name="beginFrameOffset">起始帧，从0开始</param>
    /// <param name="frameCount">帧数目</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_DelStreamCustomData(int streamHD, long beginFrameOffset, int frameCount);

    #endregion


    #region Merge Functions

    #region Block Functions
    /// <summary>
    /// sdk合块上传接口
    /// 服务端的合块上传流程，由sdk接口“PFS_OpenStreamBlock”和“PFS_UploadPoSlicesToStream”以及“PFS_CloseStreamBlock”组成
    /// （客户端按照码流依次调用“PFS_OpenStreamBlock”、“PFS_UploadPoSlicesToStream”、“PFS_CloseStreamBlock”，此合块上传流程包括建立一个流的整个过程，上传结束时文件系统继续对流进行转码）
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="path">媒体文件名（存储路径） /n/a/b/c 需满足绝对路径格式</param>
    /// <param name="blockIndex">块序号，块的序号/索引从1开始，小于总块数</param>
    /// <param name="blockSum">块总数，传入本次上传文件的总块数（只支持两块及以上分块）</param>
    /// <param name="streamHD">输出--返回文件句柄</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_OpenStreamBlock(int serviceHD, string path, int blockIndex, int blockSum, out int streamHD);


    /// <summary>
    /// 视频帧属性写入分块媒体文件系统
    /// blockHD由 PFS_OpenStreamBlock 返回而来
    /// 只能对转走流化的媒体文件操作
    /// </summary>
    /// <param name="streamHD">文件或者流的句柄</param>
    /// <param name="poSlices">要写入的媒体文件结构体-<see cref="PFS_PoSlice"/></param>
    /// <param name="count">媒体数据结构的个数</param>
    /// <param name="wroteCount">写入的媒体数据结构个数</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_UploadPoSlicesToStream(int streamHD, PFS_PoSlice[] poSlices, int count, out int wroteCount);


    /// <summary>
    /// 关闭分块媒体数据
    /// blockHDs由 PFS_OpenStreamBlock 返回而来
    /// </summary>
    /// <param name="streamHD">媒体块数据句柄</param>
    /// <param name="errorCode">错误码，表示上传文件成功与否，如果错误码为0，则代表客户端上传文件失败，服务端不再继续转码</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_CloseStreamBlock(int streamHD, int errorCode);
    #endregion
    #endregion

    #region Bucket Functions

    /// <summary>
    /// 以java中的 listAttributes 信息发送给客户端
    /// </summary>
    public struct PFS_BucketAttribute
    {
      /// <summary>桶的名称</summary>
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
      public string name;
      /// <summary>名字是IP + path</summary>
      public long size;
      /// <summary>桶当前文件数</summary>
      public long fileCount;
      /// <summary>桶的创建时间</summary>
      public long createTime;
      /// <summary>该文件的最近访问时间 e.g. The newly modified file, were either opened or read the time of last</summary>
      public long lastAccessTime;
      /// <summary>该文件的最近修改时间 e.g. Modified file time is newly opened or written to the last</summary>
      public long lastWriteTime;
    }

    /// <summary>
    /// 打开一个桶，如果需要以指定的坐标写入时，路径必须为绝对路径名
    /// 当以只读打开时，不创建桶
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    ///<param name="bucketName">节名称，若值为 NULL ,则为默认桶</param>
    ///  <param name="flag">
    ///    关闭桶的标志，是写入前经写索引文件关闭，还是直接删除当前索引和数据文件关闭
    ///    若值为 0x10，则说明开启只读模式 若无，则为桶开启读写模式，如系统中已经存在该桶，则根据路径非重复性打开一个桶
    ///  </param>
    ///  <param name="bucketHD">输出参数--返回桶句柄</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_OpenBucket(int serviceHD, string bucketName, int flag, out int bucketHD);


    /// <summary>
    /// 关闭一个桶
    /// </summary>
    /// <param name="bucketHD">桶的句柄</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_CloseBucket(int bucketHD);


    /// <summary>
    /// 获取桶的信息
    /// </summary>
    /// <param name="bucketHD">桶的句柄</param>
    /// <param name="attr">输出变量--桶的属性<see cref="PFS_BucketAttribute"/></param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_GetBucketInfo(int bucketHD, out PFS_BucketAttribute attr);


    /// <summary>
    /// 获取指定路径的桶的信息
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    ///<param name="bucketName">桶名称，该值是 NULL ,则为默认桶</param>
    ///  <param name="attr">A pointer to a structure that receives information about the specified bucket[string path, PFS_BucketAttribute fileAttr]</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_GetBucketInfoByPath(int serviceHD, string bucketName, out PFS_BucketAttribute attr);


    /// <summary>
    /// 遍历桶的目录
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="path">桶保存的路径，和客户端的路径要一致。/n/a/b/c，如果桶目录存在即打开，不存在就创建！</param>
    /// <param name="findHD">the search handle</param>
    /// <param name="attr">第一个存在的桶的信息</param><see cref=" PFS_BucketAttribute"/>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_FindFirstBucket(int serviceHD, string path, out int findHD, out PFS_BucketAttribute attr);


    /// <summary>
    /// 遍历桶的目录
    /// </summary>
    /// <param name="findHD">FindFirstBucket 返回的句柄</param>
    /// <param name="attr">输出参数--下一个桶的信息</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_FindNextBucket(int findHD, out PFS_BucketAttribute attr);

    /// <summary>
    /// The field order differs from PFS_BucketAttribute: the bool comes first here. With sequential
    /// layout, the order, the 260-character ANSI name and the default 4-byte BOOL marshalling of
    /// bool must all match the native struct exactly, or every later field is read from the wrong
    /// offset. Filled in by PFS_FindFirstBucketEx and PFS_FindNextBucketEx; the handle from those
    /// calls is closed separately, as noted on those functions.
    /// </summary>
    public struct PFS_BucketAttributeEx
    {
      /// <summary>桶（主目录）是否为对象</summary>
      public bool bDir;
      /// <summary>桶的名称/主目录名称</summary>
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
      public string name;
      /// <summary>桶当前尺寸</summary>
      public long size;
      /// <summary>桶当前视频数</summary>
      public long fileCount;
      /// <summary>桶的创建时间</summary>
      public long createTime ;
      /// <summary>最近访问时间</summary>
      public long lastAccessTime;
      /// <summary>最近桶修改时间</summary>
      public long lastWriteTime;
    }

    /// <summary>
    /// 遍历桶的目录（比原FindFirstFile返回的属性更详细）
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="path">桶主目录路径，和客户端的路径要一致。/n/a/b/c，如果桶目录存在即打开，不存在就创建！</param>
    /// <param name="findHD ">第一个存在的桶的句柄</param>
    /// <param name="bucket">第一个存在的桶的详细信息 <see cref=" PFS_BucketAttributeEx"/> </param>
    /// <remarks>调用者应调用 FindClose 关闭找到的句柄进行</remarks>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_FindFirstBucketEx(int serviceHD, string path, out int findHD, out PFS_BucketAttributeEx bucket);

    /// <summary>
    /// 遍历桶的目录
    /// </summary>
    /// <param name="findHD">PFS_FindFirstBucketEx 返回的桶的句柄</param>
    /// <param name="bucket">下一个桶的详细信息<see cref=" PFS_BucketAttributeEx"/></param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <remarks>调用者应调用 FindClose 关闭找到的句柄进行</remarks>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_FindNextBucketEx(int findHD, out PFS_BucketAttributeEx bucket);


    /// <param name="findHD">文件或者流的句柄</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_CloseBucketFind(int findHD);


    /// <summary>
    /// 访问桶找，可以按 | 并列值返回 
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="bucketname">桶名称</param>
    /// <param name="statusMask">返回的桶状态（输出参数）
    ///  0x01 - 含有未完成任务
    ///  0x02 - 含有未完成修复已损坏的桶任务
    ///  0x04 - 含有未完成任务是修复已经损坏的桶
    ///  0x10 - 桶被占用
    ///  0x20 - 桶已经损坏
    /// </param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_AccessBucket(int serviceHD, string bucketname, out int statusMask);


    /// <summary>
    /// 删除存在的 Bucket，必须保证没有任务
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="bucketname">桶名称</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_RemoveBucket(int serviceHD, string bucketname);



    /// <summary>
    /// 写文件进桶
    /// 在打开的文件系统的桶中创建一个文件
    /// 使用 PFS_WriteFile 可循环创建不同的文件（带路径的可创建目录为 Bucket 主目录下的 Bucket 子目录）
    ///</summary>
    ///<param name="bucketHD">桶句柄（打开的桶）</param>
    ///<param name="fileName">要写入桶中的文件名</param>
    ///<param name="buf">要写入桶中的数据的缓冲区</param>
    ///<param name="bytes">buf 缓冲区的字节</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <remarks>此函数目前实际上还无法创建带路径的文件</remarks>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_PutBucketFile(int bucketHD, string fileName, IntPtr buf, int bytes);


    /// <summary>
    /// 从桶中读取一个文件
    /// </summary>
    /// <param name="bucketHD">桶句柄（打开的桶）</param>
    /// <param name="fileName">要从Bucket中读取的文件名</param>
    /// <param name="buf">输出-目标缓冲区 （调用者需负责释放目标缓冲区 PFS_FreeBuf(buf)）</param>
    /// <param name="bytes">目标缓冲区的大小/读取到的实际大小</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_GetBucketFile(int bucketHD, string fileName, out IntPtr buf, out int bytes);


    /// <summary>
    /// 获取桶中文件的属性
    /// </summary>
    /// <param name="bucketHD">桶句柄（打开的桶）</param>
    /// <param name="fileName">桶中的文件名</param>
    /// <param name="fileAttr">输出-要读取文件的相关信息<see cref="  PFS_FileAttribute"/></param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_GetBucketFileAttribute(int bucketHD, string fileName, out PFS_FileAttribute fileAttr);


    /// <summary>
    /// 设定按 Bucket 中每个文件占用的固定空间大小进行计算的偏移量
    /// 让当前 Bucket 的中的当前整体偏移（文件指针）指向一个指定偏移数（单位为 Byte ）的位置
    /// </summary>
    /// <param name="bucketHD">桶句柄（打开的桶）</param>
    /// <param name="fileOffset">偏移量</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_SeekBucket(int bucketHD, long fileOffset);


    /// <summary>
    /// 懒惰式读取指定的桶中文件
    /// </summary>
    /// <param name="bucketHD">桶句柄（打开的桶）</param>
    /// <param name="needCount">需要的文件数量</param>
    /// <param name="fileData">实际提供的文件数组和文件元数据 PFS_FileData，失败时返回NULL<see cref="  PFS_FileData"/></param>
    /// <param name="reCount">实际提供的文件数量（文件已读完时，返回值为0）</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <remarks>调用该函数后，需要调用PFS_FreeBufferData()释放 PFS_FileData* 的数据内存</remarks>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_GetNextFiles(int bucketHD, int needCount, out IntPtr fileData, out int reCount);


    /// <summary>
    /// 释放bucketSDK返回的缓冲区
    /// </summary>
    /// <param name="fileData">需要释放的桶网络的缓冲区</param>
    /// <param name="count">桶缓冲区的数量</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_FreeBucketBuf(IntPtr fileData, int count);

    #endregion


    #region Login Functions
    /// <summary>
    /// 创建一个服务连接
    /// </summary>
    /// <param name="host">服务器主机名或者Ip</param>
    /// <param name="port">连接端口</param>
    /// <param name="userName">用户名，不需要就设为null</param>
    /// <param name="passWord">密码，不需要就设为null</param>
    /// <param name="serviceHD">服务句柄</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_Login(string host, int port, string userName, string passWord, out int serviceHD);


    /// <summary>
    /// 释放PFS_SDK中的缓冲区
    /// 可整体释放全部数据缓冲，也可根据数组分段释放数据缓冲
    /// </summary>
    /// <param name="poSlices">读取的媒体数据PFS_PoSlice结构体的数组[与pSlice->count中count(个数)表示一块内存包括多个count对象还是一个对象]</param>
    /// <param name="count">帧数据结构体pcSlice中帧数据的个数</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_FreePoSlices(ref PFS_PoSlice poSlices, int count);
    #endregion
    /// <summary>
    /// 更改服务端连接设置
    /// </summary>
    /// <param name="host">要连接的服务端IP</param>
    /// <param name="port">要连接的所端口</param>
    /// <param name="serviceHD">出服务句柄 保存可以传入 PFS_CreateService_EX</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_CreateService(string host, int port, out int serviceHD);


    /// <summary>
    /// 销毁一个服务句柄
    /// </summary>
    /// <param name="serviceHD">要销毁的服务句柄</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_DestroyService(int serviceHD);


    /// <summary>
    /// 文件系统打开主目录中的任何文件或目录时，返回文件或目录句柄，SDK 使用此句柄完成文件或目录操作的后继操作
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="path">打开主目录的路径</param>
    /// <param name="attr">文件或目录返回的属性</param>
    /// <param name="findHD">返回文件或目录句柄</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_FindFirstFile(int serviceHD, string path, out PFS_FileAttribute attr, out int findHD);


    /// <summary>
    /// 打开主目录中的下一个文件或目录
    /// </summary>
    /// <param name="findHD">PFS_FindFirstFile 返回的文件句柄</param>
    /// <param name="attr">文件或目录返回的属性</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_FindNextFile(int findHD, out PFS_FileAttribute attr);



    /// <summary>
    /// 通过近乎法释放客户端的句柄
    /// </summary>
    /// <param name="findHD">PFS_FindFirstFile 返回的文件句柄</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_FindClose(int findHD);


    /// <summary>
    /// 开流，关流，打开文件，关闭文件
    /// 客户端通过调用PFS_OpenStream函数可以打开一个已存在的流，如果该流不存在，则会创建一个新的流；如果以只读标志打开，则模式为只读；如果以可写标志
    /// 打开， 则模式为可读可写，方式可叠加，即系统支持同时读写一个流，但是这种方式要求客户端谨慎使用， 否则可能会导致读写数据不一致。
    /// 此函数与PFS_OpenFile的区别：打开文件不支持转码流化。
    /// 客户端通过打开的流或者文件句柄调用PFS_Close来关闭流或者文件。
    /// </summary>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="path">文件路径 /n/a/b/c </param>
    /// <param name="flag">定位参数，具体定位位置见<see cref=" PFS_OpenFlag"/> </param>
    /// <param name="fileHD">回文件或者流的句柄</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_OpenFile(int serviceHD, string path, PFS_OpenFlag flag, out int fileHD);


    /// <summary>
    /// 关闭流
    /// </summary>
    /// <param name="hd">文件或者流的句柄</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_Close(int hd);


    /// <summary>
    /// 查询流属性信息
    /// </summary>
    /// <remarks>该函数功能暂时有问题</remarks>
    /// <param name="serviceHD">文件系统服务的句柄</param>
    /// <param name="path">文件路径 /n/a/b/c </param>
    /// <param name="info">输出参数-文件属性<see cref=" PFS_StreamInfo"/></param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_GetStreamInfoByPath(int serviceHD, string path, out PFS_StreamInfo info);


    /// <summary>
    /// 流的偏移以帧为单位(逐帧地前进和后退：用流化的文件句柄做为操作流的操作句柄)
    /// </summary>
    /// <param name="streamHD">文件或者流的句柄</param>
    /// <param name="whenceFlag">补充 IO 操作位置的常量 <see cref="  PFS_WhenceFlag "/></param>
    /// <param name="frameOffset">与补充 IO 操作位置之差</param>
    /// <param name="isToKey">如果为 true 跳到含有 key 帧处</param>
    /// <param name="info">返回的帧属性结构体</param>
    /// <returns>详细的服务端调用返回码</returns>
    /// <see cref="PFSEnumErrors"/>
    [DllImport(PowerFS_SDKDllPath, SetLastError = false, CharSet = CharSet.Ansi, ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
    public static extern int PFS_SeekStream(int streamHD, PFS_WhenceFlag whenceFlag, long frameOffset, bool isToKey, out PFS_FrameInfo info);

  #endregion
  }
}
