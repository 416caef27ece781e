/*
 * Declares managed signatures for a native playback library, so callers can open a file or stream,
 * feed it data, register a decode callback and control playback, with every call after
 * LC_PLAYM4_Initial keyed by an int handle. Decoded frames arrive through CALLBACK as a raw
 * frameinfo pointer, which FromIntPtr copies into a VIDEO_FRAMEINFO value.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public class YaAnNetNetSDK
	{
        public const int FRAMETYPE_VIDEO = 1;
        public const int FRAMETYPE_AUDIO = 2;

		/// <summary>
		/// The fields rely on the default sequential layout, so their order and sizes must match
		/// the native frame record that FromIntPtr reads. The IntPtr fields take 4 bytes in a
		/// 32-bit process and 8 bytes in a 64-bit one.
		/// </summary>
		public struct VIDEO_FRAMEINFO
		{
			public int timetick;
			public IntPtr pY;
			public IntPtr pU;
			public IntPtr V;
			public int stridey;
			public int strideuv;
			public int width;
			public int height;
            /// <summary>
            /// Casts p to a struct pointer and copies each field into this instance, so the project
            /// must allow unsafe code. p is not checked: it must be non-zero and point at readable
            /// memory laid out like this struct, or the read faults.
            /// </summary>
            public void FromIntPtr(IntPtr p)
            {
                unsafe
                {
                    VIDEO_FRAMEINFO* p2 = (VIDEO_FRAMEINFO*)p;
                    this.timetick = p2->timetick;
                    this.pY = p2->pY;
                    this.pU = p2->pU;
                    this.V = p2->V;
                    this.stridey = p2->stridey;
                    this.strideuv = p2->strideuv;
                    this.width = p2->width;
                    this.height = p2->height;
                }
            }
		}
		/// <summary>
		/// frametype can be compared with FRAMETYPE_VIDEO or FRAMETYPE_AUDIO, and frameinfo is the
		/// pointer that VIDEO_FRAMEINFO.FromIntPtr expects.
		/// </summary>
		public delegate int CALLBACK(int hHandle, int frametype, IntPtr frameinfo, int lParam);

		private const String DllName = @"NetPlaySDK.dll";

		[DllImport(YaAnNetNetSDK.DllName)]
		public static extern int LC_PLAYM4_Initial(IntPtr hWnd);

		/// <summary>
		/// With no CharSet given, sFileName is marshaled as an ANSI string.
		/// </summary>
		[DllImport(YaAnNetNetSDK.DllName)]
		public static extern int LC_PLAYM4_OpenFile(int hHandle, String sFileName);

		[DllImport(YaAnNetNetSDK.DllName)]
		public static extern int LC_PLAYM4_OpenStream(int hHandle, IntPtr pFileHeadBuf, int lSize);

		[DllImport(YaAnNetNetSDK.DllName)]
		public static extern int LC_PLAYM4_InputData(int hHandle, IntPtr pBuf, int lSize);

		/// <summary>
		/// The marshaller builds a native entry point for DecodeCallBack but does not keep the
		/// delegate alive. The caller must hold a reference to the delegate for as long as the
		/// native side may still call it, or it can be garbage-collected.
		/// </summary>
		[DllImport(YaAnNetNetSDK.DllName)]
		public static extern int LC_PLAYM4_SetDecodeCallBack(int hHandle, YaAnNetNetSDK.CALLBACK DecodeCallBack, int lParam);

		[DllImport(YaAnNetNetSDK.DllName)]
		public static extern int LC_PLAYM4_Play(int hHandle, IntPtr hWnd);

		[DllImport(YaAnNetNetSDK.DllName)]
		public static extern int LC_PLAYM4_GetFileTime(int hHandle);

		[DllImport(YaAnNetNetSDK.DllName)]
		public static extern int LC_PLAYM4_GetPlayedTime(int hHandle);

		[DllImport(YaAnNetNetSDK.DllName)]
		public static extern int LC_PLAYM4_SetFileEndMsgWnd(int hHandle, IntPtr hWnd, int lMsg);

		[DllImport(YaAnNetNetSDK.DllName)]
		public static extern int LC_PLAYM4_Stop(int hHandle);

		[DllImport(YaAnNetNetSDK.DllName)]
		public static extern int LC_PLAYM4_CloseFile(int hHandle);

		[DllImport(YaAnNetNetSDK.DllName)]
		public static extern int LC_PLAYM4_CloseStream(int hHandle);

		[DllImport(YaAnNetNetSDK.DllName)]
		public static extern int LC_PLAYM4_SetPlayPos(int hHandle, int relativePos);

		[DllImport(YaAnNetNetSDK.DllName)]
		public static extern int LC_PLAYM4_Fast(int hHandle);

		[DllImport(YaAnNetNetSDK.DllName)]
		public static extern int LC_PLAYM4_Slow(int hHandle);

		[DllImport(YaAnNetNetSDK.DllName)]
		public static extern int LC_PLAYM4_OneByOne(int hHandle);

		/// <summary>
		/// A bool return is marshaled as a 4-byte Win32 BOOL, where any non-zero value becomes
		/// true.
		/// </summary>
		[DllImport(YaAnNetNetSDK.DllName)]
		public static extern bool LC_PLAYM4_Free();
	}
}
