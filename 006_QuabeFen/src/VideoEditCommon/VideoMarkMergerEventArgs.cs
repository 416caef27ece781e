/*
 * Bundles what a mark merge needs: the source and target paths, the mark collection, the size of
 * the control the marks were drawn in, the video size, render parameters, a frame rate, and
 * optional start and end positions. Construction checks the paths and the collection. The video
 * size, the positions and the frame rate stay writable afterwards.
 */
using System;
using System.Data;
using System.Windows;
using Rect = System.Drawing.RectangleF;

using Soft.VideoBase;

namespace VideoEditCommon
{
    public class VideoMarkMergerEventArgs : EventArgs
    {
        #region 字段

        private readonly string _souceUrl;
        private readonly string _targetUrl;
        private readonly FrameMarkCollection _markCollection;
        private readonly int _controlW;
        private readonly int _controlH;
        private readonly RenderParams _renderParams;

        private int _videoW;
        private int _videH;

        //每秒的帧数
        private float _frate;

        #endregion

        #region 构造函数

        public VideoMarkMergerEventArgs(string sourceUrl, string targetUrl, int videoW, int videoH, int controlW, int controlH, FrameMarkCollection collection, RenderParams renderParams)
        {
            #region 参数初始化

            // These defaults are always overwritten by videoW and videoH below. Only the frame
            // rate default of 25 lasts, and only with the eight-argument constructor.
            _videoW = 352;
            _videH = 288;

            _frate = 25;

            #endregion
            // Empty paths are rejected as well as null ones, with NoNullAllowedException, before
            // any argument is stored.
            if (string.IsNullOrEmpty(sourceUrl) || string.IsNullOrEmpty(targetUrl))
            {
                throw new NoNullAllowedException("souceUrl/targetUrl等于NULL");
            }

            if (collection == null)
            {
                throw new NoNullAllowedException("collection等于null");
            }

            _souceUrl = sourceUrl;
            _targetUrl = targetUrl;

            _markCollection = collection;

            _controlW = controlW;
            _controlH = controlH;
            // The control size and render params are stored without checks, so renderParams may be
            // null.
            _renderParams = renderParams;
            _videH = videoH;
            _videoW = videoW;
        }

        /// <summary>
        /// Chains to the main constructor, so validation runs first, and then replaces the default
        /// rate of 25 with frate.
        /// </summary>
        public VideoMarkMergerEventArgs(string sourceUrl, string targetUrl, int videoW, int videoH, int controlW, int controlH, FrameMarkCollection collection, RenderParams renderParams, float frate)
            : this(sourceUrl, targetUrl, videoW, videoH, controlW, controlH, collection, renderParams)
        {
            _frate = frate;
        }

        #endregion

        #region  属性

        public string SouceUrl
        {
            get { return _souceUrl; }
        }

        public string TargetUrl
        {
            get { return _targetUrl; }
        }

        public FrameMarkCollection MarkCollection
        {
            get { return _markCollection; }
        }

        public int ControlW
        {
            get { return _controlW; }
        }

        public int ControlH
        {
            get { return _controlH; }
        }

        public RenderParams RenderParams
        {
            get { return _renderParams; }
        }

        public int VideoW
        {
            get { return _videoW; }
            set
            {
                _videoW = value;
            }
        }

        public int VideoH
        {
            get { return _videH; }
            set
            {
                _videH = value;
            }
        }

        /// <summary>
        /// Neither constructor sets these, so both are 0 until the caller assigns them.
        /// </summary>
        public int StartPosition { get; set; }
        public int EndPosition { get; set; }

        public float Frate
        {
            get { return _frate; }
            set { _frate = value; }
        }

        #endregion
    }
}
