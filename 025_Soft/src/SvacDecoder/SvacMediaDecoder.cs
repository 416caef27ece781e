/*
 * Plays files through the SvacSDK player on one port, which is obtained at construction and freed
 * on dispose. Open registers the reference callback and opens the file. Start rewinds, registers
 * the decode and file-end callbacks, and starts playback. Decoded frames arrive in
 * RecevieVideoFram, which forwards supported formats to RawFrame. Reference and end events raise
 * OnSnaped and OnDecodeCompleted. SvacSupportRule accepts files whose path contains "vsf".
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Interlocked = System.Threading.Interlocked;
using Soft.SDK;
using Soft.Core;
using Soft.VideoBase;

namespace SvacDecoder
{
	[SupportSdkRuleAttribute(typeof(SvacMediaDecoder.SvacSupportRule))]
	internal class SvacMediaDecoder : VideoDecoderBase
	{
		private const int FRAME_TYPE_UYVY = 1;
		private const int FRAME_TYPE_YV12 = 3;
		private const int FRAME_TYPE_RGB32 = 7;

		/// <summary>
		/// The callbacks are stored in fields so the garbage collector keeps these delegate
		/// instances alive while they are registered with SvacSDK.
		/// </summary>
		SvacSDK.VNNetDecCallBack decodeProgress;
		SvacSDK.VNNetpFileEnd fileEndCallback;
		SvacSDK.VNNetpFileRefDone refCallback;
		/// <summary>
		/// A value of -1 means no port. VN_PLAY_GetPort writes the acquired port here, and Dispose
		/// frees it only when the value is non-negative.
		/// </summary>
		int port = -1;
		/// <summary>
		/// Set when the reference callback fires and cleared by a successful Open; Start raises
		/// OnSnaped again when it is set.
		/// </summary>
		bool snaping = false;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SvacMediaDecoder()
		{
			SvacSDK.VN_PLAY_GetPort(ref port);

			decodeProgress = RecevieVideoFram;
			refCallback = evt_refFile;
			fileEndCallback = evt_playfinish;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool b)
		{
			if (port >= 0)
			{
				SvacSDK.VN_PLAY_FreePort(port);
			}

			base.Dispose(b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Open(string filename)
		{
			// The reference callback is registered before the file is opened, so an event raised
			// while opening can reach evt_refFile.
			SvacSDK.VN_PLAY_SetFileRefCallBack(port, refCallback, 0);

			if (SvacSDK.VN_PLAY_OpenFile(port, filename))
			{
				snaping = false;
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int Start()
		{
			base.SetPosition(0);
			SvacSDK.VN_PLAY_SetDecCallBack(port, decodeProgress);
			SvacSDK.VN_PLAY_SetFileEndCallBack(port, fileEndCallback, 0);
			SvacSDK.VN_PLAY_Play(port, IntPtr.Zero);

			// If the reference event fired after Open but before Start, OnSnaped is raised a
			// second time here.
			if (snaping)
			{
				OnSnaped();
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Stop()
		{
			SvacSDK.VN_PLAY_Stop(port);
			base.SetPosition(0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Close()
		{
			SvacSDK.VN_PLAY_CloseFile(port);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetFrameCount()
		{
			int value = SvacSDK.VN_PLAY_GetFileTotalFrames(port);
			return value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override float GetFrameRate()
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetFileTime()
		{
			int value = SvacSDK.VN_PLAY_GetFileTime(port);
			return value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int SetPosition(int n)
		{
			// Seeks only when the target differs from the base position and then records it; n is
			// returned unchanged whether or not a seek happened.
			if (GetPosition() != n)
			{
				SvacSDK.VN_PLAY_SetCurrentFrameNum(port, n); ;

				base.SetPosition(n);
			}

			return n;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		unsafe void RecevieVideoFram(int i, IntPtr pBuf, int nSize, IntPtr pFram, int nReserved1, int nReserved2)
		{
			// Frames are dropped whenever this check is true.
			if (Strings.StringTable.I39sVA895b(132)) return;

			int w, h, format;
			// pFram points to a FRAME_INFO supplied by the player; only the width, height and type
			// are read from it.
			VNPlayer.FRAME_INFO* pst = (VNPlayer.FRAME_INFO*)(void*)pFram;
			w = pst->nWidth;
			h = pst->nHeight;
			format = pst->nType;

			// Example: nType 3 passes this filter and maps to YV12 below, while nType 2 returns
			// without calling RawFrame.
			switch (format)
			{
				case FRAME_TYPE_UYVY:
				case FRAME_TYPE_RGB32:
				case FRAME_TYPE_YV12:
					break;

				default:
					return;
			}

			ChromaType nf;
			switch (format)
			{
				case FRAME_TYPE_YV12: nf = ChromaType.YV12; break;
				case FRAME_TYPE_RGB32: nf = ChromaType.RGB32; break;
				case FRAME_TYPE_UYVY: nf = ChromaType.UYVY; break;
				default: nf = ChromaType.I420; break;
			}

			RawFrame(pBuf, w, h, nSize, nf);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void evt_refFile(int handle, int index)
		{
			snaping = true;
			OnSnaped();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void evt_playfinish(int handle, int index)
		{
			OnDecodeCompleted();
		}

		internal class SvacSupportRule : SdkRule
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool Support(string filepath, byte[] header)
			{
				// Matches "vsf" anywhere in the path, such as in a folder name, not only in the
				// extension; the result depends on the path alone.
				if (filepath.Contains("vsf"))
					return true;

				string head_ascii = Encoding.ASCII.GetString(header).ToUpper();

				return false;
			}
		}
	}
}
