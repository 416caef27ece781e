/*
 * Describes one display window of a player by its index and owning player. Both can be set only
 * from inside the assembly.
 */
namespace Soft.Video.Windows {

    public class OVMediaPlayWindow {
        private bool selected;
        private OVMediaPlayer mediaPlayer;
        private int index;

        /// <summary>
        /// The internal constructor means only code in this assembly can create windows.
        /// </summary>
        internal OVMediaPlayWindow() {
        }

        public int Index {
            get {
                return this.index;
            }
            internal set {
                this.index = value;
            }
        }

        public Soft.Video.Windows.MediaItem Media {
            get {
                return null;
            }
        }

        public OVMediaPlayer MediaPlayer {
            get {
                return this.mediaPlayer;
            }
            internal set {
                this.mediaPlayer = value;
            }
        }
    }
}
