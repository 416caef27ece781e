/*
 * Implements a flat button that paints its own background and text and clips itself to a rounded
 * rectangle through GDI and user32 region calls. Mouse, focus and enable events set a private
 * State (Normal, Hover, Press, Disabled). The State setter repaints at once, and OnPaint turns the
 * state into a fill colour and a frame of an optional four-frame image strip. Checked works in one
 * of two modes. In check mode each press toggles it. In radio mode, setting it clears every other
 * radio-mode instance that shares the same parent. Several inherited appearance members are
 * re-declared only to hide them from the designer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Soft.Controls.UC
{
    public class ModernColorButton : Button
    {
        #region API
        /// <summary>
        /// Native region helpers. The region handle is carried as an int, and CreateRoundRectRgn
        /// takes the rectangle corners followed by the width and height of the corner ellipse.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern int CreateRoundRectRgn(
            int x1, int y1, int x2, int y2, int x3, int y3);

        [DllImport("user32.dll")]
        public static extern int SetWindowRgn(IntPtr hwnd, int hRgn, bool bRedraw);

        [DllImport("gdi32.dll")]
        public static extern int DeleteObject(int hObject);
        #endregion

        /// <summary>
        /// 按钮状态
        /// </summary>
        enum ColorButtonState
        {
            /// <summary>
            /// The declared order is significant. GetImageIndex multiplies the frame width by the
            /// numeric value, so Normal 0, Hover 1, Press 2 and Disabled 3 select the four frames
            /// from left to right.
            /// </summary>
            Normal, Hover, Press, Disabled
        }

        /// <summary>
        /// Default grey palette, used until the matching public colour property is set.
        /// </summary>
        private Color _disableColor = System.Drawing.Color.FromArgb(208, 208, 208);
        private Color _normalColor = System.Drawing.Color.FromArgb(187, 187, 187);
        private Color _hoverColor = System.Drawing.Color.FromArgb(208, 208, 208);
        private Color _pressColor = System.Drawing.Color.FromArgb(172, 172, 172);
        private Color _textDisableColor = System.Drawing.Color.FromArgb(170, 170, 170);

        /// <summary>
        /// Used as both the width and the height of the corner ellipse whenever the window region
        /// is rebuilt.
        /// </summary>
        private int _roundSize = 2;
        private bool _isThreeState = false;
        /// <summary>
        /// Check mode is the starting mode. The IsCheckButton and IsRadioButton setters keep these
        /// two flags opposite to each other.
        /// </summary>
        private bool _isCheckButton = true;
        private bool _isRadioButton = false;
        private bool _isChecked;
        /// <summary>
        /// Starts as Normal, the enum's zero value.
        /// </summary>
        private ColorButtonState _state;

        public ModernColorButton()
            : base()
        {
            // Flat style with a zero-width border leaves the drawing of background and edge to
            // OnPaint.
            this.FlatStyle = FlatStyle.Flat;

            this.FlatAppearance.BorderColor = Color.Empty;
            this.FlatAppearance.BorderSize = 0;
        }

        /// <summary>
        /// Returning false suppresses the focus rectangle.
        /// </summary>
        protected override bool ShowFocusCues { get { return false; } }

        /// <summary>
        /// Each of these re-declarations passes straight through to the base member but is hidden
        /// from the property grid and is not serialized by the designer.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        public new RightToLeft RightToLeft { get { return base.RightToLeft; } set { base.RightToLeft = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        public new Color BackColor { get { return base.BackColor; } set { base.BackColor = value; } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        public new Color ForeColor { get { return base.ForeColor; } set { base.ForeColor = value; } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        public new Image Image { get { return base.Image; } set { base.Image = value; } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        public new int ImageIndex { get { return base.ImageIndex; } set { base.ImageIndex = value; } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        public new ContentAlignment ImageAlign { get { return base.ImageAlign; } set { base.ImageAlign = value; } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        public new ImageList ImageList { get { return base.ImageList; } set { base.ImageList = value; } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        public new ImageLayout BackgroundImageLayout { get { return base.BackgroundImageLayout; } set { base.BackgroundImageLayout = value; } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        public new Image BackgroundImage { get { return base.BackgroundImage; } set { base.BackgroundImage = value; } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        public new string ImageKey { get { return base.ImageKey; } set { base.ImageKey = value; } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        public new FlatStyle FlatStyle { get { return base.FlatStyle; } set { base.FlatStyle = value; } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        public new FlatButtonAppearance FlatAppearance { get { return base.FlatAppearance; } }

        #region Public Properties
        /// <summary>
        /// 禁用背景色
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance"), Description("The DisableColor associated with the control.")]
        public Color DisableColor
        {
            // Painted while State is Disabled. OnEnabledChanged also copies it into BackColor when
            // the control becomes disabled.
            set { this._disableColor = value; Invalidate(); }
            get { return this._disableColor; }
        }

        /// <summary>
        /// 标准背景色
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance"), Description("The NormalColor associated with the control.")]
        public Color NormalColor
        {
            // Also writes base.BackColor, so the control's own back colour follows the normal
            // colour.
            set { this._normalColor = base.BackColor = value; Invalidate(); }
            get { return this._normalColor; }
        }

        /// <summary>
        /// 鼠标悬浮色
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance"), Description("The HoverColor associated with the control.")]
        public Color HoverColor
        {
            // Painted while State is Hover, which OnMouseHover and OnMouseUp set.
            set { this._hoverColor = value; Invalidate(); }
            get { return this._hoverColor; }
        }

        /// <summary>
        /// 按下背景色
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance"), Description("The PressColor associated with the control.")]
        [DefaultValue(typeof(Color), "#ffd3d3d3")]
        public Color PressColor
        {
            // Painted in the Press state. It is also the fill of a checked radio-mode button,
            // whatever the current state.
            set { this._pressColor = value; Invalidate(); }
            get { return this._pressColor; }
        }

        /// <summary>
        /// 选中颜色
        /// </summary>
        public Color CheckedColor { get; set; }

        /// <summary>
        /// 标准文字色
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance"), Description("The PressColor associated with the control.")]
        public Color TextColor
        {
            // Has no field of its own: it reads and writes the inherited ForeColor.
            set { base.ForeColor = value; Invalidate(); }
            get { return base.ForeColor; }
        }

        /// <summary>
        /// 禁用文字色
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance"), Description("The PressColor associated with the control.")]
        public Color TextDisableColor
        {
            // Used for the text whenever Enabled is false.
            set { _textDisableColor = value; Invalidate(); }
            get { return _textDisableColor; }
        }

        /// <summary>
        /// 标准图标
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance"), Description("The PressColor associated with the control.")]
        public Image NormalImage
        {
            // The strip is stored as BackgroundImage, and the control is resized to one frame. A
            // 400x50 strip makes the button 100x50. A null image leaves the size unchanged.
            set { base.BackgroundImage = value; if (value != null) { Width = value.Width / 4; Height = value.Height; } Invalidate(); }
            get { return base.BackgroundImage; }
        }

        /// <summary>
        /// 按钮类型是否是选择框
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance"), Description("The PressColor associated with the control.")]
        public bool IsCheckButton
        {
            get { return _isCheckButton; }
            // Setting either mode flag sets the other to the opposite value, so IsCheckButton =
            // false switches the button into radio mode.
            set { _isCheckButton = value; _isRadioButton = !_isCheckButton; }
        }

        /// <summary>
        /// 按钮类型是否是单选框
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance"), Description("The IsRadioButton associated with the control.")]
        public bool IsRadioButton
        {
            set { _isRadioButton = value; _isCheckButton = !_isRadioButton; }
            get { return _isRadioButton; }
        }
        #endregion

        /// <summary>
        /// 设置状态值
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance"), Description("The state of the control.")]
        private ColorButtonState State
        {
            get { return _state; }
            set
            {
                // An unchanged state returns early. Otherwise Refresh repaints immediately, not on
                // a later paint message.
                if (this._state == value) return;

                _state = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// 选中状态
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance"), Description("The IsChecked associated with the control.")]
        public bool Checked
        {
            get { return this._isChecked; }
            set
            {
                // Whether the value changed is captured before the field is overwritten, so the
                // event below fires only on a real change.
                bool tmp = (_isChecked == value);
                _isChecked = value;

                // Only turning a radio-mode button on affects its siblings. Each other radio-mode
                // instance in Parent.Controls is set to false. That nested call cannot recurse
                // further because its value is false, and it raises the sibling's own
                // CheckedChanged if the sibling was checked. With no parent, no siblings are
                // touched.
                if (value && IsRadioButton)
                {
                    Control parent = Parent;
                    if (parent != null)
                    {
                        foreach (Control control in parent.Controls)
                        {
                            ModernColorButton target = control as ModernColorButton;
                            if (target != null && target != this && target.IsRadioButton)
                            {
                                target.Checked = false;
                            }
                        }
                    }
                }

                // This button's event is raised after the siblings have been cleared, so handlers
                // see the group already updated.
                if (!tmp)
                    if (CheckedChanged != null)
                        CheckedChanged(this, EventArgs.Empty);
                Invalidate();
            }
        }

        /// <summary>
        /// 选中事件
        /// </summary>
        public event EventHandler CheckedChanged;

        /// <summary>
        /// 圆角大小
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance"), Description("The RoundSize associated with the control.")]
        public int RoundSize
        {
            set
            {
                // The region is built from the current Width and Height. Reading Handle creates
                // the window handle if it does not exist yet.
                _roundSize = value;
                int intHwnd = 0;
                intHwnd = CreateRoundRectRgn(0, 0, Width, Height, _roundSize, _roundSize); //使按钮的角变得圆滑
                SetWindowRgn(Handle, intHwnd, true);
                DeleteObject(intHwnd);
                Invalidate();
            }
            get { return _roundSize; }
        }

        /// <summary>
        /// 是否是三态按钮
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance"), Description("The IsThreeState associated with the control.")]
        public bool IsThreeState
        {
         // Read only by the radio-mode branch of OnMouseDown.
         set { _isThreeState = value; }
            get { return _isThreeState; }
        }

        /// <summary>
        /// 鼠标离开
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            // While disabled, the base handler is skipped, so MouseLeave subscribers are not
            // notified and the state stays as it was.
            if (!this.Enabled)
                return;

            base.OnMouseLeave(e);
            State = ColorButtonState.Normal;
            this.Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            if (!this.Enabled)
                return;

            // Losing focus returns the look to Normal, just as the pointer leaving does.
            base.OnLostFocus(e);
            State = ColorButtonState.Normal;
            this.Invalidate();
        }

        /// <summary>
        /// 按钮悬浮事件
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnMouseHover(EventArgs e)
        {
            if (!this.Enabled)
                return;

            base.OnMouseHover(e);
            // MouseHover is raised after the pointer rests over the control, so the hover colour
            // appears after that pause and not on entry.
            State = ColorButtonState.Hover;
            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!this.Enabled)
                return;

            base.OnMouseUp(e);

            // After a release the pointer is taken to still be over the button, so the state
            // returns to Hover rather than Normal.
            State = ColorButtonState.Hover;
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!this.Enabled)
                return;

            // The two mode flags are always opposite, so exactly one of the branches below runs.
            base.OnMouseDown(e);
            //如果是检查按钮类型的话           
            if (IsCheckButton)
            {
                this.Checked = !_isChecked;
            }
            if (IsRadioButton)
            {

                // In three-state radio mode a press toggles Checked, so an already checked button
                // can be turned off. In plain radio mode a press always sets Checked to true,
                // which unchecks the siblings, and pressing a checked button again leaves it
                // checked. Both paths end with State set to Press.
                if (IsThreeState)
                {
                    this.Checked = !_isChecked;
                    State = Checked ? ColorButtonState.Press : ColorButtonState.Normal;
                }
                else
                {
                    Checked = true;
                   
                }
                State = ColorButtonState.Press;
                this.Invalidate();
                return;
            }
            State = ColorButtonState.Press;
            this.Invalidate();
        }

        /// <summary>
        /// 按钮使能状态发生改变
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Assigns the hidden BackColor wrapper. The State change triggers a repaint through
            // the setter when the state differs.
            BackColor = (this.Enabled ? NormalColor : DisableColor);
            State = (this.Enabled ? ColorButtonState.Normal : ColorButtonState.Disabled);
            Invalidate();
        }

        /// <summary>
        /// 大小改变
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The region holds fixed pixel coordinates, so it is rebuilt at every resize to match
            // the new Width and Height.
            int intHwnd = 0;
            intHwnd = CreateRoundRectRgn(0, 0, Width, Height, _roundSize, _roundSize); //使按钮的角变得圆滑
            SetWindowRgn(Handle, intHwnd, true);
            DeleteObject(intHwnd);
        }

        /// <summary>
        /// 绘画函数
        /// </summary>
        /// <param name="pevent">绘画参数</param>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            Color color = Color.Empty;
            // Picks the fill colour from State. An unmatched value leaves it Empty.
            switch (State)
            {
                case ColorButtonState.Normal:
                    color = NormalColor;
                    break;
                case ColorButtonState.Hover:
                    color = HoverColor;
                    break;
                case ColorButtonState.Press:
                    color = PressColor;
                    break;
                case ColorButtonState.Disabled:
                    color = DisableColor;
                    break;
                default:
                    break;
            }
            Pen p = new Pen(color, 0);
            SolidBrush solidBrush = new SolidBrush(color);

            // A checked radio-mode button is filled with PressColor in every state. The pen and
            // brush made for the state colour are disposed and replaced here, and the final
            // Dispose calls release the replacements.
            if (IsRadioButton && Checked == true)
            {
                p.Dispose();
                solidBrush.Dispose();
                solidBrush = new SolidBrush(PressColor);
                p = new Pen(PressColor, 0);
                pevent.Graphics.FillRectangle(solidBrush, 0, 0, this.Width - 1, this.Height - 1);
            }
            else
            {
                // The fill covers 0,0 to Width-1 by Height-1.
                pevent.Graphics.FillRectangle(solidBrush, 0, 0, this.Width - 1, this.Height - 1);
            }


            // An outline in the same colour as the fill is drawn only when there is no image
            // strip.
            if (NormalImage == null)
            {
                pevent.Graphics.DrawRectangle(p, 0, 0, this.Width - 1, this.Height - 1);
            }

            if (NormalImage != null && !IsDisposed)
            {
                Image image = NormalImage;
                // A checked button, in either mode, shows the third frame. For example, a 400-wide
                // strip gives offset 200. Otherwise the frame follows State through GetImageIndex,
                // so Hover on the same strip gives 100.
                int index = Checked ? image.Width / 4 * 2 : GetImageIndex();
                // An offset at or beyond the strip width falls back to the first frame.
                Rectangle rectangle = image.Width > index ? new Rectangle(new Point(index, 0),
                    new Size(image.Width / 4, image.Height)) : new Rectangle(new Point(0, 0), new Size(image.Width / 4, image.Height));
                pevent.Graphics.DrawImage(image, new Rectangle(0, 0, Width - 1, Height - 1), rectangle, GraphicsUnit.Pixel);
            }

            // 文字绘画部分            
            if (!string.IsNullOrEmpty(this.Text))
            {
                // The text colour depends only on Enabled, not on the checked value.
                using (SolidBrush brush = new SolidBrush(Enabled ? TextColor : TextDisableColor))
                {
                    SizeF size = pevent.Graphics.MeasureString(base.Text, base.Font);
                    // Width / 2 is integer division before the float subtraction. For example,
                    // Width 101 gives 50, and text 30 wide lands at x = 35.
                    PointF p2 = new PointF(this.Width / 2 - size.Width / 2, this.Height / 2 - size.Height / 2);
                    pevent.Graphics.DrawString(this.Text, this.Font, brush, p2);
                }
            }

            p.Dispose();
            solidBrush.Dispose();
        }

        /// <summary>
        /// 获取图标在图册中的位置
        /// </summary>
        /// <returns>图标索引值</returns>
        protected virtual int GetImageIndex()
        {
            // Frame offset for the current state: a quarter of the strip width times the state
            // number. A 400-wide strip in Press gives 100 * 2 = 200. NormalImage must be non-null,
            // which OnPaint checks before calling this.
            return NormalImage.Width / 4 * (int)State;
        }
    }
}
