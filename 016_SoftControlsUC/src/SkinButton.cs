/*
 * Turns a PictureBox into an image button that swaps between normal, hover, pressed and disabled
 * images as mouse and enabled-state events arrive, and draws its Text over the image. It has two
 * modes: momentary, when PressButton is false, shows the pressed image while the mouse is held;
 * toggle, when PressButton is true, flips PressedFlag on each click and keeps the pressed image
 * while latched. Every image change goes through SetImage, which scales the chosen image by a DPI
 * ratio fixed once in the constructor. It implements IButtonControl, so PerformClick can raise
 * Click from code.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;

namespace Soft.Controls.UC
{
    public class SkinButton : PictureBox, IButtonControl
    {
        /// <summary>
        /// Holds the scaled copy made by SetImage; SetImage disposes it before a new copy replaces
        /// it.
        /// </summary>
        Image _imageSource = null;
        private Image m_normal;
        private Image m_pressed;
        private Image m_hover;
        private Image m_disable;
        /// <summary>
        /// Selects toggle mode; m_pressedFlag is the latched state, which the mouse handlers
        /// consult only in toggle mode.
        /// </summary>
        private bool m_pressButton;
        private bool m_pressedFlag;
        private StringFormat _format;
        private DialogResult _DialogResult;
        private bool _isDefault;

        /// <summary>
        /// Stays 1 unless the constructor detects a large primary screen, and SetImage scales only
        /// when it is above 1.
        /// </summary>
        double _systemDpiRatio = 1f;

        public SkinButton()
        {
            int width = Screen.PrimaryScreen.Bounds.Width;
            int height = Screen.PrimaryScreen.Bounds.Height;

            //当分辨率较高时 截取的图的分辨率有可能不同
            if (width > 1920 && height > 1080)
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    float dpiValue = g.DpiX;
                    if ((int)dpiValue == 120)
                    {
                        _systemDpiRatio = 1.25;
                    }
                    else if ((int)dpiValue == 144)
                    {
                        _systemDpiRatio = 1.5;
                    }
                    else
                    {
                        // The 120 and 144 branches give the same values this division would (1.25,
                        // 1.5); for example DpiX 192 gives 2.0, while 96 gives 1.0, which SetImage
                        // treats as no scaling.
                        _systemDpiRatio = dpiValue / 96;
                    }
                }
            }


            this.MouseMove += new MouseEventHandler(SkinButton_MouseMove);
            this.MouseEnter += new EventHandler(ImageButton_MouseEnter);
            this.MouseLeave += new EventHandler(ImageButton_MouseLeave);
            this.MouseDown += new MouseEventHandler(ImageButton_MouseDown);
            this.MouseUp += new MouseEventHandler(ImageButton_MouseUp);
            this.MouseClick += new MouseEventHandler(ImageButton_MouseClick);
            this.Paint += new PaintEventHandler(ImageButton_Paint);
            this.EnabledChanged += new EventHandler(ImageButton_EnabledChanged);
            if (m_normal != null)
            {
                this.Width = (int)(m_normal.Width * _systemDpiRatio);
                this.Height = (int)(m_normal.Height * _systemDpiRatio);
            }
        }

     

        /// <summary>
        /// In toggle mode, moving over an unlatched button reapplies hover; in momentary mode
        /// movement changes nothing, so the pressed image set by MouseDown stays while held.
        /// </summary>
        private void SkinButton_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.Enabled)
            {
                if (PressButton)
                {
                    if (!PressedFlag)
                        SetImage(m_hover);
                }
            }
        }
        /// <summary>
        /// MouseClick is raised for any mouse button, so unlike the filtered Click event a right
        /// click also toggles; the PressedFlag setter also shows the matching image when enabled.
        /// </summary>
        private void ImageButton_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.Enabled)
            {
                if (PressButton)
                {
                    PressedFlag = !PressedFlag;
                    SetImage(PressedFlag ? m_pressed : m_normal);
                }
            }
        }

        /// <summary>
        /// Keyboard-driven clicks pass EventArgs that are not MouseEventArgs, so args is null and
        /// they go through; only mouse clicks with a non-left button are dropped.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            MouseEventArgs args = e as MouseEventArgs;
            if (args != null && args.Button != MouseButtons.Left)
            {
                return;
            }
            base.OnClick(e);
        }

        /// <summary>
        /// Runs after PictureBox has drawn its image, so the text lies on top, laid out over the
        /// whole client area with TextAlignment (centered by default).
        /// </summary>
        private void ImageButton_Paint(object sender, PaintEventArgs e)
        {
            if (this.Font != null)
            {
                using (SolidBrush drawbrush = new SolidBrush(this.ForeColor))
                {
                    e.Graphics.DrawString(this.Text, this.Font, drawbrush, this.ClientRectangle, this.TextAlignment);
                }
            }
        }

        /// <summary>
        /// Only momentary mode shows pressed on mouse down; toggle mode waits for the click.
        /// </summary>
        private void ImageButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.Enabled)
            {
                if (!PressButton)
                {
                    SetImage(m_pressed);
                }
            }
        }

        /// <summary>
        /// Picks hover if the pointer is still inside, e.g. a release at (5,5) on an 80x30 button,
        /// and normal if it was dragged outside.
        /// </summary>
        private void ImageButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.Enabled)
            {
                if (!PressButton)
                {
                    SetImage(this.ClientRectangle.Contains(e.Location) ? m_hover : m_normal);
                }
            }
        }

        /// <summary>
        /// Momentary mode always restores normal; in toggle mode normal is restored only when not
        /// latched, so a latched button keeps its pressed image.
        /// </summary>
        private void ImageButton_MouseLeave(object sender, EventArgs e)
        {
            if (this.Enabled)
            {

                if (!PressButton)
                {
                    SetImage(m_normal);
                }
                if (!PressedFlag)
                {
                    SetImage(m_normal);
                }

            }
        }

        private void ImageButton_MouseEnter(object sender, EventArgs e)
        {
            if (this.Enabled)
            {
                if (!PressButton)
                {
                    SetImage(m_hover);
                }
                else
                {
                    if (!PressedFlag)
                    {
                        SetImage(m_hover);
                    }
                }
                this.Cursor = Cursors.Hand;
            }
        }

        /// <summary>
        /// Reapplies the image for the current state when Enabled flips; disabled always shows
        /// m_disable, whatever the mode.
        /// </summary>
        private void ImageButton_EnabledChanged(object sender, EventArgs e)
        {
            if (this.Enabled)
            {
                if (!PressButton)
                {
                    SetImage(m_normal);
                }
                else
                {
                    SetImage(PressedFlag ? m_pressed : m_normal);
                }
            }
            else
            {
                SetImage(m_disable);
            }
        }

        /// <summary>
        /// With ratio above 1, a thumbnail of the scaled size replaces the shown image, e.g. 100x40
        /// at 1.5 becomes 150x60; otherwise the caller's image is shown unscaled and a null source
        /// clears the picture.
        /// </summary>
        void SetImage(Image source)
        {
            if (_systemDpiRatio > 1 && source != null)
            {
                int scalWidth = (int)(source.Width * _systemDpiRatio);//计算缩放之后的宽度；       
                int scalHeight = (int)(source.Height * _systemDpiRatio);//计算缩放之后的高度；
                if (this._imageSource != null)
                {
                    this._imageSource.Dispose();
                    Thread.Sleep(10);
                }
                this._imageSource = source.GetThumbnailImage(scalWidth, scalHeight, null, IntPtr.Zero);
                this.Image = this._imageSource;
            }
            else
            {
                this.Image = source;
            }
        }

        /// <summary>
        /// Shows the new image at once when enabled, even if a latched toggle was showing pressed.
        /// </summary>
        [
        Browsable(true),
        Category("Button")
        ]
        public Image Normal
        {
            get
            {
                return m_normal;
            }
            set
            {
                m_normal = value;
                if (this.Enabled)
                {
                    SetImage(m_normal);
                }
            }
        }

        /// <summary>
        /// Only stored; it appears at the next mouse-down or latching.
        /// </summary>
        [
        Browsable(true),
        Category("Button")
        ]
        public Image Pressed
        {
            get
            {
                return m_pressed;
            }
            set
            {
                m_pressed = value;
            }
        }

        /// <summary>
        /// Only stored; it appears on the next enter, move or release inside.
        /// </summary>
        [
        Browsable(true),
        Category("Button")
        ]
        public Image Hover
        {
            get
            {
                return m_hover;
            }
            set
            {
                m_hover = value;
            }
        }

        /// <summary>
        /// Shows at once only while the control is disabled.
        /// </summary>
        [
        Browsable(true),
        Category("Button")
        ]
        public Image Disable
        {
            get
            {
                return m_disable;
            }
            set
            {
                m_disable = value;
                if (!this.Enabled)
                {
                    SetImage(m_disable);
                }
            }
        }

        /// <summary>
        /// Changing the mode redraws nothing; the next mouse or state event picks the image.
        /// </summary>
        [
        Browsable(true),
        Category("Button")
        ]
        public bool PressButton
        {
            get
            {
                return m_pressButton;
            }
            set
            {
                m_pressButton = value;
            }
        }

        /// <summary>
        /// Setting it from code latches or releases the toggle and, when enabled, shows pressed for
        /// true and normal for false.
        /// </summary>
        [
        Browsable(true),
        Category("Button")
        ]
        public bool PressedFlag
        {
            get
            {
                return m_pressedFlag;
            }
            set
            {
                m_pressedFlag = value;
                if (this.Enabled)
                {
                    SetImage(PressedFlag ? m_pressed : m_normal);
                }
            }
        }

        /// <summary>
        /// Caption, TextFont and TextColor forward to Text, Font and ForeColor, which the Paint
        /// handler draws.
        /// </summary>
        [
        Browsable(true),
        Category("Button")
        ]
        public string Caption
        {
            get
            {
                return this.Text;
            }
            set
            {
                this.Text = value;
            }
        }

        [
        Browsable(true),
        Category("Button")
        ]
        public Font TextFont
        {
            get
            {
                return this.Font;
            }
            set
            {
                this.Font = value;
            }
        }

        [
        Browsable(true),
        Category("Button")
        ]
        public Color TextColor
        {
            get
            {
                return this.ForeColor;
            }
            set
            {
                this.ForeColor = value;
            }
        }

        /// <summary>
        /// Created lazily as centered on both axes; assigning null makes the next get rebuild that
        /// centered default.
        /// </summary>
        [
        Browsable(true),
        Category("Button")
        ]
        public StringFormat TextAlignment
        {
            get
            {
                if (_format == null)
                {
                    _format = new StringFormat();
                    _format.Alignment = StringAlignment.Center;
                    _format.LineAlignment = StringAlignment.Center;
                }
                return _format;
            }
            set
            {
                _format = value;
            }
        }


        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // SkinButton
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// At run time the four state images are disposed with the control, so an Image assigned to
        /// these properties belongs to it and should not be shared with another control or used
        /// afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!DesignMode)
                {
                    if (m_disable != null)
                    {
                        m_disable.Dispose();
                        m_disable = null;
                    }
                    if (m_pressed != null)
                    {
                        m_pressed.Dispose();
                        m_pressed = null;
                    }
                    if (m_hover != null)
                    {
                        m_hover.Dispose();
                        m_hover = null;
                    }
                    if (m_normal != null)
                    {
                        m_normal.Dispose();
                        m_normal = null;
                    }


                }
            }
            base.Dispose(disposing);
        }

        #region 模拟用户点击按钮后的操作 IButtonControl接口

        /// <summary>
        /// Values outside the DialogResult enum are ignored, leaving the previous value.
        /// </summary>
        public DialogResult DialogResult
        {
            get
            {
                return this._DialogResult;
            }
            set
            {
                if (Enum.IsDefined(typeof(DialogResult), value))
                {
                    this._DialogResult = value;
                }
            }
        }


        /// <summary>
        /// Records whether the form treats this as its default button; the flag changes no drawing.
        /// </summary>
        public void NotifyDefault(bool value)
        {
            if (this._isDefault != value)
            {
                this._isDefault = value;
            }
        }

        /// <summary>
        /// 生成 Click 事件
        /// </summary>
        public void PerformClick()
        {
            // Calls base.OnClick directly, skipping the left-button filter in OnClick; no image
            // changes and no toggling happen.
            base.OnClick(EventArgs.Empty);
        }
        #endregion
    }
}
