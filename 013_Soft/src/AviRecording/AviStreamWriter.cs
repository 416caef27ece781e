/*
 * Wraps an AForge AVIWriter so bitmaps can be written into an AVI file with a chosen codec and
 * frame rate. Callers call Open first, then AddFrame once per frame, then Close and Dispose.
 * Before Open or after Dispose there is no writer, and AddFrame drops the frame but still reports
 * success.
 */
using System;
using System.Drawing;
using AForge.Video.VFW;
using Soft.Core;
using System.Diagnostics;
using ScreenCaptureLib;

namespace AviRecording
{
    /// <summary>
    /// AVI 视频流写入器
    /// </summary>
    internal class AviStreamWriter : IStreamWriter, IDisposable
    {
        private string codec;
        private int frameRate;
        private AVIWriter videoWriter;
        private int width;
        private int height;
        private Stopwatch stopwatch;

        /// <summary>
        /// 得到录制文件的压缩器名称
        /// </summary>
        public string Codec
        {
            get { return codec; }
        }

        /// <summary>
        /// 得到录制文件的帧率
        /// </summary>
        public int FrameRate
        {
            get { return frameRate; }
        }

        /// <summary>
        /// 得到视频帧宽度
        /// </summary>
        public int Width
        {
            get { return width; }
        }

        /// <summary>
        /// 得到视频帧高度
        /// </summary>
        public int Height
        {
            get { return height; }
        } 

        /// <summary>
        /// Codec and rate are only stored here; they take effect at the next Open, which builds a
        /// new AVIWriter from them.
        /// </summary>
        public AviStreamWriter(string codec, int frameRate)
        {
            this.codec = "DIB ";
            this.frameRate = 15;
            this.codec = codec;
            this.frameRate = frameRate;
            stopwatch = new Stopwatch();
        }

        #region IStreamWriter Members

        /// <summary>
        /// 打开文件
        /// </summary>
        /// <param name="filename">文件的物理路径</param>
        /// <param name="width">帧宽度</param>
        /// <param name="height">帧高度</param>
        /// <returns>是否成功</returns>
        public bool Open(string filename, int width, int height)
        {
            // Bad arguments are reported by exception, unlike writer failures below, which return
            // false. Only a zero size is rejected here; any other size goes straight to
            // AVIWriter.Open.
            if (width == 0 || height == 0)
            {
                throw new OpenFileException("VideoWriter");
            }
            if (string.IsNullOrEmpty(filename))
            {
                throw new OpenFileException(ScreenRecordingLanguage.Msg_ErrorRecordFilePath);
            }
            try
            {
                // The frame rate is assigned to the new writer before the file is opened.
                videoWriter = new AVIWriter(codec);
                videoWriter.FrameRate = frameRate;
                videoWriter.Open(filename, width, height);
            }
            catch (Exception ex)
            {
                // Errors from creating or opening the writer are logged and turned into false.
                LogPrinter.Write(ex.Message);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// 保存视频帧
        /// </summary>
        /// <param name="image">图像对象</param>
        /// <returns>是否成功</returns>
        public bool AddFrame(Bitmap image)
        {
            try
            {
                // With no open writer the frame is dropped and the method still returns true.
                if (videoWriter != null)
                {
                    stopwatch.Restart();
                    videoWriter.AddFrame(image);
                    stopwatch.Stop();
                }
            }
            catch (System.Exception)
            {
                // Any error from AVIWriter.AddFrame becomes false without being logged, so the
                // caller decides whether to keep recording.
                return false;
            }
           
            return true;
        }

        /// <summary>
        /// 关闭录制器
        /// </summary>
        public void Close()
        {
            // Close keeps the writer reference; only Dispose releases it.
            if (videoWriter != null)
                videoWriter.Close();
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            if (videoWriter != null)
            {
                // Nulling the writer makes later AddFrame and Close calls no-ops.
                videoWriter.Dispose();
                videoWriter = null;
            }
        }
        #endregion
    }
}
