using System.ComponentModel;

namespace Soft.SDK
{
    /// <summary>
    /// 服务器错误码
    /// </summary>
    public enum PvgError
    {
        /// <summary>
        /// 操作成功完成
        /// </summary>
        [Description("操作成功完成")]
        RMIP_OK = 0,

        /// <summary>
        /// 操作成功并重起
        /// </summary>
        [Description("操作成功并重起")]
        RMIP_OK_AND_REBOOT = 1,

        /// <summary>
        /// 夹带数据
        /// </summary>
        [Description("夹带数据")]
        RMIP_ATTACH_DATA = 2,

        /// <summary>
        /// 操作成功但需要重起
        /// </summary>
        [Description("操作成功但需要重起")]
        RMIP_OK_AND_NEED_REBOOT = 3,

        /// <summary>
        /// 该指令需被重定向到其它服务器执行
        /// </summary>
        [Description("该指令需被重定向到其它服务器执行")]
        RMIP_REDIRECT_TO = 4,

        /// <summary>
        /// 传输地址被自动协商和补齐
        /// </summary>
        [Description("传输地址被自动协商和补齐")]
        RMIP_IPADDR_COMPLETED = 5,

        /// <summary>
        /// 请求类型与本驱动/过滤器不匹配，请尝试其它驱动/过滤器
        /// </summary>
        [Description("请求类型与本驱动/过滤器不匹配，请尝试其它驱动/过滤器")]
        RMIP_TRY_OTHER = 11,

        /// <summary>
        /// 操作成功但没有连接
        /// </summary>
        [Description("操作成功但没有连接")]
        RMIP_OK_AND_NEED_CONNECT = 12,

        /// <summary>
        /// 操作成功，作为一个false结果
        /// </summary>
        [Description("操作成功，作为一个false结果")]
        RMIP_OK_AND_AS_FALSE = 13,

        /// <summary>
        /// 成功新建db
        /// </summary>
        [Description("成功新建db")]
        RMIP_ERR_DB_OK_NEW_BUILD_DB	= 101,

        /// <summary>
        /// 未分类错误
        /// </summary>
        [Description("未分类错误")]
        RMIP_ERROR = -1,

        /// <summary>
        /// avport错误
        /// </summary>
        [Description("avport错误")]
        RMIP_ERR_AVPORT = -2,

        /// <summary>
        /// 服务器配置信息被破坏
        /// </summary>
        [Description("服务器配置信息被破坏")]
        RMIP_ERR_CFG_INFO = -3,

        /// <summary>
        /// 服务器必须重新启动
        /// </summary>
        [Description("服务器必须重新启动")]
        RMIP_ERR_NEED_REBOOT = -4,

        /// <summary>
        /// 字符串的长度超出预设长度
        /// </summary>
        [Description("字符串的长度超出预设长度")]
        RMIP_ERR_STRING_LEN = -5,

        /// <summary>
        /// 指令已经过时
        /// </summary>
        [Description("指令已经过时")]
        RMIP_ERR_OBSOLETE_COMMAND = -6,

        /// <summary>
        /// 指令没有实现
        /// </summary>
        [Description("指令没有实现")]
        RMIP_ERR_NOT_IMPLEMENTED = -7,

        /// <summary>
        /// 运行时异常
        /// </summary>
        [Description("运行时异常")]
        RMIP_ERR_RUN_EXCEPTION = -8,

        /// <summary>
        /// 驱动程序内部故障
        /// </summary>
        [Description("驱动程序内部故障")]
        RMIP_ERR_DRIVER_BUG = -9,

        /// <summary>
        /// 内部程序逻辑错误
        /// </summary>
        [Description("内部程序逻辑错误")]
        RMIP_ERR_INTERNAL_BUG = -10,

        /// <summary>
        /// 对象不支持的POSA接口
        /// </summary>
        [Description("对象不支持的POSA接口")]
        RMIP_ERR_NO_POSA_INTERFACE = -11,

        /// <summary>
        /// 创建线程失败
        /// </summary>
        [Description("创建线程失败")]
        RMIP_ERR_CREATE_THREAD = -12,

        /// <summary>
        /// 空函数，不应该调用到此处
        /// </summary>
        [Description("空函数，不应该调用到此处")]
        RMIP_ERR_NULL_FUNCTION = -13,

        /// <summary>
        /// 缺少或没有配置驱动(POSA对象构造器
        /// </summary>
        [Description("缺少或没有配置驱动(POSA对象构造器")]
        RMIP_ERR_NEED_DRIVER = -14,

        /// <summary>
        /// 该功能限制使用
        /// </summary>
        [Description("该功能限制使用")]
        RMIP_ERR_MODULE_LIMITED	= -15,

        /// <summary>
        /// 指令用法错误，程序逻辑错误
        /// </summary>
        [Description("指令用法错误，程序逻辑错误")]
        RMIP_ERR_INVALID_CMD = -16,

        /// <summary>
        /// 输出参数缓冲区太小
        /// </summary>
        [Description("输出参数缓冲区太小")]
        RMIP_ERR_OUT_BUF_TOO_SMALL = -17,

        /// <summary>
        /// 路由连接失败，找不到匹配网关主机模式集
        /// </summary>
        [Description("路由连接失败，找不到匹配网关主机模式集")]
        RMIP_ERR_NO_ROUTE = -18,

        /// <summary>
        /// 试图注销尚未注册的POSA对象构造器
        /// </summary>
        [Description("试图注销尚未注册的POSA对象构造器")]
        RMIP_ERR_NOT_REGISTERED_POSA_MAKER = -19,

        /// <summary>
        /// 重复注册已经注册的POSA对象构造器
        /// </summary>
        [Description("重复注册已经注册的POSA对象构造器")]
        RMIP_ERR_REREGISTER_POSA_MAKER = -20,

        /// <summary>
        /// 设置系统时间失败
        /// </summary>
        [Description("设置系统时间失败")]
        RMIP_ERR_SET_TIME = -21,

        /// <summary>
        /// 设置服务器ip失败
        /// </summary>
        [Description("设置服务器ip失败")]
        RMIP_ERR_SET_IP = -22,

        /// <summary>
        /// 取得服务器ip失败
        /// </summary>
        [Description("取得服务器ip失败")]
        RMIP_ERR_GET_IP = -23,

        /// <summary>
        /// 更新系统文件失败
        /// </summary>
        [Description("更新系统文件失败")]
        RMIP_ERR_UPDATE_SYSTEM_FILE = -24,

        /// <summary>
        /// 接收夹带数据失败
        /// </summary>
        [Description("接收夹带数据失败")]
        RMIP_ERR_ATTACHMENT = -25,

        /// <summary>
        /// 没有足够的内存
        /// </summary>
        [Description("没有足够的内存")]
        RMIP_ERR_MEMORY = -26,

        /// <summary>
        /// 错误的组播地址数量
        /// </summary>
        [Description("错误的组播地址数量")]
        RMIP_ERR_MADDR_COUNT = -27,

        /// <summary>
        /// 服务端检测到无法解析的请求
        /// </summary>
        [Description("服务端检测到无法解析的请求")]
        RMIP_ERR_MALFORMED_REQUEST = -28,

        /// <summary>
        /// IO操作超时
        /// </summary>
        [Description("IO操作超时")]
        RMIP_ERR_IO_TIMEOUT = -29,

        /// <summary>
        /// IO操作被取消
        /// </summary>
        [Description("IO操作被取消")]
        RMIP_ERR_IO_CANCEL = -30,

        /// <summary>
        /// 连接正在进行中
        /// </summary>
        [Description("连接正在进行中")]
        RMIP_ERR_CONNECTING = -31,

        /// <summary>
        /// 未被挂装的Host
        /// </summary>
        [Description("未被挂装的Host")]
        RMIP_ERR_NOT_MOUNTED_HOST = -32,

        /// <summary>
        /// 被固定挂装的Host
        /// </summary>
        [Description("被固定挂装的Host")]
        RMIP_ERR_FIX_MOUNTED_HOST = -33,

        /// <summary>
        /// 系统退出中，请求无法完成
        /// </summary>
        [Description("系统退出中，请求无法完成")]
        RMIP_ERR_SYSTEM_SHUTTING = -34,

        /// <summary>
        /// 外部程序逻辑错误
        /// </summary>
        [Description("外部程序逻辑错误")]
        RMIP_ERR_EXTERNAL_BUG = -35,

        /// <summary>
        /// 读取avsetting配置信息错误
        /// </summary>
        [Description("读取avsetting配置信息错误")]
        RMIP_ERR_READ_AVSETTING_CFG = -41,

        /// <summary>
        /// 写avsetting配置信息错误
        /// </summary>
        [Description("写avsetting配置信息错误")]
        RMIP_ERR_WRITE_AVSETTING_CFG = -42,

        /// <summary>
        /// 没有找到要保存的类型
        /// </summary>
        [Description("没有找到要保存的类型")]
        RMIP_ERR_NO_SAVE_TYPE = -43,

        /// <summary>
        /// av名字错误
        /// </summary>
        [Description("av名字错误")]
        RMIP_ERR_AVNAME_ERROR = -45,

        /// <summary>
        /// 坐标不正确
        /// </summary>
        [Description("坐标不正确")]
        RMIP_ERR_XY = -46,

        /// <summary>
        /// 宽度或是高度不正确
        /// </summary>
        [Description("宽度或是高度不正确")]
        RMIP_ERR_WIDTH_HEIGHT = -47,

        /// <summary>
        /// 设置叠加位图不正确
        /// </summary>
        [Description("设置叠加位图不正确")]
        RMIP_ERR_BITMAP_OVERLAY = -48,

        /// <summary>
        /// 获得动态感知错误
        /// </summary>
        [Description("获得动态感知错误")]
        RMIP_ERR_GETMOTIONDETECTION = -49,

        /// <summary>
        /// 功能限制
        /// </summary>
        [Description("功能限制")]
        RMIP_ERR_FUNC_LIMITED = -50,

        /// <summary>
        /// 设置编码参数失败
        /// </summary>
        [Description("设置编码参数失败")]
        RMIP_ERR_SET_VIDEO_ENCODER = -51,

        /// <summary>
        /// 矩阵端口参数越界
        /// </summary>
        [Description("矩阵端口参数越界")]
        RMIP_ERR_SWITCH_PORT = -52,

        /// <summary>
        /// 视频尺寸参数错误
        /// </summary>
        [Description("视频尺寸参数错误")]
        RMIP_ERR_VIDEO_SIZE = -53,

        /// <summary>
        /// 视频制式参数错误
        /// </summary>
        [Description("视频制式参数错误")]
        RMIP_ERR_VIDEO_TVSTD = -54,

        /// <summary>
        /// 视频编码器av口参数越界
        /// </summary>
        [Description("视频编码器av口参数越界")]
        RMIP_ERR_INCORRECT_AVPORT = -55,

        /// <summary>
        /// 视频编码器未知错误
        /// </summary>
        [Description("视频编码器未知错误")]
        RMIP_ERR_ENC_UNKNOWN = -56,

        /// <summary>
        /// 视频解码器未知错误
        /// </summary>
        [Description("视频解码器未知错误")]
        RMIP_ERR_DEC_UNKNOWN = -57,

        /// <summary>
        /// 列出用户信息失败
        /// </summary>
        [Description("列出用户信息失败")]
        RMIP_ERR_LIST_USER = -81,

        /// <summary>
        /// 加入用户失败
        /// </summary>
        [Description("加入用户失败")]
        RMIP_ERR_ADD_USER = -82,

        /// <summary>
        /// 删除用户失败
        /// </summary>
        [Description("删除用户失败")]
        RMIP_ERR_DEL_USER = -83,

