/*
 * Records frames from a video source into a stream writer through a bounded frame buffer, with
 * start, pause and stop control. The source's NewFrame handler clones each frame into the buffer
 * engine, and the engine's Consumed handler writes it to the writer and disposes it. That way
 * capture and writing run on separate callbacks. A shared ManualResetEvent blocks both callbacks
 * while paused. The first two frames after each Start are dropped. When the engine raises Stoped,
 * the writer is closed and disposed.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Runtime.CompilerServices;
using Soft.Core;
using Soft.Language;
namespace ScreenCaptureLib
{
    /// <summary>
    /// This class handles communication with a <see cref="IStreamSource">video source</see>,
    /// taking new frames from it and passing them to particular <see cref="IStreamWriter">video file or video stream writer</see>.
    /// </summary>
    public class ScreenCapture         : IStreamWriter, IStreamSource, IDisposable
    {
        /// <summary>
        /// Writer that receives every frame. Open, Close, Dispose and the size, codec and rate
        /// properties all forward to it.
        /// </summary>
        private IStreamWriter myCapture;
        /// <summary>
        /// Source whose NewFrame, PlayingFinished and VideoSourceError events are wired to this
        /// object in the constructor.
        /// </summary>
        private IStreamSource mySrc;
        /// <summary>
        /// Region kept with even width and height by the CaptureRegion setter.
        /// </summary>
        private Rectangle mySaveregion;
        /// <summary>
        /// Buffer between the source callback (producer) and the writer callback (consumer). Its
        /// size comes from the constructor's buffersize argument.
        /// </summary>
        private IBufferEngine<Bitmap> myEngine;
        /// <summary>
        /// Holds the file name last passed to Open and is returned by Source; it stays null until
        /// Open is called.
        /// </summary>
        private string mySourcestr=null;
        /// <summary>
        /// Gate used by both callbacks. It is signaled while working or stopped and reset while
        /// paused.
        /// </summary>
        private ManualResetEvent pauseEvent;
        private CaptureState myState;
        /// <summary>
        /// Counts frames handed to the buffer, not frames the writer accepted. It is never reset,
        /// so it keeps growing across Start calls.
        /// </summary>
        private Int32 mySavedFrameCount=0;
        /// <summary>
        /// Frames received since the last Start, counted only up to 2. Both callbacks ignore frames
        /// until it reaches 2.
        /// </summary>
        private int preFrame = 0;
        /// <summary>
        /// Private backing delegates for the public events, so subscribers get this object as the
        /// sender instead of the source.
        /// </summary>
        private event NewFrameEventHandler myOnNewFrame;
        private event PlayingFinishedEventHandler myOnFinishPlaying;
        private event VideoSourceErrorEventHandler myOnError;

        [MethodImpl(MethodImplOptions.NoInlining)]      
        public ScreenCapture(IStreamWriter streamWriter, IStreamSource videoSource, int buffersize = 5)
        {
            myState = CaptureState.Stop;
            myCapture = streamWriter;
            mySrc = videoSource;
            // Subscribing here means frames flow into the buffer as soon as the source starts,
            // even before Open has been called on the writer.
            mySrc.NewFrame += new NewFrameEventHandler(ReceiveFrame);
            mySrc.PlayingFinished += new PlayingFinishedEventHandler(ReceiveFinishPlaying);
            mySrc.VideoSourceError += new VideoSourceErrorEventHandler(ReceiveRError);
            // With the default buffersize of 5, the buffer is created with capacity 5.
            myEngine = new FrameBuffering.FrameBuffer<Bitmap>(buffersize);
            myEngine.Consumed += new EventHandler<ConsumerEventArgs<Bitmap>>(ConsumerConsumed);
            myEngine.Stoped += new EventHandler(EngineStop);
            // Created signaled, so WaitOne does not block until Pause resets it.
            pauseEvent = new ManualResetEvent(true);
        }
        #region source-event
        [MethodImpl(MethodImplOptions.NoInlining)]      
        private void ReceiveFinishPlaying(object sender, ReasonToFinishPlaying reason)
        {
            OnPlayingFinished(reason);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]      
        private void ReceiveFrame(object sender, NewFrameEventArgs eventArgs)
        {
            // Drops the first two frames after Start. For example, frames 1 and 2 only raise
            // preFrame to 2, and frame 3 is the first one buffered and reported.
            if (preFrame < 2) { preFrame++; return; }
            OnNewFrame(eventArgs);
            // A clone is buffered because the source's bitmap belongs to the source; AddFrame
            // later disposes the clone.
            myEngine.Produce((Bitmap)eventArgs.Frame.Clone());
            mySavedFrameCount++;
            // Blocks the source's callback thread while paused, which holds back further frames
            // until Start or Stop sets the event.
            pauseEvent.WaitOne();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]      
        private void ReceiveRError(object sender, VideoSourceErrorEventArgs eventArgs)
        {
            OnVideoSourceError(eventArgs);
        }
        #endregion
        #region private-method
        [MethodImpl(MethodImplOptions.NoInlining)]      
        private void EngineStop(object sender, EventArgs e)
        {
            // Runs when the buffer engine stops, so the writer is finalized here rather than in
            // Stop.
            Close();
            Dispose();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConsumerConsumed(object sender, ConsumerEventArgs<Bitmap> e)
        {
            // Buffered frames consumed before two new frames have arrived since Start are not
            // written.
            if (preFrame < 2)
            {
                return;
            }
            AddFrame(e.Data);
            // Also blocks the consumer thread while paused, so nothing is written until the event
            // is set.
            pauseEvent.WaitOne();
        }

        #endregion

        /// <summary>
        /// 当前截图图像区域
        /// </summary>
        public Rectangle CaptureRegion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mySaveregion; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                mySaveregion = value;
                // Rounds odd sizes up by one. For example, 1365x767 becomes 1366x768.
                if (mySaveregion.Width % 2 != 0)
                    mySaveregion.Width += 1;
                if (mySaveregion.Height % 2 != 0)
                    mySaveregion.Height += 1;
                // The region only reaches sources that implement ICaptureRegionTarget; for other
                // sources it is just stored.
                ICaptureRegionTarget regionTarget = mySrc as ICaptureRegionTarget;
                if (regionTarget != null)
                {
                    regionTarget.SetSaveRegion(mySaveregion);
                }
            }
        }
        /// <summary>
        /// 视频压缩编码方式
        /// </summary>
        public string Codec
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return myCapture.Codec; }
        }
        /// <summary>
        /// 视频帧率
        /// </summary>
        public int FrameRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return myCapture.FrameRate; }
        }
        /// <summary>
        /// 视频宽度
        /// </summary>
        public int Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return myCapture.Width; }
        }
        /// <summary>
        /// 视频高度
        /// </summary>
        public int Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return myCapture.Height; }
        }
        /// <summary>
        /// 当前捕获状态
        /// </summary>
        public CaptureState State
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return myState; }
        }
        /// <summary>
        /// 初始化捕获视频设备同时创建视频流
        /// </summary>
        /// <param name="fileName">视频文件名</param>
        /// <param name="width">捕获视频的宽度</param>
        /// <param name="height">捕获视频的高度</param>
        /// <returns>返回</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Open(string fileName, int width, int height)
        {
            mySourcestr = fileName;
            // Returns the writer's own result; no exception is thrown here on failure.
            return myCapture.Open(fileName, width, height);
        }
        /// <summary>
        /// 关闭捕获视频设备
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Close()
        {
            myCapture.Close();
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            myCapture.Dispose();
        }
        /// <summary>
        /// AddFrame 向视频流缓冲区添加新的图像帧
        /// </summary>
        /// <param name="frameImage">新添加的图像帧</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddFrame(Bitmap frameImage)
        {
            // Write failures are logged and reported as false instead of being thrown.
            try
            {
                bool ret = myCapture.AddFrame(frameImage);
                if (frameImage != null)
                {
                    // The frame is disposed after a write attempt that returns normally, so
                    // callers must not use it afterwards.
                    frameImage.Dispose();
                }
                return ret;
            }
            catch (Exception ex)
            {
                LogPrinter.Write(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// OnNewFrame 引发NewFrame事件
        /// </summary>
        /// <param name="eventArgs">事件参数</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnNewFrame(NewFrameEventArgs eventArgs)
        {
            if (myOnNewFrame != null)
                myOnNewFrame(this, eventArgs);
        }
        /// <summary>
        /// OnPlayingFinished 引发PlayingFinished事件
        /// </summary>
        /// <param name="eventArgs">事件参数</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnPlayingFinished( ReasonToFinishPlaying eventArgs)
        {
            if (myOnFinishPlaying != null)
                myOnFinishPlaying(this, eventArgs);
        }
        /// <summary>
        /// OnVideoSourceError 引发VideoSourceError事件
        /// </summary>
        /// <param name="eventArgs">事件参数</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnVideoSourceError( VideoSourceErrorEventArgs eventArgs)
        {
            if (myOnError != null)
                myOnError(this, eventArgs);
        }
        /// <summary>
        /// 捕获视频源
        /// </summary>
        public string Source
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mySourcestr; }
        }
        /// <summary>
        /// 开始捕获视频
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            // Resets the skip counter on both a fresh start and a resume, so two frames are
            // dropped each time.
            preFrame = 0;
            // If the engine is already running (for example after Pause), execution takes the else
            // branch and only reopens the gate.
            if (!IsRunning)
            {
                // Starts the source before the engine, so frames may be produced before the
                // consumer is running.
                mySrc.Start();
                myEngine.Start();
            }
            else
            {
                pauseEvent.Set();
            }
            myState = CaptureState.Working;
        }      
        /// <summary>
        /// 暂停捕获视频
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Pause()
        {

            // Reset first so both callbacks block on their next WaitOne.
            pauseEvent.Reset();
            // The short sleep gives callbacks already in progress time to reach the gate before
            // the buffer is cleared.
            Thread.Sleep(10);
            // Clears the buffer after gating, so frames queued before the pause are not written on
            // resume.
            myEngine.Clear();
            myState = CaptureState.Pause;
        }

        /// <summary>
        /// 停止捕获视频
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
            // Releases any callback blocked by Pause first; a thread still waiting on the gate
            // would otherwise stay blocked while the source and engine are stopped.
            pauseEvent.Set();
            Thread.Sleep(10);
            mySrc.Stop();
            // Stopping the engine leads to EngineStop, which closes and disposes the writer.
            myEngine.Stop();
            myState = CaptureState.Stop;
        }
        /// <summary>
        /// The first half of Stop: the blocked threads are released and the source is told to stop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SignalToStop()
        {
            pauseEvent.Set();
            // Returns without waiting; WaitForStop must be called afterwards to finish stopping.
            mySrc.SignalToStop();
        }
        /// <summary>
        /// The second half of Stop: waits for the source, then stops the engine, which closes the writer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WaitForStop()
        {
            // Waits for the source first so no new frame is produced after the engine is stopped.
            mySrc.WaitForStop();
            myEngine.Stop();
            myState = CaptureState.Stop;
        }
        /// <summary>
        /// 成功捕获视频字节数
        /// </summary>
        public long BytesReceived
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 0; }
            }
        /// <summary>
        /// 成功捕获视频帧数
        /// </summary>
        public int FramesReceived
        {
            // Reports frames buffered since construction, excluding the dropped warm-up frames.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mySavedFrameCount; }
            }
        /// <summary>
        /// 是否在运行
        /// </summary>
        public bool IsRunning
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Running state comes from the buffer engine alone, not from the source.
                return myEngine.IsRunnig;
            }
        }
        /// <summary>
        /// 成功捕获视频帧事件
        /// </summary>
        public event NewFrameEventHandler NewFrame
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { myOnNewFrame += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { myOnNewFrame -= value; }
        }
        /// <summary>
        /// 停止捕获视频帧事件
        /// </summary>
        public event PlayingFinishedEventHandler PlayingFinished
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { myOnFinishPlaying += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { myOnFinishPlaying -= value; }
        }
        /// <summary>
        /// 成功捕获视频帧出错事件
        /// </summary>
        public event VideoSourceErrorEventHandler VideoSourceError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { myOnError += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { myOnError -= value; }
        }
    }

    /// <summary>
    /// Exception whose Message returns the text given to its constructor.
    /// </summary>
    public class OpenFileException : System.Exception
    {
        public override string Message
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mystrMessage; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OpenFileException(string msg)
            : base()
        {
            // The base constructor receives no message, so Message is overridden to return this
            // stored text.
            mystrMessage = msg;
        }
        private string mystrMessage;
    }
}
