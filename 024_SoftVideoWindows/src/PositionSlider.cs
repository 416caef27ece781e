/*
 * Builds a WinForms playback control strip on top of MediaPositionSlider: its button, menu and
 * slider handlers forward user actions to the base class's On* commands and to properties of
 * MediaPlayer, while the overridden OnMedia* callbacks push player state back into the buttons,
 * seek bar and time label. The callbacks can arrive off the UI thread, so each marshals itself
 * onto the control's thread before touching controls. The fields isPaused and isReversed are
 * shared between the click handlers, which read them to choose play, reverse or pause, and
 * SetBtnPlayState and SetAllControlStop, which update them. ChangeWindowSelect re-syncs the whole
 * strip when another display window becomes selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Soft.VideoBase;
using Soft.Video.Windows.Properties;
using Soft.Controls.UC;

namespace Soft.Video.Windows
{
	/// <summary>
	/// 媒播放器的所有播放控制组件
	/// </summary>
	public class PositionSlider : MediaPositionSlider
	{
		/// <summary>
		/// Written only by SetBtnPlayState: true while the active direction button shows its idle
		/// image, false while it shows the running image.
		/// </summary>
		private bool isPaused;
        /// <summary>
        /// Set by the two play-button handlers and cleared by SetAllControlStop; it picks which
        /// button SetBtnPlayState treats as the active direction.
        /// </summary>
        private bool isReversed;
		private SkinButton btnPrevFrame;
		public SkinButton btnNextVideo;
		public SkinButton btnPrevVideo;
		private SkinButton btnPlay;
		private SkinButton btnStop;
		private Label lblPlayTime;
		private Label lblWindow;
		private SkinButton btnWindowMode;
		private ToolTip toolTip1;
		private ContextMenuStrip contextMenuStrip1;
		private SkinButton btnNextFrame;
		private System.Windows.Forms.Timer timer1;
		public SkinButton skinButtonExpand;
		private ColorSlider trackBarPlay;
		private Panel panel1;
		private Label lblTimeLogo;
		private SkinButton btnLoop;
		private SkinButton btnControlMode;
        private SkinButton btnReversePlay;
		private MACTrackBar trackBarSpeed;
        public SkinButton btnFullScreen;
        public SkinButton btnRenderSetting;
		private System.ComponentModel.IContainer components = null;

		public PositionSlider(MediaPlayer player)
			: base(player)
		{
			// Designer setup must run first, because SetAllControlInit and InitMenuStrip both
			// dereference controls it creates.
			InitializeComponent();
			SetAllControlInit();
			InitMenuStrip();
		}

		private void InitMenuStrip()
		{
			// Builds four items with texts i squared, i.e. 1, 4, 9 and 16; the first is checked to
			// match the single-window start state.
			for (int i = 1; i < 5; i++)
			{
				ToolStripMenuItem item = new ToolStripMenuItem();
				if (i == 1)
				{
					item.Checked = true;
				}
				item.Text = Math.Pow(i, 2).ToString();
				item.Click += new EventHandler(item_Click);
				contextMenuStrip1.Items.Add(item);
			}
		}

		private void item_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			// The square root of the item text gives the 1-based item position, e.g. "9" gives 3,
			// so item 2 is checked and the rest cleared.
			int winNum = int.Parse(item.Text);
			int index = (int)Math.Sqrt(winNum);
			for (int i = 0; i < 4; i++)
			{
				ToolStripMenuItem selectMenu = (ToolStripMenuItem)contextMenuStrip1.Items[i];
				if (i == index - 1)
				{
					selectMenu.Checked = true;
				}
				else
					selectMenu.Checked = false;
			}
			// Any count other than 4, 9 or 16 falls through to Normal, which is what the "1" item
			// selects.
			MultWindowMode mode = MultWindowMode.Normal;
			if (winNum == 4)
			{
				mode = MultWindowMode.FourWindow;
			}
			else if (winNum == 9)
			{
				mode = MultWindowMode.NineWindow;
			}
			else if (winNum == 16)
			{
				mode = MultWindowMode.SixteenWindow;
			}
			MediaPlayer.WindowMode = mode;
		}

		private void btnPlay_Click(object sender, EventArgs e)
		{
            // Coming out of reverse always resumes forward play regardless of isPaused; otherwise
            // the button toggles between play and pause.
            if (isReversed)
            {
                isReversed = !isReversed; 
                OnPlay();
            }
			else if (isPaused)
			{
				OnPlay();
			}
			else
			{
				OnPause();
			}
		}

        private void btnReversePlay_Click(object sender, EventArgs e)
        {
            // Mirrors btnPlay_Click: switching into reverse always starts reverse play, and only a
            // second press toggles pause.
            if (!isReversed)
            {
                isReversed = !isReversed; 
                OnReversePlay();
            }
            else if (isPaused)
            {
                OnReversePlay();
            }
            else
            {
                OnPause();
            }
        }

		private void btnPrevFrame_Click(object sender, EventArgs e)
		{
			OnPrevFrame();
		}

		private void btnNextFrame_Click(object sender, EventArgs e)
		{
			OnNextFrame();
		}

		private void SpeedtrackerBar_MouseLeave(object sender, EventArgs e)
		{
			// Moves keyboard focus onto the label so the speed bar no longer holds focus once the
			// pointer leaves it.
			lblWindow.Focus();
		}

		private void SpeedtrackerBar_ValueChanged(object sender, decimal value)
		{
			// Reads the slider's own Value rather than the passed decimal, so the speed sent is
			// the bar's integer index.
			OnSetPlaySpeed(trackBarSpeed.Value);
		}

		private void btnStop_Click(object sender, EventArgs e)
		{
			OnStop();
		}

		public override void OnMediaStatusChanged(VideoStatus status)
		{
			// Invoke re-enters this method synchronously on the UI thread, so the caller waits
			// until the controls are updated.
			if (this.InvokeRequired == false)
			{
				switch (status)
				{
                    // Init disables nearly everything; Open only enables play, leaving the other
                    // buttons to later Ready or Playing statuses.
                    case VideoStatus.Init:
						SetAllControlInit();
						break;
                    case VideoStatus.Open:
						btnPlay.Enabled = true;
						break;
                    // Ready (opened) and Playing (started or resumed) show the pause image, meaning
                    // playback is running.
                    case VideoStatus.Ready:
                    case VideoStatus.Playing:
						SetBtnPlayState(false);
						btnPlay.Enabled = true;
						btnStop.Enabled = true;
						btnLoop.Enabled = true;
						btnNextFrame.Enabled = true;
						trackBarSpeed.Enabled = true;
						break;
                    case VideoStatus.Pause:
						SetBtnPlayState(true);
						break;
                    case VideoStatus.Complete:
						SetAllControlStop(false);
						btnPlay.Enabled = true;
						break;
                    // Reverse-ready turns off the backward controls and the A-B loop button, which
                    // Ready/Playing later re-enables only for loop.
                    case VideoStatus.ReverseReady:
						btnReversePlay.Enabled = false;
						btnPrevFrame.Enabled = false;
						btnLoop.Enabled = false;
						break;
                    case VideoStatus.Unknown:
						break;
				}
			}
			else
			{
				this.Invoke(new Action<VideoStatus>(OnMediaStatusChanged), new object[] { status });
			}
		}

		private void SetAllControlInit()
		{
			// Stop state with everything disabled, then play off and loop on, so only the A-B loop
			// button stays usable before a file opens.
			SetAllControlStop(false);
			btnPlay.Enabled = false;
			btnLoop.Enabled = true;
		}

		private void SetAllControlStop(bool isEnable)
		{
			// Cleared before SetBtnPlayState below, so both buttons end up in their forward, idle
			// image sets.
			isReversed = false;
			btnStop.Enabled = isEnable;
			btnPrevFrame.Enabled = isEnable;
			btnPrevVideo.Enabled = isEnable;
            btnReversePlay.Enabled = isEnable;
			btnNextVideo.Enabled = isEnable;
			btnNextFrame.Enabled = isEnable;
			trackBarSpeed.Enabled = isEnable;
			trackBarPlay.IsShowInterval = false;
			trackBarPlay.Enabled = isEnable;
			SetBtnPlayState(true);
			trackBarPlay.Value = 0;
			// Speed 4 is the midpoint of the 0 to 8 range the designer gives trackBarSpeed.
			trackBarSpeed.Value = 4;
			// OnMediaPositionChanged needs the '/' in this text to keep the total duration when it
			// rewrites the elapsed part.
			lblPlayTime.Text = "00:00:00/00:00:00";
		}

		private void SetBtnPlayState(bool isPause)
		{
            // First resets the button of the inactive direction to its idle images, then gives the
            // active one idle or running images; e.g. isReversed true with isPause false leaves
            // btnPlay idle and btnReversePlay showing Reverse_Play images.
            if (isReversed)
            {
                this.btnPlay.Disable = Resources.playerSec_disable;
                this.btnPlay.Hover = Resources.PlayerSec_hover;
                this.btnPlay.Normal = Resources.PlayerSec_normal;
                this.btnPlay.Pressed = Resources.PlayerSec_Press;
            }
            else
            {
                this.btnReversePlay.Disable = Resources.ReverseSec_disable;
                this.btnReversePlay.Hover = Resources.ReverseSec_hover;
                this.btnReversePlay.Normal = Resources.ReverseSec_normal;
                this.btnReversePlay.Pressed = Resources.ReverseSec_press;
            }

			if (isPause)
			{
                if (isReversed)
                {
                    this.btnReversePlay.Disable = Resources.ReverseSec_disable;
                    this.btnReversePlay.Hover = Resources.ReverseSec_hover;
                    this.btnReversePlay.Normal = Resources.ReverseSec_normal;
                    this.btnReversePlay.Pressed = Resources.ReverseSec_press;
                }
                else
                {
                    this.btnPlay.Disable = Resources.playerSec_disable;
				this.btnPlay.Hover = Resources.PlayerSec_hover;
				this.btnPlay.Normal = Resources.PlayerSec_normal;
				this.btnPlay.Pressed = Resources.PlayerSec_Press;
                }
				isPaused = true;
			}
			else
			{
                if (isReversed)
                {
                    this.btnReversePlay.Disable = Resources.Reverse_Play_disable;
                    this.btnReversePlay.Hover = Resources.Reverse_Play_hover;
                    this.btnReversePlay.Normal = Resources.Reverse_Play_normal;
                    this.btnReversePlay.Pressed = Resources.Reverse_Play_press;
                }
                else
                {
				this.btnPlay.Disable = Resources.PauseSec_Disable;
				this.btnPlay.Hover = Resources.PauseSec_Hover;
				this.btnPlay.Normal = Resources.PauseSec_Normal;
				this.btnPlay.Pressed = Resources.PauseSec_Press;
                }
				isPaused = false;
			}
		}

		public override void OnMediaRefDone(int totalFrames, float frameRate)
		{
			if (this.InvokeRequired == false)
			{
				// Duration in whole seconds, truncated: 1500 frames at 25 fps gives 60, shown as
				// "00:00:00/00:01:00".
				int time = (int)(totalFrames / frameRate);
				lblPlayTime.Text = string.Format("00:00:00/{0}", new TimeSpan(0,0,time).ToString());
				try
				{
					// Maximum is the frame count, so slider values are frame numbers that
					// OnSetPosition and OnMediaPositionChanged exchange directly.
					trackBarPlay.Maximum = totalFrames;
				}
				catch (Exception)
				{
					throw;
				}

				trackBarPlay.Enabled = true;
			}
			else
			{
				this.Invoke(new Action<int, float>(OnMediaRefDone), new object[] { totalFrames, frameRate });
			}
		}

		public override void OnMediaFeaturesChanged(int index, DecoderFeatures feature)
		{
			// Flag test: backward stepping and reverse play are offered only when the decoder
			// reports BackwardsDecode.
			if ((feature & DecoderFeatures.BackwardsDecode) > 0)
			{
				btnReversePlay.Enabled = true;
				btnPrevFrame.Enabled = true;
			}
			else
			{
				btnReversePlay.Enabled = false;
				btnPrevFrame.Enabled = false;
			}
		}

		public override void OnMediaPositionChanged(int currentFrame, float frameRate)
		{
			if (this.InvokeRequired == false)
			{
				// _isPress is set on mouse down and cleared after capture ends, so playback
				// updates don't move the thumb while the user drags it.
				if (!_isPress && trackBarPlay.Enabled)
				{
					try
					{
						trackBarPlay.Value = currentFrame;
					}
					catch (Exception e)
					{
						throw e;
					}
				}
				// Replaces only the text before '/', keeping the total: frame 750 at 25 fps gives
				// "00:00:30" followed by "/00:01:00".
				string lblTime = new TimeSpan(0, 0, (int)(currentFrame / frameRate)).ToString();
				int index = lblPlayTime.Text.IndexOf('/');
				if (index > 0)
				{
					lblPlayTime.Text = lblTime + lblPlayTime.Text.Remove(0, index);
				}
			}
			else
			{
				// BeginInvoke, unlike the other callbacks, queues the update without blocking the
				// caller.
				this.BeginInvoke(new Action<int, float>(OnMediaPositionChanged), new object[] { currentFrame, frameRate });
			}
		}

		public override void OnMediaSpeedChanged(int speedIndex)
		{
			trackBarSpeed.Value = speedIndex;
		}

		#region trackBarPlay

		/// <summary>
		/// Fires when the drag ends: seeks to the thumb's frame and sends the slider's interval
		/// markers as the A-B loop range.
		/// </summary>
		private void trackBarPlay_MouseCaptureChanged(object sender, EventArgs e)
		{
			OnSetPosition(trackBarPlay.Value);
			try
			{
				MediaPlayer.AbLoopPosition = new MediaAbLoopPosition(trackBarPlay.LeftIntervalValue, trackBarPlay.RightInterval);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			
			// Blocks the UI thread for 500 ms, so position updates queued during the pause run
			// only after _isPress is cleared.
			Thread.Sleep(500);
			_isPress = false;
		}

		private void trackBarPlay_MouseDown(object sender, MouseEventArgs e)
		{
			_isPress = true;
		} 
		#endregion

		private void btnControlMode_Click(object sender, EventArgs e)
		{
			// Toggles GlobalEnabled; the pressed image is kept for both normal and hover while it
			// is on.
			if (MediaPlayer.GlobalEnabled)
			{
				MediaPlayer.GlobalEnabled = false;
				btnControlMode.Normal = Resources.AllControl_normal;
				btnControlMode.Hover = Resources.AllControl_hover;
			}
			else
			{
				MediaPlayer.GlobalEnabled = true;
				btnControlMode.Normal = Resources.AllControl_pressed;
				btnControlMode.Hover = Resources.AllControl_pressed;
			}
		}

		private void btnLoop_Click(object sender, EventArgs e)
		{
			if (MediaPlayer.AbLoop)
			{
				MediaPlayer.AbLoop = false;
				btnLoop.Normal = Resources.loopAB_normal;
				btnLoop.Hover = Resources.loopAB_hover;
				trackBarPlay.IsShowInterval = false;
			}
			else
			{
				// Turning the loop on shows the interval on the seek bar, seeded from the player's
				// stored A-B positions.
				MediaPlayer.AbLoop = true;
				btnLoop.Normal = Resources.loopAB_press;
				btnLoop.Hover = Resources.loopAB_press;
				trackBarPlay.IsShowInterval = true;
				trackBarPlay.LeftIntervalValue = MediaPlayer.AbLoopPosition.StartPosition;
				trackBarPlay.RightInterval = MediaPlayer.AbLoopPosition.EndPosition;
			}
		}

		private void btnWindowMode_Click(object sender, EventArgs e)
		{
			// Opens the window-count menu directly below the button.
			contextMenuStrip1.Show(btnWindowMode, new Point(0, btnWindowMode.Height));
		}

		/// <summary>
		/// Re-syncs the strip to the newly selected window's provider: status first, then duration
		/// and position if playing, then loop state, speed and window label.
		/// </summary>
		public override void ChangeWindowSelect(MediaDisplayWindow window, int index)
		{
			VideoStatus status = MediaPlayer.Provider.Status;
			OnMediaStatusChanged(status);
			IVideoPlayer player = MediaPlayer.Provider;
			if (player.IsPlaying)
			{
				if (player.FrameCount > 0)
				{
					OnMediaRefDone(player.FrameCount, player.ActualRate);
				}
				else
				{
					// With no frame count, a 1000000-frame, 25 fps range is used, shown as a total
					// of "11:06:40".
					OnMediaRefDone(1000000, 25.0f);
				}
				trackBarPlay.Value = player.Position;
			}
			if (MediaPlayer.AbLoop)
			{
				btnLoop.Normal = Resources.loopAB_press;
				btnLoop.Hover = Resources.loopAB_press;
				trackBarPlay.IsShowInterval = true;
				trackBarPlay.LeftIntervalValue = MediaPlayer.AbLoopPosition.StartPosition;
				trackBarPlay.RightInterval = MediaPlayer.AbLoopPosition.EndPosition;
			}
			else
			{
				btnLoop.Normal = Resources.loopAB_normal;
				btnLoop.Hover = Resources.loopAB_hover;
				trackBarPlay.IsShowInterval = false;
			}
			trackBarSpeed.Value = GetPlaySpeed();
			// index is zero-based, so it is shown plus one.
			lblWindow.Text = string.Format(WindowLblFormat + WndFormat1, index + 1);
		}

		private void btnFullScreen_Click(object sender, EventArgs e)
		{
			// Toggles full screen and swaps the button's image set to match the new mode.
			if (MediaPlayer.FullScreen)
			{
				MediaPlayer.FullScreen = false;
				this.btnFullScreen.Hover = Resources.screenshots_press;
				this.btnFullScreen.Normal = Resources.screenshots_normal;
				this.btnFullScreen.Pressed = Resources.screenshots_press;
			}
			else
			{
				MediaPlayer.FullScreen = true;
				this.btnFullScreen.Hover = Resources.skinButtonFullScreen_Hover;
				this.btnFullScreen.Normal = Resources.skinButtonFullScreen_Normal;
				this.btnFullScreen.Pressed = Resources.skinButtonFullScreen_Pressed;
			}
		}

        private void btnRenderSetting_Click(object sender, EventArgs e)
        {
            MediaPlayer.SelectedDisplayWindow.ShowMediaSettings();
        }


		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container, which owns toolTip1, contextMenuStrip1 and timer1.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            StringFormat stringFormat = new System.Drawing.StringFormat();
            StringFormat stringFormat1 = new System.Drawing.StringFormat();
            StringFormat stringFormat2 = new System.Drawing.StringFormat();
            StringFormat stringFormat3 = new System.Drawing.StringFormat();
            StringFormat stringFormat4 = new System.Drawing.StringFormat();
            StringFormat stringFormat5 = new System.Drawing.StringFormat();
            StringFormat stringFormat6 = new System.Drawing.StringFormat();
            StringFormat stringFormat7 = new System.Drawing.StringFormat();
            StringFormat stringFormat8 = new System.Drawing.StringFormat();
            StringFormat stringFormat9 = new System.Drawing.StringFormat();
            StringFormat stringFormat10 = new System.Drawing.StringFormat();
            StringFormat stringFormat11 = new System.Drawing.StringFormat();
            StringFormat stringFormat12 = new System.Drawing.StringFormat();
			this.lblPlayTime = new System.Windows.Forms.Label();
			this.lblWindow = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnFullScreen = new Soft.Controls.UC.SkinButton();
            this.btnReversePlay = new Soft.Controls.UC.SkinButton();
            this.btnLoop = new Soft.Controls.UC.SkinButton();
            this.btnPrevVideo = new Soft.Controls.UC.SkinButton();
            this.btnNextVideo = new Soft.Controls.UC.SkinButton();
            this.btnPlay = new Soft.Controls.UC.SkinButton();
            this.btnPrevFrame = new Soft.Controls.UC.SkinButton();
            this.btnNextFrame = new Soft.Controls.UC.SkinButton();
            this.skinButtonExpand = new Soft.Controls.UC.SkinButton();
            this.btnWindowMode = new Soft.Controls.UC.SkinButton();
            this.btnStop = new Soft.Controls.UC.SkinButton();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.trackBarSpeed = new Soft.Controls.UC.MACTrackBar();
            this.btnControlMode = new Soft.Controls.UC.SkinButton();
			this.trackBarPlay = new Soft.Controls.UC.ColorSlider();
			this.lblTimeLogo = new System.Windows.Forms.Label();
            this.btnRenderSetting = new Soft.Controls.UC.SkinButton();
            ((System.ComponentModel.ISupportInitialize)(this.btnFullScreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReversePlay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnLoop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPrevVideo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnNextVideo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPlay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPrevFrame)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnNextFrame)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButtonExpand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnWindowMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnStop)).BeginInit();
			this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnControlMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRenderSetting)).BeginInit();
			this.SuspendLayout();
			// 
			// lblPlayTime
			// 
			this.lblPlayTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblPlayTime.AutoSize = true;
			this.lblPlayTime.BackColor = System.Drawing.Color.Transparent;
			this.lblPlayTime.ForeColor = System.Drawing.Color.White;
			this.lblPlayTime.Location = new System.Drawing.Point(691, 11);
			this.lblPlayTime.Name = "lblPlayTime";
			this.lblPlayTime.Size = new System.Drawing.Size(107, 12);
			this.lblPlayTime.TabIndex = 150;
			this.lblPlayTime.Text = "00:00:00/00:00:00";
			// 
			// lblWindow
			// 
			this.lblWindow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblWindow.AutoSize = true;
			this.lblWindow.Font = new System.Drawing.Font("宋体", 9F);
			this.lblWindow.ForeColor = System.Drawing.Color.White;
			this.lblWindow.Location = new System.Drawing.Point(3, 14);
			this.lblWindow.Name = "lblWindow";
			this.lblWindow.Size = new System.Drawing.Size(89, 12);
			this.lblWindow.TabIndex = 151;
			this.lblWindow.Text = WindowLblFormat + "窗口1";
			// 
			// toolTip1
			// 
			this.toolTip1.ShowAlways = true;
			// 
			// btnFullScreen
			// 
			this.btnFullScreen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnFullScreen.Caption = "";
			this.btnFullScreen.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnFullScreen.Disable = global::Soft.Video.Windows.Properties.Resources.skinButtonFullScreen_Disable;
			this.btnFullScreen.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnFullScreen.ForeColor = System.Drawing.Color.Transparent;
			this.btnFullScreen.Hover = global::Soft.Video.Windows.Properties.Resources.skinButtonFullScreen_Hover;
			this.btnFullScreen.Image = global::Soft.Video.Windows.Properties.Resources.skinButtonFullScreen_Normal;
			this.btnFullScreen.Location = new System.Drawing.Point(775, 11);
			this.btnFullScreen.Margin = new System.Windows.Forms.Padding(0);
			this.btnFullScreen.Name = "btnFullScreen";
			this.btnFullScreen.Normal = global::Soft.Video.Windows.Properties.Resources.skinButtonFullScreen_Normal;
			this.btnFullScreen.PressButton = false;
			this.btnFullScreen.Pressed = global::Soft.Video.Windows.Properties.Resources.skinButtonFullScreen_Pressed;
			this.btnFullScreen.PressedFlag = false;
			this.btnFullScreen.Size = new System.Drawing.Size(24, 24);
			this.btnFullScreen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.btnFullScreen.TabIndex = 175;
			this.btnFullScreen.TabStop = false;
			stringFormat.Alignment = System.Drawing.StringAlignment.Center;
			stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat.LineAlignment = System.Drawing.StringAlignment.Center;
			stringFormat.Trimming = System.Drawing.StringTrimming.Character;
			this.btnFullScreen.TextAlignment = stringFormat;
			this.btnFullScreen.TextColor = System.Drawing.Color.Transparent;
			this.btnFullScreen.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.toolTip1.SetToolTip(this.btnFullScreen, "屏幕切换");
			this.btnFullScreen.Click += new System.EventHandler(this.btnFullScreen_Click);
			// 
			// btnReversePlay
			// 
			this.btnReversePlay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom))));
			this.btnReversePlay.BackColor = System.Drawing.Color.Transparent;
			this.btnReversePlay.Caption = "";
			this.btnReversePlay.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnReversePlay.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnReversePlay.Disable = global::Soft.Video.Windows.Properties.Resources.ReverseSec_disable;
			this.btnReversePlay.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnReversePlay.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnReversePlay.Hover = global::Soft.Video.Windows.Properties.Resources.ReverseSec_hover;
			this.btnReversePlay.Image = global::Soft.Video.Windows.Properties.Resources.ReverseSec_normal;
			this.btnReversePlay.Location = new System.Drawing.Point(387, 8);
			this.btnReversePlay.Margin = new System.Windows.Forms.Padding(0);
			this.btnReversePlay.Name = "btnReversePlay";
			this.btnReversePlay.Normal = global::Soft.Video.Windows.Properties.Resources.ReverseSec_normal;
			this.btnReversePlay.PressButton = false;
			this.btnReversePlay.Pressed = global::Soft.Video.Windows.Properties.Resources.ReverseSec_press;
			this.btnReversePlay.PressedFlag = false;
			this.btnReversePlay.Size = new System.Drawing.Size(29, 27);
			this.btnReversePlay.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.btnReversePlay.TabIndex = 172;
			this.btnReversePlay.TabStop = false;
			stringFormat1.Alignment = System.Drawing.StringAlignment.Center;
			stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat1.LineAlignment = System.Drawing.StringAlignment.Center;
			stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
			this.btnReversePlay.TextAlignment = stringFormat1;
			this.btnReversePlay.TextColor = System.Drawing.SystemColors.ControlText;
			this.btnReversePlay.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.toolTip1.SetToolTip(this.btnReversePlay, "退一帧");
			this.btnReversePlay.Click += new System.EventHandler(this.btnReversePlay_Click);
			// 
			// btnLoop
			// 
			this.btnLoop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom))));
			this.btnLoop.BackColor = System.Drawing.Color.Transparent;
			this.btnLoop.Caption = "";
			this.btnLoop.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnLoop.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnLoop.Disable = global::Soft.Video.Windows.Properties.Resources.loopAB_disable;
			this.btnLoop.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnLoop.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnLoop.Hover = global::Soft.Video.Windows.Properties.Resources.loopAB_hover;
			this.btnLoop.Image = global::Soft.Video.Windows.Properties.Resources.loopAB_normal;
			this.btnLoop.Location = new System.Drawing.Point(196, 8);
			this.btnLoop.Margin = new System.Windows.Forms.Padding(0);
			this.btnLoop.Name = "btnLoop";
			this.btnLoop.Normal = global::Soft.Video.Windows.Properties.Resources.loopAB_normal;
			this.btnLoop.PressButton = false;
			this.btnLoop.Pressed = global::Soft.Video.Windows.Properties.Resources.loopAB_press;
			this.btnLoop.PressedFlag = false;
			this.btnLoop.Size = new System.Drawing.Size(29, 27);
			this.btnLoop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.btnLoop.TabIndex = 170;
			this.btnLoop.TabStop = false;
			stringFormat2.Alignment = System.Drawing.StringAlignment.Center;
			stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat2.LineAlignment = System.Drawing.StringAlignment.Center;
			stringFormat2.Trimming = System.Drawing.StringTrimming.Character;
			this.btnLoop.TextAlignment = stringFormat2;
			this.btnLoop.TextColor = System.Drawing.SystemColors.ControlText;
			this.btnLoop.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.toolTip1.SetToolTip(this.btnLoop, "停止");
			this.btnLoop.Click += new System.EventHandler(this.btnLoop_Click);
			// 
			// btnPrevVideo
			// 
			this.btnPrevVideo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom))));
			this.btnPrevVideo.BackColor = System.Drawing.Color.Transparent;
			this.btnPrevVideo.Caption = "";
			this.btnPrevVideo.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnPrevVideo.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnPrevVideo.Disable = global::Soft.Video.Windows.Properties.Resources.videoForward_disable;
			this.btnPrevVideo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnPrevVideo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnPrevVideo.Hover = global::Soft.Video.Windows.Properties.Resources.videoForward_hover;
			this.btnPrevVideo.Image = global::Soft.Video.Windows.Properties.Resources.videoForward_normal;
			this.btnPrevVideo.Location = new System.Drawing.Point(280, 8);
			this.btnPrevVideo.Margin = new System.Windows.Forms.Padding(0);
			this.btnPrevVideo.Name = "btnPrevVideo";
			this.btnPrevVideo.Normal = global::Soft.Video.Windows.Properties.Resources.videoForward_normal;
			this.btnPrevVideo.PressButton = false;
			this.btnPrevVideo.Pressed = global::Soft.Video.Windows.Properties.Resources.videoForward_press;
			this.btnPrevVideo.PressedFlag = false;
			this.btnPrevVideo.Size = new System.Drawing.Size(29, 27);
			this.btnPrevVideo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.btnPrevVideo.TabIndex = 142;
			this.btnPrevVideo.TabStop = false;
			stringFormat3.Alignment = System.Drawing.StringAlignment.Center;
			stringFormat3.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat3.LineAlignment = System.Drawing.StringAlignment.Center;
			stringFormat3.Trimming = System.Drawing.StringTrimming.Character;
			this.btnPrevVideo.TextAlignment = stringFormat3;
			this.btnPrevVideo.TextColor = System.Drawing.SystemColors.ControlText;
			this.btnPrevVideo.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.toolTip1.SetToolTip(this.btnPrevVideo, "上一个视频");
			// 
			// btnNextVideo
			// 
			this.btnNextVideo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom))));
			this.btnNextVideo.BackColor = System.Drawing.Color.Transparent;
			this.btnNextVideo.Caption = "";
			this.btnNextVideo.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnNextVideo.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnNextVideo.Disable = global::Soft.Video.Windows.Properties.Resources.videoNext_disable;
			this.btnNextVideo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnNextVideo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnNextVideo.Hover = global::Soft.Video.Windows.Properties.Resources.videoNext_hover;
			this.btnNextVideo.Image = global::Soft.Video.Windows.Properties.Resources.videoNext_normal;
			this.btnNextVideo.Location = new System.Drawing.Point(415, 8);
			this.btnNextVideo.Margin = new System.Windows.Forms.Padding(0);
			this.btnNextVideo.Name = "btnNextVideo";
			this.btnNextVideo.Normal = global::Soft.Video.Windows.Properties.Resources.videoNext_normal;
			this.btnNextVideo.PressButton = false;
			this.btnNextVideo.Pressed = global::Soft.Video.Windows.Properties.Resources.videoNext_press;
			this.btnNextVideo.PressedFlag = false;
			this.btnNextVideo.Size = new System.Drawing.Size(29, 27);
			this.btnNextVideo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.btnNextVideo.TabIndex = 143;
			this.btnNextVideo.TabStop = false;
			stringFormat4.Alignment = System.Drawing.StringAlignment.Center;
			stringFormat4.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat4.LineAlignment = System.Drawing.StringAlignment.Center;
			stringFormat4.Trimming = System.Drawing.StringTrimming.Character;
			this.btnNextVideo.TextAlignment = stringFormat4;
			this.btnNextVideo.TextColor = System.Drawing.SystemColors.ControlText;
			this.btnNextVideo.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.toolTip1.SetToolTip(this.btnNextVideo, "下一个视频");
			// 
			// btnPlay
			// 
			this.btnPlay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom))));
			this.btnPlay.BackColor = System.Drawing.Color.Transparent;
			this.btnPlay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.btnPlay.Caption = "";
			this.btnPlay.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnPlay.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnPlay.Disable = global::Soft.Video.Windows.Properties.Resources.playerSec_disable;
			this.btnPlay.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnPlay.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnPlay.Hover = global::Soft.Video.Windows.Properties.Resources.PlayerSec_hover;
			this.btnPlay.Image = global::Soft.Video.Windows.Properties.Resources.PlayerSec_normal;
			this.btnPlay.Location = new System.Drawing.Point(308, 3);
			this.btnPlay.Margin = new System.Windows.Forms.Padding(0);
			this.btnPlay.Name = "btnPlay";
			this.btnPlay.Normal = global::Soft.Video.Windows.Properties.Resources.PlayerSec_normal;
			this.btnPlay.PressButton = false;
			this.btnPlay.Pressed = global::Soft.Video.Windows.Properties.Resources.PlayerSec_Press;
			this.btnPlay.PressedFlag = false;
			this.btnPlay.Size = new System.Drawing.Size(80, 38);
			this.btnPlay.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.btnPlay.TabIndex = 137;
			this.btnPlay.TabStop = false;
			stringFormat5.Alignment = System.Drawing.StringAlignment.Center;
			stringFormat5.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat5.LineAlignment = System.Drawing.StringAlignment.Center;
			stringFormat5.Trimming = System.Drawing.StringTrimming.Character;
			this.btnPlay.TextAlignment = stringFormat5;
			this.btnPlay.TextColor = System.Drawing.SystemColors.ControlText;
			this.btnPlay.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.toolTip1.SetToolTip(this.btnPlay, "播放");
			this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
			// 
			// btnPrevFrame
			// 
			this.btnPrevFrame.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom))));
			this.btnPrevFrame.BackColor = System.Drawing.Color.Transparent;
			this.btnPrevFrame.Caption = "";
			this.btnPrevFrame.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnPrevFrame.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnPrevFrame.Disable = global::Soft.Video.Windows.Properties.Resources.framebackSec_disable;
			this.btnPrevFrame.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnPrevFrame.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnPrevFrame.Hover = global::Soft.Video.Windows.Properties.Resources.framebackSec_hover;
			this.btnPrevFrame.Image = global::Soft.Video.Windows.Properties.Resources.framebackSec_normal;
			this.btnPrevFrame.Location = new System.Drawing.Point(252, 8);
			this.btnPrevFrame.Margin = new System.Windows.Forms.Padding(0);
			this.btnPrevFrame.Name = "btnPrevFrame";
			this.btnPrevFrame.Normal = global::Soft.Video.Windows.Properties.Resources.framebackSec_normal;
			this.btnPrevFrame.PressButton = false;
			this.btnPrevFrame.Pressed = global::Soft.Video.Windows.Properties.Resources.framebackSec_press;
			this.btnPrevFrame.PressedFlag = false;
			this.btnPrevFrame.Size = new System.Drawing.Size(29, 27);
			this.btnPrevFrame.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.btnPrevFrame.TabIndex = 144;
			this.btnPrevFrame.TabStop = false;
			stringFormat6.Alignment = System.Drawing.StringAlignment.Center;
			stringFormat6.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat6.LineAlignment = System.Drawing.StringAlignment.Center;
			stringFormat6.Trimming = System.Drawing.StringTrimming.Character;
			this.btnPrevFrame.TextAlignment = stringFormat6;
			this.btnPrevFrame.TextColor = System.Drawing.SystemColors.ControlText;
			this.btnPrevFrame.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.toolTip1.SetToolTip(this.btnPrevFrame, "退一帧");
			this.btnPrevFrame.Click += new System.EventHandler(this.btnPrevFrame_Click);
			// 
			// btnNextFrame
			// 
			this.btnNextFrame.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom))));
			this.btnNextFrame.BackColor = System.Drawing.Color.Transparent;
			this.btnNextFrame.Caption = "";
			this.btnNextFrame.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnNextFrame.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnNextFrame.Disable = global::Soft.Video.Windows.Properties.Resources.frameforwardSec_disable;
			this.btnNextFrame.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnNextFrame.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnNextFrame.Hover = global::Soft.Video.Windows.Properties.Resources.frameforwardSec_hover;
			this.btnNextFrame.Image = global::Soft.Video.Windows.Properties.Resources.frameforwardSec_normal;
			this.btnNextFrame.Location = new System.Drawing.Point(443, 8);
			this.btnNextFrame.Margin = new System.Windows.Forms.Padding(0);
			this.btnNextFrame.Name = "btnNextFrame";
			this.btnNextFrame.Normal = global::Soft.Video.Windows.Properties.Resources.frameforwardSec_normal;
			this.btnNextFrame.PressButton = false;
			this.btnNextFrame.Pressed = global::Soft.Video.Windows.Properties.Resources.frameforwardSec_press;
			this.btnNextFrame.PressedFlag = false;
			this.btnNextFrame.Size = new System.Drawing.Size(29, 27);
			this.btnNextFrame.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.btnNextFrame.TabIndex = 145;
			this.btnNextFrame.TabStop = false;
			stringFormat7.Alignment = System.Drawing.StringAlignment.Center;
			stringFormat7.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat7.LineAlignment = System.Drawing.StringAlignment.Center;
			stringFormat7.Trimming = System.Drawing.StringTrimming.Character;
			this.btnNextFrame.TextAlignment = stringFormat7;
			this.btnNextFrame.TextColor = System.Drawing.SystemColors.ControlText;
			this.btnNextFrame.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.toolTip1.SetToolTip(this.btnNextFrame, "进一帧");
			this.btnNextFrame.Click += new System.EventHandler(this.btnNextFrame_Click);
			// 
			// skinButtonExpand
			// 
			this.skinButtonExpand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.skinButtonExpand.Caption = "";
			this.skinButtonExpand.DialogResult = System.Windows.Forms.DialogResult.None;
			this.skinButtonExpand.Disable = global::Soft.Video.Windows.Properties.Resources.expandSec_disable;
			this.skinButtonExpand.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.skinButtonExpand.ForeColor = System.Drawing.Color.Transparent;
			this.skinButtonExpand.Hover = global::Soft.Video.Windows.Properties.Resources.expandSec_hover;
			this.skinButtonExpand.Image = global::Soft.Video.Windows.Properties.Resources.expandSec_normal;
			this.skinButtonExpand.Location = new System.Drawing.Point(775, 11);
			this.skinButtonExpand.Margin = new System.Windows.Forms.Padding(0);
			this.skinButtonExpand.Name = "skinButtonExpand";
			this.skinButtonExpand.Normal = global::Soft.Video.Windows.Properties.Resources.expandSec_normal;
			this.skinButtonExpand.PressButton = false;
			this.skinButtonExpand.Pressed = global::Soft.Video.Windows.Properties.Resources.expandSec_press;
			this.skinButtonExpand.PressedFlag = false;
			this.skinButtonExpand.Size = new System.Drawing.Size(19, 19);
			this.skinButtonExpand.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.skinButtonExpand.TabIndex = 168;
			this.skinButtonExpand.TabStop = false;
			stringFormat8.Alignment = System.Drawing.StringAlignment.Center;
			stringFormat8.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat8.LineAlignment = System.Drawing.StringAlignment.Center;
			stringFormat8.Trimming = System.Drawing.StringTrimming.Character;
			this.skinButtonExpand.TextAlignment = stringFormat8;
			this.skinButtonExpand.TextColor = System.Drawing.Color.Transparent;
			this.skinButtonExpand.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.toolTip1.SetToolTip(this.skinButtonExpand, "关闭播放列表");
			// 
			// btnWindowMode
			// 
			this.btnWindowMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom))));
			this.btnWindowMode.BackColor = System.Drawing.Color.Transparent;
			this.btnWindowMode.Caption = "";
			this.btnWindowMode.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnWindowMode.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnWindowMode.Disable = global::Soft.Video.Windows.Properties.Resources.splitscreenSec_disable;
			this.btnWindowMode.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnWindowMode.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnWindowMode.Hover = global::Soft.Video.Windows.Properties.Resources.splitscreenSec_hover;
			this.btnWindowMode.Image = global::Soft.Video.Windows.Properties.Resources.splitscreenSec_normal;
			this.btnWindowMode.Location = new System.Drawing.Point(471, 8);
			this.btnWindowMode.Margin = new System.Windows.Forms.Padding(0);
			this.btnWindowMode.Name = "btnWindowMode";
			this.btnWindowMode.Normal = global::Soft.Video.Windows.Properties.Resources.splitscreenSec_normal;
			this.btnWindowMode.PressButton = false;
			this.btnWindowMode.Pressed = global::Soft.Video.Windows.Properties.Resources.splitscreenSec_press;
			this.btnWindowMode.PressedFlag = false;
			this.btnWindowMode.Size = new System.Drawing.Size(29, 27);
			this.btnWindowMode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.btnWindowMode.TabIndex = 140;
			this.btnWindowMode.TabStop = false;
			stringFormat9.Alignment = System.Drawing.StringAlignment.Center;
			stringFormat9.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat9.LineAlignment = System.Drawing.StringAlignment.Center;
			stringFormat9.Trimming = System.Drawing.StringTrimming.Character;
			this.btnWindowMode.TextAlignment = stringFormat9;
			this.btnWindowMode.TextColor = System.Drawing.SystemColors.ControlText;
			this.btnWindowMode.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.toolTip1.SetToolTip(this.btnWindowMode, "切换");
			this.btnWindowMode.Click += new System.EventHandler(this.btnWindowMode_Click);
			// 
			// btnStop
			// 
			this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom))));
			this.btnStop.BackColor = System.Drawing.Color.Transparent;
			this.btnStop.Caption = "";
			this.btnStop.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnStop.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnStop.Disable = global::Soft.Video.Windows.Properties.Resources.StopSec_disable;
			this.btnStop.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnStop.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnStop.Hover = global::Soft.Video.Windows.Properties.Resources.StopSec_hover;
			this.btnStop.Image = global::Soft.Video.Windows.Properties.Resources.StopSec_normal;
			this.btnStop.Location = new System.Drawing.Point(224, 8);
			this.btnStop.Margin = new System.Windows.Forms.Padding(0);
			this.btnStop.Name = "btnStop";
			this.btnStop.Normal = global::Soft.Video.Windows.Properties.Resources.StopSec_normal;
			this.btnStop.PressButton = false;
			this.btnStop.Pressed = global::Soft.Video.Windows.Properties.Resources.StopSec_press;
			this.btnStop.PressedFlag = false;
			this.btnStop.Size = new System.Drawing.Size(29, 27);
			this.btnStop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.btnStop.TabIndex = 138;
			this.btnStop.TabStop = false;
			stringFormat10.Alignment = System.Drawing.StringAlignment.Center;
			stringFormat10.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat10.LineAlignment = System.Drawing.StringAlignment.Center;
			stringFormat10.Trimming = System.Drawing.StringTrimming.Character;
			this.btnStop.TextAlignment = stringFormat10;
			this.btnStop.TextColor = System.Drawing.SystemColors.ControlText;
			this.btnStop.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.toolTip1.SetToolTip(this.btnStop, "停止");
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.DropShadowEnabled = false;
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.contextMenuStrip1.ShowItemToolTips = false;
			this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.panel1.Controls.Add(this.btnRenderSetting);
            this.panel1.Controls.Add(this.btnFullScreen);
            this.panel1.Controls.Add(this.btnReversePlay);
            this.panel1.Controls.Add(this.trackBarSpeed);
            this.panel1.Controls.Add(this.btnControlMode);
            this.panel1.Controls.Add(this.btnLoop);
            this.panel1.Controls.Add(this.lblWindow);
			this.panel1.Controls.Add(this.btnPrevVideo);
			this.panel1.Controls.Add(this.btnNextVideo);
			this.panel1.Controls.Add(this.btnPlay);
			this.panel1.Controls.Add(this.btnPrevFrame);
			this.panel1.Controls.Add(this.btnNextFrame);
			this.panel1.Controls.Add(this.skinButtonExpand);
			this.panel1.Controls.Add(this.btnWindowMode);
			this.panel1.Controls.Add(this.btnStop);
			this.panel1.Location = new System.Drawing.Point(0, 31);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(802, 40);
			this.panel1.TabIndex = 171;
			// 
			// trackBarSpeed
			// 
			this.trackBarSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom))));
			this.trackBarSpeed.BackColor = System.Drawing.Color.Transparent;
			this.trackBarSpeed.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.trackBarSpeed.BorderColor = System.Drawing.SystemColors.ActiveBorder;
			this.trackBarSpeed.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.trackBarSpeed.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(123)))), ((int)(((byte)(125)))), ((int)(((byte)(123)))));
			this.trackBarSpeed.IndentWidth = 5;
			this.trackBarSpeed.Location = new System.Drawing.Point(501, 12);
			this.trackBarSpeed.Maximum = 8;
			this.trackBarSpeed.Minimum = 0;
			this.trackBarSpeed.Name = "trackBarSpeed";
			this.trackBarSpeed.Size = new System.Drawing.Size(145, 19);
			this.trackBarSpeed.TabIndex = 173;
			this.trackBarSpeed.TextTickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBarSpeed.TickColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(146)))), ((int)(((byte)(148)))));
			this.trackBarSpeed.TickHeight = 4;
			this.trackBarSpeed.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBarSpeed.TrackerColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(130)))), ((int)(((byte)(198)))));
			this.trackBarSpeed.TrackerSize = new System.Drawing.Size(19, 11);
			this.trackBarSpeed.TrackLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(93)))), ((int)(((byte)(90)))));
			this.trackBarSpeed.TrackLineHeight = 3;
			this.trackBarSpeed.Value = 4;
			this.trackBarSpeed.ValueChanged += new Soft.Controls.UC.ValueChangedHandler(this.SpeedtrackerBar_ValueChanged);
			this.trackBarSpeed.MouseLeave += new System.EventHandler(this.SpeedtrackerBar_MouseLeave);
			// 
			// btnControlMode
			// 
			this.btnControlMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom))));
			this.btnControlMode.BackColor = System.Drawing.Color.Transparent;
			this.btnControlMode.Caption = "";
			this.btnControlMode.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnControlMode.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnControlMode.Disable = global::Soft.Video.Windows.Properties.Resources.AllControl_diable;
			this.btnControlMode.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnControlMode.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnControlMode.Hover = global::Soft.Video.Windows.Properties.Resources.AllControl_hover;
			this.btnControlMode.Image = global::Soft.Video.Windows.Properties.Resources.AllControl_normal;
			this.btnControlMode.Location = new System.Drawing.Point(168, 8);
			this.btnControlMode.Margin = new System.Windows.Forms.Padding(0);
			this.btnControlMode.Name = "btnControlMode";
			this.btnControlMode.Normal = global::Soft.Video.Windows.Properties.Resources.AllControl_normal;
			this.btnControlMode.PressButton = false;
			this.btnControlMode.Pressed = global::Soft.Video.Windows.Properties.Resources.AllControl_pressed;
			this.btnControlMode.PressedFlag = false;
			this.btnControlMode.Size = new System.Drawing.Size(29, 27);
			this.btnControlMode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.btnControlMode.TabIndex = 170;
			this.btnControlMode.TabStop = false;
			stringFormat11.Alignment = System.Drawing.StringAlignment.Center;
			stringFormat11.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat11.LineAlignment = System.Drawing.StringAlignment.Center;
			stringFormat11.Trimming = System.Drawing.StringTrimming.Character;
			this.btnControlMode.TextAlignment = stringFormat11;
			this.btnControlMode.TextColor = System.Drawing.SystemColors.ControlText;
			this.btnControlMode.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnControlMode.Click += new System.EventHandler(this.btnControlMode_Click);
			// 
			// trackBarPlay
			// 
			this.trackBarPlay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.trackBarPlay.BackColor = System.Drawing.Color.Transparent;
			this.trackBarPlay.BarInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(35)))), ((int)(((byte)(35)))));
			this.trackBarPlay.BarOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
			this.trackBarPlay.BarPenColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(81)))), ((int)(((byte)(81)))));
			this.trackBarPlay.BorderRoundRectSize = new System.Drawing.Size(8, 8);
			this.trackBarPlay.Cursor = System.Windows.Forms.Cursors.Hand;
			this.trackBarPlay.ElapsedInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(181)))), ((int)(((byte)(73)))));
			this.trackBarPlay.ElapsedOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(205)))), ((int)(((byte)(100)))));
			this.trackBarPlay.ForeColor = System.Drawing.Color.Transparent;
			this.trackBarPlay.IntervaCol = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
			this.trackBarPlay.LargeChange = ((uint)(1u));
			this.trackBarPlay.Location = new System.Drawing.Point(3, 2);
			this.trackBarPlay.Maximum = 100000;
			this.trackBarPlay.Name = "trackBarPlay";
			this.trackBarPlay.RightInterval = 1000;
			this.trackBarPlay.Size = new System.Drawing.Size(658, 30);
			this.trackBarPlay.SmallChange = ((uint)(1u));
			this.trackBarPlay.TabIndex = 170;
			this.trackBarPlay.Text = "colorSlider1";
			this.trackBarPlay.ThumbInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(213)))), ((int)(((byte)(213)))));
			this.trackBarPlay.ThumbRoundRectSize = new System.Drawing.Size(8, 8);
			this.trackBarPlay.ThumbSize = 10;
			this.trackBarPlay.Value = 0;
			this.trackBarPlay.MouseCaptureChanged += new System.EventHandler(this.trackBarPlay_MouseCaptureChanged);
			this.trackBarPlay.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trackBarPlay_MouseDown);
			// 
			// lblTimeLogo
			// 
			this.lblTimeLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblTimeLogo.Image = global::Soft.Video.Windows.Properties.Resources.TimeLogo;
			this.lblTimeLogo.Location = new System.Drawing.Point(668, 7);
			this.lblTimeLogo.Name = "lblTimeLogo";
			this.lblTimeLogo.Size = new System.Drawing.Size(20, 22);
			this.lblTimeLogo.TabIndex = 172;
			// 
			// btnRenderSetting
			// 
			this.btnRenderSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRenderSetting.Caption = "";
			this.btnRenderSetting.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnRenderSetting.Disable = global::Soft.Video.Windows.Properties.Resources.skinButtonFullScreen_Disable;
			this.btnRenderSetting.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.btnRenderSetting.ForeColor = System.Drawing.Color.Transparent;
			this.btnRenderSetting.Hover = global::Soft.Video.Windows.Properties.Resources.skinButtonFullScreen_Hover;
			this.btnRenderSetting.Image = global::Soft.Video.Windows.Properties.Resources.skinButtonFullScreen_Normal;
			this.btnRenderSetting.Location = new System.Drawing.Point(750, 11);
			this.btnRenderSetting.Margin = new System.Windows.Forms.Padding(0);
			this.btnRenderSetting.Name = "btnRenderSetting";
			this.btnRenderSetting.Normal = global::Soft.Video.Windows.Properties.Resources.skinButtonFullScreen_Normal;
			this.btnRenderSetting.PressButton = false;
			this.btnRenderSetting.Pressed = global::Soft.Video.Windows.Properties.Resources.skinButtonFullScreen_Pressed;
			this.btnRenderSetting.PressedFlag = false;
			this.btnRenderSetting.Size = new System.Drawing.Size(24, 24);
			this.btnRenderSetting.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.btnRenderSetting.TabIndex = 176;
			this.btnRenderSetting.TabStop = false;
			stringFormat12.Alignment = System.Drawing.StringAlignment.Center;
			stringFormat12.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat12.LineAlignment = System.Drawing.StringAlignment.Center;
			stringFormat12.Trimming = System.Drawing.StringTrimming.Character;
			this.btnRenderSetting.TextAlignment = stringFormat12;
			this.btnRenderSetting.TextColor = System.Drawing.Color.Transparent;
			this.btnRenderSetting.TextFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.toolTip1.SetToolTip(this.btnRenderSetting, "屏幕切换");
			this.btnRenderSetting.Click += new System.EventHandler(this.btnRenderSetting_Click);
			// 
			// PositionSlider
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
			this.CausesValidation = false;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.trackBarPlay);
			this.Controls.Add(this.lblTimeLogo);
			this.Controls.Add(this.lblPlayTime);
			this.ForeColor = System.Drawing.Color.Transparent;
			this.Name = "PositionSlider";
			this.Size = new System.Drawing.Size(802, 77);
            ((System.ComponentModel.ISupportInitialize)(this.btnFullScreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReversePlay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnLoop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPrevVideo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnNextVideo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPlay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPrevFrame)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnNextFrame)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.skinButtonExpand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnWindowMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnStop)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnControlMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnRenderSetting)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