        /// <summary>
        /// 没有此用户
        /// </summary>
        [Description("没有此用户")]
        RMIP_ERR_NO_USER = -84,

        /// <summary>
        /// 保存用户失败
        /// </summary>
        [Description("保存用户失败")]
        RMIP_ERR_SAVE_USER = -85,

        /// <summary>
        /// 用户数超出限制
        /// </summary>
        [Description("用户数超出限制")]
        RMIP_ERR_USER_NUM = -86,

        /// <summary>
        /// 没有请求的功能
        /// </summary>
        [Description("没有请求的功能")]
        RMIP_ERR_NO_FUNC = -87,

        /// <summary>
        /// 没有权限访问
        /// </summary>
        [Description("没有权限访问")]
        RMIP_ERR_NO_PRIVILEGE = -88,

        /// <summary>
        /// 用户名或密码不正确
        /// </summary>
        [Description("用户名或密码不正确")]
        RMIP_ERR_NAME_PASSWORD = -89,

        /// <summary>
        /// 用户级别太低
        /// </summary>
        [Description("用户级别太低")]
        RMIP_ERR_LEVEL_LOWER = -90,

        /// <summary>
        /// 已经有用户登录
        /// </summary>
        [Description("已经有用户登录")]
        RMIP_ERR_ALREADY_LOGIN = -91,

        /// <summary>
        /// 本用户已经登录
        /// </summary>
        [Description("本用户已经登录")]
        RMIP_ERR_ALREADY_LOGIN_BY_SELF = -92,

        /// <summary>
        /// 不正确的对象名字
        /// </summary>
        [Description("不正确的对象名字")]
        RMIP_ERR_OBJECT_NAME = -93,

        /// <summary>
        /// DDB存取出错
        /// </summary>
        [Description("DDB存取出错")]
        RMIP_ERR_DDB = -94,
 
        /// <summary>
        /// Ticket无效
        /// </summary>
        [Description("Ticket无效")]
        RMIP_ERR_TICKET = -95,

        /// <summary>
        /// 登录失败
        /// </summary>
        [Description("登录失败")]
        RMIP_ERR_LOGIN_FAILED = -96,

        /// <summary>
        /// TCP Session连接数限制
        /// </summary>
        [Description("TCP Session连接数限制")]
        RMIP_ERR_TCP_CONNECTION_LIMITED = -97,

        /// <summary>
        /// 设置的长度不能小于0
        /// </summary>
        [Description("设置的长度不能小于0")]
        RMIP_ERR_SET_FILE_LIMITATION = -101,

        /// <summary>
        /// 打开目录失败
        /// </summary>
        [Description("打开目录失败")]
        RMIP_ERR_OPEN_DIR = -102,

        /// <summary>
        /// 删除文件失败
        /// </summary>
        [Description("删除文件失败")]
        RMIP_ERR_DELETE_FILE = -103,

        /// <summary>
        /// 设置文件生存期错误
        /// </summary>
        [Description("设置文件生存期错误")]
        RMIP_ERR_SET_FILE_LIFE = -104,

        /// <summary>
        /// 错误的时间格式
        /// </summary>
        [Description("错误的时间格式")]
        RMIP_ERR_DATATIME_FORMAT = -105,

        /// <summary>
        /// smf文件已经开始存储数据，请在存储数据前添加所有的流信息
        /// </summary>
        [Description("smf文件已经开始存储数据，请在存储数据前添加所有的流信息")]
        RMIP_ERR_FILE_HAVE_BEGIN_SAVE_DATA = -106,

        /// <summary>
        /// 被保护的文件无法删除，请取消保护后再删除
        /// </summary>
        [Description("被保护的文件无法删除，请取消保护后再删除")]
        RMIP_ERR_FILE_PROTECTED = -107,

        /// <summary>
        /// 参数重复设置
        /// </summary>
        [Description("参数重复设置")]
        RMIP_ERR_PARAMETER_RESET = -110,

        /// <summary>
        /// 参数不存在
        /// </summary>
        [Description("参数不存在")]
        RMIP_ERR_PARAMETER_NOT_EXIST = -111,

        /// <summary>
        /// 串口的端口号错误
        /// </summary>
        [Description("串口的端口号错误")]
        RMIP_ERR_COMM_PORT = -141,

        /// <summary>
        /// 打开串口失败
        /// </summary>
        [Description("打开串口失败")]
        RMIP_ERR_COMM_OPEN = -142,

        /// <summary>
        /// 保存串口配置失败
        /// </summary>
        [Description("保存串口配置失败")]
        RMIP_ERR_COMM_SAVE = -143,

        /// <summary>
        /// 读串口配置失败
        /// </summary>
        [Description("读串口配置失败")]
        RMIP_ERR_COMM_READ = -144,

        /// <summary>
        /// setpioHelper错误
        /// </summary>
        [Description("setpioHelper错误")]
        RMIP_ERR_SET_PIO_HELPER = -145,

        /// <summary>
        /// 摄像头已经被锁定
        /// </summary>
        [Description("摄像头已经被锁定")]
        RMIP_ERR_CAMERA_LOCKED = -146,

        /// <summary>
        /// 摄像头不能被控制
        /// </summary>
        [Description("摄像头不能被控制")]
        RMIP_ERR_CAMERA_CANNOT_CONTROL = -147,

        /// <summary>
        /// 访问受限
        /// </summary>
        [Description("访问受限")]
        RMIP_ERR_ACCESS_LIMITED = -148,

        /// <summary>
        /// 设备PTZControl失败
        /// </summary>
        [Description("设备PTZControl失败")]
        RMIP_ERR_PTZ_CONTROL = -149,

        /// <summary>
        /// 不支持的设备型号
        /// </summary>
        [Description("不支持的设备型号")]
        RMIP_ERR_DEVICE_CLASS = -150,

        /// <summary>
        /// 向串口发送数据失败
        /// </summary>
        [Description("向串口发送数据失败")]
        RMIP_ERR_WRITE_COMM_PORT = -151,

        /// <summary>
        /// 获取PTZ操作信息失败
        /// </summary>
        [Description("获取PTZ操作信息失败")]
        RMIP_ERR_GET_PTZ_OPINFO = -152,

        /// <summary>
        /// 获取PTZ控制信息失败
        /// </summary>
        [Description("获取PTZ控制信息失败")]
        RMIP_ERR_GET_PTZ_CONTROL_INFO = -153,

        /// <summary>
        /// 磁盘号错误
        /// </summary>
        [Description("磁盘号错误")]
        RMIP_ERR_DISK_NUMBER = -161,

        /// <summary>
        /// 磁盘格式化错误
        /// </summary>
        [Description("磁盘格式化错误")]
        RMIP_ERR_DISK_FORMAT = -162,

        /// <summary>
        /// 错误的分区号
        /// </summary>
        [Description("错误的分区号")]
        RMIP_ERR_PARTITION_NUMBER = -163,

        /// <summary>
        /// 格式化磁盘分区错误
        /// </summary>
        [Description("格式化磁盘分区错误")]
        RMIP_ERR_FORMAT_PARTITION = -164,

        /// <summary>
        /// 正在录像的文件不能删除
        /// </summary>
        [Description("正在录像的文件不能删除")]
        RMIP_ERR_DELETE_RECORDING_FILE = -166,

        /// <summary>
        /// 错误的文件名
        /// </summary>
        [Description("错误的文件名")]
        RMIP_ERR_INVALID_FILE_NAME = -167,

        /// <summary>
        /// 没有找到满足条件的文件
        /// </summary>
        [Description("没有找到满足条件的文件")]
        RMIP_ERR_SPECIAL_RECORD_FILE = -168,

        /// <summary>
        /// 错误的文件类型
        /// </summary>
        [Description("错误的文件类型")]
        RMIP_ERR_RECORD_FILE_TYPE = -169,

        /// <summary>
        /// 缺少标题，不能录像
        /// </summary>
        [Description("缺少标题，不能录像")]
        RMIP_ERR_NEED_TITLE_FOR_RECORD = -170,

        /// <summary>
        /// 没有找到自动录像指令
        /// </summary>
        [Description("没有找到自动录像指令")]
        RMIP_ERR_NOT_AUTO_RECORD = -171,

        /// <summary>
        /// 设置自动录像失败
        /// </summary>
        [Description("设置自动录像失败")]
        RMIP_ERR_SET_AUTO_RECORD = -172,

        /// <summary>
        /// 清除自动录像失败
        /// </summary>
        [Description("清除自动录像失败")]
        RMIP_ERR_CLEAN_AUTO_RECORD = -173,

        /// <summary>
        /// 分配地址失败
        /// </summary>
        [Description("分配地址失败")]
        RMIP_ERR_ALLOC_NET_ADDR = -174,

        /// <summary>
        /// 设置视频输出制式错误
        /// </summary>
        [Description("设置视频输出制式错误")]
        RMIP_ERR_SET_VIDEOOUT_STD = -175,

        /// <summary>
        /// 设置视频输入制式错误
        /// </summary>
        [Description("设置视频输入制式错误")]
        RMIP_ERR_SET_VIDEOIN_STD = -176,

        /// <summary>
        /// 初始化MP4编码器错误
        /// </summary>
        [Description("初始化MP4编码器错误")]
        RMIP_ERR_INIT_ENCODER_MP4 = -177,

        /// <summary>
        /// 初始化MP4解码器错误
        /// </summary>
        [Description("初始化MP4解码器错误")]
        RMIP_ERR_INIT_DECODER_MP4 = -178,

        /// <summary>
        /// 设定视频输入颜色
        /// </summary>
        [Description("设定视频输入颜色")]
        RMIP_ERR_SET_VIDEOIN_COLOR = -179,

        /// <summary>
        /// 视频采集驱动初始化错误
        /// </summary>
        [Description("视频采集驱动初始化错误")]
        RMIP_ERR_INIT_VCAPDRV = -180,

        /// <summary>
        /// 视频显示驱动初始化错误
        /// </summary>
        [Description("视频显示驱动初始化错误")]
        RMIP_ERR_INIT_VDISDRV = -181,

        /// <summary>
        /// 管理的objs超过系统范围
        /// </summary>
        [Description("管理的objs超过系统范围")]
        RMIP_ERR_OBJS_OVER = -182,

        /// <summary>
        /// 本sobj所拥有的targets超过限制
        /// </summary>
        [Description("本sobj所拥有的targets超过限制")]
        RMIP_ERR_TARGETS_OVER = -183,

        /// <summary>
        /// 增加一个sobj错误
        /// </summary>
        [Description("增加一个sobj错误")]
        RMIP_ERR_ADD_SOBJ = -184,

        /// <summary>
        /// 增加一个tboj错误
        /// </summary>
        [Description("增加一个tboj错误")]
        RMIP_ERR_ADD_TOBJ = -185,

        /// <summary>
        /// 打开文件失败
        /// </summary>
        [Description("打开文件失败")]
        RMIP_ERR_OPEN_FILE = -186,

        /// <summary>
        /// 没有找到指定的目标
        /// </summary>
        [Description("没有找到指定的目标")]
        RMIP_ERR_NO_FIND_TOBJECT = -187,

        /// <summary>
        /// 处于disable状态
        /// </summary>
        [Description("处于disable状态")]
        RMIP_ERR_DISABLE = -188,

        /// <summary>
        /// avsobj没有初始化
        /// </summary>
        [Description("avsobj没有初始化")]
        RMIP_ERR_AVSOBJ_UNINIT = -189,

        /// <summary>
        /// avtobj没有初始化
        /// </summary>
        [Description("avtobj没有初始化")]
        RMIP_ERR_AVTOBJ_UNINIT = -190,

        /// <summary>
        /// 不能启动大图模式
        /// </summary>
        [Description("不能启动大图模式")]
        RMIP_ERR_CANNOT_START1PIC = -191,

