/*
 * Use SetSaveRegion, then Start, which clears the frame count and spawns a background thread that
 * sizes its bitmap from the region at that moment. Stop is SignalToStop plus WaitForStop. The
 * thread ends by raising PlayingFinished with StoppedByUser or, after an exception reported
 * through VideoSourceError, VideoSourceError.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;

namespace ScreenCaptureLib
{
    /// <summary>
    /// The screen as a video source: a thread copies the capture region of the screen (Graphics.CopyFromScreen) at the
    /// frame rate and raises NewFrame with the picture; the picture is the source's own, reused for the next frame.
    /// </summary>
    public class ScreenStreamSource : IStreamSource, ICaptureRegionTarget
    {
        private readonly int _FrameInterval;
        private Rectangle _Region;
        private Thread _Thread;
        private ManualResetEvent _StopEvent;
        private int _FramesReceived;

        public ScreenStreamSource(int frameRate)
        {
            // Whole milliseconds by integer division, e.g. 15 fps gives 66 ms; a frame rate of
            // zero throws DivideByZeroException.
            _FrameInterval = 1000 / frameRate;
        }

        public event NewFrameEventHandler NewFrame;
        public event VideoSourceErrorEventHandler VideoSourceError;
        public event PlayingFinishedEventHandler PlayingFinished;

        public string Source
        {
            get { return _Region.ToString(); }
        }

        public int FramesReceived
        {
            get { return _FramesReceived; }
        }

        public long BytesReceived
        {
            get { return 0; }
        }

        public bool IsRunning
        {
            // A thread that ended by itself after an error counts as stopped, so Start can run
            // again.
            get { return _Thread != null && _Thread.IsAlive; }
        }

        public void SetSaveRegion(Rectangle region)
        {
            _Region = region;
        }

        public void Start()
        {
            if (IsRunning)
            {
                return;
            }
            _FramesReceived = 0;
            // A fresh unsignalled event per run, so the stop set for an earlier run does not end
            // this one at once.
            _StopEvent = new ManualResetEvent(false);
            _Thread = new Thread(WorkerThread) { IsBackground = true, Name = "ScreenStreamSource" };
            _Thread.Start();
        }

        public void SignalToStop()
        {
            if (_StopEvent != null)
            {
                _StopEvent.Set();
            }
        }

        public void WaitForStop()
        {
            if (_Thread != null)
            {
                // Join from the worker thread itself, e.g. inside a NewFrame or PlayingFinished
                // handler, would block forever.
                _Thread.Join();
                _Thread = null;
            }
        }

        public void Stop()
        {
            SignalToStop();
            WaitForStop();
        }

        private void WorkerThread()
        {
            var reason = ReasonToFinishPlaying.StoppedByUser;
            var clock = Stopwatch.StartNew();
            // Clock time of the next capture: with 66 ms, if due was 132 and a frame ends at 200,
            // due becomes max(198, 200) = 200 and the wait is 0.
            long due = 0;
            try
            {
                // An empty region makes the Bitmap constructor throw, which ends the run as a
                // source error.
                using (var frame = new Bitmap(_Region.Width, _Region.Height, PixelFormat.Format24bppRgb))
                {
                    do
                    {
                        using (var graphics = Graphics.FromImage(frame))
                        {
                            graphics.CopyFromScreen(_Region.Location, Point.Empty, _Region.Size, CopyPixelOperation.SourceCopy);
                        }
                        _FramesReceived++;
                        if (NewFrame != null)
                        {
                            NewFrame(this, new NewFrameEventArgs(frame));
                        }
                        // The next frame is due one interval after this one was; a late frame does not make the next come early.
                        due = Math.Max(due + _FrameInterval, clock.ElapsedMilliseconds);
                    }
                    while (!_StopEvent.WaitOne((int)Math.Max(0, due - clock.ElapsedMilliseconds)));
                }
            }
            catch (Exception ex)
            {
                // Also reached when a NewFrame handler throws, since it runs inside the try.
                reason = ReasonToFinishPlaying.VideoSourceError;
                if (VideoSourceError != null)
                {
                    VideoSourceError(this, new VideoSourceErrorEventArgs(ex.Message));
                }
            }
            // Raised on the worker thread after both a normal stop and an error.
            if (PlayingFinished != null)
            {
                PlayingFinished(this, reason);
            }
        }
    }
}
