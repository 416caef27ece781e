/*
 * Declares the P/Invoke surface for three native PVG libraries: network login, object listing, and
 * live, playback and download streams; a player that decodes input; and a file writer. Every
 * import uses StdCall and returns clsError.Net_Error, and the login code reads zero as success.
 * Handles come back through ref IntPtr parameters and are passed by value to later calls, so each
 * library's Init must come before its other calls. Results flow back through the callback
 * delegates declared here. Nested structs and enums give the managed shape of handles, frame info
 * and per-stream bookkeeping.
 */
using System;
using System.Runtime.InteropServices;
namespace  Soft.SDK
{
    #region Pvg672控件调用DLL
	/// <summary>
	/// Holds only static externs and nested types; nothing here is instantiated.
	/// </summary>
	public class PVG672PlaySDK
	{
	#region struct===============结构=====================

		/// <summary>
		/// Wraps a single private int, so it is four bytes in sequential layout and cannot be set
		/// from outside the struct.
		/// </summary>
		public struct UserHandle 
		{ private int handle; }

		public struct Monitor 
		{
			public String name;
			public String title;
		}

		/// <summary>
		/// Contains a List and a Dictionary, so the runtime cannot marshal it as a whole; none of
		/// the imports here take it, and it serves as managed-side bookkeeping for one stream.
		/// </summary>
		public struct RealStream 
		{
			public UserHandle realEventHd;
			public UserHandle realTransferHd;
			public UserHandle realLiveHd;
			public UserHandle realPlayerHd;
			public UserHandle realZoomHd;
			public Boolean isSeverRecoding;
			public Boolean isLocalRecoding;
			public IntPtr hwnd;
			public IntPtr hwndZoom;
			public String simpleName;
			public String name;
			public String title;
			public String path;
			public Int32 level;
			public String target;
			public String addr;
			public String host;
			public Int32 avType;
			public Int32 isRecording;
			public Int32 motionDetected;
			public Int32 status;
			public Int32 videoLost;
			public UserHandle hItem;
			/// <summary>
			/// Each entry pairs an overlay handle with its NPPlayOSDType.
			/// </summary>
			public System.Collections.Generic.List<OSD> osdHd;
			public SaveFile saveFile;
			/// <summary>
			/// Keyed by an int overlay id, with one flag per id.
			/// </summary>
			public System.Collections.Generic.Dictionary<int, Boolean> osd_id_status;
		}

		/// <summary>
		/// Four 32-bit fields in sequential layout; pts is the only unsigned one.
		/// </summary>
		public struct NPPlayFrameInfo
		{
			public int width;
			public int height;
			public int type;
			public uint pts;
		}
		public struct OSD 
		{
			public UserHandle hd;
			public NPPlayOSDType type;
		}

		/// <summary>
		/// Groups a writer handle, a playback handle, a file name and a window handle for one saved
		/// recording.
		/// </summary>
		public struct SaveFile 
		{
			public UserHandle writeHd;
			public UserHandle playbackHd;
			public String file;
			public IntPtr hwnd;
		}


		#endregion

	#region enum===================枚举=========================

		/// <summary>
		/// Each named kind is a distinct single bit, with UNKNOWN as zero; the platform code passes
		/// CAMERA (0x10) and SERVER (0x1) one at a time to NP_NET_ListObjects.
		/// </summary>
		public enum NetType
		{
			NPNET_TYPE_UNKNOWN = 0x0000,
			NPNET_TYPE_SERVER = 0x0001,
			NPNET_TYPE_GATEWAY = 0x0002,
			NPNET_TYPE_DEVICE = 0x0004,
			NPNET_TYPE_CAMERA = 0x0010,
			NPNET_TYPE_MONITOR = 0x0020,
			NPNET_TYPE_AUDIO = 0x0040,
			NPNET_TYPE_TRUNKIN = 0x0100,
			NPNET_TYPE_TRUNKOUT = 0x0200,
			NPNET_TYPE_ALARMIN = 0x1000,
			NPNET_TYPE_ALARMOUT = 0x2000
		};

