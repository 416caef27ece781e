/*
 * Connects to a PVG video server through the PVG671 SDK and turns its live or recorded streams
 * into decoded frames for the base decoder. Open parses an "eg:" URL into host, port, credentials,
 * camera path and an optional time range, initializes the SDK libraries and logs in. Start then
 * chooses between a live stream and history playback: either way it creates an SDK player whose
 * video callback passes I420 frames to RawFrame, and starts a network stream whose data callback
 * feeds that player. Stop, LogOut/Close and Dispose release the stream and player, the login and
 * the libraries, in that order of scope. DownloadVideo and DownloadPostion form a separate path
 * that writes a recorded range to a file and reports progress as a percentage.
 */
using System;
using System.Collections.Generic;
using Soft.SDK;
using Soft.VideoBase;
using System.Runtime.InteropServices;
using System.Threading;
namespace Soft.VideoBase
{
	/// <summary>
	/// PVG671视频流解码
	/// </summary>
	[SupportSdkRule(typeof(PVG671Decoder.PvgUrlRule))]
	public class PVG671Decoder : VideoDecoderBase
	{
		#region 定义

		/// <summary>
		/// 实时视频回调
		/// </summary>
		private PVG671PlaySDK.CallBackOnrealDecodeDataEventHandle CallRealVideo;
		/// <summary>
		///  实时音频
		/// </summary>
		private PVG671PlaySDK.CallBackStreamAudioEventHandle CallRealAudio;
		/// <summary>
		/// RobStream
		/// </summary>
		private PVG671PlaySDK.CallBackStreamRobbedEventHandle CallRobStream;
		/// <summary>
		/// 历史视频回调
		/// </summary>
		private PVG671PlaySDK.CallBackOnrealDecodeDataEventHandle CallHistoryVideo;
		/// <summary>
		///  历史音频
		/// </summary>
		private PVG671PlaySDK.CallBackStreamAudioEventHandle CallHistoryAudio;
		/// <summary>
		/// RobStream
		/// </summary>
		private PVG671PlaySDK.CallBackStreamRobbedEventHandle CallHistoryRobStream;
		/// <summary>
		/// 固定点录像读取结束回调
		/// </summary>
		private PVG671PlaySDK.CallBackStreamMsgEventHandle Downloadstream;
		/// <summary>
		/// 下载数据回调
		/// </summary>
		private PVG671PlaySDK.CallBackStreamAudioEventHandle CallDownloadAudio;
		/// <summary>
		/// 下载 RobStream
		/// </summary>
		private PVG671PlaySDK.CallBackStreamRobbedEventHandle CallDownloadRobStream;
		/// <summary>
		/// 下载消息回调
		/// </summary>
		private PVG671PlaySDK.CallBackStreamMsgEventHandle CallDownloadMsg;

		/// <summary>
		/// 监控录像下载的ID集合
		/// </summary>
		List<IntPtr> LogInlist = new List<IntPtr>();

		/// <summary>
		/// 监控录像播放句柄
		/// </summary>
		private IntPtr pHd = IntPtr.Zero;

		/// <summary>
		/// 监控录像播放句柄
		/// </summary>
		private IntPtr streamhd = IntPtr.Zero;

		/// <summary>
		/// 用户登录句柄
		/// </summary>
		private IntPtr UserHd = IntPtr.Zero;

		/// <summary>
		/// 历史句柄
		/// </summary>
		private PlayHistoryOpratorObject phistord = new PlayHistoryOpratorObject();

		/// <summary>
		/// kehu 信息
		/// </summary>
		private PVGUserInfo Pvguser = new PVGUserInfo();


		/// <summary>
		/// 是否播放成功了
		/// </summary>
		private bool m_bPlaySucceed;



		/// <summary>
		/// kehu 信息
		/// </summary>
		private PVGLoginInfo pvginfo = new PVGLoginInfo();

