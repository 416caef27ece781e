/*
 * Plays live video, replays recorded spans and downloads recordings from a network video source
 * through PVG672PlaySDK, using colon-separated addresses whose scheme the nested rule checks. Open
 * parses the address into user info and logs in. Start then replays history when the parsed begin
 * time precedes the end time, and plays live otherwise. Stream callbacks push received data into a
 * player handle, and the player's decode callbacks pass I420 frames to the base class through
 * RawFrame. The login, player and stream handles are shared fields, so Open must come before
 * Start, and Stop, LogOut and Dispose release them in turn.
 */
namespace Soft.VideoBase
{
    using Soft.Configuration;
    using Soft.Core;
    using Soft.Logging;
    using Soft.SDK;
    using System;
    using System.Collections.Generic;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Threading;

    /// <summary>
    /// The attribute links this decoder to PvgSupportRule, which accepts an address only when its
    /// text before the first colon is PVG.
    /// </summary>
    [SupportSdkRule(typeof(PVG672Decoder.PvgSupportRule))]
    public class PVG672Decoder : VideoDecoderBase
    {
        /// <summary>
        /// Delegates handed to the native library are kept in fields so they stay reachable for as
        /// long as native code may call them; a delegate held only by a local could be collected
        /// while callbacks are still arriving.
        /// </summary>
        private PVG672PlaySDK.CallBackOnrealDecodeDataEventHandle liveDecodeCallback;
        private PVG672PlaySDK.CallBackStreamAudioEventHandle liveStreamCallback;
        private PVG672PlaySDK.CallBackStreamRobbedEventHandle liveRobbedCallback;
        private PVG672PlaySDK.CallBackOnrealDecodeDataEventHandle playbackDecodeCallback;
        private PVG672PlaySDK.CallBackStreamAudioEventHandle playbackStreamCallback;
        private PVG672PlaySDK.CallBackStreamRobbedEventHandle playbackRobbedCallback;
        private PVG672PlaySDK.CallBackStreamMsgEventHandle playbackMessageCallback;
        private PVG672PlaySDK.CallBackStreamAudioEventHandle downloadStreamCallback;
        private PVG672PlaySDK.CallBackStreamRobbedEventHandle downloadRobbedCallback;
        private PVG672PlaySDK.CallBackStreamMsgEventHandle downloadMessageCallback;
        private List<IntPtr> handles;
        private IntPtr playHandle;
        private IntPtr streamHandle;
        private IntPtr loginHandle;
        /// <summary>
        /// Records the current player, stream and playback-control handles; playcontrolHD is zero
        /// for live play and holds the caller's handle during history play.
        /// </summary>
        private readonly PlayHistoryOpratorObject historyOperator;
        private PVGUserInfo userInfo;
        private bool stateFlag;
        private PVGLoginInfo loginInfo;
        private bool isRealStream;
        private DownloadOpratorObject downloadOperator;

        public PVG672Decoder()
        {
            this.handles = new List<IntPtr>();
            this.playHandle = IntPtr.Zero;
            this.streamHandle = IntPtr.Zero;
            this.loginHandle = IntPtr.Zero;
            this.historyOperator = new PlayHistoryOpratorObject();
            this.userInfo = new PVGUserInfo();
            this.loginInfo = new PVGLoginInfo();
            // Starts true, so live data and frames flow until SetRealStream(false) is called.
            this.isRealStream = true;
            this.downloadOperator = new DownloadOpratorObject();
            this.liveDecodeCallback = new PVG672PlaySDK.CallBackOnrealDecodeDataEventHandle(this.OnLiveFrameDecoded);
            this.liveStreamCallback = new PVG672PlaySDK.CallBackStreamAudioEventHandle(this.OnLiveStreamData);
            this.liveRobbedCallback = new PVG672PlaySDK.CallBackStreamRobbedEventHandle(this.OnStreamRobbed);
            this.playbackDecodeCallback = new PVG672PlaySDK.CallBackOnrealDecodeDataEventHandle(this.OnPlaybackFrameDecoded);
            this.playbackStreamCallback = new PVG672PlaySDK.CallBackStreamAudioEventHandle(this.OnPlaybackStreamData);
            this.playbackRobbedCallback = new PVG672PlaySDK.CallBackStreamRobbedEventHandle(this.OnStreamRobbed);
            this.playbackMessageCallback = new PVG672PlaySDK.CallBackStreamMsgEventHandle(this.OnStreamMessage);
        }

