/*
 * Provides the WinForms surface for one video view of a MediaPlayerBase, plus the event-argument
 * types raised around such views. The window keeps a player reference and an Index. RealPlayer and
 * RenderParams both resolve the inner player through player.InternalGetPlayer(index), so both
 * depend on Index being assigned first. SetVideoRotateAngle writes rotation into those render
 * params and switches PlayScale between Original and RatioReversal; the PlayScale setter re-runs
 * OnResize. The aspect-ratio, bitmap, zoom, settings and rescale hooks are empty virtuals for
 * subclasses. OnPaint overdraws the frame with a custom border when BorderStyle is FixedSingle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Soft.VideoBase;

namespace Soft.Video.Windows
{
    /// <summary>
    /// Keeps the control out of the designer toolbox; instances are built through the protected
    /// constructor that takes a player.
    /// </summary>
    [ToolboxItem(false)]
    public class MediaDisplayWindow : UserControl
    {
        #region DllImport
        [DllImport("user32.dll")]
        private static extern IntPtr GetWindowDC(IntPtr hwnd);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);
        #endregion

        #region variables
        protected double _aspectRatio = 0;
        #endregion

        #region parameters
        private MediaPlayerBase player;
        internal MediaWindowContainer containerControl;
        private IWindowOverlayBar _overlayBar;
        public IWindowOverlayBar OverlayBar
        {
            get { return _overlayBar; }
            set { _overlayBar = value; }
        }

        public IContextMenu WContextMenu;
        #endregion

        #region ctors
        /// <summary>
        /// Chains to the main constructor with a null player, so MediaPlayer returns null. On such
        /// an instance RealPlayer throws a NullReferenceException, and so does RenderParams once
        /// Index is non-negative.
        /// </summary>
        private MediaDisplayWindow() : this(null)
        {
        }

        private bool active = true;
        /// <summary>
        /// -1 means no slot has been assigned yet, and RenderParams returns null while it is
        /// negative. Only code in this assembly can set it.
        /// </summary>
        private int index = -1;

        private int borderWidth = 1;
        private Color borderColor = Color.Black;
        /// <summary>
        /// Double buffering with user paint avoids flicker. ResizeRedraw repaints the whole control
        /// on every resize, so the border is redrawn at the new size. AllowDrop lets the window
        /// receive drag-and-drop events.
        /// </summary>
        protected MediaDisplayWindow(MediaPlayerBase player)
        {
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            // Left false so background erasing goes through the separate WM_ERASEBKGND message
            // instead of being folded into WM_PAINT.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, false);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.AllowDrop = true;
            this.player = player;
        }

        #endregion

        #region properties

        public MediaPlayerBase MediaPlayer
        {
            get { return player; }
        }

        private DisplayScale _playScale = DisplayScale.Original;
        [System.ComponentModel.Browsable(false)]
        public DisplayScale PlayScale
        {
            get { return _playScale; }
            // Re-runs resize handling at once so the view is laid out with the new scale. Because
            // the argument is null, any OnResize override must not read its EventArgs.
            set { _playScale = value; OnResize(null); }
        }

        private RescaleSize _reSize = RescaleSize.None;
        [System.ComponentModel.Browsable(false)]
        public RescaleSize ReSize
        {
            get { return _reSize; }
            // Only notifies the OnRescaleSize hook, which does nothing here, so subclasses decide
            // what a rescale means.
            set { _reSize = value; OnRescaleSize(); }
        }

        protected virtual void OnRescaleSize()
        {
        
        }

        /// <summary>
        /// Get the control who will display the content of the player
        /// </summary>
        public virtual System.Windows.Forms.Control DisplayControl
        {
            get { return this; }
        }


        public IVideoPlayer RealPlayer
        {
            // Unlike RenderParams, this makes no Index check, so Index should be assigned before
            // this is read.
            get { return player.InternalGetPlayer(index); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether display is visible
        /// </summary>
        public bool Active
        {
            get
            { return active; }
            set
            {
                // Acts only on a change and keeps Visible and the active flag in step. Setting
                // Visible directly does not update this flag.
                if (value != active)
                {
                    this.Visible = value;
                    active = value;
                }
            }
        }

        /// <summary>
        /// Gets the display window index
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int Index
        {
            get { return index; }
            internal set { index = value; }
        }

        public RenderParams RenderParams
        {
            get
            {
                if (index >= 0)
                {
                    return player.InternalGetPlayer(index).Renderer.RenderParams;
                }
                return null;
            }
        }
        /// <summary>
        /// The angle is truncated to int and must be a multiple of 90, otherwise the call does
        /// nothing: 45 is ignored, while 90.7 truncates to 90 and is accepted. Every step reads
        /// RenderParams again, so Index must be non-negative or the null result throws.
        /// </summary>
        public void SetVideoRotateAngle(double rotateAngle, bool isSet = true)
        {
            if ((int)rotateAngle % 90 != 0)
                return;
            if (isSet)
            {
                RenderParams.SetFilter(RenderFilters.rotate, true);
                RenderParams.IsUseCorrect = true;
                RenderParams.RotateAngle = rotateAngle;
                // Odd quarter turns swap the frame's width and height. For 270, 270 / 90 = 3 and 3
                // % 2 == 1, so Original becomes RatioReversal; 180 gives 2, which goes back to
                // Original. Any other PlayScale is left untouched in both branches.
                if ((int)rotateAngle / 90 % 2 == 1 )
                {
                    if (PlayScale == DisplayScale.Original)
                        PlayScale = DisplayScale.RatioReversal;
                }
                else
                {
                    if (PlayScale == DisplayScale.RatioReversal)
                        PlayScale = DisplayScale.Original;
                }
            }
            else
            {
                // Turning rotation off clears the filter and the correction flag but leaves
                // RotateAngle as it was. It undoes only the RatioReversal scale.
                RenderParams.SetFilter(RenderFilters.rotate, false);
                RenderParams.IsUseCorrect = false;
                if (PlayScale == DisplayScale.RatioReversal)
                {
                    PlayScale = DisplayScale.Original;
                }
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// This and the next three methods are empty extension points; this class itself does
        /// nothing for aspect ratio, bitmaps, zoom or settings.
        /// </summary>
        public virtual void SetDisplayAspectRatio(double aspectRatio)
        {
        }

        public virtual void SetDisplayBitmap(System.Drawing.Bitmap bitmap)
        {         
        }

        public virtual void SetDisplayZoom(System.Drawing.Point p, bool big)
        {
        }

        public virtual void ShowMediaSettings()
        {
        }
        #endregion

        #region members
        [System.ComponentModel.Description("The border color of the control.")]
        [System.ComponentModel.Category("Appearance")]
        public Color BorderColor
        {
            get { return this.borderColor; }
            set
            {
                // Repaints only on an actual change, so assigning the same color again causes no
                // redraw.
                if (value != this.borderColor)
                {
                    this.borderColor = value;
                    this.Invalidate();
                }
            }
        }

        [System.ComponentModel.Description("The border width of the control.")]
        [System.ComponentModel.Category("Appearance")]
        public int BorderWidth
        {
            get { return this.borderWidth; }
            set
            {
                if (value != this.borderWidth)
                {
                    this.borderWidth = value;
                    this.Invalidate();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // GetWindowDC gives a device context whose origin is the window's top-left corner,
            // including the non-client frame. The rectangle from 0,0 at the control's full Width
            // and Height therefore paints the custom color and width over the standard single-line
            // border.
            if (BorderStyle == BorderStyle.FixedSingle)
            {// draw border
                // get the Graphics class for this window - since NonClientPaint
                // isn't passed a parameter for it like Paint() is.
                IntPtr hdc = GetWindowDC(this.Handle);

                Graphics g = Graphics.FromHdc(hdc);

                // draw the border
                ControlPaint.DrawBorder(g,
                    new Rectangle(0, 0, this.Width, this.Height),
                    borderColor, borderWidth, ButtonBorderStyle.Solid,
                    borderColor, borderWidth, ButtonBorderStyle.Solid,
                    borderColor, borderWidth, ButtonBorderStyle.Solid,
                    borderColor, borderWidth, ButtonBorderStyle.Solid);

                // done with the Graphics object.
                g.Dispose();

                // release back the DC
                ReleaseDC(this.Handle, hdc);
            }

            // Runs after the border is drawn, so Paint handlers attached to the control still fire
            // on every paint.
            base.OnPaint(e);
        }
        #endregion

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MediaDisplayWindow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "MediaDisplayWindow";
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// Stores the window in the inherited ControlEventArgs.Control slot instead of in a field of
    /// its own.
    /// </summary>
    public class MediaDisplayWindowEventArgs : ControlEventArgs
    {
        public MediaDisplayWindowEventArgs(MediaDisplayWindow displayWindow)
            : base(displayWindow)
        {
        }

        public MediaDisplayWindow DisplayWindow
        {
            // The cast cannot fail because the only constructor accepts a MediaDisplayWindow.
            get { return (MediaDisplayWindow)this.Control; }
        }
    }

    /// <summary>
    /// Only this assembly can create it, but WindowSize has a public setter, so handlers can
    /// replace the size they were given.
    /// </summary>
    public class MediaDisplayWindowResizingEventArgs : EventArgs
    {
        private Size winSize;

        internal MediaDisplayWindowResizingEventArgs(Size size)
        {
            winSize = size;
        }

        public Size WindowSize
        {
            get { return winSize; }
            set { winSize = value; }
        }
    }
    /// <summary>
    /// Carries the newly selected window together with its slot index; both are fixed at
    /// construction.
    /// </summary>
    public class MediaPlayerSelectedWindowChangedEventArgs : EventArgs
    {
        private MediaDisplayWindow window;
        private int windowIndex;

        public MediaPlayerSelectedWindowChangedEventArgs(
            MediaDisplayWindow window, int windowIndex)
        {
            this.window = window;
            this.windowIndex = windowIndex;
        }

        public MediaDisplayWindow Window
        {
            get { return window; }
        }

        public int WindowIndex
        {
            get { return windowIndex; }
        }
    }

    public class MediaWindowOverlayBarShowingEventArgs : EventArgs
    {
        private MediaDisplayWindow window;
        private IWindowOverlayBar overlayBar;

        public MediaWindowOverlayBarShowingEventArgs(MediaDisplayWindow window, IWindowOverlayBar overlayBar)
        {
            this.window = window;
            this.overlayBar = overlayBar;
        }

        public MediaDisplayWindow Window
        {
            get { return window; }
        }

        public IWindowOverlayBar OverlayBar
        {
            get { return overlayBar; }
            // Settable so a handler can swap in a different overlay bar, while Window stays
            // read-only.
            set
            {
                this.overlayBar = value;
            }
        }

    }
}
