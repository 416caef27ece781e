/*
 * Exposes the native DllTracking.dll motion tracker to managed code through cdecl P/Invoke calls.
 * The IntPtr returned by CreatTracker is passed back as the first argument to the sizing,
 * parameter, init, detect and shutdown calls. RunDetect fills a caller-supplied MotionObjects
 * struct whose arrays all have a fixed length of ARRAY_LEN.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public class DLLTracking
    {
        /// <summary>
        /// Every ByValArray field marshals exactly this many ints, so the managed struct's size
        /// follows this value.
        /// </summary>
        public const int ARRAY_LEN = 100;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct MotionObjects
        {
            public int num;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = ARRAY_LEN)]
            public int[] id;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = ARRAY_LEN)]
            public int[] x_p1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = ARRAY_LEN)]
            public int[] y_p1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = ARRAY_LEN)]
            public int[] x_p2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = ARRAY_LEN)]
            public int[] y_p2;

            /// <summary>
            /// Gives each array exactly ARRAY_LEN elements, the length each ByValArray field is
            /// declared with, before the struct is passed to RunDetect.
            /// </summary>
            public void Init()
            {
                id = new int[ARRAY_LEN];
                x_p1 = new int[ARRAY_LEN];
                y_p1 = new int[ARRAY_LEN];
                x_p2 = new int[ARRAY_LEN];
                y_p2 = new int[ARRAY_LEN];
            }
        };
        
        private const string DllName = "DllTracking.dll";
        [DllImport(DLLTracking.DllName, EntryPoint = "CreatTracker", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr CreatTracker();
        
        [DllImport(DLLTracking.DllName, EntryPoint = "SetDstImgSize", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetDstImgSize(IntPtr pt, int w, int h);
        
        [DllImport(DLLTracking.DllName, EntryPoint = "SetTrackerParam", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetTrackerParam(IntPtr pt, int w, int h);
        
        [DllImport(DLLTracking.DllName, EntryPoint = "InitTracker", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr InitTracker(IntPtr pt, int tm);
        
        /// <summary>
        /// obs is passed by ref, so values the native side writes into it are marshalled back into
        /// the caller's struct when the call returns.
        /// </summary>
        [DllImport(DLLTracking.DllName, EntryPoint = "RunDetect", CallingConvention = CallingConvention.Cdecl)]
        public static extern int RunDetect(IntPtr detecter, IntPtr bitmapData, int width, int height, ref MotionObjects obs, IntPtr backgroundBitmapData);
        
        [DllImport(DLLTracking.DllName, EntryPoint = "ShutDown", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ShutDown(IntPtr detecter);
    }
}
