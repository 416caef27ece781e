/*
 * Decodes a video file and hands its video frames to a caller one at a time as 24-bit RGB bitmaps.
 * Open creates a decoder, registers three callbacks and starts it. OnSnaped fills in the frame
 * count and rate. OnFrameDataRaw converts only the frame whose index equals m_Position into m_Img
 * and pulses m_WaitEvent. Read waits briefly for that image, takes it and advances the position.
 * The decoder is paused to keep decoding close to the reader, and after OnDecodeCompleted the next
 * Read reopens the file from frame 0.
 */
using Soft.Core;
using Soft.Logging;
using Soft.SDK;
using Soft.Utils;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;

namespace Soft.VideoBase
{
    public class VideoReader
    {
        private int m_TotalFrams;

        private float m_FrameRate;

        private int m_Position;

        private IVideoDecoder m_Decoder;

        private string m_FileName;

        private bool m_IsCompleted;

        private bool m_IsClosed;

        private bool m_IsDecoding;

        private bool m_IsInitialized;

        private int m_Timeout;

        private AutoResetEvent m_ManualEvent;

        /// <summary>
        /// Monitor object that guards m_Position and m_Img between the caller's thread and the
        /// decoder callbacks; Read waits on it and OnFrameDataRaw pulses it.
        /// </summary>
        private object m_WaitEvent;

        /// <summary>
        /// Holds the converted frame for the current position; the callback sets it and Read hands
        /// it out and clears it.
        /// </summary>
        private Bitmap m_Img;

        public VideoReader()
        {
            // Default rate, kept until OnSnaped reads the decoder's rate.
            m_FrameRate = 25f;
            m_ManualEvent = new AutoResetEvent(false);
            m_WaitEvent = new object();
        }

        public int TotalFrams
        {
            get
            {
                return m_TotalFrams;
            }
            set
            {
                m_TotalFrams = value;
            }
        }

        public float FrameRate
        {
            get
            {
                return m_FrameRate;
            }
            set
            {
                m_FrameRate = value;
            }
        }

        public int Position
        {
            get
            {
                lock (m_WaitEvent)
                {
                    return m_Position;
                }
            }
            set
            {
                lock (m_WaitEvent)
                {
                    // A real seek happens only when moving backwards, jumping more than 30 frames
                    // ahead, or when the position is -1. From 100, setting 120 only updates the
                    // position, and the decoder runs forward to it; setting 140 or 90 calls
                    // SetPosition once OnSnaped has run.
                    if (value < m_Position || value > m_Position + 30 || m_Position == -1)
                    {
                        m_Position = value;
                        if (m_IsInitialized)
                        {
                            m_Decoder.Pause(block: false);
                            m_Decoder.SetPosition(value);
                        }
                        else
                        {
                            m_Decoder.Pause(block: false);
                        }
                    }
                    else
                    {
                        // For a short forward step the callback drops frames until the index
                        // matches.
                        m_Position = value;
                        m_Decoder.Pause(block: false);
                    }
                }
            }
        }

        public bool Open(string fileName)
        {
            // Reopening closes the active decoder first.
            if (m_IsDecoding)
            {
                Close();
            }
            m_IsDecoding = false;
            m_IsInitialized = false;
            m_Decoder = new VideoDecoder();
            // On failure the new decoder is disposed and m_IsDecoding stays false, so Read returns
            // null.
            if (!m_Decoder.Open(fileName))
            {
                m_Decoder.Dispose();
                return false;
            }
            m_FileName = fileName;
            m_IsDecoding = true;
            m_Decoder.SetCallback(new SnapedCallback(OnSnaped), new FrameDataDecodedCallback(OnFrameDataRaw), new DecodeCompletedCallback(OnDecodeCompleted));
            m_IsClosed = false;
            m_IsCompleted = false;
            m_Decoder.Start();
            return true;
        }

        public void Close()
        {
            if (m_Decoder != null)
            {
                // Setting m_IsCompleted first makes OnFrameDataRaw ignore frames that arrive
                // during shutdown.
                m_IsCompleted = true;
                m_IsDecoding = false;
                m_Decoder.Pause(block: false);
                m_Decoder.Stop();
                m_Decoder.Close();
                m_Decoder.Dispose();
            }
        }

