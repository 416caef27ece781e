using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace VideoCombine
{
    /// <summary>
    /// 合成视频信息
    /// </summary>
    public class SynthesisVideo
    {
        /// <summary>
        /// 海康视频帧头。Only the fields the join reads are named; byte 4 (the low byte of the frame number) tells odd
        /// from even frames, and the 24 bytes are what the join carries over between buffers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct HIKFrameHead
        {
            public uint tag;
            public uint frameNumber;
            public uint timeStamp;
            public ushort width;
            public ushort height;
            public uint dataLenght;
            private uint reserved;
        }

        /// <summary>
        /// 两段海康视频之间写入的填充帧：一个帧头（tag 1，无数据），写入前填上帧号、时间戳和画面大小
        /// </summary>
        public static readonly byte[] AppendData = BuildAppendData();

        private static byte[] BuildAppendData()
        {
            var data = new byte[Marshal.SizeOf(typeof(HIKFrameHead))];
            data[0] = 1;
            return data;
        }

        public int Width_Max { get; set; }
        public int Height_Max { get; set; }
        /// <summary>
        /// 待合并的文件名
        /// </summary>
        public List<string> FileName { get; set; }
        public int TotalFrame { get; set; }
        public int FrameRate { get; set; }
        public JoinTypeEnum JoinType { get; set; }
        /// <summary>
        /// 第一个文件的分辨率 "宽*高"
        /// </summary>
        public string Resolution { get; set; }
        /// <summary>
        /// 总时长（秒）
        /// </summary>
        public int VideoTime { get; set; }
        public string VideoType { get; set; }
        public string TempFile { get; set; }
        public string OutFile { get; set; }
        public List<VideoFile> VideoFileList { get; set; }

        // 海康合并：每个文件的主帧画面大小和帧号、时间戳的增量（按文件顺序）
        internal readonly List<ushort> _frameWidthFlag = new List<ushort>();
        internal readonly List<ushort> _frameHeightFlag = new List<ushort>();
        internal readonly List<int> _addFrameNumOdd = new List<int>();
        internal readonly List<int> _addFrameNumEven = new List<int>();
        internal readonly List<int> _addTimeStampOdd = new List<int>();
        internal readonly List<int> _addTimeStampEven = new List<int>();
    }
}
