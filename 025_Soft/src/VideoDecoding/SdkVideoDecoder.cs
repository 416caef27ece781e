/*
 * Plays a file through a native playback SDK that is bound to one port number, and hands decoded
 * frames to the base decoder class. Open loads the file and marks it as freshly loaded. Start
 * rewinds the base position, reopens the file if Stop has closed it, and then begins play. Stop
 * halts play and closes the file on the port. OnDecoded converts the SDK frame type to a
 * ChromaType and passes the buffer to RawFrame, while snapshot and end-of-file events go to the
 * base class.
 */
using System;
using System.Text;
using Soft.Logging;
using Soft.SDK;
using Soft.Configuration;
using System.Runtime.CompilerServices;
using Soft.VideoBase;
namespace VideoDecoding
{
	[SupportSdkRule(typeof(SdkVideoDecoder.FileSupportRule))]
	internal class SdkVideoDecoder : VideoDecoderBase
	{
		/// <summary>
		/// SDK playback port used by every native call; Dispose frees it only when it is
		/// nonnegative.
		/// </summary>
		private int m_PlayPort;

		private VIDSDK.VID_DecodeCallBack m_DecodeCallBack;

		private VIDSDK.VID_FileRefDoneCallBack m_FileRefDoneCallBack;

		private VIDSDK.VID_FileEndCallback m_FileEndCallback;

		/// <summary>
		/// True from a successful Open until the next Start, so that Start can skip reopening a
		/// file that is already loaded.
		/// </summary>
		private bool _requestSeek;

		internal class FileSupportRule : SdkRule
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool Support(string file, byte[] headBuffer)
			{
				bool result;
				// A file is claimed only when its path contains the looked-up text; the header
				// bytes never change the result.
				if (file.Contains(StringTable2.StringTable2.HdUKTelkHL(416450)))
				{
					result = true;
				}
				else
				{
					Encoding.ASCII.GetString(headBuffer).ToUpper();
					result = false;
				}
				return result;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (this.m_PlayPort >= 0)
			{
				VIDSDK.VID_PlaySdk_FreePort(this.m_PlayPort);
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Open(string file)
		{
			// The SDK takes the audio switch as an integer: 1 opens audio and 0 skips it.
			int num = VideoBaseConfig.IsOpenAudio ? 1 : 0;
			bool result;
			if (VIDSDK.VID_PlaySdk_OpenFileEx(this.m_PlayPort, file, VideoBaseConfig.DecodeFlag, num))
			{
				this._fileName = file;
				this._requestSeek = true;
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Ignores frameRate and leaves the caller's value unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Open(string file, ref int frameRate)
		{
			return this.Open(file);
		}

		/// <summary>
		/// All extra arguments are ignored; only the file path reaches the SDK.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Open(string file, ref int frameRate, int videoStream, bool muxAudio, object context)
		{
			return this.Open(file);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int Start()
		{
			base.SetPosition(0);
			int result;
			// Right after Open the flag is set, so play begins at once. After a Start followed by
			// Stop, the flag is false and the file is closed, so the file is reopened from
			// _fileName. Start returns 1 if that reopen fails and 0 once play has been requested.
			if (!this._requestSeek && !this.Open(this._fileName))
			{
				result = 1;
			}
			else
			{
				VIDSDK.VID_PlaySdk_Play(this.m_PlayPort, IntPtr.Zero);
				this._requestSeek = false;
				result = 0;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Pause(bool pause)
		{
			base.Pause(pause);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Stop()
		{
			VIDSDK.VID_PlaySdk_Stop(this.m_PlayPort);
			VIDSDK.VID_PlaySdk_CloseFile(this.m_PlayPort);
			base.SetPosition(0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Close()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetFrameCount()
		{
			return VIDSDK.VID_PlaySdk_GetFileTotalFrames(this.m_PlayPort);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override float GetFrameRate()
		{
			return VIDSDK.VID_PlaySdk_GetFileFrameRate(this.m_PlayPort);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetFileTime()
		{
			return VIDSDK.VID_PlaySdk_GetFileDuration(this.m_PlayPort);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int SetPosition(int pos)
		{
			int result;
			// Only a changed position is sent to the SDK, which is also unpaused at that point;
			// the requested value is returned in either case.
			if (base.GetPosition() != pos)
			{
				VIDSDK.VID_PlaySdk_SetCurrentFrameNum(this.m_PlayPort, (uint)pos);
				VIDSDK.VID_PlaySdk_Pause(this.m_PlayPort, false);
				base.SetPosition(pos);
				result = pos;
			}
			else
			{
				result = pos;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDecoded(int rPort, IntPtr rBuf, int rBufSize, IntPtr info, int rParam2)
		{
			VIDSDK.VID_FRAME_INFO vid_FRAME_INFO = default(VIDSDK.VID_FRAME_INFO);
			vid_FRAME_INFO.FromIntPtr(info);
			// Frames reporting zero width or height are dropped without reaching RawFrame.
			if (vid_FRAME_INFO.height != 0 && vid_FRAME_INFO.width != 0)
			{
				ChromaType chroma;
				// SDK types 3, 4, 1 and 7 map to YV12, I420, UYVY and RGB32. Any other type is
				// labelled I420, so a type-2 buffer, for example, is passed on as I420.
				switch (vid_FRAME_INFO.type)
				{
				case 3:
					chroma = ChromaType.YV12;
					break;
				case 4:
					chroma = ChromaType.I420;
					break;
				case 1:
					chroma = ChromaType.UYVY;
					break;
				case 7:
					chroma = ChromaType.RGB32;
					break;
				default:
					chroma = ChromaType.I420;
					break;
				}
				base.RawFrame(rBuf, vid_FRAME_INFO.width, vid_FRAME_INFO.height, rBufSize, chroma, 0L);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnSnapped(int rPort, int rParam)
		{
			base.OnSnaped();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFileDecodeCompleted(int rPort, int rParam)
		{
			base.OnDecodeCompleted();
		}
	}
}
