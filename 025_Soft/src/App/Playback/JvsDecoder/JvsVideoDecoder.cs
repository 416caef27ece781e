/*
 * Plays a file through the SDK player and pulls frames by polling on a background thread instead
 * of a callback. Start reads the bitmap size, starts playback and launches PollFrames, which
 * copies each new frame into an unmanaged RGB32 buffer and passes it to RawFrame. PollFrames ends
 * itself after enough idle polls, and Stop sets stopRequested and joins the thread before stopping
 * the player. The paused flag and totalFrames, set by Pause and GetFrameCount, steer the idle
 * counting.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Soft.SDK;
using Soft.VideoBase;

namespace App.Playback.JvsDecoder
{
    [SupportSdkRule(typeof(JvsVideoDecoder.JvsSdkRule))]
	internal class JvsVideoDecoder : VideoDecoderBase
	{
		private int playerId;

		private Thread pollThread;

		private bool stopRequested;

		/// <summary>
		/// Zero until GetFrameCount runs; while it is zero, PollFrames counts idle polls by an
		/// unchanged frame number.
		/// </summary>
		private int totalFrames;

		private bool paused;

		private int frameWidth;

		private int frameHeight;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (playerId >= 0)
			{
				JVS801SDK.JVSP_ReleasePlayer(playerId);
			}
			base.Dispose(disposing);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Open(string fileName)
		{
			if (JVS801SDK.JVSP_OpenFile(playerId, fileName))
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
			JVS801SDK.JVSP_GetBitmapSize(playerId, ref frameWidth, ref frameHeight);
			// Falls back to 1920x1080 when the SDK reports no size; the poll buffer is sized from
			// these values.
			if (frameWidth == 0 || frameHeight == 0)
			{
				frameWidth = 1920;
				frameHeight = 1080;
			}
			JVS801SDK.JVSP_Play(playerId);
			stopRequested = false;
			// stopRequested is cleared before the thread starts, so a flag left by an earlier Stop
			// does not end the new loop at once.
			pollThread = new Thread(PollFrames);
			pollThread.Start();
			OnSnaped();
			return 0;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PollFrames()
		{
			int lastFrame = 0;
			int idleCount = 0;
			int previousFrame = 0;
			// Four bytes per pixel: 1920x1080 gives 8294400 bytes, allocated once per run and
			// freed when the loop exits.
			IntPtr buffer = Marshal.AllocHGlobal(frameWidth * frameHeight * 4);
			while (!stopRequested)
			{
				Thread.Sleep(2);
				int currentFrame = JVS801SDK.JVSP_GetCurFrameNum(playerId);
				// With a known total, idle counts up only inside the last 24 frames while not
				// paused. With no total, it counts polls in which the frame number has not
				// changed, again only while not paused.
				if (totalFrames != 0)
				{
					if (currentFrame > totalFrames - 24 && !paused)
					{
						idleCount++;
					}
				}
				else if (previousFrame == 0)
				{
					previousFrame = currentFrame;
				}
				else if (previousFrame != currentFrame)
				{
					previousFrame = currentFrame;
					idleCount = 0;
				}
				else if (!paused)
				{
					idleCount++;
				}
				// More than 6000 idle polls at least 2 ms apart, so about 12 seconds or more, ends
				// the loop; continue goes back to the loop test so the buffer is still freed.
				if (idleCount > 6000)
				{
					stopRequested = true;
					continue;
				}
				// _frameCount holds the last frame number delivered, so a frame is fetched and
				// passed on only when the SDK's current frame number changes.
				lastFrame = currentFrame;
				if (_frameCount != lastFrame)
				{
					_frameCount = lastFrame;
					JVS801SDK.JVSP_GetDecodedFrame(playerId, buffer);
					OnFrameDecoded(buffer, frameWidth, frameHeight);
				}
			}
			Marshal.FreeHGlobal(buffer);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Pause(bool pause)
		{
			paused = pause;
			base.Pause(pause);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Stop()
		{
			// Setting the flag and then joining waits for the poll loop to finish and free its
			// buffer before the player stops; totalFrames and paused are reset for the next Start.
			stopRequested = true;
			if (pollThread != null && pollThread.IsAlive)
			{
				pollThread.Join();
			}
			totalFrames = 0;
			paused = false;
			JVS801SDK.JVSP_Stop(playerId);
			base.SetPosition(0);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Close()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetFrameCount()
		{
			totalFrames = JVS801SDK.JVSP_GetTotalFrames(playerId);
			return totalFrames;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override float GetFrameRate()
		{
			return 25f;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetFileTime()
		{
			// Whole seconds at 25 fps: 3010 frames gives 120.
			return GetFrameCount() / 25;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int SetPosition(int position)
		{
			if (GetPosition() != position)
			{
				// Asks the player for a key frame at position, then reads the frame it landed on;
				// a positive result becomes the base position and is returned, otherwise the
				// requested position is returned and the base is left unchanged.
				if (JVS801SDK.JVSP_GotoKeyFrame(playerId, position, false))
				{
					int keyFrame = JVS801SDK.JVSP_GetCurFrameNum(playerId);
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
		private void OnFrameDecoded(IntPtr buffer, int width, int height)
		{
			// Four bytes per pixel, matching the buffer allocated in PollFrames.
			RawFrame(buffer, width, height, width * height * 4, ChromaType.RGB32, 0L);
		}


		internal class JvsSdkRule : SdkRule
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool Support(string fileName, byte[] header)
			{
				// A file is accepted when its name contains a table string; the header does not
				// change the result.
				if (fileName.Contains(StringTable2.StringTable2.HdUKTelkHL(415782)))
				{
					return true;
				}
				Encoding.ASCII.GetString(header).ToUpper();
				return false;
			}
		}
	}
}
