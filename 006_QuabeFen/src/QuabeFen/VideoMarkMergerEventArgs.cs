/*
 * Event data for merging key-frame marks from a source video into a target video. It carries both
 * video paths, the mark collection, the player's display size, the real video size and the render
 * settings. The constructor rejects missing paths or marks and stores everything else as given.
 * After construction, only the video size and the start and end positions can be changed.
 */
using System;
using Soft.VideoBase;
using System.Data;

namespace QuabeFen
{
    /// <summary>
    /// 合并视频关键帧操作的参数
    /// </summary>
    public class VideoMarkMergerEventArgs : EventArgs
    {
        private string _souceUrl;//源视频
        private string _targetUrl;//目标视频
        private FrameMarkCollection _markCollection;//关键帧集合
        private int _controlW;//视频播放器的宽度  （拖动关键帧到时间轴上的有效范围）
        private int _controlH;//视频播放器的高度（拖动关键帧到时间轴上的有效范围）
        private RenderParams _renderParams;//目前设定的输出图片大小,格式等
        /// <summary>
        /// The 352 by 288 defaults never survive construction, because the only constructor always
        /// overwrites both fields.
        /// </summary>
        private int _videoW = 352;//召回结果的视频宽度，可能和源视频的宽度不一致
        private int _videH = 288;//召回结果的视频高度，可能和源视频的宽度不一致
        /// <summary>
        /// Start and end positions stay 0 unless a caller sets them after construction.
        /// </summary>
        private int _startPosition;//更新局部衣服的开始位置
        private int _endPosition;//更新局部衣服的结束位置

        /// <summary>
        /// 合并视频关键帧操作事件
        /// </summary>
        /// <param name="sourceUrl">源视频</param>
        /// <param name="targetUrl">目标视频</param>
        /// <param name="videoW">视频的真实宽度（用于召回）</param>
        /// <param name="videoH">视频的真实高度（用于召回）</param>
        /// <param name="controlW">视频播放器的宽度  （传入前必须确保有值）</param>
        /// <param name="controlH">视频播放器的高度（传入前必须确保有值）</param>
        /// <param name="collection">关键帧集合</param>
        /// <param name="renderParams">目前设定的输出图片大小,格式等</param>
        public VideoMarkMergerEventArgs(string sourceUrl, string targetUrl, int videoW, int videoH, int controlW, int controlH, FrameMarkCollection collection, RenderParams renderParams)
        {
            // A null or empty path for either video throws NoNullAllowedException, so both URLs
            // are non-empty once construction succeeds.
            if (String.IsNullOrEmpty(sourceUrl) || String.IsNullOrEmpty(targetUrl))
            {
                throw new NoNullAllowedException("Source Url and Target Url can't be null");
            }

            // A null mark collection also throws. The control sizes and renderParams are stored
            // without any check, so a zero width or null render settings pass through unchanged.
            if (collection == null)
            {
                throw new NoNullAllowedException("Mark Collection can");
            }

            _souceUrl = sourceUrl;
            _targetUrl = targetUrl;
            _markCollection = collection;
            _controlW = controlW;
            _controlH = controlH;
            _renderParams = renderParams;
            _videH = videoH;
            _videoW = videoW;
        }
        public string SouceUrl
        {
            get
            {
                return _souceUrl;
            }
        }
        public string TargetUrl
        {
            get
            {
                return _targetUrl;
            }
        }
        public FrameMarkCollection MarkCollection
        {
            get
            {
                return _markCollection;
            }
        }
        public int ControlW
        {
            get
            {
                return _controlW;
            }
        }
        public int ControlH
        {
            get
            {
                return _controlH;
            }
        }
        public RenderParams RenderParams
        {
            get
            {
                return _renderParams;
            }
        }
        /// <summary>
        /// Unlike the paths and marks, the real video size can be replaced after the event args are
        /// built.
        /// </summary>
        public int VideoW
        {
            get
            {
                return _videoW;
            }
            set 
            {
                _videoW = value;
            }
        }
        public int VideoH
        {
            get
            {
                return _videH;
            }
            set 
            {
                _videH = value;
            }
        }
        public int StartPosition
        {
            get { return _startPosition;}
            set { _startPosition = value; }
        }
        public int EndPosition
        {
            get { return _endPosition; }
            set { _endPosition = value; }
            
        }
    }
}
