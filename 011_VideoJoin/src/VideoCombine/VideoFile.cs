namespace VideoCombine
{
    /// <summary>
    /// 待合并的视频文件信息
    /// </summary>
    public class VideoFile
    {
        /// <summary>
        /// 文件大小（字节）
        /// </summary>
        public long VideoSize { get; set; }

        /// <summary>
        /// 分辨率，格式为 "宽*高"
        /// </summary>
        public string Resolution { get; set; }

        /// <summary>
        /// 文件全路径
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// 时长（秒）
        /// </summary>
        public int TimeLength { get; set; }

        /// <summary>
        /// 总帧数
        /// </summary>
        public int TotalFrame { get; set; }

        /// <summary>
        /// 帧率
        /// </summary>
        public int FrameRate { get; set; }

        /// <summary>
        /// 文件类型（扩展名）
        /// </summary>
        public string VType { get; set; }

        /// <summary>
        /// 截取的起始帧，-1 为不截取
        /// </summary>
        public int StartPosition { get; set; } = -1;

        /// <summary>
        /// 截取的结束帧，-1 为不截取
        /// </summary>
        public int EndPosition { get; set; } = -1;
    }
}
