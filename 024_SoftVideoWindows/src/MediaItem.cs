using Soft.VideoBase;

namespace Soft.Video.Windows
{
    /// <summary>
    /// The media of one display window as the player events report it (OVMediaPlayer keeps one per window).
    /// </summary>
    public class MediaItem
    {
        public MediaItem(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }

        /// <summary>Played as a segment (multi-camera) file.</summary>
        public bool IsSegementPlay { get; set; }

        public int FrameCount { get; set; }

        public float FrameRate { get; set; }

        public DecoderFeatures Features { get; set; }

        /// <summary>The last frame played.</summary>
        public int Postion { get; set; }
    }
}