		/// <summary>
		/// 设置或获取是否是实时播放
		/// </summary>
		private bool m_isRealPlay = true;
		/// <summary>
		/// 是否下载成功
		/// </summary>
		private DownloadOpratorObject stDownload = new DownloadOpratorObject();
		#endregion
		/// <summary>
		/// 视频解码器
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PVG671Decoder()
		{
			// Fields are reset even though they have initializers. The real-time, history and
			// stream-message delegates are created here; the download delegates are created only
			// in DownloadVideo. Each delegate is stored in a field so it stays reachable while
			// native code holds it.
			this.LogInlist = new List<IntPtr>();
			this.pHd = IntPtr.Zero;
			this.streamhd = IntPtr.Zero;
			this.UserHd = IntPtr.Zero;
			this.phistord = new PlayHistoryOpratorObject();
			this.Pvguser = new PVGUserInfo();
			this.pvginfo = new PVGLoginInfo();
			this.m_isRealPlay = true;
			this.stDownload = new DownloadOpratorObject();
			this.CallRealVideo = new PVG671PlaySDK.CallBackOnrealDecodeDataEventHandle(CallBackRealVideo);
			this.CallRealAudio = new PVG671PlaySDK.CallBackStreamAudioEventHandle(CallBackRealAudio);
			this.CallRobStream = new PVG671PlaySDK.CallBackStreamRobbedEventHandle(CallBackRobStream);
			this.CallHistoryVideo = new PVG671PlaySDK.CallBackOnrealDecodeDataEventHandle(CallBackHistoryVideo);
			this.CallHistoryAudio = new PVG671PlaySDK.CallBackStreamAudioEventHandle(CallBackHistoryAudio);
			this.CallHistoryRobStream = new PVG671PlaySDK.CallBackStreamRobbedEventHandle(CallBackRobStream);
			this.Downloadstream = new PVG671PlaySDK.CallBackStreamMsgEventHandle(CallBackDownloadstream);
		}


		/// <summary>
		/// 视频回调函数，回调实时视频
		/// </summary>
		/// <param name="Cid">SDK层给出的通道号</param>
		/// <param name="pData">原始图像数据缓冲区</param>
		/// <param name="nSize">数据</param>
		/// <param name="pInfo">帧信息</param>
		/// <param name="pUserParam">回调用户自定义参数</param>
		/// <returns></returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CallBackRealVideo(global::System.IntPtr cid, global::System.IntPtr pData, int nSize, global::System.IntPtr pInfo, global::System.IntPtr pUserParam)
		{
			// The SDK passes frame info as a native pointer, which is copied into a managed struct
			// to read the type and size.
			PVG671PlaySDK.NPPlayFrameInfo npStreamInfo = (PVG671PlaySDK.NPPlayFrameInfo)Marshal.PtrToStructure(pInfo, typeof(PVG671PlaySDK.NPPlayFrameInfo));
			// Only video frames are forwarded, and only while real-time play is enabled; frames
			// are assumed to be I420 with the reported width and height.
			if (npStreamInfo.type == (int)VideoFrameType.VIDEO_FRAME)
			{
				if (this.m_isRealPlay)
				{
					RawFrame(pData, npStreamInfo.width, npStreamInfo.height, nSize, ChromaType.I420, 0);
				}
			}
		}

		/// <summary>
		/// 设置是否播放实时视频流
		/// </summary>
		/// <param name="isReal">ture 是实时视频流</param>
		/// <returns></returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool SetRealStream(bool isReal)
		{
			// Turning real-time play off also clears the player's buffered data. While it is off,
			// both live audio input and live frame forwarding stop.
			this.m_isRealPlay = isReal;
			if (false == this.m_isRealPlay)
			{
				Soft.SDK.PVG671PlaySDK.NP_PLAY_ClearPlayBuffer(pHd);
			}
			return true;
		}

