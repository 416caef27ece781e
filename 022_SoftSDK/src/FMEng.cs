/*
 * Declares bindings to fmeng.dll for extracting face features and matching them against a
 * registered set. Init writes an engine handle into its ref argument, every other call takes that
 * handle, and Uninit gives it back. Features are registered with AddInput under an id, compared
 * with MatchFeature, and the outcome is read with GetMatchResult.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public class FmEng
    {
        /// <summary>
        /// Each import binds by ordinal ("#1" to "#10") rather than by export name, so these
        /// ordinals must keep lining up with the DLL's export table.
        /// </summary>
        const string DllName = "fmeng.dll";
        //function
        //init module
        [DllImport(DllName, EntryPoint = "#1", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Init(ref IntPtr _hWnd);

        //uninit module
        [DllImport(DllName, EntryPoint = "#2", CallingConvention = CallingConvention.Cdecl)]
        public static extern int Uninit(IntPtr _hWnd);

        //extract feature
        [DllImport(DllName, EntryPoint = "#3", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ExtractFeature(IntPtr _hWnd, ref FranlzeEng.BITMAPINFOHEADER frameHeader, IntPtr frameData, ref FmEngFeature feature);

        [DllImport(DllName, EntryPoint = "#4", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetResultCountMax(IntPtr _hWnd, int count);

        [DllImport(DllName, EntryPoint = "#5", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetSimThreshold(IntPtr _hWnd, int threshold);

        [DllImport(DllName, EntryPoint = "#6", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AddInput(IntPtr _hWnd, ref FmEngFeature feature, long inputId);

        [DllImport(DllName, EntryPoint = "#7", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ClearAllInput(IntPtr _hWnd);

        [DllImport(DllName, EntryPoint = "#8", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MatchFeature(IntPtr _hWnd, ref FmEngFeature feature, long matchId);

        /// <summary>
        /// result is a raw pointer, so the caller allocates and frees that memory. resultCount is
        /// passed by reference, so its value goes in and the DLL's value comes back.
        /// </summary>
        [DllImport(DllName, EntryPoint = "#9", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetMatchResult(IntPtr _hWnd, long inputId, IntPtr result, ref Int32 resultCount);
        
        [DllImport(DllName, EntryPoint = "#10", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetFaceSizeMin(IntPtr _hWnd, int size);

        /// <summary>
        /// Pack only caps field alignment. With an IntPtr followed by an Int32, the struct is 8
        /// bytes in a 32-bit process and 16 bytes in a 64-bit one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 16)]
        public struct FmEngFeature
        {
            public IntPtr serialNumber;
            public Int32 featureLen;
        }

        /// <summary>
        /// The Int64 forces 8-byte alignment, so the struct is 16 bytes: matchId at offset 0,
        /// similarity at 8, then 4 bytes of padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct FmEngMatchResult
        {
            public Int64 matchId;
            public int similarity;
        }
    }
}
