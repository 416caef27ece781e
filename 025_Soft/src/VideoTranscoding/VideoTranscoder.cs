/*
 * Transcodes a source file into a MOV output using two threads that share a bounded queue. The
 * decoder's callback thread filters frames by the range set through SetPosition. It clones audio
 * frames and converts video frames to YV12, after an optional FrameEncoder hook and rotation, then
 * enqueues them. A dedicated consumer thread drains the queue, opens the writer lazily on its
 * first frame, and writes every frame. `_objlockFrame` guards the queue, while `_objencode`
 * carries the Wait/Pulse backpressure between producer and consumer. When the loop ends, the
 * consumer disposes the writer and deletes the output if the run was stopped. It then empties the
 * queue, raises the completion callback and closes the decoder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MediaTasks;
using MovieWriting;
using Soft.SDK;
using Soft.VideoBase;
using Soft.Logging;
using System.Threading;

namespace VideoTranscoding
{
    internal class VideoTranscoder : ITranscoder, IDisposable
    {
        public bool IsSupported(String fileName)
        {
            return true;
        }

        #region 成员变量
        /// <summary>
        /// Queue length at which the producer blocks. Audio frames are instead dropped once 49
        /// frames are waiting.
        /// </summary>
        private const int FRAMEMAXCOUNT = 50;

        private IVideoDecoder _srcDecoder;
        private string _srcFile;
        private string _destFile;
        private TranscoderType _transType;
        private AsyncOperation _taskScheduler;
        private bool _transcoding;
        private FFmpegEncodeParam _ffEncodeParam = new FFmpegEncodeParam();
        /// <summary>
        /// Ends the consumer loop. It is set by the decode-complete callback, by the range stop, by
        /// Stop, and by the consumer's own empty-queue timeout.
        /// </summary>
        private bool _decoderStoped;
        /// <summary>
        /// Set only by Stop. It makes the consumer skip the frames still queued, delete the output,
        /// and report the run as cancelled.
        /// </summary>
        private bool _deleteOnStop;
        /// <summary>
        /// Frame range to encode. Equal or negative bounds make every decoded frame count as in
        /// range.
        /// </summary>
        private int _startFrame;
        private int _stopFrame;
        private ProgressChangedEventHandler _progressChanged;
        private RunWorkerCompletedEventHandler _runCompleted;
        private object _objencode = new object();
        private object _objlockFrame = new object();
        private Queue<FrameData> _frameDataQueue = new Queue<FrameData>();
        private Thread FrameConsume;
        /// <summary>
        /// Stays true until an in-range frame is queued or a seek is started, so at most one seek
        /// back to `_startFrame` happens per run.
        /// </summary>
        private bool _skipProgress = true;
        /// <summary>
        /// Lets the task that stops decoding past `_stopFrame` be started only once.
        /// </summary>
        private bool _stopStart = true;
        /// <summary>
        /// Size of the last converted video frame. The consumer waits for both to be nonzero and
        /// opens the encoder with them.
        /// </summary>
        private int _modifyWidth;
        private int _modifyHeight;
        private ChromaType _srcChromaType;
        /// <summary>
        /// Decoder frame count, or an estimate that DoProgressChanged substitutes while the real
        /// count is unusable.
        /// </summary>
        private int _frameCount;
        /// <summary>
        /// Set by the snapshot callback. It enables the seek back to the range start and switches
        /// progress from the fixed divisor to a range or frame-count ratio.
        /// </summary>
        private bool _canDroped;
        private bool _canDrag;
        /// <summary>
        /// Times how long the queue has stayed empty once progress reaches 98.
        /// </summary>
        private readonly Stopwatch StopWatch = new Stopwatch();
        /// <summary>
        /// Receives video frames only when no range is set.
        /// </summary>
        private readonly FrameProcessor _volumeAnalyse = new FrameProcessor();
        /// <summary>
        /// Remains a NullFrameSink unless the output type is ROW or FILE, in which case the
        /// consumer replaces it with a MovFileWriter.
        /// </summary>
        private FrameSinkBase _frameRecorder = new NullFrameSink();
        private bool _isCreateEncoder;
        /// <summary>
        /// Reported progress only ever rises; a value is raised only when it exceeds this one.
        /// </summary>
        private int _lastProgress;
        #endregion
        #region 成员函数

        public bool GetRunning()
        {
            return _transcoding;
        }

        public void SetRunning(bool value)
        {
            _transcoding = value;
        }

        public FFmpegEncodeParam GetEncodeParam()
        {
            return _ffEncodeParam;
        }

        public void SetEncodeParam(FFmpegEncodeParam value)
        {
            _ffEncodeParam = value;
        }

        public void SetCallback(ProgressChangedEventHandler progressChanged, RunWorkerCompletedEventHandler runCompleted)
        {
            _progressChanged = progressChanged;
            _runCompleted = runCompleted;
        }

        public void SetPosition(int startPos, int stopPos)
        {
            _startFrame = startPos;
            _stopFrame = stopPos;
        }

        /// <summary>
        /// Throws while a run is active. On a decoder open failure the decoder is disposed, running
        /// is cleared and no consumer thread exists. Otherwise the consumer starts before the
        /// decoder, so it is already polling for the frame size when the first frames arrive.
        /// </summary>
        public bool Start(string srcFile, string destFile, TranscoderType transType)
        {
            if (_transcoding)
            {
                throw new InvalidOperationException("Transcoding is running, Please stop first!");
            }
            if (!string.IsNullOrEmpty(destFile))
            {
                string destFolder = Path.GetDirectoryName(destFile);
                // GetDirectoryName returns null for a root path and an empty string for a bare file
                // name, so creation is only attempted for a real parent folder.
                if (!Directory.Exists(destFolder) && !string.IsNullOrEmpty(destFolder))
                {
                    Directory.CreateDirectory(destFolder);
                }
            }
         
            _srcFile = srcFile;
            _destFile = destFile;
            _transType = transType;

    
            _decoderStoped = false;
            _transcoding = true;
            _deleteOnStop = false;
            // A reused instance starts from a clean run: no progress, range stop and seek not yet done, no encoder.
            _lastProgress = 0;
            _stopStart = true;
            _skipProgress = true;
            _canDroped = false;
            _isCreateEncoder = false;
            _modifyWidth = _modifyHeight = 0;

            _taskScheduler = AsyncOperationManager.CreateOperation(null);

            // 创建解码视频
            _srcDecoder = VideoDecoderUseProcess.GetVideoDecoder();

            _srcDecoder.SetCallback(new SnapedCallback(DecoderOnSnaped),
                                    new FrameDataDecodedCallback(DecoderOnFrameDataDecoded),
                                    new DecodeCompletedCallback(DecoderOnDecodeCompleted));

            if (!_srcDecoder.Open(_srcFile))
            {
                _srcDecoder.Dispose();
                SoftLogger.Logger.Error("Playing Error:" + Path.GetFileName(_srcFile));

                _transcoding = false;

                return false;
            }

            FrameConsume = new Thread(this.FrameDataConsumed);
            FrameConsume.Start();

            // 开始解码
            _srcDecoder.Start();
            // Reset followed by Stop leaves the watch at zero and not running; the consumer starts
            // it only when needed.
            StopWatch.Reset();
            StopWatch.Stop();
            return true;
        }

        /// <summary>
        /// `_deleteOnStop` is set before the decoder is stopped so the consumer sees it when its
        /// loop ends. Join blocks until the consumer has finished its whole clean-up, completion
        /// callback included.
        /// </summary>
        public bool Stop()
        {
            if (_decoderStoped)
            {
                return true;
            }

            _deleteOnStop = true;

            _srcDecoder.Stop();

            if (FrameConsume != null && FrameConsume.IsAlive)
            {
                _decoderStoped = true;
                FrameConsume.Join();
            }
            return true;
        }

        public bool Pause(bool bPause)
        {
            _srcDecoder.Pause(bPause);

            return true;
        }


        /// <summary>
        /// Runs on the decoder's callback thread and owns neither `frm` nor the queue frames after
        /// enqueueing. Example with range 100 to 200: index 150 is queued, 250 starts the one-time
        /// stop task, and 50 starts a seek to 100 only after a snapshot and before anything is
        /// queued.
        /// </summary>
        private void DecoderOnFrameDataDecoded(int index, FrameData frm)
        {
            if (frm == null || frm.ChromaType == ChromaType.Unknown)
            {
                return;
            }

            // 模拟速度
            Thread.Sleep(20);

            // 抬其中只有一个生产帧的时候，播放区间为设置区间 或 播放整个视频
            if ((index >= _startFrame && index <= _stopFrame) || (_startFrame == _stopFrame || _startFrame < 0 || _stopFrame < 0))
            {
                // 通知进度改变
                DoProgressChanged(index);

                _skipProgress = false;

                // Backpressure: waits for the consumer's Pulse after a dequeue or at shutdown. The
                // count is tested under _objencode, which the consumer holds to pulse, so no pulse
                // falls between the test and the wait.
                lock (_objencode)
                {
                    if (_frameDataQueue.Count >= FRAMEMAXCOUNT)
                    {
                        Monitor.Wait(_objencode);
                    }
                }

                if (frm.ChromaType == ChromaType.AUDIO)
                {
                    // Audio is dropped rather than waited on when 49 or more frames are queued.
                    if (_frameDataQueue.Count < (FRAMEMAXCOUNT - 1))
                    {
                        Monitor.Enter(_objlockFrame);
                        _frameDataQueue.Enqueue(frm.Clone());
                        Monitor.Exit(_objlockFrame);
                    }
                }
                else
                {
                    // The chroma type is kept for OpenOutput. Because the size is read from the
                    // converted frame, rotation or a hook-made bitmap decides the encoder size.
                    _srcChromaType = frm.ChromaType;
                    FrameData frame = this.ApplyFrameEncoder(frm);

                    FrameData toEnqueue;
                    if (this._ffEncodeParam.Angle == 0)
                    {
                        toEnqueue = frame.CloneYV12();
                    }
                    else
                    {
                        toEnqueue = frame.CloneYV12(this._ffEncodeParam.Angle);
                    }

                    _modifyWidth = toEnqueue.Width;
                    _modifyHeight = toEnqueue.Height;

                    Monitor.Enter(_objlockFrame);
                    _frameDataQueue.Enqueue(toEnqueue);

                    // The queued frame comes from CloneYV12, so a frame made by the hook can be
                    // disposed here; the decoder's own frame is left alone.
                    if (frame != frm)
                    {
                        frame.Dispose();
                    }
                    Monitor.Exit(_objlockFrame);
                }
            }
            else
            {
                if (index > _stopFrame && _stopStart)
                {
                    // Stopping and seeking run on pool tasks, not inside the decoder's callback.
                    Task task = new Task(_stopStop);
                    _stopStart = false;

                    task.Start();
                }

                if (index < _startFrame && _skipProgress && _canDroped)
                {
                    Task task = new Task(_backToStart);
                    _skipProgress = false;

                    task.Start();
                }
            }
        }
        private void _stopStop()
        {
            _decoderStoped = true;
            _srcDecoder.Stop();
        }

        private void _backToStart()
        {
            _srcDecoder.SetPosition(_startFrame);
        }

        /// <summary>
        /// Waits 200 ms before asking for the frame count; `_canDrag` is set only when that count
        /// is positive.
        /// </summary>
        private void DecoderOnSnaped()
        {
            _canDroped = true;
            Thread.Sleep(200);

            _frameCount = _srcDecoder.GetFrameCount();

            if (this._frameCount > 0)
            {
                this._canDrag = true;
            }
        }

        private void DecoderOnDecodeCompleted()
        {
            // 解码完成
            _decoderStoped = true;
        }

        FrameEncoder _frameEncoder;
        Stopwatch _encodeTimer = new Stopwatch();
        public void SetFrameEncoder(FrameEncoder handler)
        {
            _frameEncoder = handler;
        }

        /// <summary>
        /// Returns the source unchanged without a hook. When the hook reports a changed bitmap, a
        /// new frame is built from it carrying the source's frame number and time stamp, and the
        /// context is disposed. The caller disposes the result if it differs from the source.
        /// </summary>
        public FrameData ApplyFrameEncoder(FrameData source)
        {
            if (_frameEncoder == null)
            {
                return source;
            }

            _encodeTimer.Restart();

            FrameEncoderContext context = new FrameEncoderContext(source);
            _frameEncoder.PreEncoderFrame(context);

            FrameData dest = source;
            if (context._bitmapChanged)
            {
                // bitmap 发生变化则生成一个YUV420P的帧数据
                dest = FrameData.FromBitmap(context.Bitmap);
                dest.FrameNumber = source.FrameNumber;
                dest.TimeStamp = source.TimeStamp;
                context.Dispose();
            }
            _encodeTimer.Stop();
            return dest;
        }

        /// <summary>
        /// Waits until the video size and the audio sample rate are known, the queue is full, or
        /// decoding has stopped. A source that never reports a sample rate therefore starts only
        /// once 50 frames are queued.
        /// </summary>
        private void FrameDataConsumed()
        {
            while ((_modifyWidth == 0 || _modifyHeight == 0 || _srcDecoder.AudioSamplesPerSec == 0) && (_frameDataQueue.Count != FRAMEMAXCOUNT && !_decoderStoped))
            {
                Thread.Sleep(10);
            }

            Exception error = null;
            // Frames still queued when decoding ends are written too, unless the run was stopped.
            while (!_decoderStoped || (_frameDataQueue.Count > 0 && !_deleteOnStop))
            {
                if (_frameDataQueue.Count == 0)
                {
                    Thread.Sleep(1);

                    // Once progress has reached 98, more than 4 s with an empty queue ends the run
                    // as if decoding had finished.
                    if (this._lastProgress >= 98 && !this._decoderStoped)
                    {
                        if (!this.StopWatch.IsRunning) this.StopWatch.Start();
                        if (this.StopWatch.ElapsedMilliseconds > 4000)
                        {
                            this._decoderStoped = true;
                            break;
                        }
                    }

                    continue;
                }
                // A frame has come, so the empty-queue time is counted afresh.
                this.StopWatch.Reset();

                Monitor.Enter(_objlockFrame);
                FrameData toReport = _frameDataQueue.Dequeue();
                if (_startFrame <= 0 && _stopFrame <= 0 && toReport.ChromaType != ChromaType.AUDIO)
                {
                    _volumeAnalyse.AddData(toReport);
                }
                Monitor.Exit(_objlockFrame);

                if (toReport == null)
                {
                    Thread.Sleep(0);
                }

                // Wakes a producer that is waiting at the queue bound.
                if (_frameDataQueue.Count < FRAMEMAXCOUNT)
                {
                    lock (_objencode)
                    {
                        Monitor.Pulse(_objencode);
                    }
                }

                // The writer is opened on the first dequeued frame. A failed CreateEncoder ends
                // the run with no error. An exception or a false OpenOutput ends it with `error`
                // set. Each of these exits disposes the frame in hand.
                if (this._isCreateEncoder == false)
                {
                    if (_ffEncodeParam.FFOutType == FFmpegEncoder.FFOutFileType.ROW || _ffEncodeParam.FFOutType == FFmpegEncoder.FFOutFileType.FILE)
                    {
                        _frameRecorder = new MovFileWriter();
                    }
                    if (!_frameRecorder.CreateEncoder())
                    {
                        _isCreateEncoder = false;
                        if (toReport != null)
                        {
                            toReport.Dispose();
                        }
                        break;
                    }
                    else
                    {
                        try
                        {
                            // The frame rate is truncated, so 29.97 becomes 29; a reported rate of
                            // 0 falls back to 25.
                            int frameRate = (int)_srcDecoder.GetFrameRate();
                            if (frameRate == 0)
                            {
                                frameRate = 25;
                            }
                            if (toReport != null)
                                this._isCreateEncoder = _frameRecorder.OpenOutput(this._destFile, _modifyWidth, _modifyHeight, (int)_srcChromaType, _ffEncodeParam, frameRate, _srcDecoder.AudioSamplesPerSec, _srcDecoder.AudioChannel, _srcDecoder.AudioSampleBitPer);
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                            if (toReport != null)
                            {
                                toReport.Dispose();
                            }
                            break;
                        }

                        if (this._isCreateEncoder == false)
                        {
                            error = new IOException("Cannot open output file " + this._destFile);
                            if (toReport != null)
                            {
                                toReport.Dispose();
                            }
                            break;
                        }
                    }
                }

                if (toReport != null)
                {
                    // 保存视频
                    _frameRecorder.WriteFrame(toReport);
                }
            }
            _frameRecorder.Dispose();
            _isCreateEncoder = false;

            // The partial output is removed only for a run ended through Stop; delete failures are
            // ignored.
            if (_deleteOnStop)
            {
                try
                {
                    File.Delete(_destFile);
                }
                catch { }
            }

            Monitor.Enter(_objlockFrame);
            while (_frameDataQueue.Count != 0)
            {
                _frameDataQueue.Dequeue().Dispose();
            }
            Monitor.Exit(_objlockFrame);
            // Running is cleared before the final Pulse, so a producer still waiting at the bound
            // is released.
            _transcoding = false;

            lock (_objencode)
            {
                Monitor.Pulse(_objencode);
            }

            if (_runCompleted != null)
            {
                // The Cancelled flag of the completion args is true when the run was stopped
                // through Stop; Error tells why the output could not be opened.
                _runCompleted(this, new RunWorkerCompletedEventArgs(null, error, _deleteOnStop));
            }
            // The decoder is closed last; errors from closing are only logged.
            try
            {
                _srcDecoder.Close();
                _srcDecoder.Dispose();
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Example: before a snapshot, index 4000 gives 4000/800 = 5, capped at 99. With range 100
        /// to 300, index 200 gives (200-100)*100/200 = 50, clamped to 0..100.
        /// </summary>
        private void DoProgressChanged(int index)
        {
            if (_progressChanged == null)
            {
                return;
            }

            if (!this._canDroped)
            {
                int progress = index / 800;
                progress = Math.Min(99, progress);

                if (progress > _lastProgress)
                {
                    _progressChanged(this, new ProgressChangedEventArgs(progress, 0));
                    _lastProgress = progress;
                }
            }
            else
            {
                if (_startFrame >= 0 && _stopFrame > _startFrame)
                {
                    int progress = (index - _startFrame) * 100 / (_stopFrame - _startFrame);
                    progress = Math.Max(0, progress);
                    progress = Math.Min(100, progress);
                    if (progress > _lastProgress)
                    {
                        _progressChanged(this, new ProgressChangedEventArgs(progress, 0));
                        _lastProgress = progress;
                    }
                }
                else
                {
                    // An unusable count is replaced by index+5000. This happens when the count is
                    // unknown, the frame count is not draggable, or the index reaches the count
                    // while decoding continues. For index 1000 the count becomes 6000, giving 16%.
                    if (this._frameCount <= 0 || !this._canDrag || (!_decoderStoped && index == this._frameCount))
                    {
                        this._frameCount = index + 5000;
                    }
                    int progress = index * 100 / this._frameCount;
                    progress = Math.Max(0, progress);
                    progress = Math.Min(100, progress);
                    if (progress > _lastProgress)
                    {
                        _progressChanged(this, new ProgressChangedEventArgs(progress, 0));
                        _lastProgress = progress;
                    }
                }
            }
        }

        #endregion

        #region IDisposable 成员

        /// <summary>
        /// Releases nothing; all clean-up happens at the end of the consumer thread.
        /// </summary>
        void IDisposable.Dispose()
        {

        }

        #endregion
    }
}
