/*
 * View-model row for one imported video. It holds display text for name, folder, full path,
 * duration, resolution, size, extension and decode type. It also holds the list number, the
 * selection flag and a VideoJoinBackData carrying the data used for joining. Only IndexNum and
 * IsSelected raise change notifications through NotifyChange. A binding to any other property
 * shows the value read at bind time and does not update when it changes later.
 */
namespace VideoJoin
{
    public class VideoFile:ViewModelBase
    {
        #region 视频文件详细信息

        /// <summary>
        /// Backing field of IsSelected; every set raises a notification, even when the value has
        /// not changed.
        /// </summary>
        private bool _isSelected;
        private string _fileName;

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        private string _filePath;

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        private string _fullName;

        public string FullName
        {
            get { return _fullName; }
            set { _fullName = value; }
        }
        private string _timeLength;

        public string TimeLength
        {
            get { return _timeLength; }
            set { _timeLength = value; }
        }
        private string _resolution;

        public string Resolution
        {
            get { return _resolution; }
            set { _resolution = value; }
        }
        private string _videoSize;

        public string VideoSize
        {
            get { return _videoSize; }
            set { _videoSize = value; }
        }
        private string _vType;

        public string VType
        {
            get { return _vType; }
            set { _vType = value; }
        }
        private string _decodeType;

        public string DecodeType
        {
            get { return _decodeType; }
            set { _decodeType = value; }
        }
        /// <summary>
        /// Position in the list; GetVideoInfoWindow sets it to the list count plus one, and the
        /// constructor defaults it to 1.
        /// </summary>
        private int _indexNum;
        public int IndexNum
        {
            get { return _indexNum; }
            set
            {
                _indexNum = value;
                // Notifies on each assignment so a bound number column can be renumbered in place.
                NotifyChange("IndexNum");
            }
        }

        /// <summary>
        /// Created in the constructor, so callers can set its members without a null check.
        /// </summary>
        private VideoJoinBackData _joinData;
        /// <summary>
        /// 合成视频数据
        /// </summary>
        public VideoJoinBackData JoinData
        {
            get { return _joinData; }
            set { _joinData = value; }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                // Lets a bound check box and the model stay in step.
                NotifyChange("IsSelected");
            }
        }
        #endregion

        public VideoFile()
        {
            // Starts at 1 so a row that is never numbered still shows a valid index.
            _indexNum = 1;
            // The join data always exists from construction; GetVideoInfoWindow fills in its
            // VideoPath, ImageUri and IndexNum.
            _joinData = new VideoJoinBackData();
        }
    }
}
