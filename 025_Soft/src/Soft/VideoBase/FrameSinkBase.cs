using System;

namespace Soft.VideoBase
{
    /// <summary>
    /// 转码输出：VideoTranscoding.VideoTranscoder 通过它建立编码器、打开输出文件并写入帧（写入后帧归输出所有）
    /// </summary>
    internal interface FrameSinkBase : IDisposable
    {
        bool CreateEncoder();

        bool OpenOutput(string filePath, int videoWidth, int videoHeight, int chromaType, FFmpegEncodeParam encodeParam, int frameRate, int aSamplesPerSec, int aChannel, int eSampleBitPer);

        void WriteFrame(FrameData frame);
    }

    /// <summary>
    /// 不写任何文件的输出：收下的帧直接释放
    /// </summary>
    internal class NullFrameSink : FrameSinkBase
    {
        public bool CreateEncoder()
        {
            return true;
        }

        public bool OpenOutput(string filePath, int videoWidth, int videoHeight, int chromaType, FFmpegEncodeParam encodeParam, int frameRate, int aSamplesPerSec, int aChannel, int eSampleBitPer)
        {
            return true;
        }

        public void WriteFrame(FrameData frame)
        {
            if (frame != null)
                frame.Dispose();
        }

        public void Dispose()
        {
        }
    }
}
