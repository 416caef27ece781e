/*
 * Event data that carries the media paths of added videos and exposes them unchanged through
 * VideoList.
 */
using System;
using System.Collections.Generic;

namespace VideoEditCommon
{
    /// <summary>
    /// 视频增加事件的参数
    /// </summary>
    public class VideoAddedEventArgs : EventArgs
    {
        #region 字段

        //视频列表
        private readonly IEnumerable<string> _videoList;

        #endregion

        #region 属性

        //视频文件列表
        public IEnumerable<string> VideoList
        {
            get { return _videoList; }
        }

        #endregion

        #region 公开方法

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="mediaUrls"></param>
        public VideoAddedEventArgs(IEnumerable<string> mediaUrls)
        {
            // The sequence is stored as given and not copied, so a lazy sequence runs again each
            // time a reader enumerates VideoList.
            _videoList = mediaUrls;
        }

        #endregion
    }
}
