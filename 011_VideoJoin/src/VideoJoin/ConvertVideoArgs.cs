/*
 * Mutable holder for one conversion job: source and target paths, start and end times, positions,
 * frame counts and frame rate. It is created either empty or with rate, start, end and source
 * path. It is passed to event handlers wrapped in ConvertVideoEventArgs. No value is checked or
 * derived here, so callers must keep times, positions and frame counts consistent.
 */
namespace VideoJoin
{
    public class ConvertVideoArgs
    {
        /// <summary>
        /// Frame rate defaults to 25; every other value stays zero or null until it is set.
        /// </summary>
        public ConvertVideoArgs()
        {
            _frameRate = 25f;
        }

        /// <summary>
        /// framerate is stored as a float and replaces the 25 default; pos becomes StartTime,
        /// endpos EndTime and url VideoPath, while positions, frame counts and TargetUrl stay zero
        /// or null.
        /// </summary>
        public ConvertVideoArgs(int framerate, int pos, int endpos, string url)
        {
            _frameRate = 25f;
            _frameRate = framerate;
            _startTime = pos;
            EndTime = endpos;
            _videoPath = url;
        }

        private int _totalSeconds;
        public int TotalSeconds
        {
            get { return _totalSeconds; }
            set { _totalSeconds = value; }
        }

        private int _totalFrame;
        public int TotalFrame
        {
            get { return _totalFrame; }
            set { _totalFrame = value; }
        }
        private int _curFrame;
        public int CurFrame
        {
            get { return _curFrame; }
            set { _curFrame = value; }
        }

        private float _frameRate;
        public float FrameRate
        {
            get { return _frameRate; }
            set { _frameRate = value; }
        }

        private string _videoPath;
        public string VideoPath
        {
            get { return _videoPath; }
            set { _videoPath = value; }
        }

        private int _startTime;
        public int StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        public int _endTime;
        public int EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        private int _startPosition;
        public int StartPosition
        {
            get { return _startPosition; }
            set { _startPosition = value; }
        }

        private int _endPosition;
        public int EndPosition
        {
            get { return _endPosition; }
            set { _endPosition = value; }
        }

        private string _targetUrl;
        public string TargetUrl
        {
            get { return _targetUrl; }
            set { _targetUrl = value; }
        }

    }
}
