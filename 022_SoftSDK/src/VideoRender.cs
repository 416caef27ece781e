/*
 * Declares Cdecl P/Invoke bindings to VideoRender.dll. VideoRenderCreate returns an opaque handle
 * that every other call except VidoRenderInspect takes first. VideoRenderCreateBackBuffer ties
 * that handle to a window handle and a size. VideoRenderCreateImageBuffer writes a buffer index
 * through ref dwIndex, and UpdateImage, DrawImage and DestroyImageBuffer take that index.
 * VideoRenderGetLastError returns its result as an ERROR_IDENTIFIER.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
	public class VideoRender
	{
		public enum COLOR_SPACE
		{
			CS_YV12,

			CS_I420,

			CS_YUY2,

			CS_UYVY,

			CS_NV12,

			CS_RGB24,

			CS_BGR24,

			CS_RGB16,

			CS_RGB15,

			CS_RGB32,

			/// <summary>
			/// The other members take the implicit values 0 through 9 in order, so inserting or
			/// reordering a member changes the number native code receives.
			/// </summary>
			CS_UNKNOWN = -1
		}

		/// <summary>
		/// Members are numbered 0 to 14 by position and are read straight from the native return
		/// value, so their order must not change.
		/// </summary>
		public enum ERROR_IDENTIFIER
		{
			ERR_OK,

			ERR_FALSE,

			ERR_INVALIDPARAM,

			ERR_OBJECT_NULL,

			ERR_D3D_NULL,

			ERR_D3DCAPS2_DYNAMICTEXTURES_UNSUPPORT,

			ERR_DEVICE_NULL,

			ERR_DEVICELOST,

			ERR_DEVICE_RESET,

			ERR_DEVICE_RESTORE,

			ERR_DEVICE_TESTCOOPERATIVELEVEL,

			ERR_PARAMETERS,

			ERR_SETIMAGEBUFFER,

			ERR_BEGINRENDER,

			ERR_ENDRENDER
		}

		public enum GEOMETRIC_TRANSFORMATION
		{
			/// <summary>
			/// Numbering starts at 1, so Not_Upper_Down_Flip is 2 and no member has the value 0.
			/// </summary>
			Upper_Down_Flip = 1,

			Not_Upper_Down_Flip
		}

		public struct RECT
		{
			public uint left;

			public uint top;

			public uint right;

			public uint bottom;
		}

		private const string DllName = "VideoRender.dll";

		[DllImport("VideoRender.dll", EntryPoint = "VideoRenderCreate", CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr VideoRenderCreate();

		/// <summary>
		/// Each bool return is marshaled by default as a 4-byte Win32 BOOL.
		/// </summary>
		[DllImport("VideoRender.dll", EntryPoint = "VideoRenderDestroy", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool VideoRenderDestroy(IntPtr pVideoRender);

		[DllImport("VideoRender.dll", EntryPoint = "VideoRenderCreateBackBuffer", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool VideoRenderCreateBackBuffer(IntPtr pVideoRender, IntPtr hWnd, int lWidth, int lHeight);

		[DllImport("VideoRender.dll", EntryPoint = "VideoRenderCreateImageBuffer", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool VideoRenderCreateImageBuffer(IntPtr pVideoRender, ref uint dwIndex, int lWidth, int lHeight, COLOR_SPACE cs, ref RECT rect);

		[DllImport("VideoRender.dll", EntryPoint = "VideoRenderDestroyImageBuffer", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool VideoRenderDestroyImageBuffer(IntPtr pVideoRender, uint dwIndex);

		[DllImport("VideoRender.dll", EntryPoint = "VideoRenderHandleDeviceLost", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool VideoRenderHandleDeviceLost(IntPtr pVideoRender);

		[DllImport("VideoRender.dll", EntryPoint = "VideoRenderUpdateImage", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool VideoRenderUpdateImage(IntPtr pVideoRender, uint dwIndex, IntPtr pData);

		[DllImport("VideoRender.dll", EntryPoint = "VideoRenderBeginRender", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool VideoRenderBeginRender(IntPtr pVideoRender, bool bClearBackBuffer, uint dwBKColor);

		/// <summary>
		/// rect is a raw pointer here, unlike the ref RECT taken by CreateImageBuffer, so the
		/// caller has to place the RECT in unmanaged memory.
		/// </summary>
		[DllImport("VideoRender.dll", EntryPoint = "VideoRenderDrawImage", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool VideoRenderDrawImage(IntPtr pVideoRender, uint dwIndex, GEOMETRIC_TRANSFORMATION Transformation, IntPtr rect);

		[DllImport("VideoRender.dll", EntryPoint = "VideoRenderEndRender", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool VideoRenderEndRender(IntPtr pVideoRender);

		[DllImport("VideoRender.dll", EntryPoint = "VideoRenderGetLastError", CallingConvention = CallingConvention.Cdecl)]
		public static extern ERROR_IDENTIFIER VideoRenderGetLastError(IntPtr pVideoRender);

		[DllImport("VideoRender.dll", EntryPoint = "VidoRenderInspect", CallingConvention = CallingConvention.Cdecl)]
		public static extern bool VidoRenderInspect();
	}
}
