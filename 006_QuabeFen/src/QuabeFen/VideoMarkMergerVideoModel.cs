/*
 * Runs a video transcode that passes each frame through a mark encoder and writes the result to a
 * target file, exposing progress as bindable properties. One encoder is created in the constructor
 * and reconfigured by each Start call, while each Start builds a new transcoder and attaches the
 * progress and completion handlers to it. Stop sets _isBreakUp before stopping the transcoder, so
 * the completion handler skips closing the window and running the wizard.
 */
using System;
using System.Windows.Threading;
using Soft.VideoBase;

namespace QuabeFen
{
    /// <summary>
    /// 视频编码
    /// </summary>
    class VideoMarkMergerVideoModel : ViewModelBase, IVideoMarkMerger
    {
        /// <summary>
        /// 视频变换接口实现
        /// </summary>
        private VideoMarkFrameEncoder _markFrameEncoder;
        /// <summary>
        /// 视频转码处理器
        /// </summary>
        private VideoTranscoder _videoCoder;
        /// <summary>
        /// 源文件地址
        /// </summary>
        private string _sourceUrl;
        /// <summary>
        /// 目标文件地址
        /// </summary>
        private string _trgartUrl;
        /// <summary>
        /// 视频剪辑窗口
        /// </summary>
        private IWindow _window;
        /// <summary>
        /// 进度
        /// </summary>
        private int _percent = 0;
        /// <summary>
        /// 控制是否中断转码
        /// </summary>
        private bool _isBreakUp;
        /// <summary>
        /// 进度百分比文本
        /// </summary>
        public string PercentMsg
        {
            // Built from the current _percent on every read, for example 42 gives "42%".
            get { return this._percent.ToString() + @"%"; }
        }

        /// <summary>
        /// 进度
        /// </summary>
        public int Percent
        {
            get
            {
                return this._percent;
            }
            set
            {
                this._percent = value;
                // PercentMsg has no setter of its own, so both names are notified here to keep the
                // text in step with the number.
                NotifyChange("Percent");
                NotifyChange("PercentMsg");
            }
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="window"></param>
        public VideoMarkMergerVideoModel(IWindow window)
        {
            if (window == null)
            {
                // A window is required because the completion handler later closes it through its
                // dispatcher.
                throw new System.Data.NoNullAllowedException("window");
            }
            _window = window;
            // This encoder lives for the whole object and is reused by every Start call. Only its
            // collection, render settings and sizes change between runs.
            this._markFrameEncoder = new VideoMarkFrameEncoder();
        }

        /// <summary>
        /// Unlike the args overload, this one sets no start or end position on the transcoder.
        /// </summary>
        public bool Start(string filePath, FrameMarkCollection collection, RenderParams renderParams, string outPath)
        {
            // Clears any earlier stop so that a finished run closes the window again.
            _isBreakUp = false;
            _sourceUrl = filePath;
            _trgartUrl = outPath;
            _markFrameEncoder.Collection = collection;
            _markFrameEncoder.RenderParams = renderParams;
            // Each run gets a fresh transcoder, and the handlers below are attached to that
            // instance only.
            _videoCoder = new VideoTranscoder(this._sourceUrl, this._trgartUrl);
            _videoCoder.SetFrameEncoder(_markFrameEncoder);
            _videoCoder.ProgressChanged += this.VideoCoder_ProgressChanged;
            _videoCoder.Completed += this.VideoCoder_Completed;
            // The transcoder's start result is passed back to the caller unchanged.
            bool result = this._videoCoder.Start();
            return result;
        }

        public bool Start(VideoMarkMergerEventArgs args)
        {
            _isBreakUp = false;
            _sourceUrl = args.SouceUrl;
            _trgartUrl = args.TargetUrl;
            // These setters pass the sizes on to the shared encoder, and the positions are kept
            // for the transcoder below.
            this.ControlHeight = args.ControlH;
            this.ControlWidth = args.ControlW;
            this.VideoHeight = args.VideoH;
            this.VideoWidth = args.VideoW;
            this.StartPosition = args.StartPosition;
            this.EndPosition = args.EndPosition;
            _markFrameEncoder.Collection = args.MarkCollection;
            _markFrameEncoder.RenderParams = args.RenderParams;
            this._videoCoder = new VideoTranscoder(this._sourceUrl, this._trgartUrl);
            // The clip range is copied onto the transcoder before it starts.
            this._videoCoder.StartPosition = this.StartPosition;
            this._videoCoder.EndPosition = this.EndPosition;
            this._videoCoder.SetFrameEncoder(this._markFrameEncoder);
            this._videoCoder.ProgressChanged += this.VideoCoder_ProgressChanged;
            this._videoCoder.Completed += this.VideoCoder_Completed;
            bool result = this._videoCoder.Start();
            return result;
        }


        /// <summary>
        /// 视频转码完成事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VideoCoder_Completed(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Progress is forced to 100 even when the run was stopped early.
            this.Percent = 100;
            this._videoCoder.Dispose();
            // When Stop caused the completion, the window stays open. Otherwise the close and the
            // wizard run on the window's dispatcher thread.
            if (!_isBreakUp)
                _window.Dispatcher.Invoke(new Action(() => { _window.Close(); Wizard.Run(); }));
        }
       
        /// <summary>
        /// 视频转码进度改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VideoCoder_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Forwards the reported percentage through the property so bound views are notified.
            this.Percent = e.ProgressPercentage;
        }
        
        /// <summary>
        /// 视频转码停止
        /// </summary>
        public void Stop()
        {
            //当视频正在转码则停止视频转码
            if (this._videoCoder != null && this._videoCoder.IsRunning)
            {
                // The flag is set before Stop so that the completion handler sees it.
                _isBreakUp = true;
                this._videoCoder.Stop();
            }
                 
        }

        /// <summary>
        /// 剪辑视频开始毫秒
        /// </summary>
        public int StartPosition
        {
            get;
            set;
        }
        /// <summary>
        /// 剪辑视频结束毫秒
        /// </summary>
        public int EndPosition
        {
            get;
            set;
        }

        /// <summary>
        /// 视频宽
        /// </summary>
        public int VideoWidth
        {
            // Write-only, and the value is stored only on the encoder.
            set { _markFrameEncoder.VideoWidth = value; }
        }
        /// <summary>
        /// 视频高
        /// </summary>
        public int VideoHeight
        {
            set { _markFrameEncoder.VideoHeight = value; }
           
        }
        /// <summary>
        /// 控件高
        /// </summary>
        public int ControlHeight
        {
            // Reads straight from the encoder, so it reflects the last value set by either Start
            // path.
            get { return this._markFrameEncoder.ControlHeight; }
            set { this._markFrameEncoder.ControlHeight = value; }
           
        }

        
        /// <summary>
        /// 控件宽
        /// </summary>
        public int ControlWidth
        {
            get { return this._markFrameEncoder.ControlWidth; }
            set { this._markFrameEncoder.ControlWidth = value; }
        }
    }
}
