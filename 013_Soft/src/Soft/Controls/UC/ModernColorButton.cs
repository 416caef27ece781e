/*
 * Draws a flat WinForms button whose background colour follows a four-state scheme (normal, hover,
 * pressed, disabled), and clips the window to a rounded rectangle through GDI regions. The button
 * can also act as a toggle or as a radio button among the controls of its parent. Mouse, focus and
 * enable overrides move a private state value. Its setter repaints only when the value really
 * changes, and OnPaint reads it to choose the fill colour and the slice of a four-frame image
 * strip. The Checked setter clears sibling radio buttons and raises CheckedChanged only when the
 * value actually changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Soft.Controls.UC
{
  public class ModernColorButton : Button
  {
    /// <summary>
    /// Default fill colours for each state; the property setters replace them and invalidate so the
    /// next paint picks them up.
    /// </summary>
    private Color normalColor = Color.FromArgb(187, 187, 187);  //正常
    private Color hoverColor = Color.FromArgb(208, 208, 208);   //悬停
    private Color disableColor = Color.FromArgb(208, 208, 208);   //禁用
    private Color pressColor = Color.FromArgb(172, 172, 172);    //按下
    private Color textDisableColor = Color.FromArgb(170, 170, 170);//文本禁用

    /// <summary>
    /// Starts as Normal (0); only CurrentState writes it, and OnPaint and GetImageIndex read it.
    /// </summary>
    private ButtonState state;                            //状况

    /// <summary>
    /// 点击值改变事件句柄
    /// </summary>
    EventHandler checkedChangeEventCache;

    /// <summary>
    /// Passed as both the width and the height of the corner ellipse when the rounded window region
    /// is built.
    /// </summary>
    private int mint_RoundSize = 2;

    /// <summary>
    /// Read only in OnMouseDown, and only for radio buttons, where it lets a second click uncheck
    /// the button.
    /// </summary>
    private bool mblnIsThreeState;                  //是三个状态还是二个状态

    /// <summary>
    /// This flag and the radio flag start opposite, and both setters keep them opposite, so exactly
    /// one of them is true at any time.
    /// </summary>
    private bool mblnIsCheckButton = true;          //是否是CheckButton
    private bool mblnIsRadioButton;                 //是否是RadioButton
    private bool blnIsChecked;                     //IsChecked属性的值
    private Color checkedColor=Color.Empty;         //选中颜色

    /// <summary>
    /// The numeric values double as frame numbers in the image strip: GetImageIndex multiplies the
    /// frame width by this value.
    /// </summary>
    private enum ButtonState
    {
      Normal = 0,
      Hover = 1,
      Pressed = 2,
      Disable = 3
    }

    /// <summary>
    /// x3 and y3 are the width and height of the ellipse used to round the corners; the region
    /// handle comes back as an int.
    /// </summary>
    [DllImport("gdi32.dll")]
    public static extern int CreateRoundRectRgn(int x1, int y1, int x2, int
        y2, int x3, int y3);
    [DllImport("user32.dll")]
    public static extern int SetWindowRgn(IntPtr hwnd, int hRgn, bool
        bRedraw);
    [DllImport("gdi32.dll")]
    public static extern int DeleteObject(int hObject);

    /// <summary>
    /// Returning false stops the framework from drawing a focus rectangle over the custom painting.
    /// </summary>
    protected override bool ShowFocusCues
    {
      get { return false; }
    }

    public ModernColorButton()
    {
      // A flat style with no border leaves the whole surface to OnPaint, with no system-drawn
      // edge.
      FlatStyle = FlatStyle.Flat;
      FlatAppearance.BorderColor = Color.Empty;
      FlatAppearance.BorderSize = 0;
    }

    #region Property

    /// <summary>
    /// These re-declarations pass straight through to the base members, but they hide them from the
    /// property grid and keep them out of designer-generated code, so only the colour and image
    /// properties below appear there.
    /// </summary>
    [Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public new RightToLeft RightToLeft
    {
      get { return base.RightToLeft; }
      set { base.RightToLeft = value; }
    }

    [Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public new Color BackColor
    {
      get { return base.BackColor; }
      set { base.BackColor = value; }
    }

    [Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public new Color ForeColor
    {
      get { return base.ForeColor; }
      set { base.ForeColor = value; }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Appearance")]
    public new Image Image
    {
      get { return base.Image; }
      set { base.Image = value; }
    }

    [Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public new int ImageIndex
    {
      get { return base.ImageIndex; }
      set { base.ImageIndex = value; }
    }

    [Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public new ContentAlignment ImageAlign
    {
      get { return base.ImageAlign; }
      set { base.ImageAlign = value; }
    }

    [Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public new ImageList ImageList
    {
      get { return base.ImageList; }
      set { base.ImageList = value; }
    }

    [Browsable(false), Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new ImageLayout BackgroundImageLayout
    {
      get { return base.BackgroundImageLayout; }
      set { base.BackgroundImageLayout = value; }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), Category("Appearance")]
    public new Image BackgroundImage
    {
      get { return base.BackgroundImage; }
      set { base.BackgroundImage = value; }
    }

    [Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public new string ImageKey
    {
      get { return base.ImageKey; }
      set { base.ImageKey = value; }
    }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Appearance")]
    public new FlatStyle FlatStyle
    {
      get { return base.FlatStyle; }
      set { base.FlatStyle = value; }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Appearance")]
    public new FlatButtonAppearance FlatAppearance
    {
      get { return base.FlatAppearance; }
    }

    /// <summary>
    /// 选中颜色
    /// </summary>
    public Color CheckedColor
    {
      get { return checkedColor; }
      set { checkedColor = value; }
    }

    /// <summary>
    /// 禁用时背景颜色
    /// </summary>
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Category("Appearance")]
    [Description("The DisableColor associated with the control.")]
    public Color DisableColor
    {
      get
      {
        return this.disableColor;
      }
      set
      {
        this.disableColor = value;
        Invalidate();
      }
    }
    /// <summary>
    /// 正常时背景颜色
    /// </summary>
    [Browsable(true)]
    [Description("The NormalColor associated with the control.")]
    [Category("Appearance")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Color NormalColor
    {
      get
      {
        return this.normalColor;
      }
      set
      {
        // BackColor is kept in step with the normal colour; OnEnabledChanged later switches it
        // between this value and the disabled colour.
        this.normalColor = this.BackColor = value;
        Invalidate();
      }
    }
    /// <summary>
    ///鼠标移接时的背景颜色
    /// </summary>
    [Browsable(true)]
    [Description("The HoverColor associated with the control.")]
    [Category("Appearance")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Color HoverColor
    {
      get
      {
        return this.hoverColor;
      }
      set
      {
        this.hoverColor = value;
        Invalidate();
      }
    }
    /// <summary>
    /// 鼠标按下颜色
    /// </summary>
    [Browsable(true)]
    [DefaultValue(typeof(Color), "#ffd3d3d3")]
    [Description("The PressColor associated with the control.")]
    [Category("Appearance")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Color PressColor
    {
      get
      {
        return this.pressColor;
      }
      set
      {
        this.pressColor = value;
        Invalidate();
      }
    }

    [Browsable(true)]
    [Description("The PressColor associated with the control.")]
    [Category("Appearance")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Color TextColor
    {
      get
      {
        // A plain alias for ForeColor that also invalidates on set; OnPaint uses it for text only
        // while the control is enabled.
        return ForeColor;
      }
      set
      {
        ForeColor = value;
        Invalidate();
      }
    }

    /// <summary>
    /// 文本禁用颜色
    /// </summary>
    [Browsable(true)]
    [Description("The PressColor associated with the control.")]
    [Category("Appearance")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Color TextDisableColor
    {
      get
      {
        return this.textDisableColor;
      }
      set
      {
        // OnPaint uses this colour for the text whenever Enabled is false.
        this.textDisableColor = value;
        Invalidate();
      }
    }

    /// <summary>
    /// 控件图片
    /// </summary>
    [Browsable(true)]
    [Description("The PressColor associated with the control.")]
    [Category("Appearance")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Image NormalImage
    {
      get
      {
        return this.BackgroundImage;
      }
      set
      {
        // The image is treated as a horizontal strip of four equal frames, so the control is
        // resized to a single frame: a 400x30 image makes the button 100x30.
        this.BackgroundImage = value;

        if (value != null)
        {
          Width = value.Width / 4;
          Height = value.Height;
        }
        Invalidate();
      }
    }
    /// <summary>
    /// 指示控件是否是CheckButton
    /// </summary>
    [Browsable(true)]
    [Category("Appearance")]
    [Description("The PressColor associated with the control.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public bool IsCheckButton
    {
      get
      {
        return mblnIsCheckButton;
      }
      set
      {
        // Setting either mode flag switches the other one off, so a button is always either a
        // toggle or a radio button.
        mblnIsCheckButton = value;
        mblnIsRadioButton = !mblnIsCheckButton;
      }
    }

    /// <summary>
    /// 指示控件是否为单选按钮控件
    /// </summary>
    [Category("Appearance")]
    [Description("The IsRadioButton associated with the control.")]
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public bool IsRadioButton
    {
      get
      {
        return mblnIsRadioButton;
      }
      set
      {
        mblnIsRadioButton = value;
        mblnIsCheckButton = !mblnIsRadioButton;
      }
    }

    /// <summary>
    /// 控件的状态--普通、悬停、按下、禁用
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Appearance")]
    [Description("The state of the control.")]
    private ButtonState CurrentState
    {
      get
      {
        return this.state;
      }
      set
      {
        // The early return skips a needless synchronous Refresh when the state does not change,
        // for example on repeated mouse-up events.
        if (this.state == value)
        {
          return;
        }
        this.state = value;
        Refresh();
      }
    }


    /// <summary>
    /// 控件是否处于选中状态
    /// </summary>
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Category("Appearance")]
    [Description("The IsChecked associated with the control.")]
    public bool Checked
    {
      get
      {
        return this.blnIsChecked;
      }
      set
      {
        // The change is recorded before the field is overwritten, so that CheckedChanged fires
        // only on a real transition.
        bool blnIsCheckedValueChanged = (this.blnIsChecked != value);

        this.blnIsChecked = value;

        // Radio exclusivity covers only direct siblings under the same Parent that are also in
        // radio mode; toggle-mode siblings are left alone.
        if (value && this.IsRadioButton)
        {
          Control objParentControl = Parent;
          if (objParentControl != null)
          {
            foreach (Control objControl in objParentControl.Controls)
            {
              ModernColorButton objModernColorButton = objControl as ModernColorButton;

              if (objModernColorButton != null && (!ReferenceEquals(objModernColorButton, this)) && objModernColorButton.IsRadioButton)
              {
                // The recursive call passes false, so it never walks the siblings again; it only
                // fires that sibling's own event if the sibling was checked.
                objModernColorButton.Checked = false;
              }
            }
          }

        }

        // The event runs after the siblings have been cleared, so a handler already sees the group
        // in its final state.
        if (blnIsCheckedValueChanged && this.checkedChangeEventCache != null)
        {
          this.checkedChangeEventCache(this, EventArgs.Empty);
        }

        Invalidate();
      }
    }

    /// <summary>
    /// 当 Checked 属性发生更改时发生。
    /// </summary>
    public event EventHandler CheckedChanged
    {
      // The loop reads the current delegate, builds the combined one, and swaps it in only if no
      // other thread replaced the field in the meantime; otherwise it retries.
      add
      {
        EventHandler evtOld;
        EventHandler evtNew;
        do
        {
          evtOld = this.checkedChangeEventCache;
          evtNew = (EventHandler)Delegate.Combine(evtOld, value);
        } while (Interlocked.CompareExchange(ref
            this.checkedChangeEventCache, evtNew, evtOld) != evtOld);
      }
      // Same compare-and-swap retry as add, using Delegate.Remove instead.
      remove
      {
        EventHandler evtOld;
        EventHandler evtNew;
        do
        {
          evtOld = this.checkedChangeEventCache;
          evtNew = (EventHandler)Delegate.Remove(evtOld, value);
        } while (Interlocked.CompareExchange(ref
            this.checkedChangeEventCache, evtNew, evtOld) != evtOld);
      }
    }

    /// <summary>
    /// 控件圆角半径
    /// </summary>
    [Description("The RoundSize associated with the control.")]
    [Category("Appearance")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Browsable(true)]
    public int RoundSize
    {
      get
      {
        return mint_RoundSize;
      }
      set
      {
        // The region is built from the current Width and Height; reading Handle forces the window
        // handle to exist, so the corners take effect even before the control is shown.
        mint_RoundSize = value;
        int FormRgn = 0;
        FormRgn = CreateRoundRectRgn(0, 0, Width, Height, mint_RoundSize, mint_RoundSize);
        SetWindowRgn(this.Handle, FormRgn, true);
        DeleteObject(FormRgn);
        Invalidate();
      }
    }

    /// <summary>
    /// 是否三态
    /// </summary>
    [Category("Appearance"), Browsable(true), Description("The IsThreeState associated with the control."), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public bool IsThreeState
    {
      get
      {
        return this.mblnIsThreeState;
      }
      set
      {
        this.mblnIsThreeState = value;
      }
    }

    #endregion

    #region Event

    protected override void OnMouseLeave(EventArgs e)
    {
      // While disabled, the base handler is skipped as well, so no MouseLeave event reaches
      // subscribers; the other overrides in this region follow the same rule.
      if (!Enabled) return;
      base.OnMouseLeave(e);
      CurrentState = ButtonState.Normal;
      Invalidate();
    }

    protected override void OnLostFocus(EventArgs e)
    {
      if (!Enabled) return;
      base.OnLostFocus(e);
      CurrentState = ButtonState.Normal;
      Invalidate();
    }

    protected override void OnMouseHover(EventArgs e)
    {
      if (!Enabled) return;
      // MouseHover fires only after the pointer rests over the control, so the hover colour
      // appears after a short delay rather than on entry.
      base.OnMouseHover(e);
      CurrentState = ButtonState.Hover;
      Invalidate();
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      if (!Enabled) return;
      base.OnMouseUp(e);
      // After a click, the cursor is still over the button, so the state returns to Hover rather
      // than to Normal.
      CurrentState = ButtonState.Hover;
      Invalidate();
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      if (!Enabled) return;
      base.OnMouseDown(e);
 
      // A toggle button flips Checked on every press; the change happens on mouse-down, not on
      // click.
      if (IsCheckButton)
      {
        Checked = !this.blnIsChecked;
      }

      // In radio mode, a plain button always becomes checked, so clicking a checked radio leaves
      // it checked; only three-state mode lets a click uncheck it.
      if (IsRadioButton)
      {
        if (this.IsThreeState)
        {
          Checked = !this.blnIsChecked;
          if (!Checked)
          {
            CurrentState = ButtonState.Normal;
          }
        }
        else
        {
          Checked = true;
        }
        CurrentState = ButtonState.Pressed;
        Invalidate();
        return;
      }
     
      CurrentState = ButtonState.Pressed;
      Invalidate();
    }

    protected override void OnEnabledChanged(EventArgs e)
    {
      base.OnEnabledChanged(e);
      // BackColor and the state move together, so the disabled fill and the disabled text colour
      // apply at once.
      BackColor = Enabled ? normalColor : disableColor;
      CurrentState = Enabled ? ButtonState.Normal : ButtonState.Disable;
      Invalidate();
    }

    /// <summary>
    /// The window region is fixed in pixels, so it must be rebuilt at the new size or the corners
    /// would clip the old outline.
    /// </summary>
    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
      int FormRgn = 0;
      FormRgn = CreateRoundRectRgn(0, 0, this.Width, this.Height, mint_RoundSize, mint_RoundSize);
      SetWindowRgn(this.Handle, FormRgn, true);
      DeleteObject(FormRgn);
    }

    protected override void OnPaint(PaintEventArgs pevent)
    {
        // The fill colour comes from the state field, not from BackColor.
        Color pc = Color.Empty;
      switch (state)
      {
        case ButtonState.Normal:
          pc = normalColor;
          break;
        case ButtonState.Hover:
          pc = hoverColor;
          break;
        case ButtonState.Pressed:
          pc = pressColor;
          break;
        case ButtonState.Disable:
          pc = disableColor;
          break;
      }

      Pen pen = new Pen(pc, 0);
      SolidBrush sb = new SolidBrush(pc);
      // A checked radio button is always filled with PressColor, whatever its hover or pressed
      // state, so it reads as held down.
      if (IsRadioButton && Checked)
      {
        sb.Dispose();
        pen.Dispose();
        sb = new SolidBrush(PressColor);
        pen = new Pen(PressColor, 0);
        pevent.Graphics.FillRectangle(sb, 0, 0, Width - 1, this.Height - 1);
      }
      else
      {
        pevent.Graphics.FillRectangle(sb, 0, 0, Width - 1, this.Height - 1);
      }

      // The outline uses the same colour as the fill and is drawn only when there is no image,
      // because an image covers the whole client area.
      if (this.NormalImage==null)
      {
        pevent.Graphics.DrawRectangle(pen, 0, 0, Width - 1, this.Height - 1);
      }

      if (NormalImage != null && !IsDisposed)
      {
        // The frame offset is the frame width times the state number. For a 400-pixel strip, Hover
        // starts at x=100 and Disable at x=300; a checked button always uses the third frame
        // (x=200). The chosen frame is stretched to the control's size.
        int i = Checked ? NormalImage.Width / 4 * 2 : GetImageIndex();
        Rectangle Area =
            NormalImage.Width > i ?
            new Rectangle(new Point(i, 0), new Size(NormalImage.Width / 4,
                NormalImage.Height)) :
            new Rectangle(new Point(0, 0), new Size(NormalImage.Width / 4,
                NormalImage.Height));
        pevent.Graphics.DrawImage(NormalImage, new Rectangle(0, 0, Width
            - 1, Height - 1), Area, GraphicsUnit.Pixel);
      }

      if (!string.IsNullOrEmpty(this.Text))
      {
        SolidBrush sb1=new SolidBrush(this.Enabled? TextColor: TextDisableColor);
        try
        {
            SizeF size = pevent.Graphics.MeasureString(this.Text, this.Font);
            // The text is centred from the measured string size: with Width 100 and a text width
            // of 40, x = 50 - 20 = 30.
            PointF pf = new PointF(this.Width / 2 - size.Width / 2, this.Height / 2 - size.Height / 2);
            pevent.Graphics.DrawString(this.Text, this.Font, sb1, pf);
        }
        finally
        {
          if (sb1 != null)
            sb1.Dispose();
        }
      }

      pen.Dispose();
      sb.Dispose();
    }

    #endregion

    /// <summary>
    /// Called by OnPaint when the button is not checked; the result is the x offset of the frame
    /// for the current state in the four-frame strip, and it assumes NormalImage is not null.
    /// </summary>
    protected virtual int GetImageIndex()
    {
      return NormalImage.Width / 4 * (int)state;
    }





  }
}
