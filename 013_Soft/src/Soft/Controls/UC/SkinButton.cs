/*
 * Turns a PictureBox into a clickable button by swapping between four images (normal, pressed,
 * hover, disabled) as mouse and enabled-state events arrive, and draws its Text over the image.
 * With PressButton false it acts as a momentary button: hover on enter, pressed on mouse down,
 * hover after the click and normal on leave. With PressButton true it acts as a toggle: each click
 * flips PressedFlag and shows the pressed or normal image, and hover appears only while it is not
 * toggled on. Implementing IButtonControl lets a form use it as an accept or cancel button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soft.Controls.UC {
    /// <summary>
    /// 自绘按钮
    /// </summary>
    public class SkinButton : PictureBox, IButtonControl {
        /// <summary>
        /// Only one of these is shown at a time through Image; Dispose releases all four, so the
        /// control owns them.
        /// </summary>
        private Image normal, pressed, hover, disable;
        /// <summary>
        /// pressButton selects toggle mode; pressedFlag holds the toggle state.
        /// </summary>
        private bool pressButton, pressedFlag;
        private StringFormat strFormat;
        private DialogResult dialogResult;
        private bool isDefault;

        public SkinButton() {
            InitializeComponent();

            MouseMove += sbMouseMove;
            MouseEnter += sbMouseEnter;
            MouseLeave += sbMouseLeave;
            MouseDown += sbMouseDown;
            MouseClick += sbMouseClick;
            Paint += sbPaint;
            EnabledChanged += sbEnabledChanged;

            if (normal != null) {
                Width = normal.Width;
                Height = normal.Height;
            }
        }

        private void sbMouseMove(object sender, MouseEventArgs e) {
            if (Enabled) {
                // A toggled-on button keeps its pressed image while the pointer moves; momentary
                // mode ignores movement, so the image set by MouseDown stays until the click.
                if (pressButton && !pressedFlag)
                    Image = hover;
            }
        }

        private void sbMouseClick(object sender, MouseEventArgs e) {
            if (Enabled) {
                if (pressButton) {
                    // Example: the flag goes from false to true and shows pressed; a second click
                    // sets it back to false and shows normal.
                    pressedFlag = !pressedFlag;
                    Image = pressedFlag ? pressed : normal;
                } else {
                    // The pointer is still over the control after a momentary click, so hover
                    // replaces the pressed image set by MouseDown.
                    Image = hover;
                }
            }
        }

        protected override void OnClick(EventArgs e) {
            var ev = e as MouseEventArgs;
            // Right and middle clicks raise no Click event; PerformClick passes EventArgs.Empty,
            // which is not a MouseEventArgs, so it gets through.
            if (ev != null && ev.Button != MouseButtons.Left)
                return;

            base.OnClick(e);
        }

        private void sbPaint(object sender, PaintEventArgs e) {
            if (Font != null) {
                using (var brush = new SolidBrush(ForeColor)) {
                    // The text is drawn on top of the image, centred on both axes unless
                    // TextAlignment was replaced; the brush is made for each paint and disposed
                    // right after.
                    e.Graphics.DrawString(Text, Font, brush, ClientRectangle, TextAlignment);
                }
            }
        }

        private void sbMouseDown(object sender, MouseEventArgs e) {
            if (Enabled) {
                // In toggle mode, pressing shows nothing new; the image changes only on the click.
                if (!pressButton) {
                    Image = pressed;
                }
            }
        }

        private void sbMouseLeave(object sender, EventArgs e) {
            if (Enabled) {
                if (!pressButton) {
                    Image = normal;
                }

                // In toggle mode, leaving restores normal unless the button is toggled on, so the
                // pressed image remains.
                if (!pressedFlag) {
                    Image = normal;
                }
            }
        }

        private void sbMouseEnter(object sender, EventArgs e) {
            if (Enabled) {
                if (!pressButton) {
                    Image = hover;
                } else {
                    if (!pressedFlag)
                        Image = hover;
                }

                Cursor = Cursors.Hand;
            }
        }

        private void sbEnabledChanged(object sender, EventArgs e) {
            if (Enabled) {
                if (!pressButton) {
                    Image = normal;
                } else {
                    // On re-enable, the image is chosen to match the current toggle state.
                    Image = pressedFlag ? pressed : normal;
                }
            } else {
                Image = disable;
            }
        }

        /// <summary>
        /// 通常
        /// </summary>
        [Browsable(true)]
        [Category("Button")]
        public Image Normal {
            get { return normal; }
            set {
                normal = value;
                // The new image is shown at once only when enabled; otherwise the disabled image
                // stays until EnabledChanged.
                if (Enabled)
                    Image = value;
            }
        }

        /// <summary>
        /// 按下
        /// </summary>
        [Browsable(true)]
        [Category("Button")]
        public Image Pressed {
            get { return pressed; }
            // Pressed and Hover take effect on the next mouse event, not at once.
            set { pressed = value; }
        }

        /// <summary>
        /// 经过
        /// </summary>
        [Browsable(true)]
        [Category("Button")]
        public Image Hover {
            get { return hover; }
            set { hover = value; }
        }

        /// <summary>
        /// 禁用
        /// </summary>
        [Browsable(true)]
        [Category("Button")]
        public Image Disable {
            get { return disable; }
            set {
                disable = value;
                if (!Enabled)
                    Image = value;
            }
        }

        [Browsable(true)]
        [Category("Button")]
        public bool PressButton {
            get { return pressButton; }
            set { pressButton = value; }
        }

        [Browsable(true)]
        [Category("Button")]
        public bool PressedFlag {
            get { return pressedFlag; }
            set {
                // Setting the flag from code updates the image without raising Click.
                pressedFlag = value;
                if (Enabled)
                    Image = pressedFlag ? pressed : normal;
            }
        }

        [Browsable(true)]
        [Category("Button")]
        public string Caption {
            // Caption, TextFont and TextColor are aliases for Text, Font and ForeColor, which
            // sbPaint reads.
            get { return Text; }
            set { Text = value; }
        }

        [Browsable(true)]
        [Category("Button")]
        public Font TextFont {
            get { return Font; }
            set { Font = value; }
        }

        [Browsable(true)]
        [Category("Button")]
        public Color TextColor {
            get { return ForeColor; }
            set { ForeColor = value; }
        }

        [Browsable(true)]
        [Category("Button")]
        public StringFormat TextAlignment {
            get {
                // Created on first read; assigning null makes the next read rebuild the centred
                // default.
                if (strFormat == null) {
                    strFormat = new StringFormat();
                    strFormat.Alignment = StringAlignment.Center;
                    strFormat.LineAlignment = StringAlignment.Center;
                }
                return strFormat;
            }
            set { strFormat = value; }
        }

        private void InitializeComponent() {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            SuspendLayout();
            BackColor = Color.Transparent;
            Cursor = Cursors.Hand;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing) {
            // Images are released only outside design mode; setting each field to null means a
            // repeated Dispose does not dispose it twice.
            if (disposing && !DesignMode) {
                if (disable != null) {
                    disable.Dispose();
                    disable = null;
                }

                if (pressed != null) {
                    pressed.Dispose();
                    pressed = null;
                }

                if (hover != null) {
                    hover.Dispose();
                    hover = null;
                }

                if (normal != null) {
                    normal.Dispose();
                    normal = null;
                }
            }

            base.Dispose(disposing);
        }

        #region IButtonControl 成员

        public DialogResult DialogResult {
            get { return dialogResult; }
            // A value that is not a defined DialogResult member is ignored and the previous value
            // is kept.
            set { if (Enum.IsDefined(typeof(DialogResult), value)) dialogResult = value; }
        }

        public void NotifyDefault(bool value) {
            if (isDefault != value)
                isDefault = value;
        }

        public void PerformClick() {
            // Goes through the same left-button filter in OnClick, but no images change.
            OnClick(EventArgs.Empty);
        }

        #endregion
    }
}