        public Bitmap Read()
        {
            if (!m_IsDecoding)
            {
                return null;
            }
            // After decoding has completed, the file is reopened from frame 0, so reads loop over
            // the video.
            if (m_IsClosed)
            {
                lock (m_WaitEvent)
                {
                    m_Position = 0;
                }
                Open(m_FileName);
            }
            lock (m_WaitEvent)
            {
                // If no image is ready, the reader waits up to 20 ms; Monitor.Wait releases the
                // lock so the callback can enter and pulse.
                if (m_Img == null)
                {
                    m_Decoder.Pause(block: false);
                    Monitor.Wait(m_WaitEvent, 20);
                }
                Bitmap img = m_Img;
                // The position advances only when a frame was delivered; a null return means the
                // same position is asked for again.
                if (m_Img != null)
                {
                    m_Position++;
                }
                m_Img = null;
                return img;
            }
        }

        protected void OnSnaped()
        {
            // Setting this flag lets the Position setter call SetPosition.
            m_IsInitialized = true;
            m_TotalFrams = m_Decoder.GetFrameCount();
            m_FrameRate = m_Decoder.GetFrameRate();
        }

        protected void OnFrameDataRaw(int frameIndex, FrameData frameData)
        {
            if (m_IsCompleted || frameData.ChromaType == ChromaType.AUDIO || frameData.ChromaType == ChromaType.Unknown)
            {
                return;
            }
            // A frame more than 10 past the wanted one pauses the decoder and is dropped; with
            // position 50, frame 61 triggers the pause.
            if (frameIndex > m_Position + 10)
            {
                m_Decoder.Pause(block: true);
                return;
            }
            // Earlier frames, and frames up to 10 ahead that do not match, are dropped.
            if (frameIndex != m_Position)
            {
                return;
            }
            lock (m_WaitEvent)
            {
                try
                {
                    // Each delivered frame gets a new bitmap. RGB24 data is copied as
                    // frameData.Size bytes, the other formats are converted, and any chroma type
                    // not listed leaves the pixels unfilled.
                    m_Img = new Bitmap(frameData.Width, frameData.Height, PixelFormat.Format24bppRgb);
                    BitmapData bitmapData = m_Img.LockBits(new Rectangle(0, 0, m_Img.Width, m_Img.Height), ImageLockMode.ReadWrite, m_Img.PixelFormat);
                    switch (frameData.ChromaType)
                    {
                        case ChromaType.RGB24:
                            Win32API.CopyMemory(bitmapData.Scan0, frameData.Buffer, (uint)frameData.Size);
                            break;
                        case ChromaType.RGB32:
                            YuvUtil_V2.Rgb32ToRgb24(frameData.Buffer, bitmapData.Scan0, frameData.Width, frameData.Height);
                            break;
                        case ChromaType.YV12:
                            YuvUtil_V2.Yv12ToRgb24Downward(frameData.Buffer, bitmapData.Scan0, m_Img.Width, m_Img.Height);
                            break;
                        case ChromaType.I420:
                            YuvUtil_V2.Yv12UVToRgb24Downward(frameData.Buffer, bitmapData.Scan0, m_Img.Width, m_Img.Height);
                            break;
                        case ChromaType.NV12:
                            YuvUtil_V2.Nv12ToRgb24Downward(frameData.Buffer, bitmapData.Scan0, m_Img.Width, m_Img.Height);
                            break;
                    }
                    m_Img.UnlockBits(bitmapData);
                }
                catch (Exception ex)
                {
                    SoftLogger.Logger.Error(string.Format("解码数据异常:{0}, frameData的信息为:(Width:{1},Height:{2}).", ex.Message, frameData.Width, frameData.Height));
                }
                // The pulse also runs after a logged error, so Read is not left waiting the full
                // timeout.
                Monitor.Pulse(m_WaitEvent);
            }
            if (!m_IsCompleted)
            {
                m_Decoder.Pause(block: true);
            }
        }

        protected void OnDecodeCompleted()
        {
            // Marks the reader closed so the next Read reopens the file, and moves the position to
            // the frame count.
            m_IsClosed = true;
            m_IsCompleted = true;
            m_Position = m_TotalFrams;
        }
    }
}