		/// <summary>
		/// The values are fixed at 0 to 4 because they cross into native code as ints.
		/// </summary>
		public enum NPPlayOSDType 
		{
			NPPLAY_OSD_TEXT = 0,
			NPPLAY_OSD_LINE = 1,
			NPPLAY_OSD_RECT = 2,
			NPPLAY_OSD_TIME = 3,
			NPPLAY_OSD_LOCAL_TIME = 4,
		};

		/// <summary>
		/// Implicit values are 0 and 1, with REALSTREAM as 0; NP_PLAY_CreatePlayer takes this
		/// value.
		/// </summary>
		public enum NPPlayStreamType 
		{
			NPPLAY_STREAMTYPE_REALSTREAM,
			NPPLAY_STREAMTYPE_NONREALSTREAM
		};
		/// <summary>
		/// Implicit values are 0, 1 and 2; NP_PLAY_GetPlayStatus writes this value and
		/// NP_PLAY_SetPlayStatus sends it.
		/// </summary>
		public enum Status
		{
			NPPLAY_STATUS_PAUSE ,
			NPPLAY_STATUS_RUN ,
			NPPLAY_STATUS_STEP 
		};

		#endregion

		#region 回调函数
	
		/// <summary>
		/// Listing callback, called once per object with its type, its name and an info string that
		/// NP_NET_InfoParseKeyValue splits by key; both strings arrive as ANSI. A delegate handed
		/// to native code must stay referenced on the managed side for as long as the library may
		/// still call it.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate bool CallBackGetListEventHandle(
			IntPtr userParam,
			IntPtr userHD,
			NetType objType,
			[MarshalAs(UnmanagedType.LPStr)] String objName,
			[MarshalAs(UnmanagedType.LPStr)] String objInfo);

