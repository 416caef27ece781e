/*
 * Partial members of MediaPlayerBase that open, play and close media across the windows, manage
 * per-window AB loop segments, and switch to full screen. AB loop state is stored here, and the
 * player lists' position handlers enforce it by jumping back to the segment start. Opening assigns
 * URLs to consecutive windows, while segment play opens one URL on the first four players. Full
 * screen creates its form on first use, and that form's showing and exiting events detach and
 * reattach the window container and play bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Soft.Logging;
using Soft.Utils;
using Soft.VideoBase;

namespace Soft.Video.Windows
{
    public partial class MediaPlayerBase
    {
        #region 全局

        /// <summary>
        /// Backing field for PipShowEnable; it starts false, and the WindowMode setter also pushes
        /// it to the player list.
        /// </summary>
        private bool pipShowEnable =false;
        /// <summary>
        /// 指示是否为全局帧操作(指在当前窗口上做的帧操作是否全局生效）
        /// </summary>
        [Browsable(false)]
        public bool IsGlobalFrameOper { get; set; }

        /// <summary>
        /// 指定当前选中的窗口。
        /// </summary>
        /// <param name="index">选中窗口的索引。</param>
        public void SetCurrentWindow(int index)
        {
            // Selection is delegated to the container; selectedIndex changes only when the
            // container raises SelectedWindowChanged.
            windowContainer.SetCurrentWindow(index);
        }

        #endregion 全局

        #region 播放相关

        /// <summary>
        /// Set the player loop playing state.
        /// </summary>
        /// <param name="value"></param>
        protected void SetMediaAbLoop(int index, bool value)
        {
            // Nothing happens, and no event is raised, unless the flag actually changes. Turning
            // the loop off keeps the stored segment. Turning it on while the player is not playing
            // also keeps the earlier segment rather than computing a default.
            if (AbLoopFlags[index] != value)
            {
                AbLoopFlags[index] = value;
                IVideoPlayer player = basePlayers[index];
                if (player.IsPlaying && value)
                {
                    // Default segment when loop mode is switched on during playback: from the
                    // current frame to 50 frames before the end. For example, 1000 frames at
                    // position 980 gives max 950, so min falls back to 948. A clip of 50 frames
                    // or fewer ends the segment at its last frame, and min stays at 0 or above.
                    int max = player.FrameCount - 50;
                    if (max <= 0)
                        max = player.FrameCount - 1;
                    int min = player.Position;
                    if (!(min < max))
                        min = Math.Max(0, max - 2);
                    MediaAbLoopPosition pos = new MediaAbLoopPosition(min, max);
                    SetMediaAbLoopPosition(index, pos);
                }
                // Raised for every change of the flag, whether or not a default segment was set.
                OnMediaAbLoopChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Set the current player loop position.
        /// </summary>
        /// <param name="value"></param>
        protected void SetMediaAbLoopPosition(int index, MediaAbLoopPosition value)
        {
            IVideoPlayer player = basePlayers[index];
            MediaAbLoopPosition old = AbLoopPositions[index];

            if (old != value)
            {
                // A segment ending past the last frame (FrameCount - 1) is ignored, and no event is
                // raised.
                if (value.EndPosition < player.FrameCount)
                {
                    // If the player is outside the new segment it is moved to the segment start.
                    // For example, with a segment of 100–200, position 50 moves to 100, while
                    // position 150 stays where it is.
                    int pos = player.Position;
                    if (pos < value.StartPosition || pos > value.EndPosition)
                    {
                        player.Position = value.StartPosition;
                    }
                    // Stored only after the range check, so AbLoopPositions never holds a segment
                    // whose end lies beyond the player's last frame.
                    AbLoopPositions[index] = value;
                    OnMediaAbLoopPositionChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 释放资源
        /// <para>调用这些方法可随时停止播放并释放资源</para>
        /// </summary>
        public void ClosePlay(bool isCloseAll = true)
        {
            //基类是全部关闭
            IVideoPlayer player;
            // With isCloseAll true every non-null player is closed; otherwise only the player at
            // selectedIndex is closed. The windows and their handle bindings stay in place either
            // way.
            if (isCloseAll)
            {
                for (int i = 0; i < basePlayers.Count; i++)
                {
                    player = basePlayers[i];
                    if (player != null)
                    {
                        player.Close();
                    }
                }
            }
            else//其实只有这一条而已
            {
                player = basePlayers[selectedIndex];
                if (player != null)
                {
                    player.Close();
                }
            }
        }

        /// <summary>
        /// 统一解码端播放
        /// </summary>
        /// <param name="mediaUrls"></param>
        /// <param name="windowIndex"></param>
        internal void OpenPlay(IEnumerable<string> mediaUrls, int windowIndex)
        {
            // URLs go to consecutive windows starting at windowIndex, and any URL past the last
            // player is dropped. For example, three URLs starting at index 23 of 25 players fill
            // windows 23 and 24 and skip the third. Each window's AB loop is cleared before its
            // new media opens.
            foreach (string item in mediaUrls)
            {
                if (windowIndex >= basePlayers.Count)
                {
                    break;
                }
                IVideoPlayer player = basePlayers[windowIndex];

                SetMediaAbLoop(windowIndex, false);
                player.Open(item);
                if (IsRtsp(item))
                {
                    // For a network stream, the calling thread sleeps 500 ms between Open and the
                    // status check, and Play is called only if the status is Opened by then.
                    System.Threading.Thread.Sleep(500);
                }
                if (player.Status == VideoStatus.Opened)
                {
                    player.Play();
                }
                windowIndex++;
            }
        }

        private bool IsRtsp(string url)
        {
            // Either pattern matching is enough; the second pattern is tried only when the first
            // fails.
            Regex reg = new Regex(StreamingMediaDecoder.NetAddrPatternX);
            Match matc = reg.Match(url);
            if (matc.Success)
            {
                return true;
            }
            else
            {
                reg = new Regex(StreamingMediaDecoder.NetAddrPatternY);
                matc = reg.Match(url);
                if (matc.Success)
                {
                    return true;
                }
                else return false;
            }
        }
        /// <summary>
        /// 播放镜像多机位视频
        /// </summary>
        /// <param name="mediaUrls"></param>
        internal Boolean OpenSegmentPlay(string mediaUrls)
        {
            // Fewer than four players returns false and opens nothing. Otherwise players 0 to 3
            // open the same URL in order, each starting segment play followed by a 100 ms pause.
            // The first failed open stops the loop, leaving earlier players running, and false is
            // returned.
            if (basePlayers.Count < 4)
            {
                return false;
            }
            Boolean b = false;
            for (int j = 0; j < 4; j++)
            {
                IVideoPlayer player = basePlayers[j];
                b = player.Open(mediaUrls);
                if (!b)
                {
                    break;
                }
                player.SegmentPlay();
                System.Threading.Thread.Sleep(100);
            }

            return b;
        }

        #endregion 播放相关

        #region 全局呈现方式

        internal FullScreenForm FullScreenForm
        {
            get
            {
                // Created on first access and then reused, so the playbar-hiding choice and the
                // two event subscriptions are set up only once.
                if (fullScreenForm == null)
                {
                    fullScreenForm = new FullScreenForm(this, _isFullHidePlayBar);
                    fullScreenForm.FullScreenShowing += f_FullScreenShowing;
                    fullScreenForm.FullScreenExiting += f_FullScreenExiting;
                }
                return fullScreenForm;
            }
        }

        internal IVideoPlayer InternalGetPlayer(int index)
        {
            return basePlayers[index];
        }

        [Browsable(false)]
        public bool FullScreen
        {
            get
            {
                return fullScreen;
            }
            set
            {
                // The field is updated before StartView or ExitView runs, so code reached from
                // those calls already sees the new value.
                if (value != fullScreen)
                {
                    fullScreen = value;

                    if (value)
                    {
                        FullScreenForm.StartView();
                    }
                    else
                    {
                        FullScreenForm.ExitView();
                    }
                }
            }
        }
        #endregion 全局呈现方式

        #region 状态获取回调

        /// <summary>
        ///展示窗口发发生更改时处理
        /// </summary>
        private void f_FullScreenShowing(object sender, EventArgs e)
        {
            // Detaches the container and the play bar from their panels. Layout is resumed without
            // performing it, because the panels are left empty.
            windowsPanel.SuspendLayout();
            sliderPanel.SuspendLayout();
            try
            {
                windowsPanel.Controls.Remove(windowContainer);
                sliderPanel.Controls.Remove(MediaPlayBar);
            }
            finally
            {
                windowsPanel.ResumeLayout(false);
                sliderPanel.ResumeLayout(false);
            }
        }

        /// <summary>
        /// 展示窗口发发生更改时处理
        /// </summary>
        private void f_FullScreenExiting(object sender, EventArgs e)
        {
            // Reattaches both controls to their original panels and resumes layout with a layout
            // pass, so they are docked again at the panels' current size.
            windowsPanel.SuspendLayout();
            sliderPanel.SuspendLayout();
            try
            {
                windowsPanel.Controls.Add(windowContainer);
                sliderPanel.Controls.Add(MediaPlayBar);
            }
            finally
            {
                windowsPanel.ResumeLayout(true);
                sliderPanel.ResumeLayout(true);
            }
        }

        #endregion 状态获取回调
    }
}
