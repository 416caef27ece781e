/*
 * P/Invoke bindings for three native libraries: networking (login, object listing, live, playback
 * and download streams, record queries), playback (players, data input, status, position, speed,
 * snapshots) and file writing. Every import uses stdcall and the default ANSI string marshaling.
 * Each one returns the native int code as clsError.Net_Error, except NP_PLAY_Init, which returns
 * nothing. Handles come back through ref IntPtr parameters and are passed as IntPtr to later
 * calls. The callback delegates, enums and structs these calls use are nested here.
 */
using System;
using System.Runtime.InteropServices;
namespace Soft.SDK
{
    /// <summary>
    /// np_netsdk.dll np_playsdk.dll np_filesdk.dll
    /// </summary>
    public class PVG671PlaySDK
    {
        /// <summary>
        /// Decode callback for NP_PLAY_CreatePlayer. It receives the player handle, a buffer
        /// pointer with its length and a raw frame-info pointer. The delegate instance must stay
        /// referenced for as long as native code may call it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void CallBackOnrealDecodeDataEventHandle(IntPtr playHD, IntPtr buf, int len, IntPtr fInfo, IntPtr userParam);
        
        /// <summary>
        /// Data callback (fnData) for the live, playback and download stream calls. data is a raw
        /// pointer to datalength bytes.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void CallBackStreamAudioEventHandle(IntPtr userParam, IntPtr streamHD, IntPtr data, int datalength);
        
        /// <summary>
        /// Passed with the data callback to the stream calls. The two strings are marshaled from
        /// ANSI.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void CallBackStreamRobbedEventHandle(IntPtr userParam, IntPtr streamHD, string robUser, string robNode);
        
        /// <summary>
        /// Message callback for the playback and download streams. It carries a bare int flag whose
        /// values are not defined here.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void CallBackStreamMsgEventHandle(IntPtr userParam, IntPtr streamHD, int flag);
        
        /// <summary>
        /// Invoked per object by NP_NET_ListObjects. The bool return is marshaled as a 4-byte Win32
        /// BOOL, and objInfo is key/value text that NP_NET_InfoParseKeyValue can read.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate bool CallBackGetListEventHandle(IntPtr userParam, IntPtr userHD, NetType objType, string objName, string objInfo);

        /// <summary>
        /// Segment callback for NP_NET_QueryRecord. Times arrive as strings.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate bool CallBack_OnListSegmentsEventHandle(IntPtr userParam, IntPtr userHD, string avPath, string beginTime, string endTime);

        /// <summary>
        /// Segment callback for NP_NET_QueryRecord2. It adds a segment type and a vodID to the
        /// first form.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate bool CallBack_OnListSegments2EventHandle(IntPtr userParam, IntPtr userHD, string avPath, string beginTime, string endTime, int segType, int vodID);

        /// <summary>
        /// Relative paths. The loader resolves each DLL when its first import is called, and a
        /// missing file shows up then as DllNotFoundException.
        /// </summary>
        private const string PVGNetSDKDllName = "SDK\\PVG\\np_netsdk.dll";
        private const string PVGPlayDllName = "SDK\\PVG\\np_playsdk.dll";
        private const string PVGFileDllName = "SDK\\PVG\\np_filesdk.dll";

