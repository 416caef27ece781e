/*
 * Binds HikVisionSDK.dll in two groups. The HikVision functions address a capture card by board
 * and channel number for preview, on-screen display, overlay, snapshot saving and signal checks.
 * The HikMatrix functions share one opaque handle from HikMatrixCreate. That handle is passed
 * first to every matrix call and last to HikMatrixDestroy, and those calls open decode and display
 * channels, route decoded video to monitor regions and feed stream data. No import sets a calling
 * convention, so all of them use the platform default, which is StdCall on 32-bit Windows.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public class HikVision
    {
        /// <summary>
        /// Managed method names may differ from the exports. The EntryPoint strings, with their
        /// exact spelling and case, are what must match the DLL.
        /// </summary>
        const string DllName = "HikVisionSDK.dll";
        //函数声明
        [DllImport(DllName, EntryPoint = "HikVisionInitAllDSP")]
        public static extern bool HikVisionInitAll();

        [DllImport(DllName, EntryPoint = "HikVisionEnvironmentInit")]
        public static extern int HikVisionEnvironmentInit();

        [DllImport(DllName, EntryPoint = "HikVisionDeInitAllDSP")]
        public static extern bool HikVisionDeInitAll();

        /// <summary>
        /// Win32Rect is passed by value. Each bool argument is marshaled as a 4-byte Win32 BOOL by
        /// default.
        /// </summary>
        [DllImport(DllName, EntryPoint = "HikVisionStartPreview")]
        public static extern bool HikVisionStartPreview(
            int board,
            int channel,
            IntPtr wnd,
            Win32Rect rc,
            bool overlay,
            UInt32 videoFormat,
            UInt32 frmaeRate);

        [DllImport(DllName, EntryPoint = "HikVisionStopPreview")]
        public static extern bool HikVisionStopPreview(int board, int channel);

        /// <summary>
        /// Passed to native code as a function pointer. Hold a reference to the delegate until
        /// HikVisionStopRigisterDrawFun is called, because the runtime does not keep it alive and a
        /// collected delegate cannot be called back. context is an int, so it cannot carry a 64-bit
        /// pointer.
        /// </summary>
        public delegate void DrawFun(int channel, IntPtr hdc, int context);

        [DllImport(DllName, EntryPoint = "HikVisionRegisterDrawFun")]
        public static extern bool HikVisionRegisterDrawFun(
            int board,
            int channel,
            DrawFun drawfun,
            int context);

        [DllImport(DllName, EntryPoint = "HikVisionStopRigisterDrawFun")]
        public static extern bool HikVisionStopRigisterDrawFun(int board, int channel);

        [DllImport(DllName, EntryPoint = "HikVisionRestoreOverlay")]
        public static extern bool HikVisionRestoreOverlay();

        [DllImport(DllName, EntryPoint = "HikVisionSetOsd")]
        public static extern bool HikVisionSetOsd(int board, int channel, bool enable);

        /// <summary>
        /// No CharSet is set, so string arguments here and in HIkVisionSaveImage are marshaled as
        /// ANSI.
        /// </summary>
        [DllImport(DllName, EntryPoint = "HikVisionSetLanguage")]
        public static extern void HikVisionSetLanguage(string lang);

        /// <summary>
        /// A StringBuilder is marshaled as a buffer that native code can read and write in place.
        /// Its Capacity sets the buffer size.
        /// </summary>
        [DllImport(DllName, EntryPoint = "HikVisionSetOsdDisplayMode")]
        public static extern bool HikVisionSetOsdDisplayMode(int board, int channel, StringBuilder channelName);

        [DllImport(DllName, EntryPoint = "HIkVisionSaveImage")]
        public static extern bool HIkVisionSaveImage(
            int board,
            int channel,
            string path);

        [DllImport(DllName, EntryPoint = "HikVisionSetOverlayColorKey")]
        public static extern bool HikVisionSetOverlayColorKey(
            int r,
            int g,
            int b);

        [DllImport(DllName, EntryPoint = "HikVisionSetPreviewOverlayMode")]
        public static extern bool HikVisionSetPreviewOverlayMode(bool overlay);

        [DllImport(DllName, EntryPoint = "HikVisionCheckSignal")]
        public static extern bool HikVisionCheckSignal(int board, int channel);


        /// <summary>
        /// The returned handle is the first argument of every HikMatrix call below and is released
        /// with HikMatrixDestroy.
        /// </summary>
        [DllImport(DllName, EntryPoint = "HikMatrixCreate")]
        public static extern IntPtr HikMatrixCreate();

        [DllImport(DllName, EntryPoint = "HikMatrixDestroy")]
        public static extern void HikMatrixDestroy(IntPtr handle);

        [DllImport(DllName, EntryPoint = "HikMatrixEnvironmentInit")]
        public static extern bool HikMatrixEnvironmentInit(IntPtr handle, bool device, bool directDraw, IntPtr directDrawWin, int color, bool overlay);

        [DllImport(DllName, EntryPoint = "HikMatrixEnvironmentRelease")]
        public static extern bool HikMatrixEnvironmentRelease(IntPtr handle, bool overlay, bool device, bool directDraw);

        /// <summary>
        /// Both counts are passed by reference, so after the call they hold whatever values the DLL
        /// wrote.
        /// </summary>
        [DllImport(DllName, EntryPoint = "HikMatrixOpenChannels")]
        public static extern bool HikMatrixOpenChannels(IntPtr handle, ref int totalDecodeCount, ref int displayChannel);

        [DllImport(DllName, EntryPoint = "HikMatrixCloseChannels")]
        public static extern bool HikMatrixCloseChannels(IntPtr handle);

        [DllImport(DllName, EntryPoint = "HikMatrixSetMonitorRegion")]
        public static extern void HikMatrixSetMonitorRegion(IntPtr handle, int displayChannel, int splitCount, VideoStandard standard);

        [DllImport(DllName, EntryPoint = "HikMatrixDecodeVideoToMonitor")]
        public static extern void HikMatrixDecodeVideoToMonitor(IntPtr handle, int decodechannel, int decodePort, int displayChannel, int monitorRegion);

        /// <summary>
        /// buffer is a raw pointer, so the caller keeps that memory valid for the call and gives
        /// its byte length. The same holds for HikMatrixDecodeInputData.
        /// </summary>
        [DllImport(DllName, EntryPoint = "HikMatrixDecodeStreamPlay")]
        public static extern bool HikMatrixDecodeStreamPlay(IntPtr handle, int decodeChannel, IntPtr buffer, int length);
        
        [DllImport(DllName, EntryPoint = "HikMatrixDecodeInputData")]
        public static extern void HikMatrixDecodeInputData(IntPtr handle, int decodeChannel, IntPtr buffer, int size, int type);

        [DllImport(DllName, EntryPoint = "HikMatrixDecodeStreamClose")]
        public static extern bool HikMatrixDecodeStreamClose(IntPtr handle, int decodeChannel);
    }
}
