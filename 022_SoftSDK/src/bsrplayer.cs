/*
 * Declares P/Invoke bindings, callback delegates and frame-info structs for BSRPlayer.dll, all
 * using the default Winapi calling convention. AllocSysPort returns an int port, which every other
 * function except GetLastError takes and which ReleaseSysPort hands back. OpenFile takes a path,
 * while OpenStream and InputData take raw buffers with byte counts. The demux and decode callbacks
 * receive a frame-info pointer, which the matching FromIntPtr struct can read.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
	public class BsrPlayer
	{
		public struct BSRPLAYER_DEMUXFRAMEINFO
		{
			public int nFrameSN;

			public bool bVideo;

			public bool bIFlag;

			public int nWidth;

			public int nHeight;

			public int nFrameRate;

			public int nStamp;

			/// <summary>
			/// Reads each field through a pointer cast, so the native block must follow this
			/// struct's sequential layout. nFrameSN is at offset 0, the two one-byte bools are at 4
			/// and 5, and the remaining ints start at 8.
			/// </summary>
			public unsafe void FromIntPtr(IntPtr p)
			{
				unsafe
				{
					BSRPLAYER_DEMUXFRAMEINFO* ptr = (BSRPLAYER_DEMUXFRAMEINFO*)(void*)p;
					nFrameSN = ptr->nFrameSN;
					bVideo = ptr->bVideo;
					bIFlag = ptr->bIFlag;
					nWidth = ptr->nWidth;
					nHeight = ptr->nHeight;
					nFrameRate = ptr->nFrameRate;
					nStamp = ptr->nStamp;
				}
			}
		}

		public struct BSRPLAYER_DECFRAMEINFO
		{
			public int nFrameSN;

			public int nType;

			public bool bIFlag;

			public int nWidth;

			public int nHeight;

			public int nFrameRate;

			public int nStamp;

			/// <summary>
			/// Uses the same pointer-cast copy as the demux struct. Here the only bool is bIFlag,
			/// which sits at offset 8, so the ints after it start at 12.
			/// </summary>
			public unsafe void FromIntPtr(IntPtr p)
			{
				unsafe
				{
					BSRPLAYER_DECFRAMEINFO* ptr = (BSRPLAYER_DECFRAMEINFO*)(void*)p;
					nFrameSN = ptr->nFrameSN;
					nType = ptr->nType;
					bIFlag = ptr->bIFlag;
					nWidth = ptr->nWidth;
					nHeight = ptr->nHeight;
					nFrameRate = ptr->nFrameRate;
					nStamp = ptr->nStamp;
				}
			}
		}

		public enum BSRPLAYER_DECDATATYPE
		{
			PLAYER_DATATYPE_VIDEORGB,

			PLAYER_DATATYPE_VIDEOYV12,

			PLAYER_DATATYPE_AUDIOPCM
		}

		/// <summary>
		/// Native code keeps only a function pointer to a delegate. The caller must therefore keep
		/// the delegate instance referenced for as long as the port can call it, or the garbage
		/// collector may reclaim it.
		/// </summary>
		public delegate void FUNDEMUXDATAPROC(int nPort, IntPtr lpDecBuf, uint dwSize, IntPtr lpFrameInfo, int lpVoid);

		public delegate void FUNDECDATAPROC(int nPort, IntPtr lpDecBuf, uint dwSize, IntPtr lpFrameInfo, int lpVoid);

		public delegate void FUNFILEREADPROC(int nPort, IntPtr lpBuffer, uint dwSize, int lpVoid);

		public delegate void FUNCPLAYERHWNDHOOK(int nPort, IntPtr hWnd, IntPtr lpVoid);

		private const string DllName = "BSRPlayer.dll";

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_AllocSysPort")]
		public static extern int AllocSysPort();

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_GetLastError")]
		public static extern int GetLastError();

		/// <summary>
		/// Default ANSI marshaling passes lpszFileName as an 8-bit string, so characters outside
		/// the system code page are not preserved.
		/// </summary>
		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_OpenFile")]
		public static extern bool OpenFile(int nPort, string lpszFileName);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_OpenStream")]
		public static extern bool OpenStream(int nPort, IntPtr lpFileHeadBuf, uint dwSize, uint dwBufFrame);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_StartFileRead")]
		public static extern bool StartFileRead(int nPort, FUNFILEREADPROC lpfnReadfun, int nUser);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_SetFileEndMsg")]
		public static extern bool SetFileEndMsg(int nPort, IntPtr hWnd, uint nMsg);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_RigisterWndHookFun")]
		public static extern bool RigisterWndHookFun(int nPort, FUNCPLAYERHWNDHOOK lpfnWndHookfun, IntPtr lpVoid);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_RigisterDemuxCallBackFun")]
		public static extern bool RigisterDemuxCallBackFun(int nPort, FUNDEMUXDATAPROC lpfnDemuxFun, int lpVoid);

		/// <summary>
		/// Binds the RigisterDecCallBackFun export under a shorter managed name.
		/// </summary>
		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_RigisterDecCallBackFun")]
		public static extern bool DecCallBackFun(int nPort, FUNDECDATAPROC lpfnDecFun, int lpVoid);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_Play")]
		public static extern bool Play(int nPort, IntPtr hWnd);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_InputData")]
		public static extern bool InputData(int nPort, IntPtr lpBuffer, uint dwSize, int nReserved);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_PlayControl")]
		public static extern bool PlayControl(int nPort, uint nControl);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_GetPlayStat")]
		public static extern uint GetPlayStat(int nPort);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_GetPlayPos")]
		public static extern int GetPlayPos(int nPort);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_SetPlayPos")]
		public static extern bool SetPlayPos(int nPort, int nRelativePos);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_SetDisplayBufNumber")]
		public static extern bool SetDisplayBufNumber(int nPort, uint dwBufFrame);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_GetPlayedTime")]
		public static extern int GetPlayedTime(int nPort);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_GetChannelName")]
		private static extern IntPtr GetChannelNamePtr(int nPort);

		/// <summary>
		/// Copies the returned native string as ANSI text, and a zero pointer yields null. The
		/// native buffer is not freed here.
		/// </summary>
		public static string GetChannelName(int nPort)
		{
			return Marshal.PtrToStringAnsi(GetChannelNamePtr(nPort));
		}

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_GetPlayedFrames")]
		public static extern int GetPlayedFrames(int nPort);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_GetFileFrameAndTime")]
		public static extern bool GetFileFrameAndTime(int nPort, ref int lpdwCount, ref int lpdwTime);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_ResetDisplayBuf")]
		public static extern bool ResetDisplayBuf(int nPort);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_RefreshPlay")]
		public static extern bool RefreshPlay(int nPort);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_StopInput")]
		public static extern bool StopInput(int nPort);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_Stop")]
		public static extern bool Stop(int nPort);

		[DllImport("BSRPlayer.dll", EntryPoint = "BSR_PLAYER_ReleaseSysPort")]
		public static extern bool ReleaseSysPort(int nPort);
	}
}
