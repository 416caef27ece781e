/*
 * Media player control built on MediaPlayerBase. Each full constructor builds the inner player
 * list, docks a window container into the windows panel, creates the play bar and then sets one
 * display window. Most playback commands act on every player in the list when globalEnabled is
 * set, and otherwise only on the selected Provider. A window selection change updates
 * selectedIndex before the play bar and listeners are notified. Players come from
 * CreateVideoPlayer, which gives the first one a different constructor argument when reverse
 * buffering was requested.
 */
namespace Soft.Video.Windows
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using Soft.Language;
    using System.Windows.Forms;
    using Soft.Controls.UC;
    using Soft.Utils;
    using Soft.VideoBase;

    [ComVisible(true),ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class OVMediaPlayer : MediaPlayerBase
    {
        /// <summary>
        /// When true, only the first player created, found when the list is still empty, gets the
        /// 300 constructor argument.
        /// </summary>
        private bool _reverseBuffered;

        public OVMediaPlayer() : this(false)
        {
            
        }

        private IContainer components = null;
        /// <summary>
        /// This runs the same steps as the three-argument constructor, but it builds the player
        /// list without the single-frame flag and does not assign memorySize.
        /// </summary>
        public OVMediaPlayer(bool reverseBuffer)
        {
            _reverseBuffered = reverseBuffer;
            basePlayers = new OVInnnerPlayerList(this);
            windowContainer = CreateWindowContainer();
            windowContainer.Dock = DockStyle.Fill;
            windowContainer.SelectedWindowChanged += windowContainer_SelectedWindowChanged;
            windowsPanel.Controls.Add(windowContainer);
            this.MediaPlayBar = CreatePlayBar();
            SetDisplayWindows(1);
        }

        /// <param name="singleFrameRenderOnPause">为true，暂停时将设置渲染模式（一帧）</param>
        public OVMediaPlayer(bool reverseBuffer, bool singleFrameRenderOnPause, int memorySize = 30)
        {
            // memorySize is 30 unless the caller passes another value.
            _reverseBuffered = reverseBuffer;
            this.memorySize = memorySize;
            basePlayers = new OVInnnerPlayerList(this, singleFrameRenderOnPause);
            windowContainer = CreateWindowContainer();
            windowContainer.Dock = DockStyle.Fill;
            windowContainer.SelectedWindowChanged += windowContainer_SelectedWindowChanged;
            windowsPanel.Controls.Add(windowContainer);
            this.MediaPlayBar = CreatePlayBar();
            SetDisplayWindows(1);
        }
        
        public MediaItem  ProviderMedia
        {
            // Resolves the media item through selectedIndex, so it follows the window most
            // recently reported by the selection handler.
            get { return this.basePlayers.GetMediaItemByIndex(this.selectedIndex); }
        }
        
        public IMediaPlayControls PlayControls
        {
            // The cast throws InvalidCastException if the bar returned by CreatePlayBar does not
            // implement IMediaPlayControls.
            get { return (IMediaPlayControls)MediaPlayBar; }
        }
        
        internal void OpenPlay(string file)
        {
            // A single file is wrapped in an array and opened in the selected window.
            OpenPlay(new[]{file}, selectedIndex);
        }

        internal void OpenPlay(IEnumerable<string> files)
        {
            OpenPlay(files, selectedIndex);
        }
        
        internal bool OpenSegmentPlay(string mediaUrls)
        {
            return base.OpenSegmentPlay(mediaUrls);
        }

        internal void Play()
        {
            // In global mode, players already in Playing status are skipped so they are not
            // restarted.
            if (globalEnabled)
                foreach (IVideoPlayer player in basePlayers)
                {
                    if(player.Status != VideoStatus.Playing)
                        player.Play();   
                }
            else
                Provider.Play();
        }

        internal void Pause()
        {
            // Players that are not playing are left alone, so Pause never acts on a stopped
            // player.
            if (globalEnabled)
                foreach (IVideoPlayer player in basePlayers)
                {
                    if(player.IsPlaying)
                        player.Pause();   
                }
            else
                Provider.Pause();
        }

        /// <summary>
        /// just web media can pause
        /// </summary>
        internal void PauseAll()
        {
            foreach (IVideoPlayer player in basePlayers)
            {
                // This ignores globalEnabled and pauses only players that are playing and whose
                // status is WebMediaDisPause.
                if (player.IsPlaying && player.Status == VideoStatus.WebMediaDisPause)
                {
                    player.Pause();
                }    
            }
        }


        internal void Stop()
        {
            if (globalEnabled)
            {
                // The counter starts at -1 and is incremented before use, so it equals the
                // player's position in basePlayers; for example, the third player is passed to
                // SetMediaAbLoop as 2.
                int index = -1;
                foreach (IVideoPlayer player in basePlayers)
                {
                    index++;
                    if (player.IsPlaying)
                    {
                        this.SetMediaAbLoop(index, false);
                        player.Stop();
                    }
                }
            }
            else
            {
                // In single mode the A-B loop of the selected window is cleared even when its
                // player is not playing.
                SetMediaAbLoop(selectedIndex, false);
                if (Provider.IsPlaying)
                {
                    Provider.Stop();
                }
            }
        } 

        internal void Stop(string url)
        {
            int index = -1;
            foreach (IVideoPlayer player in basePlayers)
            {
                index++;
                // This ignores globalEnabled, and the string comparison is ordinal and
                // case-sensitive. Every playing player whose Url matches is stopped.
                if(player.Url != url)
                    continue;
                if (player.IsPlaying)
                {
                    this.SetMediaAbLoop(index, false);
                    player.Stop();
                }
            }
        }

        /// <summary>
        /// This behaves like global Stop but runs whether or not globalEnabled is set.
        /// </summary>
        internal void StopAll()
        {
            int index = -1;
            foreach (IVideoPlayer player in basePlayers)
            {
                index++;
                if (player.IsPlaying)
                {
                    SetMediaAbLoop(index, false);
                    player.Stop();
                }
            }
        }
        
        internal void StopAllClear()
        {
            int index = -1;
            foreach (IVideoPlayer player in basePlayers)
            {
                index++;
                if (player.IsPlaying)
                {
                    SetMediaAbLoop(index, false);
                    player.Stop();
                }
                // ClearUrl runs for every player, including those that were not playing.
                player.ClearUrl();
            }
        }

        internal void SetPlaybackSpeed(SpeedType speed)
        {
            if (globalEnabled)
            {
                foreach (IVideoPlayer player in basePlayers)
                {
                    // In global mode only playing players get the new speed, while in single mode
                    // Provider gets it regardless of its state.
                    if (player.IsPlaying)
                        SetPlayerSpeed(player, speed, false);
                }
            }
            else
            {
                SetPlayerSpeed(Provider, speed, false);
            }
        }

        internal void ReversePlay()
        {
            if (globalEnabled)
            {
                foreach (IVideoPlayer player in basePlayers)
                {
                    if (player.IsPlaying)
                        player.ReversePlay();
                }
            }
            else
            {
                Provider.ReversePlay();
            }
        }

        internal void NextFrame()
        {
            if (globalEnabled)
            {
                foreach (IVideoPlayer player in basePlayers)
                {
                    if (player.IsPlaying)
                        player.NextFrame();
                }
            }
            else
            {
                Provider.NextFrame();
            }
        }
        
        internal void PrevFrame()
        {
            if (globalEnabled)
            {
                foreach (IVideoPlayer player in basePlayers)
                {
                    if (player.IsPlaying)
                        player.PrevFrame();
                }
            }
            else
            {
                Provider.PrevFrame();
            }
        }

        /// <summary>
        /// Zero or negative heights are ignored and the panel keeps its height.
        /// </summary>
        public void SetSliderPanelHeight(int height)
        {
            if (height > 0)
            {
                this.sliderPanel.Height = height;
            }
        }
        
        protected internal override IVideoPlayer CreateVideoPlayer(int wndindex)
        {
            // Only the first player created gets the buffered constructor, and only when reverse
            // buffering was requested. Later players receive only their window index.
            if (_reverseBuffered && (basePlayers.Count == 0))
                return new VideoPlayer(300, wndindex);
            else
                return new VideoPlayer(wndindex);
        }

        protected internal override IVideoPlayer CreateVideoPlayer()
        {
            // The parameterless variant follows the same first-player rule, but it passes 0
            // instead of a window index.
            if (_reverseBuffered && (basePlayers.Count == 0))
                return new VideoPlayer(300);
            else
                return new VideoPlayer(0);
        }
        
        /// <summary>
        /// Subclasses may return a different bar, but PlayControls needs it to implement
        /// IMediaPlayControls.
        /// </summary>
        protected virtual MediaPlayControlBase CreatePlayBar()
        {
            return new _OVMediaPlayBar(this);
        }

        protected override void windowContainer_SelectedWindowChanged(object sender, MediaPlayerSelectedWindowChangedEventArgs e)
        {
            // selectedIndex is set first so that Provider and ProviderMedia already refer to the
            // new window when the play bar and listeners handle the notifications below.
            this.selectedIndex = e.WindowIndex;

            // The play bar learns of the switch as a status change with the WindowChanged state,
            // carrying the new window's player and media.
            OVMediaStatusChangedEventArgs evt = new OVMediaStatusChangedEventArgs(e.Window.RealPlayer,basePlayers.GetMediaItemByIndex(e.WindowIndex), e.WindowIndex, MediaPlayState.WindowChanged);
            this.MediaPlayBar.OnMediaStatusChanged(evt);

            OnSelectedMediaDisplayWindowChanged(new MediaPlayerEventArgs(e.Window.RealPlayer, e.WindowIndex, e.Window));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // The player list is disposed only on an explicit Dispose, not when called with
                // false.
                if (this.basePlayers != null)
                {
                    ((IDisposable)this.basePlayers).Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // OVMediaPlayer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "OVMediaPlayer";
            this.ResumeLayout(false);

        }
    }
}
