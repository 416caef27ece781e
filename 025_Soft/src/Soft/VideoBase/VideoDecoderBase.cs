using System;
using System.Threading;
using Soft.SDK;

namespace Soft.VideoBase
{
    /// <summary>
    /// 解码器基类：每个厂商解码器把解出的帧交给 RawFrame，由它编号、回调并在暂停时阻塞解码线程
    /// </summary>
    public abstract class VideoDecoderBase : IVideoDecoder
    {
        /// <summary>打开的文件名</summary>
        protected string _fileName;

        /// <summary>帧数（子类自行维护）</summary>
        protected int _frameCount;

        private SnapedCallback _snaped;
        private FrameDataDecodedCallback _frameDecoded;
        private DecodeCompletedCallback _decodeCompleted;
        private int _position;
        private DecoderFeatures _features = DecoderFeatures.Base;
        private readonly ManualResetEvent _running = new ManualResetEvent(true);

        public int AudioChannel { get; set; }

        public int AudioSamplesPerSec { get; set; }

        public int AudioSampleBitPer { get; set; }

        public DecoderFeatures Features
        {
            get { return _features; }
        }

        public virtual IMediaNetwork Network
        {
            get { return null; }
        }

        public abstract bool Open(string fileName);

        public abstract bool Open(string fileName, ref int result);

        public abstract bool Open(string fileName, ref int result, int hard, bool isAudio, object param);

        public abstract void Close();

        public abstract int Start();

        public abstract void Stop();

        public abstract int GetFrameCount();

        public abstract float GetFrameRate();

        public abstract int GetFileTime();

        /// <summary>
        /// 暂停时下一次 RawFrame 阻塞解码线程，继续时放行
        /// </summary>
        public virtual void Pause(bool pause)
        {
            if (pause)
                _running.Reset();
            else
                _running.Set();
        }

        /// <summary>
        /// 设置下一帧的帧号
        /// </summary>
        public virtual int SetPosition(int pos)
        {
            _position = pos;
            return pos;
        }

        public virtual int GetPosition()
        {
            return Volatile.Read(ref _position);
        }

        public virtual VideoTypeSDK GetVideoType()
        {
            return VideoTypeSDK.NonSupport;
        }

        public virtual bool SetRealStream(bool isrReal)
        {
            return false;
        }

        public virtual string GetPvgPlayCamera()
        {
            return string.Empty;
        }

        public virtual bool IsNVS_JVSV2()
        {
            return false;
        }

        public void SetCallback(SnapedCallback snapBack, FrameDataDecodedCallback frameBack, DecodeCompletedCallback c)
        {
            _snaped = snapBack;
            _frameDecoded = frameBack;
            _decodeCompleted = c;
        }

        protected void SetFeatures(DecoderFeatures features, bool enabled)
        {
            if (enabled)
                _features |= features;
            else
                _features &= ~features;
        }

        /// <summary>
        /// 文件索引完成，帧数、时长可用
        /// </summary>
        protected void OnSnaped()
        {
            SnapedCallback snaped = _snaped;
            if (snaped != null)
                snaped();
        }

        /// <summary>
        /// 解码到文件尾
        /// </summary>
        protected void OnDecodeCompleted()
        {
            DecodeCompletedCallback completed = _decodeCompleted;
            if (completed != null)
                completed();
        }

        /// <summary>
        /// 交出一帧：以当前帧号回调（回调方不得保留 data，要留就 Clone），视频帧使帧号加一，然后在暂停期间阻塞。
        /// osdTime 是厂商 SDK 给出的画面时间文本，没有用户读取它。
        /// </summary>
        protected void RawFrame(IntPtr buffer, int width, int height, int size, ChromaType chromaType, long timeStamp, string osdTime = null)
        {
            FrameDataDecodedCallback frameDecoded = _frameDecoded;
            int position = Volatile.Read(ref _position);
            if (frameDecoded != null)
            {
                using (FrameData data = new FrameData(buffer, size, width, height, chromaType))
                {
                    data.FrameNumber = position;
                    data.TimeStamp = timeStamp;
                    frameDecoded(position, data);
                }
            }
            // A SetPosition made meanwhile (a seek) is kept.
            if (chromaType != ChromaType.AUDIO)
                Interlocked.CompareExchange(ref _position, position + 1, position);
            _running.WaitOne();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 放行被暂停阻塞的解码线程
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            _running.Set();
        }
    }
}