		/// <summary>
		/// Decode callback given to NP_PLAY_CreatePlayer; the buffer and the frame information
		/// arrive as raw pointers, so managed code reads them with Marshal calls.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void CallBackOnrealDecodeDataEventHandle(
			IntPtr playHD,
			IntPtr buf,
			int len,
			IntPtr fInfo,
			IntPtr userParam);

		/// <summary>
		/// Data callback for live, playback and download streams, giving a pointer and a byte count
		/// for each chunk.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void CallBackStreamAudioEventHandle(
			IntPtr userParam,
			IntPtr streamHD,
			IntPtr data,
			int datalength);

		/// <summary>
		/// Message callback with an int flag, used by the playback and download stream calls.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void CallBackStreamMsgEventHandle(
			IntPtr userParam,
			IntPtr streamHD,
			int flag);

		/// <summary>
		/// Receives the user and node names as ANSI strings; every stream start call takes one.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate void CallBackStreamRobbedEventHandle(
			IntPtr userParam,
			IntPtr streamHD,
			[MarshalAs(UnmanagedType.LPStr)] String robUser,
			[MarshalAs(UnmanagedType.LPStr)] String robNode);

		/// <summary>
		/// Segment callback for NP_NET_QueryRecord2; it adds a segment type and a vod id to the
		/// path and time range that the plain variant gives.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate bool CallBack_OnListSegments2EventHandle(
			IntPtr userParam,
			IntPtr userHD,
			[MarshalAs(UnmanagedType.LPStr)] String avPath,
			[MarshalAs(UnmanagedType.LPStr)] String beginTime,
			[MarshalAs(UnmanagedType.LPStr)] String endTime,
			Int32 segType,
			Int32 vodID);

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		public delegate bool CallBack_OnListSegmentsEventHandle(
			IntPtr userParam,
			IntPtr userHD,
			[MarshalAs(UnmanagedType.LPStr)] String avPath,
			[MarshalAs(UnmanagedType.LPStr)] String beginTime,
			[MarshalAs(UnmanagedType.LPStr)] String endTime);
		#endregion
		#region DLL库

		/// <summary>
		/// These are relative paths; the loader resolves each library when one of its functions is
		/// first called.
		/// </summary>
		private const string PVGNetSDKDllName = "SDK\\PVG\\np_netsdk.dll";
		private const string PVGPlayDllName = "SDK\\PVG\\np_playsdk.dll";
		private const string PVGFileDllName = "SDK\\PVG\\np_filesdk.dll";

		#endregion

		#region PVG网络接口 NET_API
		/// <summary>
		/// Must succeed before NP_NET_Login; NP_NET_Cleanup is its counterpart.
		/// </summary>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_NET_Init();

		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_NET_Cleanup();

		/// <summary>
		/// On success the library writes the session handle into loginHD; the strings go as ANSI,
		/// the DllImport default.
		/// </summary>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_NET_Login(
			 ref IntPtr loginHD,
			 string IPAdress,
			 int port,
			 string userName,
			 string userPassword);

		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_NET_Logout(IntPtr loginHD);

		/// <summary>
		/// The platform code passes null for serName and 0 for count; the callback runs once per
		/// object and gets userParam back.
		/// </summary>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_NET_ListObjects(
			IntPtr loginHD,
			NetType type,
			String serName,
			Int32 count,
			CallBackGetListEventHandle objcallbackEvent,
			IntPtr userParam);

		/// <summary>
		/// Copies the value for key from objInfo into a caller-owned buffer of length bytes and
		/// reports the value length in reallength; the caller allocates and frees that buffer.
		/// </summary>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_NET_InfoParseKeyValue(
			[MarshalAs(UnmanagedType.LPStr)] String objInfo,
			[MarshalAs(UnmanagedType.LPStr)] String key,
			IntPtr valuebuf,
			int length,
			ref int reallength);

		/// <summary>
		/// Opens a live stream on path and returns its handle in streamHD; streamReal is passed
		/// through as an opaque pointer.
		/// </summary>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_NET_StartStream(
			IntPtr loginHD,
			ref IntPtr streamHD,
			[MarshalAs(UnmanagedType.LPStr)] String path,
			CallBackStreamAudioEventHandle callBackStreamaudioEvent,
			CallBackStreamRobbedEventHandle callBackStreamRobbedEvent,
			IntPtr streamReal);

		/// <summary>
		/// Takes the handle produced by NP_NET_StartStream.
		/// </summary>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_NET_StopStream(IntPtr streamHD);

		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_NET_StreamRequestIFrame(IntPtr streamHD);

		/// <summary>
		/// Segments come back through fnOnListSegment with the times as strings; QueryRecord2 is
		/// the same call with the richer callback.
		/// </summary>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_NET_QueryRecord( 
			IntPtr userHD, 
			String avPath, 
			Int32 vodType, 
			String beginTime, 
			String endTime,
			CallBack_OnListSegmentsEventHandle fnOnListSegment, 
			IntPtr userParam);

		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_NET_QueryRecord2( 
			IntPtr userHD, 
			String avPath, 
			Int32 vodType, 
			String beginTime, 
			String endTime,
			CallBack_OnListSegments2EventHandle fnOnListSegment, 
			IntPtr userParam);

		/// <summary>
		/// Returns the playback handle in streamHD; vodID is declared Int16 here but int in
		/// NP_NET_StartDownloadStream, so values for playback must fit in 16 bits.
		/// </summary>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_NET_StartPlaybackStream2(
			IntPtr userHD,
			ref IntPtr streamHD,
			[MarshalAs(UnmanagedType.LPStr)] String avPath,
			Int16 vodID,
			Int32 playMode,
			[MarshalAs(UnmanagedType.LPStr)] String beginTime,
			[MarshalAs(UnmanagedType.LPStr)] String endTime,
			CallBackStreamAudioEventHandle fnData,
			CallBackStreamRobbedEventHandle fnRobbed,
			CallBackStreamMsgEventHandle fnMsg,
			IntPtr  userParam);

		/// <summary>
		/// Takes the handle from NP_NET_StartPlaybackStream2.
		/// </summary>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_NET_StopPlaybackStream(IntPtr historystreamHD);

		/// <summary>
		/// Same shape as the playback start without playMode; it returns a download handle in
		/// streamHD.
		/// </summary>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_NET_StartDownloadStream(
			IntPtr userHD,
			ref IntPtr streamHD,
			[MarshalAs(UnmanagedType.LPStr)] String avPath,
			int vodID,
			[MarshalAs(UnmanagedType.LPStr)] String beginTime,
			[MarshalAs(UnmanagedType.LPStr)] String endTime,
			CallBackStreamAudioEventHandle fnData,
			CallBackStreamRobbedEventHandle fnRobbed,
			CallBackStreamMsgEventHandle fnMsg,
			IntPtr userParam);

		/*新增文件下载播放接口 2014-08-13*/
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_NET_GetDownloadStreamPos(IntPtr streamHD, ref int pos);

		/// <summary>
		/// The position is 64-bit here, while NP_NET_GetDownloadStreamPos reports an int.
		/// </summary>
		[DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_NET_SetPlaybackStreamPos(IntPtr streamHD, Int64 pos);
		#endregion

		#region PVG播放器接口 PLAY_API
		/// <summary>
		/// Counterpart of NP_PLAY_Cleanup; the platform login calls it without checking the result.
		/// </summary>
		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_PLAY_Init();

		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_PLAY_Cleanup();

		/// <summary>
		/// Creates a player and returns its handle in playHD; userparam is optional and defaults to
		/// 0 through the extern's declared default.
		/// </summary>
		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_PLAY_CreatePlayer(
			ref IntPtr playHD,
			IntPtr playcontrolHD,
			NPPlayStreamType streamType,
			CallBackOnrealDecodeDataEventHandle DecodeEvnet,
			int userparam=0);

		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_PLAY_ClearPlayBuffer(IntPtr playHD);

		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_PLAY_ReleasePlayer(IntPtr playHD);

		/// <summary>
		/// fileName is sent as an ANSI string, so characters outside the current code page are
		/// replaced during conversion.
		/// </summary>
		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_PLAY_CapturePicture(
			IntPtr playHD,
			[MarshalAs(UnmanagedType.LPStr)] String fileName);

		/// <summary>
		/// Feeds length raw bytes at data into the player named by playHD.
		/// </summary>
		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_PLAY_InputData( 
			IntPtr playHD,
			IntPtr data,
			int length);

		/// <summary>
		/// Writes the current Status into status through the ref parameter.
		/// </summary>
		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_PLAY_GetPlayStatus(
			IntPtr playHD,
			ref Status status);	

		/*新增文件下载播放接口 2014-08-13*/
		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_PLAY_SetPlayTimeSeg(IntPtr playHD, Int64 begintime, Int64 endtime);

		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_PLAY_SetPlayStatus( 
			IntPtr playHD,
			Status status);

		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_PLAY_SetPlayPos(
			IntPtr playHD,
			int pos);

		[DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_PLAY_SetPlaySpeed(
			IntPtr playHD,
			int speed);

		#endregion

		#region PVG文件接口 FILE_API
		/// <summary>
		/// Must succeed before the write calls; the platform login needs it to return zero.
		/// </summary>
		[DllImport(PVGFileDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_FILE_Init();

		[DllImport(PVGFileDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_FILE_Cleanup();

		/// <summary>
		/// On success writeHD receives the handle used by NP_FILE_WriteData and
		/// NP_FILE_CloseWritableFile.
		/// </summary>
		[DllImport(PVGFileDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_FILE_OpenWritbaleFile(
			[MarshalAs(UnmanagedType.LPStr)] String fileName,  ref IntPtr writeHD);

		[DllImport(PVGFileDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_FILE_WriteData(
			IntPtr writeHD,
			IntPtr data,
			int length);

		/// <summary>
		/// Takes the handle from NP_FILE_OpenWritbaleFile.
		/// </summary>
		[DllImport(PVGFileDllName, CallingConvention = CallingConvention.StdCall)]
		public static extern clsError.Net_Error NP_FILE_CloseWritableFile(IntPtr writeHD);
		#endregion
	}
    #endregion
}
