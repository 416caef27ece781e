/*
 * Joins a list of video files into one output file at a fixed width, height and frame rate. Start
 * creates a FramePool, starts a watcher thread and opens the first file with a VideoDecoder. Each
 * decoded frame goes to FrameDataCall, which keeps only frames inside the per-file start/end
 * range, applies the optional per-file FrameEncoder, pads or rescales the picture to the target
 * size as YV12 and adds it to the pool. The pool calls StartFramePool, which opens an
 * FFmpegEncoder port on the first frame and then writes each buffer it receives. When a file ends,
 * CompleteCallBack sets _isComplete; the watcher thread then closes that decoder and opens the
 * next file through the shared _indexFiles counter, and ToCombineEndEvent fires after the last
 * file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Soft.Logging;

namespace VideoCombine
{
    using Soft.SDK;
    using Soft.Utils;
    using Soft.VideoBase;

    /// <summary>
    /// 同一分辨率视频
    /// </summary>
    public class ToSameResolutionVideo
    {
        #region 公共方法及参数

        /// <summary>
        /// 视频总帧数
        /// </summary>
        private int _counter;
        /// <summary>
        /// Output path passed to FFmpegEncoder when the first pooled frame opens the file in
        /// SoftEncode.
        /// </summary>
        private string _videoFile;
        /// <summary>
        /// 帧编码器
        /// </summary>
        FrameEncoder _frameEncoder;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="widthMax">生成视频宽度</param>
        /// <param name="heightMax">生成视频高度</param>
        /// <param name="frameRate">帧率</param>
        public ToSameResolutionVideo(int widthMax, int heightMax, int frameRate)
        {
            // The target size is used for every output frame and for the encoder file, which is
            // opened once at the first encoded frame.
            _widthMax = widthMax;
            _heightMax = heightMax;
            _frameRate = frameRate;
        }

        /// <summary>
        /// 生成视频
        /// </summary>
        /// <param name="files">原视频存放地址</param>
        /// <param name="videoFile">生成视频地址</param>
        public void Start(List<string> files, string videoFile, List<FrameEncoder> encoderList = null,List<VideoFile> videoFileList=null)
        {
            // When given, both lists are read at the same index as files, so each needs at least
            // as many entries as files.
            _videoFileList = videoFileList;
            _encoderList = encoderList;
            //重置状态
            _indexFiles = 0;
            _files = files;
            StartDecoderEventActionHandle = StartDecoderEventAction;
            _counter = 0;
            _videoFile = videoFile;
            //转帧池
            _framePool = new FramePool();
            //开启线程
            _framePoolEvent = new FramePoolEventHandler(StartFramePool);
            // The pool is started before any decoder, because FrameDataCall adds frames to it from
            // the first decoded frame on.
            _framePool.Start(_framePoolEvent);
            // The watcher thread polls every 500 ms and opens the next file whenever _isComplete
            // is set.
            _thread = new Thread(ThradAction);
            _thread.Start();

            //产生回调
            _snapCallback = SetSnaped;

            // The three callbacks are stored before StartDecoderEventAction runs, because it
            // passes them to each new VideoDecoder through SetCallback.
            _frameCallback = FrameDataCall;

            _completedCallback = CompleteCallBack;
            //开启视频解码器
            if (StartDecoderEventActionHandle != null)
            {
                // Only the first file is opened here; later files are opened from ThradAction.
                StartDecoderEventActionHandle(files);
            }
        }

        /// <summary>
        /// 获取视频总帧数
        /// </summary>
        public int MaxFrameNum
        {
            // Counts the frames added to the pool across all files, as incremented in
            // FrameDataCall.
            get { return _counter; }
        }

        public int HeightMax
        {
            get { return _heightMax; }
            set { _heightMax = value; }
        }

        public int WidthMax
        {
            get { return _widthMax; }
            set { _widthMax = value; }
        }

        //配置
        private int _ffmpegPort = -1;
        /// <summary>
        /// Bytes in one YV12 frame at the target size, width*height*3/2; for 352x288 that is 101376
        /// luma bytes plus two 25344-byte chroma planes, 152064 in all. SoftEncode writes this many
        /// bytes per frame.
        /// </summary>
        private int _bufferLength;
        private readonly int _frameRate = 25;

        /// <summary>
        /// These defaults are replaced by the constructor arguments.
        /// </summary>
        private int _heightMax = 352;
        private int _widthMax = 288;
        /// <summary>
        /// 锁
        /// </summary>
        private object _lockObj;
        /// <summary>
        /// Set when the current file has finished or failed to open; ThradAction reacts by opening
        /// the next file, and StartDecoderEventAction clears it.
        /// </summary>
        private bool _isComplete = false;
        public object LockObj
        {
            get
            {
                return _lockObj;
            }
            set
            {
                _lockObj = value;
            }
        }

        /// <summary>
        /// Set by StopAll; ThradAction checks it every 500 ms, closes the decoder and leaves its
        /// loop.
        /// </summary>
        private bool _isStop = false;
        //转帧池线程
        Thread _thread = null;
        /// <summary>
        /// 视频质量
        /// </summary>
        private int _quantizer = 6;
        /// <summary>
        /// 视频质量
        /// </summary>
        public int Quantizer
        {
            // Passed to EncoderSdk_OpenFile when the output is opened, so a change only takes
            // effect before the first frame is encoded.
            set { _quantizer = value; }
            get
            {
                return _quantizer;
            }
        }

        #endregion

        #region 缩小方法
        /// <summary>
        /// 缩小图片
        /// </summary>
        public Bitmap ZoomInImage(Image oldImage, int width, int height)
        {
            // The abort callback always returns false, so thumbnail creation is never cancelled.
            Image.GetThumbnailImageAbort callb = new Image.GetThumbnailImageAbort(() => false);
            // AdjustSize returns an aspect-preserving size inside width x height, with both sides
            // rounded down to multiples of 4.
            Size size = AdjustSize(width, height, oldImage.Width, oldImage.Height);
            Bitmap newBitmap = (Bitmap)oldImage.GetThumbnailImage(size.Width, size.Height, callb, IntPtr.Zero);
            // The source image is disposed here, so the caller must not use oldImage afterwards;
            // the returned Bitmap belongs to the caller.
            oldImage.Dispose();

            return newBitmap;
        }

        private Size AdjustSize(int spcWidth, int spcHeight, int orgWidth, int orgHeight)
        {
            Size retSize = new Size();

            // Source fits inside the target: it is enlarged by the smaller ratio. Example target
            // 352x288, source 176x120: scaleW 2, scaleH 2.4, so width 352 and height 2*120 = 240.
            if (orgWidth <= spcWidth && orgHeight <= spcHeight)
            {
                float scaleW = (float)spcWidth / (float)orgWidth;
                float scaleH = (float)spcHeight / (float)orgHeight;

                if (scaleW > scaleH)
                {
                    retSize.Height = spcHeight;
                    retSize.Width = Convert.ToInt32(scaleH * orgWidth);
                }
                else if (scaleW < scaleH)
                {
                    retSize.Width = spcWidth;
                    retSize.Height = Convert.ToInt32(scaleW * orgHeight);
                }
                else
                {
                    retSize.Width = spcWidth;
                    retSize.Height = spcHeight;
                }
            }
            else if (orgWidth == spcWidth && orgHeight == spcHeight)
            {
                retSize.Width = orgWidth;
                retSize.Height = orgHeight;
            }
            else
            {
                // Source is larger in at least one side: ratios are source over target and the
                // larger one decides. Example 1280x720 into 352x288: scaleW 3.64, scaleH 2.5, so
                // width 352 and height round(720/3.64) = 198.
                float scaleW = (float)orgWidth / spcWidth;
                float scaleH = (float)orgHeight / spcHeight;

                if (scaleW > scaleH)
                {
                    retSize.Width = spcWidth;
                    retSize.Height = (int)(scaleW >= 1 ? Math.Round(orgHeight / scaleW) : Math.Round(orgHeight * scaleW));
                }
                else if (scaleW < scaleH)
                {
                    retSize.Height = spcHeight;
                    retSize.Width = (int)(scaleH >= 1 ? Math.Round(orgWidth / scaleH) : Math.Round(orgWidth * scaleH));
                }
                else
                {
                    retSize.Width = spcWidth;
                    retSize.Height = spcHeight;
                }
            }

            // Both sides are rounded down to a multiple of 4, which keeps them even for YV12's
            // half-size chroma planes; 198 becomes 196, and the 352x196 picture is later centred
            // in the 352x288 frame.
            int ostw = retSize.Width % 4;
            if (ostw != 0)
            {
                retSize.Width -= ostw;
            }

            int osth = retSize.Height % 4;
            if (osth != 0)
            {
                retSize.Height -= osth;
            }

            return retSize;
        }

        /// <summary>
        /// 图片转为YUV格式
        /// </summary>
        public void BitmapToYv12(IntPtr buffer, System.Drawing.Bitmap bmp)
        {
            try
            {
                // Pixels are locked as 24-bit RGB whatever the bitmap's own format, so the check
                // below holds when LockBits succeeds; buffer must hold Width*Height*3/2 bytes.
                System.Drawing.Imaging.BitmapData bitmapData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                if (bitmapData.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
                {
                    YuvUtil.Rgb24ToYv12(bitmapData.Scan0, buffer, bmp.Width, bmp.Height);
                }
                bmp.UnlockBits(bitmapData);
            }
            catch (System.Exception ee)
            {
                // Errors are logged and not rethrown, and a full collection is forced; the caller
                // goes on with whatever buffer holds.
                SoftLogger.Logger.Info(ee.ToString());
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

        }

        #endregion

        #region 视频解码
        /// <summary>
        /// 视频解码
        /// </summary>
        private VideoDecoder _vdecoder;
        /// <summary>
        ///DECODEREVENTACTION 视频解码
        ///FRAMEPOOLEVENT 帧池转换
        ///CODEREVENTACTION 编码
        /// </summary>
        private event Action<List<string>> StartDecoderEventActionHandle;

        /// <summary>
        /// Sits between the decoder callback and the encoder: FrameDataCall fills it through
        /// AddFrame, and it calls StartFramePool with buffers to encode.
        /// </summary>
        private FramePool _framePool;

        /// <summary>
        /// 视频解压帧数据回调
        /// </summary>
        FrameDataDecodedCallback _frameCallback;
        /// <summary>
        /// 视频解码完成回调
        /// </summary>
        DecodeCompletedCallback _completedCallback;
        /// <summary>
        /// 视频解码快照回调
        /// </summary>
        SnapedCallback _snapCallback;
        /// <summary>
        /// 帧池转换回调
        /// </summary>
        private FramePoolEventHandler _framePoolEvent;



        /// <summary>
        /// Runs when a decoder reports completion, when a file fails to open, and from the stop
        /// task after the end position. It flags the current file as done, and the end event fires
        /// only once no file is left to open.
        /// </summary>
        private void CompleteCallBack()
        {
            _isComplete = true;
            // _indexFiles was already advanced when the file was opened, so it equals files.Count
            // while the last file is being handled.
            if (_indexFiles >= _files.Count)
            {
                if (ToCombineEndEvent != null)
                {
                    ToCombineEndEvent.Invoke(_files.Count);
                }
            }

        }

        /// <summary>
        /// Lets the current file's FrameEncoder edit a frame. With no encoder, or no reported
        /// changes, the same object comes back; otherwise a new FrameData built from the edited
        /// bitmap keeps the original frame number and timestamp, and the caller owns it.
        /// </summary>
        public FrameData EncoderFrame(FrameData data)
        {
            if (_frameEncoder == null)
            {
                return data;
            }
            var ctx = new FrameEncoderContext(data);
            _frameEncoder.PreEncoderFrame(ctx);
            FrameData fdTmp = data;
            if (ctx.HasChanges)
            {
                fdTmp = FrameData.FromBitmap(ctx.Bitmap);
                fdTmp.FrameNumber = data.FrameNumber;
                fdTmp.TimeStamp = data.TimeStamp;

                // The context is disposed only after its bitmap has been turned into the new
                // FrameData.
                ctx.Dispose();
            }
            return fdTmp;
        }

        private int _indexFiles = 0;
        /// <summary>
        /// Serialises opening decoders, since StartDecoderEventAction runs from Start and from the
        /// watcher thread.
        /// </summary>
        private readonly object _openmutext = new object();
        /// <summary>
        /// 启动解码
        /// </summary>
        /// <param name="files"></param>
        private void StartDecoderEventAction(List<string> files)
        {
            // Cleared before opening, so ThradAction's inner loop ends unless this open fails.
            _isComplete = false;
            lock (_openmutext)
            {
                // Past the last file nothing is opened and _isComplete stays false, so the watcher
                // thread just idles.
                if (files.Count > _indexFiles)
                {
                    // Re-arms the one-time stop that FrameDataCall issues for frames past the end
                    // position.
                    _isNeedStop = true;
                    _vdecoder = new VideoDecoder();
                    bool result = _vdecoder.Open(files[_indexFiles]);

                    // A file that fails to open is skipped: the index moves on and _isComplete
                    // makes the watcher thread try the next one.
                    if (!result)
                    {
                        _isComplete = true;
                        _indexFiles++;
                        CompleteCallBack();
                        return;
                    }
                    if (_encoderList != null)
                    {

                        // The encoder and range come from the same index as the file; without a
                        // video list, _startPosition and _endPosition are left as they are.
                        _frameEncoder = _encoderList[_indexFiles];
                    }
                    if (_videoFileList != null)
                    {
                        _startPosition = _videoFileList[_indexFiles].StartPosition;
                        _endPosition = _videoFileList[_indexFiles].EndPosition;
                    }


                    // Callbacks are attached before Start; the index is advanced afterwards, so
                    // while a file decodes _indexFiles points one past it.
                    _vdecoder.SetCallback(_snapCallback, _frameCallback, _completedCallback);
                    _vdecoder.Start();
                    _indexFiles++;
                }
            }
        }

        List<Soft.VideoBase.FrameEncoder> _encoderList;
        List<VideoFile> _videoFileList;
        private List<string> _files = new List<string>();
        /// <summary>
        /// Inclusive frame-index range for the current file; -1 in either, or two equal values,
        /// means every frame is kept.
        /// </summary>
        int _startPosition = -1;
        int _endPosition = -1;
        /// <summary>
        /// Gates the seek to the start position and is set by the decoder's snapshot callback.
        /// </summary>
        private bool _isSnaped = true;
        /// <summary>
        /// Cleared by the first in-range frame or when the seek is scheduled, so the seek is
        /// requested at most once.
        /// </summary>
        private bool _isNeedJump = true;
        /// <summary>
        /// Set for each opened file and cleared when the stop task is scheduled, so each file is
        /// stopped only once.
        /// </summary>
        private bool _isNeedStop = true;

        #region  编码转视频格式


        /// <summary>
        /// 停止合并视频回调事件
        /// </summary>
        public Action<int> ToCombineEndEvent;

        /// <summary>
        /// Serialises Stop and StopAll.
        /// </summary>
        private readonly object _mutext = new object();

        /// <summary>
        /// Serialises SoftEncode, so opening the port and writing frames never overlap.
        /// </summary>
        private readonly object _encode = new object();

        public delegate void ToAviCombinPosEventHandle();
        /// <summary>
        /// Raised after every frame that FrameDataCall adds to the pool; listeners can read
        /// MaxFrameNum for the running count.
        /// </summary>
        public ToAviCombinPosEventHandle ToAviCombinPosEvent;
        /// <summary>
        /// Decoder callback for each frame, with the frame's index in the current file.
        /// </summary>
        private void FrameDataCall(int index, FrameData fda)
        {
            if (fda.ChromaType == ChromaType.ColorSpace_OTHERS)//其他视频格式跳过
            {
                return;
            }
            try
            {
                // && binds tighter than ||, so a frame is kept if it lies in [start, end], if the
                // two are equal, or if either is negative. Example start 100, end 200: frame 150
                // is kept, frame 250 stops the file, and frame 50 triggers a seek to 100.
                if (index >= _startPosition && index <= _endPosition || _startPosition == _endPosition || _startPosition < 0 || _endPosition < 0)
                {
                    _isNeedJump = false;
                    // Recomputed per frame from the current target size; both FrameDataCall and
                    // SoftEncode use it.
                    _bufferLength = _widthMax * _heightMax * 3 / 2;
                    var fTmp = EncoderFrame(fda);
                    // fd is a YV12 copy owned here and disposed below; the edited frame is
                    // released at once unless Equals finds it is the decoder's own frame.
                    FrameData fd = fTmp.ChromaType != ChromaType.YV12 ? fTmp.CloneYV12() : fTmp.Clone();
                    
                    if (!Equals(fTmp, fda))
                    {
                        fTmp.Dispose();
                    }
                    // Only frames smaller than the target in some dimension are rebuilt into a
                    // target-sized buffer; other frames go to the pool as they are.
                    if (IsCovertResolution(fd.Width, fd.Height, _widthMax, _heightMax))
                    {
                        IntPtr pTemp = Marshal.AllocHGlobal(_bufferLength);
                        // When the global IsResulotion flag is off and the frame fits, it is
                        // centred unscaled on a padded canvas; otherwise it is rescaled to
                        // AdjustSize's size and then centred.
                        if (!VideoFileCombine.IsResulotion && fd.Width <= _widthMax && fd.Height <= _heightMax)
                        {
                            // Example: 320x240 into 352x288 gives offsets 16 and 24.
                            int pointX = (_widthMax - fd.Width) / 2;
                            int pointy = (_heightMax - fd.Height) / 2;
                            ConvertYv12(_heightMax, _widthMax, fd.Height, fd.Width, fd.Buffer, pTemp, pointX, pointy);
                        }
                        else
                        {
                            Bitmap outOfImg = ZoomInImage(fd.ToBitmap(), _widthMax, _heightMax);
                            // The scaled bitmap's sides are multiples of 4, so its YV12 size is
                            // exact; 352x196 gives 103488 bytes.
                            int inLen = outOfImg.Width * outOfImg.Height * 3 / 2;
                            IntPtr pTemp1 = Marshal.AllocHGlobal(inLen);
                            BitmapToYv12(pTemp1, outOfImg);
                            int pointy = (_heightMax - outOfImg.Height) / 2;
                            int pointX = (_widthMax - outOfImg.Width) / 2;
                            ConvertYv12(_heightMax, _widthMax, outOfImg.Height, outOfImg.Width, pTemp1, pTemp, pointX, pointy);
                            outOfImg.Dispose();
                            Marshal.FreeHGlobal(pTemp1);
                        }
                        // The pool gets the target-sized buffer, and pTemp is freed right after
                        // AddFrame returns.
                        _framePool.AddFrame(pTemp, _bufferLength, _widthMax, _heightMax);
                        Marshal.FreeHGlobal(pTemp);

                    }
                    else
                    {
                        _framePool.AddFrame(fd.Buffer, _bufferLength, fd.Width, fd.Height);
                    }
                    fd.Dispose();
                    _counter++;
                    // Progress is told once the frame is in the pool: at 100 the join stops the pools and
                    // closes the files, so the last frame is written too.
                    if (ToAviCombinPosEvent != null)
                    {
                        ToAviCombinPosEvent.Invoke();
                    }
                }
                else
                {
                    // Past the end position, the decoder is stopped on a task rather than on this
                    // callback thread, and only once per file; CompleteCallBack then lets the
                    // watcher thread open the next file.
                    if (index > _endPosition&&_isNeedStop)
                    {
                        var task=new Task(() => {
                            _isComplete = true;
                            _vdecoder.Stop();
                            CompleteCallBack();
                        });
                        _isNeedStop = false;
                        task.Start();
                    }
                    // Before the start position, a single seek to _startPosition is scheduled on a
                    // task.
                    if (index < _startPosition && _isNeedJump&&_isSnaped)
                    {

                        var task = new Task(() =>
                        {
                            _vdecoder.SetPosition(_startPosition);
                        });
                        _isNeedJump = false;
                        task.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Info(ex.ToString());
            }

        }

        /// <summary>
        /// Watcher loop started by Start. Every 500 ms it exits if _isStop is set, closing the
        /// decoder first; while _isComplete is true it disposes the finished decoder and opens the
        /// next file, and repeats at once if that file also fails to open.
        /// </summary>
        private void ThradAction()
        {
            while (true)
            {
                if (_isStop == true)
                {
                    if (_vdecoder != null)
                    {
                        _vdecoder.Close();
                        _vdecoder.Dispose();
                        _vdecoder = null;
                    }
                    break;
                }
                Thread.Sleep(500);
                // StartDecoderEventAction clears _isComplete after a successful open or when no
                // files remain, which ends this inner loop.
                while (_isComplete)
                {
                    if (_vdecoder != null)
                    {
                        _vdecoder.Close();
                        _vdecoder.Dispose();
                        _vdecoder = null;
                    }

                    if (StartDecoderEventActionHandle != null)
                    {
                        StartDecoderEventActionHandle(_files);
                    }
                }
            }

        }

        #endregion

        #endregion
        public void Abort()
        {

        }

        /// <summary>
        /// Stops the pool and closes the output through FileEnd, then ends the watcher thread with
        /// Thread.Abort instead of letting it close the decoder as StopAll does.
        /// </summary>
        public void Stop()
        {
            lock (_mutext)
            {
                FileEnd(_ffmpegPort);
                //关闭线程
                if (_thread != null)
                {
                    _thread.Abort();
                    _thread = null;
                }
            }
        }
        /// <summary>
        /// Flags the watcher thread to close the decoder and exit at its next check, then stops the
        /// pool and closes the output file.
        /// </summary>
        public void StopAll()
        {
            lock (_mutext)
            {
                _isStop = true;  
                FileEnd(_ffmpegPort);            }
        }

        #region 视频编码


        /// <summary>
        /// 转帧池回调
        /// </summary>
        private void StartFramePool(IntPtr yv12Buffer)
        {

            try
            {
                // The pool calls this with a YV12 buffer; the lock keeps the first open and later
                // writes in order, and errors are logged and rethrown to the pool.
                lock (_encode)
                {
                    SoftEncode(yv12Buffer);
                }
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.ErrorFormat("{0}", ex.ToString());
                throw;
            }
        }


        /// <summary>
        /// 处理YUV格式编码
        /// </summary>
        private void SoftEncode(IntPtr yv12Buffer)
        {
            // -1 means no port is held, so the first frame takes a port and opens _videoFile at
            // the target size, frame rate and quantizer. On any failure a held port is released
            // and reset to -1, and this frame is dropped, so the next frame tries again.
            if (_ffmpegPort == -1)
            {
                bool result = FFmpegEncoder.EncoderSdk_GetPort(ref _ffmpegPort);
                if (!result)
                {
                    SoftLogger.Logger.Info("软编器不够用");
                    _ffmpegPort = -1;
                    return;
                }
                try
                {
                    result = FFmpegEncoder.EncoderSdk_OpenFile(_ffmpegPort, _videoFile, _widthMax, _heightMax, _frameRate, _quantizer);
                }
                catch (Exception ex)
                {
                    SoftLogger.Logger.ErrorFormat("_ffmpegPort:{0}_videoFile:{1}_widthMax:{2}_heightMax:{3}_frameRate:{4}_quantizer:{5}{6}",
                                             _ffmpegPort, _videoFile, _widthMax, _heightMax, _frameRate, _quantizer, ex.ToString());
                    FFmpegEncoder.EncoderSdk_FreePort(_ffmpegPort);
                    _ffmpegPort = -1;
                    return;
                }
                if (!result)
                {

                    SoftLogger.Logger.InfoFormat("打开文件失败!文件路径为:{0}", _videoFile);
                    FFmpegEncoder.EncoderSdk_FreePort(_ffmpegPort);
                    _ffmpegPort = -1;
                    return;
                }
                SoftLogger.Logger.InfoFormat("打开文件成功!文件路径为:{0}", _videoFile);
            }
            
            // Writes _bufferLength bytes, the target-sized YV12 length set by the most recent
            // FrameDataCall.
            FFmpegEncoder.WriteVideoFrame(_ffmpegPort, yv12Buffer, _bufferLength, true);
        }

        /// <summary>
        /// 视频编码结束
        /// </summary>
        private void FileEnd(int port)
        {
            // Stops the pool, then closes and releases the encoder port and resets it to -1, so a
            // repeat call only stops the pool; errors are logged and rethrown.
            try
            {
                if (_framePool != null)
                {
                    _framePool.Stop();
                }             
                if (_ffmpegPort != -1)
                {
                    FFmpegEncoder.EncoderSdk_CloseFile(_ffmpegPort);
                    FFmpegEncoder.EncoderSdk_FreePort(_ffmpegPort);
                    _ffmpegPort = -1;
                }
            }
            catch (Exception ex)
            {

                SoftLogger.Logger.ErrorFormat("{0}", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Takes a raw YV12 frame of width x height, pads it to the target size when it is smaller
        /// in a dimension, adds it to the pool and counts it in _counter; the scratch buffer is
        /// freed after AddFrame, and errors are logged and rethrown.
        /// </summary>
        private void Yv12Frame(int port, IntPtr yv12Buffer, int width, int height, int frameRate, int user2)
        {
            try
            {

                _bufferLength = _widthMax * _heightMax * 3 / 2;
                IntPtr pTemp = Marshal.AllocHGlobal(_bufferLength);
                if (IsCovertResolution(width, height, _widthMax, _heightMax))
                {
                    int pointX = (_widthMax - width) / 2;
                    int pointy= (_heightMax - height) / 2;
                    ConvertYv12(_heightMax, _widthMax, height, width, yv12Buffer, pTemp, pointX, pointy);
                    _framePool.AddFrame(pTemp, _bufferLength, width, height);
                }
                else
                {
                    _framePool.AddFrame(yv12Buffer,_bufferLength,width,height);
                }
                _counter++;
                Marshal.FreeHGlobal(pTemp);
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Info(ex.ToString());
                throw ex;
            }

        }

        /// <summary>
        /// 将YUV视频信号源转为指定分辨率的视频信号源
        /// </summary>
        private void ConvertYv12(int HeightMax, int WidthMax, int Height, int Width, IntPtr Yvmin, IntPtr Yvmax, int pointX, int pointY)
        {
            // Offsets are made even so the half-size chroma planes line up with luma; 17 becomes
            // 16.
            pointX = pointX % 2 == 1 ? pointX - 1 : pointX;
            pointY = pointY % 2 == 1 ? pointY - 1 : pointY;
            // Ymax holds the whole target frame: a WidthMax*HeightMax luma plane followed by two
            // quarter-size chroma planes; Ymin holds the source frame in the same layout.
            byte[] Ymax = new byte[WidthMax * HeightMax * 3 / 2];
            byte[] Ymin = new byte[Width * Height * 3 / 2];
            Marshal.Copy(Yvmin, Ymin, 0, Ymin.Length);
            // Luma is filled with 16 and both chroma planes with 128, which is video-range black,
            // so the border around the picture is black.
            for (int i = 0; i < HeightMax; i++)
            {
                for (int j = 0; j < WidthMax; j++)
                {
                    Ymax[i * WidthMax + j] = 0x10;
                }
            }
            for (int i = 0; i < HeightMax / 2; i++)
            {
                for (int j = 0; j < WidthMax / 2; j++)
                {
                    Ymax[WidthMax * HeightMax + i * WidthMax / 2 + j] = 0x80;
                    Ymax[(WidthMax * HeightMax * 5 / 4) + i * WidthMax / 2 + j] = 0x80;
                }
            }
            // Each source luma row i lands on target row i+pointY, starting at column pointX.
            for (int i = 0; i < Height; i++)
            {
                for (int j = 0; j < Width; j++)
                {
                    Ymax[(i * WidthMax) + j + (WidthMax * pointY) + pointX] = Ymin[i * Width + j];
                }
            }

            // Chroma is half size both ways, so the offset is pointY/2 rows of WidthMax/2 bytes
            // plus pointX/2. Example: a 352x288 target with offsets 16 and 24 gives 352*24/4 + 8 =
            // 2120 bytes into each chroma plane; the planes start at 101376 and 126720.
            for (int i = 0; i < Height / 2; i++)
            {
                for (int j = 0; j < Width / 2; j++)
                {
                    Ymax[WidthMax * HeightMax + i * this.WidthMax / 2 + j + (WidthMax * pointY / 4) + pointX / 2] = Ymin[Height * Width + i * Width / 2 + j];
                    Ymax[(WidthMax * HeightMax * 5 / 4) + i * this.WidthMax / 2 + j + (WidthMax * pointY / 4) + pointX / 2] = Ymin[Height * Width * 5 / 4 + i * Width / 2 + j];
                }
            }

            // Yvmax must hold WidthMax*HeightMax*3/2 bytes.
            Marshal.Copy(Ymax, 0, Yvmax, Ymax.Length);
        }

        /// <summary>
        /// 判断是否进行比例转化
        /// </summary>
        private bool IsCovertResolution(int realWidth, int realHeight, int widthMax, int heightMax)
        {
            // True when the frame is narrower or shorter than the target; a frame at least as
            // large in both sides goes to the pool unchanged.
            if (realWidth < widthMax || realHeight < heightMax)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 快照

        /// <summary>
        /// Snapshot callback from the decoder; it allows FrameDataCall to seek to the start
        /// position.
        /// </summary>
        private void SetSnaped()
        {
            _isSnaped = true;
        }
        #endregion

    }
}
