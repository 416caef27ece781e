/*
 * Bindable data for one clip in the join list: thumbnail, file path, selection state, height limit
 * and position number. Every setter except VideoPath raises change notification through
 * NotifyChange, so a changed VideoPath does not refresh bindings.
 */
using System;

namespace VideoJoin
{
    public class VideoJoinBackData : ViewModelBase
    {
        private Uri _imageUri;
        public Uri ImageUri
        {
            get { return _imageUri; }
            set
            {
                _imageUri = value;
                NotifyChange("ImageUri");
            }
        }
        private string _videoPath;
        public string VideoPath
        {
            get { return _videoPath; }
            set { _videoPath = value; }
        }
        private bool _isSelected;
         
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyChange("IsSelected");
            }
        }

        private int _maxHeight;

        public int MaxHeight
        {
            get { return _maxHeight; }
            set
            {
                _maxHeight = value;
                NotifyChange("MaxHeight");
            }
        }

        private int _indexNum;
        public int IndexNum
        {
            get { return _indexNum; }
            set
            {
                _indexNum = value;
                // The tooltip is rebuilt from MainWindow.NumStr plus the number, so position 3
                // gives NumStr followed by "3".
                IndexToolTip = MainWindow.NumStr + _indexNum.ToString();
                NotifyChange("IndexNum");
            }
        }

        private string _indexToolTip;
        public string IndexToolTip
        {
            get { return _indexToolTip; }
            set
            {
                _indexToolTip = value;
                NotifyChange("IndexToolTip");
            }
        }


        public VideoJoinBackData()
        {
            // Sets the field directly, so IndexToolTip stays null until IndexNum is assigned
            // through its setter.
            _indexNum = 1;
        }
    }
}
