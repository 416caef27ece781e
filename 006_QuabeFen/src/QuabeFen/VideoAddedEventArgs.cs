/*
 * Event data that carries the full paths of videos that were added; the sequence passed in is
 * stored and returned by reference.
 */
using System;
using System.Collections.Generic;

namespace QuabeFen
{
    /// <summary>
    /// 视频添加后的事件
    /// </summary>
    public class VideoAddedEventArgs : EventArgs
    {
        private IEnumerable<string> _videoList;//视频的完整路径

        public IEnumerable<string> VideoList
        {
            get
            {
                return _videoList; 
            }
        }

        public VideoAddedEventArgs(IEnumerable<string> mediaUrls)
        {
            _videoList = mediaUrls;
        }
    }
}
