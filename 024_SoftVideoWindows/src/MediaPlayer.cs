/*
 * Drives one or more video players from a single set of play controls. The constructor builds the
 * inner player list, a docked window container that reports selection changes, and a
 * PositionSlider play bar, then sets up one display window. Each command branches on
 * globalEnabled: when it is set, the command walks every inner player, and otherwise it goes to
 * Provider alone. Disposal stops every player and then disposes each one.
 */
using System;

using System.Windows.Forms;
using System.Collections.Generic;
using Soft.VideoBase;

namespace Soft.Video.Windows
{
    public class MediaPlayer : MediaPlayerBase
    {
        public MediaPlayer()
            : base()
        {
            basePlayers = new InnnerPlayerList(this);
            windowContainer = CreateWindowContainer();
            windowContainer.Dock = DockStyle.Fill;
            windowContainer.SelectedWindowChanged += windowContainer_SelectedWindowChanged;
            windowsPanel.Controls.Add(windowContainer);
            MediaPlayBar = new PositionSlider(this);
            // Runs last, once the container is inside windowsPanel and the play bar exists.
            SetDisplayWindows(1);

            this.Disposed += new EventHandler(MediaPlayer_Disposed);
        }

        void MediaPlayer_Disposed(object sender, EventArgs e)
        {
      
            // Stopping first also switches off each running player's A-B loop before the players
            // are disposed.
            StopAll();
            foreach (Soft.VideoBase.IVideoPlayer p in basePlayers)
            {
                // Each failure is swallowed, so a player that throws on Dispose does not keep the
                // rest from being disposed.
                try
                {
                    p.Dispose();
                }
                catch (Exception) { }
            }
        }
        
        #region -- IPlayPlay --
        /// <summary>打开视频文件</summary>
        public void OpenPlay(string file)
        {
            // The single file is wrapped in a one-element array and opened into the currently
            // selected window slot.
            OpenPlay(new string[] { file }, selectedIndex);
        }

        public void OpenPlay(IEnumerable<string> files)
        {
            OpenPlay(files, selectedIndex);
        }

        public void Play()
        {
            if (globalEnabled)
            {
                foreach (IVideoPlayer player in basePlayers)
                {
                    // Stopped players stay stopped; a player in any other status is sent Play. The
                    // other global commands below act only on players whose IsPlaying is true.
                    if (player.Status != VideoStatus.Stop)
                        player.Play();
                }
            }
            else
                Provider.Play();
        }
        /// <summary>暂停文件播放</summary>
        public void Pause()
        {
            if (globalEnabled)
            {
                foreach (IVideoPlayer player in basePlayers)
                {
                    if (player.IsPlaying)
                        player.Pause();
                }
            }
            else
            {
                Provider.Pause();
            }
        }

        public void StopAll() 
        {
            // i follows the enumeration order of basePlayers and advances for every player,
            // playing or not, so it stays that player's position for SetMediaAbLoop.
            int i = 0;
            foreach (IVideoPlayer player in basePlayers)
            {
                if (player.IsPlaying)
                {
                  
                    SetMediaAbLoop(i, false);
                    player.Stop();
                }
                i++;
            }
        }
        /// <summary>停止文件播放</summary>
        public void Stop()
        {
            if (globalEnabled)
            {
                StopAll();
            }
            else
            {
                //停止之后，没有当前 的播放AB段，自动重置为结束时间
                SetMediaAbLoop(selectedIndex, false);
                Provider.Stop();
            }

        }

        public void SetPlaybackSpeed(SpeedType speed) {
            if (globalEnabled)
            {
                foreach (IVideoPlayer player in basePlayers)
                {
                    // Speed changes only on players that are playing; idle players keep their
                    // current speed.
                    if(player.IsPlaying)
                        SetPlayerSpeed(player, speed, false);
                }
            }
            else
            {
                SetPlayerSpeed(Provider, speed, false);
            }
        }
        /// <summary>快退/快进播放</summary>
        public void ReversePlay()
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
                Provider.ReversePlay();
        }

        public void NextFrame()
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
        public void PrevFrame()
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
                Provider.PrevFrame();
        }
        #endregion

        public void SetSliderPanelHeight(int height)
        {
            // Zero or negative heights are ignored and the panel keeps its current height.
            if (height > 0)
            {
                sliderPanel.Height = height;
            }
        }
    }
}
