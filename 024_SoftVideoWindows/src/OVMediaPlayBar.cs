using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Soft.Controls.UC;

namespace Soft.Video.Windows
{
    /// <summary>
    /// The play bar of OVMediaPlayer. Its controls come from the host: OVMediaPlayBarItemBuilder maps each control to an
    /// item type, and CreateItem wraps it in the item class of its kind.
    /// </summary>
    public abstract class OVMediaPlayBar : MediaPlayControlBase
    {
        /// <summary>
        /// The item for a control: a SkinButton becomes a button, a Label a label, a ColorSlider the position tracker, a
        /// MACTrackBar the speed bar; any other control gives null.
        /// </summary>
        protected internal virtual OVMediaPlayBarItem CreateItem(OVMediaPlayBarItemType type, Control control)
        {
            OVMediaPlayBarItem item;
            if (control is SkinButton)
                item = new OVMediaPlayBarButton((SkinButton)control);
            else if (control is Label)
                item = new OVMediaPlayBarLabel((Label)control);
            else if (control is ColorSlider)
                item = new OVMediaPlayBarPositionTracker((ColorSlider)control);
            else if (control is MACTrackBar)
                item = new OVMediaPlayBarSpeedBar((MACTrackBar)control);
            else
                return null;
            item.ItemType = type;
            item.Owner = this;
            return item;
        }
    }

    /// <summary>
    /// OVMediaPlayer's own play bar (OVMediaPlayer.PlayControls): the player's commands as IMediaPlayControls.
    /// </summary>
    internal class _OVMediaPlayBar : OVMediaPlayBar, IMediaPlayControls
    {
        private readonly OVMediaPlayer player;
        private SpeedType playSpeed = SpeedType.X;

        public _OVMediaPlayBar(OVMediaPlayer player)
        {
            this.player = player;
        }

        public event EventHandler<SelectedIntervalScrollEventArgs> SelectedLeftIntervalScroll;

        public event EventHandler<SelectedIntervalScrollEventArgs> SelectedRightIntervalScroll;

        public SpeedType PlaySpeed
        {
            get { return playSpeed; }
            set
            {
                playSpeed = value;
                player.SetPlaybackSpeed(value);
            }
        }

        /// <summary>Next and Previous move in a play list, which the host keeps: the player has none.</summary>
        public void Next()
        {
        }

        public void Previous()
        {
        }

        public void NextFrame()
        {
            player.NextFrame();
        }

        public void PreviousFrame()
        {
            player.PrevFrame();
        }

        public void Pause()
        {
            player.Pause();
        }

        public void PauseAll()
        {
            player.PauseAll();
        }

        public void Play()
        {
            player.Play();
        }

        public void PlayMedia(IEnumerable<string> sourceURLS)
        {
            player.OpenPlay(sourceURLS);
        }

        public void PlayMedia(string sourceURL)
        {
            player.OpenPlay(sourceURL);
        }

        public void PlayMedia(IEnumerable<string> sourceURLS, int windowIndex)
        {
            player.OpenPlay(sourceURLS, windowIndex);
        }

        public bool SegmentPlayMedia(string sourceURL)
        {
            return player.OpenSegmentPlay(sourceURL);
        }

        public void ReversePlay()
        {
            player.ReversePlay();
        }

        public void Stop()
        {
            player.Stop();
        }

        public void Stop(string url)
        {
            player.Stop(url);
        }

        public void StopAll()
        {
            player.StopAll();
        }

        public void StopAllClear()
        {
            player.StopAllClear();
        }

        public void SetPostion(int postion)
        {
            player.Provider.Position = postion;
        }
    }
}
