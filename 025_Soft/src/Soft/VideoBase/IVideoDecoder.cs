using System;
using Soft.SDK;

namespace Soft.VideoBase
{
    /// <summary>
    /// 视频解码器接口：VideoPlayer、FileDetailCapture 等通过它使用进程内（VideoDecoder）或进程外（VideoDecoderUseProcess）的解码器
    /// </summary>
    public interface IVideoDecoder : IDisposable
    {
        int AudioChannel { get; set; }

        int AudioSamplesPerSec { get; set; }

        int AudioSampleBitPer { get; set; }

        DecoderFeatures Features { get; }

        IMediaNetwork Network { get; }

        bool Open(string fileName);

        bool Open(string fileName, ref int result);

        bool Open(string fileName, ref int result, int hard, bool isAudio, object param);

        void Close();

        int Start();

        void Stop();

        void Pause(bool block);

        int SetPosition(int frameNum);

        int GetPosition();

        int GetFrameCount();

        float GetFrameRate();

        /// <summary>文件时长（秒）</summary>
        int GetFileTime();

        VideoTypeSDK GetVideoType();

        bool SetRealStream(bool isrReal);

        string GetPvgPlayCamera();

        bool IsNVS_JVSV2();

        void SetCallback(SnapedCallback snapBack, FrameDataDecodedCallback frameBack, DecodeCompletedCallback c);
    }

    /// <summary>
    /// 网络流对象（网络解码器提供）
    /// </summary>
    public interface IMediaNetwork
    {
    }
}
