using System;
using System.ComponentModel;
using FileTranscoding;
using MediaTasks;

namespace Soft.VideoBase
{
    /// <summary>
    /// 视频转码。逐帧转码（IsTranscodeSoft）解码每一帧，经 FrameEncoder 叠加、按 FFmpegEncodeParam 旋转和缩放后写入输出；
    /// 否则由 SDK 整文件转码（FileDecodeSDK.Transfer_*）。StartPosition、EndPosition 是起止帧，-1 为整个文件。
    /// 事件在转码线程上触发。
    /// </summary>
    public class VideoTranscoder : IDisposable
    {
        private readonly string _source;
        private readonly string _target;
        private readonly TranscoderType _type;
        private readonly FFmpegEncodeParam _encodeParam;
        private FrameEncoder _frameEncoder;
        private ITranscoder _transcoder;

        /// <summary>SDK 转码，保持原始编码</summary>
        public VideoTranscoder(string source, string target)
            : this(source, target, TranscoderType.OTHER)
        {
        }

        /// <summary>SDK 转码为 type</summary>
        public VideoTranscoder(string source, string target, TranscoderType type)
            : this(source, target, type, false)
        {
        }

        /// <summary>isTranscodeSoft 为 true 时逐帧转码（默认编码参数）</summary>
        public VideoTranscoder(string source, string target, TranscoderType type, bool isTranscodeSoft)
        {
            _source = source;
            _target = target;
            _type = type;
            IsTranscodeSoft = isTranscodeSoft;
            _encodeParam = new FFmpegEncodeParam();
            StartPosition = -1;
            EndPosition = -1;
        }

        /// <summary>逐帧转码并把画面改为 width x height（两者都大于 0 时）</summary>
        public VideoTranscoder(string source, string target, TranscoderType type, int width, int height)
            : this(source, target, type, true)
        {
            _encodeParam.ModifyWidth = width;
            _encodeParam.ModifyHeight = height;
        }

        /// <summary>按 encodeParam 逐帧转码</summary>
        public VideoTranscoder(string source, string target, TranscoderType type, FFmpegEncodeParam encodeParam)
            : this(source, target, type, true)
        {
            _encodeParam = encodeParam;
        }

        public event ProgressChangedEventHandler ProgressChanged;

        /// <summary>转码结束（包括 Stop 之后）</summary>
        public event RunWorkerCompletedEventHandler Completed;

        public int StartPosition { get; set; }

        public int EndPosition { get; set; }

        public bool IsTranscodeSoft { get; private set; }

        public bool IsRunning
        {
            get
            {
                VideoTranscoding.VideoTranscoder soft = _transcoder as VideoTranscoding.VideoTranscoder;
                if (soft != null)
                    return soft.GetRunning();
                FileTranscoder file = _transcoder as FileTranscoder;
                return file != null && file.IsRunning;
            }
        }

        /// <summary>逐帧转码时每帧先交给它（Start 之前设置）</summary>
        public void SetFrameEncoder(FrameEncoder encoder)
        {
            _frameEncoder = encoder;
        }

        /// <summary>源文件打不开（SDK 转码时 SDK 不接受该文件或该类型）时返回 false</summary>
        public bool Start()
        {
            if (_transcoder == null)
            {
                if (IsTranscodeSoft)
                {
                    _transcoder = new VideoTranscoding.VideoTranscoder();
                }
                else
                {
                    FileTranscoder file = new FileTranscoder();
                    if (!file.PrepareSource(_source))
                        return false;
                    _transcoder = file;
                }
                _transcoder.SetCallback(OnProgressChanged, OnCompleted);
            }
            VideoTranscoding.VideoTranscoder frames = _transcoder as VideoTranscoding.VideoTranscoder;
            if (frames != null)
            {
                frames.SetEncodeParam(_encodeParam);
                frames.SetFrameEncoder(_frameEncoder);
            }
            _transcoder.SetPosition(StartPosition, EndPosition);
            return _transcoder.Start(_source, _target, _type);
        }

        public bool Pause(bool pause)
        {
            return _transcoder != null && _transcoder.Pause(pause);
        }

        /// <summary>停止转码（逐帧转码同时删除未完成的输出）</summary>
        public bool Stop()
        {
            return _transcoder != null && _transcoder.Stop();
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProgressChangedEventHandler handler = ProgressChanged;
            if (handler != null)
                handler(this, e);
        }

        private void OnCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            RunWorkerCompletedEventHandler handler = Completed;
            if (handler != null)
                handler(this, e);
        }

        public void Dispose()
        {
            IDisposable transcoder = _transcoder as IDisposable;
            if (transcoder != null)
                transcoder.Dispose();
        }
    }
}
