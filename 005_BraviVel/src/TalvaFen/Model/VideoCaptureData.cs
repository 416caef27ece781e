/*
 * Wraps a PictureInfo with per-item display state: an image URI, a selection flag and a maximum
 * width. The setters for those three values report each change through the base class's
 * NotifyChange.
 */
using System;

namespace TalvaFen.Model
{
    public class VideoCaptureData : ViewModelBase
    {
        private Uri _imageUri;
        private PictureInfo _pictureInfo;
        private bool _isSelected;
        private int _maxWidth;
        public Uri ImageUri
        {
            get
            {
                return this._imageUri;
            }
            set
            {
                this._imageUri = value;
                // The property name is passed as a literal string, so renaming the property means
                // updating this string too.
                base.NotifyChange("ImageUri");
            }
        }

        public PictureInfo PictureInfoProp
        {
            get
            {
                return this._pictureInfo;
            }
            set
            {
                // Unlike the other setters, replacing the PictureInfo raises no notification, so
                // observers of this object are not told.
                this._pictureInfo = value;
            }
        }

        public bool IsSelected
        {
            get
            {
                return this._isSelected;
            }
            set
            {
                this._isSelected = value;
                base.NotifyChange("IsSelected");
            }
        }

        public int MaxWidth
        {
            get
            {
                return this._maxWidth;
            }
            set
            {
                this._maxWidth = value;
                base.NotifyChange("MaxWidth");
            }
        }
    }
}
