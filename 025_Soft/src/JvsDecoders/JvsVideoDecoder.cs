/*
 * Plays a file through the JVSV2SDK player and hands each newly decoded frame to the base class as
 * RGB32. Open passes the file to the SDK. Start begins SDK playback, reads the frame size (falling
 * back to 320x240) and launches a background thread that polls the current frame number every 2
 * ms. Whenever that number changes, the thread copies the decoded frame into an unmanaged buffer
 * it owns and forwards it. Stop and Pause talk to that thread only through the stopRequested and
 * paused flags, and the thread also ends on its own after too many idle polls.
 */
using System;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;

using Soft.SDK;

namespace JvsDecoders
{
	[Soft.VideoBase.SupportSdkRule(typeof(JvsVideoDecoder.JvsSupportRule))]
	class JvsVideoDecoder : Soft.VideoBase.VideoDecoderBase
	{
		/// <summary>
		/// SDK player handle passed to every JVSP call; Dispose releases it only when it is
		/// non-negative.
		/// </summary>
		int playerId;
		Thread decodeThread;
		/// <summary>
		/// Written by Start and Stop on the caller's thread and by DecodeLoop itself when the idle
		/// limit is hit; DecodeLoop exits once it is true.
		/// </summary>
		bool stopRequested;
		/// <summary>
		/// Cached by GetFrameCount; zero means the total is unknown, which makes DecodeLoop detect
		/// idleness by frame-number changes instead.
		/// </summary>
		int totalFrames;
		bool paused;
		/// <summary>
		/// Set in Start before the decode thread exists, so DecodeLoop sizes its buffer from them
		/// and they stay fixed for that loop.
		/// </summary>
		int frameWidth;
		int frameHeight;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (playerId >= 0)
				JVSV2SDK.JVSP_ReleasePlayer(playerId);
			base.Dispose(disposing);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool Open(string fileName)
		{
			if (JVSV2SDK.JVSP_OpenFile(playerId, fileName))
			{
				return true;
			}
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool Open(string fileName, ref int handle)
		{
			return Open(fileName);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool Open(string fileName, ref int handle, int option, bool flag, object state)
		{
			return Open(fileName);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int Start()
		{
			base.SetPosition(0);
			JVSV2SDK.JVSP_Play(playerId);
			// The size is queried after JVSP_Play, and the zero check below covers the case where
			// it is still unavailable.
			JVSV2SDK.JVSP_GetBitmapSize(playerId, ref frameWidth, ref frameHeight);
			if ((frameWidth == 0 || frameHeight == 0))
			{
				// The fallback keeps the decode buffer non-empty: 320*240*4 = 307200 bytes.
				frameWidth = 320;
				frameHeight = 240;
			}
			// Cleared before the thread starts so a flag left by an earlier Stop or idle exit does
			// not end the new loop at once.
			stopRequested = false;
			decodeThread = new Thread(new ThreadStart(DecodeLoop));
			decodeThread.Start();
			// OnSnaped is raised as soon as the thread is started, not when the first frame
			// arrives.
			OnSnaped();
			return 0;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void DecodeLoop()
		{
			int frame = 0;
			int idleCount = 0;
			int lastFrame = 0;
			// Four bytes per pixel, e.g. 704x576 gives 1622016 bytes; allocated once per loop and
			// freed after the loop ends, whichever way it ends.
			IntPtr buffer = Marshal.AllocHGlobal((((frameWidth * frameHeight) * 4)));
			while (!stopRequested)
			{
				Thread.Sleep(2);
				int current = JVSV2SDK.JVSP_GetCurFrameNum(playerId);    // 获取当前帧号
				// When the total is known, a poll counts as idle once the current frame passes the
				// last 24 frames (about one second at 25 fps), but not while paused. With no
				// total, a poll counts as idle when the frame number has not changed, again not while
				// paused.
				if (0 != totalFrames)
				{
					// Example: with 1000 total frames, polls start counting once the current frame
					// exceeds 976.
					if ((((((current > (totalFrames - 24))) && (!paused)))))
						++idleCount;
				}
				else
				{
					// A lastFrame of 0 means nothing has been recorded yet, so while the SDK
					// reports frame 0 the loop keeps re-recording and never counts idle.
					if (0 == lastFrame)
						lastFrame = current;
					else
					{
						if (lastFrame != current)                           // 之前获取的帧号和现在的不一样
						{
							lastFrame = current;
							idleCount = 0;                        // 无帧计数为0
						}
						else if (!paused)
							++idleCount;                          // 这里表示已经1帧或几帧了，还和以前一样，即画面没有动
					}
				}
				// Each poll sleeps at least 2 ms, so more than 6000 idle polls takes at least
				// about 12 seconds before the loop stops itself.
				if (idleCount > 6000)
				{
					stopRequested = true;
				}
				else
				{
					frame = current;
					// _frameCount holds the last frame handed on, so the same frame number is
					// never fetched or delivered twice.
					if (this._frameCount != frame)                // 视频流中的帧不一样
					{
						this._frameCount = frame;
						JVSV2SDK.JVSP_GetDecodedFrame(playerId, buffer);    // 解码一帧
						HandleDecodedFrame(buffer, frameWidth, frameHeight);
					}
				}
			}
			Marshal.FreeHGlobal(buffer);
		}

		//暂停/恢复

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Pause(bool pause)
		{
			paused = pause;
			base.Pause(pause);
		}

		//停止播放
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Stop()
		{
			// The join makes sure the thread has stopped using the buffer and playerId before
			// JVSP_Stop runs; it is skipped if the thread never started or has already exited.
			stopRequested = true;
			if (decodeThread != null && decodeThread.IsAlive)
			{
				decodeThread.Join();
			}
			// Resetting totalFrames puts the next Start back into change-detection mode until
			// GetFrameCount is called again.
			totalFrames = 0;
			paused = false;
			JVSV2SDK.JVSP_Stop(playerId);
			base.SetPosition(0);
		}

		//关闭播放组件
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Close()
		{
		}

		//返回当前文件总帧数

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetFrameCount()
		{
			// Besides returning the total, this refreshes the cached value that DecodeLoop reads.
			totalFrames = JVSV2SDK.JVSP_GetTotalFrames(playerId);
			return totalFrames;
		}

		//返回当前文件的播放速度
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override float GetFrameRate()
		{
			return 25.0f;
		}

		//返回当前总播放时间，单位为秒
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetFileTime()
		{
			// Integer division by the fixed 25 fps: 1000 frames gives 40 s and 24 frames gives 0.
			// It also refreshes totalFrames through GetFrameCount.
			return GetFrameCount() / 25;
		}

		//设置播放位置
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int SetPosition(int position)
		{
			if (GetPosition() != position)
			{
				// Seeks to a key frame. If the SDK then reports a positive frame, for example 125
				// after a request for 130, that frame is stored and returned. Otherwise the
				// requested position is returned and the base position is left as it was.
				if (JVSV2SDK.JVSP_GotoKeyFrame(playerId, position, false))
				{
					int current = JVSV2SDK.JVSP_GetCurFrameNum(playerId);
					if (current > 0)
					{
						base.SetPosition(current);
						return current;
					}
				}
				return position;
			}
			return position;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void HandleDecodedFrame(IntPtr buffer, int width, int height)
		{
			// The byte count matches the buffer DecodeLoop allocates: width*height*4.
			RawFrame(buffer, width, height, width * height * 4, Soft.VideoBase.ChromaType.RGB32, (long)0);
		}

		internal class JvsSupportRule : Soft.VideoBase.SdkRule
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override bool Support(string path, byte[] buffer)
			{
				// The match rests on the path alone; whenever the path lacks the table string, the
				// result is false whatever the buffer holds.
				if (path.Contains(StringTable2.StringTable2.GetString(415814)))
					return true;
				Encoding.ASCII.GetString(buffer).ToUpper();
				return false;
			}
		}
	}
}
