/*
 * Holds one picture's path, its index, a list of FigurePaintInfo entries and a SampleInfoOperator,
 * each exposed through a plain get/set property. There is no validation and no change
 * notification.
 */
using Soft.Drawings;
using System.Collections.Generic;

namespace TalvaFen.Model
{
    public class PictureInfo
    {
        private List<FigurePaintInfo> _figureStructList;
        private SampleInfoOperator _sampleInfoOperator;
        private string _picturePath;
        private int _pictureIndex;
        public string PicturePath
        {
            get
            {
                return _picturePath;
            }
            set
            {
                _picturePath = value;
            }
        }
        public int PictureIndex
        {
            get
            {
                return _pictureIndex;
            }
            set
            {
                _pictureIndex = value;
            }
        }
        public List<FigurePaintInfo> FigureStructList
        {
            get
            {
                return this._figureStructList;
            }
            set
            {
                this._figureStructList = value;
            }
        }
        public SampleInfoOperator SampleInfoOperator
        {
            get
            {
                return this._sampleInfoOperator;
            }
            set
            {
                this._sampleInfoOperator = value;
            }
        }
        /// <summary>
        /// The constructor creates an empty list and a new SampleInfoOperator, so a fresh instance
        /// starts with neither one null. The setters still accept any value, including null, so
        /// code that replaces either one takes over that guarantee.
        /// </summary>
        public PictureInfo()
        {
            this._figureStructList = new List<FigurePaintInfo>();
            this._sampleInfoOperator = new SampleInfoOperator();
        }
    }
}
