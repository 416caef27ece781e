using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
namespace Soft.SDK
{
	/// <summary>
	/// Static P/Invoke bindings for three native libraries: network (login, object lists, live,
	/// playback and download streams), player and file writing. Every entry point except
	/// NP_PLAY_PlayControl names StdCall explicitly; that one uses the DllImport default, which on
	/// Windows is Winapi. Any delegate passed into these functions is held by native code as a bare
	/// function pointer. The caller must keep a managed reference to it for as long as the native
	/// side may call it. Otherwise the garbage collector can reclaim it and a later callback lands
	/// in freed memory. Handles such as loginHD, streamHD, playHD and writeHD are plain ints owned
	/// by the native side. They must be released with the matching Stop, Release, Close or Logout
	/// call.
	/// </summary>
	public class PVGPlusSDK_IxroVo
	{
    	#region 常量
		/// <summary>
		/// These paths must stay compile-time constants because DllImport takes them as attribute
		/// arguments. They are relative, so which file actually loads depends on how the Windows
		/// loader resolves a relative path for the running process, not on any root this class is
		/// given. IsSdkExist reuses the same constants, so renaming the folder or a file here
		/// changes both the load path and the check together.
		/// </summary>
		const string PVGNetSDKDllName = @"PlatSDK\PvgPlus_IxroVo\np_netsdk.dll";	//平台SDK
		/// <summary>
		/// The player library is loaded separately from the network library. Data from network
		/// stream callbacks reaches it only through NP_PLAY_InputData with a player handle, so the
		/// two libraries can be initialised and cleaned up independently.
		/// </summary>
		const string PVGPlayDllName = @"PlatSDK\PvgPlus_IxroVo\np_playsdk.dll";	//播放功能SDK
		/// <summary>
		/// The file library backs NP_FILE_OpenWritbaleFile, NP_FILE_WriteData and
		/// NP_FILE_CloseWritableFile, which write stream data to disk.
		/// </summary>
		const string PVGFileDllName = @"PlatSDK\PvgPlus_IxroVo\np_filesdk.dll";	//下载功能SDK

        #endregion
        #region 初始化 清理 资源
        /// <summary> NP SDK 初始化
        /// </summary>
        /// <returns>返回操作结果（见错误代码表） 非0表示失败</returns>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_NET_Init();

		/// <summary> NP SDK 清理
		/// </summary>
		/// <returns>返回操作结果（见错误代码表） 非0表示失败</returns>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_NET_Cleanup();
		#endregion

		/// <summary> NP SDK 登录
		/// </summary>
		/// <param name="loginHD">OUT，用户句柄</param>
		/// <param name="IPAdress">服务器的IP地址</param>
		/// <param name="port">服务器的端口号</param>
		/// <param name="userName">用户名</param>
		/// <param name="userPassword">用户密码</param>
		/// <returns>返回操作结果（见错误代码表） 非0表示失败</returns>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_NET_Login(ref int loginHD, string IPAdress, int port, string userName, string userPassword);


		/// <summary> NP SDK 登出
		/// </summary>
		/// <param name="loginHD">用户句柄</param>
		/// <returns>返回操作结果（见错误代码表） 非0表示失败</returns>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern int NP_NET_Logout(int loginHD);


		/// <summary>遍历对象列表
		/// </summary>
		/// <param name="loginHD">登录句柄</param>
		/// <param name="type">对象类型</param>
		/// <param name="serName">组织或设备的名称路径，如“//组织/组织/设备名”</param>
		/// <param name="count">OUT，返回查询到的对象数</param>
		/// <param name="objcallbackEvent">回调接口OnGetObjectsCallback</param>
		/// <param name="userParam">用户参数</param>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_NET_ListObjects(int loginHD, NpNetType type, string serName, out int count,
			PVGPlusSDK_IxroVo.CallBackGetListEventHandle objcallbackEvent, IntPtr userParam);