        /// <summary>
        /// 在大图模式无法完成此操作
        /// </summary>
        [Description("在大图模式无法完成此操作")]
        RMIP_ERR_1PIC_STATE = -192,

        /// <summary>
        /// 音频输入驱动初始化错误
        /// </summary>
        [Description("音频输入驱动初始化错误")]
        RMIP_ERR_INIT_ACAPDRV = -193,

        /// <summary>
        /// 音频输出驱动初始化错误
        /// </summary>
        [Description("音频输出驱动初始化错误")]
        RMIP_ERR_INIT_APLYDRV = -194,

        /// <summary>
        /// 源重复打开
        /// </summary>
        [Description("源重复打开")]
        RMIP_ERR_SCHANNEL_REOPEN = -195,

        /// <summary>
        /// 目标重复打开
        /// </summary>
        [Description("目标重复打开")]
        RMIP_ERR_TCHANNEL_REOPEN = -196,

        /// <summary>
        /// MP3编码器初始化失败
        /// </summary>
        [Description("MP3编码器初始化失败")]
        RMIP_ERR_INIT_ENCODER_MP3 = -197,

        /// <summary>
        /// MP3解码器初始化失败
        /// </summary>
        [Description("MP3解码器初始化失败")]
        RMIP_ERR_INIT_DECODER_MP3 = -198,

        /// <summary>
        /// 错误的目标通道名
        /// </summary>
        [Description("错误的目标通道名")]
        RMIP_ERR_TARGETNAME = -199,

        /// <summary>
        /// 文件数目太多
        /// </summary>
        [Description("文件数目太多")]
        RMIP_ERR_FILE_COUNT = -200,

        /// <summary>
        /// 错误的target数量(只支持一个target
        /// </summary>
        [Description("错误的target数量(只支持一个target")]
        RMIP_ERR_TARGET_COUNT = -201,

        /// <summary>
        /// 传输不存在或用户没有发起该target
        /// </summary>
        [Description("传输不存在或用户没有发起该target")]
        RMIP_ERR_TARGET_IP = -202,

        /// <summary>
        /// 错误的指令
        /// </summary>
        [Description("错误的指令")]
        RMIP_ERR_INVALID_INSTRUCTION = -203,

        /// <summary>
        /// 错误的事件类型
        /// </summary>
        [Description("错误的事件类型")]
        RMIP_ERR_EVENT_TYPE = -204,

        /// <summary>
        /// 错误的音频编码码率
        /// </summary>
        [Description("错误的音频编码码率")]
        RMIP_ERR_AUDIO_ENCODER = -205,

        /// <summary>
        /// 串口处于disable状态
        /// </summary>
        [Description("串口处于disable状态")]
        RMIP_ERR_COMM_DISENABLE = -206,

        /// <summary>
        /// 设置自动录像的条件重复
        /// </summary>
        [Description("设置自动录像的条件重复")]
        RMIP_ERR_SET_AUTO_RECORD_OVERLAY = -207,

        /// <summary>
        /// 目标流不存在
        /// </summary>
        [Description("目标流不存在")]
        RMIP_ERR_TARGET_NOT_EXIST = -208,

        /// <summary>
        /// 节点处于断线状态
        /// </summary>
        [Description("节点处于断线状态")]
        RMIP_ERR_PVG_DISCONNECT = -209,

        /// <summary>
        /// CarryId重复
        /// </summary>
        [Description("CarryId重复")]
        RMIP_ERR_DUPLICATED_CARRY_ID = -210,

        /// <summary>
        /// CarryId不存在
        /// </summary>
        [Description("CarryId不存在")]
        RMIP_ERR_CARRY_ID_NOT_EXIST = -211,

        /// <summary>
        /// 设备处于断线状态
        /// </summary>
        [Description("设备处于断线状态")]
        RMIP_ERR_DEVICE_BROKEN = -212,

        /// <summary>
        /// 关闭文件错误
        /// </summary>
        [Description("关闭文件错误")]
        RMIP_ERR_CLOSE_FILE = -213,

        /// <summary>
        /// 要读的长度错误
        /// </summary>
        [Description("要读的长度错误")]
        RMIP_ERR_READ_FILE_LEN = -214,

        /// <summary>
        /// 文件句柄错误
        /// </summary>
        [Description("文件句柄错误")]
        RMIP_ERR_FILE_HANELE = -215,

        /// <summary>
        /// 读文件错误
        /// </summary>
        [Description("读文件错误")]
        RMIP_ERR_READ_FILE = -216,

        /// <summary>
        /// seekfile错误
        /// </summary>
        [Description("seekfile错误")]
        RMIP_ERR_SEEK_FILE = -217,

        /// <summary>
        /// 得到文件长度错误
        /// </summary>
        [Description("得到文件长度错误")]
        RMIP_ERR_GET_FILE_LEN = -218,

        /// <summary>
        /// 得到文件当前位置错误
        /// </summary>
        [Description("得到文件当前位置错误")]
        RMIP_ERR_GET_FILE_POS = -219,

        /// <summary>
        /// 没有音频数据
        /// </summary>
        [Description("没有音频数据")]
        RMIP_ERR_AUDIO_DATA	= -220,

        /// <summary>
        /// 没有视频数据
        /// </summary>
        [Description("没有视频数据")]
        RMIP_ERR_FRAME_DATA	= -221,
 

        /// <summary>
        /// 写文件错误
        /// </summary>
        [Description("写文件错误")]
        RMIP_ERR_WRITE_FILE	= -222,

        /// <summary>
        /// 系统资源(非内存不足
        /// </summary>
        [Description("系统资源(非内存不足")]
        RMIP_ERR_OS_RESOURCE = -223,

        /// <summary>
        /// PosaClass对象不存在
        /// </summary>
        [Description("PosaClass对象不存在")]
        RMIP_ERR_POSA_CLASS_NOT_EXIST = -224,

        /// <summary>
        /// 不是一个PosaSourceStream
        /// </summary>
        [Description("不是一个PosaSourceStream")]
        RMIP_ERR_NOT_POSA_SOURCE = -225,

        /// <summary>
        /// 不是一个PosaTargetStream
        /// </summary>
        [Description("不是一个PosaTargetStream")]
        RMIP_ERR_NOT_POSA_TARGET = -226,

        /// <summary>
        /// PosaHost对象已经存在
        /// </summary>
        [Description("PosaHost对象已经存在")]
        RMIP_ERR_POSA_HOST_EXIST = -227,

        /// <summary>
        /// PosaHost对象不存在
        /// </summary>
        [Description("PosaHost对象不存在")]
        RMIP_ERR_POSA_HOST_NOT_EXIST = -228,

        /// <summary>
        /// PosaPort对象已经存在
        /// </summary>
        [Description("PosaPort对象已经存在")]
        RMIP_ERR_POSA_PORT_EXIST = -229,

        /// <summary>
        /// PosaPort对象不存在
        /// </summary>
        [Description("PosaPort对象不存在")]
        RMIP_ERR_POSA_PORT_NOT_EXIST = -230,

        /// <summary>
        /// 没有找到合适的PosaHost驱动
        /// </summary>
        [Description("没有找到合适的PosaHost驱动")]
        RMIP_ERR_NO_DRIVER_FOR_HOST = -231,

        /// <summary>
        /// 没有找到合适的PosaSourceStream驱动
        /// </summary>
        [Description("没有找到合适的PosaSourceStream驱动")]
        RMIP_ERR_NO_DRIVER_FOR_SOURCE = -232,

        /// <summary>
        /// 没有找到合适的PosaTargetStream驱动
        /// </summary>
        [Description("没有找到合适的PosaTargetStream驱动")]
        RMIP_ERR_NO_DRIVER_FOR_TARGET = -233,

        /// <summary>
        /// 没有找到合适的PosaDecoder驱动
        /// </summary>
        [Description("没有找到合适的PosaDecoder驱动")]
        RMIP_ERR_NO_DRIVER_FOR_DECODER = -234,

        /// <summary>
        /// 没有找到合适的PosaSilenceGenerator驱动
        /// </summary>
        [Description("没有找到合适的PosaSilenceGenerator驱动")]
        RMIP_ERR_NO_DRIVER_FOR_SILENCE_GENERATOR = -235,

        /// <summary>
        /// Posa对象已经存在
        /// </summary>
        [Description("Posa对象已经存在")]
        RMIP_ERR_POSA_OBJECT_EXIST = -236,

        /// <summary>
        /// PosaSourceChannel已经被关闭
        /// </summary>
        [Description("PosaSourceChannel已经被关闭")]
        RMIP_ERR_SOURCE_CHANNEL_CLOSED = -237,

        /// <summary>
        /// 分配本地地址或端口失败
        /// </summary>
        [Description("分配本地地址或端口失败")]
        RMIP_ERR_ALLOC_LOCAL_ADDR = -238,

        /// <summary>
        /// 请求传输失败
        /// </summary>
        [Description("请求传输失败")]
        RMIP_ERR_START_TRANSFER = -239,

        /// <summary>
        /// 请求接收数据失败
        /// </summary>
        [Description("请求接收数据失败")]
        RMIP_ERR_START_RECV = -240,

        /// <summary>
        /// 对象不存在
        /// </summary>
        [Description("对象不存在")]
        RMIP_ERR_NO_OBJECT = -241,

        /// <summary>
        /// 对象已经存在
        /// </summary>
        [Description("对象已经存在")]
        RMIP_ERR_OBJECT_EXISTS = -242,

        /// <summary>
        /// 对象属性设置错误
        /// </summary>
        [Description("对象属性设置错误")]
        RMIP_ERR_SET_PROPERTY = -243,

        /// <summary>
        /// 属性值为空或非法
        /// </summary>
        [Description("属性值为空或非法")]
        RMIP_ERR_INVALID_PROPERTY_PARAM = -244,

        /// <summary>
        /// 不能分配到路径
        /// </summary>
        [Description("不能分配到路径")]
        RMIP_ERR_ALLOC_PATH_FAILED = -245,

        /// <summary>
        /// 抢占数字干线优先级不够
        /// </summary>
        [Description("抢占数字干线优先级不够")]
        RMIP_ERR_ALLOC_PATH_FAILED_LEVEL_TOO_LOW = -279,

        /// <summary>
        /// 目标必须是本地的，不能是远程的
        /// </summary>
        [Description("目标必须是本地的，不能是远程的")]
        RMIP_ERR_TARGET_IS_REMOTE = -246,

        /// <summary>
        /// 路径连接失败
        /// </summary>
        [Description("路径连接失败")]
        RMIP_ERR_PATH_CONNECT_FAILED = -247,

        /// <summary>
        /// 属性不存在
        /// </summary>
        [Description("属性不存在")]
        RMIP_ERR_NO_PROPERTY = -248,

        /// <summary>
        /// 资源被抢占
        /// </summary>
        [Description("资源被抢占")]
        RMIP_ERR_RESOURCE_ROBBED = -249,

        /// <summary>
        /// 资源编号错误
        /// </summary>
        [Description("资源编号错误")]
        RMIP_ERR_RESOURCE_NUMBER = -250,

        /// <summary>
        /// 资源编号不存在
        /// </summary>
        [Description("资源编号不存在")]
        RMIP_ERR_ID_NOT_FOUND = -251,

        /// <summary>
        /// 超过该网段最大数字码流数
        /// </summary>
        [Description("超过该网段最大数字码流数")]
        RMIP_ERR_MAX_STREAM_CNT_OVER = -252,

        /// <summary>
        /// POSA流I/O超时
        /// </summary>
        [Description("POSA流I/O超时")]
        RMIP_ERR_STREAM_TIME_OUT = -253,

