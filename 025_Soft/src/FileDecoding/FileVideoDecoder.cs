/*
 * Decodes video and audio files through a port-based native SDK that reports frames, reference
 * completion and file end by callbacks. Open registers all three callbacks, opens the file
 * together with a reference file, reads the decoder type and sets the CanSeek feature from it.
 * OnFrame receives both on-screen time records and picture or audio frames: the time record is
 * kept as text and attached to every later frame passed to RawFrame. Frame count, duration and
 * rate are fetched from the SDK together on first request and cached. Stop and SetPosition
 * serialize on _syncRoot, and the _stopped, _seeking and _skipNextFrame flags decide which
 * callback work is dropped.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Soft.Logging;
using Soft.SDK;
using Soft.VideoBase;

namespace FileDecoding
{
	[SupportSdkRule(typeof(FileVideoDecoder.FileSupportRule))]
	internal class FileVideoDecoder : VideoDecoderBase
	{
		private FileDecodeSDK.CallBackDecodeRefDoneEventHandler _decodeRefDoneCallBack;

		private FileDecodeSDK.CallBackFrame _frameCallBack;

		private FileDecodeSDK.CallBackFileEnd _fileEndCallBack;

		/// <summary>
		/// Filled by GetDecoderType after a successful open. Stop sets it to -1, which
		/// OnDecodeRefDone takes as a request to query the type again.
		/// </summary>
		internal VideoTypeSDK _videoType;

		private int _port = -1;

		/// <summary>
		/// A value of 0 means the video parameters have not been fetched yet. All three parameter
		/// getters share this cache.
		/// </summary>
		private int _frameCount = 0;

		private int _fileTime = 0;

		private float _frameRate = 25f;

		private bool _refDone;

		private bool _stopped;

		private bool _skipNextFrame;

		private bool _seeking;

		private bool _hasOsdTime;

		/// <summary>
		/// Holds the latest on-screen time as text. Once any time record has arrived, it is
		/// attached to every frame passed on.
		/// </summary>
		private string _osdTime;

		private readonly object _syncRoot = new object();

		private bool _nv12Logged;

		/// <summary>
		/// Takes a decoding port and keeps the callbacks in fields, so they live as long as the SDK may call them.
		/// </summary>
		public FileVideoDecoder()
		{
			FileDecodeSDK.GetPort(ref this._port);
			this._frameCallBack = new FileDecodeSDK.CallBackFrame(this.OnFrame);
			this._decodeRefDoneCallBack = new FileDecodeSDK.CallBackDecodeRefDoneEventHandler(this.OnDecodeRefDone);
			this._fileEndCallBack = new FileDecodeSDK.CallBackFileEnd(this.OnFileEnd);
		}

		/// <summary>
		/// The file is closed before its port is released. Both steps are skipped when no port was
		/// obtained.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this._port >= 0)
			{
				this.Close();
				FileDecodeSDK.ReleasePort(this._port);
				this._refDone = false;
			}
			base.Dispose(disposing);
		}

		public override bool Open(string filename, ref int error, int flag, bool isopenaudio, object windowhandle)
		{
			this._fileName = filename;
			this._hasOsdTime = false;
			this._nv12Logged = false;
			// The callbacks are registered before the open call, so events raised while the file
			// is opened or indexed reach this instance.
			FileDecodeSDK.SetFrameCallBackEvent(this._port, this._frameCallBack, IntPtr.Zero);
			FileDecodeSDK.SetDecodeRefDoneEvent(this._port, this._decodeRefDoneCallBack, IntPtr.Zero);
			FileDecodeSDK.SetFileEndCallBackEvent(this._port, this._fileEndCallBack, IntPtr.Zero);
			this._refDone = false;
			this._frameCount = 0;
			this._fileTime = 0;
			this._frameRate = 25f;
			this._stopped = false;
			// Exact seeking stays off until OnDecodeRefDone turns it on for particular decoder
			// types.
			base.SetFeatures(DecoderFeatures.SupportsExactSeek, false);
			int isOpenAudio = (isopenaudio ? 1 : 0);
			string refFile = VideoBaseConfig.GetRefFullPath(filename);
			error = FileDecodeSDK.OpenVideoExWithRef(this._port, filename, flag, isOpenAudio, refFile);
			bool result;
			// An SDK result of 0 means success. Any other code is left in error, logged, and makes
			// Open return false.
			if (error == 0)
			{
				FileDecodeSDK.GetDecoderType(this._port, ref this._videoType);
				SoftLogger.Logger.Info(string.Format("[视频解码：FourcCC:{0}] [FileName:{1}]", this._videoType.ToString(), filename));
				// The decoder types listed here mark the file as not seekable. Every other type is
				// marked seekable.
				if (this._videoType == VideoTypeSDK.DAHuaH264 || this._videoType == VideoTypeSDK.DaHua_H265 || this._videoType == VideoTypeSDK.DaHua_H265_MP4 || this._videoType == VideoTypeSDK.DaHua_MPEG4_MP4 || this._videoType == VideoTypeSDK.DaHua_H264_MP4 || this._videoType == VideoTypeSDK.H264_Full || this._videoType == VideoTypeSDK.H264_MP4 || this._videoType == VideoTypeSDK.MPEG4_AVI || this._videoType == VideoTypeSDK.MPEG4_MP4 || this._videoType == VideoTypeSDK.WMV9 || this._videoType == VideoTypeSDK.E_FILE_ENCODE_TYPE_HISI)
				{
					base.SetFeatures(DecoderFeatures.CanSeek, false);
				}
				else
				{
					base.SetFeatures(DecoderFeatures.CanSeek, true);
				}
				result = true;
			}
			else
			{
				SoftLogger.Logger.Error("[视频解码：打开失败] [错误代码：" + error.ToString());
				result = false;
			}
			return result;
		}

		public override bool Open(string file, ref int error)
		{
			// The decode flag and the audio choice come from configuration, and the window handle
			// passed is the boxed integer 0.
			return this.Open(file, ref error, VideoBaseConfig.DecodeFlag, VideoBaseConfig.IsOpenAudio, 0);
		}

		public override bool Open(string file)
		{
			// The -5 is only an initial value. Open overwrites it with the SDK result.
			int error = -5;
			return this.Open(file, ref error);
		}

		public override int Start()
		{
			this._stopped = false;
			FileDecodeSDK.Play(this._port);
			if (this._refDone)
			{
				base.OnSnaped();
			}
			return 0;
		}

		public override void Stop()
		{
			// _stopped is set before the lock is taken, so frame and event callbacks start
			// discarding work at once, even while Stop waits for a seek to finish.
			this._stopped = true;
			lock (this._syncRoot)
			{
				FileDecodeSDK.Stop(this._port);
				// Resetting the type to -1 makes the next reference-done event query it afresh.
				this._videoType = (VideoTypeSDK)(-1);
			}
			base.SetPosition(0);
		}

		public override void Close()
		{
			FileDecodeSDK.Close(this._port);
		}

		public override int GetFileTime()
		{
			int result;
			// The cached duration is returned while the frame count is non-zero. Otherwise all
			// three parameters are refetched and the SDK time is divided by 1000, so a reported
			// 90000 is stored as 90. A file reporting 0 frames is queried on every call.
			if (this._frameCount != 0)
			{
				result = this._fileTime;
			}
			else
			{
				FileDecodeSDK.GetVideoPara(this._port, ref this._frameCount, ref this._fileTime, ref this._frameRate);
				this._fileTime /= 1000;
				result = this._fileTime;
			}
			return result;
		}

		public override float GetFrameRate()
		{
			float result;
			if (this._frameCount != 0)
			{
				result = this._frameRate;
			}
			else
			{
				FileDecodeSDK.GetVideoPara(this._port, ref this._frameCount, ref this._fileTime, ref this._frameRate);
				this._fileTime /= 1000;
				result = this._frameRate;
			}
			return result;
		}

		public override int GetFrameCount()
		{
			int result;
			if (this._frameCount != 0)
			{
				result = this._frameCount;
			}
			else
			{
				FileDecodeSDK.GetVideoPara(this._port, ref this._frameCount, ref this._fileTime, ref this._frameRate);
				this._fileTime /= 1000;
				result = this._frameCount;
			}
			return result;
		}

		public override VideoTypeSDK GetVideoType()
		{
			return this._videoType;
		}

		public override int SetPosition(int pos)
		{
			lock (this._syncRoot)
			{
				// The whole seek runs under the lock, so Stop cannot stop the port midway through
				// suspend, seek and resume.
				if (base.GetPosition() != pos)
				{
					// While _seeking is true, OnFrame drops picture frames. The 50 ms pause lets
					// callbacks already running finish.
					this._seeking = true;
					base.Pause(false);
					FileDecodeSDK.Suspended(this._port, true);
					Thread.Sleep(50);
					this._seeking = false;
					this._skipNextFrame = true;
					// KEY_POS seeks to a key frame, so playback can land near pos rather than
					// exactly on it; the frames are numbered from where it landed.
					FileDecodeSDK.Seek(this._port, SEEK_MODE.KEY_POS, ref pos);
					// pos now holds the position the SDK landed on, and that value is both
					// recorded and returned.
					base.SetPosition(pos);
					FileDecodeSDK.Suspended(this._port, false);
				}
			}
			return pos;
		}

		private void OnFrame(int nPort, IntPtr pBuf, int nSize, int nWidth, int nHeight, float fStamp, long nTimeStamp, FileDecodeSDK.COLOR_SPACE enColorSpace, IntPtr pUser)
		{
			// Callbacks carrying an empty buffer are ignored.
			if (nSize == 0)
			{
				return;
			}
			// A time record is not a picture. It is converted to text without zero padding, so
			// month 3 and minute 5 appear as 3 and 5, and the method returns without forwarding
			// anything.
			if (enColorSpace == FileDecodeSDK.COLOR_SPACE.CS_OSD1_TIME)
			{
				if (!this._hasOsdTime)
				{
					this._hasOsdTime = true;
				}
				FileDecodeSDK.CS_OSD1_TIME cS_OSD1_TIME = (FileDecodeSDK.CS_OSD1_TIME)Marshal.PtrToStructure(pBuf, typeof(FileDecodeSDK.CS_OSD1_TIME));
				this._osdTime = string.Format("{0}年{1}月{2}日 {3}:{4}:{5}", new object[]
				{
					cS_OSD1_TIME.time_year,
					cS_OSD1_TIME.time_month,
					cS_OSD1_TIME.time_day,
					cS_OSD1_TIME.time_hour,
					cS_OSD1_TIME.time_minute,
					cS_OSD1_TIME.time_second
				});
				return;
			}
			else
			{
				// Until a time record has been seen, the text is forced to the empty string
				// (replacing its initial null), so frames carry an empty time.
				if (!this._hasOsdTime && this._osdTime != string.Empty)
				{
					this._osdTime = "";
				}
				// The order of these checks matters: a frame arriving during a seek is dropped
				// without using up the single skip armed by SetPosition.
				if (this._seeking)
				{
					return;
				}
				if (this._skipNextFrame)
				{
					this._skipNextFrame = false;
					return;
				}
				if (this._stopped)
				{
					return;
				}
				// The SDK colour space is mapped to the base chroma type. The BMP form of RGB32,
				// flipped RGB24 and unlisted values are dropped.
				ChromaType chromatype = ChromaType.YV12;
				switch (enColorSpace)
				{
					case FileDecodeSDK.COLOR_SPACE.CS_YV12:
						chromatype = ChromaType.YV12;
						break;
					case FileDecodeSDK.COLOR_SPACE.CS_I420:
						chromatype = ChromaType.I420;
						break;
					case FileDecodeSDK.COLOR_SPACE.CS_YUY2:
						chromatype = ChromaType.YUY2;
						break;
					case FileDecodeSDK.COLOR_SPACE.CS_UYVY:
						chromatype = ChromaType.UYVY;
						break;
					case FileDecodeSDK.COLOR_SPACE.CS_RGB24_BMP:
						chromatype = ChromaType.RGB24;
						break;
					case FileDecodeSDK.COLOR_SPACE.CS_RGB24:
						chromatype = ChromaType.RGB24;
						break;
					case FileDecodeSDK.COLOR_SPACE.CS_RGB32:
						chromatype = ChromaType.RGB32;
						break;
					case FileDecodeSDK.COLOR_SPACE.CS_AUDIO:
						chromatype = ChromaType.AUDIO;
						break;
					case FileDecodeSDK.COLOR_SPACE.CS_UNKNOWN:
						chromatype = ChromaType.Unknown;
						break;
					case FileDecodeSDK.COLOR_SPACE.CS_NV12:
						// The NV12 message is written at most once per opened file, because Open
						// clears _nv12Logged.
						if (!this._nv12Logged)
						{
							this._nv12Logged = true;
							SoftLogger.Logger.Error("[视频解码：CIF录像播放不出来] " + this._fileName);
						}
						chromatype = ChromaType.NV12;
						break;
					case FileDecodeSDK.COLOR_SPACE.CS_OSD1_TIME:
						chromatype = ChromaType.CS_OSD1_TIME;
						break;
					case FileDecodeSDK.COLOR_SPACE.CS_RGB32_BMP:
					case FileDecodeSDK.COLOR_SPACE.CS_RGB24_BMP_FLIP:
						return;
					default:
						return;
				}
				// The audio format is read from the SDK on the first audio frame while the base
				// channel count is still 0. Later audio frames reuse it.
				if (chromatype == ChromaType.AUDIO && base.AudioChannel == 0)
				{
					int inChannels = 0;
					int inSampleRate = 0;
					int inSampleBits = 0;
					FileDecodeSDK.FDC_GetAudioParam(this._port, ref inChannels, ref inSampleRate, ref inSampleBits);
					base.AudioChannel = inChannels;
					base.AudioSamplesPerSec = inSampleRate;
					base.AudioSampleBitPer = inSampleBits;
				}
				// The stop flag is checked again right before delivery, narrowing the window in
				// which a Stop on another thread still lets a frame through.
				if (this._stopped)
				{
					return;
				}
				base.RawFrame(pBuf, nWidth, nHeight, nSize, chromatype, nTimeStamp, this._osdTime);
			}
		}

		private void OnDecodeRefDone(int nPort, IntPtr pUser)
		{
			// Reference completion is ignored after Stop, so a stopped decoder neither enables
			// exact seeking nor raises OnSnaped.
			if (this._stopped)
			{
				return;
			}
			this._refDone = true;
			if (this._videoType == (VideoTypeSDK)(-1))
			{
				FileDecodeSDK.GetDecoderType(this._port, ref this._videoType);
			}
			// Exact seeking is enabled only for these three decoder types.
			if (this._videoType == VideoTypeSDK.DAHua_MPEG4 || this._videoType == VideoTypeSDK.DAHua_MPEG4_2 || this._videoType == VideoTypeSDK.VIDEO_FILE_ENCODE_TYPE0)
			{
				base.SetFeatures(DecoderFeatures.SupportsExactSeek, true);
			}
			base.OnSnaped();
		}

		private void OnFileEnd(int nPort, IntPtr pUser)
		{
			if (this._stopped)
			{
				return;
			}
			base.OnDecodeCompleted();
		}

		internal class FileSupportRule : SdkRule
		{
			public override bool Support(string file, byte[] header)
			{
				// Any existing file path is accepted, so this rule matches far more files than the
				// name-based rules. A null or empty path is rejected.
				if (string.IsNullOrEmpty(file))
				{
					return false;
				}
				if (File.Exists(file))
				{
					return true;
				}
				return false;
			}
		}
	}
}
