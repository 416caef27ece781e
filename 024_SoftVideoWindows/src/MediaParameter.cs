/*
 * A Form base for media settings dialogs that holds the MediaPlayerBase it edits and offers an
 * empty Init hook for render parameters.
 */
using System.Windows.Forms;

namespace Soft.Video.Windows
{
    public class MediaParameter : Form, IMediaParameter
    {
        internal MediaPlayerBase mediaPlayer;

        public MediaPlayerBase MediaPlayer
        {
            get { return mediaPlayer; }
            set { mediaPlayer = value; }
        }

        public virtual void Init(Soft.VideoBase.RenderParams renderParams)
        {
        }
        /// <summary>
        /// The explicit interface members forward to the Form's own ShowDialog and Close, so
        /// callers that hold only IMediaParameter can open and close the dialog.
        /// </summary>
        DialogResult IMediaParameter.ShowDialog()=>ShowDialog();
        void IMediaParameter.Close()=>Close();
    }
}
