/*
 * Reads a video file's frame size, an optional first-frame bitmap, duration, frame count and frame
 * rate by running a decoder and waiting on its callbacks. The blocking path waits for the frame
 * callback to signal the first usable video frame, then for a task started from the decoder's
 * other callback to signal the timing data, and returns the result object. The non-blocking path
 * does the same on a worker thread, records only the frame size and passes the result to the
 * registered FileDetailBackEvent. Both paths share the hDecoder and hasGetFrame fields, and each
 * fills a result object created once in the constructor, so values from earlier calls stay unless
 * overwritten.
 */
using System;
using System.Threading;
using Soft.VideoBase;
using System.Drawing;
using Soft.Core;
using Soft.Logging;
using Soft.Utils;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Soft.VideoBase
{
    public class FileDetailCapture
    {
        /// <summary>
        /// Signalled once the first usable video frame has been handled in the blocking path.
        /// </summary>
        AutoResetEvent hevent;
        /// <summary>
        /// Signalled by FileGetDataInfo once duration, frame count and frame rate are stored.
        /// </summary>
        AutoResetEvent hevent2;
        IVideoDecoder hDecoder;
        FileDetailCaptured gfiledetail;
        /// <summary>
        /// Set per blocking call; when false, only the frame size is recorded and FirstFrame is set
        /// to null.
        /// </summary>
        bool firstframeonly;
        bool hasGetFrame;

        /// <summary>
        /// hevent_one and hevent_two mirror hevent and hevent2 for the worker thread; the worker
        /// creates them, and StopGetFileDetailNonBlock also signals them.
        /// </summary>
        AutoResetEvent hevent_one;
        AutoResetEvent hevent_two;
        FileDetailCaptured gfiledetail_two;
        Thread thread;
        /// <summary>
        /// Set by StopGetFileDetailNonBlock so the worker skips the handler after its waits end
        /// early.
        /// </summary>
        bool isStopThread;
        FileDetailBackEvent backEvent;

        /// <summary>
        /// Returns null when the file is missing, cannot be opened or IsNVS_JVSV2 is true;
        /// otherwise returns gfiledetail even if a wait timed out, in which case its fields keep
        /// earlier or default values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileDetailCaptured GetFileDetailBlock(string fileName, bool getFirstFrame = false)
        {
            if(!System.IO.File.Exists(fileName))
            {
                return null;
            }
            firstframeonly = getFirstFrame;//是否要抓取第一帧图片
            hasGetFrame = false;
            hevent = new AutoResetEvent(false);
            hevent2 = new AutoResetEvent(false);
            hDecoder = VideoDecoderUseProcess.GetVideoDecoder();
            // The first callback starts FileGetDataInfo on a task; the second receives decoded
            // frames.
            hDecoder.SetCallback(FileGetPlayedDone,FileGetDeodedData,null);
            if (!hDecoder.Open(fileName))
            {
                hDecoder.Dispose();
                return null;
            }
            if(hDecoder.IsNVS_JVSV2())//NVS and JVS video
            {
                hDecoder.Close();
                hDecoder.Dispose();
                return null;
            }
            hDecoder.Start();
            // Both waits are bounded, up to 10 s for a frame and then up to 120 s for the timing
            // data, so the call waits about 130 s at most.
            hevent.WaitOne(10000);//等待读取第一帧数据完毕
            hevent2.WaitOne(120000);//等待读取视频长度完毕
            // The decoder is shut down only after both waits, since FileGetDataInfo still queries
            // it.
            hDecoder.Stop();
            hDecoder.Close();
            hDecoder.Dispose();
            return gfiledetail;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void FileGetDeodedData(int sid,FrameData data)
        {
            // hasGetFrame is reset at the start of each blocking call, so one snapshot is taken
            // per call. Later frames only sleep the decoder thread, which slows
            // decoding while the length is read.
            if (hasGetFrame)//已经有抓拍图了，不再重复抓拍
            {
                Thread.Sleep(1000);
                return;
            }
            // Audio and unknown frames are skipped without setting hasGetFrame, so capture
            // continues until a video frame with a positive size arrives.
            if(data == null || data.ChromaType == ChromaType.AUDIO || data.ChromaType == ChromaType.Unknown)
            {
                return;
            }
            if(data.Width < 1 ||  data.Height < 1)
            {
                return;
            }
            Bitmap bmp=null;
            if (firstframeonly)//抓拍图片
            {
                try
                {
                    // The bitmap has the frame's size in 24-bit RGB; each supported chroma type is
                    // converted into the locked pixel buffer, while the formats with empty cases
                    // leave the bitmap as allocated.
                    bmp = new Bitmap(data.Width, data.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    System.Drawing.Imaging.BitmapData picdata = bmp.LockBits(new Rectangle(0, 0, data.Width, data.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    switch (data.ChromaType)
                    {
                        // RGB24 frames are copied directly, data.Size bytes into the bitmap's
                        // buffer.
                        case ChromaType.RGB24: Win32API.CopyMemory(picdata.Scan0, data.Buffer, (uint)data.Size); break;
                        case ChromaType.RGB32: YuvUtil.Rgb32ToRgb24(data.Buffer, picdata.Scan0, data.Width, data.Height); break;
                        case ChromaType.YV12: YuvUtil.Yv12ToRgb24Downward(data.Buffer, picdata.Scan0, data.Width, data.Height); break;
                        case ChromaType.I420: YuvUtil.Yv12UVToRgb24Downward(data.Buffer, picdata.Scan0, data.Width, data.Height); break;
                        case ChromaType.NV12: YuvUtil_V2.Nv12ToRgb24Downward(data.Buffer, picdata.Scan0, data.Width, data.Height); break;
                        case ChromaType.YUY2: YuvUtil.Yuy2ToRgb24Downward(data.Buffer, picdata.Scan0, data.Width, data.Height); break;
                        case ChromaType.UYVY: break;
                        case ChromaType.J420: break;
                        case ChromaType.J422: break;
                        case ChromaType.RV15: break;
                        case ChromaType.RV16: break;
                        case ChromaType.RV32: break;
                    }
                    bmp.UnlockBits(picdata);
                }
                catch(Exception ex)
                {
                    // On failure the error is logged and the frame still counts as captured, with
                    // whatever bmp holds.
                    SoftLogger.Logger.Error(ex.Message);
                }
            }
            // The size is stored even when firstframeonly is false; FirstFrame is then null.
            gfiledetail.ImageSize = new Size(data.Width,data.Height);
            gfiledetail.FirstFrame = bmp;
            hasGetFrame = true;
            hevent.Set();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void FileGetPlayedDone()
        {
            // The timing queries run on a separate task rather than on the thread that invoked
            // this callback.
            Task task = new Task(FileGetDataInfo);
            task.Start();
        }

        /// <summary>
        /// Needs SetFileDetailEvent first: with no handler it returns false without starting work.
        /// A missing file also returns false, after invoking the handler with the result object as
        /// it stands.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetFileDetailNonBlock(string fileName)
        {
            if(!File.Exists(fileName))
            {
                BackDetailEvent();
                return false;
            }
            if(backEvent == null)
            {
                return false;
            }
            thread = new Thread(StartGetFileNonBlock);
            thread.Start(fileName);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFileDetailEvent(FileDetailBackEvent backEvent)
        {
            this.backEvent = backEvent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void BackDetailEvent()
        {
            if (backEvent == null)
            {
                return;
            }
            backEvent(gfiledetail_two);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void StartGetFileNonBlock(object filePath)
        {
            // Reset at the start of each run so a new frame is recorded and an earlier stop
            // request does not suppress this run's handler call.
            isStopThread = false;
            hasGetFrame = false;
            String fileName = filePath as string;
            hevent_one = new AutoResetEvent(false);
            hevent_two = new AutoResetEvent(false);
            // Unlike the blocking path, a VideoDecoder is created directly here.
            hDecoder = new VideoDecoder();
            hDecoder.SetCallback(NonGetPlayedDone,NonGetDeodedData,null);
            if (!hDecoder.Open(fileName))
            {
                hDecoder.Dispose();
                BackDetailEvent();
                return;
            }
            // Like the Open failure, this path invokes the callback before returning.
            if(hDecoder.IsNVS_JVSV2())//NVS and JVS video
            {
                hDecoder.Close();
                hDecoder.Dispose();
                BackDetailEvent();
                return;
            }
            hDecoder.Start();
            // Up to 10 s for the frame and 240 s for the timing data; StopGetFileDetailNonBlock
            // signals both events to end these waits early.
            hevent_one.WaitOne(10000);//等待读取第一帧数据完毕
            hevent_two.WaitOne(240000);//等待读取视频长度完毕
            hDecoder.Stop();
            hDecoder.Close();
            hDecoder.Dispose();
            // After a stop request the handler is skipped.
            if(!isStopThread)
            {
                BackDetailEvent();
            }
        }
        /// <summary>
        /// Expects the worker thread to have already created hevent_one and hevent_two. Setting
        /// both releases the worker from its waits, after which it stops and disposes the decoder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopGetFileDetailNonBlock()
        {
            isStopThread = true;
            hevent_one.Set();
            hevent_two.Set();
        }
        /// <summary>
        /// Same frame filtering as FileGetDeodedData, but only the frame size is kept and no bitmap
        /// is built.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void NonGetDeodedData(int sid,FrameData data)
        {
            if (hasGetFrame)//已经有抓拍图了，不再重复抓拍
            {
                Thread.Sleep(1000);
                return;
            }
            if(data == null || data.ChromaType == ChromaType.AUDIO || data.ChromaType == ChromaType.Unknown)
            {
                return;
            }
            if(data.Width < 1 ||  data.Height < 1)
            {
                return;
            }
            gfiledetail_two.ImageSize = new Size(data.Width,data.Height);
            hasGetFrame = true;
            hevent_one.Set();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void NonGetPlayedDone()
        {
            Task task = new Task(NonGetDataInfo);
            task.Start();
        }
        ///<summary>Callback with the captured file details</summary>
        public delegate void FileDetailBackEvent(FileDetailCaptured info);
        
        /// <summary>
        /// Both result objects are created once and reused by every call on this instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileDetailCapture()
        {
            gfiledetail = new FileDetailCaptured();
            gfiledetail_two = new FileDetailCaptured();
        }

        /// <summary>
        /// Frame rates outside (0, 50] fall back first to frame count divided by seconds, then to
        /// 25. E.g. a reported 0 with 3000 frames over 200 s gives 15; 7200 frames over 60 s gives
        /// 120, still out of range, so 25 is used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void FileGetDataInfo()
        {
            int totalCount = hDecoder.GetFrameCount();
            int totalSec = hDecoder.GetFileTime();
            float framerate = hDecoder.GetFrameRate();
            if(framerate <= 0 || framerate > 50)
            {
                if(totalSec != 0)
                {
                    framerate = (float)totalCount / (float)totalSec;
                }
            }
            if(framerate <= 0 || framerate > 50)
            {
                framerate = 25;//set default frame rate
            }
            // A non-positive duration leaves TotalSecond at its previous value.
            if(totalSec > 0)
            {
                gfiledetail.TotalSecond = totalSec;
            }
            gfiledetail.FrameRate = framerate;
            gfiledetail.TotalFrame = totalCount;
            hevent2.Set();
        }
        /// <summary>
        /// Same derivation as FileGetDataInfo, written to the non-blocking result and signalling
        /// hevent_two.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void NonGetDataInfo()
        {
            int totalCount = hDecoder.GetFrameCount();
            int totalSec = hDecoder.GetFileTime();
            float framerate = hDecoder.GetFrameRate();
            if (framerate <= 0 || framerate > 50)
            {
                if (totalSec != 0)
                {
                    framerate = (float)totalCount / (float)totalSec;
                }
            }
            if (framerate <= 0 || framerate > 50)
            {
                framerate = 25;//set default frame rate
            }
            if(totalSec > 0)
            {
                gfiledetail_two.TotalSecond = totalSec;
            }
            gfiledetail_two.FrameRate = framerate;
            gfiledetail_two.TotalFrame = totalCount;
            hevent_two.Set();
        }
    }
}
