namespace VideoEditCommon
{
    /// <summary>
    /// This pairs a text figure with the frame it belongs to and its figure style.
    /// </summary>
    class TempMarkTextInfo
    {
        int _frameNum;
        DTextF _dText;
        Soft.Drawings.FigureEnum _figureStyle;
        /// <summary>
        /// 帧编号
        /// </summary>
        public int FrameNum
        {
            get
            {
                return _frameNum;
            }
            set
            {
                _frameNum = value;
            }
        }
        /// <summary>
        /// 文字图形
        /// </summary>
        public DTextF DText
        {
            get
            {
                return _dText;
            }
            set
            {
                _dText = value;
            }
        }
        /// <summary>
        /// 文字图形样式
        /// </summary>
        public Soft.Drawings.FigureEnum FigureStyle
        {
            get
            {
                return _figureStyle;
            }
            set
            {
                _figureStyle = value;
            }
        }
    }
}