        /// <summary>
        /// EntryPoint strings must match the DLL's export names exactly; a mismatch shows up as
        /// EntryPointNotFoundException on the first call.
        /// </summary>
        [DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_NET_Init")]
        public static extern clsError.Net_Error NP_NET_Init();

        [DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_NET_Cleanup")]
        public static extern clsError.Net_Error NP_NET_Cleanup();

        /// <summary>
        /// loginHD receives the session handle that ListObjects, the stream and query calls, and
        /// Logout take.
        /// </summary>
        [DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_NET_Login")]
        public static extern clsError.Net_Error NP_NET_Login(ref IntPtr loginHD, string IPAdress, int port, string userName, string userPassword);

        [DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_NET_Logout")]
        public static extern clsError.Net_Error NP_NET_Logout(IntPtr loginHD);

        /// <summary>
        /// PVG671PlatformInfo passes a null serName and a count of 0, with one delegate per call.
        /// </summary>
        [DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_NET_ListObjects")]
        public static extern clsError.Net_Error NP_NET_ListObjects(IntPtr loginHD, NetType type, string serName, int count, CallBackGetListEventHandle objcallbackEvent, IntPtr userParam);

        /// <summary>
        /// The value for key is written into valuebuf, which holds length bytes, and reallength is
        /// set by ref. Callers here use 1024-byte buffers read as ANSI strings.
        /// </summary>
        [DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_NET_InfoParseKeyValue")]
        public static extern clsError.Net_Error NP_NET_InfoParseKeyValue(string objInfo, string key, IntPtr valuebuf, int length, ref int reallength);

        /// <summary>
        /// streamHD receives the live stream handle. The final IntPtr is passed through unchanged.
        /// </summary>
        [DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_NET_StartStream")]
        public static extern clsError.Net_Error NP_NET_StartStream(IntPtr loginHD, ref IntPtr streamHD, string path, CallBackStreamAudioEventHandle callBackStreamaudioEvent, CallBackStreamRobbedEventHandle callBackStreamRobbedEvent, IntPtr streamReal);

        [DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_NET_StopStream")]
        public static extern clsError.Net_Error NP_NET_StopStream(IntPtr streamHD);

        [DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_NET_StreamRequestIFrame")]
        public static extern clsError.Net_Error NP_NET_StreamRequestIFrame(IntPtr streamHD);

        [DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_NET_QueryRecord")]
        public static extern clsError.Net_Error NP_NET_QueryRecord(IntPtr userHD, string avPath, int vodType, string beginTime, string endTime, CallBack_OnListSegmentsEventHandle fnOnListSegment, IntPtr userParam);

        [DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_NET_QueryRecord2")]
        public static extern clsError.Net_Error NP_NET_QueryRecord2(IntPtr userHD, string avPath, int vodType, string beginTime, string endTime, CallBack_OnListSegments2EventHandle fnOnListSegment, IntPtr userParam);

        /// <summary>
        /// vodID is a 16-bit value here but a 32-bit int in NP_NET_StartDownloadStream. streamHD
        /// receives the playback handle.
        /// </summary>
        [DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_NET_StartPlaybackStream2")]
        public static extern clsError.Net_Error NP_NET_StartPlaybackStream2(IntPtr userHD, ref IntPtr streamHD, string avPath, Int16 vodID, int playMode, string beginTime, string endTime, CallBackStreamAudioEventHandle fnData, CallBackStreamRobbedEventHandle fnRobbed, CallBackStreamMsgEventHandle fnMsg, IntPtr userParam);

        [DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_NET_StopPlaybackStream")]
        public static extern clsError.Net_Error NP_NET_StopPlaybackStream(IntPtr historystreamHD);

        /// <summary>
        /// streamHD receives the download handle. Its progress is read with
        /// NP_NET_GetDownloadStreamPos.
        /// </summary>
        [DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_NET_StartDownloadStream")]
        public static extern clsError.Net_Error NP_NET_StartDownloadStream(IntPtr userHD, ref IntPtr streamHD, string avPath, int vodID, string beginTime, string endTime, CallBackStreamAudioEventHandle fnData, CallBackStreamRobbedEventHandle fnRobbed, CallBackStreamMsgEventHandle fnMsg, IntPtr userParam);

        /// <summary>
        /// pos comes back by ref as a 32-bit int, while NP_NET_SetPlaybackStreamPos takes a 64-bit
        /// position.
        /// </summary>
        [DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_NET_GetDownloadStreamPos")]
        public static extern clsError.Net_Error NP_NET_GetDownloadStreamPos(IntPtr streamHD, ref int  pos);

        [DllImport(PVGNetSDKDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_NET_SetPlaybackStreamPos")]
        public static extern clsError.Net_Error NP_NET_SetPlaybackStreamPos(IntPtr streamHD, Int64 pos);

        /// <summary>
        /// Declared void, so callers get no error code from it.
        /// </summary>
        [DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_PLAY_Init")]
        public static extern void NP_PLAY_Init();

        [DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_PLAY_Cleanup")]
        public static extern clsError.Net_Error NP_PLAY_Cleanup();

        /// <summary>
        /// playHD receives the player. userparam is an int that defaults to 0, unlike the IntPtr
        /// user parameters elsewhere.
        /// </summary>
        [DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_PLAY_CreatePlayer")]
        public static extern clsError.Net_Error NP_PLAY_CreatePlayer(ref IntPtr playHD, IntPtr playcontrolHD, NPPlayStreamType streamType, CallBackOnrealDecodeDataEventHandle DecodeEvnet ,int userparam=0);

        [DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_PLAY_ClearPlayBuffer")]
        public static extern clsError.Net_Error NP_PLAY_ClearPlayBuffer(IntPtr playHD);

        [DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_PLAY_ReleasePlayer")]
        public static extern clsError.Net_Error NP_PLAY_ReleasePlayer(IntPtr playHD);

        [DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_PLAY_CapturePicture")]
        public static extern clsError.Net_Error NP_PLAY_CapturePicture(IntPtr playHD, string fileName);

        /// <summary>
        /// data is a raw pointer to length bytes.
        /// </summary>
        [DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_PLAY_InputData")]
        public static extern clsError.Net_Error NP_PLAY_InputData(IntPtr playHD, IntPtr data, int length);

        /// <summary>
        /// status is filled by ref with one of the Status values.
        /// </summary>
        [DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_PLAY_GetPlayStatus")]
        public static extern clsError.Net_Error NP_PLAY_GetPlayStatus(IntPtr playHD, ref Status status);

        /// <summary>
        /// Begin and end are 64-bit values.
        /// </summary>
        [DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_PLAY_SetPlayTimeSeg")]
        public static extern clsError.Net_Error NP_PLAY_SetPlayTimeSeg(IntPtr playHD, Int64 begintime, Int64 endtime);

        [DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_PLAY_SetPlayStatus")]
        public static extern clsError.Net_Error NP_PLAY_SetPlayStatus(IntPtr playHD, Status status);

        [DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_PLAY_SetPlayPos")]
        public static extern clsError.Net_Error NP_PLAY_SetPlayPos(IntPtr playHD, int pos);

        [DllImport(PVGPlayDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_PLAY_SetPlaySpeed")]
        public static extern clsError.Net_Error NP_PLAY_SetPlaySpeed(IntPtr playHD, int speed);

        [DllImport(PVGFileDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_FILE_Init")]
        public static extern clsError.Net_Error NP_FILE_Init();

        [DllImport(PVGFileDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_FILE_Cleanup")]
        public static extern clsError.Net_Error NP_FILE_Cleanup();

        /// <summary>
        /// writeHD receives the handle that NP_FILE_WriteData and NP_FILE_CloseWritableFile then
        /// take.
        /// </summary>
        [DllImport(PVGFileDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_FILE_OpenWritbaleFile")]
        public static extern clsError.Net_Error NP_FILE_OpenWritbaleFile(string fileName, ref IntPtr writeHD);

        [DllImport(PVGFileDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_FILE_WriteData")]
        public static extern clsError.Net_Error NP_FILE_WriteData(IntPtr writeHD, IntPtr data, int length);

        [DllImport(PVGFileDllName, CallingConvention = CallingConvention.StdCall, EntryPoint = "NP_FILE_CloseWritableFile")]
        public static extern clsError.Net_Error NP_FILE_CloseWritableFile(IntPtr writeHD);

        /// <summary>
        /// Each non-zero value is a single bit (1, 2, 4, 16 and so on). PVG671PlatformInfo lists
        /// SERVER and CAMERA in separate calls.
        /// </summary>
        public enum NetType : int
        {
            NPNET_TYPE_UNKNOWN = 0,
            NPNET_TYPE_SERVER = 1,
            NPNET_TYPE_GATEWAY = 2,
            NPNET_TYPE_DEVICE = 4,
            NPNET_TYPE_CAMERA = 16,
            NPNET_TYPE_MONITOR = 32,
            NPNET_TYPE_AUDIO = 64,
            NPNET_TYPE_TRUNKIN = 256,
            NPNET_TYPE_TRUNKOUT = 512,
            NPNET_TYPE_ALARMIN = 4096,
            NPNET_TYPE_ALARMOUT = 8192,
        }

        /// <summary>
        /// Wraps a single private 32-bit field (4 bytes) and exposes no member to read it. It is
        /// used as a handle slot in the structs below.
        /// </summary>
        public struct UserHandle
        {
            private Int32 handle;
        }

        /// <summary>
        /// Four 32-bit fields in declaration order, 16 bytes under the default sequential layout.
        /// pts is unsigned.
        /// </summary>
        public struct NPPlayFrameInfo
        {
            public int width;
            public int height;
            public int type;
            public UInt32 pts;
        }

        public enum NPPlayOSDType : int
        {
            NPPLAY_OSD_TEXT = 0,
            NPPLAY_OSD_LINE = 1,
            NPPLAY_OSD_RECT = 2,
            NPPLAY_OSD_TIME = 3,
            NPPLAY_OSD_LOCAL_TIME = 4,
        }

        /// <summary>
        /// Passed as streamType to NP_PLAY_CreatePlayer.
        /// </summary>
        public enum NPPlayStreamType : int
        {
            NPPLAY_STREAMTYPE_REALSTREAM = 0,
            NPPLAY_STREAMTYPE_NONREALSTREAM = 1,
        }

        /// <summary>
        /// Holds two strings.
        /// </summary>
        public struct Monitor
        {
            public string name;
            public string title;
        }
        /// <summary>
        /// Pairs a handle with its OSD type.
        /// </summary>
        public struct OSD
        {
            public UserHandle hd;
            public NPPlayOSDType type;
        }
        /// <summary>
        /// Holds List and Dictionary fields. These are reference types, so they are null in
        /// default(RealStream), and copying the struct shares rather than duplicates them. This
        /// also keeps the struct from being blittable for native calls.
        /// </summary>
        public struct RealStream
        {
            public UserHandle realEventHd;
            public UserHandle realTransferHd;
            public UserHandle realLiveHd;
            public UserHandle realPlayerHd;
            public UserHandle realZoomHd;
            public bool isSeverRecoding;
            public bool isLocalRecoding;
            public IntPtr hwnd;
            public IntPtr hwndZoom;
            public string simpleName;
            public string name;
            public string title;
            public string path;
            public int level;
            public string target;
            public string addr;
            public string host;
            public int avType;
            public int isRecording;
            public int motionDetected;
            public int status;
            public int videoLost;
            public UserHandle hItem;
            public System.Collections.Generic.List<OSD> osdHd;
            /// <summary>
            /// SaveFile is a struct, so assigning it copies its fields by value.
            /// </summary>
            public SaveFile saveFile;
            public System.Collections.Generic.Dictionary<int, bool> osd_id_status;
        }
        public struct SaveFile
        {
            public UserHandle writeHd;
            public UserHandle playbackHd;
            public string file;
            public IntPtr hwnd;
        }
        /// <summary>
        /// Read by NP_PLAY_GetPlayStatus and written by NP_PLAY_SetPlayStatus.
        /// </summary>
        public enum Status : int
        {
            NPPLAY_STATUS_PAUSE = 0,
            NPPLAY_STATUS_RUN = 1,
            NPPLAY_STATUS_STEP = 2
        }
    }
}