        /// <summary>
        /// Only frames whose type field is 0 are forwarded. They are dropped while isRealStream is
        /// false, so live output pauses without tearing the player down.
        /// </summary>
        private void OnLiveFrameDecoded(IntPtr player, IntPtr buffer, int size, IntPtr frameInfo, IntPtr userData)
        {
            PVG672PlaySDK.NPPlayFrameInfo info = (PVG672PlaySDK.NPPlayFrameInfo) Marshal.PtrToStructure(frameInfo, typeof(PVG672PlaySDK.NPPlayFrameInfo));
            if (info.type == 0 && this.isRealStream)
            {
                base.RawFrame(buffer, info.width, info.height, size, ChromaType.I420, 0L);
            }
        }

        public override bool SetRealStream(bool isReal)
        {
            this.isRealStream = isReal;
            // On switching away from live data, the player's buffer is cleared so frames already
            // queued are not shown after the pause.
            if (!this.isRealStream)
            {
                PVG672PlaySDK.NP_PLAY_ClearPlayBuffer(this.playHandle);
            }
            return true;
        }

        private void OnLiveStreamData(IntPtr stream, IntPtr header, IntPtr data, int length)
        {
            // While paused, incoming live data is discarded instead of being queued in the player.
            if (this.isRealStream)
            {
                PVG672PlaySDK.NP_PLAY_InputData(this.playHandle, data, length);
            }
        }

        /// <summary>
        /// Robbed-stream notifications for every mode are accepted and ignored.
        /// </summary>
        private void OnStreamRobbed(IntPtr stream, IntPtr userData, string camera, string message)
        {
        }

        /// <summary>
        /// The hardware, audio and param arguments are ignored; only the address reaches Login.
        /// </summary>
        public override bool Open(string file, ref int result, int hard, bool isAudio, object param)
        {
            return this.Open(file, ref result);
        }

        public override int GetFrameCount()
        {
            return 0;
        }

        public override float GetFrameRate()
        {
            return 0f;
        }

        public override int GetFileTime()
        {
            return 0;
        }

        /// <summary>
        /// Initialises the net, play and file subsystems on each call and then logs in with the
        /// parsed host, port, user and password. Login succeeds only if net init, file init and
        /// login all return ERR_NET_SUCCESS; the play init result is not checked.
        /// </summary>
        private void Login(string url)
        {
            this.ParseUrl(url);
            clsError.Net_Error netResult = PVG672PlaySDK.NP_NET_Init();
            PVG672PlaySDK.NP_PLAY_Init();
            clsError.Net_Error fileResult = PVG672PlaySDK.NP_FILE_Init();
            clsError.Net_Error loginResult = PVG672PlaySDK.NP_NET_Login(ref this.loginHandle, this.userInfo.Ip, this.userInfo.Port, this.userInfo.User, this.userInfo.PassWord);
            if ((((netResult == clsError.Net_Error.ERR_NET_SUCCESS) && (fileResult == clsError.Net_Error.ERR_NET_SUCCESS)) && (loginResult == clsError.Net_Error.ERR_NET_SUCCESS)))
            {
                this.loginInfo.IsLoginOk = true;
            }
            else
            {
                this.loginInfo.IsLoginOk = false;
            }
            string shownUrl = string.IsNullOrEmpty(this.userInfo.PassWord) ? url : url.Replace("/" + this.userInfo.PassWord, "/******");
            LogPrinter.Write("播放地址：" + shownUrl);
            LogPrinter.Write("是否登陆成功：" + this.loginInfo.IsLoginOk.ToString());
        }

        /// <summary>
        /// Clears the login flag before Stop, so a later Start returns 1 until Open succeeds again.
        /// </summary>
        public void LogOut()
        {
            PVG672PlaySDK.NP_NET_Logout(this.loginHandle);
            this.loginInfo.IsLoginOk = false;
            this.Stop();
        }
        public override bool Open(string Url)
        {
            // Open(string, ref int) never writes result, so this -5 is discarded unchanged.
            int result = -5;

            return Open(Url, ref result);
        }

        public override bool Open(string Url, ref int result)
        {
            // Any earlier login handle is overwritten by the new login, not logged out first.
            this.Login(Url);

            return this.loginInfo.IsLoginOk;
        }

