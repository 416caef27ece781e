/*
 * Plays a file through the SDK's local playback calls and presents it as a video decoder at a
 * fixed 25 frames per second. Open only stores the name returned by CheckSplitterFile; Start
 * begins playback and obtains the handle that Stop, the time queries and SetPosition use. The
 * frame count is derived from total play time, and SetPosition turns a frame number back into a
 * time through _frameCount, which GetFrameCount sets.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using Soft.SDK;
using Soft.VideoBase;

namespace App.Playback.HikV3Decoder
{
    [SupportSdkRule(typeof(HikV3VideoDecoder.HikV3SdkRule))]
	internal class HikV3VideoDecoder : VideoDecoderBase
	{
		private HikV3SDK.HikV3PlayDecCallBack decodeCallback;

		/// <summary>
		/// Handle from PlayLocal_Start; a negative value means playback did not start.
		/// </summary>
		private int playHandle;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Open(string fileName)
		{
			// Nothing is opened here, so Open always reports success and any failure shows up in
			// Start.
			_fileName = HikV3SDK.CheckSplitterFile(fileName);
			return true;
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
			base.SetPosition(0);
			playHandle = HikV3SDK.PlayLocal_Start(IntPtr.Zero, _fileName, IntPtr.Zero);
			// Start returns 1 for a negative handle and 0 otherwise; when setting the decode
			// callback fails, playback is stopped but 0 is still returned and OnSnaped still
			// raised.
			if (playHandle < 0)
			{
				return 1;
			}
			if (HikV3SDK.PlayLocal_SetDecCB(playHandle, decodeCallback) < 0)
			{
				Stop();
			}
			RaiseSnapped(0, 0);
			return 0;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Stop()
		{
			HikV3SDK.PlayLocal_Stop(playHandle);
			base.SetPosition(0);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Close()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetFrameCount()
		{
			// Total time is treated as seconds at 25 fps: 120 gives 3000 frames, which is also
			// stored in _frameCount.
			int totalSeconds = HikV3SDK.PlayLocal_GetFilePlayTotalTime(playHandle);
			return _frameCount = totalSeconds * 25;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override float GetFrameRate()
		{
			return 25f;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetPosition()
		{
			return base.GetPosition();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetFileTime()
		{
			return HikV3SDK.PlayLocal_GetFilePlayTotalTime(playHandle);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int SetPosition(int position)
		{
			if (GetPosition() != position)
			{
				// Frame to time: position 1500 with file time 120 and 3000 frames gives 1500 * 120
				// / 3000 = 60. Multiplying before dividing keeps integer precision.
				int time = position * GetFileTime() / _frameCount;
				HikV3SDK.PlayLocal_SetFilePlayCurrentTime(playHandle, time);
				base.SetPosition(position);
			}
			return position;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RaiseSnapped(int handle, int user)
		{
			OnSnaped();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private unsafe void OnDecodedPicture(int handle, IntPtr pictureData, IntPtr user)
		{
			HikV3SDK.PICTURE_DATA* picture = (HikV3SDK.PICTURE_DATA*)(void*)pictureData;
			int height = (int)picture->height;
			int width = (int)picture->width;
			IntPtr pDataBufY = picture->pDataBufY;
			// The size is width * height of luma plus half that again for chroma, so 1920x1080
			// gives 3110400 bytes.
			RawFrame(pDataBufY, width, height, width * height * 3 / 2, ChromaType.YV12, 0L);
		}
		internal class HikV3SdkRule : SdkRule
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool Support(string fileName, byte[] header)
			{
				// A file is accepted when its name contains either of two table strings; the
				// header does not change the result.
				if (fileName.Contains(StringTable2.StringTable2.HdUKTelkHL(415720)) || fileName.Contains(StringTable2.StringTable2.HdUKTelkHL(415734)))
				{
					return true;
				}
				Encoding.ASCII.GetString(header).ToUpper();
				return false;
			}
		}
	}
}
