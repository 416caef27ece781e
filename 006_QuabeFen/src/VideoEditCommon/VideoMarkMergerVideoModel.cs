/*
 * View model that runs a mark-merging transcode. Start fills a shared VideoMarkFrameEncoder with
 * the marks, render parameters and sizes, builds a new VideoTranscoder that uses it, and starts
 * it. Progress events drive Percent for binding. The Completed handler disposes the transcoder
 * and, after a successful run that was not stopped, closes the window and launches the wizard
 * through its dispatcher.
 */
using System;
using System.ComponentModel;
using System.Data;
using Soft.VideoBase;

namespace VideoEditCommon
{
    public class VideoMarkMergerVideoModel : ViewModelBase, IVideoMarkMerger
    {
        /// <summary>
        /// One encoder is kept for the model's lifetime, so settings from an earlier Start remain
        /// unless a later Start overwrites them.
        /// </summary>
        private readonly VideoMarkFrameEncoder _markFrameEncoder;
        private VideoTranscoder _videoCoder;

        private string _sourceUrl;
        private string _trgartUrl;

        private readonly IWindow _window;

        private int _percent;
        private bool _isBreakUp;

        public string PercentMsg
        {
            get { return _percent + @"%"; }
        }

        public int Percent
        {
            get { return _percent; }
            set
            {
                // PercentMsg is derived from _percent, so both change notifications are raised; a
                // value of 42 shows as "42%".
                _percent = value;
                NotifyChange(@"Percent");
                NotifyChange(@"PercentMsg");
            }
        }

        public VideoMarkMergerVideoModel(IWindow window, DateTime date)
        {
            if (window == null)
            {
                throw new NoNullAllowedException(@"window等于null");
            }
            _window = window;

            // The date and the OSD offsets from Local are fixed into the encoder once, here.
            _markFrameEncoder = new VideoMarkFrameEncoder(date) {OsdHeight = Local.OsdHeight, OsdLeft = Local.OsdLeft};
        }

        /// <summary>
        /// This overload sets only the marks and render params. The frame rate and sizes keep the
        /// encoder's previous values, and no start or end position is given to the transcoder.
        /// </summary>
        public bool Start(string filePath, FrameMarkCollection collection, RenderParams renderParams, string outPath)
        {
            // The flag is cleared on each run so that a Stop from an earlier run cannot block this
            // run from closing the window.
            _isBreakUp = false;

            _sourceUrl = filePath;
            _trgartUrl = outPath;
            _markFrameEncoder.Collection = collection;
            _markFrameEncoder.RenderParams = renderParams;

            _videoCoder = new VideoTranscoder(_sourceUrl, _trgartUrl, TranscoderType.Normal, true);
            _videoCoder.SetFrameEncoder(_markFrameEncoder);

            // Each run subscribes on a new transcoder, so Completed can still fire for an older
            // one; the handler checks for that case.
            _videoCoder.ProgressChanged += VideoCoder_ProgressChanged;
            _videoCoder.Completed += VideoCoder_Completed;

            return _videoCoder.Start();
        }

        public bool Start(VideoMarkMergerEventArgs args)
        {
            _isBreakUp = false;

            _sourceUrl = args.SouceUrl;
            _trgartUrl = args.TargetUrl;

            // These property setters forward straight to the encoder.
            ControlHeight = args.ControlH;
            ControlWidth = args.ControlW;

            VideoHeight = args.VideoH;
            VideoWidth = args.VideoW;

            StartPosition = args.StartPosition;
            EndPosition = args.EndPosition;

            _markFrameEncoder.Frate = args.Frate;
            _markFrameEncoder.Collection = args.MarkCollection;
            _markFrameEncoder.RenderParams = args.RenderParams;

            _videoCoder = new VideoTranscoder(_sourceUrl, _trgartUrl, TranscoderType.Normal, true);

            // The positions come from args and are 0 unless the caller assigned them.
            _videoCoder.StartPosition = StartPosition;
            _videoCoder.EndPosition = EndPosition;

            _videoCoder.SetFrameEncoder(_markFrameEncoder);

            _videoCoder.ProgressChanged += VideoCoder_ProgressChanged;
            _videoCoder.Completed += VideoCoder_Completed;

            return _videoCoder.Start();
        }

        /// <summary>
        /// Raised both on normal end and after Stop, so the transcoder is always disposed; the
        /// bar ends at 100 unless the run failed.
        /// </summary>
        private void VideoCoder_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            var coder = sender as VideoTranscoder;
            // A Completed event from a transcoder that is no longer current only disposes that
            // transcoder and changes nothing else.
            if (coder != null && coder != _videoCoder)
            {
                coder.Dispose();
                return;
            }

            // A failed run leaves Percent at its last progress value.
            if (e.Error == null)
            {
                Percent = 100;
            }

            _videoCoder.Dispose();

            // A cancelled or failed run leaves the window open; only a finished run closes it and
            // starts the wizard.
            if (!_isBreakUp && e.Error == null)
            {
                // Closing the window and running the wizard are marshalled onto the window's
                // dispatcher.
                _window.Dispatcher.Invoke(new Action(delegate
                    {
                        _window.Close();

                        Wizard.Run();
                    }));
            }
        }

        private void VideoCoder_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Percent = e.ProgressPercentage;
        }

        public void Stop()
        {
            // Only a running transcoder is stopped and flagged; otherwise Stop does nothing.
            if (_videoCoder != null && _videoCoder.IsRunning)
            {
                _isBreakUp = true;
                _videoCoder.Stop();
            }
        }

        public int StartPosition { get; set; }

        public int EndPosition { get; set; }

        /// <summary>
        /// These are write-only pass-throughs to the encoder, so the width and height cannot be
        /// read back here.
        /// </summary>
        public int VideoWidth
        {
            set
            {
                _markFrameEncoder.VideoWidth = value;
            }
        }

        public int VideoHeight
        {
            set
            {
                _markFrameEncoder.VideoHeight = value;
            }
        }

        public int ControlHeight
        {
            get { return _markFrameEncoder.ControlHeight; }

            set { _markFrameEncoder.ControlHeight = value; }
        }

        public int ControlWidth
        {
            get { return _markFrameEncoder.ControlWidth; }
            set { _markFrameEncoder.ControlWidth = value; }
        }

        public int StartTime { get; set; }
        public int EndTime { get; set; }
    }
}
