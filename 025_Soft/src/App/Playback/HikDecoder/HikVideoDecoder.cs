/*
 * Wraps a native player port as a video decoder for the playback framework. The constructor
 * reserves a port and stores the three callback delegates in fields, which keeps them reachable
 * for as long as the decoder is. Open registers the indexing callback and opens the file, Start
 * registers the decode and file-end callbacks and begins playback, and Dispose frees the port.
 * Decoded frames reach OnDecodedFrame and are passed to RawFrame, while OnFileRefDone and
 * OnFileEnd report indexing and end of file to the base class. The seeking flag, shared by
 * SetPosition and the decode callback, drops frames while a seek waits.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using Soft.SDK;
using Soft.VideoBase;

namespace App.Playback.HikDecoder
{
    [SupportSdkRule(typeof(HikVideoDecoder.HikSdkRule))]
	internal class HikVideoDecoder : VideoDecoderBase
	{
		/// <summary>
		/// Port handle from the SDK; -1 until HikPlayGetPort fills it, and Dispose frees it only
		/// when it is non-negative.
		/// </summary>
		private int port;

		private HikSDK.HikPlayDecCallBack decodeCallback;

		private HikSDK.FileEndCallback fileEndCallback;

		private HikSDK.FileRefDone fileRefDoneCallback;

		/// <summary>
		/// Set by the indexing callback and read by Start to decide whether OnSnaped can be raised
		/// right away.
		/// </summary>
		private bool fileIndexed;

		/// <summary>
		/// True only during the pause-and-wait step of SetPosition; OnDecodedFrame returns at once
		/// while it is set.
		/// </summary>
		private bool seeking;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HikVideoDecoder()
		{
			// Starting at -1 means a port request that never fills the value leaves one that
			// Dispose skips.
			port = -1;
			HikSDK.HikPlayGetPort(ref port);
			decodeCallback = OnDecodedFrame;
			fileRefDoneCallback = OnFileRefDone;
			fileEndCallback = OnFileEnd;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (port >= 0)
			{
				HikSDK.HikPlayFreePort(port);
			}
			fileIndexed = false;
			base.Dispose(disposing);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Open(string fileName)
		{
			// The indexing callback is registered and fileIndexed cleared before opening, so a
			// reopened file counts as unindexed until its own indexing finishes.
			HikSDK.PlayM4_SetFileRefCallBack(port, fileRefDoneCallback, 0);
			fileIndexed = false;
			if (HikSDK.HikPlayOpenFile(port, fileName))
			{
				return true;
			}
			return false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Open(string fileName, ref int result)
		{
			return Open(fileName);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Open(string fileName, ref int result, int option, bool flag, object state)
		{
			return Open(fileName);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int Start()
		{
			HikSDK.HikPlaySetDecCallBack(port, decodeCallback);
			HikSDK.PlayM4_SetFileEndCallback(port, fileEndCallback, IntPtr.Zero);
			base.SetPosition(0);
			HikSDK.HikPlayPlay(port, IntPtr.Zero);
			// When indexing finished before Start, OnSnaped is raised here; otherwise
			// OnFileRefDone raises it once indexing completes.
			if (fileIndexed)
			{
				OnSnaped();
			}
			return 0;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Pause(bool paused)
		{
			base.Pause(paused);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Stop()
		{
			HikSDK.HikPlayStop(port);
			base.SetPosition(0);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Close()
		{
			HikSDK.HikPlayCloseFile(port);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetFrameCount()
		{
			return HikSDK.HikPlayM4GetFileTotalFrames(port);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override float GetFrameRate()
		{
			return HikSDK.PlayM4_GetCurrentFrameRate(port);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetFileTime()
		{
			return HikSDK.HikPlayM4GetFileTime(port);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int SetPosition(int position)
		{
			// Seeks only when the target differs from the base position. The SDK player is paused,
			// the base pause toggled off and on around a 200 ms sleep with seeking set, then the
			// frame number is set and SDK playback resumed. The requested position is returned
			// whether or not the SDK accepts the new frame number.
			if (GetPosition() != position)
			{
				seeking = true;
				HikSDK.PlayM4_Pause(port, true);
				Pause(false);
				System.Threading.Thread.Sleep(200);
				Pause(true);
				seeking = false;
				base.SetPosition(position);
				if (!HikSDK.PlayM4_SetCurrentFrameNum(port, position))
				{
					HikSDK.PlayM4_GetLastError(port);
				}
				HikSDK.PlayM4_Pause(port, false);
				return position;
			}
			return position;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private unsafe void OnDecodedFrame(int portId, IntPtr buffer, int size, IntPtr frameInfo, int reserved1, int reserved2)
		{
			if (seeking)
			{
				return;
			}
			// Only types 1, 3 and 7 get past the switch; any other type returns without output.
			// The chroma mapping below turns 3 into YV12, 1 into UYVY and 7 into RGB32.
			HikSDK.FRAME_INFO* info = (HikSDK.FRAME_INFO*)(void*)frameInfo;
			int width = info->width;
			int height = info->height;
			int type = info->type;
			switch (type)
			{
			default:
				if (type != 1)
				{
					return;
				}
				break;
			case 3:
			case 7:
				break;
			}
			// Frames reporting zero width or height are dropped.
			if (width != 0 && height != 0)
			{
				ChromaType chroma = type switch
				{
					3 => ChromaType.YV12,
					1 => ChromaType.UYVY,
					7 => ChromaType.RGB32,
					_ => ChromaType.I420,
				};
				RawFrame(buffer, width, height, size, chroma, 0L);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFileRefDone(int portId, ushort user)
		{
			fileIndexed = true;
			OnSnaped();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFileEnd(int portId, IntPtr user)
		{
			// The SDK's end-of-file notice is forwarded as decode completion.
			OnDecodeCompleted();
		}
		internal class HikSdkRule : SdkRule
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool Support(string fileName, byte[] header)
			{
				// A file is accepted when its name contains either of two table strings; the
				// header does not change the result.
				if (fileName.Contains(StringTable2.StringTable2.HdUKTelkHL(415704)) || fileName.Contains(StringTable2.StringTable2.HdUKTelkHL(415712)))
				{
					return true;
				}
				Encoding.ASCII.GetString(header).ToUpper();
				return false;
			}
		}
	}
}
