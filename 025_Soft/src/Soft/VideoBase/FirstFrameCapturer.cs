/*
 * Decodes a video file until the first usable video frame and turns it into a 24-bit RGB bitmap,
 * optionally also reading frame count and frame rate. Each public method opens a decoder, starts
 * it, waits up to 10 s for GetDeodedData to convert a frame and signal hevent, then shuts the
 * decoder down. The callback stores the bitmap and counts in fields that the caller then reads.
 * hasGetFrame is set by the callback and cleared by neither method, so only the first frame an
 * instance handles is converted.
 */
using System;
using Soft.VideoBase;
using System.Drawing;
using System.Threading;
using Soft.Core;
using Soft.Logging;
using System.IO;
using Soft.Utils;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Soft.VideoBase
{
    public class FirstFrameCapturer
    {
        AutoResetEvent hevent;
        IVideoDecoder hDecoder;
        Bitmap gbmp;
        float gframerate;
        int gframecount;
        /// <summary>
        /// Signalled by DoneCloseVideoDecoder, the decoder's first callback in GetVideoInfo.
        /// </summary>
        AutoResetEvent closeevent;

        bool hasGetFrame;
        /// <summary>
        /// Returns null when the file is missing, cannot be opened or IsNVS_JVSV2 is true;
        /// otherwise returns gbmp, which is null if no frame arrived in time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap GetFirstFrame(string fileName)
        {
            if(!System.IO.File.Exists(fileName))
            {
                return null;
            }
            hevent = new AutoResetEvent(false);
            hDecoder = new VideoDecoder();
            // No first callback is registered here, so closeevent plays no part in this path.
            hDecoder.SetCallback(null,GetDeodedData,null);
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
            hevent.WaitOne(10000);//等待读取第一帧数据完毕
            // Shutdown runs on a task with a 5 s wait, so a slow Stop, Close or Dispose delays the
            // return by at most that long; the task keeps running after a timeout.
            Task task = new Task(StopVideoDecoder);
            task.Start();
            task.Wait(5000);
            return gbmp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void DoneCloseVideoDecoder()
        {
            closeevent.Set();
        }
        /// <summary>
        /// Returns a default VideoInfo for the same early exits as GetFirstFrame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VideoInfo GetVideoInfo(string fileName)
        {
            VideoInfo info = new VideoInfo();
            if (!System.IO.File.Exists(fileName))
            {
                return info;
            }
            hevent = new AutoResetEvent(false);
            hDecoder = VideoDecoderUseProcess.GetVideoDecoder();
            hDecoder.SetCallback(DoneCloseVideoDecoder,GetDeodedData,null);
            if (!hDecoder.Open(fileName))
            {
                hDecoder.Dispose();
                return info;
            }
            if(hDecoder.IsNVS_JVSV2())//NVS and JVS video
            {
                hDecoder.Close();
                hDecoder.Dispose();
                return info;
            }
            hDecoder.Start();
            hevent.WaitOne(10000);//等待读取第一帧数据完毕
            // A zero timeout only tests and clears the event; it does not wait.
            closeevent.WaitOne(0);
            // Frame count and rate are read again from the open decoder, replacing the values the
            // frame callback stored.
            gframecount = hDecoder.GetFrameCount();
            gframerate = hDecoder.GetFrameRate();
            hDecoder.Stop();
            hDecoder.Close();
            hDecoder.Dispose();
            info.BackBmp = gbmp;
            info.FrameRate = gframerate;
            info.FrameCount = gframecount;
            return info;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void GetDeodedData(int sid,FrameData data)
        {
            if(hasGetFrame)
            {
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
            // Failures are logged and the frame is still marked as captured, so gbmp may hold a
            // partly filled bitmap; formats with empty cases leave it as allocated.
            try
            {
                gbmp = new Bitmap(data.Width, data.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                System.Drawing.Imaging.BitmapData picdata = gbmp.LockBits(new Rectangle(0, 0, data.Width, data.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                switch (data.ChromaType)
                {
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
                gbmp.UnlockBits(picdata);
            }
            catch(Exception ex)
            {
                SoftLogger.Logger.Error(ex.Message);
            }
            gframecount = hDecoder.GetFrameCount();
            gframerate = hDecoder.GetFrameRate();
            hasGetFrame = true;
            hevent.Set();
        }

        /// <summary>
        /// closeevent is created only here and is used by GetVideoInfo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FirstFrameCapturer()
        {
            closeevent = new AutoResetEvent(false);
        }
        /// <summary>
        /// Exceptions are logged rather than thrown because this runs on a task whose result
        /// GetFirstFrame does not observe.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void StopVideoDecoder()
        {
            try
            {
                hDecoder.Stop();
                hDecoder.Close();
                hDecoder.Dispose();
            }
            catch(Exception ex)
            {
                SoftLogger.Logger.Error(ex.Message);
            }
        }
    }
}
