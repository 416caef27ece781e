using Soft.SDK;

namespace Soft.VideoBase
{
    /// <summary>
    /// 逐帧转码的编码参数
    /// </summary>
    public class FFmpegEncodeParam
    {
        /// <summary>顺时针旋转角度（0、90、180、270）</summary>
        public int Angle { get; set; }

        /// <summary>输出方式（ROW、FILE 都由 MovFileWriter 写文件）</summary>
        public FFmpegEncoder.FFOutFileType FFOutType { get; set; }

        /// <summary>输出宽度，与 ModifyHeight 同时大于 0 时才改变画面大小</summary>
        public int ModifyWidth { get; set; }

        public int ModifyHeight { get; set; }

        /// <summary>码率（bit/s）或量化值，由 FfEncodeQuality 决定</summary>
        public int BitRateOrQuantificatio { get; set; }

        public FFmpegEncoder.FFEncodeQuality FfEncodeQuality { get; set; }
    }
}