		/// <summary>
		/// 实时视频回调函数，回调实时音频
		/// </summary>
		/// <param name="cid">SDK层给出的通道号</param>
		/// <param name="pAData">音频二进制流数据</param>
		/// <param name="nASize">数据大小</param>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CallBackRealAudio(global::System.IntPtr cid, global::System.IntPtr pVData, global::System.IntPtr pAData, int nASize)
		{
			if (this.m_isRealPlay)
			{
				// Live stream data reaches the player only through this call; the video callback
				// then receives the decoded frames.
				Soft.SDK.PVG671PlaySDK.NP_PLAY_InputData(pHd, pAData, nASize);
			}
		}
		/// <summary>
		///  实现 Stream 的回调函数，回调RobStream
		/// </summary>
		/// <param name="cid">SDK层给出的通道号</param>
		/// <param name="abHead">Stream Head</param>
		/// <param name="abBlock">Stream数据</param>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CallBackRobStream(global::System.IntPtr cid, global::System.IntPtr pUserParam, string abHead, string abBlock)
		{ }

		/// <summary>
		/// 单个文件打开
		/// </summary>
		/// <param name="file">文件或Url</param>
		/// <param name="result">结果值,-1表示成功或结果正确，其它值表示错误码</param>
		/// <param name="hard">硬解码类型, 0表示不硬解码，1表示DxSurface，2表示DxOverlay</param>
		/// <param name="isAudio">是否需要解码音频</param>
		/// <param name="param">增加参数, 是一个全局参数, 比如，IntPtr,表示显示句柄 SafeMediaPlayerControl.Handle,如果是空表示不设定,统一通过OSD设置</param>
		/// <returns>返回是否打开成功</returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool Open(string file, ref int result, int hard, bool isAudio, object param)
		{

			// The hard-decoding, audio and param arguments are ignored; opening means logging in.
			return this.Open(file, ref result);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetFrameCount()
		{
			return 0;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override float GetFrameRate()
		{
			return 0.0f;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetFileTime()
		{
			return 0;
		}




		/// <summary>
		/// 登录
		/// </summary>
		/// <param name="Url"></param>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Login(string Url)
		{
			// Parsing comes first because the login call below uses the parsed host, port and
			// credentials.
			ParsePvg(Url);

			// 初始化库 
			Soft.SDK.clsError.Net_Error nNetIni = PVG671PlaySDK.NP_NET_Init();
			// The play library's init result is not checked; only net init, file init and login
			// decide IsLoginOk.
			PVG671PlaySDK.NP_PLAY_Init();
			Soft.SDK.clsError.Net_Error nFileIni = PVG671PlaySDK.NP_FILE_Init();

			// 登录服务器
			Soft.SDK.clsError.Net_Error nLoginState = PVG671PlaySDK.NP_NET_Login(ref this.UserHd, Pvguser.Ip, Pvguser.Port, Pvguser.User, Pvguser.PassWord);

			// Login succeeds only when all three checked calls return NET_OK; any failure leaves
			// IsLoginOk false.
			if (nNetIni == Soft.SDK.clsError.Net_Error.NET_OK && nFileIni == Soft.SDK.clsError.Net_Error.NET_OK && nLoginState == Soft.SDK.clsError.Net_Error.NET_OK)
			{
				this.pvginfo.IsLoginOk = true;
				return;
			}
			this.pvginfo.IsLoginOk = false;
		}


		/// <summary>
		/// 退出服务器
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void LogOut()
		{
			// After logout, Stop also releases any stream and player still attached to this
			// decoder.
			Soft.SDK.PVG671PlaySDK.NP_NET_Logout(UserHd);
			this.pvginfo.IsLoginOk = false;
			this.Stop();
		}

		/// <summary>
		/// 打开视频
		/// </summary>
		/// <param name="Url">eg://ip:port/用户名/密码...</param>
		/// <returns></returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool Open(string Url)
		{
			// The result value is only a placeholder; the overload below does not change it.
			int a = -5;
			return this.Open(Url, ref a);
		}
		/// <summary>
		/// 打开视频
		/// </summary>
		/// <param name="Url">eg://ip:port/用户名/密码...</param>
		/// <param name="result">打开的结果</param>
		/// <returns></returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool Open(string Url, ref int result)
		{
			// Every Open re-parses the URL and re-runs library initialization and login.
			Login(Url);
			return this.pvginfo.IsLoginOk;
		}
		/// <summary>
		///  解析Url
		/// </summary>
		/// <param name="Url">eg://xxxxxx</param>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ParsePvg(string Url)
		{
			//清空内存
			Pvguser = new PVGUserInfo();

			// Segments split on ':' are used by position: 0 is the scheme, 1 is ignored, 2 is the
			// host with '/' removed, and 3 is "port/user/password". For example, the segments
			// "eg", (anything), "//h", "9000/u/p", "/cam" give host h, port 9000, user u, password
			// p and camera path cam.
			string[] arry = Url.Split(new char[] { ':' });
			if (arry.Length >= 4)
			{
				//ip
				string ip = arry[2].Replace(@"/", "");
				this.Pvguser.Ip = ip;
				//端口
				string[] arry2 = arry[3].Split(new char[] { '/' });
				int port = 0;
				// A port that does not parse leaves 0.
				int.TryParse(arry2[0], out port);
				this.Pvguser.Port = port;
				//用户名
				this.Pvguser.User = arry2[1];
				//密码
				this.Pvguser.PassWord = arry2[2];
				if (arry.Length >= 5)
				{
					// The first character of segment 4, such as a leading '/', is dropped to form
					// the camera path.
					string camerapath = arry[4].Remove(0, 1);
					this.Pvguser.CameraPath = camerapath;
					// A time is written as yyyy-MM-dd@HH:mm:ss, which itself contains two colons,
					// so each time covers three segments: 5 to 7 give the begin time and 8 to 10
					// the end time. That is why at least 11 segments are needed.
					if (arry.Length >= 11)
					{
						//时间起始点 及 结束时间
						try
						{
							this.Pvguser.BeginTime = DateTime.ParseExact(string.Join(":", arry, 5, 3), @"yyyy-MM-dd@HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
							this.Pvguser.EndTime = DateTime.ParseExact(string.Join(":", arry, 8, 3), @"yyyy-MM-dd@HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
						}
						catch (Exception)
						{
							// A time that fails to parse sets both times to the minimum value, so
							// Start sees no valid range and opens the live stream.
							this.Pvguser.BeginTime = this.Pvguser.EndTime = DateTime.MinValue;
						}
					}
				}
			}

			// The login info keeps the freshly parsed user record, which replaces the previous
			// one.
			this.pvginfo.Userinfo = Pvguser;
		}

		/// <summary>
		/// 播放开始
		/// </summary>
		/// <returns>返回播放的状态值</returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int Start()
		{
			if (false == this.pvginfo.IsLoginOk)
			{
				// Returns 1 without touching the SDK when not logged in; otherwise the method
				// returns 0 whichever branch runs and whatever the SDK calls return.
				return 1;
			}
			// A begin time strictly before the end time selects history playback. Equal or unset
			// times select the live stream.
			if (this.Pvguser.BeginTime < this.Pvguser.EndTime)
			{
				HistoryStreamPlay(IntPtr.Zero, this.Pvguser.CameraPath, this.Pvguser.BeginTime, this.Pvguser.EndTime);
			}
			else
			{
				//打开实时视频流
				Stop();

				this.phistord.playcontrolHD = IntPtr.Zero;
				this.CallRealVideo = new PVG671PlaySDK.CallBackOnrealDecodeDataEventHandle(CallBackRealVideo);
				// The player must exist before the stream starts, because the audio callback
				// pushes stream data into pHd.
				PVG671PlaySDK.NP_PLAY_CreatePlayer(ref pHd, IntPtr.Zero, PVG671PlaySDK.NPPlayStreamType.NP_PLAYSTREAM_REALTIME, this.CallRealVideo, 0);
				this.CallRealAudio = new PVG671PlaySDK.CallBackStreamAudioEventHandle(CallBackRealAudio);
				this.CallRobStream = new PVG671PlaySDK.CallBackStreamRobbedEventHandle(CallBackRobStream);

				PVG671PlaySDK.NP_NET_StartStream(this.UserHd, ref this.streamhd, this.Pvguser.CameraPath, this.CallRealAudio, this.CallRobStream, IntPtr.Zero);

				// The handles are copied into the history record so both modes share one place for
				// the current player and stream.
				this.phistord.playHD = pHd;
				this.phistord.streamHD = streamhd;
			}


			return 0;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string GetPvgPlayCamera()
		{
			return this.Pvguser.CameraPath;
		}

		/// <summary>
		/// 终止播放
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Stop()
		{
			// Both handles are zeroed after release, so calling Stop again passes zero handles to
			// the SDK.
			Soft.SDK.PVG671PlaySDK.NP_NET_StopStream(streamhd);
			Soft.SDK.PVG671PlaySDK.NP_PLAY_ReleasePlayer(pHd);
			this.streamhd = IntPtr.Zero;
			this.pHd = IntPtr.Zero;
			return;
		}

		/// <summary>
		/// 关闭并释放资源
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void Close()
		{
			LogOut();
		}

		/// <summary>
		/// 释放资源
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// Library cleanup is in Dispose rather than Close, so a decoder can be closed and
			// opened again before it is disposed.
			Soft.SDK.PVG671PlaySDK.NP_NET_Cleanup();
			Soft.SDK.PVG671PlaySDK.NP_PLAY_Cleanup();
			Soft.SDK.PVG671PlaySDK.NP_FILE_Cleanup();
			base.Dispose(disposing);
		}




		/// <summary>
		/// /Stream 的回调函数: Stream Entry
		/// </summary>
		/// <param name="cid"></param>
		/// <param name="state"></param>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CallBackDownloadstream(global::System.IntPtr cid, global::System.IntPtr pUserParam, int state)
		{
		}


		/// <summary>
		/// 历史视频回调函数，回调历史视频
		/// </summary>
		/// <param name="Cid">SDK层给出的通道号</param>
		/// <param name="pData">原始图像数据缓冲区</param>
		/// <param name="nSize">数据大小</param>
		/// <param name="pInfo">帧信息</param>
		/// <param name="pUserParam">回调用户自定义参数</param>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CallBackHistoryVideo(global::System.IntPtr cid, global::System.IntPtr pData, int nSize, global::System.IntPtr pInfo, global::System.IntPtr pUserParam)
		{
			// Unlike the live callback, history frames are forwarded whatever the real-time flag
			// says.
			PVG671PlaySDK.NPPlayFrameInfo npStreamInfo = (PVG671PlaySDK.NPPlayFrameInfo)Marshal.PtrToStructure(pInfo, typeof(PVG671PlaySDK.NPPlayFrameInfo));
			if (npStreamInfo.type == (int)VideoFrameType.VIDEO_FRAME)
			{
				RawFrame(pData, npStreamInfo.width, npStreamInfo.height, nSize, ChromaType.I420, 0);
			}
		}
		/// <summary>
		/// 历史视频回调函数，回调历史音频
		/// </summary>
		/// <param name="cid">SDK层给出的通道号</param>
		/// <param name="pAData">音频二进制流数据</param>
		/// <param name="nASize">数据大小</param>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CallBackHistoryAudio(global::System.IntPtr cid, global::System.IntPtr pVData, global::System.IntPtr pAData, int nASize)
		{
			// When InputData returns that one specific code, it sleeps 1 ms and retries the same
			// block; any other result ends the loop. This blocks the SDK's callback thread until
			// the player accepts the data.
			while (true)
			{
				//声音
				Soft.SDK.clsError.Net_Error nInputState = Soft.SDK.PVG671PlaySDK.NP_PLAY_InputData(pHd, pAData, nASize);
				if ((int)nInputState == -21003)
				{
					Thread.Sleep(1);
				}
				else
				{
					break;
				}
			}

		}


		/// <summary>
		/// 开启历史视频流接口
		/// </summary>
		/// <param name="playHD"></param>
		/// <param name="cameraPath"></param>
		/// <param name="beginTime"></param>
		/// <param name="endTime"></param>
		/// <returns></returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Int32 HistoryStreamPlay(IntPtr playHD, String cameraPath, DateTime beginTime, DateTime endTime)
		{
			// Any previous stream and player are released first; playHD is passed to the SDK as
			// the player's second argument and saved in the history record.
			Stop();
			this.phistord.playcontrolHD = playHD;

			this.CallHistoryVideo = new PVG671PlaySDK.CallBackOnrealDecodeDataEventHandle(CallBackHistoryVideo);
			//播放历史视频
			Soft.SDK.clsError.Net_Error nPlayState = PVG671PlaySDK.NP_PLAY_CreatePlayer(ref pHd, playHD, PVG671PlaySDK.NPPlayStreamType.NP_PLAYSTREAM_HISTORY, this.CallHistoryVideo, 0);//回调视频数据

			// Player time offsets are milliseconds from this fixed base time. For example, a begin
			// time one hour after the base gives 3600000.
			DateTime TBeginTime = System.Convert.ToDateTime("1970-1-1 8:0:0");//录像时间都从1970年开始的，因此通过计算得到录像时间
			TimeSpan bt = beginTime - TBeginTime;
			TimeSpan et = endTime - TBeginTime;

			PVG671PlaySDK.NP_PLAY_SetPlayTimeSeg(pHd, (long)bt.TotalMilliseconds, (long)et.TotalMilliseconds);

			this.phistord.playHD = pHd;


			//播放
			IntPtr userlong = Marshal.AllocHGlobal(1000);

			// The stream start call takes times as text, in the same format the URL uses.
			string strBegin = beginTime.ToString(@"yyyy-MM-dd@HH:mm:ss");
			string strEnd = endTime.ToString(@"yyyy-MM-dd@HH:mm:ss");

			this.CallHistoryAudio = new PVG671PlaySDK.CallBackStreamAudioEventHandle(CallBackHistoryAudio);
			this.CallHistoryRobStream = new PVG671PlaySDK.CallBackStreamRobbedEventHandle(CallBackRobStream);


			this.Downloadstream = new PVG671PlaySDK.CallBackStreamMsgEventHandle(CallBackDownloadstream);

			Soft.SDK.clsError.Net_Error nStartPlayBackStreamState = PVG671PlaySDK.NP_NET_StartPlaybackStream2(this.UserHd, ref this.streamhd, cameraPath,
				1, 1, strBegin, strEnd, this.CallHistoryAudio, this.CallHistoryRobStream, this.Downloadstream, userlong);

			//htd的处理句柄
			this.phistord.streamHD = streamhd;

			Marshal.FreeHGlobal(userlong);

			// Returns 1 only when both player creation and stream start report NET_OK, and 0
			// otherwise; Start does not check this value.
			if (nPlayState == Soft.SDK.clsError.Net_Error.NET_OK && nStartPlayBackStreamState == Soft.SDK.clsError.Net_Error.NET_OK)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// 暂停历史视频流
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void StopHistoryStreamPlay()
		{

			//停止解码播放
			PVG671PlaySDK.NP_NET_StopPlaybackStream(streamhd);
			// Unlike Stop, this leaves the handle fields unchanged.
			PVG671PlaySDK.NP_PLAY_ReleasePlayer(pHd);
		}



		/// <summary>
		/// 下载视频
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int DownloadVideo(string downloadFullPath, string cameraPath, DateTime beginTime, DateTime endTime)
		{

			TimeSpan spanSecds2 = endTime.Subtract(beginTime);
			// A range that ends before it begins returns 0 before any SDK call; a zero-length
			// range is allowed.
			if (spanSecds2.TotalMilliseconds < 0)
			{
				return 0;
			}
			this.stDownload.saveFullPath = downloadFullPath;
			// The range length in milliseconds is the progress target; for example, a 90-second
			// range stores 90000.
			this.stDownload.timemisecond = (int)spanSecds2.TotalMilliseconds;

			//获取SAVE流句柄
			Soft.SDK.clsError.Net_Error fileopen = PVG671PlaySDK.NP_FILE_OpenWritbaleFile(downloadFullPath, ref this.stDownload.savestreamHD);


			//开启下载
			IntPtr userlong = Marshal.AllocHGlobal(1000);

			this.CallDownloadAudio = new PVG671PlaySDK.CallBackStreamAudioEventHandle(CallBackDownloadAudio);
			this.CallDownloadRobStream = new PVG671PlaySDK.CallBackStreamRobbedEventHandle(CallBackRobStream);
			this.CallDownloadMsg = new PVG671PlaySDK.CallBackStreamMsgEventHandle(CallBackDownloadstream);
			// Each data block of the download stream arrives in CallBackDownloadAudio and is
			// written to the file opened above.
			Soft.SDK.clsError.Net_Error propen = PVG671PlaySDK.NP_NET_StartDownloadStream(UserHd, ref this.stDownload.downloadHD, cameraPath,
				1, beginTime.ToString(@"yyyy-MM-dd@HH:mm:ss"), endTime.ToString(@"yyyy-MM-dd@HH:mm:ss"),
				this.CallDownloadAudio, this.CallDownloadRobStream, this.CallDownloadMsg, userlong);
			this.stDownload.userParam = userlong;

			Marshal.FreeHGlobal(userlong);
			// Returns 1 only when both the file open and the download start report NET_OK.
			if (fileopen == Soft.SDK.clsError.Net_Error.NET_OK && propen == Soft.SDK.clsError.Net_Error.NET_OK)
			{
				return 1;
			}
			return 0;
		}


		/// <summary>
		/// Stream 的回调函数: Stream Data
		/// </summary>
		/// <param name="abBlock">Stream数据</param>
		/// <param name="nSize">数据大小</param>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CallBackDownloadAudio(IntPtr cid, IntPtr pVData, IntPtr abBlock, int nSize)
		{
			// Writes each block unchanged to the save file, in the order the SDK delivers them.
			PVG671PlaySDK.NP_FILE_WriteData(this.stDownload.savestreamHD, abBlock, nSize);
		}

		#region 下载的查询----------
		/// <summary>
		/// 下载比例
		/// </summary>
		/// <param name="downloadFullPath"></param>
		/// <returns></returns>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public float DownloadPostion(string downloadFullPath)
		{
			int p = 0;
			float pp = 0;

			// Progress is queried only for the path of the current download; for any other path p
			// stays 0.
			if (this.stDownload.saveFullPath == downloadFullPath)
			{
				//获取下载的进度
				PVG671PlaySDK.NP_NET_GetDownloadStreamPos(stDownload.downloadHD, ref p);
			}
			// Reaching or passing the target counts as completion, and the file is closed at that
			// point.
			if (p >= this.stDownload.timemisecond)
			{
				Soft.SDK.PVG671PlaySDK.NP_FILE_CloseWritableFile(stDownload.savestreamHD);
				pp = 100;
				return pp;
			}
			// Progress is a percentage of the target; for example, a position of 45000 against a
			// target of 90000 gives 50.
			pp = p * 100f / this.stDownload.timemisecond;
			return pp;
		}

		/// <summary>
		/// Lets the SDK selection mechanism choose this decoder for URLs whose scheme is EG.
		/// </summary>
		internal class PvgUrlRule : SdkRule
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public override bool Support(string url, byte[] szHead)
			{
				if (string.IsNullOrEmpty(url))
				{
					return false;
				}
				// The text before the first ':' is upper-cased, so "eg" and "Eg" both match. The
				// header bytes are not examined.
				if (url.Split(new char[] { ':' })[0].ToUpper() == @"EG")
				{
					return true;
				}
				return false;
			}
		}
		#endregion
	}
}
