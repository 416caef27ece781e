using System.Drawing;

namespace Soft.VideoBase
{
    /// <summary>
    /// FileDetailCapture 读到的文件信息
    /// </summary>
    public class FileDetailCaptured
    {
        /// <summary>时长（秒）</summary>
        public int TotalSecond { get; set; }

        public int TotalFrame { get; set; }

        public float FrameRate { get; set; }

        public Size ImageSize { get; set; }

        /// <summary>第一帧图像（只在要求时抓取）</summary>
        public Bitmap FirstFrame { get; set; }
    }

    /// <summary>
    /// FirstFrameCapturer.GetVideoInfo 的结果
    /// </summary>
    public class VideoInfo
    {
        public Bitmap BackBmp { get; set; }

        public float FrameRate { get; set; }

        public int FrameCount { get; set; }
    }
}
