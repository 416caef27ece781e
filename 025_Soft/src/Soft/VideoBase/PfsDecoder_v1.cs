/*
 * Plays video files held on a PFS server. A URL whose scheme is "pfs" is split into server IP,
 * port and file path, and Open creates a service handle from them. Start opens a stream on that
 * handle and runs a worker thread: it first scans slices for one with a usable sync header,
 * creates the native player from it, then feeds each later slice to the player at the source frame
 * rate. Decoded YUV frames come back through a native callback and are passed on as I420 raw
 * frames. Pause, seek and stop steer the worker through shared flags and a manual reset event, and
 * the expected order is Open, Start, then Stop before Close.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Soft.VideoBase.IO.Manage;
using Soft.SDK;
using Soft.Logging;

namespace Soft.VideoBase
{
    [SupportSdkRule(typeof(PfsSupportRule))]
    public class PfsDecoder_v1 : VideoDecoderBase
    {
        internal class PfsSupportRule : SdkRule
        {
            public override bool Support(string url, byte[] buffer)
            {
                if (string.IsNullOrEmpty(url)) return false;
                var pw = url.Split(':');

                if (pw[0].ToUpper() == "PFS")
                {
                    return true;
                }
                return false;
            }
        }

        private IntPtr _hPlayer;
        /// <summary>
        /// The delegate is kept in a field so it stays reachable while the native player holds a
        /// pointer to it; a collected delegate would leave that pointer dangling.
        /// </summary>
        private PVG672PlaySDK.CallBackOnrealDecodeDataEventHandle _callback;
        private Thread _thread;
        private int _pfsHandle;
        private int _stream;
        private bool _stop;
        private bool _playerPause;
        /// <summary>
        /// Created signaled so the worker does not block until Pause(true) resets it.
        /// </summary>
        private readonly ManualResetEvent _resetEvent;
        private PFSSDK.PFS_StreamInfo _streamInfo;
        private PFSSDK.PFS_OpenFlag _pfsOpenMode;
        private bool _seeking;
        /// <summary>
        /// One slice struct is shared by SaveIFrame and Decode; each successful read is paired with
        /// PFS_FreePoSlices before the next read.
        /// </summary>
        private PFSSDK.PFS_PoSlice pfsFrame;
        private PfsUserInfo _userInfo;
        private PfsLoginInfo _loginInfo;
        /// <summary>
        /// Byte offset from the slice start to the SyncPointHeader, recomputed for every candidate
        /// slice.
        /// </summary>
        private int _iFrameBinaryOffset;
        /// <summary>
        /// Set by the player callback on its first output; Decode clears it and paces input only
        /// once it is true.
        /// </summary>
        private bool isFirstFrame;
        private bool _flushing;

        public PfsDecoder_v1()
        {
            _hPlayer = IntPtr.Zero;
            _pfsHandle = -1;
            _stream = -1;
            _resetEvent = new ManualResetEvent(true);
            pfsFrame = new PFSSDK.PFS_PoSlice();
            _loginInfo = new PfsLoginInfo();

            // real decode callback
            _callback = onrealDecodeDataEventHandleCallBack;
        }

        /// <summary>
        /// Runs on the native player's thread. Frames arriving while seeking or stopping are
        /// dropped, and only frame type 0 is forwarded, using the width and height from the frame
        /// info.
        /// </summary>
        private void onrealDecodeDataEventHandleCallBack(IntPtr m_player, IntPtr pdatabuffer, int datalen, IntPtr streamInfo, IntPtr param1)
        {
            if (!isFirstFrame)
            {
                isFirstFrame = true;
            }

            if (_seeking || _stop)
            {
                return;
            }

            var structInfo = (PVG672PlaySDK.NPPlayFrameInfo)Marshal.PtrToStructure(streamInfo, typeof(PVG672PlaySDK.NPPlayFrameInfo));

            var type = structInfo.type;
            if (type == 0)
            {
                // output yuv
                RawFrame(pdatabuffer, structInfo.width, structInfo.height, datalen, ChromaType.I420, 0);
            }
        }

        /// <summary>
        /// create server connection
        /// </summary>
        /// <returns></returns>
        private int CreateService()
        {
            var userIp = _userInfo.Ip;
            var port = _userInfo.Port;
            // Fills _pfsHandle; the return code is handed back to Open, where zero means success.
            var ret = PFSSDK.PFS_CreateService(userIp, port, ref _pfsHandle);
            return ret;
        }

        /// <summary>
        /// 解析URL
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private PfsUserInfo ParseUrl(string url)
        {
            var userinfo = new PfsUserInfo();
            var secs = url.Split(':');
            if (secs.Length >= 4) // pfs://userx:passsword@ip:port/.../*.pfs:0 |11
            {
                var ipSecs = secs[2].Split('@');
                if (ipSecs.Length > 1) // ip
                {
                    userinfo.Ip = ipSecs[1];
                }
                // When "/pfs" is missing or at index 0, port and file path stay unset and Open
                // skips the existence check.
                var sufixPath = secs[3].IndexOf("/pfs", StringComparison.Ordinal); // if file path
                if (sufixPath > 0)
                {
                    var len = secs[3].Length;
                    var portStr = secs[3].Substring(0, sufixPath);
                    var port = 0;
                    // An unparsable port leaves the value at 0.
                    Int32.TryParse(portStr, out port);
                    userinfo.Port = port;
                    userinfo.FilePath = secs[3].Substring(sufixPath, len - sufixPath);
                }
            }

            return userinfo;
        }

        public override bool Open(string url)
        {
            _stop = false;
            int result = -5;
            _fileName = url;
            return Open(url, ref result);
        }

        public override bool Open(string url, ref int result)
        {
            SoftLogger.Logger.InfoFormat("pfsDecoder:open file={0}", url);

            _fileName = url;
            _stop = false;
            if (string.IsNullOrEmpty(url)) return false;

            _userInfo = ParseUrl(url);

            // The service is created before the result check, so _pfsHandle is filled even when
            // later checks fail.
            result = CreateService();

            bool exist = true;

            // exist stays true when no path was parsed, so such a URL passes the existence step.
            if (!string.IsNullOrEmpty(_userInfo.FilePath)) // valid file path
            {
                PFSSDK.PFS_IsExistFile(_pfsHandle, _userInfo.FilePath, ref exist);
            }

            if (result != 0)
            {
                _loginInfo.IsLoginOk = false;
                SoftLogger.Logger.ErrorFormat("pfs server IP address login failed  err={0}", result);
                return false;
            }
            // Start refuses to run unless this flag is set, so a failed Open also blocks playback.
            _loginInfo.IsLoginOk = true;
            _loginInfo.Userinfo = _userInfo;

            if (!exist)
            {
                SoftLogger.Logger.ErrorFormat("pfs server file not exist or open failed  err={0}");

                return false;
            }

            return true;
        }

        public override bool Open(string file, ref int result, int hard, bool isAudio, object param)
        {
            return Open(file, ref result);
        }

        /// <summary>
        /// Returns 0 when the worker thread has been launched and 1 on any failure.
        /// </summary>
        public override int Start()
        {
            if (!_loginInfo.IsLoginOk)
            {
                return 1;
            }


            // On a restart the old worker is joined and its player released before the previous
            // stream is closed.
            if (_stream > 0)  // Close stream
            {
                Stop();
                PFSSDK.PFS_Close(_stream);
            }

            // The stream info fetched here feeds the frame rate, frame count and duration getters
            // and the pacing in Decode.
            var iresult = PFSSDK.PFS_GetStreamInfoByPath(_pfsHandle, _userInfo.FilePath, ref _streamInfo);
            if (iresult != 0)
            {
                return 1;
            }
            iresult = PFSSDK.PFS_OpenStream(_pfsHandle, _userInfo.FilePath, _pfsOpenMode, ref _stream);
            if (iresult != 0)
            {
                return 1;
            }

            if (_pfsHandle < 0 || _stream < 0)
                return 1;

            _stop = false;

            _thread = new Thread(SaveIFrame)
            {
                Name = "Video pfs source decoder thread"
            };
            _thread.Start();
            return 0;
        }

        /// <summary>
        /// 保存关键帧
        /// </summary>
        /// <returns></returns>
        private void SaveIFrame()  // Let sequence header compatible with PV
        {
            PFSSDK.PFS_FrameInfo info = new PFSSDK.PFS_FrameInfo();
            // If positioning to time 0 fails, the thread ends without raising OnSnaped or
            // OnDecodeCompleted.
            var offsetResult = PFSSDK.PFS_TimeToFrameOffset(_stream, PFSSDK.PFS_StreamTimeSeek.PFS_STREAM_TIME_RECORD, 0, ref info);
            if (offsetResult != 0)
                return;

            // Slices are read one at a time until one passes every check; a read error or an empty
            // read ends the thread.
            while (!_stop) // get sequence header
            {
                int nBlockNum = 0;

                var result = PFSSDK.PFS_ReadPoSlices(_stream, PFSSDK.PFS_StreamDataMask.PFS_MASK_FRAME, ref pfsFrame, 1, ref nBlockNum);
                if (result != 0)  // something doesn't right
                    return;
                if (nBlockNum != 1)  // no frame read
                    return;

                long sliceLen = (long)pfsFrame.sliceLen;
                // Slices too short to hold an MbfSliceHead are freed and skipped.
                if (pfsFrame.sliceBuf == IntPtr.Zero || sliceLen < Marshal.SizeOf(typeof(MbfSliceHead)))
                {
                    PFSSDK.PFS_FreePoSlices(ref pfsFrame, 1);
                    continue;
                }

                var poH = (MbfSliceHead)Marshal.PtrToStructure(pfsFrame.sliceBuf, typeof(MbfSliceHead));
                // Only slices whose Mask has the 2 bit set are used; others are freed and skipped.
                if ((poH.Mask & 2) != 2)
                {
                    PFSSDK.PFS_FreePoSlices(ref pfsFrame, 1);
                    continue;
                }

                // The sync header starts 20 bytes in, plus a 4-byte aligned data block when the
                // Mask has the 1 bit; for example a length of 10 gives 20 + 10 + 2 = 32.
                _iFrameBinaryOffset = 20;
                if ((poH.Mask & 1) == 1)
                {
                    int jsonLen = poH.Data[0];
                    if (jsonLen < 0 || jsonLen > sliceLen)
                    {
                        PFSSDK.PFS_FreePoSlices(ref pfsFrame, 1);
                        continue;
                    }
                    _iFrameBinaryOffset += jsonLen;
                    var remainder = jsonLen % 4;
                    if (remainder != 0)
                    {
                        remainder = 4 - remainder;
                    }
                    _iFrameBinaryOffset += remainder;
                }

                // Rejects the slice unless the sync header and the 12 bytes after it lie inside
                // the slice.
                if ((long)_iFrameBinaryOffset + Math.Max(Marshal.SizeOf(typeof(SyncPointHeader)), 12) > sliceLen)
                {
                    PFSSDK.PFS_FreePoSlices(ref pfsFrame, 1);
                    continue;
                }

                var ptrSyncHeader = (IntPtr.Add(pfsFrame.sliceBuf, _iFrameBinaryOffset));
                var syncHeader =
                    (SyncPointHeader)
                        Marshal.PtrToStructure(ptrSyncHeader, typeof(SyncPointHeader));
                var iFrameAddr = IntPtr.Add(ptrSyncHeader, 12);

                // The player is created only once a usable key frame has been found. This slice is
                // then input to the player and freed, and Decode continues reading from the next slice.
                PVG672PlaySDK.NP_PLAY_Init();
                // The callback is registered here, so decoded frames only start after a slice has
                // passed the checks above.
                PVG672PlaySDK.NP_PLAY_CreatePlayer(ref _hPlayer, IntPtr.Zero, PVG672PlaySDK.NPPlayStreamType.NPPLAY_STREAM_TYPE_PVS, _callback, 0);
                PVG672PlaySDK.NP_PLAY_ClearPlayBuffer(_hPlayer);

                SoftLogger.Logger.InfoFormat("set key frame data to sdk decoder");
                PVG672PlaySDK.NP_PLAY_InputData(_hPlayer, pfsFrame.sliceBuf, pfsFrame.sliceLen);

                PFSSDK.PFS_FreePoSlices(ref pfsFrame, 1);
                break;
            }

            // Also reached when Stop ends the scan; Decode then exits at once and raises
            // OnDecodeCompleted.
            OnSnaped();

            // decode 
            Decode();
        }

        /// <summary>
        /// decode video
        /// </summary>
        private void Decode()
        {
            Stopwatch sw = new Stopwatch();
            // Cleared so pacing waits for the callback to report real output after the first
            // slice.
            isFirstFrame = false;
            while (!_stop)
            {
                try
                {
                    if (_playerPause)
                    {
                        // Blocks while paused; Stop and SetPosition set the event so the worker
                        // wakes and rechecks its flags.
                        _resetEvent.WaitOne();
                    }

                    // While SetPosition repositions the stream, the loop spins without reading.
                    if (_seeking)
                    {
                        continue;
                    }

                    if (_flushing)
                    {
                        _flushing = false;
                    }

                    int result, nBlockNum = 0;
                    result = PFSSDK.PFS_ReadPoSlices(_stream, PFSSDK.PFS_StreamDataMask.PFS_MASK_FRAME, ref pfsFrame, 1, ref nBlockNum);

                    if (result != 0)
                    {
                        _stop = true;
                        break;
                    }

                    // An empty read ends the loop without setting _stop, which is how the end of
                    // the stream finishes decoding.
                    if (nBlockNum != 1)
                        break;

                    PVG672PlaySDK.NP_PLAY_InputData(_hPlayer, pfsFrame.sliceBuf, pfsFrame.sliceLen);

                    PFSSDK.PFS_FreePoSlices(ref pfsFrame, 1);

                    if (isFirstFrame)
                    {
                        // At 25 fps the target gap is 40 ms; if 15 ms passed since the last
                        // restart, including the read and input, the sleep is 25 ms.
                        int sourceFps = _streamInfo.frameRate > 0 ? (int)_streamInfo.frameRate : 25;
                        int ms = 1000 / sourceFps;

                        // 补偿时间
                        if (sw.IsRunning)
                        {
                            sw.Stop();
                            ms = Math.Max(0, ms - (int)sw.ElapsedMilliseconds);
                        }

                        if (ms > 0 && ms < 1000)
                        {
                            Thread.Sleep(ms);
                        }
                        sw.Restart();
                    }
                }
                catch (Exception)
                {
                    // Exceptions are logged and the loop continues with the next slice.
                    SoftLogger.Logger.Error("pfs decoder decode error");
                }
            }

            OnDecodeCompleted();
        }

        public override int SetPosition(int frameNum)
        {
            // Before a stream is open the call does nothing and echoes the requested frame.
            if (_pfsHandle <= 0 || _stream <= 0)
            {
                return frameNum;
            }

            PFSSDK.PFS_FrameInfo frameInfo = new PFSSDK.PFS_FrameInfo();
            if (GetPosition() != frameNum)
            {
                // Seeking makes the worker skip reads and the callback drop frames; Pause(false)
                // wakes a paused worker so it reaches that branch.
                _seeking = true;
                Pause(false);

                base.SetPosition(frameNum);

                // Seeks by frame number from the beginning of the stream.
                PFSSDK.PFS_SeekStream(_stream, PFSSDK.PFS_WhenceFlag.PFS_SEEK_BEGIN, frameNum, true, ref frameInfo);

                _flushing = true;
                // Gives the worker and player 300 ms to settle before reading resumes; playback
                // continues afterwards even if it was paused before the seek.
                Thread.Sleep(300);
                _seeking = false;
                Pause(false);
            }

            return frameNum;
        }

        public override void Pause(bool pauseOrContinue)
        {
            _playerPause = pauseOrContinue;
            if (pauseOrContinue)
            {
                _resetEvent.Reset();
            }
            else
            {
                _resetEvent.Set();
            }

            base.Pause(pauseOrContinue);
        }

        public override void Stop()
        {
            // _stop is set before the event so the woken worker sees it and leaves its loop; the
            // player is released only after the join so no input reaches a released player.
            _stop = true;
            _resetEvent.Set();
            if (_thread != null && _thread.IsAlive)
            {
                _thread.Join();
                _thread = null;
            }

            if (_hPlayer != IntPtr.Zero)
            {
                PVG672PlaySDK.NP_PLAY_ReleasePlayer(_hPlayer);
                _hPlayer = IntPtr.Zero;
            }
        }

        public override void Close()
        {
            // Does not join the worker, so Stop is expected to run first.
            _stop = true;
            if (_stream > 0)
            {
                PFSSDK.PFS_Close(_stream);
                _stream = -1;
            }
            if (_pfsHandle > 0)
            {
                PFSSDK.PFS_DestroyService(_pfsHandle);
                _pfsHandle = -1;
            }
        }

        public override int GetFrameCount()
        {
            // Falls back to 1000 frames when the stream reports none.
            return _streamInfo.frames <= 0 ? 1000 : (int)_streamInfo.frames;
        }

        public override float GetFrameRate()
        {
            return _streamInfo.frameRate <= 0 ? 25 : _streamInfo.frameRate;
        }

        public override int GetFileTime()
        {
            if (_streamInfo.frameRate <= 0)
                return 0;
            // Whole seconds, truncated; 1500 frames at 25 fps gives 60.
            return (int)(_streamInfo.frames / _streamInfo.frameRate);
        }
    }
}
