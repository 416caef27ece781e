namespace VideoEditCommon
{
    /// <summary>
    /// 片段类
    /// </summary>
    public class Fragment
    {
              /// <summary>
        /// 起始坐标
        /// </summary>
        public int Start { get; set; }

        /// <summary>
        /// 终止坐标
        /// </summary>
        public int End { get; set; }

        /// <summary>
        /// 长度
        /// </summary>
        public int Length
        {
            // Length is End minus Start and is not checked, so it is negative when End is before
            // Start.
            get { return End - Start; }
        }
    }
}