        /// <summary>
        /// POSA流格式不匹配
        /// </summary>
        [Description("POSA流格式不匹配")]
        RMIP_ERR_STREAM_MISMATCH = -254,

        /// <summary>
        /// 没有为软解码器设置Renderer
        /// </summary>
        [Description("没有为软解码器设置Renderer")]
        RMIP_ERR_NO_RENDERER_FOR_DECODER = -255,

        /// <summary>
        /// 没有为POSA目标流设置源
        /// </summary>
        [Description("没有为POSA目标流设置源")]
        RMIP_ERR_NO_SOURCE_FOR_TARGET = -256,

        /// <summary>
        /// POSA流的url格式不正确
        /// </summary>
        [Description("POSA流的url格式不正确")]
        RMIP_ERR_STREAM_URL = -257,

        /// <summary>
        /// UDP或TCP端口已经被占用
        /// </summary>
        [Description("UDP或TCP端口已经被占用")]
        RMIP_ERR_PORT_IN_USE = -258,

        /// <summary>
        /// 源流不存在
        /// </summary>
        [Description("源流不存在")]
        RMIP_ERR_SOURCE_NOT_EXIST = -259,

        /// <summary>
        /// 解码器初始化失败
        /// </summary>
        [Description("解码器初始化失败")]
        RMIP_ERR_OPEN_DECODER = -260,

        /// <summary>
        /// 解码失败
        /// </summary>
        [Description("解码失败")]
        RMIP_ERR_DECODE = -261,

        /// <summary>
        /// 没有初始化POSA运行支持库
        /// </summary>
        [Description("没有初始化POSA运行支持库")]
        RMIP_ERR_POSA_NOT_INITIALIZED = -262,

        /// <summary>
        /// 已经初始化过了POSA运行支持库
        /// </summary>
        [Description("已经初始化过了POSA运行支持库")]
        RMIP_ERR_POSA_ALREADY_INITIALIZED = -263,

        /// <summary>
        /// 没有提供定时器API
        /// </summary>
        [Description("没有提供定时器API")]
        RMIP_ERR_NO_TIMER_API = -264,

        /// <summary>
        /// 加入到组播失败
        /// </summary>
        [Description("加入到组播失败")]
        RMIP_ERR_ADD_MEMBER_TO_MULTICAST = -265,

        /// <summary>
        /// 连接设备失败
        /// </summary>
        [Description("连接设备失败")]
        RMIP_ERR_CONNECT_TO_DEVICE = -266,

        /// <summary>
        /// 本地矩阵切换线路被抢占
        /// </summary>
        [Description("本地矩阵切换线路被抢占")]
        RMIP_ERR_ROUTE_ROBBED = -267,

        /// <summary>
        /// 选定的节点路由(PassNODE中不包括本节点或者找不到对应的网关
        /// </summary>
        [Description("选定的节点路由(PassNODE中不包括本节点或者找不到对应的网关")]
        RMIP_ERR_PASSPVG = -268,

        /// <summary>
        /// 传输的源和目标NPS地址不能都要求自动分配
        /// </summary>
        [Description("传输的源和目标NPS地址不能都要求自动分配")]
        RMIP_ERR_CANT_COMPLETE_BOTH_SIDE_IPADDR = -269,

        /// <summary>
        /// 服务器连接其它设备或服务器时发生网络断线错误
        /// </summary>
        [Description("服务器连接其它设备或服务器时发生网络断线错误")]
        RMIP_ERR_INDIRECT_NETWORK_BROKEN = -270,

        /// <summary>
        /// 选定的节点路由(PassNODE已经包括本节点
        /// </summary>
        [Description("选定的节点路由(PassNODE已经包括本节点")]
        RMIP_ERR_PASSPVG_LOOP = -271,

        /// <summary>
        /// 断线重连动作现在不能进行
        /// </summary>
        [Description("断线重连动作现在不能进行")]
        RMIP_ERR_RECONNECT_NEED_POSTPONE = -272,

        /// <summary>
        /// 看门狗线程检查到源流在设定时间内没收到任何码流数据
        /// </summary>
        [Description("看门狗线程检查到源流在设定时间内没收到任何码流数据")]
        RMIP_ERR_SSTREAM_BROKEN_BY_DOG = -273,

        /// <summary>
        /// 非法的目标通道名称
        /// </summary>
        [Description("非法的目标通道名称")]
        RMIP_ERR_INVALID_TARGET_NAME = -274,

        /// <summary>
        /// 检查到TCP socket已经无效(无法获取对方IP
        /// </summary>
        [Description("检查到TCP socket已经无效(无法获取对方IP")]
        RMIP_ERR_INVALID_TCP_SOCKET = -275,

        /// <summary>
        /// 视频丢失
        /// </summary>
        [Description("视频丢失")]
        RMIP_ERR_VIDEO_LOST = -276,

        /// <summary>
        /// 非法XML字符串
        /// </summary>
        [Description("非法XML字符串")]
        RMIP_ERR_INVALID_XML = -277,

        /// <summary>
        /// XML格式不匹配
        /// </summary>
        [Description("XML格式不匹配")]
        RMIP_ERR_PARSE_XML = -278,

        /// <summary>
        /// 正在重连中
        /// </summary>
        [Description("正在重连中")]
        RMIP_ERR_IS_RECONNECTING = -300,

        /// <summary>
        /// 模块引用计数不为0
        /// </summary>
        [Description("模块引用计数不为0")]
        RMIP_ERR_REFCOUNT_NOT_ZERO = -301,

        /// <summary>
        /// 缓冲区长度不够
        /// </summary>
        [Description("缓冲区长度不够")]
        RMIP_ERR_NO_ENOUGH_BUFFER = -302,

        /// <summary>
        /// 打开Sqlite数据库失败
        /// </summary>
        [Description("打开Sqlite数据库失败")]
        RMIP_ERR_OPEN_SQLITE_DB = -320,

        /// <summary>
        /// 查询Sqlite数据库失败
        /// </summary>
        [Description("查询Sqlite数据库失败")]
        RMIP_ERR_QUERY_SQLITE_DB = -321,

        /// <summary>
        /// 不支持的数据类型
        /// </summary>
        [Description("不支持的数据类型")]
        RMIP_ERR_DATATYPE_NOT_SUPPORT = -322,

        /// <summary>
        /// 创建数据表失败
        /// </summary>
        [Description("创建数据表失败")]
        RMIP_ERR_CREATE_TABLE = -323,

        /// <summary>
        /// 删除数据表失败
        /// </summary>
        [Description("删除数据表失败")]
        RMIP_ERR_DELETE_TABLE = -324,

        /// <summary>
        /// 删除数据失败
        /// </summary>
        [Description("删除数据失败")]
        RMIP_ERR_DELETE_DATA = -325,

        /// <summary>
        /// 插入数据失败
        /// </summary>
        [Description("插入数据失败")]
        RMIP_ERR_INSERT_DATA = -326,

        /// <summary>
        /// 更新数据失败
        /// </summary>
        [Description("更新数据失败")]
        RMIP_ERR_UPDATE_DATA = -327,

        /// <summary>
        /// 授权过期
        /// </summary>
        [Description("授权过期")]
        RMIP_ERR_AUTHORIZE_EXPIRED = -350,

        /// <summary>
        /// 录像达到授权最大路数或未授权
        /// </summary>
        [Description("录像达到授权最大路数或未授权")]
        RMIP_ERR_AUTHORIZE_RECORD = -351,

        /// <summary>
        /// 实时流达到授权最大路数或未授权
        /// </summary>
        [Description("实时流达到授权最大路数或未授权")]
        RMIP_ERR_AUTHORIZE_STREAM = -352,

        /// <summary>
        /// 点播达到授权最大路数或未授权
        /// </summary>
        [Description("点播达到授权最大路数或未授权")]
        RMIP_ERR_AUTHORIZE_VOD = -353,

        /// <summary>
        /// 矩阵模块功能未授权
        /// </summary>
        [Description("矩阵模块功能未授权")]
        RMIP_ERR_AUTHORIZE_MATRIX = -354,

        /// <summary>
        /// 帧标记模块功能未授权
        /// </summary>
        [Description("帧标记模块功能未授权")]
        RMIP_ERR_AUTHORIZE_TAG = -355,

        /// <summary>
        /// 报警主机模块功能未授权
        /// </summary>
        [Description("报警主机模块功能未授权")]
        RMIP_ERR_AUTHORIZE_ALARM = -356,

        /// <summary>
        /// PTZ控制功能未授权
        /// </summary>
        [Description("PTZ控制功能未授权")]
        RMIP_ERR_AUTHORIZE_PTZ = -357,


        /// <summary>
        /// 函数或参数格式不正确
        /// </summary>
        [Description("函数或参数格式不正确")]
        RMIP_ERR_INVALID_PARAM = -501,

        /// <summary>
        /// 连接服务器失败
        /// </summary>
        [Description("连接服务器失败")]
        RMIP_ERR_CONNECT_SERVER = -502,

        /// <summary>
        /// 客户端功能未实现
        /// </summary>
        [Description("客户端功能未实现")]
        RMIP_ERR_CLIENT_NOT_SUPPORTED = -503,

        /// <summary>
        /// 客户端内存溢出
        /// </summary>
        [Description("客户端内存溢出")]
        RMIP_ERR_CLIENT_OUT_OF_MEMORY = -504,

        /// <summary>
        /// 客户端不认识的属性类型
        /// </summary>
        [Description("客户端不认识的属性类型")]
        RMIP_ERR_UNKNOW_PROPERTY_TYPE = -505,

        /// <summary>
        /// 尚未连接服务器
        /// </summary>
        [Description("尚未连接服务器")]
        RMIP_ERR_NOT_CONNECTED = -506,

        /// <summary>
        /// 发送失败
        /// </summary>
        [Description("发送失败")]
        RMIP_ERR_SEND = -507,

        /// <summary>
        /// 接收失败
        /// </summary>
        [Description("接收失败")]
        RMIP_ERR_RECV = -508,

        /// <summary>
        /// 客户端不能打开文件
        /// </summary>
        [Description("客户端不能打开文件")]
        RMIP_ERR_CLIENT_CANT_OPEN_FILE = -509,

        /// <summary>
        /// 客户端文件格式不正确
        /// </summary>
        [Description("客户端文件格式不正确")]
        RMIP_ERR_CLIENT_FILE_FORMAT = -510,

        /// <summary>
        /// 客户端不能读文件
        /// </summary>
        [Description("客户端不能读文件")]
        RMIP_ERR_CLIENT_CANT_READ_FILE = -511,

        /// <summary>
        /// 客户端检测到无法解析的应答
        /// </summary>
        [Description("客户端检测到无法解析的应答")]
        RMIP_ERR_MALFORMED_REPLY = -512,

        /// <summary>
        /// 已经连接了服务器
        /// </summary>
        [Description("已经连接了服务器")]
        RMIP_ERR_ALREADY_CONNECTED = -513,

        /// <summary>
        /// 不正确的IP地址或主机名称
        /// </summary>
        [Description("不正确的IP地址或主机名称")]
        RMIP_ERR_BAD_IP_OR_HOST_NAME = -514,

        /// <summary>
        /// 无法创建新的RawObject
        /// </summary>
        [Description("无法创建新的RawObject")]
        RMIP_ERR_CANT_NEW_RAW_OBJECT = -515,

        /// <summary>
        /// 服务器没有响应
        /// </summary>
        [Description("服务器没有响应")]
        RMIP_ERR_SERVER_WAS_DIED = -517,

        /// <summary>
        /// 收到无法处理的应答
        /// </summary>
        [Description("收到无法处理的应答")]
        RMIP_ERR_UNEXPECTED_REPLY = -518,

