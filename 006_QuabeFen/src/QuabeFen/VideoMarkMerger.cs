/*
 * Produces a marked copy of a video by transcoding it to FLV through a frame encoder that holds a
 * FrameMarkCollection and RenderParams. Progress is exposed through the bindable Percent and
 * PercentMsg properties. Callers set ControlWidth and ControlHeight, then call Start, and may call
 * Stop while it runs.
 */
using System;
using Soft.VideoBase;
using Soft.Drawings;

namespace QuabeFen
{
    class VideoMarkMerger : ViewModelBase, IVideoMarkMerger
    {
        #region 

        /// <summary>
        /// Created once and reused by every Start, so the control size and the last collection and
        /// render parameters carry over between runs.
        /// </summary>
        private VideoMarkFrameEncoder _markFrameEncoder = null;
        private VideoTranscoder _videoCoder = null;
        private string _sourceUrl;
        private string _trgartUrl;
        private int _percent;

        #endregion

        #region 

        public string PercentMsg
        {
            get { return this._percent + "%"; }
        }

        public int Percent
        {
            get { return _percent; }
            set 
            {
                _percent = value;
                // PercentMsg is derived from _percent, so both names are raised; for example, 42
                // shows as 42%.
                NotifyChange("Percent");
                NotifyChange("PercentMsg");
            }
        }
        #endregion

        #region 
        public VideoMarkMerger()
        {
            _markFrameEncoder = new VideoMarkFrameEncoder();
        }

        public bool Start(string filePath, FrameMarkCollection collection, RenderParams renderParams, string outPath)
        {
            _sourceUrl = filePath;
            _trgartUrl = outPath;

            _markFrameEncoder.Collection = collection;
            _markFrameEncoder.RenderParams = renderParams;

            // A new transcoder is made for each Start from the stored source and target paths,
            // with output type Flv.
            _videoCoder = new VideoTranscoder(_sourceUrl, _trgartUrl, TranscoderType.Flv, true);
            _videoCoder.SetFrameEncoder(_markFrameEncoder);
            _videoCoder.ProgressChanged += VideoCoder_ProgressChanged;
            _videoCoder.Completed += VideoCoder_Completed;

            // Returns the transcoder's start result, and progress then arrives through the two
            // event handlers.
            bool result = _videoCoder.Start();
            return result;
        }

        private void VideoCoder_Completed(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Completion forces 100 so the display ends full even if the last progress report was
            // lower.
            Percent = 100;
        }

        private void VideoCoder_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            Percent = e.ProgressPercentage;
        }

        public void Stop()
        {
            // The null check covers Stop being called before any Start.
            if (_videoCoder != null)
            {
                _videoCoder.Stop();
            }
        }

        #endregion



        public int ControlHeight
        {
            get
            {
                return _markFrameEncoder.ControlHeight;
            }
            set
            {
                _markFrameEncoder.ControlHeight = value;
            }
        }

        public int ControlWidth
        {
            get
            {
                return _markFrameEncoder.ControlWidth;
            }
            set
            {
                _markFrameEncoder.ControlWidth = value;
            }
        }




        /// <summary>
        /// Any get or set of StartTime or EndTime throws NotSupportedException, so code working
        /// through IVideoMarkMerger must not use them with this class.
        /// </summary>
        public int StartTime
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public int EndTime
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }
    }
}
