/*
 * Carries the paths from a drop onto the video area, plus whether they came from a file-system
 * drop; VideoDisplay raises it through its VideoAdded event.
 */
namespace VideoJoin
{
    using System;
    using System.Collections.Generic;

    public class VideoAddedEventArgs : EventArgs
    {
        private readonly IEnumerable<string> _videoList;
        private readonly bool _isfileDrop;

        public IEnumerable<string> VideoList
        {
            get
            {
                return _videoList;
            }
        }

        public bool IsfileDrop
        {
            get
            {
                return _isfileDrop;
            }
        }

        /// <summary>
        /// The sequence is stored as given; after an unrecognized drop it is null.
        /// </summary>
        public VideoAddedEventArgs(IEnumerable<string> mediaUrls, bool isfile)
        {
            _videoList = mediaUrls;
            _isfileDrop = isfile;
        }
    }
}
