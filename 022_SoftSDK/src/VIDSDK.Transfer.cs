/*
 * Extends VIDSDK with imports that convert a video file to a target container on a transfer port,
 * reporting progress and completion through callbacks. A caller gets a port with
 * VID_Transfer_GetPort, may check the source with VID_Transfer_Check, registers the progress and
 * end callbacks, starts with VID_Transfer_Start, and can pause or stop. The port is then returned
 * through VID_Transfer_FreePort. Each callback receives an lPort and a pUserData pointer, matching
 * the arguments of its registration call.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK {
    public partial class VIDSDK {
        /// <summary>
        /// Values reach VID_Transfer_Start as plain ints; ORIGINAL sits at 1000, apart from the 0
        /// to 2 container codes.
        /// </summary>
        public enum TargetVideoType {
            AVI = 0,
            WMV = 1,
            FLV = 2,

            ORIGINAL = 1000,
        }
        /// <summary>视频转码回调函数</summary>
        public  delegate void VID_TRANS_ProgressChangeCallback(int lPort, int progress, IntPtr pUserData);
        /// <summary>
        /// The library calls these delegates from native code, so each instance passed to a
        /// Set...Callback import must stay referenced until the transfer ends and the port is
        /// freed; otherwise the garbage collector may reclaim it.
        /// </summary>
        public  delegate void VID_TRANS_FileEndCallback(int lPort, IntPtr pUserData);


        /// <summary>获取转码通道</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public  static extern bool VID_Transfer_GetPort(ref int lPort);
        /// <summary>释放转码通道</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public  static extern bool VID_Transfer_FreePort(int lPort);
        /// <summary>转码前监测文件是否可用</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public  static extern bool VID_Transfer_Check(String sFileName);
        /// <summary>设置转码进度监测回调</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public  static extern bool VID_Transfer_SetProgressChangeCallback(int lPort,
            VID_TRANS_ProgressChangeCallback callback, IntPtr pUserData);
        /// <summary>设置转码完成回调</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public  static extern bool VID_Transfer_SetFileEndCallback(int lPort,
            VID_TRANS_FileEndCallback callback, IntPtr pUserData);

        /// <summary>开始转码（渐进）
        /// startFrame         - 起始帧
        /// endFrame           - 结尾帧
        ///  常规调用方式
        ///  TargetVideoType type = TargetVideoType.WMV;
        ///  int lPort = -1;
        ///  VIDSDK.VID_Transfer_GetPort(ref lPort);
        ///  if ( VidSDK.VID_Transfer_Check( strVideoSource ) ) {
        ///     VIDSDK.VID_Transfer_Start(lPort, strVideoSource.c_str(), strVideoTarget.c_str(), type);
        ///  }
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public  static extern bool VID_Transfer_Start(int lPort, String sourceUrl, String targetUrl,
            TargetVideoType type, Int64 startFrame = -1, Int64 endFrame = -1);
        /// <summary>暂停或继续转码</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public  static extern bool VID_Transfer_Pause(int lPort, bool bPause);
        /// <summary>停止转码</summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public  static extern bool VID_Transfer_Stop(int lPort);
    }
}