        /// <summary>
        /// 传输已经发起
        /// </summary>
        [Description("传输已经发起")]
        RMIP_ERR_TRANSFER_HAS_START = -519,

        /// <summary>
        /// 摄像机没有设置传输协议
        /// </summary>
        [Description("摄像机没有设置传输协议")]
        RMIP_ERR_NOT_SET_PROTOCOL = -520,

        /// <summary>
        /// 摄像机的传输协议目前不支持
        /// </summary>
        [Description("摄像机的传输协议目前不支持")]
        RMIP_ERR_INVALID_PROTOCOL = -521,

        /// <summary>
        /// 用户没有登录
        /// </summary>
        [Description("用户没有登录")]
        RMIP_ERR_NOT_LOGIN = -522,

        /// <summary>
        /// 网络接收超时
        /// </summary>
        [Description("网络接收超时")]
        RMIP_ERR_RECV_TIME_OUT = -523,

        /// <summary>
        /// 网络地址PING不通
        /// </summary>
        [Description("网络地址PING不通")]
        RMIP_ERR_PING = -524,

        /// <summary>
        /// 服务器TCP端口错误
        /// </summary>
        [Description("服务器TCP端口错误")]
        RMIP_ERR_INVALID_NET_PORT = -525,

        /// <summary>
        /// 对方已经关闭连接
        /// </summary>
        [Description("对方已经关闭连接")]
        RMIP_ERR_PEER_CLOSED = -526,

        /// <summary>
        /// 用户登录次数太多
        /// </summary>
        [Description("用户登录次数太多")]
        RMIP_ERR_TOO_MANY_LOGIN = -527,

        /// <summary>
        /// 设备不支持的参数配置
        /// </summary>
        [Description("设备不支持的参数配置")]
        RMIP_ERR_DEVICE_NOT_SUPPORT = -528,

        /// <summary>
        /// 非法的服务器本地数据库文件
        /// </summary>
        [Description("非法的服务器本地数据库文件")]
        RMIP_ERR_INVALID_PVGDBF = -600,

        /// <summary>
        /// 程序没有初始化
        /// </summary>
        [Description("程序没有初始化")]
        RMIP_ERR_NEED_INIT = -601,

        /// <summary>
        /// 非法db对象ID
        /// </summary>
        [Description("非法db对象ID")]
        RMIP_ERR_DB_ERR_INVALID_ID = -702,

        /// <summary>
        /// db缓冲区太小
        /// </summary>
        [Description("db缓冲区太小")]
        RMIP_ERR_DB_ERR_BUFFER_TOO_SMALL = -703,

        /// <summary>
        /// db对象或者属性不存在
        /// </summary>
        [Description("db对象或者属性不存在")]
        RMIP_ERR_DB_ERR_OBJECT_NOT_EXIST = -704,

        /// <summary>
        /// db对象或者属性已经存在
        /// </summary>
        [Description("db对象或者属性已经存在")]
        RMIP_ERR_DB_ERR_OBJECT_EXIST = -705,

        /// <summary>
        /// db内存不足
        /// </summary>
        [Description("db内存不足")]
        RMIP_ERR_DB_ERR_NO_ENOUGH_MEMORY = -706,

        /// <summary>
        /// db没有初始化
        /// </summary>
        [Description("db没有初始化")]
        RMIP_ERR_DB_ERR_NOT_INITIALIZE = -707,

        /// <summary>
        /// db打开文件失败
        /// </summary>
        [Description("db打开文件失败")]
        RMIP_ERR_DB_ERR_OPEN_FILE_FAILED = -708,

        /// <summary>
        /// db数据check失败
        /// </summary>
        [Description("db数据check失败")]
        RMIP_ERR_DB_ERR_DATA_CHECK_FAILED = -709,

        /// <summary>
        /// db类型不匹配
        /// </summary>
        [Description("db类型不匹配")]
        RMIP_ERR_DB_ERR_TYPE_NOT_MATCHED = -710,

        /// <summary>
        /// db非法对象名
        /// </summary>
        [Description("db非法对象名")]
        RMIP_ERR_DB_ERR_INVALID_OBJECT_NAME = -711,

        /// <summary>
        /// db错误的文档
        /// </summary>
        [Description("db错误的文档")]
        RMIP_ERR_DB_ERR_ARCHIVE = -712,

        /// <summary>
        /// db密码不可读
        /// </summary>
        [Description("db密码不可读")]
        RMIP_ERR_DB_ERR_WRITEONLY_PASSWORD = -713,

        /// <summary>
        /// 设备尺寸太小
        /// </summary>
        [Description("设备尺寸太小")]
        RMIP_ERR_ROFS_DEVICE_SIZE_TOO_SMALL = -800,

        /// <summary>
        /// 不能识别分区格式
        /// </summary>
        [Description("不能识别分区格式")]
        RMIP_ERR_ROFS_UNKNOWN_FORMAT = -801,

        /// <summary>
        /// 存储设备上的ROFS版本高于当前程序支持版本
        /// </summary>
        [Description("存储设备上的ROFS版本高于当前程序支持版本")]
        RMIP_ERR_ROFS_VERSION = -802,

        /// <summary>
        /// 分区尺寸改变
        /// </summary>
        [Description("分区尺寸改变")]
        RMIP_ERR_ROFS_DEVICE_SIZE_CHANGED = -803,

        /// <summary>
        /// 分区头信息损坏
        /// </summary>
        [Description("分区头信息损坏")]
        RMIP_ERR_ROFS_HEADER_DAMAGED = -804,

        /// <summary>
        /// 缺少关键Slice
        /// </summary>
        [Description("缺少关键Slice")]
        RMIP_ERR_ROFS_NEED_KEYSLICE = -805,

        /// <summary>
        /// Slice时间差过大
        /// </summary>
        [Description("Slice时间差过大")]
        RMIP_ERR_ROFS_SLICE_TIME_DIFF = -806,

        /// <summary>
        /// Package时间长度大于时间段最大允许值
        /// </summary>
        [Description("Package时间长度大于时间段最大允许值")]
        RMIP_ERR_ROFS_PACKAGE_TIME_HUGE = -807,

        /// <summary>
        /// 磁盘空间不足
        /// </summary>
        [Description("磁盘空间不足")]
        RMIP_ERR_ROFS_NOT_ENOUGH_SPACE = -808,

        /// <summary>
        /// 磁盘设备参数异常
        /// </summary>
        [Description("磁盘设备参数异常")]
        RMIP_ERR_ROFS_DEV_PARAM_ABNORMAL = -809,

        /// <summary>
        /// Package数量为0
        /// </summary>
        [Description("Package数量为0")]
        RMIP_ERR_ROFS_NO_PACKAGE = -810,

        /// <summary>
        /// 无效的Package序列号
        /// </summary>
        [Description("无效的Package序列号")]
        RMIP_ERR_ROFS_INVALID_SERI_NUM = -811,

        /// <summary>
        /// 没有与读mask匹配的Slice
        /// </summary>
        [Description("没有与读mask匹配的Slice")]
        RMIP_ERR_ROFS_INVALID_READ_MASK = -812,

        /// <summary>
        /// 打开ROFS原始设备失败
        /// </summary>
        [Description("打开ROFS原始设备失败")]
        RMIP_ERR_ROFS_RAW_DEVICE_CAN_NOT_OPEN = -813,

        /// <summary>
        /// ROFS原始设备重复打开
        /// </summary>
        [Description("ROFS原始设备重复打开")]
        RMIP_ERR_ROFS_RAW_DEVICE_USED_BY_ANOTHER = -814,

        /// <summary>
        /// 非法ROFS存储设备名
        /// </summary>
        [Description("非法ROFS存储设备名")]
        RMIP_ERR_ROFS_INVALID_STG_NAME = -815,

        /// <summary>
        /// 只有未格式化或者停止态的磁盘才进行格式化/反格式化操作
        /// </summary>
        [Description("只有未格式化或者停止态的磁盘才进行格式化/反格式化操作")]
        RMIP_ERR_ROFS_CAN_T_FORMAT = -816,

        /// <summary>
        /// 不存在的StgName
        /// </summary>
        [Description("不存在的StgName")]
        RMIP_ERR_ROFS_INVALID_STGNAME = -817,

        /// <summary>
        /// 缺少同步Slice
        /// </summary>
        [Description("缺少同步Slice")]
        RMIP_ERR_ROFS_NEED_SYNCSLICE = -818,

        /// <summary>
        /// ROFS设备未格式化
        /// </summary>
        [Description("ROFS设备未格式化")]
        RMIP_ERR_ROFS_UNFORMAT = -819,

        /// <summary>
        /// ROFS设备录像中
        /// </summary>
        [Description("ROFS设备录像中")]
        RMIP_ERR_ROFS_RECORDING = -820,

        /// <summary>
        /// ROFS设备数据修复中
        /// </summary>
        [Description("ROFS设备数据修复中")]
        RMIP_ERR_ROFS_REPAIRING = -821,

        /// <summary>
        /// ROFS设备未打开
        /// </summary>
        [Description("ROFS设备未打开")]
        RMIP_ERR_ROFS_NOT_OPEN = -822,

        /// <summary>
        /// 无法获取ROFS设备信息
        /// </summary>
        [Description("无法获取ROFS设备信息")]
        RMIP_ERR_ROFS_CAN_T_GET_INFO = -823,

        /// <summary>
        /// ROFS管理器已经初始化
        /// </summary>
        [Description("ROFS管理器已经初始化")]
        RMIP_ERR_ROFS_MANAGER_ALREADY_INITED = -824,

        /// <summary>
        /// ROFS管理器未初始化
        /// </summary>
        [Description("ROFS管理器未初始化")]
        RMIP_ERR_ROFS_MANAGER_NOT_INITED = -825,

        /// <summary>
        /// ROFS固定区标识信息不匹配
        /// </summary>
        [Description("ROFS固定区标识信息不匹配")]
        RMIP_ERR_ROFS_IMMUTABLEID_NOT_MATCH = -826,

        /// <summary>
        /// ROFS固定区标识信息太大
        /// </summary>
        [Description("ROFS固定区标识信息太大")]
        RMIP_ERR_ROFS_IMMUTABLEID_TOO_BIG = -827,

        /// <summary>
        /// ROFS Package内slice数太多
        /// </summary>
        [Description("ROFS Package内slice数太多")]
        RMIP_ERR_ROFS_TOO_MANY_SLICES = -828,

        /// <summary>
        /// 数据包信息损坏
        /// </summary>
        [Description("数据包信息损坏")]
        RMIP_ERR_ROFS_PACKINFO_DAMAGED = -829,

        /// <summary>
        /// 数据信息不一致
        /// </summary>
        [Description("数据信息不一致")]
        RMIP_ERR_ROFS_DATA_CONFLICT = -830,

        /// <summary>
        /// 用户取消ROFS设备数据修复
        /// </summary>
        [Description("用户取消ROFS设备数据修复")]
        RMIP_ERR_ROFS_REPAIRING_STOPED = -831,

        /// <summary>
        /// 未处于修复状态
        /// </summary>
        [Description("未处于修复状态")]
        RMIP_ERR_ROFS_NOT_IN_REPAIRING = -832,

        /// <summary>
        /// 不是ROFS主设备
        /// </summary>
        [Description("不是ROFS主设备")]
        RMIP_ERR_ROFS_NOT_MAIN_STG = -833,

        /// <summary>
        /// ROFS辅设备忙
        /// </summary>
        [Description("ROFS辅设备忙")]
        RMIP_ERR_ROFS_SECONDARY_STG_BUSY = -834,

        /// <summary>
        /// ROFS索引数据损坏
        /// </summary>
        [Description("ROFS索引数据损坏")]
        RMIP_ERR_ROFS_BAD_INDEX = -835,

