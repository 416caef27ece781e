/*
 * Binds rtfgeng.dll, a face detection engine set up once through RtFgEngInitParam. Init writes a
 * handle back into its ref argument, and that handle goes to DoFd, GetFdFps and Uninit. DoFd
 * submits frames by an int id, and the callbacks in the init parameters receive a frame id of the
 * same kind.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public class FmRtfgeng
    {
        //param
        public enum RtFrEngBoundType
        {
            RTFG_BOUND_FACE,
            RTFG_BOUND_HEAD,
        }
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        };

        /// <summary>
        /// Delegates stored in RtFgEngInitParam are marshaled as native function pointers. Keep the
        /// delegate objects referenced until Uninit, because the runtime does not keep them alive
        /// for native callers.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void RtFgEng_DoFdCb(int frameId, IntPtr results, int resCount);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void RtFgEng_DropFrameCb(int frameId);

        /// <summary>
        /// No StructLayout is given, but C# structs default to sequential layout, so the field
        /// order here is the order native code reads.
        /// </summary>
        public struct RtFgEngInitParam
        {
            public FranlzeEng.BITMAPINFOHEADER frameInfo;
            public int faceWidthMin;
            public int faceCountMax;
            public int extractFeature;
            public RtFrEngBoundType resultBoundType;
            public RtFgEng_DoFdCb doFdCb;
            public RtFgEng_DropFrameCb dropFrameCb;
            public int blockMode;
        };
        /// <summary>
        /// feature is a raw pointer; reading its featureLen bytes needs Marshal.Copy or similar.
        /// </summary>
        public struct RtFgEngResult
        {
            public RECT bound;
            public IntPtr feature;
            public int featureLen;
        };

        const string DllName = "rtfgeng.dll";
        //function

        //init module
        [DllImport(DllName, EntryPoint = "#1", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Init(ref RtFgEngInitParam param, ref IntPtr _hWnd);

        //uninit module
        [DllImport(DllName, EntryPoint = "#2", CallingConvention = CallingConvention.Cdecl)]
        public static extern void Uninit(IntPtr _hWnd);

        [DllImport(DllName, EntryPoint = "#3", CallingConvention = CallingConvention.Cdecl)]
        public static extern int DoFd(IntPtr _hWnd, int frameId, IntPtr frameData);

        [DllImport(DllName, EntryPoint = "#4", CallingConvention = CallingConvention.Cdecl)]
        public static extern float GetFdFps(IntPtr _hWnd);

    }
}