        /// <summary>
        /// The address is split on ':'. Part 2 (with "//" removed) is the host. Part 3 must hold at
        /// least three '/'-separated segments, port/user/password, or indexing throws. Part 4 is
        /// the camera, and parts 5 to 10 are the time span, each time split into three parts at its
        /// colons. A fresh PVGUserInfo is built each call,
        /// so values from an earlier address never carry over.
        /// </summary>
        private void ParseUrl(string url)
        {
            userInfo = new PVGUserInfo();
            string[] parts = url.Split(new char[] { ':' });
            if (parts.Length >= 4)
            {
                // For a part 3 of "8000/admin/pw", the port is 8000, the user admin and the
                // password pw.
                string ip = parts[2].Replace("//", "");
                userInfo.Ip = ip;
                string[] account = parts[3].Split(new char[] { '/' });
                int port = 0;
                // A port that does not parse leaves port at 0 instead of throwing.
                int.TryParse(account[0], out port);
                userInfo.Port = port;
                userInfo.User = account[1];
                userInfo.PassWord = account[2];
                if (parts.Length >= 5)
                {
                    // Drops the first character of the camera part, so "/cam1" gives "cam1"; an
                    // empty part 4 throws here.
                    string cameraPath = parts[4].Remove(0, 1);
                    userInfo.CameraPath = cameraPath;
                    if (parts.Length >= 7)
                    {
                        try
                        {
                            // Joining three parts puts back the colons that the split removed from
                            // each time. With fewer than 11 parts, Join throws, and the catch
                            // below sets both times to MinValue.
                            userInfo.BeginTime = DateTime.ParseExact(string.Join(":", parts, 5, 3), "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
                            userInfo.EndTime = DateTime.ParseExact(string.Join(":", parts, 8, 3), "yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
                        }
                        catch (Exception)
                        {
                            // Equal begin and end times make Start choose live play.
                            userInfo.BeginTime = userInfo.EndTime = DateTime.MinValue;
                        }
                    }
                }
            }
            this.loginInfo.Userinfo = this.userInfo;
        }

        /// <summary>
        /// Returns 1 only when no successful login exists, and 0 once either play mode has been
        /// attempted, even if the SDK calls failed.
        /// </summary>
        public override int Start()
        {
            if (!this.loginInfo.IsLoginOk)
            {
                return 1;
            }
            // A strict comparison, so a zero-length or reversed span falls through to live play.
            if (userInfo.BeginTime < userInfo.EndTime)
            {
                this.HistoryStreamPlay(this.playHandle, userInfo.CameraPath, userInfo.BeginTime, userInfo.EndTime);
            }
            else
            {
                // Releases any earlier stream and player before a new live player is created over
                // the same fields.
                this.Stop();
                this.historyOperator.playcontrolHD = IntPtr.Zero;
                this.liveDecodeCallback = this.OnLiveFrameDecoded;
                this.liveStreamCallback = this.OnLiveStreamData;
                this.liveRobbedCallback = this.OnStreamRobbed;
                // The live player is created before the stream starts, so the first data delivered
                // to OnLiveStreamData already has a player to receive it.
                clsError.Net_Error playResult = PVG672PlaySDK.NP_PLAY_CreatePlayer(ref this.playHandle, IntPtr.Zero, PVG672PlaySDK.NPPlayStreamType.NP_PLAY_LIVESTREAM, this.liveDecodeCallback, 0);
                clsError.Net_Error netResult = PVG672PlaySDK.NP_NET_StartStream(this.loginHandle, ref this.streamHandle, this.userInfo.CameraPath, this.liveStreamCallback, this.liveRobbedCallback, IntPtr.Zero);
                this.historyOperator.playHD = this.playHandle;
                this.historyOperator.streamHD = this.streamHandle;
                // Failures are only logged, and the handles are still stored above.
                if ((netResult != clsError.Net_Error.ERR_NET_SUCCESS) || (playResult != clsError.Net_Error.ERR_NET_SUCCESS))
                {
                    SoftLogger.Logger.Info("play player is fail!Decoder Error is:" + playResult + ",Net Error is:" + netResult);
                }
            }
            return 0;
        }

        public override string GetPvgPlayCamera()
        {
            return this.userInfo.CameraPath;
        }

        /// <summary>
        /// Stops the network stream and then releases the player, so no further data is fed into a
        /// released player.
        /// </summary>
        public override void Stop()
        {
            PVG672PlaySDK.NP_NET_StopStream(this.streamHandle);
            PVG672PlaySDK.NP_PLAY_ReleasePlayer(this.playHandle);
        }

        public override void Close()
        {
            this.LogOut();
        }

        /// <summary>
        /// Undoes the Init calls made by Login before the base class disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            PVG672PlaySDK.NP_NET_Cleanup();
            PVG672PlaySDK.NP_PLAY_Cleanup();
            PVG672PlaySDK.NP_FILE_Cleanup();
            base.Dispose(disposing);
        }

        private void OnStreamMessage(IntPtr stream, IntPtr userData, int message)
        {
        }

        /// <summary>
        /// Unlike the live handler, this ignores isRealStream and forwards every type-0 frame.
        /// </summary>
        private void OnPlaybackFrameDecoded(IntPtr player, IntPtr buffer, int size, IntPtr frameInfo, IntPtr userData)
        {
            PVG672PlaySDK.NPPlayFrameInfo info = (PVG672PlaySDK.NPPlayFrameInfo) Marshal.PtrToStructure(frameInfo, typeof(PVG672PlaySDK.NPPlayFrameInfo));
            if (info.type == 0)
            {
                base.RawFrame(buffer, info.width, info.height, size, ChromaType.I420, 0L);
            }
        }

        private void OnPlaybackStreamData(IntPtr stream, IntPtr header, IntPtr data, int length)
        {
            // While the player reports a full buffer, the same block is offered again every 1 ms.
            // This holds up the SDK's delivery thread, which slows the incoming stream to the
            // player's pace. Any other result ends the loop, and failures are dropped.
            while (true)
            {
                if (PVG672PlaySDK.NP_PLAY_InputData(this.playHandle, data, length) != clsError.Net_Error.ERR_NET_FULLBUFF)
                {
                    break;
                }
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Returns 1 when both the player and the playback stream start, and 0 otherwise. Start
        /// passes the current player handle as playHD, which is then stored as playcontrolHD.
        /// </summary>
        public int HistoryStreamPlay(IntPtr playHD, string cameraPath, DateTime beginTime, DateTime endTime)
        {
            this.Stop();
            this.historyOperator.playcontrolHD = playHD;
            this.playbackDecodeCallback = new PVG672PlaySDK.CallBackOnrealDecodeDataEventHandle(this.OnPlaybackFrameDecoded);
            clsError.Net_Error playResult = PVG672PlaySDK.NP_PLAY_CreatePlayer(ref this.playHandle, playHD, PVG672PlaySDK.NPPlayStreamType.NP_PLAY_PLAYBACKSTREAM, this.playbackDecodeCallback, 0);
            // The time segment is given in milliseconds since this base time, with no time-zone
            // adjustment. A begin time one hour after it gives 3,600,000.
            DateTime time = Convert.ToDateTime("1970-01-01 00:00:00");

            TimeSpan span = (TimeSpan) (beginTime - time);
            TimeSpan span2 = (TimeSpan) (endTime - time);
            PVG672PlaySDK.NP_PLAY_SetPlayTimeSeg(this.playHandle, (long) span.TotalMilliseconds, (long) span2.TotalMilliseconds);
            this.historyOperator.playHD = this.playHandle;
            // A 1000-byte block is passed as the stream's user data and is freed as soon as the
            // start call returns.
            IntPtr ptr = Marshal.AllocHGlobal(0x3e8);
            string s = beginTime.ToString("yyyy-MM-dd HH:mm:ss");
            string str2 = endTime.ToString("yyyy-MM-dd HH:mm:ss");
            this.playbackStreamCallback = new PVG672PlaySDK.CallBackStreamAudioEventHandle(this.OnPlaybackStreamData);
            this.playbackRobbedCallback = new PVG672PlaySDK.CallBackStreamRobbedEventHandle(this.OnStreamRobbed);
            this.playbackMessageCallback = new PVG672PlaySDK.CallBackStreamMsgEventHandle(this.OnStreamMessage);
            clsError.Net_Error netResult = PVG672PlaySDK.NP_NET_StartPlaybackStream2(this.loginHandle, ref this.streamHandle, cameraPath, 1, 1, s, str2, this.playbackStreamCallback, this.playbackRobbedCallback, this.playbackMessageCallback, ptr);
            this.historyOperator.streamHD = this.streamHandle;
            Marshal.FreeHGlobal(ptr);
            if ((playResult == clsError.Net_Error.ERR_NET_SUCCESS) && (netResult == clsError.Net_Error.ERR_NET_SUCCESS))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Releases the player before stopping the playback stream, the reverse of the order Stop
        /// uses.
        /// </summary>
        public void StopHistoryStreamPlay()
        {
            PVG672PlaySDK.NP_PLAY_ReleasePlayer(this.playHandle);
            PVG672PlaySDK.NP_NET_StopPlaybackStream(this.streamHandle);
        }
        /// <summary>
        /// Returns 0 at once for a reversed span, without opening a file. Otherwise it returns 1
        /// only if both the output file and the download stream open.
        /// </summary>
        public int DownloadVideo(string downloadFullPath, string cameraPath, DateTime beginTime, DateTime endTime)
        {
            TimeSpan span = endTime.Subtract(beginTime);
            if (span.TotalMilliseconds < 0.0)
            {
                return 0;
            }
            this.downloadOperator.saveFullPath = downloadFullPath;
            // The span in milliseconds is the target for DownloadPostion; ten minutes gives
            // 600,000.
            this.downloadOperator.timemisecond = (int) span.TotalMilliseconds;
            clsError.Net_Error fileResult = PVG672PlaySDK.NP_FILE_OpenWritbaleFile(downloadFullPath, ref this.downloadOperator.savestreamHD);
            IntPtr ptr = Marshal.AllocHGlobal(0x3e8);
            this.downloadStreamCallback = new PVG672PlaySDK.CallBackStreamAudioEventHandle(this.OnDownloadStreamData);
            this.downloadRobbedCallback = new PVG672PlaySDK.CallBackStreamRobbedEventHandle(this.OnStreamRobbed);
            this.downloadMessageCallback = new PVG672PlaySDK.CallBackStreamMsgEventHandle(this.OnStreamMessage);
            clsError.Net_Error netResult = PVG672PlaySDK.NP_NET_StartDownloadStream(this.loginHandle, ref this.downloadOperator.downloadHD, cameraPath, 1, beginTime.ToString("yyyy-MM-dd HH:mm:ss"), endTime.ToString("yyyy-MM-dd HH:mm:ss"), this.downloadStreamCallback, this.downloadRobbedCallback, this.downloadMessageCallback, ptr);
            // Holds the address of the block that is freed on the next line.
            this.downloadOperator.userParam = ptr;
            Marshal.FreeHGlobal(ptr);
            if ((fileResult == clsError.Net_Error.ERR_NET_SUCCESS) && (netResult == clsError.Net_Error.ERR_NET_SUCCESS))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Writes every received block straight to the file opened by DownloadVideo, which has to
        /// have run first.
        /// </summary>
        private void OnDownloadStreamData(IntPtr stream, IntPtr header, IntPtr data, int length)
        {
            PVG672PlaySDK.NP_FILE_WriteData(this.downloadOperator.savestreamHD, data, length);
        }

        /// <summary>
        /// Reports download progress as a percentage. The position is queried only when the path
        /// matches the last download. For any other path, refPos stays 0, which gives 0 for a
        /// non-zero span.
        /// </summary>
        public float DownloadPostion(string downloadFullPath)
        {
            int refPos = 0;
            float num2 = 0f;
            if (this.downloadOperator.saveFullPath == downloadFullPath)
            {
                PVG672PlaySDK.NP_NET_GetDownloadStreamPos(this.downloadOperator.downloadHD, ref refPos);
            }
            // The download counts as complete only when the reported position reaches or passes the
            // span length, and only then is the file closed. With a zero-length span and a
            // position of 0, this reports 100 at once.
            if (refPos >= this.downloadOperator.timemisecond)
            {
                PVG672PlaySDK.NP_FILE_CloseWritableFile(this.downloadOperator.savestreamHD);
                return 100f;
            }
            // With a span of 600,000 and a position of 150,000, the result is 150,000 × 100 /
            // 600,000 = 25.
            num2 = (((float) refPos) * 100f) / ((float) this.downloadOperator.timemisecond);
            return num2;
        }

        internal class PvgSupportRule : SdkRule
        {
            public override bool Support(string url, byte[] data)
            {
                if (string.IsNullOrEmpty(url))
                {
                    return false;
                }
                // Only the text before the first colon is compared after upper-casing, so
                // "pvg:..." matches as well.
                if (url.Split(new char[] { ':' })[0].ToUpper() == "PVG")
                {
                    return true;
                }
                return false;
            }
        }
    }
}
