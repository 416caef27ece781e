/*
 * Buffers decoded audio chunks and plays them on a dedicated thread through the PCM sound SDK,
 * with channel count, sample rate and sample width read from the owning player's decoder. Enqueue
 * is the producer: it opens the sound device lazily on the first chunk and queues chunks under a
 * lock. The PlayLoop thread dequeues each chunk, records its timestamp and hands it to the SDK.
 * Close stops and joins that thread before it disposes leftover chunks and releases the sound
 * handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Soft.VideoBase;
using System.Threading;
using System.Diagnostics;
using log4net;


namespace Audio
{
	/// <summary>
	/// 音频输出控制
	/// </summary>
	internal class PcmAudioPlayer
	{
		/// <summary>
		/// Shared between Enqueue and the play thread; every access that dequeues or enqueues while
		/// the thread may run locks on the queue itself.
		/// </summary>
		private readonly System.Collections.Generic.Queue<Soft.VideoBase.FrameData.AudioData> audioQueue;
		/// <summary>
		/// Set by Enqueue and by Close to wake PlayLoop when it is blocked on an empty queue;
		/// auto-reset, so each Set releases one wait.
		/// </summary>
		private readonly System.Threading.AutoResetEvent dataEvent;
		private bool isOpen;
		private bool isRunning;
		/// <summary>
		/// Handle filled in by PSC_OpenSound; zero means no device is open.
		/// </summary>
		private int soundHandle;
		private System.Threading.Thread playThread;
		private Soft.VideoBase.VideoPlayer player;
		private long playedTimeStamp;
		private bool isPaused;
		private System.Diagnostics.Stopwatch stopwatch;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PcmAudioPlayer(Soft.VideoBase.VideoPlayer videoPlayer)
		{
			stopwatch = new System.Diagnostics.Stopwatch();
			player = videoPlayer;
			audioQueue = new System.Collections.Generic.Queue<Soft.VideoBase.FrameData.AudioData>();
			dataEvent = new System.Threading.AutoResetEvent(false);
		}
		public int QueueLength
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return audioQueue.Count;
			}
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Enqueue(Soft.VideoBase.FrameData.AudioData data)
		{
			// With audio disabled the chunk is disposed at once and nothing is queued.
			if (player.AudioEnabled)
			{
				// If AudioChannel is zero, OpenSound does nothing and isOpen stays false, so the
				// chunk is disposed below and the open is retried on the next call.
				if (!isOpen)
				{
					OpenSound();
				}
				if (isOpen)
				{
					lock (audioQueue)
					{
						audioQueue.Enqueue(data);
					}
					// Signals after the lock is released, so a waiting play thread can dequeue the
					// new chunk right away.
					dataEvent.Set();
					return;
				}
				data.Dispose();
			}
			else
				data.Dispose();
		}
		public long PlayedTimeStamp
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return playedTimeStamp;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				playedTimeStamp = value;
			}
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void OpenSound()
		{
			if (AudioChannel > 0)
			{
				global::Soft.SDK.PcmSoundCtrl.PSC_OpenSound(ref this.soundHandle, (ushort)AudioChannel, (ushort)SamplesPerSec, (ushort)BitsPerSample);
				// Success is judged only by a non-zero handle; only then are the flags set and the
				// play thread started.
				if (this.soundHandle != 0)
				{
					isRunning = true;
					isOpen = true;
					playThread = new System.Threading.Thread(new System.Threading.ThreadStart(PlayLoop));
					playThread.Start();
				}
			}
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Close()
		{
			if (!isOpen)
			{
				return;
			}
			// Order matters: clearing the flag and signalling the event lets a PlayLoop blocked in
			// WaitOne exit, and Join waits for it before the handle is closed below.
			isRunning = false;
			dataEvent.Set();
			if (playThread != null && playThread.IsAlive)
			{
				playThread.Join();
			}
			while (audioQueue.Count > 0)
			{
				audioQueue.Dequeue().Dispose();
			}
			if (soundHandle != 0)
			{
				global::Soft.SDK.PcmSoundCtrl.PSC_CloseSound(this.soundHandle);
				this.soundHandle = 0;
			}
			// Clears any pause so a later reopen starts playing immediately.
			Resume();
			isOpen = false;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Release()
		{
			Close();
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ClearQueue()
		{
			lock (audioQueue)
			{
				while (audioQueue.Count > 0)
				{
					// The using block disposes each dequeued chunk without keeping it.
					using (audioQueue.Dequeue())
					{ }
				}
			}
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Pause()
		{
			isPaused = true;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Resume()
		{
			isPaused = false;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void PlayLoop()
		{
			while (isRunning)
			{
				bool hasData = false;
				// Placeholder only; it is replaced when a chunk is actually dequeued.
				Soft.VideoBase.FrameData.AudioData data = new Soft.VideoBase.FrameData.AudioData();
				if (!isPaused)
				{
					lock (audioQueue)
					{
						if (audioQueue.Count > 0)
						{
							hasData = true;
							data = audioQueue.Dequeue();
						}
					}
					if (hasData)
					{
						// Only chunks with a non-zero buffer are sent to the device.
						if (data.Buffer != IntPtr.Zero)
						{
							stopwatch.Restart();
							// The timestamp is updated before the chunk is played, so
							// PlayedTimeStamp reports the chunk currently being output.
							PlayedTimeStamp = data.TimeStamp;
							Thread.Sleep(5);
							global::Soft.SDK.PcmSoundCtrl.PSC_PlaySound(this.soundHandle, data.Buffer, (uint)data.Size);
							data.Dispose();
						}
					}
					else
					{
						// Blocks until the next Enqueue or Close signals; on wake the loop
						// re-checks isRunning.
						if (audioQueue.Count == 0)
						{
							dataEvent.WaitOne();
						}
					}
				}
			}
		}
		/// <summary>
		/// Format values are read from the player's decoder on every access, so OpenSound uses
		/// whatever the decoder reports when the first chunk arrives.
		/// </summary>
		private int AudioChannel
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return player.Decoder.AudioChannel;
			}
		}
		private int SamplesPerSec
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return player.Decoder.AudioSamplesPerSec;
			}
		}
		private int BitsPerSample
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return player.Decoder.AudioSampleBitPer;
			}
		}
	}
}
