using System;

namespace Soft.VideoBase
{
    /// <summary>视频打开事件参数（成功或失败）</summary>
    public class VideoOpenedEventArgs : EventArgs
    {
        public VideoOpenedEventArgs(string url, bool openSuccess, string videoType = "")
        {
            Url = url;
            OpenSuccess = openSuccess;
            VideoType = videoType;
        }

        public string Url { get; private set; }

        public bool OpenSuccess { get; set; }

        /// <summary>视频类型（VideoTypeSDK 名称）</summary>
        public string VideoType { get; private set; }

        /// <summary>解码器打开返回的代码</summary>
        public int Openresult { get; set; }

        /// <summary>窗口序号</summary>
        public int Index { get; set; }
    }

    /// <summary>视频开始播放事件参数</summary>
    public class VideoStartedEventArgs : EventArgs
    {
        public VideoStartedEventArgs(IVideoPlayer player, int index)
        {
            Player = player;
            Index = index;
        }

        public IVideoPlayer Player { get; private set; }

        public int Index { get; private set; }

        /// <summary>解码器 Start 的返回值</summary>
        public int StartedId { get; set; }
    }

    /// <summary>解码器读到视频信息事件参数：是否分段播放</summary>
    public class VideoIsSegementPlayEventArgs : EventArgs
    {
        public VideoIsSegementPlayEventArgs(bool segement)
        {
            Segement = segement;
        }

        public bool Segement { get; private set; }
    }

    public class VideoFeaturesChangedEventArgs : EventArgs
    {
        public VideoFeaturesChangedEventArgs(DecoderFeatures features)
        {
            Features = features;
        }

        public DecoderFeatures Features { get; private set; }
    }

    public class VideoPausedEventArgs : EventArgs
    {
        public VideoPausedEventArgs(VideoStatus status, bool isReverse)
        {
            Status = status;
            IsReverse = isReverse;
        }

        public VideoStatus Status { get; private set; }

        public bool IsReverse { get; private set; }
    }

    public class VideoResumedEventArgs : EventArgs
    {
        public VideoResumedEventArgs(VideoStatus status, bool isReverse)
        {
            Status = status;
            IsReverse = isReverse;
        }

        public VideoStatus Status { get; private set; }

        public bool IsReverse { get; private set; }
    }

    public class VideoPositionChangedEventArgs : EventArgs
    {
        public VideoPositionChangedEventArgs(int position)
        {
            Position = position;
        }

        /// <summary>播放到的帧号</summary>
        public int Position { get; private set; }
    }

    /// <summary>渲染器的帧事件参数</summary>
    public class FrameFeedbackEventArgs : EventArgs
    {
        public FrameFeedbackEventArgs(FrameData data)
        {
            Data = data;
        }

        /// <summary>正在渲染的帧（只在事件处理期间有效）</summary>
        public FrameData Data { get; private set; }
    }

    public class FrameDataEventArgs : FrameFeedbackEventArgs
    {
        public FrameDataEventArgs(FrameData data)
            : base(data)
        {
        }
    }

    public class FrameAspectRatioChangedEventArgs : EventArgs
    {
        public FrameAspectRatioChangedEventArgs(double aspectRatio)
        {
            AspectRatio = aspectRatio;
        }

        /// <summary>宽高比</summary>
        public double AspectRatio { get; private set; }
    }
}
