/*
 * Plays a file through the SDK player and receives decoded planes through the shared callback in
 * JvsCallbackRouter, which calls ReorderToYv12 for this decoder's player id. ReorderToYv12 copies
 * the strided Y, U and V planes into one packed YV12 buffer sized from the frame size read in
 * Start, and passes it to RawFrame. The buffer is allocated on the first frame, reused for later
 * frames and freed in Close; Dispose releases the player and removes it from the router.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using App.Playback.JvsCallbacks;
using Soft.SDK;
using Soft.VideoBase;

namespace App.Playback.JvsYv12Decoder
{
    [SupportSdkRule(typeof(JvsYv12VideoDecoder.JvsYv12SdkRule))]
	internal class JvsYv12VideoDecoder : VideoDecoderBase
	{
		private int playerId;

		/// <summary>
		/// Packed output: width * height bytes of Y, then V, then U, each chroma plane a quarter of
		/// the luma size. Close frees it and sets it back to zero, so the next frame allocates
		/// again.
		/// </summary>
		private IntPtr yv12Buffer;

		private int frameWidth;

		private int frameHeight;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (playerId >= 0)
			{
				JVSSDK.JVSP_ReleasePlayer(playerId);
				JvsCallbackRouter.UnregisterPlayer(playerId);
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Open(string fileName)
		{
			if (JVSSDK.JVSP_OpenFile(playerId, fileName))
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
			base.SetPosition(0);
			// Sets the dimensions that ReorderToYv12 uses for the buffer size and copy limits;
			// they are read before playback starts, so the first callback already sees them.
			JVSSDK.JVSP_GetBitmapSize(playerId, ref frameWidth, ref frameHeight);
			if (frameWidth == 0 || frameHeight == 0)
			{
				frameWidth = 1920;
				frameHeight = 1080;
			}
			JVSSDK.JVSP_Play(playerId);
			OnSnaped();
			return 0;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Stop()
		{
			JVSSDK.JVSP_Stop(playerId);
			base.SetPosition(0);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Close()
		{
			if (yv12Buffer != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(yv12Buffer);
				yv12Buffer = IntPtr.Zero;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetFrameCount()
		{
			return JVSSDK.JVSP_GetTotalFrames(playerId);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override float GetFrameRate()
		{
			return 25f;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetFileTime()
		{
			return GetFrameCount() / 25;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int SetPosition(int position)
		{
			if (GetPosition() != position)
			{
				if (JVSSDK.JVSP_GotoKeyFrame(playerId, position, false))
				{
					int keyFrame = (int)JVSSDK.JVSP_GetCurFrameNum(playerId);
					if (keyFrame > 0)
					{
						base.SetPosition(keyFrame);
						return keyFrame;
					}
				}
				return position;
			}
			return position;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public unsafe void ReorderToYv12(IntPtr yPlane, IntPtr uPlane, IntPtr vPlane, uint yStride, uint uvStride)
		{
			int width = frameWidth;
			int height = frameHeight;
			byte* ySource = (byte*)(void*)yPlane;
			byte* uSource = (byte*)(void*)uPlane;
			byte* vSource = (byte*)(void*)vPlane;
			// For 1920x1080, lumaSize is 2073600, V starts at 2073600, U at 2592000, and the
			// buffer is 3110400 bytes.
			int lumaSize = width * height;
			if (yv12Buffer == IntPtr.Zero)
			{
				yv12Buffer = Marshal.AllocHGlobal(lumaSize * 3 / 2);
			}
			int yOffset = 0;
			// V is written before U, which is the YV12 plane order.
			int vOffset = lumaSize;
			int uOffset = lumaSize + lumaSize / 4;
			// Each pass copies two luma rows and one row of each chroma plane, so row steps by
			// two; 1080 rows give 540 passes. Every inner loop reads by stride but stops at the
			// visible width, so stride padding is dropped: a yStride of 2048 with width 1920
			// copies 1920 bytes per row.
			for (int row = 0; row < frameHeight; row += 2)
			{
				for (int col = 0; col < yStride; col++)
				{
					int source = (int)yStride * row + col;
					if (col == frameWidth)
					{
						break;
					}
					((byte*)(void*)yv12Buffer)[yOffset] = ySource[source];
					yOffset++;
				}
				for (int col = 0; col < yStride; col++)
				{
					// Second luma row of the pair, one stride further on in the source.
					int source = (int)yStride * (row + 1) + col;
					if (col == frameWidth)
					{
						break;
					}
					((byte*)(void*)yv12Buffer)[yOffset] = ySource[source];
					yOffset++;
				}
				for (int col = 0; col < uvStride; col++)
				{
					// row / 2 selects the chroma row for this luma pair, and chroma rows are
					// copied up to half the frame width.
					int source = (int)uvStride * (row / 2) + col;
					if (col == frameWidth / 2)
					{
						break;
					}
					((byte*)(void*)yv12Buffer)[uOffset] = uSource[source];
					uOffset++;
				}
				for (int col = 0; col < uvStride; col++)
				{
					int source = (int)uvStride * (row / 2) + col;
					if (col == frameWidth / 2)
					{
						break;
					}
					((byte*)(void*)yv12Buffer)[vOffset] = vSource[source];
					vOffset++;
				}
			}
			// Same size formula as the allocation above.
			RawFrame(yv12Buffer, width, height, width * height * 3 / 2, ChromaType.YV12, 0L);
		}
		internal class JvsYv12SdkRule : SdkRule
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool Support(string fileName, byte[] header)
			{
				// A file is accepted when its name contains a table string; the header does not
				// change the result.
				if (fileName.Contains(StringTable2.StringTable2.HdUKTelkHL(415796)))
				{
					return true;
				}
				Encoding.ASCII.GetString(header).ToUpper();
				return false;
			}
		}
	}
}
