using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Soft.VideoBase;

namespace Soft.Video.Windows
{
    public partial class MediaPlayerBase
    {
        #region 界面属性
        /// <summary>
        /// Gets or sets value the display window border color which is normal.
        /// </summary>
        [DefaultValue(typeof(Color), "ff666666")]
        public Color NormalDisplayWindowBorderColor
        {
            get { return normalDisplayWindowBorderColor; }
            set
            {
                normalDisplayWindowBorderColor = value;
            }
        }

        /// <summary>
        /// Gets or sets value the display window border color which is hover.
        /// </summary>
        [DefaultValue(typeof(Color), "Yellow")]
        public Color HoverDisplayWindowBorderColor
        {
            get { return hoverDisplayWindowBorderColor; }
            set
            {
                hoverDisplayWindowBorderColor = value;
            }
        }

        /// <summary>
        /// Gets or sets value the display window border color which is press.
        /// </summary>
        [DefaultValue(typeof(Color), "White")]
        public Color PressDisplayWindowBorderColor
        {
            get { return pressDisplayWindowBorderColor; }
            set
            {
                // Normal and hover colors are only stored. The press color is also applied to the
                // selected window at once.
                if (value != pressDisplayWindowBorderColor)
                {
                    pressDisplayWindowBorderColor = value;
                    SelectedDisplayWindow.BorderColor = value;
                }
            }
        }

        /// <summary>
        /// Set or get the audio enabled.
        /// <para>Set <code>false</code> to disabled audio playing.</para>
        /// <para>Set <code>true</code> have no effect.</para>
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set a value, the player is play sound.")]
        [DefaultValue(false)]
        public bool AudioEnabled
        {
            get { return _audioEnabled; }
            set
            {
                _audioEnabled = value;
                // Only the selected player is changed. SetPlayerSpeed later sets
                // Provider.AudioEnabled according to speed, without updating this field.
                Provider.AudioEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicate whether the hotkeys are enabled or not.
        /// </summary>
        public bool EnableHotkey
        {
            get { return enableHotKey; }
            set { enableHotKey = value; }
        }

        /// <summary>
        /// Specifiy the hotkeys used by the video player.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HotKeySettings Hotkeys
        {
            get { return hotkeys; }
            set { hotkeys = value; }
        }

        /// <summary>
        /// 指示是否在窗口上显示播放控制栏。
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowWindowOverlayBar
        {
            get { return showOverlayBar; }
            set
            {
                showOverlayBar = value;
            }
        }

        /// <summary>
        /// Gets the selected video display window.
        /// </summary>
        public MediaDisplayWindow SelectedDisplayWindow
        {
            // selectedIndex must be below the current window count.
            get { return windowContainer.MediaDisplayWindows[selectedIndex]; }
        }

        /// <summary>
        /// Gets the media display window container.
        /// </summary>
        public MediaWindowContainer WindowContainer
        {
            get { return windowContainer; }
            private set
            {
                if (value != windowContainer)
                {
                    windowsPanel.SuspendLayout();
                    if (windowContainer != null)
                    {
                        windowsPanel.Controls.Remove(windowContainer);
                    }
                    if (value != null)
                    {
                        windowContainer = value;
                        windowContainer.Dock = DockStyle.Fill;
                        windowsPanel.Controls.Add(windowContainer);
                    }
                    windowsPanel.ResumeLayout(false);
                }
            }
        }

        /// <summary>
        /// Gets or sets a new media form parameter used by the service.
        /// </summary>
        [Browsable(false)]
        public MediaParameter ParametersForm
        {
            get
            {
                if (frmParameters == null)
                {
                    this.frmParameters = new frmVideoParameters();
                }
                // The owner is reassigned on every read, so a form shared by several players
                // points at whichever one read it last.
                frmParameters.mediaPlayer = this;
                return this.frmParameters;
            }
            set
            {
                frmParameters = value;
                frmParameters.mediaPlayer = this;
            }
        }

        /// <summary>
        /// Gets or sets a new media control parameter used by the service.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IMediaParameter ParametersControl
        {
            get
            {
                if (controlParameters != null)
                {
                    controlParameters.MediaPlayer = this;
                }
                return controlParameters;
            }
            set
            {
                // Null is accepted and leaves no parameter control attached.
                controlParameters = value;
                if (controlParameters != null)
                    controlParameters.MediaPlayer = this;
            }
        }

        /// <summary>
        /// Gets the selected video player.
        /// </summary>
        public IVideoPlayer Provider
        {
            // Follows the selection: each call through Provider acts on the player at
            // SelectedIndex at that moment.
            get { return basePlayers[SelectedIndex]; }
        }

        /// <summary>
        /// Get the index of the window.
        /// </summary>
        /// <param name="player">The player whose index is</param>
        /// <returns>An int value that indicate the index fo the player.</returns>
        public int GetWindowIndex(IVideoPlayer player)
        {
            // The position in the player list equals the window index, because SetDisplayWindows
            // binds player i to window i.
            int index = basePlayers.basePlayers.IndexOf(player);
            return index;
        }

        #endregion 界面属性

        #region 复读

        /// <summary>
        /// 获取当前复读模式是否可用。
        /// <para>设置为<code>true</code>使当前窗口进入复读模式。</para>
        /// <para>设置为<code>false</code>退出复读模式。</para>
        /// </summary>
        [Browsable(false)]
        public bool AbLoop
        {
            // Per-window flag; reading and writing act on the selected window only.
            get { return AbLoopFlags[SelectedIndex]; }
            set { SetMediaAbLoop(SelectedIndex, value); }
        }

        /// <summary>
        /// 复读点片断
        /// </summary>
        public MediaAbLoopPosition AbLoopPosition
        {
            get { return AbLoopPositions[SelectedIndex]; }
            // Ignored unless loop mode is on for the selected window, so AbLoop must be set first.
            set { if (AbLoop) SetMediaAbLoopPosition(SelectedIndex, value); }
        }

        #endregion 复读
    }
}
