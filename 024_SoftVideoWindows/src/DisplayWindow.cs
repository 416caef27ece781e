/*
 * Shows one video window as a black panel, displayPanel, holding a PictureBox, displayImage, which
 * shows each frame as a stretched background image. The panel is sized and centred by aspect ratio
 * (SetDisplayAspectRatio, reapplied from OnResize) or by the native video size (OnRescaleSize).
 * The image is normally the same size as the panel, but SetDisplayZoom enlarges it around the
 * pointer and a left-button drag pans it; Refresh resets both. Mouse, drag and wheel events from
 * the image are passed on to the window's own handlers. Pointer moves over the top quarter of the
 * window during playback show an overlay bar, which is created on first use.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;
using Soft.VideoBase;

namespace Soft.Video.Windows
{
    [ToolboxItem(false)]
    internal class DisplayWindow : MediaDisplayWindow
    {
        /// <summary>
        /// The same player given to the base constructor; OnRescaleSize reads the video's native
        /// size from its Provider.
        /// </summary>
        readonly MediaPlayerBase _player;

        /// <summary>
        /// The zoom step as a fraction of the panel size: for a 400x300 panel, each step adds or
        /// removes 100x75 pixels of image.
        /// </summary>
        private const float Factor = .25f;

        /// <summary>
        /// True from a left-button press on the image until its release; panning in MouseMove
        /// happens only while it is set.
        /// </summary>
        private bool _isPress;
        /// <summary>
        /// The press point in the image's own coordinates; the image moves during a drag, so this
        /// point stays under the cursor.
        /// </summary>
        Point _oPointClicked;
        /// <summary>
        /// The last screen cursor position seen by OnMouseMove, used to drop move events where the
        /// pointer has not moved.
        /// </summary>
        Point _lastPoint;

        public DisplayWindow(MediaPlayerBase player)
            : base(player)
        {
            InitializeComponent();

            _player = player;

            // The image covers the window's visible area, so its events are raised again through
            // the window's own On* methods for the window's subscribers.
            displayImage.Click += displayImage_Click;
            displayImage.DoubleClick += displayImage_DoubleClick;
            displayImage.MouseDown += displayImage_MouseDown;
            displayImage.MouseMove += displayImage_MouseMove;
            displayImage.MouseUp += displayImage_MouseUp;
            displayImage.DragEnter += displayImage_DragEnter;
            displayImage.DragDrop += displayImage_DragDrop;
            displayImage.MouseWheel += displayImage_MouseWheel;
        }

        void displayImage_MouseWheel(object sender, MouseEventArgs e)
        {
            OnMouseWheel(e);
        }

        public override System.Windows.Forms.Control DisplayControl
        {
            get { return displayImage; }
        }

        protected override void OnResize(EventArgs e)
        {
            // Zero means no ratio has been stored yet, so the panel keeps its size.
            if (_aspectRatio != 0)
            {
                SetDisplayAspectRatio(_aspectRatio);
            }

            base.OnResize(e);
        }

        /// <summary>
        /// A positive argument is stored for later resizes. PlayScale may then replace the local
        /// ratio, but the stored value stays the caller's, so returning to Original uses it again.
        /// </summary>
        public override void SetDisplayAspectRatio(double aspectRatio)
        {
            if (aspectRatio > 0)
            {
                _aspectRatio = aspectRatio;
            }

            Size size;

            switch (PlayScale)
            {
                case DisplayScale.Original:
                    break;

                case DisplayScale.SixteenThanNine:
                    aspectRatio = 1.778;
                    break;

                case DisplayScale.FourThanThree:
                    aspectRatio = 1.333;
                    break;

                // Uses height over width, the inverse ratio: a 1920x1080 video gives 0.5625. With
                // no provider, the passed ratio is kept.
                case DisplayScale.RatioReversal:
                    var vp = MediaPlayer.Provider;
                    if (vp!=null)
                        aspectRatio =(double)vp.VideoSize.Height / vp.VideoSize.Width;
                    break;
            }

            // A ratio no wider than the window fills the height, otherwise the width. Example:
            // window 800x400 (2.0), ratio 1.333 gives width ceil(533.2)=534, size 534x400,
            // location (133, 0).
            if (aspectRatio <= Width / (Height * 1.0))
            {
                size = new Size((int)Math.Ceiling(Height * aspectRatio), Height);
            }

            else
            {
                size = new Size(Width, (int)Math.Ceiling(Width / aspectRatio));
            }

            // FullWindow ignores the ratio computed above and fills the window.
            if (PlayScale == DisplayScale.FullWindow)
            {
                size = new Size(Width, Height);
            }

            displayPanel.Size = size;

            displayPanel.Location = new Point((Width - size.Width) / 2, (Height - size.Height) / 2);
        }

        /// <summary>
        /// Starts from the native video size, or from the window size with no provider. X1 clamps
        /// it to the window and X2 doubles it first. Each dimension is clamped on its own, so the
        /// shape can change: a 640x480 video at X2 in a 1000x800 window becomes 1280x960, then
        /// 1000x800. Other modes use the size unchanged.
        /// </summary>
        protected override void OnRescaleSize()
        {
            Size size = new Size(Width, Height);

            if (_player.Provider!=null)
            {
                size = _player.Provider.VideoSize;
            }

            switch (ReSize)
            {
                case RescaleSize.X1Size:
                    if (size.Width > Width)
                    {
                        size.Width = Width;
                    }
                    if (size.Height > Height)
                    {
                        size.Height = Height;
                    }
                    break;

                case RescaleSize.X2Size:
                    size.Width = size.Width * 2;
                    size.Height = size.Height * 2;
                    if (size.Width > Width)
                    {
                        size.Width = Width;
                    }
                    if (size.Height > Height)
                    {
                        size.Height = Height;
                    }
                    break;
            }

            displayPanel.Size = size;

            displayPanel.Location = new Point((Width - size.Width) / 2, (Height - size.Height) / 2);
        }

        public override void SetDisplayBitmap(Bitmap bitmap)
        {
            // The previous bitmap is disposed when a new one arrives, so a bitmap handed in here
            // must not be used once a later one replaces it.
            if (displayImage.BackgroundImage != null)
            {
                displayImage.BackgroundImage.Dispose();
                displayImage.BackgroundImage = null;
            }

            displayImage.BackgroundImage = bitmap;
        }

        /// <summary>
        /// pt is in window coordinates and is converted to image coordinates through screen
        /// coordinates. The pointer's relative position in the image is saved first. It is used
        /// after resizing to move the image so the same pixel stays under the pointer.
        /// </summary>
        public override void SetDisplayZoom(Point pt, bool big)
        {
            pt = displayImage.PointToClient(PointToScreen(pt));

            var w = (int)(displayPanel.Width * Factor);
            var h = (int)(displayPanel.Height * Factor);
            var factorX = (float)pt.X / displayImage.Width;//X坐标所占总长度比例
            var factorY = (float)pt.Y / displayImage.Height;//Y坐标所占总高度比例
            if (big)
            {
                // Enlarging stops once the image is more than eight times the panel width.
                if (displayImage.Width > displayPanel.Width * 8)
                {
                    return;
                }

                displayImage.Width = displayImage.Width + w;
                displayImage.Height = displayImage.Height + h;
            }
            else
            {
                var oldw = displayImage.Width - w;
                var oldh = displayImage.Height - h;

                // Shrinking happens only while both dimensions stay larger than the panel.
                // Otherwise the image snaps back to fill the panel exactly, and no repositioning
                // is needed.
                if (oldw > displayPanel.Width && oldh > displayPanel.Height)
                {
                    displayImage.Width = oldw;
                    displayImage.Height = oldh;
                }
                else
                {
                    displayImage.Bounds = displayPanel.ClientRectangle;
                    return;
                }
            }

            // Example: image 400 wide at Left 0, pt.X 100, so factorX 0.25. After growing to 500,
            // newCX is 125 and Left becomes -25, which keeps the pointed pixel in place.
            int newCX = (int)(displayImage.Width * factorX);
            int deltaX = -(newCX - pt.X);
            displayImage.Left = displayImage.Left + deltaX;
            // The parent is displayPanel. The right edge may not come inside the panel and Left
            // may not go above 0, so no black gap shows.
            if (displayImage.Left + displayImage.Width < displayImage.Parent.Width)
            {
                displayImage.Left = displayImage.Parent.Width - displayImage.Width;
            }

            if (displayImage.Left > 0)
            {
                displayImage.Left = 0;
            }

            int newCY = (int)(displayImage.Height * factorY);
            int deltaY = -(newCY - pt.Y);
            displayImage.Top = displayImage.Top + deltaY;
            if (displayImage.Top + displayImage.Height < displayImage.Parent.Height)
            {
                displayImage.Top = displayImage.Parent.Height - displayImage.Height;
            }

            if (displayImage.Top > 0)
            {
                displayImage.Top = 0;
            }
        }

        public override void ShowMediaSettings()
        {
            // Windows with Index above 3 get no settings dialog.
            if (Index>3)
                return;

            // ParametersControl is used when set, otherwise ParametersForm. It is filled from the
            // current RenderParams and shown modally.
            var dlg = MediaPlayer.ParametersControl??MediaPlayer.ParametersForm;
            dlg.Init(RenderParams);
            dlg.ShowDialog();
        }

        public override void Refresh()
        {
            base.Refresh();

            // Ends any zoom or pan by matching the panel's size at the origin.
            displayImage.Size = displayPanel.Size;
            displayImage.Location = new Point(0, 0);
        }

        void displayImage_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }

        void displayImage_DoubleClick(object sender, EventArgs e)
        {
            OnDoubleClick(e);            
        }

        void displayImage_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                _isPress = true;
                _oPointClicked = new Point(e.X, e.Y);
                displayImage.Focus();
                Cursor = System.Windows.Forms.Cursors.Hand;
            }

            // Raised for every button, with coordinates still relative to the image.
            OnMouseDown(e);
        }

        void displayImage_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (_isPress)
                {
                    Cursor = System.Windows.Forms.Cursors.Hand;

                    // e is relative to the image, which moves with each step, so this difference
                    // is the motion since the last applied move.
                    int deltaX = e.X - _oPointClicked.X;
                    int deltaY = e.Y - _oPointClicked.Y;

                    int left = displayImage.Left + deltaX;
                    int top = displayImage.Top + deltaY;

                    // Moving right or down, Left and Top are held at or below 0 so the near edge
                    // never leaves a gap.
                    if(deltaX > 0)
                    {
                        displayImage.Left = Math.Min(left, 0);
                    }
                    if (deltaY > 0)
                    {
                        displayImage.Top = Math.Min(top, 0);
                    }

                    if (deltaX<0)
                    {
                        // maxX is how far the image overhangs the panel. When the image equals the
                        // panel it is 0, so Left is held at exactly 0 and an unzoomed image cannot
                        // be dragged.
                        int maxX = displayImage.Width - displayPanel.Width;
                        displayImage.Left = Math.Max(left, -maxX);
                    }
                    if (deltaY < 0)
                    {
                        int maxY = displayImage.Height - displayPanel.Height;
                        displayImage.Top = Math.Max(top, -maxY);
                    }
                }
            }

            // The point is converted to window coordinates, because OnMouseMove tests it against
            // the window's top quarter.
            var p = PointToClient(displayImage.PointToScreen(e.Location));
            var argPic = new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);

            OnMouseMove(argPic);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // When the position is unchanged, base.OnMouseMove is not raised either.
            if (Cursor.Position.X == _lastPoint.X && _lastPoint.Y == Cursor.Position.Y)
            {
                return;
            }
            _lastPoint = Cursor.Position;

            if (MediaPlayer.ShowWindowOverlayBar)
            {
                // The top quarter of the window: a 480x360 window gives 0,0,480,90.
                var overRect = new Rectangle(0, 0, Width, Height / 4);
                Point point;
                // A Form bar is a separate top-level window, so the test is done in screen
                // coordinates: the rectangle moves to the window's screen position and the pointer
                // is converted. Otherwise both stay in window coordinates.
                if (OverlayBar is Control && OverlayBar is Form)
                {
                    var pTemp = containerControl.PointToScreen(Location);
                    point = PointToScreen(e.Location);
                    overRect.Location = pTemp;
                }
                else
                {
                    point = e.Location;
                }
                if (overRect.Contains(point) && RealPlayer.IsPlaying)
                {
                    // Only this window's bar stays visible; the bars of the container's other
                    // windows are hidden first.
                    HideOtherOverBar();
                    var arg = new MediaWindowOverlayBarShowingEventArgs(this, OverlayBar);
                    // Handlers of the player's showing event may supply a bar through
                    // arg.OverlayBar. It is read only while this window has none, and
                    // DefaultWindowOverlayBar is used when none is given.
                    MediaPlayer.OnWindowOverlayBarShowing(arg);
                    if (OverlayBar == null)
                    {
                        var bar = arg.OverlayBar ?? new DefaultWindowOverlayBar();
                        bar.ContainerWindow = this;
                        // A non-Form bar becomes a child control on top of the video. A Form bar
                        // is positioned in screen coordinates further down.
                        if (bar is Control && !(bar is Form))
                        {
                            var coll = (Control)bar;
                            Controls.Add(coll);
                            ((Control)bar).BringToFront();
                        }
                        ((Control)bar).Click += (sender, arg2) =>
                                         {
                                             // Clicking the bar selects this window in the
                                             // container.
                                             containerControl.SetSelectedMediaDisplayWindow(this);
                                         };
                        ((Control)bar).MouseLeave += (sender, arg2) =>
                                              {
                                                  // In full screen, the bar stays visible on leave
                                                  // while the selected window's Index is 0 or 1.
                                                  if (MediaPlayer.FullScreen)
                                                  {
                                                      if (containerControl.SelectedWindow.Index == 0 || containerControl.SelectedWindow.Index == 1)
                                                          return;
                                                  }
                                                  try
                                                  {
                                                      // The bar hides only once the cursor is outside the
                                                      // window's top quarter in screen coordinates. Any
                                                      // exception here hides it too and is written to
                                                      // debug output.
                                                      Point pTemp = containerControl.PointToScreen(Location);
                                                      var overlayRect = new Rectangle(pTemp.X, pTemp.Y, Width, Height / 4);
                                                      if (!overlayRect.Contains(MousePosition))
                                                      {
                                                          ((Control)sender).Hide();
                                                      }
                                                  }
                                                  catch (Exception ex)
                                                  {
                                                      ((Control)sender).Hide();
                                                      Debug.WriteLine(ex);
                                                  }
                                              };
                        // Stored so later moves reuse this bar instead of creating one and
                        // attaching its handlers again.
                        OverlayBar = bar;
                    }
                    ((Control)OverlayBar).Width = Width;
                    ((Control)OverlayBar).Location = OverlayBar is Control && !(OverlayBar is Form) ? new Point(1, 1) :
                    containerControl.PointToScreen(Location);
                    // A child bar sits at (1,1) inside the window and a Form bar at the window's
                    // screen location; X and Y copy whichever applies.
                    OverlayBar.X = ((Control)OverlayBar).Left;
                    OverlayBar.Y = ((Control)OverlayBar).Top;
                    OverlayBar.Show();
                }
                else
                {
                    if (OverlayBar != null)
                    {
                        OverlayBar.Hide();
                    }
                }
            }

            base.OnMouseMove(e);
        }

        private void HideOtherOverBar()
        {
            foreach (var window in MediaPlayer.WindowContainer.MediaDisplayWindows)
            {
                if (window.OverlayBar != null && !window.Equals(this))
                {
                    window.OverlayBar.Hide();
                }
            }
        }

        void displayImage_MouseUp(object sender, MouseEventArgs e)
        {
            // The base mouse-up is raised before the drag ends and before any context menu opens.
            OnMouseUp(e);

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                _isPress = false;
                Cursor = System.Windows.Forms.Cursors.Default;
            }
            // A right-button release opens WContextMenu, if one is set.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if(WContextMenu != null)
                {
                    WContextMenu.IsOpen = true;
                }
            }
        }

        void displayImage_DragEnter(object sender, DragEventArgs e)
        {
            OnDragEnter(e);
        }

        void displayImage_DragDrop(object sender, DragEventArgs e)
        {
            OnDragDrop(e);
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.displayPanel = new System.Windows.Forms.Panel();
            this.displayImage = new System.Windows.Forms.PictureBox();
            this.displayPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.displayImage)).BeginInit();
            this.SuspendLayout();
            // 
            // displayPanel
            // 
            this.displayPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.displayPanel.BackColor = System.Drawing.Color.Black;
            this.displayPanel.Controls.Add(this.displayImage);
            this.displayPanel.Location = new System.Drawing.Point(13, 0);
            this.displayPanel.Name = "displayPanel";
            this.displayPanel.Size = new System.Drawing.Size(449, 339);
            this.displayPanel.TabIndex = 0;
            // 
            // displayImage
            // 
            this.displayImage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.displayImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.displayImage.Location = new System.Drawing.Point(0, 0);
            this.displayImage.Name = "displayImage";
            this.displayImage.Size = new System.Drawing.Size(449, 339);
            this.displayImage.TabIndex = 0;
            this.displayImage.TabStop = false;
            // 
            // DisplayWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.displayPanel);
            this.Name = "DisplayWindow";
            this.Size = new System.Drawing.Size(474, 339);
            this.displayPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.displayImage)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Sized and centred by the aspect and rescale methods; displayImage inside it is resized
        /// and moved by zoom and pan.
        /// </summary>
        private System.Windows.Forms.Panel displayPanel;
        private System.Windows.Forms.PictureBox displayImage;
        #endregion
    }
}