		/// <summary>取得所有在线摄像机状态和扩展信息。
		/// </summary>
		/// <param name="loginHD">登录句柄</param>
		/// <param name="ojbName">摄像机的名称路径，如“//组织/组织/设备名/摄像机名”</param>
		/// <param name="buf">OUT，保存所有在线摄像机状态的缓存</param>
		/// <param name="bufLen">buf的缓存长度（输入）</param>
		/// <param name="realLen">OUT，buf的实际长度</param>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_NET_GetCameraStatus(int loginHD, string ojbName, [Out, In] StringBuilder buf, int bufLen, ref int realLen);


		/// <summary>解析给定的状态信息字符串，取得指定的键名对应的值。
		/// </summary>
		/// <param name="objInfo">取得的状态信息字符串</param>
		/// <param name="key">键名</param>
		/// <param name="valuebuf">OUT，保存查询的值</param>
		/// <param name="length">valuebuf的缓存长度（输入）</param>
		/// <param name="reallength">OUT，valuebuf的实际长度</param>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_NET_InfoParseKeyValue(string objInfo, string key, IntPtr valuebuf, int length, ref int reallength);

		/// <summary>启动扩展通道
		/// </summary>
		/// <param name="loginHD">登录句柄</param>
		/// <param name="streamHD">流句柄</param>
		/// <param name="path">摄像机的名称路径，如“//组织/组织/设备名/摄像机名”</param>
		/// <param name="callBackStreamaudioEvent">回调音频函数CallBackStreamAudioEvent</param>
		/// <param name="callBackStreamRobbedEvent">抢流通知事件CallBackStreamRobbedEvent</param>
		/// <param name="streamReal">预留参数</param>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
        public static extern PvgError NP_NET_StartStream(int loginHD, out int streamHD, string path, PVGPlusSDK_IxroVo.CallBackStreamAudioEventHandle callBackStreamaudioEvent, PVGPlusSDK_IxroVo.CallBackStreamRobbedEventHandle callBackStreamRobbedEvent, IntPtr streamReal);


        /// <summary>停止扩展通道
        /// </summary>
        /// <param name="streamHD">入参，流句柄</param>
        [DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_NET_StopStream(int streamHD);


		/// <summary>请求实时流重传I帧。
		/// </summary>
		/// <param name="streamHD">入参，流句柄</param>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_NET_StreamRequestIFrame(int streamHD);


		/// <summary>查询回放
		/// </summary>
		/// <param name="userHD">入参，用户登录句柄</param>
		/// <param name="avPath">入参，查询对象的路径，如“//组织/组织/设备名/摄像机名”（注释：查询干节点用//）</param>
		/// <param name="vodType">入参，回放资源类型：参考NET_AUDIO_TYPE_E。</param>
		/// <param name="beginTime">入参，查询开始时间，如“20120301091010”</param>
		/// <param name="endTime">入参，查询结束时间，如“20120301101010”</param>
		/// <param name="fnOnListSegment">入参，查询结果回调接口CallbackOnListSegmentsEventHandle</param>
		/// <param name="userParam">入参，用户参数</param>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_NET_QueryRecord(int userHD, string avPath, int vodType, string beginTime, string endTime,
			PVGPlusSDK_IxroVo.CallBack_OnListSegmentsEventHandle fnOnListSegment, IntPtr userParam);


