/*
 * Declares static P/Invoke entry points into the native YXDecoder library, keyed by a channel
 * index. Callers initialise with server credentials, start replay on a channel and control it with
 * VCR commands. They register frame and file-end callbacks and query the video's size, frame count
 * and rate. The channel is stopped before the library is released.
 */
using System;

using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public class YiXunSDK
    {
        /// <summary>
        /// The native side passes a pointer to the frame info, which the marshaler presents as a
        /// ref struct. Registered delegates must stay referenced for as long as the library may
        /// call them.
        /// </summary>
        public delegate int YiXun_CallBack(int channelIndex, IntPtr ptDataBuffer, int dataSize, ref YiXun_FRAME_INFO pFrameInfo);
        public delegate int YiXun_FileEndCallBack(ref int endFrame);

        /// <summary>
        /// The path is absolute, so the DLL search order is not used and the file must exist at
        /// exactly this location.
        /// </summary>
        private const string DllName = @"C:\WINDOWS\system32\YXDecoder.dll";

        /// <summary>
        /// Only this import sets Cdecl; every other one uses the DllImport default. Strings are
        /// marshaled as ANSI.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "InitSDKYX")]
        public static extern int InitSDKYX(string loginName, string MD5Password, string ServerIP, int ServerPort);
        [DllImport(DllName, EntryPoint = "ReplayOneChannelYX")]
        public static extern int ReplayOneChannelYX(string loginName, string MD5Password, string ServerIP, int ServerPort, int RecordType, string RecordFileName, IntPtr DrawWindowHandle, int dwChannelIndex, string cameraID, int m_sizeM);
        [DllImport(DllName, EntryPoint = "SetFrameCallBackYX")]
        public static extern int SetFrameCallBackYX(YiXun_CallBack callBack);
        [DllImport(DllName, EntryPoint = "RePlayVCRYX")]
        public static extern int RePlayVCRYX(int dwChannelIndex, int VCRCommand, int AnnexCommand);
        [DllImport(DllName, EntryPoint = "StopReplayYX")]
        public static extern int StopReplayYX(int dwChannelIndex);
        [DllImport(DllName, EntryPoint = "ReleaseSDKYX")]
        public static extern int ReleaseSDKYX();
        /// <summary>
        /// Reports its five values through ref ints that the native side writes. The int result is
        /// returned separately.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetVideoInfoYX")]
        public static extern int GetVideoInfoYX(int dwChannelIndex, ref int nTotalFrames, ref int nTotalTimes, ref int nWidth, ref int nHeight, ref int nFrameRate);
        [DllImport(DllName, EntryPoint = "SetFileEndCallBackYX")]
        public static extern int SetFileEndCallBackYX(int dwChannelIndex, YiXun_FileEndCallBack fileEndCallBack);
        [DllImport(DllName, EntryPoint = "ReplayCutPicYX")]
        public static extern int ReplayCutPicYX(int dwChannelIndex);

        /// <summary>
        /// Five sequential 4-byte ints that must match the native layout behind the ref parameter
        /// of YiXun_CallBack.
        /// </summary>
        public struct YiXun_FRAME_INFO
        {
            public int nWidth;                  // Width
            public int nHeight;                 // Height
            public int nStamp;                  // Relative time stamp in milliseconds for audio and video, 0xffff means unable to decode audio
            public int nType;                   // See appendix definition
            public int nFrameRate;              // Valid when nType = video
        }
    }
}
