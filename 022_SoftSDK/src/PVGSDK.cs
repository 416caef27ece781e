/*
 * Declares static P/Invoke entry points into three native libraries, grouped by prefix: NP_NET_
 * calls for login, object listing, record queries and live, playback and download streams;
 * NP_PLAY_ calls for a player that is fed raw data, controlled and captured; and NP_FILE_ calls
 * for writing data to a file. Integer handles come back through out or ref parameters and are
 * passed to the later calls of the same family. Native code reports back through the stdcall
 * delegates declared at the end. ExistSdk lets callers check that all three libraries are present
 * before any import is touched.
 */
namespace Soft.SDK
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;

    public class PVGSDK
    {
        /// <summary>
        /// These relative paths match the DllImport attributes below, and ExistSdk resolves them
        /// against the application base directory.
        /// </summary>
        private const string NETSDK = @"PlatSDK\PVGCOM\np_netsdk.dll";
        private const string PLAYSDK = @"PlatSDK\PVGCOM\np_playsdk.dll";
        private const string FILESDK = @"PlatSDK\PVGCOM\np_filesdk.dll";

        /// <summary>
        /// All imports are StdCall, and because no CharSet is set, every string argument is
        /// marshalled as an ANSI string.
        /// </summary>
        [DllImport(@"PlatSDK\PVGCOM\np_filesdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_FILE_CloseWritableFile(int writeHd);
        [DllImport(@"PlatSDK\PVGCOM\np_filesdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_FILE_Cleanup();
        [DllImport(@"PlatSDK\PVGCOM\np_filesdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_FILE_Init();
        /// <summary>
        /// The handle written to writeHd is the one NP_FILE_WriteData and NP_FILE_CloseWritableFile
        /// take.
        /// </summary>
        [DllImport(@"PlatSDK\PVGCOM\np_filesdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_FILE_OpenWritbaleFile(string fileName, out int writeHd);
        /// <summary>
        /// data is a raw unmanaged pointer, so a managed buffer must be pinned or copied to
        /// unmanaged memory for the call; length gives its size.
        /// </summary>
        [DllImport(@"PlatSDK\PVGCOM\np_filesdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_FILE_WriteData(int writeHd, IntPtr data, int length);
        /// <summary>
        /// Returns true only when all three library files exist. File.Exists returns false rather
        /// than throwing for a missing or inaccessible path, so an unreadable folder also reads as
        /// absent.
        /// </summary>
        public static bool ExistSdk()
        {
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string path = Path.Combine(baseDirectory, NETSDK);
            return (File.Exists(path) && File.Exists(Path.Combine(baseDirectory, PLAYSDK)) && File.Exists(Path.Combine(baseDirectory, FILESDK)));
        }
        [DllImport(@"PlatSDK\PVGCOM\np_playsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_PLAY_CapturePicture(int playHd, string fileName);
        [DllImport(@"PlatSDK\PVGCOM\np_playsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_PLAY_Cleanup();
        [DllImport(@"PlatSDK\PVGCOM\np_playsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_PLAY_ClearPlayBuffer(int playHd);
        /// <summary>
        /// playHd comes back through out. The player calls fnOnDecoder with userParam as its last
        /// argument, so that delegate instance must stay referenced while the player exists, or the
        /// garbage collector may reclaim it while native code still holds its pointer.
        /// </summary>
        [DllImport(@"PlatSDK\PVGCOM\np_playsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_PLAY_CreatePlayer(out int playHd, int hwnd, NpPlayStreamType streamType, VideoDecodeDataCallBack fnOnDecoder, IntPtr userParam);
        [DllImport(@"PlatSDK\PVGCOM\np_playsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_PLAY_Init();
        [DllImport(@"PlatSDK\PVGCOM\np_playsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_PLAY_InputData(int playHd, IntPtr data, int length);
        /// <summary>
        /// cmd selects the operation, and inParam and outParam are unsigned 32-bit values whose
        /// meaning depends on cmd.
        /// </summary>
        [DllImport(@"PlatSDK\PVGCOM\np_playsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_PLAY_PlayControl(int playHd, NpPlayControl cmd, uint inParam, out uint outParam);
        [DllImport(@"PlatSDK\PVGCOM\np_playsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_PLAY_ReleasePlayer(int playHd);
        /// <summary>
        /// begintime and endtime are 64-bit integers, matching the long positions used by the
        /// NP_NET playback position calls.
        /// </summary>
        [DllImport(@"PlatSDK\PVGCOM\np_playsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_PLAY_SetPlayTimeSeg(int playHd, long begintime, long endtime);

        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_NET_Cleanup();
        /// <summary>
        /// buf must be created with a capacity of at least bufLen characters, since native code
        /// writes into it. realLen is passed by ref, so it must be initialised before the call.
        /// </summary>
        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_NET_GetCameraStatus(int loginHd, string ojbName, [In, Out] StringBuilder buf, int bufLen, ref int realLen);
        /// <summary>
        /// This call returns a plain int instead of PvgError, as NP_NET_Logout does, so callers
        /// compare raw codes. pos is a 32-bit int here, while the playback position calls use long.
        /// </summary>
        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern int NP_NET_GetDownloadStreamPos(int streamHd, ref int pos);
        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_NET_GetPlaybackStreamExpPos(int streamHd, ref long pos);
        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_NET_GetPlaybackStreamPos(int streamHd, ref long pos);
        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_NET_Init();
        /// <summary>
        /// callBack is invoked through a stdcall pointer, and its bool return is marshalled as a
        /// 4-byte Win32 BOOL. The delegate must outlive every native call to it.
        /// </summary>
        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_NET_ListObjects(int loginHd, NpNetType type, string serName, int count, ListObjectsCallBack callBack, IntPtr userParam);
        /// <summary>
        /// loginHd is ref rather than out, so the caller must assign it first. The handle it
        /// receives is what the other NP_NET calls take as loginHd.
        /// </summary>
        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_NET_Login(ref int loginHd, string ip, int port, string userName, string userPassword);
        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern int NP_NET_Logout(int loginHd);
        /// <summary>
        /// The two QueryRecord variants take the same arguments and differ only in their callback:
        /// ListSegments2CallBack also receives segType and vodId.
        /// </summary>
        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_NET_QueryRecord(int userHd, string avPath, int vodType, string beginTime, string endTime, ListSegmentsCallBack fnOnListSegment, IntPtr userParam);
        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_NET_QueryRecord2(int userHd, string avPath, int vodType, string beginTime, string endTime, ListSegments2CallBack fnOnListSegment, IntPtr userParam);
        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_NET_SetPlaybackStreamPos(int playbackHd, long pos);
        /// <summary>
        /// The download and both playback starters share the data, robbed and message callbacks.
        /// All three delegates must stay referenced until the matching Stop call, or the garbage
        /// collector may reclaim them under native code.
        /// </summary>
        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_NET_StartDownloadStream(int userHd, out int streamHd, string avPath, int vodId, string beginTime, string endTime, StreamDataCallBack fnData, StreamRobbedCallBack fnRobbed, StreamMsgCallBack fnMsg, IntPtr userParam);
        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_NET_StartPlaybackStream(int loginHd, out int playbackHd, string avPath, int vodType, string beginTime, string endTime, StreamDataCallBack fnSliceCbFun, StreamRobbedCallBack fnRobbed, StreamMsgCallBack fnMsg, IntPtr userParam);
        /// <summary>
        /// Unlike StartPlaybackStream, vodType is uint here and playMode is an extra argument.
        /// </summary>
        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_NET_StartPlaybackStream2(int loginHd, out int playbackHd, string avPath, uint vodType, int playMode, string beginTime, string endTime, StreamDataCallBack fnData, StreamRobbedCallBack fnRobbed, StreamMsgCallBack fnMsg, IntPtr userParam);
        /// <summary>
        /// Live streams take no message callback, and the last IntPtr is handed to native code
        /// unchanged.
        /// </summary>
        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_NET_StartStream(int loginHd, out int streamHd, string path, StreamDataCallBack callBackStreamaudioEvent, StreamRobbedCallBack callBackStreamRobbedEvent, IntPtr streamReal);
        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_NET_StopDownloadStream(int streamHd);
        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_NET_StopPlaybackStream(int playbackHd);
        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_NET_StopStream(int streamHd);
        [DllImport(@"PlatSDK\PVGCOM\np_netsdk.dll", CallingConvention=CallingConvention.StdCall)]
        public static extern PvgError NP_NET_StreamRequestIFrame(int streamHd);
        #region 委托定义

        /// <summary>
        /// The list callbacks return bool, marshalled as a 4-byte BOOL, while the stream callbacks
        /// return nothing.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate bool ListObjectsCallBack(IntPtr userParam, int userHd, NpNetType objType, string objName, string objInfo);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate bool ListSegments2CallBack(IntPtr userParam, int userHd, string avPath, string beginTime, string endTime, int segType, int vodId);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate bool ListSegmentsCallBack(IntPtr userParam, int userHd, string avPath, string beginTime, string endTime);

        /// <summary>
        /// data is an unmanaged pointer; copy datalength bytes with Marshal.Copy to keep them in
        /// managed memory.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void StreamDataCallBack(IntPtr userParam, int streamHd, IntPtr data, int datalength);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void StreamMsgCallBack(IntPtr userParam, int streamHd, int flag);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void StreamRobbedCallBack(IntPtr userParam, int streamHd, string robUser, string robNode);

        /// <summary>
        /// Parameter order differs from the stream callbacks: the handle comes first and userParam
        /// last.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void VideoDecodeDataCallBack(int playHd, IntPtr buf, int len, IntPtr fInfo, IntPtr userParam);

        #endregion
    }
}
