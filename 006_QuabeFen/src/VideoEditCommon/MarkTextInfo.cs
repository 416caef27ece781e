namespace VideoEditCommon
{
    /// <summary>
    /// A marked span from StartFrame to EndFrame, with a DTextF at each end. Nothing here requires
    /// StartFrame &lt;= EndFrame.
    /// </summary>
    class MarkTextInfo
    {
        private int _startFrame;
        private int _endFrame;
        private DTextF _startDText;
        private DTextF _endDText;

        public int StartFrame
        {
            get { return _startFrame; }
            set { _startFrame = value; }
        }

        public int EndFrame
        {
            get { return _endFrame; }
            set { _endFrame = value; }
        }

        public DTextF StartDText
        {
            get { return _startDText; }
            set { _startDText = value; }
        }

        public DTextF EndDText
        {
            get { return _endDText; }
            set { _endDText = value; }
        }
    }
}
