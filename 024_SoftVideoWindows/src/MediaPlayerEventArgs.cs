using System;
using Soft.VideoBase;

namespace Soft.Video.Windows
{
    /// <summary>
    /// A player event of one display window, raised by MediaPlayerBase to its host.
    /// </summary>
    public class MediaPlayerEventArgs : EventArgs
    {
        public MediaPlayerEventArgs(IVideoPlayer player, int windowIndex, MediaDisplayWindow window = null)
        {
            Player = player;
            WindowIndex = windowIndex;
            Window = window;
        }

        public IVideoPlayer Player { get; private set; }

        public int WindowIndex { get; private set; }

        public MediaDisplayWindow Window { get; private set; }
    }
}
