/*
 * Plays video files through a native SDK port and hands each decoded picture to the base decoder.
 * The constructor takes a free port and builds the three callback delegates. Open registers the
 * reference-done callback and opens the file. Start registers the decode and file-end callbacks
 * and begins playback. Frames arrive on an SDK thread in OnDecodeFrame and go on to RawFrame,
 * while the reference-done and file-end events become OnSnaped and OnDecodeCompleted. SetPosition
 * and OnDecodeFrame share the _seeking and _skipNextFrame flags so that frames decoded around a
 * seek are dropped.
 */
using System;
using Soft.SDK;
using Soft.VideoBase;

namespace DahuaDecoding
{
    /// <summary>
    /// The attached rule decides, from the file path, whether this decoder takes a file.
    /// </summary>
    [SupportSdkRule(typeof(DahuaVideoDecoder.DahuaSupportRule))]
    internal class DahuaVideoDecoder : VideoDecoderBase
    {
        /// <summary>
        /// The delegates are held in fields so they stay reachable for as long as native code may
        /// call through them.
        /// </summary>
        private DahuaSDK.DecCallBack _decCallBack;
        private DahuaSDK.FileEnd _fileEndCallBack;
        private DahuaSDK.FileRefDone _fileRefDoneCallBack;
        private int _port;
        private System.Threading.Thread _workerThread;
        /// <summary>
        /// OnFileRefDone sets this to true. Start reads it so a reference pass that finished before
        /// playback still raises OnSnaped.
        /// </summary>
        private bool _refDone;
        private int _totalBufferSize;
        private int _sourceBufferSize;
        private float _frameRate;
        private bool _skipNextFrame;
        private bool _seeking;

        public DahuaVideoDecoder()
        {
            this._totalBufferSize = 100000000;
            this._sourceBufferSize = 4000000;
            this._frameRate = 25f;
            // The SDK writes the port number through the ref argument. Dispose releases it only
            // when the number is non-negative.
            DahuaSDK.GetFreePort(ref this._port);
            this._decCallBack = new DahuaSDK.DecCallBack(this.OnDecodeFrame);
            this._fileRefDoneCallBack = new DahuaSDK.FileRefDone(this.OnFileRefDone);
            this._fileEndCallBack = new DahuaSDK.FileEnd(this.OnFileEnd);
        }

        protected override void Dispose(bool disposing)
        {
            if (this._port >= 0)
            {
                DahuaSDK.ReleasePort(this._port);
            }
            if (this._workerThread != null && this._workerThread.IsAlive)
            {
                this._refDone = false;
                this._workerThread.Join();
            }
            base.Dispose(disposing);
        }

        public override bool Open(string file)
        {
            // The reference callback is registered before the file is opened, so a reference pass
            // started by the open is reported to this instance.
            DahuaSDK.SetFileRefCallBack(this._port, this._fileRefDoneCallBack, 0);
            this._refDone = false;
            return DahuaSDK.OpenFile(this._port, file);
        }

        public override bool Open(string file, ref int error)
        {
            return this.Open(file);
        }

        public override bool Open(string file, ref int error, int flag, bool isopenaudio, object windowhandle)
        {
            return this.Open(file);
        }

        public override int Start()
        {
            base.SetPosition(0);
            DahuaSDK.SetDecCallBack(this._port, this._decCallBack);
            DahuaSDK.SetFileEndCallBack(this._port, this._fileEndCallBack, 0);
            DahuaSDK.Play(this._port, System.IntPtr.Zero);
            int result;
            // If the reference pass has already completed, OnSnaped is raised again here so
            // listeners attached after Open still see it.
            if (this._refDone)
            {
                base.OnSnaped();
            }
            result = 0;
            return result;
        }

        public override void Stop()
        {
            DahuaSDK.Stop(this._port);
            base.SetPosition(0);
        }

        public override void Close()
        {
            DahuaSDK.CloseFile(this._port);
            DahuaSDK.DestroyFile(this._port);
        }

        public override int GetFrameCount()
        {
            return DahuaSDK.GetFileTotalFrames(this._port);
        }

        public override float GetFrameRate()
        {
            return 0f;
        }

        public override int GetFileTime()
        {
            return DahuaSDK.GetFileTime(this._port);
        }

        public override int SetPosition(int pos)
        {
            int result;
            // Seeking to the current position makes no SDK calls.
            if (base.GetPosition() != pos)
            {
                // While _seeking is true, OnDecodeFrame discards everything. The 200 ms sleep lets
                // callbacks already in flight return before the position moves.
                this._seeking = true;
                base.Pause(false);
                DahuaSDK.Pause(this._port, true);
                DahuaSDK.ResetSourceBuffer(this._port);
                System.Threading.Thread.Sleep(200);
                this._seeking = false;
                base.SetPosition(pos);
                // The first frame delivered after the jump is discarded once. Later frames pass
                // through.
                this._skipNextFrame = true;
                DahuaSDK.SetCurrentFrameNum(this._port, pos);
                DahuaSDK.Pause(this._port, false);
                result = pos;
            }
            else
            {
                result = pos;
            }
            return result;
        }

        /// <summary>
        /// Called by the SDK for each decoded frame, with pFrameInfo pointing at a native
        /// frame-info record.
        /// </summary>
        private unsafe void OnDecodeFrame(int nPort, System.IntPtr pBuf, int nSize, System.IntPtr pFrameInfo, int nUser, int nReserved2)
        {
            if (this._seeking)
            {
                return;
            }
            if (this._skipNextFrame)
            {
                this._skipNextFrame = false;
            }
            else
            {
                DahuaSDK.DAHU_FRAME_INFO* ptr = (DahuaSDK.DAHU_FRAME_INFO*)((void*)pFrameInfo);
                // Only types 3 and 7 get past this check, mapping to I420 and RGB32. The default
                // branch below therefore never runs.
                if ((*ptr).type != 3 && (*ptr).type != 7)
                {
                    return;
                }
                int width = (int)(*ptr).width;
                int height = (int)(*ptr).height;
                int type = (int)(*ptr).type;
                // Frames reporting a zero width or height are dropped, not forwarded.
                if (width == 0 || height == 0)
                {
                    return;
                }
                ChromaType chromatype;
                switch (type)
                {
                    case 3:
                        chromatype = ChromaType.I420;
                        break;
                    case 7:
                        chromatype = ChromaType.RGB32;
                        break;
                    default:
                        chromatype = ChromaType.I420;
                        break;
                }
                // The timestamp is always 0, so consumers cannot order frames from this decoder by
                // time.
                base.RawFrame(pBuf, width, height, nSize, chromatype, 0L);
            }
        }

        private void OnFileRefDone(int nPortNo, int nUser)
        {
            this._refDone = true;
            base.OnSnaped();
        }

        private void OnFileEnd(int nPort, int nUser)
        {
            base.OnDecodeCompleted();
        }

        internal class DahuaSupportRule : SdkRule
        {
            public override bool Support(string file, byte[] header)
            {
                // The match is an ordinal substring test on the path only. The header bytes are
                // not examined.
                if (file.Contains("ash.ddav") || file.Contains("ash.idav") ||
                    file.Contains("ash.aidv"))
                {
                    return true;
                }
                return false;
            }
        }
    }
}
