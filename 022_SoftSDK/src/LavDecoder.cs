/*
 * Binds LavDecoder.dll, a decoder driven by callbacks. LavDec_Open takes a file path as a raw
 * pointer, two callbacks and a user pointer, and returns an int handle. That handle is used by
 * play, stop and the frame-count and time queries. Decoded frames arrive as native pointers, which
 * LavDecFrame.FromIntPtr copies into a managed struct.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public class LavDecoder
    {
        /// <summary>
        /// The name includes a subfolder, so the DLL must be deployed under a LavDecoder directory
        /// where the loader looks.
        /// </summary>
        const string DllName = @"LavDecoder\LavDecoder.dll";

        public enum LavDecFrmType
        {
            FT_UNKOWN,
            FT_YUV420P,
            FT_YV12,   
            FT_BGR24,  
            FT_YUYV,   
            FT_BGR32  ,
            FT_NV12,
        }

        /// <summary>
        /// Starts at 1, so zero is not a valid status.
        /// </summary>
        public enum LavDecStatus
        {
            PS_Ready = 1,
            PS_Play  = 2,
            PS_Pause = 3,
            PS_Step  = 4,
            PS_Stop  = 5
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct LavDecFrame
        {
            public int          Fidx;       //帧索引
            public int   	    Stamp;      //帧时间戳:解码显示的时间
            public LavDecFrmType Ftype;
            public int          Width;      //图像宽度
            public int          Height;     //图像高度
            public int          Frate;      //视频帧率:FPS
            public int          Size;       //数据大小
            public IntPtr	    Buffer;     //数据缓冲地址
            /// <summary>
            /// Copies each field from the native frame at p. p must be nonzero and point to a
            /// struct with exactly this sequential layout. Buffer is copied as an address, so the
            /// result still refers to native pixel memory instead of owning a copy. Compiling this
            /// needs unsafe code enabled.
            /// </summary>
            public unsafe void FromIntPtr(IntPtr p)
            {
                LavDecFrame* x = (LavDecFrame*)(IntPtr)p;
                this.Fidx = x->Fidx;
                this.Stamp = x->Stamp;
                this.Ftype = x->Ftype;
                this.Width = x->Width;
                this.Height = x->Height;
                this.Frate = x->Frate;
                this.Size = x->Size;
                this.Buffer = x->Buffer;
            }
            
        }

        /// <summary>
        /// Keep both callback delegates referenced while the decoder handle is open; the runtime
        /// does not keep delegates passed to native code alive. pFrame can be handed to
        /// LavDecFrame.FromIntPtr.
        /// </summary>
        public delegate void DecCallback(IntPtr pFrame, IntPtr user);

        public delegate void FileEndCallBack(IntPtr user);

        /// <summary>
        /// file is an IntPtr, so the caller allocates and frees the memory for the path string.
        /// </summary>
        [DllImport(DllName, EntryPoint = "LavDec_Open", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LavDec_Open(IntPtr file, DecCallback decCB, FileEndCallBack fileEndCB, IntPtr user);

        [DllImport(DllName, EntryPoint = "LavDec_Play", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool LavDec_Play(int decHandler);

        [DllImport(DllName, EntryPoint = "LavDec_Stop", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool LavDec_Stop(int decHandler);

        [DllImport(DllName, EntryPoint = "LavDec_GetFileFrames", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LavDec_GetFileFrames(int decHandler);

        [DllImport(DllName, EntryPoint = "LavDec_GetFileTime", CallingConvention = CallingConvention.Cdecl)]
        public static extern int LavDec_GetFileTime(int decHandler);
    }
}
