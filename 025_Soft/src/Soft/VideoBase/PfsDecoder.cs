/*
 * Plays a stream addressed as "pfs:..." through a PFSSDK service connection. Open parses the
 * address, creates the service and checks that the file exists. Start opens the stream and starts
 * a worker thread. The thread first scans slices until one carries H.264 data and uses it to set
 * up a VideoStreamSDK decoder port. If that setup fails, it creates a PVG672 player instead. It
 * then reads slices in a loop and feeds whichever decoder is active, and both decoder callbacks
 * pass frames to RawFrame. The flags isStop, isPause and isSetSeekPosition, together with
 * manualEvent, let Stop, Pause, SetPosition and Close steer the thread, while pst holds the slice
 * that was just read.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Soft.Logging;
using Soft.Net.SDK;
using Soft.SDK;
using Soft.Utils;

namespace Soft.VideoBase
{
	/// <summary>
	/// 电网基础平台解码器。
	/// </summary>
	[VideoBase.SupportSdkRule(typeof(PfsDecoder.PfsSupportRule))]
	public class PfsDecoder : VideoDecoderBase
	{
		#region 类型声明
		internal class PfsSupportRule : SdkRule
		{
			/// <summary>
			/// 检查是否能解码。
			/// </summary>
			/// <param name="file"></param>
			/// <param name="sample"></param>
			/// <returns></returns>
			public override bool Support(string file, byte[] sample)
			{
				if (string.IsNullOrEmpty(file))
				{
					return false;
				}
				var ss = file.Split(new[] { ':' });
				if (ss[0].ToUpper() == "PFS")
				{
					return true;
				}
				return false;
			}

		}
		#endregion

		#region 变量声明
		/// <summary>
		/// Both callback delegates are bound in the constructor and kept in fields, so they stay
		/// reachable while native code holds them.
		/// </summary>
		private readonly VideoStreamSDK.CallBackDecFrame _callBackFrame;

		/// <summary>
		/// Non-zero only after the worker falls back to the PVG672 player; Stop releases it and
		/// resets it to zero.
		/// </summary>
		private IntPtr _hPlayer = IntPtr.Zero;

		private PVG672PlaySDK.CallBackOnrealDecodeDataEventHandle _callBackOnFrame;

		/// <summary>
		/// 收流线程。
		/// </summary>
		Thread collectThread = null;

		/// <summary>
		/// Service id from PFS_CreateService and stream handle from PFS_OpenStream, both -1 until
		/// set. Close releases each only when it is greater than zero.
		/// </summary>
		int nPfsSrv = -1;
		int nPfsHandle = -1;

		//VDEC通道句柄
		int nPort = -1;

		//是否停止
		bool isStop = false;

		/// <summary>
		/// Works with manualEvent: Pause(true) resets the event so the read loop blocks in WaitOne.
		/// Stop and Close set the event so a blocked loop wakes and sees isStop.
		/// </summary>
		bool isPause = false;

		readonly ManualResetEvent manualEvent = new ManualResetEvent(true);

		/// <summary>
		/// 雨滴流信息
		/// </summary>
		PFSSDK.PFS_StreamInfo stStreamInfo;

		/// <summary>
		/// 打开码流的标志
		/// </summary>
		PFSSDK.PFS_OpenFlag enFlag;

		//跳过
		private bool isSetSeekPosition;

		/// <summary>
		/// The slice last returned by PFS_ReadPoSlices. IsInSlice measures every offset against
		/// pst.sliceLen before the slice memory is read.
		/// </summary>
		PFSSDK.PFS_PoSlice pst;

		/// <summary>
		/// 用户信息
		/// </summary>
		PfsUserInfo userInfo = null;

		/// <summary>
		/// IsLoginOk is set by Open and checked at the start of Start.
		/// </summary>
		PfsLoginInfo loginInfo = new PfsLoginInfo();

		/// <summary>
		/// 视频流包头长度 
		/// </summary>
		int packetOffset = 0;

		/// <summary>
		/// 视频解码器初始化结果。
		/// </summary>
		int nInitVideoDecoder = -1;

		/// <summary>
		/// 解码回调是否已经调用。
		/// </summary>
		private bool _isInitDecodeCallbackCalled;
		#endregion

		/// <summary>
		/// 构造函数
		/// </summary>
		public PfsDecoder()
		{
			this._callBackFrame = OnVideoDecFrameCallback;
			_callBackOnFrame = OnNpFrameCallback;
		}

		/// <summary>
		/// 处理PVG672显示流,裸流解码.
		/// </summary>
		private void OnNpFrameCallback(IntPtr hPlayer,
			IntPtr pVideoBuf,
			int nVideoBufLen,
			IntPtr pFrameInfo,
			IntPtr dwUser)
		{
			// Marks that a decoded frame has arrived; ReadAndDecVideoData paces its reads only
			// after this is set.
			if (!this._isInitDecodeCallbackCalled)
			{
				_isInitDecodeCallbackCalled = true;
			}

			// Frames that arrive while a seek is in progress or after a stop are dropped.
			if (isSetSeekPosition == true || isStop == true)
			{
				return;
			}

			PVG672PlaySDK.NPPlayFrameInfo frameInfo =
				(PVG672PlaySDK.NPPlayFrameInfo)Marshal.PtrToStructure(
				pFrameInfo, typeof(PVG672PlaySDK.NPPlayFrameInfo));

			int type = frameInfo.type;

			// Only video frames are forwarded, and their buffer is passed as I420 with the length
			// the player reported.
			if (type == (int)PVG672PlaySDK.NPPlayFrameType.NP_PLAY_FRAME_VIDEO)
			{
				RawFrame(pVideoBuf, frameInfo.width, frameInfo.height, nVideoBufLen,
					ChromaType.I420, 0);
			}

		}

		/// <summary>
		/// 处理PVG671解码流·解码帧.
		/// </summary>
		private void OnVideoDecFrameCallback(int port, VideoStreamSDK.VSC_PIXEL_FORMAT dstFmt, IntPtr dstBuf,
			 int width, int height, int nStamp, IntPtr pUsr)
		{
			if (!this._isInitDecodeCallbackCalled)
			{
				_isInitDecodeCallbackCalled = true;
			}

			if (isSetSeekPosition == true || isStop == true)
			{
				return;
			}

			int iSize = 0;

			ChromaType chromaType;

			// The byte size follows the pixel format. At 640x480, YV12 and I420 give 460800, RGB24
			// gives 921600 and RGB32 gives 1228800. Unknown formats are treated as I420.
			switch (dstFmt)
			{
				case VideoStreamSDK.VSC_PIXEL_FORMAT.VSC_PIXEL_FORMAT_YV12:
					iSize = width * height * 3 / 2;
					chromaType = ChromaType.YV12;
					break;
				case VideoStreamSDK.VSC_PIXEL_FORMAT.VSC_PIXEL_FORMAT_I420:
					iSize = width * height * 3 / 2;
					chromaType = ChromaType.I420;
					break;
				case VideoStreamSDK.VSC_PIXEL_FORMAT.VSC_PIXEL_FORMAT_RGB24:
					iSize = width * height * 3;
					chromaType = ChromaType.RGB24;
					break;
				case VideoStreamSDK.VSC_PIXEL_FORMAT.VSC_PIXEL_FORMAT_RGB32:
					iSize = width * height * 4;
					chromaType = ChromaType.RGB32;
					break;
				default:
					chromaType = ChromaType.I420;
					iSize = width * height * 3 / 2;
					break;
			}

			RawFrame(dstBuf, width, height, iSize, chromaType, 0);
		}

		/// <summary>
		/// 创建连接。
		/// </summary>
		/// <returns></returns>
		private int CreateConnect()
		{
			return PFSSDK.PFS_CreateService(userInfo.Ip, userInfo.Port, ref nPfsSrv);
		}

		/// <summary>
		/// 解析获取ip和端口。
		/// @pfs:ip:port/file
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		private PfsUserInfo GetUser(string url)
		{
			PfsUserInfo info = new PfsUserInfo();
			string[] tempArr = url.Split(new[] { ':' });

			if (tempArr.Length >= 3)
			{
				string ip = tempArr[1].Replace("//", "");
				info.Ip = ip;

				int iPort = 0;
				// Port stays 0 when the third part is not a plain integer.
				int.TryParse(tempArr[2], out iPort);
				info.Port = iPort;

				if (tempArr.Length > 3)
				{
					info.FilePath = tempArr[3];
				}
			}
			return info;
		}

		/// <summary>
		/// 打开：pfs://username:pwd@ip:port/file
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public override bool Open(string url)
		{
			isStop = false;
			int tempRes = -5;

			_fileName = url;

			return Open(url, ref tempRes);
		}

		/// <summary>
		/// 打开：pfs://username:pwd@ip:port/file
		/// </summary>
		/// <param name="url">Url地址</param>
		/// <param name="result">结果。</param>
		/// <returns></returns>
		public override bool Open(string url, ref int result)
		{
			_fileName = url;
			isStop = false;
			if (string.IsNullOrEmpty(url))
			{
				return false;
			}

			//初始化
			userInfo = GetUser(url);

			//登录
			result = CreateConnect();

			var fileExitst = true;
			//初始化文件路径是否存在
			if (!string.IsNullOrEmpty(userInfo.FilePath))
			{
				// The existence check runs before the login result is tested. fileExitst stays
				// true when no FilePath was given.
				PFSSDK.PFS_IsExistFile(nPfsSrv, userInfo.FilePath, ref fileExitst);
			}

			//登录不成功
			if (result != 0)
			{
				loginInfo.IsLoginOk = false;

				SoftLogger.Logger.ErrorFormat("登录失败,错误码:{0}", result);

				return false;
			}

			loginInfo.IsLoginOk = true;
			loginInfo.Userinfo = userInfo;

			//文件路径不存在退出
			if (!fileExitst)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 打开一个文件。
		/// </summary>
		/// <param name="file">打开的文件名，如果是网络文件则打开成功会回调ost里面已经实现的api,如果出错自己回调handle。</param>
		/// <param name="result">打开成功或失败的信息。</param>
		/// <param name="hard">0:许啊 1:不许</param>
		/// <param name="isAudio"></param>
		/// <param name="param">参数。</param>
		/// <returns></returns>
		public override bool Open(string file, ref int result, int hard, bool isAudio, object param)
		{
			return Open(file, ref result);
		}

		/// <summary>
		/// 开始。
		/// </summary>
		/// <returns></returns>
		public override int Start()
		{
			if (!loginInfo.IsLoginOk)
			{
				return 1;
			}

			//关闭已经打开的文件
			if (nPfsHandle > 0)
			{
				// Closes a stream left over from an earlier Start before the stream is opened
				// again.
				PFSSDK.PFS_Close(nPfsHandle);
			}

			//获取文件信息
			if (PFSSDK.PFS_GetStreamInfoByPath(nPfsSrv, userInfo.FilePath, ref stStreamInfo) != 0)
			{
				return 1;
			}

			//打开码流
			if (PFSSDK.PFS_OpenStream(nPfsSrv, userInfo.FilePath, enFlag, ref nPfsHandle) != 0)
			{
				return 1;
			}
			//判断打开雨滴实例是否成功
			if (nPfsSrv < 0 || nPfsHandle < 0)
			{
				// A negative handle or service id is rejected even when the calls above returned
				// 0.
				return 1;
			}


			isStop = false;
			// The worker does all reading, so Start returns 0 without waiting for the first frame.
			collectThread = new Thread(ThreaderPerFrame)
			{
				Name = "PfsDecoderHandle"
			};
			collectThread.Start();

			return 0;
		}

		/// <summary>
		/// 每帧线程。
		/// </summary>
		private void ThreaderPerFrame()
		{
			PFSSDK.PFS_FrameInfo frameInfo = new PFSSDK.PFS_FrameInfo();
			//seek到当前帧
			if (0 != PFSSDK.PFS_TimeToFrameOffset(nPfsHandle, PFSSDK.PFS_StreamTimeSeek.PFS_STS_REALTIVE, 0, ref frameInfo))
			{
				// If the initial relative seek to offset 0 fails, the thread ends here without
				// raising OnSnaped or OnDecodeCompleted.
				return;
			}

			nInitVideoDecoder = -1;

			while (!isStop)
			{
				//读取分片
				int nCount = 0;
				// Reads one slice at a time. A read error or a count other than 1 ends the thread
				// before any decoder exists.
				if (PFSSDK.PFS_ReadPoSlices(nPfsHandle, PFSSDK.PFS_StreamDataMask.PFS_SDM_ALL, ref pst, 1, ref nCount) != 0)
				{
					return;
				}

				if (nCount != 1)
				{
					return;
				}

				// Slices too short to hold the slice head are freed and skipped.
				if (!IsInSlice(0, Marshal.SizeOf(typeof(MbfSliceHead))))
				{
					PFSSDK.PFS_FreePoSlices(ref pst, nCount);
					continue;
				}

				//视频序列头位置
				MbfSliceHead stHead = (MbfSliceHead)Marshal.PtrToStructure(
					pst.sliceBuf, typeof(MbfSliceHead));

				// Slices without the H.264 data bit are freed and skipped until one with video
				// arrives.
				if ((stHead.Mask & (byte)PFSSDK.PFS_MediaSliceHeadMask.PFS_MEDIA_MASK_H264_DATA)
					!= (byte)PFSSDK.PFS_MediaSliceHeadMask.PFS_MEDIA_MASK_H264_DATA)
				{
					PFSSDK.PFS_FreePoSlices(ref pst, nCount);
					continue;
				}

				//获取VDEC 通道
				if (VideoStreamSDK.VSC_GetPort(ref nPort) != 0)
				{
					// If no VDEC port can be obtained, the thread ends and nPort stays -1.
					nPort = -1;
					return;
				}

				VideoStreamSDK.VSC_SetDecCallBack(nPort, _callBackFrame, 0);

				//视频序列头长度
				packetOffset = 20;

				// With extension data, the extension length is added to the 20-byte head and
				// rounded up to a multiple of 4. Data[0]=10 gives 20+10=30, padded by 2 to 32;
				// Data[0]=8 gives 28.
				if ((stHead.Mask &
					(byte)PFSSDK.PFS_MediaSliceHeadMask.PFS_MEDIA_MASK_MEDIA_SLICE_EXT_DATA) ==
					(byte)PFSSDK.PFS_MediaSliceHeadMask.PFS_MEDIA_MASK_MEDIA_SLICE_EXT_DATA)
				{
					int dataLen = stHead.Data[0];
					//扩展头长度取 顺延，% 4;
					packetOffset += dataLen;

					int mod = dataLen % 4;

					if (mod != 0)
					{
						mod = 4 - mod;
					}
					//加上对齐数
					packetOffset += mod;
				}
				// The sync header must fit in the slice before it is read.
				if (!IsInSlice(packetOffset, Marshal.SizeOf(typeof(SyncPointHeader))))
				{
					PFSSDK.PFS_FreePoSlices(ref pst, nCount);
					continue;
				}

				//PES包头
				IntPtr ptrPacketHeader = IntPtr.Add(pst.sliceBuf, packetOffset);

				SyncPointHeader dataHead = ((SyncPointHeader)Marshal.PtrToStructure(
				ptrPacketHeader, typeof(SyncPointHeader)));

				int packetLen = dataHead.Len;

				// The payload starts 12 bytes past the header and is Len-8 bytes long. Len 108
				// means 100 bytes at packetOffset+12, and it must fit before it is passed to
				// VSC_InitDecoder.
				if (!IsInSlice(packetOffset + 12, packetLen - 8))
				{
					PFSSDK.PFS_FreePoSlices(ref pst, nCount);
					continue;
				}

				IntPtr ptrStr = IntPtr.Add(ptrPacketHeader, 12);

				//初始化视频解码器
				nInitVideoDecoder = VideoStreamSDK.VSC_InitDecoder(nPort, ptrStr, packetLen - 8);

				// After a successful init, a slice with extension data also has its Data[0]-4
				// bytes at offset 24 decoded right away. Data[0]=10 decodes 6 bytes.
				if (nInitVideoDecoder == 0)
				{
					if ((stHead.Mask & (byte)PFSSDK.PFS_MediaSliceHeadMask.PFS_MEDIA_MASK_MEDIA_SLICE_EXT_DATA) ==
					(byte)PFSSDK.PFS_MediaSliceHeadMask.PFS_MEDIA_MASK_MEDIA_SLICE_EXT_DATA)
					{

						packetOffset = 24;
						if (IsInSlice(24, (int)(stHead.Data[0] - 4)))
						{
							VideoStreamSDK.VSC_DecodeFrame(nPort, IntPtr.Add(pst.sliceBuf, 24), (int)(stHead.Data[0] - 4), IntPtr.Zero);
						}
					}
				}
				else
				{
					//PVG671初始化失败， 释放资源，网Open回调里面添加PVG672的回调。
					VideoStreamSDK.VSC_ReleasePort(nPort);
					// From here nInitVideoDecoder is non-zero, and that makes ReadAndDecVideoData
					// send whole slices to NP_PLAY_InputData instead of the VDEC port.
					nPort = -1;

					//加载PVG672复用动态库
					PVG672PlaySDK.NP_PLAY_Init();
					PVG672PlaySDK.NP_PLAY_CreatePlayer(ref _hPlayer, IntPtr.Zero,
						PVG672PlaySDK.NPPlayStreamType.NP_PLAYER_STREAM_FILE,
						_callBackOnFrame, 0);
					PVG672PlaySDK.NP_PLAY_ClearPlayBuffer(_hPlayer);
					SoftLogger.Logger.ErrorFormat("init video decoder fail ... {0}", nInitVideoDecoder);
				}

				//删除分片缓冲
				PFSSDK.PFS_FreePoSlices(ref pst, nCount);
				// The setup loop uses exactly one video slice, whichever path it takes, and then
				// leaves.
				break;
			}

			//已经停止的消息。
			base.OnSnaped();

			//开始
			ReadAndDecVideoData();
		}

		/// <summary>
		/// 线程函数。
		/// </summary>
		private void ReadAndDecVideoData()
		{
			var sw = new System.Diagnostics.Stopwatch();
			// The flag is cleared so pacing starts only after the first decoded frame is reported.
			_isInitDecodeCallbackCalled = false;
			while (!isStop)
			{
				try
				{
					if (isPause)
					{
						manualEvent.WaitOne();
					}

					if (isSetSeekPosition)
					{
						// While a seek is running, the loop repeats without reading or sleeping
						// until SetPosition clears the flag.
						continue;
					}

					int dataNum = 0;

					if (PFSSDK.PFS_ReadPoSlices(nPfsHandle, PFSSDK.PFS_StreamDataMask.PFS_SDM_ALL, ref pst, 1, ref dataNum) != 0)
					{
						// A read error sets isStop. A count other than 1 also ends the loop, but
						// leaves isStop unchanged. Both paths then reach OnDecodeCompleted.
						isStop = true;
						break;
					}

					if (dataNum != 1)
					{
						//跳出 和break 是一样的.
						break;
					}

					// On the VDEC path, only slices with extension data are decoded, using
					// Data[0]-4 bytes from offset 24. Other slices are freed and skipped.
					if (nInitVideoDecoder == 0)
					{

						if (!IsInSlice(0, Marshal.SizeOf(typeof(MbfSliceHead))))
						{
							PFSSDK.PFS_FreePoSlices(ref pst, dataNum);
							continue;
						}

						MbfSliceHead stHead = (MbfSliceHead)Marshal.PtrToStructure(
					   pst.sliceBuf, typeof(MbfSliceHead));

						if ((stHead.Mask & (byte)PFSSDK.PFS_MediaSliceHeadMask.PFS_MEDIA_MASK_MEDIA_SLICE_EXT_DATA) !=
						(byte)PFSSDK.PFS_MediaSliceHeadMask.PFS_MEDIA_MASK_MEDIA_SLICE_EXT_DATA)
						{
							PFSSDK.PFS_FreePoSlices(ref pst, dataNum);
							continue;
						}

						packetOffset = 24;
						if (!IsInSlice(packetOffset, (int)(stHead.Data[0] - 4)))
						{
							PFSSDK.PFS_FreePoSlices(ref pst, dataNum);
							continue;
						}
						IntPtr ptrTemp = IntPtr.Add(pst.sliceBuf, packetOffset);
						VideoStreamSDK.VSC_DecodeFrame(nPort, ptrTemp, (int)(stHead.Data[0] - 4), IntPtr.Zero);
					}
					else
					{
						//pfs确实可以解流 但只有裸流标记位时有 但部队mpeg4需要patch,直接使用pvg 672显示
						PVG672PlaySDK.NP_PLAY_InputData(_hPlayer, pst.sliceBuf, pst.sliceLen);
					}

					PFSSDK.PFS_FreePoSlices(ref pst, dataNum);

					if (this._isInitDecodeCallbackCalled)
					{
						// Paces to the stream rate, defaulting to 25 fps, which gives 40 ms. Time
						// spent since the last pass is subtracted, so 30 ms elapsed leaves 10 ms.
						// On the VDEC path the wait is set to 0.
						int ts = stStreamInfo.frameRate > 0 ? (int)stStreamInfo.frameRate : 25;
						int sleep = 1000 / ts;

						if (sw.IsRunning)
						{
							sw.Stop();
							sleep = Math.Max(0, sleep - (int)sw.ElapsedMilliseconds);
						}

						if (sleep > 0 && sleep < 1000)
						{
							if (nInitVideoDecoder == 0)
							{
								sleep = 0;
							}
							Thread.Sleep(sleep);
						}

						sw.Restart();
					}

				}
				catch (Exception)
				{
					// Exceptions are logged and the loop goes on with the next pass.
					SoftLogger.Logger.Error("Read and dec video fail...");
				}

			}
			//解码完成的消息。
			base.OnDecodeCompleted();
		}

		/// <summary>
		/// 判断区间是否位于当前分片内。
		/// </summary>
		private bool IsInSlice(int offset, int length)
		{
			// The sum is taken in long so that a large offset plus length cannot wrap around.
			// Offset 24 with length 6 fits a 30-byte slice, and any negative value is rejected.
			return offset >= 0 && length >= 0 && (long)offset + length <= (long)pst.sliceLen;
		}

		/// <summary>
		/// 跳转帧数。
		/// </summary>
		/// <param name="frameNum">跳转的帧数。</param>
		/// <returns></returns>
		public override int SetPosition(int frameNum)
		{
			// Does nothing until a service and a stream handle exist, and still returns the
			// requested frame.
			if (nPfsSrv <= 0 || nPfsHandle <= 0)
			{
				return frameNum;
			}

			PFSSDK.PFS_FrameInfo fromframeinfo = new PFSSDK.PFS_FrameInfo();

			if (base.GetPosition() != frameNum)
			{
				//不跳过循环显示
				isSetSeekPosition = true;

				// Pause(false) sets the event so a paused loop wakes and then waits on
				// isSetSeekPosition while the seek runs. The second Pause(false) below leaves
				// playback unpaused.
				Pause(false);

				base.SetPosition(frameNum);

				PFSSDK.PFS_SeekStream(nPfsHandle, PFSSDK.PFS_WhenceFlag.PFS_WF_FRONT, frameNum, true, ref fromframeinfo);

				//等一会避免没解码完成就重新解码
				Thread.Sleep(300);

				isSetSeekPosition = false;

				Pause(false);
			}

			return frameNum;
		}

		/// <summary>
		/// 暂停。
		/// </summary>
		/// <param name="pauseOrContinue"></param>
		public override void Pause(bool pauseOrContinue)
		{
			// isPause is written before the event changes state, so the loop that wakes already
			// sees the new value.
			isPause = pauseOrContinue;
			if (pauseOrContinue)
			{
				manualEvent.Reset();
			}
			else
			{
				manualEvent.Set();
			}

			base.Pause(pauseOrContinue);
		}

		/// <summary>
		/// 停止。
		/// </summary>
		public override void Stop()
		{
			// Stops and joins the worker and releases the PVG672 player. The PFS stream, service
			// and VDEC port are released only by Close.
			isStop = true;
			manualEvent.Set();
			if (collectThread != null && collectThread.IsAlive)
			{
				collectThread.Join();
				collectThread = null;
			}
			if (_hPlayer != IntPtr.Zero)
			{
				PVG672PlaySDK.NP_PLAY_ReleasePlayer(_hPlayer);
				_hPlayer = IntPtr.Zero;
			}
		}

		/// <summary>
		/// 关闭。
		/// </summary>
		public override void Close()
		{
			isStop = true;
			manualEvent.Set();
			// Joining is skipped when Close runs on the worker thread itself, because a thread
			// cannot wait for its own end.
			if (collectThread != null && collectThread.IsAlive && collectThread != Thread.CurrentThread)
			{
				collectThread.Join();
				collectThread = null;
			}

			//释放句柄
			if (nPfsHandle > 0)
			{
				PFSSDK.PFS_Close(nPfsHandle);
				nPfsHandle = -1;
			}

			//释放雨滴实例
			if (nPfsSrv > 0)
			{
				PFSSDK.PFS_DestroyService(nPfsSrv);
				nPfsSrv = -1;
			}

			//关闭解码器
			if (nPort > 0)
			{
				//关闭视频解码器
				VideoStreamSDK.VSC_ReleaseDecoder(nPort);
				VideoStreamSDK.VSC_ReleasePort(nPort);
				nPort = -1;
			}
		}

		/// <summary>
		/// 帧数。
		/// </summary>
		/// <returns></returns>
		public override int GetFrameCount()
		{
			if (stStreamInfo.frames <= 0)
			{
				// 1000 is returned when the stream information has no frame count.
				return 1000;
			}
			return (int)stStreamInfo.frames;
		}

		/// <summary>
		/// 帧率。
		/// </summary>
		/// <returns></returns>
		public override float GetFrameRate()
		{
			if (stStreamInfo.frameRate <= 0)
			{
				return 25;
			}
			return stStreamInfo.frameRate;
		}

		/// <summary>
		/// 得到文件时长。
		/// </summary>
		/// <returns>文件时长。(秒)</returns>
		public override int GetFileTime()
		{
			if (stStreamInfo.frameRate <= 0)
			{
				return 0;
			}
			// Whole seconds, e.g. 750 frames at 25 fps gives 30. 0 is returned when the rate is
			// unknown.
			return (int)(stStreamInfo.frames / stStreamInfo.frameRate);

		}
	}

}
