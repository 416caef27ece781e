/*
 * Holds the data for a media status change: the player, the media item, the window index and the
 * new state. All four are set once in the constructor and exposed through read-only properties.
 */
namespace Soft.Video.Windows
{
    using System;
    using Soft.VideoBase;

    public class OVMediaStatusChangedEventArgs : EventArgs
    {
        private MediaItem  _media;
        private IVideoPlayer   _player;
        private MediaPlayState _status;
        private int _index;

        #region ctor

        public OVMediaStatusChangedEventArgs(IVideoPlayer player, MediaItem media, int index, MediaPlayState state)
        {
            _player = player;
            _media = media;
            _index = index;
            _status = state;
        }

        #endregion ctor

        #region proper

        /// <summary>
        /// This is the display window index; the player's window-change handler fills it from
        /// e.WindowIndex.
        /// </summary>
        public int Index
        {
            get { return _index; }
        }

        public MediaItem Media
        {
            get { return _media; }
        }

        public IVideoPlayer Player
        {
            get { return _player; }
        }

        public MediaPlayState Status
        {
            get { return _status; }
        }

        #endregion proper
    }
}
