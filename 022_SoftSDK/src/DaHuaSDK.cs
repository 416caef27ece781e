/*
 * Declares P/Invoke bindings to a native playback library, with integer selector values, a
 * frame-info struct and the callback delegate types it uses. The port number that PLAY_GetFreePort
 * writes is the handle every other function takes. Native code reports decoded frames and file
 * events back through the delegates.
 */
using System;
using System.Runtime.InteropServices;


namespace Soft.SDK
{
	public class DaHuaSDK
	{
		/// <summary>
		/// Every entry point below loads from this library with StdCall, and bool results are
		/// marshaled as 4-byte Win32 BOOL values by default.
		/// </summary>
		private const string DllName = "dhplay.dll";

		/// <summary>
		/// These are static readonly rather than const, so they cannot appear as switch case
		/// labels.
		/// </summary>
		public static readonly int T_UYVY = 1;
		public static readonly int T_YV12 = 3;
		public static readonly int T_RGB32 = 7;


		public static readonly int STREAME_FILE = 0;
		public static readonly int VIDEOSTREAM = 1;
		public static readonly int VOICESTREAM = 2;
		public static readonly int COMPLEXSTREAM = 3;

		/// <summary>
		/// The ref parameter passes a pointer, so the native side writes the chosen port number
		/// into plPort.
		/// </summary>
		[DllImport(DaHuaSDK.DllName, EntryPoint = "PLAY_GetFreePort", CallingConvention = CallingConvention.StdCall)]
		public static extern bool PLAY_GetFreePort(ref int plPort);

		[DllImport(DaHuaSDK.DllName, EntryPoint = "PLAY_OpenFile", CallingConvention = CallingConvention.StdCall)]
		public static extern bool PLAY_OpenFile(int nPort, string sFileName);

		[DllImport(DaHuaSDK.DllName, EntryPoint = "PLAY_SetStreamOpenMode", CallingConvention = CallingConvention.StdCall)]
		public static extern bool PLAY_SetStreamOpenMode(int nPort, int nMode);

		[DllImport(DaHuaSDK.DllName, EntryPoint = "PLAY_OpenStream", CallingConvention = CallingConvention.StdCall)]
		public static extern bool PLAY_OpenStream(int nPort, IntPtr pFileHeadBuf, int nSize, int nBufPoolSize);

		/// <summary>
		/// Native code keeps only a function pointer, so the caller must hold a reference to the
		/// delegate for as long as the port can call it, or the garbage collector may free it.
		/// </summary>
		[DllImport(DaHuaSDK.DllName, EntryPoint = "PLAY_SetDecCallBack", CallingConvention = CallingConvention.StdCall)]
		public static extern bool PLAY_SetDecCallBack(int nPort, DaHuaSDK.DecCallBack decCBFun);

		/// <summary>
		/// The managed name drops the PLAY_ prefix, but it binds to the exported
		/// PLAY_SetFileEndCallBack.
		/// </summary>
		[DllImport(DaHuaSDK.DllName, EntryPoint = "PLAY_SetFileEndCallBack", CallingConvention = CallingConvention.StdCall)]
		public static extern bool SetFileEndCallBack(int playPort, DaHuaSDK.FileEnd fileEndEvent, int hUser);

		[DllImport(DaHuaSDK.DllName, EntryPoint = "PLAY_SetFileRefCallBack", CallingConvention = CallingConvention.StdCall)]
		public static extern bool SetFileRefCallBack(int playPort, DaHuaSDK.FileRefDone fileRefDoneEvent, int hUser);

		[DllImport(DaHuaSDK.DllName, EntryPoint = "PLAY_SetDecCBStream", CallingConvention = CallingConvention.StdCall)]
		public static extern bool PLAY_SetDecCBStream(int nPort, int nStream);

		[DllImport(DaHuaSDK.DllName, EntryPoint = "PLAY_Play", CallingConvention = CallingConvention.StdCall)]
		public static extern bool PLAY_Play(int nPort, IntPtr hWnd);

		/// <summary>
		/// pBuf must point to nSize bytes of unmanaged or pinned memory for the duration of the
		/// call.
		/// </summary>
		[DllImport(DaHuaSDK.DllName, EntryPoint = "PLAY_InputData", CallingConvention = CallingConvention.StdCall)]
		public static extern bool PLAY_InputData(int nPort, IntPtr pBuf, int nSize);

		[DllImport(DaHuaSDK.DllName, EntryPoint = "PLAY_GetFileTotalFrames", CallingConvention = CallingConvention.StdCall)]
		public static extern int PLAY_GetFileTotalFrames(int nPort);

		[DllImport(DaHuaSDK.DllName, EntryPoint = "PLAY_GetCurrentFrameRate", CallingConvention = CallingConvention.StdCall)]
		public static extern int PLAY_GetCurrentFrameRate(int nPort);

		[DllImport(DaHuaSDK.DllName, EntryPoint = "PLAY_GetPlayedTimeEx", CallingConvention = CallingConvention.StdCall)]
		public static extern int PLAY_GetPlayedTimeEx(int nPort);

		[DllImport(DaHuaSDK.DllName, EntryPoint = "PLAY_GetPlayedTime", CallingConvention = CallingConvention.StdCall)]
		public static extern int PLAY_GetPlayedTime(int nPort);

		[DllImport(DaHuaSDK.DllName, EntryPoint = "PLAY_Stop", CallingConvention = CallingConvention.StdCall)]
		public static extern bool PLAY_Stop(int nPort);

		[DllImport(DaHuaSDK.DllName, EntryPoint = "PLAY_CloseStream", CallingConvention = CallingConvention.StdCall)]
		public static extern bool PLAY_CloseStream(int nPort);

		[DllImport(DaHuaSDK.DllName, EntryPoint = "PLAY_ReleasePort", CallingConvention = CallingConvention.StdCall)]
		public static extern bool PLAY_ReleasePort(int plPort);

		/// <summary>
		/// Sequential layout keeps the five ints in declared order, 20 bytes in total, which
		/// FromIntPtr relies on.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct DAHU_FRAME_INFO
		{
			public int width;

			public int height;

			public int stamp;

			public int type;

			public int frameRate;

			/// <summary>
			/// This copies field by field through an unsafe cast, so p must be non-zero and address
			/// at least 20 readable bytes.
			/// </summary>
			public unsafe void FromIntPtr(IntPtr p)
			{
				DaHuaSDK.DAHU_FRAME_INFO* ptr = (DaHuaSDK.DAHU_FRAME_INFO*)(void*)p;
				this.width = ptr->width;
				this.height = ptr->height;
				this.stamp = ptr->stamp;
				this.type = ptr->type;
				this.frameRate = ptr->frameRate;
			}
		}

		/// <summary>
		/// pFrameInfo can be turned into a DAHU_FRAME_INFO with FromIntPtr.
		/// </summary>
		public delegate bool DecCallBack(int nPort, IntPtr pBuf, int nSize, IntPtr pFrameInfo, int nUser, int nReserved2);

		/// <summary>
		/// FileEnd and FileRefDone share one signature but are separate types, so each setter takes
		/// only its own type.
		/// </summary>
		public delegate void FileEnd(int nPort, int user);

		public delegate void FileRefDone(int nPort, int user);
	}
}
