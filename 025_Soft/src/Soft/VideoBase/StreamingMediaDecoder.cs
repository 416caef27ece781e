/*
 * Plays a video held on an RTSP server and turns its RTP packets into decoded frames through a
 * native decoder. Open connects over TCP, sends OPTIONS and DESCRIBE, and reads the frame rate,
 * range and frame count from the session description. Start takes a native decoder port, starts
 * playback and launches two threads. RequestVideo pauses or resumes the server based on how full
 * the packet queue is. DecodeVideo initializes the decoder from the cached setup bytes, then
 * assembles frames with GetPacket and feeds them to the decoder. OnRtpPacketReceived fills
 * _rtpQueue, and every thread that touches it coordinates through Monitor.Wait and Pulse on the
 * queue itself, alongside _mRtpPacketHandlerMutex, _mVideo2DecodeMutex and _syncdecEvent.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Linq;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using Soft.Net;
using Soft.Net.Rtp;
using Soft.Net.Rtsp;
using Soft.Net.SDK;
using Stopwatch=System.Diagnostics.Stopwatch;
using Soft.Logging;
using System.Text;
using System.Timers;
using System.Text.RegularExpressions;

namespace Soft.VideoBase
{
    /// <summary>
    /// 流媒体解码库
    /// </summary>
    [SupportSdkRule(typeof (StreamingMediaDecoder.RtspUrlSupportRule))]
    public partial class StreamingMediaDecoder : VideoDecoderBase
    {
        /// <summary> rtsp客户端</summary>
        private RtspClient _rtspClient;
        /// <summary>包队列</summary>
        private Queue<RtpPacket> _rtpQueue;
        /// <summary>媒体中止</summary>
        public bool IsStopping { get; set; }
        /// <summary>解码回调 保留对象防止GC回收</summary>
        private VideoStreamSDK.CallBackDecFrame _mfunCBDecFrame;
        /// <summary>同步线程锁信号</summary>
        private ManualResetEvent _syncdecEvent;
        /// <summary>视频源接受线程信号</summary>
        private AutoResetEvent _frameEvent;
        /// <summary>视频源接受线程</summary>
        private Thread _rtpPacketHandlerThread;
        /// <summary>解码线程</summary>
        private Thread _video2DecodeThread;
        /// <summary>端口号</summary>
        private int _portnumber = -1;
        /// <summary>数据接收锁对象</summary>
        private readonly object _mRtpPacketHandlerMutex = new object();
        /// <summary>起始序列号</summary>
        private int _startSequence;
        /// <summary>数据还原锁对象</summary>
        private readonly object _mVideo2DecodeMutex = new object();
        /// <summary>媒体范围起始值</summary>
        private int _beginSequence;
        /// <summary>结束序列号</summary>
        private int _endSequence;
        /// <summary>媒体地址</summary>
        private string _relativeAddress;
        /// <summary>源dps</summary>
        private float _framerate;
        //sps数据缓存
        private List<byte> _spsCache = new List<byte>();
        //是否已获取sps
        private bool _sps;
        /// <summary>
        /// frame_num
        /// </summary>
        private int _frame_num;
        /// <summary>
        /// 如果来不及缓冲，则暂停接收流数据
        /// </summary>
        private bool _frameBufferState = false;
        /// <summary>错误码</summary>
        private int _streamErrorCode;
        /// <summary>
        /// Started by GetPacket when the queue runs dry after the stream has ended, and stopped
        /// when DecodeVideo leaves its loop.
        /// </summary>
        private System.Timers.Timer _enddectimer;
        /// <summary>
        /// Set by OnStreamCompleted and cleared by Start and SetPosition. While it is true,
        /// GetPacket returns null on an empty queue instead of waiting again, and RequestVideo
        /// stops doing flow control.
        /// </summary>
        private bool _enddec=false;
        /// <summary>是否暂停</summary>
        private bool _isPause;
        /// <summary>
        /// Set by the decode callback for each frame at or past the current position. SetPosition
        /// waits on it, for up to 10 s, to confirm that a seek produced output.
        /// </summary>
        private readonly AutoResetEvent _receiveFrameEvent = new AutoResetEvent(false);
        /// <summary>
        /// Raised by SetPosition so that DecodeVideo resets the native decoder's buffered frames
        /// before it decodes the first packet after a seek.
        /// </summary>
        private bool _isLastRtpPacket=false;
        /// <summary>
        /// Times each pass of the DecodeVideo loop so that a pass never takes less than about 5 ms.
        /// </summary>
        private Stopwatch _timer = new Stopwatch();
        /// <summary>
        /// Makes sure the end timer is started only once per idle period. DecodeVideo clears it
        /// when it exits.
        /// </summary>
        private bool _endTimerStarted = false;
        /// <summary>
        /// Set by OnDecodeFrame whenever a frame is handed on and cleared by the end timer.
        /// DecodeVideo treats the stream as finished only while it is false.
        /// </summary>
        private bool _ph=false; 
        /// <summary>
        /// 结束解码定时器回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEndDecodeTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Clears the recent-output flag so that the 2 s sleep below can detect whether the
            // decoder is still producing frames.
            if (_ph)
            {
                _ph = false;
            }
            try
            {
                // If no frame arrives during this window, _ph stays false, which is the condition
                // DecodeVideo needs to finish.
                Thread.Sleep(2000);
                if (!_ph && !_isPause)
                {
                    lock (_rtpQueue)
                    {
                        // Wakes a GetPacket that is waiting on the empty queue. Because the stream
                        // has ended, it returns null and DecodeVideo reports completion.
                        Monitor.Pulse(_rtpQueue);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 打开视频流并返回错误码
        /// </summary>
        /// <param name="file"></param>
        /// <param name="result"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Open(string file, ref int result)
        {
            // The result is whatever _streamErrorCode holds after the attempt. Each failure path
            // in Open(string) sets it to its own code.
            bool openflag = Open(file);
            result = _streamErrorCode;
            return openflag;
        }

        /// <summary>
        /// 打开视频流
        /// </summary>
        /// <param name="file"></param>
        /// <param name="result"></param>
        /// <param name="hard"></param>
        /// <param name="isAudio"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Open(string file, ref int result, int hard, bool isAudio, object param)
        {
            
            // The hard, isAudio and param arguments are not used. This overload behaves exactly
            // like Open(file, ref result).
            return Open(file, ref result);
        }

        /// <summary>
        /// 对地址中的路径进行Base64编码
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string EncodeUrlPath(string url)
        {
            // Stays as the unchanged input when the URL splits into fewer than three segments.
            string result = url;
            string normalized = url.Replace("//", "/");
            for (; normalized.Contains("//"); normalized = normalized.Replace("//", "/"))
            {
            }
            string[] parts = normalized.Split('/');
            if (parts.Length >= 3)
            {
                int port = 0; bool hasPort = false; string path = "";
                // Takes this branch only when the third segment parses as an integer and the
                // second contains no '@'. The path then starts after the third segment instead of
                // the second.
                if (parts.Length > 3 && int.TryParse(parts[2], out port) && !parts[1].Contains("@"))
                {
                    hasPort = true;
                    path = normalized.Remove(0, (parts[0] + parts[1] + parts[2]).Length + 3);
                }
                else
                {
                    // For the example above, this removes "rtsp:/host:554/" (13 + 2 characters),
                    // leaving "a/b".
                    path = normalized.Remove(0, (parts[0] + parts[1]).Length + 2);
                }
                // The path bytes come from Encoding.Default, so the Base64 text depends on the
                // runtime's default encoding.
                byte[] bytes = Encoding.Default.GetBytes(path);
                path = Convert.ToBase64String(bytes, 0, bytes.Length);
                if (hasPort)
                {
                    result = $"{parts[0]}//{parts[1]}{parts[2]}/{path}";
                }
                else
                {
                    result = $"{parts[0]}//{parts[1]}/{path}";
                }
            }
            return result;
        }

        /// <summary>
        /// 用于根据Url加载数据流
        /// </summary>
        /// <param name="url"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Open(string url)
        {
            // The original URL is kept; only the encoded form is sent to the server.
            _relativeAddress = url;
            string encodedUrl = this.EncodeUrlPath(url);
            try
            {
                // Creates the client with RTP interleaved over TCP and an 8192 buffer. The event
                // hooks below route packets, completion and logging back into this decoder.
                _rtspClient = new RtspClient(encodedUrl, RtspClient.ClientProtocolType.Tcp, 8192);
                _rtspClient.Requested += this.OnRtspRequested;
                _rtspClient.Responsed += this.OnRtspResponsed;
                _rtspClient.Client.RtpPacketReceieved += this.OnRtpPacketReceived;
                _rtspClient.StreamCompleted += this.OnStreamCompleted;
                _rtspClient.Connected += this.OnConnected;
                _rtspClient.Connect();
                _rtspClient.SendOptions(false);
                // Allows up to five DESCRIBE attempts. Because b is incremented before the test,
                // the attempts run with b from 1 to 5.
                int b = 0;
                while (b++ < 5)
                {
                    RtspMessage rtspMessage = null;
                    try
                    {
                        rtspMessage = _rtspClient.SendDescribe();
                    }
                    catch (Exception ex)
                    {
                        SoftLogger.Logger.Error(ex.Message);
                    }
                    // A DESCRIBE that threw or returned nothing fails immediately with code 90002
                    // and is not retried.
                    if (rtspMessage == null)
                    {
                        _streamErrorCode = 90002;
                        return false;
                    }
                    if (rtspMessage.StatusCode == RtspStatusCode.PreconditionFailed)
                    {
                        // PreconditionFailed is the only status that is retried. Attempts 1 to 4
                        // sleep 1 s before trying again, and the fifth gives up with 90003.
                        if (b < 5)
                        {
                            Thread.Sleep(1000);
                            continue;
                        }
                        _streamErrorCode = 90003;
                        return false;
                    }
                    if (rtspMessage.StatusCode == RtspStatusCode.UnsupportedMediaType)
                    {
                        _streamErrorCode = 90004;
                        return false;
                    }
                    if (rtspMessage.StatusCode == RtspStatusCode.NotFound)
                    {
                        _streamErrorCode = 90006;
                        return false;
                    }
                    // Any other status, including success, leaves the loop and continues to the
                    // session description checks.
                    break;
                }
                // The stream length comes from the range line, so a missing description or range
                // line fails with 90005.
                if (_rtspClient.SessionDescription == null || _rtspClient.SessionDescription.RangeLine == null)
                {
                    _streamErrorCode = 90005;
                    return false;
                }
                // Reads the value after ':' on the first "a=framerate" line of the first media
                // description, so "a=framerate:25" gives 25. A missing line or a non-integer value
                // throws and ends in code 90001.
                string[] array = _rtspClient.SessionDescription.MediaDescriptions.ElementAt(0).First(line=>line.ToString().Contains("a=framerate")).ToString().Split(':');
                _framerate = int.Parse(array[1]);
                // Drops the first 17 characters of the range line's text and splits the rest on
                // '-' into start and end integers. OnRtpPacketReceived later compares RTP sequence
                // numbers against the end value.
                string[] array2 = _rtspClient.SessionDescription.MediaDescriptions.ElementAt(0).First(line=>line.ToString().Contains("a=range:npt=")).ToString().Substring(17).Split('-');
                _beginSequence = int.Parse(array2[0]);
                _endSequence = int.Parse(array2[1]);
                // Takes the text after '-' in the session range line as a length in seconds. For
                // example, "120" at 25 fps gives 3000 frames, and the cast truncates any fraction.
                string text = _rtspClient.SessionDescription.RangeLine.ToString().Split('-')[1].Trim();
                _frameCount = (int) (double.Parse(text) * GetFrameRate());
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Error(ex.Message);
                _rtspClient = null;
                _streamErrorCode = 90001;
                return false;
            }
            OnSnaped();
            return true;
        }

        /// <summary>
        /// 设置媒体源位置
        /// </summary>
        /// <param name="frameNum"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int SetPosition(int frameNum)//帧
        {
            if (_rtspClient != null)
            {
                // Converts a frame index to milliseconds. At 25 fps each frame is 40 ms, so frame
                // 100 becomes 4000 ms.
                float durationperframes = 1000.0f / GetFrameRate();
                int timePosition = (int)Math.Round(frameNum * durationperframes);
                var description = _rtspClient.SessionDescription.MediaDescriptions.ToArray()[0];
                // Both pause flags are cleared first, so _syncdecEvent is set and neither the
                // decode loop nor the decode callback stays blocked during the seek.
                base.Pause(false); Pause(false);
                // Wakes GetPacket if it is waiting on an empty queue. GetPacket holds
                // _mRtpPacketHandlerMutex while it assembles a whole frame, so the lock below is
                // taken only after it returns.
                lock (_rtpQueue)
                {
                    Monitor.Pulse(_rtpQueue);
                }
                // Holding the frame-assembly lock keeps GetPacket from mixing packets from before
                // and after the seek into one frame.
                lock (_mRtpPacketHandlerMutex)
                {
                    //清掉队列里的数据
                    lock (_rtpQueue)
                    {
                        _rtpQueue.Clear();
                    }
                    RtspMessage rtspMessage = null;
                    object obj = _mVideo2DecodeMutex;
                    // The same lock guards RequestVideo's PAUSE and PLAY calls, so the seek's PLAY
                    // cannot interleave with flow control.
                    lock (obj)
                    {
                        try
                        { 
                            Console.WriteLine("SetPosition: {0}", timePosition);
                            // Sends PLAY with a range starting at the computed millisecond offset
                            // on the first media description. A failure is only logged, leaving
                            // rtspMessage null.
                            rtspMessage = _rtspClient.SendPlay(description, new TimeSpan(0, 0, 0, 0, timePosition), null, nameof(StreamingMediaDecoder));
                        }
                        catch (Exception ex)
                        {
                            SoftLogger.Logger.Error(ex.ToString());
                        }
                        // The server is playing again, so the flow-control state is reset to "not
                        // paused".
                        _frameBufferState = false;
                    }
                    if (rtspMessage != null)
                    {
                        Uri uri;
                        int? num;
                        int? num2;
                        int? num3;
                        // Parses the RTP-Info header of the PLAY reply. Its third value becomes
                        // _startSequence, which GetPacket compares with packet timestamps to
                        // discard packets from before the seek point.
                        RtspHeaders.TryParseRtpInfo(rtspMessage.GetHeader(RtspHeaderNames.RtpInfo), out uri, out num,
                            out num2, out num3);
                        if (num2 != null)
                        {
                            this._startSequence = num2.Value;
                        }
                    }
                    _enddec = false;
                    // Tells DecodeVideo to flush the native decoder's buffered frames before it
                    // decodes the next packet.
                    _isLastRtpPacket = true;
                } 
            }
            // Waits up to 10 s for the decode callback to deliver a frame at or after the new
            // position. On timeout, decoding is stopped, completion is reported and the position
            // returns to 0.
            if (!_receiveFrameEvent.WaitOne(10000, false))
            {
                SoftLogger.Logger.Error("setposition err!");
                Console.WriteLine("setposition err!");
                Console.WriteLine();
                Console.WriteLine();
                Stop();
                OnDecodeCompleted();
                return base.SetPosition(0);
            }
            return base.SetPosition(frameNum);
        }

        /// <summary>
        /// 启动解码
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Start()
        {
            // The position is reset to 0 before any other check, so it is reset even when Start
            // then fails.
            base.SetPosition(0);//设置到0位置开始解码  
            if (_rtspClient == null)
            {
                return 1;
            }
            //重置解码器
            ReleaseDecoder();
            //获取解码端口
            if (VideoStreamSDK.VSC_GetPort(ref _portnumber) != 0)
            {
                return 1;
            }
            // Registers the managed callback for the new port with a user value of 0. Frames
            // decoded on this port arrive in OnDecodeFrame.
            VideoStreamSDK.VSC_SetDecCallBack(_portnumber, _mfunCBDecFrame, 0);
            // Clears the per-run state so that a restarted session waits for fresh setup bytes and
            // does not see a leftover end-of-stream flag.
            IsStopping = false;
            _sps = false;
            OnSnaped();
            _rtpQueue.Clear();
            _spsCache.Clear();
            _enddec = false;
            try
            {
                _rtspClient.StartPlaying();
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Error("解码启动失败！" + ex.Message);
                // A failed start still raises completion, so listeners are not left waiting.
                OnDecodeCompleted();
                return 1;
            }
            
            _rtpPacketHandlerThread = new Thread(RequestVideo) { Name = nameof(RequestVideo) };
            _video2DecodeThread = new Thread(DecodeVideo) { Name = nameof(DecodeVideo) };
            // The decode thread starts first and polls for up to about 10 s until
            // OnRtpPacketReceived marks the setup bytes as complete.
            _video2DecodeThread.Start();
            _rtpPacketHandlerThread.Start();
            return 0;
        }

        /// <summary>
        /// 关闭视频流
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Close()
        {
            if (_rtspClient != null)
            {
                // Detaches the packet and logging handlers before the client is disposed.
                _rtspClient.Client.RtpPacketReceieved -= this.OnRtpPacketReceived;
                _rtspClient.Requested -= this.OnRtspRequested;
                _rtspClient.Responsed -= this.OnRtspResponsed;
                _rtspClient.Dispose();
                _rtspClient = null;
            }
            // ResetState clears the queue and caches, and Dispose then releases the native decoder
            // port.
            this.ResetState();
            this.Dispose();
        }

        /// <summary>
        /// 停止解码
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Stop() //停止解码
        {
            try
            {
                // Set first so that every loop checking IsStopping exits once it is woken.
                IsStopping = true;
                if (_rtspClient != null)
                {
                    _rtspClient.Disconnect();
                }
                // Wakes GetPacket from Monitor.Wait on an empty queue. It then sees IsStopping and
                // returns null.
                lock (this._rtpQueue)
                {
                    Monitor.Pulse(this._rtpQueue);
                }
                // Releases the pause gate so that DecodeVideo and the decode callback are not
                // blocked in WaitOne while the threads are joined.
                this._syncdecEvent.Set();
                if (this._video2DecodeThread != null && this._video2DecodeThread.IsAlive)
                {
                    // The decode thread is joined before the request thread. Each Join waits until
                    // that loop has seen IsStopping.
                    this._video2DecodeThread.Join();
                    this._video2DecodeThread = null;
                }
                this._frameEvent.Set();
                if (this._rtpPacketHandlerThread != null && this._rtpPacketHandlerThread.IsAlive)
                {
                    this._rtpPacketHandlerThread.Join();
                    this._rtpPacketHandlerThread = null;
                }
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Error(ex.Message);
            }
            finally
            {
                // Runs even if disconnecting or joining threw, so the state reset and decoder
                // release always happen.
                ResetState(); ReleaseDecoder();
            }
        }

        /// <summary>
        /// 用于设置暂停与继续
        /// </summary>
        /// <param name="pauseOrContinue"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Pause(bool pauseOrContinue)
        {
            if (_rtspClient == null)
                return;
            if (pauseOrContinue)
            {
                // Resetting the event blocks DecodeVideo at the top of its loop and the decode
                // callback at its wait. No RTSP PAUSE is sent, so packets keep queuing until
                // RequestVideo's high-water mark is reached.
                _isPause = true;
                this._syncdecEvent.Reset();
            }
            else
            {
                _isPause = false;
                // Setting the event lets both waiting points continue.
                this._syncdecEvent.Set();
            }
        }

        /// <summary>
        /// 获取帧总数
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetFrameCount()
        {
            return this._frameCount;
        }

        /// <summary>
        /// 获取帧率
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override float GetFrameRate()
        {
            return _framerate;
        }

        /// <summary>
        /// 获取文件总长度，单位s
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetFileTime()
        {
            // Uses integer division after truncating the frame rate, so 3000 frames at 25 fps
            // gives 120 s. A frame rate below 1 throws DivideByZeroException.
            return _frameCount / (int)GetFrameRate();
        }

        /// <summary>
        /// 流媒体请求帧
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RequestVideo()
        {
            // Polls every 5 ms until stopped. This thread only regulates the server; it never
            // touches packet contents.
            while (!IsStopping)
            {
                if (!_enddec)
                {
                    // At 5000 queued packets the server is paused. The flag is rechecked under the
                    // lock because SetPosition may have just issued PLAY and reset it.
                    if ((!_frameBufferState) && (_rtpQueue.Count >= 5000))
                    {
                        lock (_mVideo2DecodeMutex)
                        {
                            if (!_frameBufferState)
                                _rtspClient.Pause(null);
                        }
                        _frameBufferState = true;
                    }
                    // Playback resumes once the queue drains below 1666 packets. The gap between
                    // the two thresholds keeps PAUSE and PLAY from alternating on every poll.
                    if (_frameBufferState && _rtpQueue.Count < 1666)
                    {
                        lock (_mVideo2DecodeMutex)
                        {
                            if (_frameBufferState)
                            {
                                try
                                {
                                    _rtspClient.Play(null);
                                }
                                catch
                                {
                                    // A failed PLAY ends decoding: IsStopping is raised,
                                    // completion is reported and this loop exits.
                                    SoftLogger.Logger.Error("实时流异常，无法继续创建新线程，解码中断！");
                                    IsStopping = true;
                                    OnDecodeCompleted();
                                    break;
                                }
                            }
                        } 
                        _frameBufferState = false;
                    }
                }
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// 获取rtp包
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DecodeVideo()
        {
            // Waits up to about 1000 × 10 ms for the first queued packet, which marks the setup
            // bytes as complete. If none arrives, the thread exits without initializing the
            // decoder or reporting completion.
            int i = 0;
            while (!_sps)
            {
                if (i > 1000)
                {
                    return;
                }
                Thread.Sleep(10); i++;
            }
            // Snapshots every payload byte received before the first packet above the end sequence
            // and uses it as the decoder's initialization data.
            var sds = _spsCache.ToArray();
            try
            {
                // An empty cache or a native failure throws here. The request thread is then
                // stopped and joined, and completion is reported.
                DecInitial(sds);
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Error(ex.Message);
                IsStopping = true;
                if (this._rtpPacketHandlerThread != null && this._rtpPacketHandlerThread.IsAlive)
                {
                    this._rtpPacketHandlerThread.Join();
                    this._rtpPacketHandlerThread = null;
                }
                OnDecodeCompleted();
                return;
            }
            while (!IsStopping)
            {
                // Blocks here while the decoder is paused.
                this._syncdecEvent.WaitOne();
                MemorySegment packet = GetPacket();
                if (_isLastRtpPacket)
                {
                    // Runs once after a seek to drop frames the native decoder still holds from
                    // the old position.
                    VideoStreamSDK.VSC_DecodeResetBufferFrame(_portnumber);
                    _isLastRtpPacket = false;
                }
                if (packet != null)
                    DecodePacket(packet);

                // Finishes only when no frame came back, the stream has ended, and the end timer
                // has cleared _ph without a new frame arriving in its 2 s window.
                if (packet == null && _enddec && !_ph)
                {
                    OnDecodeCompleted(); break;
                }
                _timer.Stop();
                // Pads each pass to at least 5 ms. For example, if a pass took 2 ms it sleeps 3
                // ms, and on the first pass the unstarted stopwatch reads 0, so it sleeps 5 ms.
                int t=Math.Max(0, 5 - (int)_timer.ElapsedMilliseconds);
                if (t>0)
                {
                    Thread.Sleep(t);
                }
                _timer.Restart();
            }
            _endTimerStarted=false;
            _enddectimer.Stop();
        }

        /// <summary>
        /// 从队列中取出一帧的数据
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private MemorySegment GetPacket()
        {

            // Collects the RTP packets that make up one frame.
            List<RtpPacket> list = new List<RtpPacket>(50);
            // Held for the whole frame so that SetPosition cannot clear the queue partway through
            // a frame.
            lock (this._mRtpPacketHandlerMutex)
            {
                while (true)
                {
                    if (this.IsStopping)
                    {
                        return null;
                    }
                    RtpPacket rtpPacket = null;
                    lock (this._rtpQueue)
                    {
                        if (this._rtpQueue.Count == 0)
                        {
                            // The first time the queue runs dry after the stream has ended, the
                            // end timer starts. Its callback later pulses the queue.
                            if (this._enddec && !this._endTimerStarted)
                            {
                                this._enddectimer.Start();
                                this._endTimerStarted = true;
                            }
                            // Releases only the queue's monitor, not _mRtpPacketHandlerMutex. It
                            // is woken by a pulse from packet arrival, stream completion, Stop,
                            // SetPosition, the end timer or the decode callback.
                            Monitor.Wait(this._rtpQueue);//等待另一个线程调用此对象的 Pulse 方法或 PulseAll 方法。
                        }
                        if (this._rtpQueue.Count > 0)
                        {
                            rtpPacket = this._rtpQueue.Dequeue();
                        }
                        else if (this._enddec)
                        {
                            // An ended stream with an empty queue ends assembly. Any packets
                            // already in the list are discarded and the caller gets null.
                            return null;
                        }
                    }
                    if (rtpPacket == null)
                    {
                        // A wake-up with nothing to dequeue and the stream not ended just yields
                        // and waits again.
                        Thread.Sleep(0);
                        continue;
                    }
                    // Drops packets stamped before the seek point. After ResetState,
                    // _startSequence is 0.
                    if (rtpPacket.Timestamp < this._startSequence)
                    {
                        continue;
                    }
                    list.Add(rtpPacket);
                    // The RTP marker bit marks the last packet of a frame, so it ends assembly.
                    if (rtpPacket.Marker)
                    {
                        break;
                    }
                }
            }
            // Concatenates the payloads in arrival order. For example, payloads of 1400, 1400 and
            // 300 bytes give a 3100-byte buffer.
            int num = list.Sum<RtpPacket>(p=>p.Payload.Count);
            int num3 = 0;
            MemorySegment memorySegment = new MemorySegment(new byte[num]);
            foreach (RtpPacket rtpPacket2 in list)
            {
                Array.Copy(rtpPacket2.Payload.Array, rtpPacket2.Payload.Offset, memorySegment.Array, num3, rtpPacket2.Payload.Count);
                num3 += rtpPacket2.Payload.Count;
            }
            return memorySegment;
        }

        /// <summary>
        /// 视频解码初始化
        /// </summary>
        /// <param name="memSegment"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DecInitial(byte[] memSegment)
        {
            // Without a port there is nothing to initialize, so the setup bytes are ignored.
            if (_portnumber == -1)
            {
                return;
            }
            if (memSegment == null || memSegment.Length == 0)
            {
                throw new Exception("SPS数据为空");
            }
            // The native call takes an unmanaged pointer, so the bytes are copied into unmanaged
            // memory that is freed after the call.
            IntPtr intPtr = Marshal.AllocHGlobal(memSegment.Length);
            Marshal.Copy(memSegment, 0, intPtr, memSegment.Length);
            VideoStreamSDK.VSC_InitDecoder(_portnumber, intPtr, memSegment.Length);
            Marshal.FreeHGlobal(intPtr);
        }

        /// <summary>
        /// 对一帧的数据进行解码
        /// </summary>
        /// <param name="frameMem"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DecodePacket(MemorySegment frameMem)
        {
            if (_portnumber == -1)
            {
                return;
            }
            if (frameMem == null || frameMem.Array == null)
            {
                return;
            }
            // A frame needs more than the 4-byte prefix to carry any data for the decoder.
            if (frameMem.Array.Length <= 4)
            {
                return;
            }
            int num = 4;
            try
            {
                // The first 4 bytes are read as an integer in machine byte order and kept as the
                // frame number. Only the rest goes to the decoder, so a 3100-byte frame passes
                // 3096 bytes.
                int num3 = BitConverter.ToInt32(frameMem.Array, 0);
                _frame_num = num3;
                IntPtr intPtr = Marshal.AllocHGlobal(frameMem.Count - num);
                Marshal.Copy(frameMem.Array, num, intPtr, frameMem.Count - num);
                VideoStreamSDK.VSC_DecodeFrame(_portnumber, intPtr, frameMem.Count - num, IntPtr.Zero);
                Marshal.FreeHGlobal(intPtr);
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Error(ex.ToString());
            }
        }

        /// <summary>
        /// 视频流SDK解码回调
        /// </summary>
        /// <param name="nPort"></param>
        /// <param name="nPixelFormat"></param>
        /// <param name="pFrameBuf"></param>
        /// <param name="nWidth"></param>
        /// <param name="nHeight"></param>
        /// <param name="nFrameID"></param>
        /// <param name="reserved"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDecodeFrame(int nPort, VideoStreamSDK.VSC_PIXEL_FORMAT nPixelFormat, IntPtr pFrameBuf, int nWidth, int nHeight, int nFrameID, IntPtr reserved)
        {
            try
            {
                // _frame_num holds the prefix of the frame most recently handed to the decoder.
                // Output is skipped while it is below the current position, for example just after
                // a seek.
                if (_frame_num < _position) return;
                if (IsStopping)
                {
                    return;
                }
                try
                {
                    // Signals SetPosition that output has resumed, then blocks here while paused.
                    _receiveFrameEvent.Set();
                    _syncdecEvent.WaitOne();
                    // On the last frame of an ended stream with an empty queue, wakes GetPacket so
                    // that it returns null and the decode loop can finish.
                    if (_enddec&&_rtpQueue.Count==0 && _frame_num >= _frameCount)
                    {
                        lock (_rtpQueue)
                        {
                            Monitor.Pulse(_rtpQueue);
                        }
                    }
                }
                catch (ObjectDisposedException ex)
                {
                    SoftLogger.Logger.ErrorFormat("ObjectDisposedException{0}", ex.Message);
                    return;
                }
                int num = 0;
                ChromaType chromaType = ChromaType.Unknown;
                // Sizes the buffer from the pixel format. For example, 1920×1080 I420 gives 1920 ×
                // 1080 × 3 / 2 = 3,110,400 bytes, and RGB32 gives 8,294,400.
                switch (nPixelFormat)
                {
                    case VideoStreamSDK.VSC_PIXEL_FORMAT.VSC_PIX_FMT_RGB32:
                        num = nWidth * nHeight * 4;
                        chromaType = ChromaType.RGB32;
                        break;
                    case VideoStreamSDK.VSC_PIXEL_FORMAT.VSC_PIX_FMT_RGB24:
                        num = nWidth * nHeight * 3;
                        chromaType = ChromaType.RGB24;
                        break;
                    case VideoStreamSDK.VSC_PIXEL_FORMAT.VSC_PIX_FMT_I420:
                        num = nWidth * nHeight * 3 / 2;
                        chromaType = ChromaType.I420;
                        break;
                    case VideoStreamSDK.VSC_PIXEL_FORMAT.VSC_PIX_FMT_YV12:
                        num = nWidth * nHeight * 3 / 2;
                        chromaType = ChromaType.YV12;
                        break;
                    default:
                        // Unsupported formats are dropped before _ph is set, so they do not count
                        // as recent output.
                        return;
                }
                // Marks recent output, which keeps DecodeVideo from finishing while the end
                // timer's 2 s window is still running.
                _ph = true;
                RawFrame(pFrameBuf, nWidth, nHeight, num, chromaType, 0L);
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.ErrorFormat("decodecallback{0}", ex.Message);
            }
        }

        /// <summary>
        /// 远程连接，开始响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnConnected(object sender, EventArgs e)
        {
            Console.WriteLine("reset");
        }

        /// <summary>
        /// 远程连接，开始响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRtspResponsed(object sender, RtspResponseEventArgs e)
        {
            if (e.Response != null)
            {
                // Writes each RTSP response with its creation time, in UTC, to the console.
                Console.WriteLine("RTSP " + e.Response.Created.ToUniversalTime() + "--->>>\n" + e.Response + Environment.NewLine);
            }
        }

        /// <summary>
        /// 本地请求，开始响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRtspRequested(object sender, RtspRequestEventArgs e)
        {
            if (e.Request != null)
            {
                // Writes each outgoing RTSP request with its creation time, in UTC, to the
                // console.
                Console.WriteLine("RTSP " + e.Request.Created.ToUniversalTime() + "--->>>\r\n" + e.Request + Environment.NewLine);
            }
        }

        /// <summary>
        /// 远程发送包来了
        /// </summary>
        /// <param name="source"></param>
        /// <param name="packet"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnRtpPacketReceived(object source, RtpPacket packet)
        {
            RtpPacket rtpPacket = packet;
            // Packets at or below _endSequence are treated as setup data for the decoder. Anything
            // above it goes to the decode queue.
            if (packet.SequenceNumber > 
                this._endSequence)//每个流解析到的SequenceNumber都不一样，为了防止第一帧提示超过范围，则从帧尾解析
            {
                // The first queued packet marks the setup cache as complete, which releases
                // DecodeVideo's wait.
                this._sps = true;
                lock (this._rtpQueue)
                {
                    this._rtpQueue.Enqueue(rtpPacket);
                    // Wakes GetPacket if it is waiting on the empty queue.
                    Monitor.Pulse(this._rtpQueue);
                }
                return;
            }
            lock (_spsCache)
            {
                this._spsCache.AddRange(rtpPacket.Payload);
            }
        }

        /// <summary>
        /// 流播放结束
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnStreamCompleted(object sender, EventArgs e)
        {
            // Marks the end of the stream and wakes a waiting GetPacket so that it can return null
            // once the queue is empty.
            this._enddec = true;
            lock (this._rtpQueue)
            {
                Monitor.Pulse(this._rtpQueue);
            }
        }

        /// <summary>
        /// 用于重置播放器状态
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetState()
        {
            // Does not touch _enddec, _ph or the decoder port. Start and ReleaseDecoder handle
            // those.
            this._frameEvent.Reset();
            this._receiveFrameEvent.Reset();
            this._sps = false;
            this._rtpQueue.Clear();
            _spsCache.Clear();
            this._startSequence = 0;
            _isLastRtpPacket = false;
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Frees the native port before the base class releases its own resources.
            ReleaseDecoder();
            base.Dispose(disposing);
        }

        /// <summary>
        /// 释放解码器资源
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseDecoder()
        {
            // The -1 value marks "no port", so repeated calls release the decoder and its port
            // only once.
            if (_portnumber != -1)
            {
                VideoStreamSDK.VSC_ReleaseDecoder(_portnumber);
                VideoStreamSDK.VSC_ReleasePort(_portnumber);
                _portnumber = -1;
            }
        }

        /// <summary>
        /// 支持性规则
        /// </summary>
        internal class RtspUrlSupportRule : SdkRule
        {
            /// <summary>
            /// 是否支持
            /// </summary>
            /// <param name="hdrPath"></param>
            /// <param name="data"></param>
            /// <returns></returns>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool Support(string hdrPath, byte[] data)
            {
                int portnumber;
                string ipAddress;
                string address;
                // Only the URL decides support; the data argument is not read.
                if (StreamingMediaDecoder.TryParseRtspAddress(hdrPath, out ipAddress, out portnumber, out address))
                {
                    SoftLogger.Logger.ErrorFormat("systemlifecycle", hdrPath);
                    return true;
                }
                return false;
            }
        }


        /// <summary>
        /// 解析rtsp地址中的IP、端口和路径
        /// </summary>
        /// <param name="url"></param>
        /// <param name="ipAddress"></param>
        /// <param name="portnumber"></param>
        /// <param name="address"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TryParseRtspAddress(string url, out string ipAddress, out int portnumber, out string address)
        {
            portnumber = 0;
            ipAddress = address = string.Empty;
            // Tries the pattern without a port first, then the one with a port.
            Regex regex = new Regex(StreamingMediaDecoder.NetAddrPatternX);
            Match match = regex.Match(url);
            if (match.Success)
            {
                string[] array = match.Value.Substring(0, match.Value.Length - 1).Split(':');
                ipAddress = array[1].Substring(2, array[1].Length - 2);
                // With no port in the URL, 554 is used, the standard RTSP port.
                portnumber = 554;
                // The address is what remains of the URL after every match of the pattern is
                // removed.
                address = regex.Replace(url, "");
                return true;
            }
            regex = new Regex(StreamingMediaDecoder.NetAddrPatternY);
            match = regex.Match(url);
            if (match.Success)
            {
                string[] array2 = match.Value.Substring(0, match.Value.Length - 1).Split(':');
                ipAddress = array2[1].Substring(2, array2[1].Length - 2);
                portnumber = int.Parse(array2[2]);
                address = regex.Replace(url, "");
                return true;
            }
            return false;
        }
    }
}