        /// <summary>
        /// ROFS时间段数据损坏
        /// </summary>
        [Description("ROFS时间段数据损坏")]
        RMIP_ERR_ROFS_BAD_SEGMENT = -836,

        /// <summary>
        /// ROFS设备未开始同步拷贝
        /// </summary>
        [Description("ROFS设备未开始同步拷贝")]
        RMIP_ERR_ROFS_NOT_SYNC_COPYING = -837,

        /// <summary>
        /// ROFS设备已经开始同步拷贝
        /// </summary>
        [Description("ROFS设备已经开始同步拷贝")]
        RMIP_ERR_ROFS_IS_SYNC_COPYING = -838,

        /// <summary>
        /// 不是ROFS辅设备
        /// </summary>
        [Description("不是ROFS辅设备")]
        RMIP_ERR_ROFS_NOT_SECONDARY_STG = -839,

        /// <summary>
        /// 循环同步
        /// </summary>
        [Description("循环同步")]
        RMIP_ERR_ROFS_RECURSIVE_SYNC = -840,

        /// <summary>
        /// ROFS设备写失败
        /// </summary>
        [Description("ROFS设备写失败")]
        RMIP_ERR_ROFS_WRITE = -841,

        /// <summary>
        /// ROFS设备读失败
        /// </summary>
        [Description("ROFS设备读失败")]
        RMIP_ERR_ROFS_READ = -842,

        /// <summary>
        /// 没有与查询时间匹配的Package
        /// </summary>
        [Description("没有与查询时间匹配的Package")]
        RMIP_ERR_ROFS_PACKAGE_NOT_FINED = -843,

        /// <summary>
        /// 没有与读条件时间匹配的Package索引
        /// </summary>
        [Description("没有与读条件时间匹配的Package索引")]
        RMIP_ERR_ROFS_INDEX_NOT_FINED = -844,

        /// <summary>
        /// 创建元数据文件失败
        /// </summary>
        [Description("创建元数据文件失败")]
        RMIP_ERR_ROFS_CREATE_METADATA_FILE_FAILED = -845,

        /// <summary>
        /// 打开元数据文件失败
        /// </summary>
        [Description("打开元数据文件失败")]
        RMIP_ERR_ROFS_OPEN_METADATA_FILE_FAILED = -846,

        /// <summary>
        /// 元数据文件尺寸错误
        /// </summary>
        [Description("元数据文件尺寸错误")]
        RMIP_ERR_ROFS_METADATA_FILE_SIZE_ERROR = -847,

        /// <summary>
        /// 元数据文件内容错误
        /// </summary>
        [Description("元数据文件内容错误")]
        RMIP_ERR_ROFS_METADATA_FILE_ERROR = -848,

        /// <summary>
        /// 重复配置ROFS原始设备
        /// </summary>
        [Description("重复配置ROFS原始设备")]
        RMIP_ERR_ROFS2_REPETITIOUS_DEV_PATH = -855,

        /// <summary>
        /// ROFS2设备(StoreGroup太小，无法格式化
        /// </summary>
        [Description("ROFS2设备(StoreGroup太小，无法格式化")]
        RMIP_ERR_ROFS2_STORE_GROUP_TOO_SMALL = -856,

        /// <summary>
        /// 存在通道时，ROFS2不能格式化
        /// </summary>
        [Description("存在通道时，ROFS2不能格式化")]
        RMIP_ERR_ROFS2_CANNOT_FORMAT_AT_CHANNEL = -857,

        /// <summary>
        /// ROFS2基本头信息损坏
        /// </summary>
        [Description("ROFS2基本头信息损坏")]
        RMIP_ERR_ROFS2_BAD_IMMUTABLE_INFO = -858,

        /// <summary>
        /// ROFS2非法块数量
        /// </summary>
        [Description("ROFS2非法块数量")]
        RMIP_ERR_ROFS2_INVALID_CHUNK_COUNT = -859,

        /// <summary>
        /// ROFS2非法通道数量
        /// </summary>
        [Description("ROFS2非法通道数量")]
        RMIP_ERR_ROFS2_INVALID_CHANNEL_COUNT = -860,
        /// <summary>
        /// ROFS2块头信息损坏
        /// </summary>
        [Description("ROFS2块头信息损坏")]
        RMIP_ERR_ROFS2_BAD_CHUNK_HEADER = -861,

        /// <summary>
        /// ROFS2通道头信息损坏
        /// </summary>
        [Description("ROFS2通道头信息损坏")]
        RMIP_ERR_ROFS2_BAD_CHANNEL_HEADER = -862,

        /// <summary>
        /// ROFS2剩余空间不足
        /// </summary>
        [Description("ROFS2剩余空间不足")]
        RMIP_ERR_ROFS2_FREE_SPACE_SMALL = -863,

        /// <summary>
        /// ROFS2命名重复
        /// </summary>
        [Description("ROFS2命名重复")]
        RMIP_ERR_ROFS2_REPEAT_NAME = -864,

        /// <summary>
        /// ROFS2没有可用块
        /// </summary>
        [Description("ROFS2没有可用块")]
        RMIP_ERR_ROFS2_NOT_AVAILABLE_CHUNK = -865,

        /// <summary>
        /// ROFS2未找到可删除的最旧数据块
        /// </summary>
        [Description("ROFS2未找到可删除的最旧数据块")]
        RMIP_ERR_ROFS2_NOT_FIND_DELDATA_CHUNK = -866,

        /// <summary>
        /// ROFS2非法块大小
        /// </summary>
        [Description("ROFS2非法块大小")]
        RMIP_ERR_ROFS2_INVALID_CHUNK_BYTES = -867,

        /// <summary>
        /// ROFS2构造组的磁盘路径不匹配
        /// </summary>
        [Description("ROFS2构造组的磁盘路径不匹配")]
        RMIP_ERR_ROFS2_IMMUTABLEID_DEVICE_PATH_NOT_MATCH = -868,

        /// <summary>
        /// ROFS2数据已经加锁
        /// </summary>
        [Description("ROFS2数据已经加锁")]
        RMIP_ERR_ROFS2_DATA_LOCKED = -869,

        /// <summary>
        /// ROFS2没有剩余可用空间，已经录像数据总时间没有满足设定值
        /// </summary>
        [Description("ROFS2没有剩余可用空间，已经录像数据总时间没有满足设定值")]
        RMIP_ERR_ROFS2_DISK_FULL = -870,

        /// <summary>
        /// 通道名称不存在！
        /// </summary>
        [Description("通道名称不存在！")]
        RMIP_ERR_ROFS2_CHANNEL_NOT_EXIST = -871,

        /// <summary>
        /// ROFS2块空间不足
        /// </summary>
        [Description("ROFS2块空间不足")]
        RMIP_ERR_ROFS2_CHUNK_IS_FULL = -872,

        /// <summary>
        /// ROFS2 由于录像周期已到达或是空间不足，未发生写设备动作
        /// </summary>
        [Description("ROFS2 由于录像周期已到达或是空间不足，未发生写设备动作")]
        RMIP_ERR_ROFS2_WRITE_COMPLETE = -873,

        #region TCPS错误
        /// <summary>
        /// 操作成功完成
        /// </summary>
        [Description("操作成功完成")]
        TCPS_OK = 0,

        /// <summary>
        /// 未分类错误
        /// </summary>
        [Description("未分类错误")]
        TCPS_ERROR = -1,

        /// <summary>
        /// 系统调用失败
        /// </summary>
        [Description("系统调用失败")]
        TCPS_ERR_SYSTEM = -1*10002,

        /// <summary>
        /// 系统资源不足/被占用
        /// </summary>
        [Description("系统资源不足/被占用")]
        TCPS_ERR_SYSTEM_RESOURCE = -1*10003,

        /// <summary>
        /// 内存不足
        /// </summary>
        [Description("内存不足")]
        TCPS_ERR_OUT_OF_MEMORY = -1*10004,

        /// <summary>
        /// 未分类异常
        /// </summary>
        [Description("未分类异常")]
        TCPS_ERR_UNKNOWN_EXCEPTION = -1*10005,

        /// <summary>
        /// 内部程序逻辑错误
        /// </summary>
        [Description("内部程序逻辑错误")]
        TCPS_ERR_INTERNAL_BUG = -1*10006,

        /// <summary>
        /// 外部程序逻辑错误
        /// </summary>
        [Description("外部程序逻辑错误")]
        TCPS_ERR_EXTERNAL_BUG = -1*10007,

        /// <summary>
        /// 不支持的功能
        /// </summary>
        [Description("不支持的功能")]
        TCPS_ERR_NOT_SUPPORTED = -1*10008,

        /// <summary>
        /// 功能未实现
        /// </summary>
        [Description("功能未实现")]
        TCPS_ERR_NOT_IMPLEMENTED = -1*10009,

        /// <summary>
        /// 系统/任务退出中，请求无法完成
        /// </summary>
        [Description("系统/任务退出中，请求无法完成")]
        TCPS_ERR_EXITING = -1*10010,

        /// <summary>
        /// 对象状态不支持，请求被拒绝
        /// </summary>
        [Description("对象状态不支持，请求被拒绝")]
        TCPS_ERR_REFUSED = -1*10011,

        /// <summary>
        /// 参数值或格式不正确
        /// </summary>
        [Description("参数值或格式不正确")]
        TCPS_ERR_INVALID_PARAM = -1*10012,

        /// <summary>
        /// 任务未完成
        /// </summary>
        [Description("任务未完成")]
        TCPS_ERR_NOT_FINISHED = -1*10013,

        /// <summary>
        /// 服务已存在
        /// </summary>
        [Description("服务已存在")]
        TCPS_ERR_SERVE_EXISTED = -1*10014,

        /// <summary>
        /// 服务不存在
        /// </summary>
        [Description("服务不存在")]
        TCPS_ERR_SERVE_NOT_EXISTED = -1*10015,

        /// <summary>
        /// 会话已存在
        /// </summary>
        [Description("会话已存在")]
        TCPS_ERR_SESSION_EXISTED = -1*10016,

        /// <summary>
        /// 会话不存在
        /// </summary>
        [Description("会话不存在")]
        TCPS_ERR_SESSION_NOT_EXISTED = -1*10017,

        /// <summary>
        /// TCP/UDP端口已被使用
        /// </summary>
        [Description("TCP/UDP端口已被使用")]
        TCPS_ERR_TCP_UDP_PORT_BE_USED = -1*10018,

        /// <summary>
        /// 网络对端关闭/或断线
        /// </summary>
        [Description("网络对端关闭/或断线")]
        TCPS_ERR_NETWORK_BROKEN = -1*10019,

        /// <summary>
        /// 会话被放弃
        /// </summary>
        [Description("会话被放弃")]
        TCPS_ERR_SESSION_DROPED = -1*10020,

        /// <summary>
        /// 服务退出中
        /// </summary>
        [Description("服务退出中")]
        TCPS_ERR_SERVE_EXITING = -1*10021,

        /// <summary>
        /// 连接服务器/设备失败
        /// </summary>
        [Description("连接服务器/设备失败")]
        TCPS_ERR_CONNECT_FAILED = -1*10022,

        /// <summary>
        /// 未连接服务/设备
        /// </summary>
        [Description("未连接服务/设备")]
        TCPS_ERR_NOT_CONNECTED = -1*10023,

        /// <summary>
        /// 接收数据失败
        /// </summary>
        [Description("接收数据失败")]
        TCPS_ERR_RECV = -1*10024,

        /// <summary>
        /// 发送数据失败
        /// </summary>
        [Description("发送数据失败")]
        TCPS_ERR_SEND = -1*10025,

