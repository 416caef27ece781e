/*
 * Shows a media player's video container and play bar in a borderless, maximized modal window on
 * the monitor under the mouse cursor. StartView raises FullScreenShowing, moves the player's
 * WindowContainer into the fill panel and its MediaPlayBar into the bottom panel, then blocks in
 * ShowDialog. ExitView takes both controls back out, raises FullScreenExiting and sets
 * DialogResult, which closes the dialog and lets StartView return. With isHide true, a timer shows
 * the bar only while the cursor is near the bottom edge.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Soft.VideoBase;

namespace Soft.Video.Windows
{
    internal partial class FullScreenForm : Form
    {
        /// <summary>
        /// Player whose controls are borrowed while full screen is shown; it stays null if the
        /// constructor is given null.
        /// </summary>
        private readonly MediaPlayerBase ovmediaPlayer;

        internal event EventHandler FullScreenShowing;

        internal event EventHandler FullScreenExiting;

        [DllImport("User32.dll")]
        private static extern int GetCursorPos(out Point point);

        private FullScreenForm() :this(null,true) { }
        private readonly bool _isFullHidePlayBar=false;
        /// <summary>
        /// The bottom panel takes the play bar's height so the bar fits it exactly; isHide turns on
        /// auto-hiding of that panel in StartView.
        /// </summary>
        public FullScreenForm(MediaPlayerBase mediaPlayer,bool isHide)
        {
            InitializeComponent();
            _isFullHidePlayBar = isHide;

            if (mediaPlayer != null)
            {
                ovmediaPlayer = mediaPlayer;
                this.sliderPanel.Height = mediaPlayer.MediaPlayBar.Height;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
        }

        /// <summary>
        /// ProcessCmdKey runs before the focused control sees the key, so the player's hotkeys
        /// reach the play bar even when the video container has focus; returning true marks the key
        /// as handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            
            if (ovmediaPlayer.EnableHotkey && ovmediaPlayer.Hotkeys.Contains(keyData))
            {
                ovmediaPlayer.MediaPlayBar.ProcessHotkeys(keyData);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
        }

        public void StartView()
        {
            OnFullScreenShowing(EventArgs.Empty);
            // Layout is suspended while the controls are moved between parents, so each panel lays
            // out once at the end.
            screenPanel.SuspendLayout();
            sliderPanel.SuspendLayout();
            try
            {
                screenPanel.Controls.Add(ovmediaPlayer.WindowContainer);
                sliderPanel.Controls.Add(ovmediaPlayer.MediaPlayBar);
                if (this._isFullHidePlayBar)
                {
                    // Polls the cursor every 500 ms; a new timer is made on each StartView call.
                    _timer = new Timer();
                    _timer.Tick += _timer_Tick;
                    _timer.Interval = 500;
                    _timer.Start();
                }
            }
            finally
            {
                screenPanel.ResumeLayout(true);
                sliderPanel.ResumeLayout(false);
            }

            Point point;
            GetCursorPos(out point);//获取鼠标的坐标
            Rectangle screen;

            // StartPosition must become Manual, or CenterScreen would override Left and Top; if no
            // working area contains the cursor, the form keeps CenterScreen.
            foreach (Screen sc in Screen.AllScreens)//获取所有屏幕
            {
                if (sc.WorkingArea.Contains(point))//如果屏幕的的可使用大小包含鼠标坐标
                {
                    screen = sc.WorkingArea;
                    this.StartPosition = FormStartPosition.Manual;
                    this.Left = screen.Left;//在这个屏幕的左边坐标开始全屏
                    this.Top = screen.Top;//在这个屏幕的上边坐标开始全屏
                    break;
                }
            }
            // Modal; returns only after ExitView sets DialogResult or the form is closed.
            ShowDialog();
        }

        private Timer _timer = null;

        private void _timer_Tick(object sender, EventArgs e)
        {
            // With a 513-pixel screenPanel and a 94-pixel bar, the bar is visible only while the
            // cursor's Y within screenPanel is 419 or more.
            sliderPanel.Visible = screenPanel.PointToClient(Cursor.Position).Y >= screenPanel.Height - sliderPanel.Height;   
        }
        public void ExitView()
        {
            screenPanel.SuspendLayout();
            sliderPanel.SuspendLayout();
            try
            {
                screenPanel.Controls.Remove(ovmediaPlayer.WindowContainer);
                sliderPanel.Controls.Remove(ovmediaPlayer.MediaPlayBar);
            }
            finally
            {
                screenPanel.ResumeLayout(false);
                sliderPanel.ResumeLayout(false);
            }

            // Raised after the controls have left this form's panels, so handlers can give them a
            // new parent.
            OnFullScreenExiting(EventArgs.Empty);
            if (_timer != null)
            {
                _timer.Stop();
            }
            DialogResult = DialogResult.Cancel;
        }

        protected void OnFullScreenShowing(EventArgs e)
        {
            if (FullScreenShowing != null)
            {
                FullScreenShowing(this, e);
            }
        }

        protected void OnFullScreenExiting(EventArgs e)
        {
            if (FullScreenExiting != null)
            {
                FullScreenExiting(this, e);
            }
        }

        /// <summary>
        /// Converts the sender's mouse position to this form's client coordinates by way of screen
        /// coordinates, then passes it to OnMouseMove.
        /// </summary>
        private void WindowContainer_MouseMove(object sender, MouseEventArgs e)
        {
            Point point = PointToClient(((Control)sender).PointToScreen(e.Location));

            MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta);

            OnMouseMove(args);
        }
    }
}
