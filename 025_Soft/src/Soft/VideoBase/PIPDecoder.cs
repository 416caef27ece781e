using System;
using System.Drawing;
using System.Threading;
using Soft.SDK;
using Soft.VideoBase;

namespace Imaging
{
    /// <summary>
    /// 悬浮窗口（画中画）解码器：用第二个解码器打开正在播放的视频，按帧号取预览图
    /// </summary>
    internal class PIPDecoder : IDisposable
    {
        private readonly object _sync = new object();
        private readonly AutoResetEvent _frameReady = new AutoResetEvent(false);
        private VideoDecoder _decoder;
        private int _wanted = -1;
        private Bitmap _image;
        private long _frameNumber;

        /// <summary>
        /// 打开视频并解码到第一帧后暂停
        /// </summary>
        public bool Open(VideoTypeSDK videoType, string url)
        {
            lock (_sync)
            {
                Close();
                VideoDecoder decoder = new VideoDecoder();
                decoder.SetCallback(null, OnFrame, null);
                if (!decoder.Open(url))
                {
                    decoder.Dispose();
                    return false;
                }
                _wanted = 0;
                _decoder = decoder;
                decoder.Start();
                _frameReady.WaitOne(2000);
                return true;
            }
        }

        /// <summary>
        /// 第 pos 帧的图像（调用方释放）；frameNum 为取到的帧号
        /// </summary>
        public Bitmap GetKeyFrame(int pos, ref long frameNum)
        {
            lock (_sync)
            {
                if (_decoder == null)
                    return null;
                _image = null;
                _wanted = pos;
                _frameReady.Reset();
                _decoder.SetPosition(pos);
                _decoder.Pause(false);
                if (!_frameReady.WaitOne(2000))
                    return null;
                frameNum = _frameNumber;
                return _image;
            }
        }

        private void OnFrame(int index, FrameData data)
        {
            if (_wanted < 0 || data.ChromaType == ChromaType.AUDIO || data.FrameNumber < _wanted)
                return;
            _image = data.ToBitmap();
            _frameNumber = data.FrameNumber;
            _wanted = -1;
            // Decoding stops after this frame until the next request.
            _decoder.Pause(true);
            _frameReady.Set();
        }

        public void Close()
        {
            if (_decoder != null)
            {
                _decoder.Stop();
                _decoder.Close();
                _decoder.Dispose();
                _decoder = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