        /// <summary>
        /// 无法解析的请求
        /// </summary>
        [Description("无法解析的请求")]
        TCPS_ERR_MALFORMED_REQ = -1*10026,

        /// <summary>
        /// 无法解析的应答
        /// </summary>
        [Description("无法解析的应答")]
        TCPS_ERR_MALFORMED_REPLY = -1*10027,

        /// <summary>
        /// 功能已启动
        /// </summary>
        [Description("功能已启动")]
        TCPS_ERR_FUNCTION_RUNNING = -1*10028,

        /// <summary>
        /// 功能未启动
        /// </summary>
        [Description("功能未启动")]
        TCPS_ERR_FUNCTION_NOT_RUN = -1*10029,

        /// <summary>
        /// 系统忙，请求/调用被忽略
        /// </summary>
        [Description("系统忙，请求/调用被忽略")]
        TCPS_ERR_BUSY_IGNORED = -1*10030,

        /// <summary>
        /// 非法网络请求协议头
        /// </summary>
        [Description("非法网络请求协议头")]
        TCPS_ERR_INVALID_REQUEST_HEADER = -1*10031,

        /// <summary>
        /// 巨大网络请求数据，拒绝
        /// </summary>
        [Description("巨大网络请求数据，拒绝")]
        TCPS_ERR_HUGE_REQUEST_DATA = -1*10032,

        /// <summary>
        /// 动作已被请求
        /// </summary>
        [Description("动作已被请求")]
        TCPS_ERR_ACTION_REQUIRED = -1*10033,

        /// <summary>
        /// 动作未被请求
        /// </summary>
        [Description("动作未被请求")]
        TCPS_ERR_ACTION_NOT_REQUIRED = -1*10034,

        /// <summary>
        /// 服务连接中，稍后再试
        /// </summary>
        [Description("服务连接中，稍后再试")]
        TCPS_ERR_NETWORK_CONNECTING = -1*10035,

        /// <summary>
        /// 当前上下文中，无效IP地址
        /// </summary>
        [Description("当前上下文中，无效IP地址")]
        TCPS_ERR_INVALID_IPADDR = -1*10036,

        /// <summary>
        /// 请求端对象状态不支持，请求被拒绝
        /// </summary>
        [Description("请求端对象状态不支持，请求被拒绝")]
        TCPS_ERR_REQUESTER_REFUSED = -1*10037,

        /// <summary>
        /// 网络连接超时
        /// </summary>
        [Description("网络连接超时")]
        TCPS_ERR_CONNECT_TIMEOUT = -1*10038,

        /// <summary>
        /// 资源使用中，不能卸载或删除
        /// </summary>
        [Description("资源使用中，不能卸载或删除")]
        TCPS_ERR_BUSY_UNINSTALL = -1*10039,

        /// <summary>
        /// ISCM授权失败
        /// </summary>
        [Description("ISCM授权失败")]
        TCPS_ERR_AUTHORIZATION_FAILED = -1*10040,

        /// <summary>
        /// 对象已存在
        /// </summary>
        [Description("对象已存在")]
        TCPS_ERR_OBJECT_EXISTED = -1*10041,

        /// <summary>
        /// 对象不存在
        /// </summary>
        [Description("对象不存在")]
        TCPS_ERR_OBJECT_NOT_EXISTED = -1*10042,

        /// <summary>
        /// 无法解析的网络数据
        /// </summary>
        [Description("无法解析的网络数据")]
        TCPS_ERR_NETWORK_MALFORMED = -1*10044,

        /// <summary>
        /// 对象状态不支持，调用被忽略
        /// </summary>
        [Description("对象状态不支持，调用被忽略")]
        TCPS_ERR_CALL_WAS_IGNORED = -1*10045,

        /// <summary>
        /// TCP/UDP无有效端口可用
        /// </summary>
        [Description("TCP/UDP无有效端口可用")]
        TCPS_ERR_NO_PORT_CAN_USE = -1*10046,

        /// <summary>
        /// 检测到线程死锁，调用被忽略
        /// </summary>
        [Description("检测到线程死锁，调用被忽略")]
        TCPS_ERR_DEADLOCK_CHECKED = -1*10047,

        /// <summary>
        /// 消息队列满，投递消息失败
        /// </summary>
        [Description("消息队列满，投递消息失败")]
        TCPS_ERR_POST_MSGQ_FULL = -1*10048,

        /// <summary>
        /// 消息队列满，发送消息失败
        /// </summary>
        [Description("消息队列满，发送消息失败")]
        TCPS_ERR_SEND_MSGQ_FULL = -1*10049,

        /// <summary>
        /// 接口未定义
        /// </summary>
        [Description("接口未定义")]
        TCPS_ERR_INVALID_INTERFACE = -1*10050,

        /// <summary>
        /// 对端方法不存在或不匹配，请检查两端程序的接口版本是否一致
        /// </summary>
        [Description("对端方法不存在或不匹配，请检查两端程序的接口版本是否一致")]
        TCPS_ERR_METHOD_NOT_MATCH = -1*10051,

        /// <summary>
        /// 对端回调不存在或不匹配，请检查两端程序的接口版本是否一致
        /// </summary>
        [Description("对端回调不存在或不匹配，请检查两端程序的接口版本是否一致")]
        TCPS_ERR_CALLBACK_NOT_MATCH = -1*10052,

        /// <summary>
        /// 回调未就绪，调用被忽略
        /// </summary>
        [Description("回调未就绪，调用被忽略")]
        TCPS_ERR_CALLBACK_NOT_READY = -1*10053,

        /// <summary>
        /// 绑定回调连接失败
        /// </summary>
        [Description("绑定回调连接失败")]
        TCPS_ERR_CALLBACK_BIND_FAILED = -1*10054,

        /// <summary>
        /// 方法匹配失败，请尝试调用其它方法集
        /// </summary>
        [Description("方法匹配失败，请尝试调用其它方法集")]
        TCPS_ERR_TRY_CALL_OTHER_METHODS = -1*10055,

        /// <summary>
        /// ISCM回调未实现，请在派生类中重载实现
        /// </summary>
        [Description("ISCM回调未实现，请在派生类中重载实现")]
        TCPS_ERR_CALLBACK_NOT_IMPLEMENTED = -1*10056,

        /// <summary>
        /// 已登录
        /// </summary>
        [Description("已登录")]
        TCPS_ERR_LOGINED = -1*10057,

        /// <summary>
        /// 未登录
        /// </summary>
        [Description("未登录")]
        TCPS_ERR_NOT_LOGIN = -1*10058,

        /// <summary>
        /// ISCM客户端接口对象服务IPP无效
        /// </summary>
        [Description("ISCM客户端接口对象服务IPP无效")]
        TCPS_ERR_NEED_SERVE_IPP = -1*10059,

        /// <summary>
        /// ISCM接口对象异步调用队列满
        /// </summary>
        [Description("ISCM接口对象异步调用队列满")]
        TCPS_ERR_POSTING_PENDING_FULL = -1*10060,

        /// <summary>
        /// 没有此用户
        /// </summary>
        [Description("没有此用户")]
        TCPS_ERR_ERR_NO_USER = -1*10061,

        /// <summary>
        /// 用户名或密码不正确
        /// </summary>
        [Description("用户名或密码不正确")]
        TCPS_ERR_NAME_PASSWORD = -1*10062,

        /// <summary>
        /// 没有权限访问
        /// </summary>
        [Description("没有权限访问")]
        TCPS_ERR_NO_PRIVILEGE = -1*10063,

        /// <summary>
        /// 异步调用缓存内存大小限制
        /// </summary>
        [Description("异步调用缓存内存大小限制")]
        TCPS_ERR_POSTING_MEMORY_POOL_FULL = -1 * 10064,

        /// <summary>
        /// 会话未连接或正在关闭中
        /// </summary>
        [Description("会话未连接或正在关闭中")]
        TCPS_ERR_SESSION_NOT_CONNECTED = -1 * 10065,

        /// <summary>
        /// 此用户已被禁用
        /// </summary>
        [Description("此用户已被禁用")]
        TCPS_ERR_BLACKLIST_USER = -1 * 10066,

        /// <summary>
        /// 无效UDP连接key
        /// </summary>
        [Description("无效UDP连接key")]
        TCPS_ERR_INVALID_UDP_LINK_KEY = -1 * 10067,

        /// <summary>
        /// 对象名或路径名含有非法字符
        /// </summary>
        [Description("对象名或路径名含有非法字符")]
        TCPS_ERR_INVALID_NAME_PATH = -1 * 10068,

        /// <summary>
        /// ISCM流式回调未实现，继续调用普通方式回调
        /// </summary>
        [Description("ISCM流式回调未实现，继续调用普通方式回调")]
        TCPS_ERR_STREAMED_CALLBACK_NOT_IMPLEMENTED = -1 * 10069,

        /// <summary>
        /// 已在服务群组中
        /// </summary>
        [Description("已在服务群组中")]
        TCPS_ERR_ALREADY_CLUSTERED = -1*10100,

        /// <summary>
        /// 不在服务群组中
        /// </summary>
        [Description("不在服务群组中")]
        TCPS_ERR_NOT_CLUSTER = -1*10101,

        /// <summary>
        /// 应用服务IPP冲突
        /// </summary>
        [Description("应用服务IPP冲突")]
        TCPS_ERR_APP_SERVE_IPP_CONFLICT = -1*10102,

        /// <summary>
        /// 启动服务进程失败
        /// </summary>
        [Description("启动服务进程失败")]
        TCPS_ERR_START_SERVE_PROCESS = -1*10103,

        /// <summary>
        /// 文件已存在
        /// </summary>
        [Description("文件已存在")]
        TCPS_ERR_FILE_EXISTED = -1*10104,

        /// <summary>
        /// 文件不存在
        /// </summary>
        [Description("文件不存在")]
        TCPS_ERR_FILE_NOT_EXISTED = -1*10105,

        /// <summary>
        /// 文件打开失败
        /// </summary>
        [Description("文件打开失败")]
        TCPS_ERR_FILE_OPEN = -1*10106,

        /// <summary>
        /// 文件读失败
        /// </summary>
        [Description("文件读失败")]
        TCPS_ERR_FILE_READ = -1*10107,

        /// <summary>
        /// 文件写失败
        /// </summary>
        [Description("文件写失败")]
        TCPS_ERR_FILE_WRITE = -1*10108,

        /// <summary>
        /// 禁止操作此文件/路径名（服务使用中，或未授权路径
        /// </summary>
        [Description("禁止操作此文件/路径名（服务使用中，或未授权路径")]
        TCPS_ERR_FILE_FORBID = -1*10109,

        /// <summary>
        /// 创建目录失败
        /// </summary>
        [Description("创建目录失败")]
        TCPS_ERR_PATH_CREATE = -1*10110,

        /// <summary>
        /// 订阅回调已发起
        /// </summary>
        [Description("订阅回调已发起")]
        TCPS_ERR_SUBSCRIBE_EXISTED = -1*10111,

        /// <summary>
        /// 订阅回调未发起
        /// </summary>
        [Description("订阅回调未发起")]
        TCPS_ERR_SUBSCRIBE_NOT_EXISTED = -1*10112,

        /// <summary>
        /// 无效ISCM远程任务库
        /// </summary>
        [Description("无效ISCM远程任务库")]
        TCPS_ERR_REMOTE_TASK_DLL = -1*10113,

        /// <summary>
        /// 无效ISCM远程任务函数
        /// </summary>
        [Description("无效ISCM远程任务函数")]
        TCPS_ERR_REMOTE_TASK_FUNCTION  = -1*10114,

        /// <summary>
        /// ISCM远程任务已存在
        /// </summary>
        [Description("ISCM远程任务已存在")]
        TCPS_ERR_REMOTE_TASK_EXISTED  = -1*10115,

