using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Soft.Controls.UC;
using Soft.VideoBase;

namespace Soft.Video.Windows
{
    /// <summary>
    /// The play bar of OVMediaPlayer. Its controls come from the host: OVMediaPlayBarItemBuilder maps each control to an
    /// item type, CreateItem wraps it in the item class of its kind, and the host hands the built items to Items.
    /// </summary>
    public abstract class OVMediaPlayBar : MediaPlayControlBase
    {
        private OVMediaPlayBarItemCollection items;

        /// <summary>Raised when the control of an item is clicked, with that item.</summary>
        public event OVMediaPlayBarItemClickedEventHandler ItemClicked;

        /// <summary>The items the host built (OVMediaPlayBarItemBuilder.Build); none until it sets them.</summary>
        public OVMediaPlayBarItemCollection Items
        {
            get { return items ?? (items = new OVMediaPlayBarItemCollection(this)); }
            set { items = value; }
        }

        protected virtual void OnItemClicked(OVMediaPlayBarItemClickedEventArgs e)
        {
            if (ItemClicked != null)
                ItemClicked(this, e);
        }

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
            item.Click += (sender, e) => OnItemClicked(new OVMediaPlayBarItemClickedEventArgs((OVMediaPlayBarItem)sender));
            return item;
        }
    }

    /// <summary>
    /// OVMediaPlayer's own play bar (OVMediaPlayer.PlayControls): the player's commands as IMediaPlayControls. Of the
    /// host's items, the play and pause buttons play and pause (each enabled while it can act; until a status comes, as
    /// when not playing: a file that never opens sends none), the position tracker follows the selected window and seeks
    /// where it is let go, and the speed bar's value is the SpeedType played; other items only raise ItemClicked.
    /// </summary>
    internal class _OVMediaPlayBar : OVMediaPlayBar, IMediaPlayControls
    {
        private readonly OVMediaPlayer player;
        private SpeedType playSpeed = SpeedType.X;

        public _OVMediaPlayBar(OVMediaPlayer player)
        {
            this.player = player;
        }

        protected internal override OVMediaPlayBarItem CreateItem(OVMediaPlayBarItemType type, Control control)
        {
            OVMediaPlayBarItem item = base.CreateItem(type, control);
            if (item is OVMediaPlayBarPositionTracker)
                control.MouseUp += (sender, e) => SetPostion(((ColorSlider)control).Value);
            else if (item is OVMediaPlayBarSpeedBar)
                ((MACTrackBar)control).ValueChanged += (sender, value) => PlaySpeed = (SpeedType)(int)value;
            else if (item != null)
                ShowPlaying(item, false);
            return item;
        }

        /// <summary>Enables the play button while not playing and the pause button while playing.</summary>
        private static void ShowPlaying(OVMediaPlayBarItem item, bool playing)
        {
            if (item.ItemType == OVMediaPlayBarItemType.ButtonPlay)
                item.Enabled = !playing;
            else if (item.ItemType == OVMediaPlayBarItemType.ButtonPause)
                item.Enabled = playing;
        }

        protected override void OnItemClicked(OVMediaPlayBarItemClickedEventArgs e)
        {
            if (e.ClickedItem.ItemType == OVMediaPlayBarItemType.ButtonPlay)
                Play();
            else if (e.ClickedItem.ItemType == OVMediaPlayBarItemType.ButtonPause)
                Pause();
            base.OnItemClicked(e);
        }

        /// <summary>Sent from the decoder threads; the items are updated on the bar's thread.</summary>
        public override void OnMediaStatusChanged(OVMediaStatusChangedEventArgs args)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<OVMediaStatusChangedEventArgs>(OnMediaStatusChanged), args);
                return;
            }
            bool playing = args.Player.Status == VideoStatus.Playing;
            foreach (OVMediaPlayBarItem item in Items)
            {
                ShowPlaying(item, playing);
                ColorSlider slider = item is OVMediaPlayBarPositionTracker ? ((OVMediaPlayBarPositionTracker)item).Slider : null;
                if (slider != null && !slider.Capture && args.Media != null && args.Media.FrameCount > 0)
                {
                    slider.Maximum = args.Media.FrameCount;
                    slider.Value = Math.Min(args.Media.Postion, args.Media.FrameCount);
                }
            }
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