		/// <summary>查询回放
		/// </summary>
		/// <param name="userHD">入参，用户登录句柄</param>
		/// <param name="avPath">入参，查询对象的路径，如“//组织/组织/设备名/摄像机名”（注释：查询干节点用//）</param>
		/// <param name="vodType">入参，回放资源类型：参考NET_AUDIO_TYPE_E。</param>
		/// <param name="beginTime">入参，查询开始时间，如“20120301091010”</param>
		/// <param name="endTime">入参，查询结束时间，如“20120301101010”</param>
		/// <param name="fnOnListSegment">入参，查询结果回调接口CallbackOnListSegments2EventHandle</param>
		/// <param name="userParam">入参，用户参数</param>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_NET_QueryRecord2(int userHD, string avPath, int vodType, string beginTime, string endTime,
			PVGPlusSDK_IxroVo.CallBack_OnListSegments2EventHandle fnOnListSegment, IntPtr userParam);


		/// <summary>带亚类型查询回放
		/// </summary>
		/// <param name="userHD">入参，用户登录句柄</param>
		/// <param name="avPath">入参，查询对象的路径，如“//组织/组织/设备名/摄像机名”（注释：查询干节点用//）</param>
		/// <param name="vodType">入参，回放资源类型：参考NET_AUDIO_TYPE_E。</param>
		/// <param name="beginTime">入参，查询开始时间，如“20120301091010”</param>
		/// <param name="endTime">入参，查询结束时间，如“20120301101010”</param>
		/// <param name="fnOnListSegment">入参，查询结果回调接口CallbackOnListSegmentsExEventHandle</param>
		/// <param name="userParam">入参，用户参数</param>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_NET_QueryRecordEx(int userHD, string avPath, int vodType, string beginTime, string endTime,
			PVGPlusSDK_IxroVo.CallBack_OnListSegmentsExEventHandle fnOnListSegment, IntPtr userParam);

		/// <summary>启动历史录像回放操作
		/// </summary>
		/// <param name="loginHD">入参，用户登录句柄</param>
		/// <param name="playbackHD">OUT，流句柄</param>
		/// <param name="avPath">入参，摄像机的路径，如“//组织/组织/设备名/摄像机名”</param>
		/// <param name="vodType">入参，回放资源类型：参考NET_AUDIO_TYPE_E。</param>
		/// <param name="beginTime">入参，查询开始时间，如“20120301091010”</param>
		/// <param name="endTime">入参，查询结束时间，如“20120301101010”</param>
		/// <param name="fnSliceCBFun">入参，数据回调接口CallBackStreamAudioEvent</param>
		/// <param name="fnRobbed">入参，抢断回调接口CallBackStreamRobbedEvent，暂不开放。</param>
		/// <param name="fnMsg">入参，回放异常回调接口CallBackStreamMsgEvent。</param>
		/// <param name="userParam">入参，用户参数，用于标识本路录像</param>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
        public static extern PvgError NP_NET_StartPlaybackStream(int loginHD, out int playbackHD, string avPath, int vodType,
            string beginTime, string endTime, PVGPlusSDK_IxroVo.CallBackStreamAudioEventHandle fnSliceCBFun,
            PVGPlusSDK_IxroVo.CallBackStreamRobbedEventHandle fnRobbed, PVGPlusSDK_IxroVo.CallBackStreamMsgEventHandle fnMsg,
            IntPtr userParam);

		/// <summary>终止历史录像回放操作
		/// </summary>
		/// <param name="historystreamHD">入参，流句柄。</param>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_NET_StopPlaybackStream(int historystreamHD);

		/// <summary>启动历史录像下载操作。
		/// </summary>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
        public static extern PvgError NP_NET_StartDownloadStream(int userHD, out int streamHD, string avPath, int vodID,
            string beginTime, string endTime, PVGPlusSDK_IxroVo.CallBackStreamAudioEventHandle fnData,
            PVGPlusSDK_IxroVo.CallBackStreamRobbedEventHandle fnRobbed, PVGPlusSDK_IxroVo.CallBackStreamMsgEventHandle fnMsg,
            IntPtr userParam);


		/// <summary>终止历史录像下载操作
		/// </summary>
		/// <param name="streamHD">入参，流句柄。</param>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_NET_StopDownloadStream(int streamHD);

		/// <summary>获取历史录像下载操作秒数位置
		/// </summary>
		/// <param name="streamHD">入参，流句柄。</param>
		/// <param name="pos">OUT，秒数位置。</param>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_NET_GetDownloadStreamPos(int streamHD, ref int pos);

		/// <summary>获取历史录像回放码流进度（时间戳）
		/// </summary>
		/// <param name="streamHD">入参，流句柄。</param>
		/// <param name="pos">OUT，回放位置</param>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_NET_GetPlaybackStreamPos(int streamHD, ref long pos);

		/// <summary>获取历史录像回放码流进度（时间戳扩展，秒两位毫秒三位）
		/// </summary>
		/// <param name="streamHD">入参，流句柄。</param>
		/// <param name="pos">OUT，回放位置</param>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_NET_GetPlaybackStreamExpPos(int streamHD, ref long pos);

		/// <summary>设置历史录像回放码流进度（时间戳）
		/// </summary>
		/// <param name="playbackHD">入参，流句柄。</param>
		/// <param name="pos">入参，时间戳</param>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_NET_SetPlaybackStreamPos(int playbackHD, long pos);


		/// <summary>获得SDK版本信息
		/// </summary>
		/// <param name="infoBuf">OUT，保存版本号的缓存</param>
		/// <param name="len">入参，infoBuf的缓存长度</param>
		/// <param name="realLen">OUT，infoBuf的实际长度</param>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_NET_GetSDK_Version([Out, In] StringBuilder infoBuf, int len, out int realLen);

		/// <summary>NP播放SDK初始化
		/// </summary>
		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_PLAY_Init();

		/// <summary>NP播放SDK清理
		/// </summary>
		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_PLAY_Cleanup();

		/// <summary>启动播放器
		/// </summary>
		/// <param name="playHD">OUT,播放句柄</param>
		/// <param name="hwnd">入参,回放窗口</param>
		/// <param name="streamType">入参，视频类型，</param>
		/// <param name="fnOnDecoder">回调函数指针</param>
		/// <param name="userParam">入参，用户参数</param>
		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_PLAY_CreatePlayer(out int playHD, int hwnd, NpPlayStreamType streamType,
			PVGPlusSDK_IxroVo.CallBackOnrealDecodeDataEventHandle fnOnDecoder, IntPtr userParam);

		/// <summary>关闭播放器
		/// </summary>
		/// <param name="playHD">播放句柄</param>
		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_PLAY_ReleasePlayer(int playHD);


		/// <summary>抓拍图片
		/// </summary>
		/// <param name="playHD">播放句柄</param>
		/// <param name="fileName">抓拍图片的保存路径及名字，png格式</param>
		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_PLAY_CapturePicture(int playHD, string fileName);


		/// <summary>输入码流数据
		/// </summary>
		/// <param name="playHD">播放句柄</param>
		/// <param name="data">回调函数指针传出来的数据指针</param>
		/// <param name="length">回调函数指针传出来的数据的长度</param>
		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_PLAY_InputData(int playHD, IntPtr data, int length);


		/// <summary>取得播放器状态
		/// </summary>
		/// <param name="playHD">播放句柄</param>
		/// <param name="status">OUT，播放器状态</param>
		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_PLAY_GetPlayStatus(int playHD, ref NpStatus status);

		/// <summary>设置播放器状态
		/// </summary>
		/// <param name="playHD">播放句柄</param>
		/// <param name="status">入参，播放器状态</param>
		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_PLAY_SetPlayStatus(int playHD, NpStatus status);

		/// <summary>设置视频速度
		/// </summary>
		/// <param name="playHD">播放句柄</param>
		/// <param name="speed">入参，速度。倍数*100</param>
		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_PLAY_SetPlaySpeed(int playHD, int speed);

		/// <summary>清除播放缓存
		/// </summary>
		/// <param name="playHD">播放句柄</param>
		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_PLAY_ClearPlayBuffer(int playHD);

		/// <summary>播放控制
		/// </summary>
		/// <param name="playHD">播放句柄</param>
		/// <param name="cmd">播放器的控制命令</param>
		/// <param name="inParam">0表示关闭，非0表示启用</param>
		/// <param name="outParam">获得的码率值</param>
		[DllImport(PVGPlayDllName)]
		public static extern PvgError NP_PLAY_PlayControl(int playHD, NpPlayControl cmd, uint inParam, out uint outParam);

		/// <summary>NP文件SDK初始化
		/// </summary>
		[DllImport(PVGFileDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_FILE_Init();


		/// <summary>NP文件SDK清理
		/// </summary>
		[DllImport(PVGFileDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_FILE_Cleanup();


		/// <summary>打开写文件
		/// </summary>
		/// <param name="fileName">文件名，含全路径</param>
		/// <param name="writeHD">OUT，文件句柄</param>
		[DllImport(PVGFileDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_FILE_OpenWritbaleFile(string fileName, out int writeHD);


		/// <summary>写文件
		/// </summary>
		/// <param name="writeHD">入参，文件句柄</param>
		/// <param name="data">入参，数据起始地址</param>
		/// <param name="length">入参，数据长度</param>
		[DllImport(PVGFileDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_FILE_WriteData(int writeHD, IntPtr data, int length);


		/// <summary>关闭写文件
		/// </summary>
		/// <param name="writeHD">入参，文件句柄</param>
		[DllImport(PVGFileDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern PvgError NP_FILE_CloseWritableFile(int writeHD);

		#region 回调函数
		/// <summary> 回调函数
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate bool CallBackGetListEventHandle(IntPtr userParam, int userHD, NpNetType objType, String objName, String objInfo);



		/// <summary>回调函数
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void CallBackOnrealDecodeDataEventHandle(int playHD, IntPtr buf, int len, IntPtr fInfo, IntPtr userParam);



		/// <summary>回调函数
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void CallBackStreamAudioEventHandle(IntPtr userParam, int streamHD, IntPtr data, int datalength);



		/// <summary>回调函数
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void CallBackStreamMsgEventHandle(IntPtr userParam, int streamHD, int flag);



		/// <summary> 回调接口
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void CallBackStreamRobbedEventHandle(IntPtr userParam, int streamHD, string robUser, string robNode);

		/// <summary> 
		/// CallbackOnListSegments2EventHandle
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate bool CallBack_OnListSegments2EventHandle(IntPtr userParam, int userHD, string avPath, string beginTime, string endTime, int segType, int vodID);




		/// <summary>CallbackOnListSegmentsEventHandle
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate bool CallBack_OnListSegmentsEventHandle(IntPtr userParam, int userHD, string avPath, string beginTime, string endTime);



		/// <summary>回调函数
		/// </summary>
		public delegate bool CallBack_OnListSegmentsExEventHandle(IntPtr userParam, int userHD, string avPath, string beginTime, string endTime, int segType);
        #endregion

        #region 公用函数
        /// <summary> 判断是否存在PVG SDK
        /// </summary>
        /// <param name="path"></param>
        static public bool IsSdkExist(string path)
        {
			// Path.Combine joins the caller's root with the relative constant. For example, a root
			// of C:\App gives C:\App\PlatSDK\PvgPlus_IxroVo\np_netsdk.dll. A null path makes
			// Path.Combine throw ArgumentNullException, so this method does not return false for
			// null. If the constant were ever made absolute, Path.Combine would ignore the root
			// and return the constant alone.
			String fileName1 = Path.Combine(path, PVGNetSDKDllName);
			// Same combination for the player library, so all three files are expected under the
			// same root and folder.
			String fileName2 = Path.Combine(path, PVGPlayDllName);
			// Same combination for the file library. Changing the folder in one constant but not
			// the others would make the check look in two different directories.
			String fileName3 = Path.Combine(path, PVGFileDllName);
			// All three files are required, and a single missing one returns false. File.Exists
			// returns false rather than throwing when a path is invalid or cannot be accessed. A
			// true result only proves the files exist. It does not prove they load, match the
			// process bitness, or export the declared functions. An entry-point or load failure
			// still surfaces only on the first call, as DllNotFoundException,
			// EntryPointNotFoundException or BadImageFormatException.
			if (File.Exists(fileName1) && File.Exists(fileName2) && File.Exists(fileName3))
				return true;
			else
				return false;
        }
        #endregion
    }
}