        /// <summary>
        /// ISCM远程任务不存在
        /// </summary>
        [Description("ISCM远程任务不存在")]
        TCPS_ERR_REMOTE_TASK_NOT_EXISTED   = -1*10116,

        /// <summary>
        /// 无效ISCM模块
        /// </summary>
        [Description("无效ISCM模块")]
        TCPS_ERR_INVALID_MODULE = -1*10117,

        /// <summary>
        /// ISCM模块已存在
        /// </summary>
        [Description("ISCM模块已存在")]
        TCPS_ERR_MODULE_EXISTS = -1*10118,

        /// <summary>
        /// ISCM模块不存在
        /// </summary>
        [Description("ISCM模块不存在")]
        TCPS_ERR_MODULE_NOT_EXISTS = -1*10119,

        /// <summary>
        /// 基本错误边界值
        /// </summary>
        [Description("基本错误边界值")]
        TCPS_BASE_BOUND = -20000,
        #endregion

        #region NPSDK错误
        /// <summary>
        /// 操作成功完成
        /// </summary>
        [Description("操作成功完成")]
        NPSDK_OK = 0,

        /// <summary>
        /// 操作成功完成
        /// </summary>
        [Description("操作成功完成")]
        OK = 0,

        /// <summary>
        /// 未分类错误
        /// </summary>
        [Description("	未分类错误")]
        NPSDK_ERROR = -1,

        /// <summary>
        /// 不支持
        /// </summary>
        [Description("不支持")]
        NPSDK_ERR_NOT_SUPPORT = -20000 - 1,

        /// <summary>
        /// 功能暂未实现
        /// </summary>
        [Description("	功能暂未实现")]
        NPSDK_ERR_NOT_IMPL = -20000 - 2,

        /// <summary>
        /// 未初始化
        /// </summary>
        [Description("	未初始化")]
        NPSDK_ERR_NOT_INIT = -20000 - 3,

        /// <summary>
        /// 内存不足
        /// </summary>
        [Description("	内存不足")]
        NPSDK_ERR_NOT_ENOUGH_MEM = -20000 - 5,

        /// <summary>
        /// 打开太多句柄，系统资源不足
        /// </summary>
        [Description("	打开太多句柄，系统资源不足")]
        NPSDK_ERR_NOT_ENOUGH_ID = -20000 - 4,

        /// <summary>
        /// 无效句柄，可能已经关闭
        /// </summary>
        [Description("	无效句柄，可能已经关闭")]
        NPSDK_ERR_INVALID_ID = -20000 - 6,

        /// <summary>
        /// 无效对象名，没有这个对象
        /// </summary>
        [Description("	无效对象名，没有这个对象")]
        NPSDK_ERR_INVALID_NAME = -20000 - 7,

        /// <summary>
        /// 参数错误
        /// </summary>
        [Description("	参数错误")]
        NPSDK_ERR_INVALID_PARARM = -20000 - 8,

        /// <summary>
        /// 没有文件
        /// </summary>
        [Description("	没有文件")]
        NPSDK_FILE_NOFIND = -20000 - 9,

        /// <summary>
        /// 正在查找文件
        /// </summary>
        [Description("	正在查找文件")]
        NPSDK_ISFINDING = -20000 - 10,

        /// <summary>
        /// 查找文件时没有更多的文件
        /// </summary>
        [Description("	查找文件时没有更多的文件")]
        NPSDK_NOMOREFILE = -20000 - 11,

        /// <summary>
        /// 查找文件时异常
        /// </summary>
        [Description("	查找文件时异常")]
        NPSDK_FILE_EXCEPTION = -20000 - 12,

        /// <summary>
        /// 文件Url全路径错误
        /// </summary>
        [Description("	文件Url全路径错误")]
        NPSDK_ERR_URLPATH = -20000 - 13,

        /// <summary>
        /// 元素已存在ESIST
        /// </summary>
        [Description("	元素已存在ESIST")]
        NPSDK_ERR_EXISTKEY = -20000 - 14,

        /// <summary>
        /// 对象不存在
        /// </summary>
        [Description("	对象不存在")]
        NPSDK_ERR_NO_OBJECT = -20000 - 15,

        /// <summary>
        /// OSD叠加文本错误
        /// </summary>
        [Description("	OSD叠加文本错误")]
        NPSDK_ERR_OSD_SETTEXT = -20000 - 16,

        /// <summary>
        /// OSD类型错误
        /// </summary>
        [Description("	OSD类型错误")]
        NPSDK_ERR_OSD_TYPE = -20000 - 17,

        /// <summary>
        /// OSD显示错误
        /// </summary>
        [Description("	OSD显示错误")]
        NPSDK_ERR_OSD_SHOW = -20000 - 18,

        /// <summary>
        /// 获取默认端口错误
        /// </summary>
        [Description("	获取默认端口错误")]
        NPSDK_ERR_DEFAULTPORT = -20000 - 19,

        /// <summary>
        /// 登陆失败
        /// </summary>
        [Description("	登陆失败")]
        NPSDK_ERROR_LOGIN = -20000 - 20,

        /// <summary>
        /// 没有更多查讯数据
        /// </summary>
        [Description("	没有更多查讯数据")]
        NPSDK_NOMOREDATA = -20000 - 21,

        /// <summary>
        /// 设置密码错误
        /// </summary>
        [Description("	设置密码错误")]
        NPSDK_ERR_SET_PASSWORD = -20000 - 22,

        /// <summary>
        /// 设置键值不存在
        /// </summary>
        [Description("	设置键值不存在")]
        NPSDK_ERR_NO_KEY = -20000 - 23,

        /// <summary>
        /// 对应的键没有值
        /// </summary>
        [Description("	对应的键没有值")]
        NPSDK_ERR_NO_VALUE = -20000 - 24,

        /// <summary>
        /// 功能未实现
        /// </summary>
        [Description("功能未实现")]
        NPSDK_ERR_FUNCTION_NOT_IMPLEMENTED = -20000 - 25,

        /// <summary>
        /// 获得句柄错误
        /// </summary>
        [Description("获得句柄错误")]
        NPSDK_ERR_CREATE_HANDLE = -20000 - 26,

        /// <summary>
        /// 事件重复订阅
        /// </summary>
        [Description("事件重复订阅")]
        NPSDK_ERR_EVENT_RESUBSCRIBE = -20000 - 27,

        /// <summary>
        /// 读到文件末尾
        /// </summary>
        [Description("读到文件末尾")]
        NPSDK_ERR_END_OF_FILE = -20000 - 28,

        /// <summary>
        /// 句柄不存在
        /// </summary>
        [Description("句柄不存在")]
        NPSDK_ERR_NO_HANDLE = -20000 - 29,

        /// <summary>
        /// 对象指针为空
        /// </summary>
        [Description("对象指针为空")]
        NPSDK_ERR_NULL_OBJECT = -20000 - 30,

        /// <summary>
        /// 第一侦不是I侦
        /// </summary>
        [Description("第一侦不是I侦")]
        NPSDK_ERR_FIRST_NOT_IFRAME = -20000 - 31,

        /// <summary>
        /// 不支持的平台
        /// </summary>
        [Description("不支持的平台")]
        NPSDK_ERR_UNSUPPORTED_PLATFORM = -20000 - 32,

        /// <summary>
        /// 缓冲区太小
        /// </summary>
        [Description("	缓冲区太小")]
        NPSDK_ERR_BUFFER_TOO_SMALL = -20000 - 33,

        /// <summary>
        /// 不支持的服务器类型
        /// </summary>
        [Description("	不支持的服务器类型")]
        NPSDK_ERR_UNKNOWN_SERVICE = -20000 - 34,

        /// <summary>
        /// 没有权限
        /// </summary>
        [Description("	没有权限")]
        NPSDK_ERR_NO_PRIVILEGE = -20000 - 35,

        /// <summary>
        /// 超过最多画面数
        /// </summary>
        [Description("	超过最多画面数")]
        NPSDK_ERR_VIEW_NUM = -20000 - 36,

        /// <summary>
        /// 磁盘空间不足
        /// </summary>
        [Description("	磁盘空间不足")]
        NPSDK_ERR_DISK_FULL = -20000 - 37,

        /// <summary>
        /// 句柄错误
        /// </summary>
        [Description("句柄错误")]
        NPSDK_ERR_PLAY_HD = -21000 - 1,

        /// <summary>
        /// 播放缓冲区需要数据
        /// </summary>
        [Description("播放缓冲区需要数据")]
        NPSDK_ERR_PLAY_NEED_SLICES = -21000 - 2,

        /// <summary>
        /// 播放缓冲区已满
        /// </summary>
        [Description("播放缓冲区已满")]
        NPSDK_ERR_PLAY_FULL_SILCES = -21000 - 3,

        /// <summary>
        /// 输入多个slice方式下回调函数没有设置
        /// </summary>
        [Description("输入多个slice方式下回调函数没有设置")]
        NPSDK_ERR_PLAY_INPUT_SLICES_CB = -21000 - 4,

        /// <summary>
        /// 错误的播放命令
        /// </summary>
        [Description("错误的播放命令")]
        NPSDK_ERR_PLAY_INVALID_CMD = -21000 - 5,

        /// <summary>
        /// 实时播放时只支持暂停和继续播放命令
        /// </summary>
        [Description("实时播放时只支持暂停和继续播放命令")]
        NPSDK_ERR_PLAY_INVALID_CMD_MATCH = -21000 - 7,

        /// <summary>
        /// 错误的播放速度
        /// </summary>
        [Description("错误的播放速度")]
        NPSDK_ERR_PLAY_INVALID_SPEED = -21000 - 6,

        /// <summary>
        /// 实时播放时不能采用回调方式输入Slice数据
        /// </summary>
        [Description("实时播放时不能采用回调方式输入Slice数据")]
        NPSDK_ERR_PLAY_INVALID_CB_MODE = -21000 - 7,

        /// <summary>
        /// 资源已经释放
        /// </summary>
        [Description("资源已经释放")]
        NPSDK_ERR_PLAY_IS_RELEASED = -21000 - 8,

        /// <summary>
        /// 播放线程已经停止
        /// </summary>
        [Description("播放线程已经停止")]
        NPSDK_ERR_PLAY_THREAD_STOP = -21000 - 9,

        /// <summary>
        /// 资源重复打开
        /// </summary>
        [Description("资源重复打开")]
        NPSDK_ERR_PLAY_REOPEN = -21000 - 10,

        /// <summary>
        /// 打开音频设备失败
        /// </summary>
        [Description("打开音频设备失败")]
        NPSDK_ERR_PLAY_OPEN_AUDIO = -21000 - 11,

        /// <summary>
        /// 开始采集音频失败
        /// </summary>
        [Description("开始采集音频失败")]
        NPSDK_ERR_PLAY_START_AUDIO = -21000 - 12,

        /// <summary>
        /// 停止采集音频失败
        /// </summary>
        [Description("停止采集音频失败")]
        NPSDK_ERR_PLAY_STOP_AUDIO = -21000 - 13,

        /// <summary>
        /// 视频信息获取失败
        /// </summary>
        [Description("视频信息获取失败")]
        NPSDK_ERR_PLAY_VIDEO_INFO = -21000 - 14,

        /// <summary>
        /// 未定义的错误类型
        /// </summary>
        [Description("未定义的错误类型")]
        NPSDK_ERR_LOG_UNKNOWTYPE = -22000 - 1,

        /// <summary>
        /// 数据查询结果不正确
        /// </summary>
        [Description("数据查询结果不正确")]
        NPSDK_ERR_LOG_DATA = -22000 - 2,
        #endregion NPSDK错误
    }
}
