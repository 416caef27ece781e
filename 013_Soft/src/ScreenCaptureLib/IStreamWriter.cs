using System;
using System.Drawing;

namespace ScreenCaptureLib
{
    /// <summary>
    /// 视频流写入器接口
    /// </summary>
    public interface IStreamWriter : IDisposable
    {
        /// <summary>
        /// 视频编解码
        /// </summary>
        string Codec { get; }

        /// <summary>
        /// 帧频
        /// </summary>
        int FrameRate { get; }

        /// <summary>
        /// 视频宽
        /// </summary>
        int Width { get; }

        /// <summary>
        /// 视频高
        /// </summary>
        int Height { get; }

        /// <summary>
        /// 打开视频文件
        /// </summary>
        /// <param name="fileName">文件</param>
        bool Open(String fileName, int width, int height);

        /// <summary>
        /// 写入视频帧
        /// </summary>
        /// <param name="frameImage">视频帧</param>
        bool AddFrame(Bitmap frameImage);

        /// <summary>
        /// Declared apart from Dispose, which IDisposable also requires, so implementers must
        /// provide both.
        /// </summary>
        void Close();
    }
}
