/*
 * Plays a video by pushing decoded frames from decoder callbacks into a bounded frame queue, then
 * rendering them on a play thread at the playback rate. Open asks the decoder to open the source
 * and fills in placeholder stream info, and Play starts two threads. The play thread reads the
 * frame at _position, renders it, advances by _speed in the current direction and sleeps to keep
 * time. When the queue lacks that frame, a second thread moves the decoder's position. Both
 * threads and the decoder callbacks share _position, _isReversePlay, status and frameStream, and
 * _lockObj orders queue access between them. Stop or the end of the file shuts both threads down.
 */
#define TRACE

using Audio;
using Checks;
using Imaging;
using Soft.Configuration;
using Soft.Core;
using Soft.Logging;
using Soft.SDK;
using Soft.Utils;
using Storage;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace Soft.VideoBase
{
	/// <summary>
	/// 视频播放类（实现视频文件播放）
	/// </summary>
	public class VideoPlayer : IVideoPlayer, IDisposable
	{
		#region IVideoPlayer 成员

		#region 高速播放相关

		///<summary>内部解码器实现</summary>
		internal IVideoDecoder Decoder;

		/// <summary>解码器读取到的实际帧速</summary>
		private float actualRate;

		/// <summary>原视频总帧数</summary>
		private int originalTotalFrame;

		/// <summary>解码器读取到的文件时长</summary>
		private int originalRealFrameRate;

		/// <summary>播放的帧速</summary>
		private float playbackRate;

		/// <summary>打开的视频地址 </summary>
		private string _url;

		/// <summary>当前播放位置 </summary>
		private int _position;

		/// <summary>是否反向播放 </summary>
		private bool _isReversePlay;

		/// <summary>是否释放了资源 </summary>
		private bool disposed = false;

		/// <summary>是否播放音频 </summary>
		private bool _audioEnabled;

		/// <summary>播放控制暂停 </summary>
		private System.Threading.ManualResetEvent pauseEvent;

		/// <summary>视框队列读取线程 </summary>
		private System.Threading.Thread playThread = null;

		/// <summary>解码位置控制线程</summary>
		private System.Threading.Thread networkThread = null;

		#endregion

		/// <summary>渲染器 </summary>
		private MemoryRenderer _renderer;

		/// <summary>音频播放对象 </summary>
		private PcmAudioPlayer _audioPlayer;

		/// <summary>帧数据队列 </summary>
		private FrameStream frameStream = null;

		///<summary>视频宽高 </summary>
		private Size _videoSize;

		/// <summary>指定在哪个窗口上播放 </summary>
		private IntPtr _windowHandle;

		/// <summary>播放速度（每次移动的帧数） </summary>
		private int _speed;

		/// <summary>持有本对象互斥锁 </summary>
		private readonly object _lockObj;

		/// <summary>视频播放状态 </summary>
		private volatile VideoStatus status;

		/// <summary>解码器是否已读取到视频信息 </summary>
		private bool isReturnRefDoneComplete;

		/// <summary>是否分段播放 </summary>
		private bool isSegment;

		/// <summary>第几段 </summary>
		private int mSegmentIndex;

		/// <summary>悬浮窗口解码器 </summary>
		private PIPDecoder pipDecoder;

		/// <summary>解码器在暂停状态下是否渲染单帧 </summary>
		private bool singleFrameRenderOnPause;

		/// <summary>截取的开始帧ID </summary>
		private int clipStart;

		/// <summary>截取的结束帧ID </summary>
		private int clipEnd;

		/// <summary>悬浮窗口是否开启 </summary>
		private bool pipEnabled;

		/// <summary>视频正在打开，尚未收到第一帧 </summary>
		private bool vedeoIsOpening;

		/// <summary>解码器解码完成 </summary>
		private bool decodeFinished;

		/// <summary>解码位置控制线程正在处理 </summary>
		private bool networkBusy;

		/// <summary>唤醒解码位置控制线程 </summary>
		private AutoResetEvent videoFrameMoveActionWaitHandle;

		/// <summary>播放线程读取时是否没有帧数据 </summary>
		private bool isAfterEndFrame;

		/// <summary>播放线程最后读取的位置 </summary>
		private int frameEnd;

		/// <summary>解码位置已调整 </summary>
		private bool lastPlaybackFrameFinished;

		//视频帧数据回传
		private FrameData _frameData = null;

		#endregion

		#region 事件

		/// <summary>
		/// Raised from WhileOutAction only when the play loop left because it reached the end, not
		/// when Stop ended it.
		/// </summary>
		public event EventHandler VideoEnded;

		public event EventHandler<VideoOpenedEventArgs> VideoOpened;

		public event EventHandler<VideoFeaturesChangedEventArgs> VideoFeaturesChanged;

		public event EventHandler VideoRefDone;

		public event EventHandler VideoStarted;

		public event EventHandler<VideoPausedEventArgs> VideoPaused;

		public event EventHandler<VideoResumedEventArgs> VideoResumed;

		public event EventHandler VideoStopped;

		public event EventHandler VideoDecodeStopped;

		public event EventHandler<VideoPositionChangedEventArgs> VideoPositionChanged;

		#endregion

		#region 公共内部属性和函数

		/// <summary>
		/// 音频播放对象（首次使用时创建）
		/// </summary>
		private PcmAudioPlayer AudioPlayer
		{
			// Created on first access, so calls such as Close or ClearQueue made before any audio
			// arrives still construct a player.
			get
			{
				if (_audioPlayer == null)
				{
					_audioPlayer = new PcmAudioPlayer(this);
				}
				return _audioPlayer;
			}
		}

		/// <summary>
		/// Uses in-memory frame storage; memory size 0 is turned into 60 by the internal
		/// constructor.
		/// </summary>
		public VideoPlayer(int index = 0)
			: this(true, 0, index)
		{
		}

		public VideoPlayer(int memorySize, int index = 0)
			: this(true, memorySize, index)
		{
		}

		/// <summary>
		/// Note the argument order (index, memorySize), which is the reverse of the overload it
		/// calls.
		/// </summary>
		public VideoPlayer(int index, int memorySize, bool singleFrameRenderOnPause = true)
			: this(memorySize, index)
		{
			this.singleFrameRenderOnPause = singleFrameRenderOnPause;
		}

		public VideoPlayer(bool useMemory, bool singleFrameRenderOnPause = true)
			: this(useMemory, 0, 0)
		{
			this.singleFrameRenderOnPause = singleFrameRenderOnPause;
		}

		/// <summary>
		/// Wires up the decoder and frame queue only; no source is opened until Open and no thread
		/// runs until Play.
		/// </summary>
		internal VideoPlayer(bool useMemory, int memorySize, int index = 0)
		{
			this._speed = 1;
			this._lockObj = new object();

			//在暂停时单帧渲染
			this.singleFrameRenderOnPause = true;
			this.vedeoIsOpening = true;
			this.videoFrameMoveActionWaitHandle = new AutoResetEvent(false);

			//第几段
			this.mSegmentIndex = index;

			var decoder = VideoDecoderUseProcess.GetVideoDecoder();
			this.Decoder = decoder;

			// Snapshot callback starts the PIP open and the stream info read, the frame callback
			// fills the queue, and the finish callback sets decodeFinished.
			this.Decoder.SetCallback(SnapedCallbackSDK, FrameDataCallbackSDK, DecodeFinishedCallbackSDK);
			// Starts signalled so the play loop does not block; only the play loop itself resets
			// it, and only when singleFrameRenderOnPause is false.
			pauseEvent = new System.Threading.ManualResetEvent(true); //视频队列读取线程暂停事件
			_renderer = new MemoryRenderer(this);
			if (useMemory)
			{
				// With 0 the queue holds 60 entries, for example 60 frames instead of none.
				if (memorySize == 0)
				{
					memorySize = 60;
				}
				frameStream = new MemoryFrameStream(memorySize);
			}
			else
			{
				frameStream = new FileFrameStream();
			}
		}

		#endregion

		/// <summary>
		/// 视频结束事件
		/// </summary>
		protected void OnVideoEnded(System.EventArgs e)
		{
			// Restores normal rate and speed before handlers run, so the next playback does not
			// keep a fast-forward setting.
			playbackRate = actualRate;
			_speed = 1;//防止使用上次的速度

			if (this.VideoEnded != null)
			{
				this.VideoEnded(this, e);
			}

			this.AudioPlayer.Close();
		}
		/// <summary>
		/// 【打开地址成功或失败】视频打开事件
		/// </summary>
		protected void OnVideoOpened(VideoOpenedEventArgs e)
		{
			if (this.VideoOpened != null)
			{
				this.VideoOpened(this, e);
			}
		}

		/// <summary>
		/// 视频音频特性改变事件
		/// </summary>
		protected void OnVideoFeaturesChanged(VideoFeaturesChangedEventArgs e)
		{
			if (this.VideoFeaturesChanged != null)
			{
				this.VideoFeaturesChanged(this, e);
			}
		}
		/// <summary>
		/// 【解码器判别出视频文件信息 和 开始播放触发】视频成功解码时事件
		/// </summary>
		protected void OnVideoRefDone(System.EventArgs e)
		{
			// Set even when the event is held back, so that Play can raise VideoRefDone later once
			// status is Playing.
			isReturnRefDoneComplete = true;

			if (this.VideoRefDone != null && (status == VideoStatus.Playing || status == VideoStatus.Pause))
			{
				this.VideoRefDone(this, e);
			}

		}

		/// <summary>
		/// 视频开始播放事件
		/// </summary>
		protected void OnVideoStarted(System.EventArgs e)
		{
			if (this.VideoStarted != null)
			{
				this.VideoStarted(this, e);
			}
		}

		/// <summary>
		/// 视频暂停事件
		/// </summary>
		protected void OnVideoPaused(VideoPausedEventArgs e)
		{
			if (this.VideoPaused != null)
			{
				this.VideoPaused(this, e);
			}
		}

		/// <summary>
		/// 视频继续播放事件
		/// </summary>
		protected void OnVideoResumed(VideoResumedEventArgs e)
		{
			if (this.VideoResumed != null)
			{
				this.VideoResumed(this, e);
			}
		}

		/// <summary>
		/// 视频停止事件
		/// </summary>
		protected void OnVideoStopped(System.EventArgs e)
		{
			if (this.VideoStopped != null)
			{
				this.VideoStopped(this, e);
			}
		}

		/// <summary>
		/// 解码器解码完成
		/// </summary>
		/// <param name="e"></param>
		protected void OnVideoDecodeStopped(System.EventArgs e)
		{
			if (this.VideoDecodeStopped != null)
			{
				this.VideoDecodeStopped(this, e);
			}
		}

		/// <summary>
		/// 视频位置改变事件
		/// </summary>
		protected void OnVideoPositionChanged(VideoPositionChangedEventArgs e)
		{
			if (this.VideoPositionChanged != null)
			{
				this.VideoPositionChanged(this, e);
			}
		}

		/// <summary>
		/// 在播放前检查资源。当资源没有打开时，抛出异常。
		/// </summary>
		private void CheckResMgk()
		{
			if (this.frameStream == null)
			{
				StateGuard.videoPlayerIsNotOpen();
			}
		}

		/// <summary>
		/// 在播放前检查视频是否是正在播放状态。当没有播放时，抛出异常。
		/// </summary>
		private void CheckIsPlaying()
		{
			if (!this.IsPlaying)
			{
				StateGuard.videoPlayerIsNotPlaying();
			}
		}

		public string Url
		{
			get
			{
				return _url;
			}
		}

		/// <summary>
		/// 播放的CamString
		/// </summary>
		public string CameraString
		{
			get
			{
				if (this.Decoder != null)
				{
					return this.Decoder.GetPvgPlayCamera();
				}
				return string.Empty;
			}
		}

		public void ClearUrl()
		{
			_url = "";
			this.Decoder.Close();
		}

		/// <summary>
		/// 获取指定位置和帧号的图像
		/// </summary>
		public Bitmap GetKeyFrame(int pos, ref long frameNum)
		{
			if (pipDecoder == null)
			{
				return null;
			}
			return pipDecoder.GetKeyFrame(pos, ref frameNum);
		}

		public int OriginalTotalFrame
		{
			get
			{
				return originalTotalFrame;
			}
		}

		/// <summary>
		/// 可播放的总帧数，分段播放时为本段的帧数
		/// </summary>
		public int FrameCount
		{
			get
			{
				if (isSegment)
				{
					// For example clipStart 1000 and clipEnd 1500 give 500 playable frames.
					return FrameEnd - FrameStart;
				}

				return originalTotalFrame;
			}
		}

		private int EndFrame
		{
			get
			{
				// Before the stream info arrives, clipEnd is still 0 and originalTotalFrame holds
				// the placeholder from Open, which keeps playback from stopping early.
				if (isSegment && isReturnRefDoneComplete)
				{
					return this.clipEnd;
				}
				else
				{
					return this.originalTotalFrame;
				}
			}
		}

		public int Position
		{
			get
			{
				CheckIsPlaying();
				if (isSegment)
				{
					// Returns the position relative to the segment, for example _position 1200
					// with FrameStart 1000 gives 200, and 0 while still before the segment.
					return System.Math.Max(_position - FrameStart, 0);
				}

				return _position;
			}
			set
			{
				CheckIsPlaying();
				// The range check uses the whole file's frame count even in segment mode, and the
				// segment offset is added afterwards: value 200 with FrameStart 1000 becomes
				// _position 1200.
				if (value <= -1 || value >= originalTotalFrame)
				{
					// 在位置指针（Position）超出范围时引发异常。
					throw new ArgumentOutOfRangeException("value");
				}

				// Drops audio queued for the old position, so it is not played after the jump.
				this.AudioPlayer.ClearQueue();

				if (isSegment)
				{
					_position = value + FrameStart;
				}
				else
				{
					_position = value;
				}
				// The decoder goes on from the new position (an A-B jump back after it reached the end).
				decodeFinished = false;

				// Wakes the play loop if it is blocked, so it reads at the new position.
				pauseEvent.Set();

			}
		}

		public bool PipEnabled
		{
			get
			{
				return pipEnabled;
			}
			set
			{
				pipEnabled = value;
			}
		}


		/// <summary>
		/// 播放器状态
		/// </summary>
		public VideoStatus Status
		{
			get
			{
				return this.status;
			}
		}

		/// <summary>
		/// 网络流对象
		/// </summary>
		public IMediaNetwork Network
		{
			get
			{
				if (this.Decoder == null)
					return null;
				return this.Decoder.Network;
			}
		}

		/// <summary>
		/// 时间长度，以秒为单位。
		/// </summary>
		public float Duration
		{
			get
			{
				// Frames divided by frames per second, for example 1500 / 25 = 60 seconds; until
				// the real count arrives this uses the int.MaxValue placeholder.
				return (float)originalTotalFrame / ((float)playbackRate * 1.0f);
			}
		}

		/// <summary>
		/// 当前是否为播放反转（即由尾至头）
		/// </summary>
		public bool IsReversed
		{
			get
			{
				return _isReversePlay;
			}
		}

		/// <summary>
		/// 指示是否播放音频
		/// </summary>
		public bool AudioEnabled
		{
			get
			{
				return _audioEnabled;
			}
			set
			{
				_audioEnabled = value;
				// Turning audio off empties the queue; turning it back on does not restore the
				// dropped samples.
				if (!value)
				{
					this.AudioPlayer.ClearQueue();
				}
			}
		}

		/// <summary>
		/// 是否正在播放。
		/// （包括文件尚未播放完时的暂停状态，播放结束则为Stop）
		/// </summary>
		public bool IsPlaying
		{
			// Pause and SingleFrame count as playing, and both worker loops keep running while
			// this is true.
			get { return status == VideoStatus.Playing || status == VideoStatus.Pause || status == VideoStatus.SingleFrame; }
		}

		/// <summary>
		/// 播放的窗口句柄。
		/// </summary>
		public IntPtr WindowHandle
		{
			get { return _windowHandle; }
			set { _windowHandle = value; }
		}

		/// <summary>
		/// 播放的实际帧速（帧/秒）
		/// </summary>
		public float ActualRate
		{
			get
			{
				return actualRate;
			}
		}

		/// <summary>
		/// 播放的帧率（帧/秒）（>0)
		/// </summary>
		public float PlaybackRate
		{
			get
			{
				return playbackRate;
			}
			set
			{
				// The play loop reads this on every frame to compute its interval of 1000 / rate
				// milliseconds.
				if (value != playbackRate)
				{
					playbackRate = value;
				}
			}
		}

		/// <summary>
		/// 播放速度（>0)
		/// </summary>
		public int PlaybackSpeed
		{
			get
			{
				return _speed;
			}
			set
			{
				// Number of frames _position moves after each rendered frame, in either direction.
				if (value <= 0)
				{
					throw new System.ArgumentException("倍率设置必须>0");
				}

				if (_speed != value)
				{
					_speed = value;
				}
			}
		}

		/// <summary>
		/// 视频图像大小。设置不受支持。
		/// </summary>
		public Size VideoSize
		{
			get
			{
				return _videoSize;
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// 渲染器
		/// </summary>
		public MemoryRenderer Renderer
		{
			get { return _renderer; }
		}
		/// <summary>
		/// 截取开始帧
		/// </summary>
		public int FrameStart
		{
			get
			{
				return clipStart;
			}
		}
		/// <summary>
		/// 截取结束帧
		/// </summary>
		public int FrameEnd
		{
			get
			{
				return EndFrame;
			}
		}

		/// <summary>
		/// 解码器在暂停状态下是否渲染单帧
		/// </summary>
		public bool SingleFrameRenderOnPause
		{
			get
			{
				return singleFrameRenderOnPause;
			}
			set
			{
				singleFrameRenderOnPause = value;
			}
		}

		#region IDisposable 成员

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				this.disposed = true;

				if (disposing)
				{
					// Setting Stop and releasing pauseEvent lets the play loop exit; joining it
					// first keeps pauseEvent and the frame stream alive while that thread still
					// uses them.
					if (this.IsPlaying)
					{
						this.status = VideoStatus.Stop;
						pauseEvent.Set();
						playThread.Join();
					}
					pauseEvent.Dispose();

					if (this.frameStream != null)
						this.frameStream.Dispose();

					this.Decoder.Dispose();
					_renderer.Dispose();
					if (pipDecoder != null)
					{
						pipDecoder.Close();
						pipDecoder.Dispose();
					}
				}
			}
		}

		#endregion

		#region IVideoPlayer 成员

		/// <summary>
		/// 打开一个本地或者远程视频流文件
		/// </summary>
		/// <param name="videoPath">视频文件名（带文件扩展名和全路径）或者网络地址</param>
		/// <returns>是否打开成功</returns>
		public bool Open(string videoPath)
		{
			// Segment settings from an earlier run are cleared, so SegmentPlay must be called
			// after Open.
			ClearParamForStatus();
			if (PipEnabled && pipDecoder == null)
			{
				pipDecoder = new PIPDecoder();
			}
			bool isSuc = true;
			isReturnRefDoneComplete = false;

			if (IsPlaying)
			{
				Stop();
			}

			_url = videoPath;

			// Passed by reference so the decoder can report a result code, which the failure event
			// carries in Openresult.
			int openRet = -5;

			bool success = this.Decoder.Open(videoPath, ref openRet, VideoBaseConfig.PlayDecodeFlag, VideoBaseConfig.IsOpenPlayAudio, null);
			if (success == true)
			{
				VideoTypeSDK type = this.Decoder.GetVideoType();
				// The snapshot callback may already have supplied real values; if not,
				// placeholders of 25 fps and int.MaxValue frames stand until SetPipDecodoer
				// replaces them.
				if (!isReturnRefDoneComplete)
				{
					actualRate = 25;
					originalTotalFrame = int.MaxValue;
					playbackRate = actualRate;
					originalRealFrameRate = 400000;
				}

				status = VideoStatus.Ready;

				// 引发视频文件打开成功事件
				this.OnVideoOpened(new VideoOpenedEventArgs(videoPath, true, type.ToString()));
			}
			else
			{
				isSuc = false;
				status = VideoStatus.Init;

				VideoOpenedEventArgs e = new VideoOpenedEventArgs(videoPath, false);
				e.Openresult = openRet;
				// 引发失败事件
				this.OnVideoOpened(e);
				_url = "";
			}
			return isSuc;
		}

		/// <summary>
		/// 关闭视频文件
		/// </summary>
		public void Close()
		{
			if (this.IsPlaying)
				this.Stop();
			// Close ends in Dispose, which releases the decoder, renderer and frame stream of this
			// instance.
			this.Decoder.Close();
			this.Dispose();
		}

		/// <summary>
		/// 播放
		/// </summary>
		public void Play()
		{
			// Called on both the start and the resume path; Pause makes the matching call with
			// false.
			this.Decoder.SetRealStream(true);
			CheckResMgk();

			if (!IsPlaying)
			{
				// Must be set before the threads start, since both loops exit as soon as IsPlaying
				// is false.
				status = VideoStatus.Playing;
				_renderer.Reset();

				frameStream.Open();

				int startedId = Decoder.Start();

				_position = 0;
				_isReversePlay = false;
				Thread.Sleep(0);

				//解码视频
				playThread = new System.Threading.Thread(new System.Threading.ThreadStart(videoPlayAction));
				playThread.Name = "解码视频";
				playThread.Start();

				// Clears any leftover signal, so the network thread waits for the play loop's
				// first request.
				videoFrameMoveActionWaitHandle.Reset();
				networkThread = new System.Threading.Thread(new System.Threading.ThreadStart(networkAction));
				networkThread.Name = "网络对象";
				networkThread.Start();

				VideoStartedEventArgs e = new VideoStartedEventArgs(this, mSegmentIndex);
				e.StartedId = startedId;

				this.OnVideoStarted(e); // 引发视频文件成功播放事件
				this.OnVideoFeaturesChanged(new VideoFeaturesChangedEventArgs(Decoder.Features));

				// If the stream info arrived before Play, OnVideoRefDone held the event back
				// because status was not Playing yet, so it is raised here.
				if (isReturnRefDoneComplete)
				{
					this.OnVideoRefDone(new VideoIsSegementPlayEventArgs(isSegment));
				}
			}
			else
			{
				// Adding 2 undoes the 2 taken off when reverse play began, for example 50 to 48
				// going back and 48 to 50 coming forward again.
				if (_isReversePlay)
				{
					// 从反方向切换回正向时位置后移
					_position += 2;
					_isReversePlay = false;
					this.AudioEnabled = true;
				}
				status = VideoStatus.Playing;
				pauseEvent.Set();
				this.AudioPlayer.Resume();

				// 引发视频文件成功继续播放事件
				this.OnVideoResumed(new VideoResumedEventArgs(status, _isReversePlay));
			}
		}

		/// <summary>
		/// 反向播放
		/// </summary>
		public void ReversePlay()
		{
			CheckIsPlaying();

			if (!_isReversePlay)
			{
				// Clearing this makes the network thread reposition the decoder on its next
				// wake-up, even when the frame is in the queue.
				lastPlaybackFrameFinished = false;
				_isReversePlay = true;
				// Clamped at the start of the file, for example position 1 becomes -1 and then 0.
				_position -= 2;
				_position = Math.Max(0, _position);
			}

			status = VideoStatus.Playing;
			pauseEvent.Set();

			// 引发视频文件成功继续播放事件
			this.OnVideoResumed(new VideoResumedEventArgs(status, _isReversePlay));
			// Reverse play runs without sound; the setter also empties the audio queue, and Play
			// turns audio back on when switching forward.
			this.AudioEnabled = false;
		}

		/// <summary>
		/// 清除分段播放参数
		/// </summary>
		private void ClearParamForStatus()
		{
			isSegment = false;
			clipStart = 0;
			clipEnd = 0;
		}

		public void SegmentPlay()
		{
			// stCursorMove may turn segment mode off again when the file has fewer than 1500
			// frames.
			isSegment = true;
			Play();
		}

		/// <summary>
		/// 暂停视频流
		/// </summary>
		public void Pause()
		{
			CheckIsPlaying();

			// With singleFrameRenderOnPause the play loop keeps re-rendering the current frame
			// every 40 ms without advancing; otherwise it resets pauseEvent and blocks.
			status = VideoStatus.Pause;

			// The queue is emptied only when the decoder reports true for leaving real-stream
			// mode.
			if (this.Decoder.SetRealStream(false))
				frameStream.Clear();

			// 引发视频文件成功暂停播放事件
			this.OnVideoPaused(new VideoPausedEventArgs(status, _isReversePlay));
			this.AudioPlayer.Pause();
		}

		/// <summary>
		/// 停止播放
		/// </summary>
		public void Stop()
		{
			// Runs before the playing check, so segment settings are cleared even when the check
			// throws.
			ClearParamForStatus();
			CheckIsPlaying();

			status = VideoStatus.Stop;

			// With status already Stop, waking the network thread lets its loop see that playback
			// ended and return.
			videoFrameMoveActionWaitHandle.Set();

			if (!networkThread.Join(5000))
				networkThread.Abort();

			// Releases a paused play loop so it can reach its loop test and run WhileOutAction.
			pauseEvent.Set(); //播放线程可以继续运行并退出

			if (!playThread.Join(5000))
				playThread.Abort();

			// Because the loop ended through Stop, WhileOutAction does not raise VideoEnded here.
			_position = 0;
			isReturnRefDoneComplete = false;

			// 引发视频停止播放
			this.OnVideoStopped(System.EventArgs.Empty);

			this.AudioPlayer.Close();

			ClosePipWindow();
		}

		private void ClosePipWindow()
		{
			if (PipEnabled && pipDecoder != null)
			{
				pipDecoder.Close();
			}
		}

		/// <summary>
		/// 逐帧向前。
		/// 位置指针（Position）向后移动一帧。
		/// </summary>
		public void NextFrame()
		{
			// Leaving reverse adds back the 2 frames taken off when reverse began.
			if (_isReversePlay)
			{
				_isReversePlay = false;
				_position += 2;
			}

			// Lets a blocked play loop run one iteration; Pause then sets the state, and
			// SingleFrame makes that iteration render one frame and advance.
			pauseEvent.Set();

			this.Pause();
			// After the frame renders, the play loop turns SingleFrame back into Pause when
			// singleFrameRenderOnPause is set.
			status = VideoStatus.SingleFrame;
		}


		/// <summary>
		/// 逐帧向后。
		/// 位置指针（Position）向前移动一帧。
		/// </summary>
		public void PrevFrame()
		{
			if (!_isReversePlay)
			{
				_isReversePlay = true;
				_position -= 2;
				_position = Math.Max(0, _position);
			}

			pauseEvent.Set();
			this.Pause();
			status = VideoStatus.SingleFrame;
		}


		#endregion

		#region 视频帧数据处理

		/// <summary>
		/// 当前播放帧的时间戳
		/// </summary>
		public long VideoTimestamp { get; set; }

		/// <summary>
		/// 视频播放线程，从帧数据队列读取并渲染
		/// </summary>
		private void videoPlayAction()
		{
			var isNextFrameFinishedPlay = false;
			decodeFinished = false;

			System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();//帧间隔计时
			System.Diagnostics.Stopwatch swNetwork = new System.Diagnostics.Stopwatch();

			// The network thread is not signalled until the frame callback clears this on the
			// first video frame.
			vedeoIsOpening = true;
			Thread.Sleep(500);

			while (this.IsPlaying)
			{
				swNetwork.Restart();
				//检查视频暂停状态
				pauseEvent.WaitOne();

				// Copied once, so the whole iteration uses one direction and position even if
				// other threads change them meanwhile.
				bool isReverse = _isReversePlay;
				int position = _position;
				// Read before the queue: frames decoded up to the end are in it by then.
				bool finished = decodeFinished;

				FrameData data = null;
				// The same lock guards the frame callback's Write and the network thread's decoder
				// unpause.
				lock (_lockObj)
				{
					data = frameStream.Read(position, isReverse);
				}

				if (data != null)
				{
					//播放音频
					if (!(singleFrameRenderOnPause && this.status == VideoStatus.Pause))
					{
						for (int j = 0; j < data.Audios.Count; j++)
						{
							this.AudioPlayer.Enqueue(data.Audios[j].Clone());
						}
					}

					this.VideoTimestamp = data.TimeStamp;

					//显示视频帧图像
					_renderer.PrevFrameData(data);
				}

				// Forward decoding resumes once the queue has room; in reverse the network thread
				// drives the decoder by seeking.
				if (frameStream.CanWrite && !_isReversePlay)
				{
					this.Decoder.Pause(false);
				}

				// Signals the network thread only when it is idle; it receives the position just
				// read and whether that frame was missing.
				if (!networkBusy && !vedeoIsOpening)
				{
					frameEnd = position;
					isAfterEndFrame = (data == null);
					videoFrameMoveActionWaitHandle.Set();
				}

				if (data != null)
				{
					if (singleFrameRenderOnPause && this.status == VideoStatus.Pause)
					{
						// Paused: the frame is redrawn every 40 ms and the position stays where it
						// is.
						Thread.Sleep(40);
						_renderer.RenderFrame();
						continue;
					}

					if (isReverse)
					{
						_position = Math.Max(0, _position - _speed);
					}
					else
					{
						// Clamped to the last frame, for example 1500 frames, position 1498 and
						// speed 4 give 1499.
						_position = Math.Min(originalTotalFrame - 1, _position + _speed);
					}

					if (singleFrameRenderOnPause && this.status == VideoStatus.SingleFrame)
					{
						this.status = VideoStatus.Pause;
					}

					_renderer.RenderFrame();

					if (isSegment && data.FrameNumber < FrameStart)
					{
						// A frame from before the segment start triggers a background
						// recalculation of the bounds, which also moves to the segment start.
						Task.Factory.StartNew(stCursorMove);
					}
					var frameNumber = Math.Max(0, data.FrameNumber - FrameStart);
					this.OnVideoPositionChanged(new VideoPositionChangedEventArgs(frameNumber));

					// Playback goes on until the boundary, for example with EndFrame 1500 it ends
					// once _position reaches 1499.
					if ((isReverse && _position > 0) || (!isReverse && _position < EndFrame - 1))
					{
						// For example 25 fps gives 40 ms; if 12 ms passed since the last restart,
						// only 28 ms are slept.
						int timeSpan = (int)(1000f / playbackRate);

						//调整视框播放速度
						if (sw.IsRunning)
						{
							sw.Stop();
							timeSpan = Math.Max(0, timeSpan - Convert.ToInt32(sw.ElapsedMilliseconds));
						}
						// Waits of 0 ms or of 1000 ms and more are skipped.
						if (timeSpan > 0 && timeSpan < 1000)
							System.Threading.Thread.Sleep(timeSpan);
						sw.Restart();
					}
					else
					{
						isNextFrameFinishedPlay = true;
						break;
					}
				}
				else
				{
					// No frame yet: poll every 10 ms; playback ends only if decoding had already
					// finished before this read.
					System.Threading.Thread.Sleep(10);

					//解码完成且队列中没有数据，播放结束
					if (finished)
					{
						isNextFrameFinishedPlay = true;
						break;
					}
				}

				// Without repeated rendering, a paused or single-frame state blocks the loop at
				// pauseEvent on its next pass.
				if (!singleFrameRenderOnPause)
				{
					if (this.status == VideoStatus.SingleFrame || this.status == VideoStatus.Pause)
					{
						pauseEvent.Reset();
					}
				}
			} //end whlie

			WhileOutAction(isNextFrameFinishedPlay);
		}

		private void WhileOutAction(bool isNextFrameFinishedPlay)
		{
			//等待解码位置控制线程处理完成
			while (this.networkBusy)
			{
				Thread.Sleep(2);
			}

			this.frameStream.Clear();
			Decoder.Stop();

			ClosePipWindow();
			Thread.Sleep(300);

			this.frameStream.Close();
			// The network thread is released after status becomes Stop, so its loop exits instead
			// of seeking again.
			this.status = VideoStatus.Stop;
			videoFrameMoveActionWaitHandle.Set();

			// 引发视频文件成功播放结束事件
			if (isNextFrameFinishedPlay)
			{
				OnVideoEnded(System.EventArgs.Empty);
			}

			// Reset so the next first video frame records the size again.
			this._videoSize = Size.Empty;
		}

		/// <summary>
		/// 解码位置控制线程，队列中没有要播放的帧时调整解码位置
		/// </summary>
		private void networkAction()
		{
			while (this.IsPlaying)
			{
				// Woken by the play loop, by Stop or by WhileOutAction; after the last two
				// IsPlaying is false and the loop ends.
				videoFrameMoveActionWaitHandle.WaitOne();
				if (!this.IsPlaying)
				{
					break;
				}

				networkBusy = true;

				bool reserve = _isReversePlay;
				int localPosition = frameEnd;

				// Repositions when the frame is missing from the queue or a reposition was
				// requested, either by ReversePlay or by the queue filling up.
				if (!frameStream.Exist(localPosition) || lastPlaybackFrameFinished == false)
				{
					if (reserve)
					{
						// In reverse the seek target moves back so that the queue's capacity
						// window ends near the wanted frame: frameEnd 500 with capacity 60 gives
						// 500 - 60 + 1 + MemStreamAdaputer, clamped at 0.
						localPosition = localPosition - frameStream.Capacity + 1
							 + FrameStream.MemStreamAdaputer;
						localPosition = Math.Max(0, localPosition);
					}

					if (isAfterEndFrame)
					{
						if (reserve == false)
						{
							// Going forward, playback jumps to the seek target, which is the
							// missing frame itself; in reverse _position is left as it is.
							this._position = localPosition;
						}
						lastPlaybackFrameFinished = true;
						Decoder.SetPosition(localPosition);
					}
					else if (reserve && frameStream.CanWrite)
					{
						lastPlaybackFrameFinished = true;

						//调整解码位置
						Decoder.SetPosition(localPosition);
					}
				}

				// Uses the same lock as the frame callback, so this unpause does not overlap a
				// Write and its Pause(true).
				lock (_lockObj)
				{
					if (frameStream.CanWrite && !_isReversePlay)
					{
						Decoder.Pause(false);
					}
				}

				networkBusy = false;
				videoFrameMoveActionWaitHandle.Reset();
			} //while
		}

		/// <summary>
		/// 计算分段播放的开始帧和结束帧（视频分为4段）
		/// </summary>
		private void stCursorMove()
		{
			try
			{
				// Splits the file into four segments, for example 6000 frames give 1500 each;
				// index 2 gives 3000 to 4500, and index 3 runs to 6000.
				int frameCount = Decoder.GetFrameCount();
				int fileTime = Decoder.GetFileTime();
				float frameRate = Decoder.GetFrameRate();

				// Files under 1500 frames are always played whole.
				if (frameCount < 1500)
				{
					isSegment = false;
				}

				if (isSegment)
				{
					int segmentLength = 0;
					if (frameCount > 0)
					{
						segmentLength = frameCount / 4;
					}
					if (segmentLength == 0 && frameRate > 0f)
					{
						segmentLength = fileTime / 4 * (int)frameRate;
					}

					clipStart = segmentLength * mSegmentIndex;
					clipEnd = FrameStart + segmentLength;
					if (mSegmentIndex + 1 == 4)
					{
						clipEnd = frameCount;
					}

					// Moves playback to the segment start; the Position setter throws when not
					// playing, and the catch below logs that.
					Position = 0;
				}
			}
			catch (Exception ex)
			{
				SoftLogger.Logger.Error(ex.Message);
			}
		}

		#endregion

		#region AVstartSDK 访问接口实现
		/// <summary>
		/// 预解码回调
		/// </summary>
		private void SnapedCallbackSDK()
		{
			// The two tasks run independently, with no order between opening the PIP window and
			// reading the stream info.
			try
			{
				// 悬浮窗口打开视频
				Task.Factory.StartNew(setPipeOpenCallBack);
				// 读取视频信息
				Task.Factory.StartNew(SetPipDecodoer);

			}
			catch (Exception ex)
			{
				SoftLogger.Logger.Error(ex.Message);
			}
		}

		/// <summary>
		/// 完成解码回调
		/// </summary>
		private void DecodeFinishedCallbackSDK()
		{
			// The event is raised before the flag is set, so handlers still see decodeFinished as
			// false.
			OnVideoDecodeStopped(System.EventArgs.Empty);
			decodeFinished = true;
		}

		/// <summary>
		/// 帧数据回调
		/// </summary>
		/// <param name="size">每张图片的大小</param>
		/// <param name="outFrameData">每一帧的数据</param>
		private void FrameDataCallbackSDK(int size, FrameData outFrameData)
		{
			// Frames that arrive after Stop are dropped.
			if (status == VideoStatus.Stop)
			{
				return;
			}

			FrameData fd = outFrameData;

			if (fd.ChromaType == ChromaType.AUDIO)
			{
				// outFrameData 会被释放，所以需要生成新的对象
				IntPtr pBuffer = Marshal.AllocHGlobal(fd.Size);
				// The copy is handed to the audio player, which receives the only pointer to this
				// buffer.
				Win32API.CopyMemory(pBuffer, fd.Buffer, (uint)fd.Size);

				this.AudioPlayer.Enqueue(new FrameData.AudioData()
				{
					Buffer = pBuffer,
					Size = fd.Size,
					TimeStamp = fd.TimeStamp,
				});
			}
			else
			{
				_frameData = outFrameData;

				// Taken from the first video frame only; WhileOutAction clears it for the next
				// run.
				if (_videoSize == Size.Empty)
				{
					_videoSize = new Size(fd.Width, fd.Height);
				}

				if (vedeoIsOpening)//收到第一帧，视频已打开
				{
					vedeoIsOpening = false;
				}

				lock (_lockObj)
				{
					this.frameStream.Write(fd);

					// Queue full: the decoder pauses and a reposition is requested, and the play
					// loop or network thread unpauses it once there is room.
					if (!frameStream.CanWrite)
					{
						Decoder.Pause(true);

						lastPlaybackFrameFinished = false;
					}
				}
			}
		}

		/// <summary>
		/// 悬浮窗口打开当前视频
		/// </summary>
		private void setPipeOpenCallBack()
		{
			if (PipEnabled && pipDecoder != null)
			{
				pipDecoder.Open(Decoder.GetVideoType(), _url);
			}
		}

		/// <summary>
		/// 读取视频的帧数、时长和帧速
		/// </summary>
		private void SetPipDecodoer()
		{
			int frameCount = Decoder.GetFrameCount();
			int fileTime = Decoder.GetFileTime();
			float frameRate = Decoder.GetFrameRate();

			// Reads its frame count from the decoder directly, so it does not depend on the rate
			// values set below.
			stCursorMove();

			// A rate outside 0 to 50 is rebuilt from frames over time, for example 1500 / 60 = 25;
			// if it is still outside that range, 25 is used.
			if (frameRate <= 0f || frameRate > 50f)
			{
				if (fileTime != 0)
				{
					frameRate = (float)frameCount / (float)fileTime;
				}
			}
			if (frameRate <= 0f || frameRate > 50f)
			{
				frameRate = 25f;
			}

			if (fileTime > 0)
			{
				originalRealFrameRate = fileTime;
			}

			actualRate = frameRate;
			playbackRate = actualRate;

			// Replaces the int.MaxValue placeholder only when a real count exists; OnVideoRefDone
			// still holds the event back unless status is Playing or Pause.
			if (frameCount > 0 && status != VideoStatus.Stop)
			{
				originalTotalFrame = frameCount;
				this.OnVideoRefDone(new VideoIsSegementPlayEventArgs(isSegment));
			}
		}

		#endregion

	}

}
