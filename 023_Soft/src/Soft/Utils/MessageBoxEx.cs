/*
 * A borderless Windows Forms dialog stands in for the standard message box, taking its colors,
 * fonts, sizes and images from a shared ISystemStyle. Every public Show overload funnels into the
 * six-argument Show. That method calls CreateFormAndInit to build a fresh form and its controls,
 * grows the height to fit the text, adds buttons through SetButtons and _getButton, and runs the
 * form modally. When the form closes, Show returns the static result. The form, its controls, the
 * chosen button set and the result live in static fields, so each Show call overwrites them.
 * InitStyle changes the look only for boxes shown after it is called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Soft.Utils
{
    /// <summary>
    /// 自适应的消息框，根据用户的设置而改变样式，可做到全局范围统一风格。
    /// </summary>
    public class MessageBoxEx : Form
    {
        /// <summary>
        /// The form currently being built or shown. CreateFormAndInit replaces it on every Show
        /// call, and the drag, close and key handlers all act on it.
        /// </summary>
        private static MessageBoxEx msgbox;
        /// <summary>
        /// The value Show returns once the modal loop ends. A button click, a shortcut key in
        /// ProcessCmdKey, or the close image (which sets None) fills it in.
        /// </summary>
        private static DialogResult _result = DialogResult.None;
        /// <summary>
        /// These control fields are re-created for every box in CreateFormAndInit, so the static
        /// event handlers can reach the current instances.
        /// </summary>
        private static Label mb_text;
        private static Label mb_caption;
        private static PictureBox mb_bigicon;
        private static Panel mb_caption_panel;
        private static PictureBox mb_close;
        /// <summary>
        /// Holds the image that SetIconBitmap picks; Show later copies it onto mb_bigicon.
        /// </summary>
        private static Image mb_icon;
        /// <summary>
        /// Set by Show after the form is created. ProcessCmdKey reads it to choose which letter
        /// keys act as shortcuts.
        /// </summary>
        private static MessageBoxButtons _buttons = MessageBoxButtons.OK;
        /// <summary>
        /// Apart from selecting an _effect in InitStyle, this value is only checked to give the
        /// close image a hand cursor under the PE style.
        /// </summary>
        private static SystemStyle systemStyle = SystemStyle.Default;
        /// <summary>
        /// Every size, color, font and image is read from here while controls are built, so
        /// replacing it affects only the next box created.
        /// </summary>
        private static ISystemStyle _effect = new DefaultSystemStyle();
        /// <summary>
        /// 消息框按钮上文本，依次为：确定、取消、是、否、中止、忽略、重试
        /// </summary>
        public static string[] MsgButtonTexts = new string[] { "确定", "取消", "是", "否", "中止", "忽略", "重试" };

        /// <summary>
        /// Only Dispose touches this field; InitializeComponent assigns nothing to it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region events

        #region close
        /// <summary>
        /// These two values are posted together by the drag handlers so the borderless window can
        /// be moved with the mouse.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x112;
        private const int SC_DRAGMOVE = 0xF017;
        /// <summary>
        /// This style index and bit are OR'd into the window's class style in CreateFormAndInit to
        /// give the form a drop shadow.
        /// </summary>
        private const int GCL_STYLE = -26;
        private const int CS_DROPSHADOW = 0x20000;

        /// <summary>
        /// Releases the mouse capture held by the control under the pointer, so the posted system
        /// command can take over the drag.
        /// </summary>
        [DllImport("user32")]
        private static extern bool ReleaseCapture();

        /// <summary>
        /// The window handle is declared as int, so the handlers cast msgbox.Handle to int before
        /// posting.
        /// </summary>
        [DllImport("user32", EntryPoint = "PostMessage")]
        private static extern bool PostMessage(int hWnd,int Msg,int wParam,int lParam);

        /// <summary>
        /// This pair performs a read-modify-write of the class style. The style belongs to the
        /// window class, not to one window.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetClassLong", CharSet = CharSet.Auto)]
        public static extern int SetClassLong(IntPtr hwnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", EntryPoint = "GetClassLong", CharSet = CharSet.Auto)]
        public static extern int GetClassLong(IntPtr hwnd, int nIndex);

        /// <summary>
        /// Pressing on the caption strip drags the whole form, because the form has no system title
        /// bar.
        /// </summary>
        private static void OnPaneDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture();
            PostMessage((int)msgbox.Handle , WM_SYSCOMMAND , SC_DRAGMOVE , 0);
        }

        /// <summary>
        /// The caption label covers part of the panel and receives its own mouse events, so it
        /// needs the same drag handler as the panel.
        /// </summary>
        private static void OnLabelDown(object sender, MouseEventArgs e)
        {
            ReleaseCapture();
            PostMessage((int)msgbox.Handle, WM_SYSCOMMAND, SC_DRAGMOVE, 0);
        }

        /// <summary>
        /// Closing through the image makes Show return DialogResult.None, which is different from
        /// any button's result.
        /// </summary>
        private static void OnCloseClick(object sender, EventArgs e)
        {
            _result = DialogResult.None;
            msgbox.Close();
        }

        /// <summary>
        /// When a shortcut button set is shown, a key with no mapping gets the form's normal
        /// handling (Tab moves the focus, Enter presses the focused button) and leaves the box open.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // keyData carries modifier flags, so only a bare letter matches. For example, Shift+A
            // is not equal to Keys.A and falls through to base handling.
            if (_buttons == MessageBoxButtons.AbortRetryIgnore)
            {
                if (keyData == Keys.A)
                    _result = DialogResult.Abort;
                else if (keyData == Keys.R)
                    _result = DialogResult.Retry;
                else if (keyData == Keys.I)
                    _result = DialogResult.Ignore;
                else
                    return base.ProcessCmdKey(ref msg, keyData);

                // The result is set before Close so Show can read it after ShowDialog returns.
                // Returning true marks the key as handled.
                msgbox.Close();
                return true;
            }
            else if (_buttons == MessageBoxButtons.RetryCancel)
            {
                // Escape and C both give Cancel. Enter takes the DialogResult of whichever button
                // has the focus, so Enter with Retry focused gives Retry.
                if (keyData == Keys.R)
                    _result = DialogResult.Retry;
                else if (keyData == Keys.C || keyData == Keys.Escape)
                    _result = DialogResult.Cancel;
                else if (keyData == Keys.Enter && msgbox.ActiveControl is Button)
                    _result = (msgbox.ActiveControl as Button).DialogResult;
                else
                    return base.ProcessCmdKey(ref msg, keyData);

                msgbox.Close();
                return true;
            }
            else if (_buttons == MessageBoxButtons.YesNo)
            {
                // This set has no Escape or Enter mapping of its own.
                if (keyData == Keys.Y)
                    _result = DialogResult.Yes;
                else if (keyData == Keys.N)
                    _result = DialogResult.No;
                else
                    return base.ProcessCmdKey(ref msg, keyData);

                msgbox.Close();
                return true;
            }
            else if (_buttons == MessageBoxButtons.YesNoCancel)
            {
                // Unlike RetryCancel, no letter key maps to Cancel here; only Escape does.
                if (keyData == Keys.Y)
                    _result = DialogResult.Yes;
                else if (keyData == Keys.N)
                    _result = DialogResult.No;
                else if (keyData == Keys.Escape)
                    _result = DialogResult.Cancel;
                else if (keyData == Keys.Enter && msgbox.ActiveControl is Button)
                    _result = (msgbox.ActiveControl as Button).DialogResult;
                else
                    return base.ProcessCmdKey(ref msg, keyData);

                msgbox.Close();
                return true;
            }
            else
            {
                // OK and OKCancel boxes, and any other value, have no letter shortcuts.
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        /// <summary>
        /// These three handlers swap the close image among its pressed, normal and hover pictures
        /// from the current style.
        /// </summary>
        private static void OnCloseDown(object sender, MouseEventArgs e)
        {
            mb_close.BackgroundImage = _effect.ClosePressed;
        }

        private static void OnCloseLeave(object sender, EventArgs e)
        {
            mb_close.BackgroundImage = _effect.CloseNoraml;
        }

        private static void OnCloseHover(object sender, EventArgs e)
        {
            mb_close.BackgroundImage = _effect.CloseHover;
        }
        #endregion

        /// <summary>
        /// A button whose DialogResult is not None ends a modal form when clicked. This handler
        /// only copies that value into _result, which is what Show returns.
        /// </summary>
        private static void OnDialogClick(object sender, EventArgs e)
        {
            _result = (sender as Button).DialogResult;
        }
        #endregion

        /// <summary>
        /// The constructor is private, so instances come only from CreateFormAndInit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private MessageBoxEx()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 全局初始化消息框的外观
        /// </summary>
        /// <param name="style">默认为DefaultSystemStyle，还有PESystemStyle、CapeSystemStyle样式</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitStyle(SystemStyle style)
        {
            // Only PE and Cape assign a new style object; the enum value is also kept for the
            // close-cursor check.
            systemStyle = style;
            if (systemStyle == SystemStyle.PE)
            {
                _effect = new PESystemStyle();
            }
            else if (systemStyle == SystemStyle.Cape)
            {
                _effect = new CapeSystemStyle();
            }
        }

        /// <summary>
        /// 全局初始化消息框的外观
        /// </summary>
        /// <param name="style">ISystemStyle接口的实现类</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitStyle(ISystemStyle style)
        {
            // This overload replaces _effect but leaves systemStyle as it was, so the hand cursor
            // on the close image still follows the last enum passed in.
            _effect = style;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CreateFormAndInit(MessageBoxIcon icon)
        {
            // Show builds a new form each time, and the static control fields below are reassigned
            // to its controls.
            msgbox = new MessageBoxEx();
            msgbox.Opacity = _effect.Opacity;

            //针对CapeSystemStyle在XP下透明度不兼容造成RDP下显示问题
            Version v = Environment.OSVersion.Version;
            // Version 5.1 is the one the comment above refers to; the style's opacity is
            // overridden to fully opaque there.
            if (v.Major == 5 && v.Minor == 1)
                msgbox.Opacity = 1;

            //不检查跨线程调用的合法性
            Control.CheckForIllegalCrossThreadCalls = false;
            // The body color is taken from the style when the form is created, before any child
            // control is added.
            msgbox.BackColor = _effect.BodyBackColor;

            //设置窗体阴影
            SetClassLong(msgbox.Handle, GCL_STYLE, GetClassLong(msgbox.Handle, GCL_STYLE) | CS_DROPSHADOW);

            #region message & icon
            // The icon choice is made early, but the image is only applied to mb_bigicon near the
            // end of Show.
            SetIconBitmap(icon);

            mb_text = new Label();
            mb_text.Font = new Font(_effect.FontFamily, _effect.FontSize, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            // The text starts 20 pixels right of the icon column. For example, an IconSize of 48
            // places it at x 68.
            mb_text.Location = new Point(_effect.IconSize + 20, 50);
            mb_text.Name = "Msg_Text";
            mb_text.Size = new Size(297, 64);
            mb_text.TabIndex = 3;
            mb_text.Text = "Msg_Text";
            mb_text.ForeColor = _effect.BodyForeColor;
            mb_text.TextAlign = ContentAlignment.TopLeft;
            //若无图标，则向左移动
            if (icon == MessageBoxIcon.None)
            {
                // Without an icon the text moves to x 20 and widens by IconSize. Its right edge
                // stays at IconSize + 317 in both cases.
                mb_text.Location = new Point(20, 50);
                mb_text.Size = new Size(_effect.IconSize + 297, 64);
            }

            mb_caption = new Label();
            mb_caption.BackColor = Color.Transparent;
            mb_caption.Dock = DockStyle.Left;
            mb_caption.Font = new Font(_effect.FontFamily, _effect.ColorFontSize, _effect.HintFontStyle, GraphicsUnit.Point, (byte)134);
            mb_caption.ForeColor = _effect.HintForeColor;
            mb_caption.Location = new Point(0, 0);
            mb_caption.Name = "Msg_Caption";
            mb_caption.Size = new Size(300, 30);
            mb_caption.TabIndex = 0;
            mb_caption.TextAlign = ContentAlignment.MiddleLeft;
            // The label is docked left inside the caption panel, so it also forwards presses to
            // start a drag.
            mb_caption.MouseDown += new MouseEventHandler(OnLabelDown);

            mb_bigicon = new PictureBox();
            mb_bigicon.Location = new Point(12, 50);
            mb_bigicon.Name = "Msg_BigIcon";
            mb_bigicon.Size = new Size(_effect.IconSize, _effect.IconSize);
            mb_bigicon.TabIndex = 2;
            // The picture box is still created and added when there is no icon, but it stays
            // hidden.
            mb_bigicon.Visible = icon != MessageBoxIcon.None;
            #endregion

            #region close
            mb_close = new PictureBox();
            // The close image is centered vertically in the 30-pixel caption strip and inset from
            // the right by the same margin. For example, with width and height 20, the margin is
            // 5, giving x 375 and y 5 on the 400-pixel form.
            mb_close.Location = new Point(400 - _effect.CloseWidth - (30 - _effect.CloseHeight) / 2, (30 - _effect.CloseHeight) / 2);
            mb_close.Name = "Msg_Close";
            mb_close.Size = new Size(_effect.CloseWidth, _effect.CloseHeight);
            mb_close.BackColor = Color.Transparent;
            mb_close.BackgroundImage = _effect.CloseNoraml;
            mb_close.BackgroundImageLayout = ImageLayout.Stretch;
            mb_close.TabIndex = 1;
            if (systemStyle == SystemStyle.PE)
            {
                mb_close.Cursor = Cursors.Hand;
            }
            mb_close.Click += new EventHandler(OnCloseClick);
            mb_close.MouseHover += new EventHandler(OnCloseHover);
            mb_close.MouseLeave += new EventHandler(OnCloseLeave);
            mb_close.MouseDown += new MouseEventHandler(OnCloseDown);

            // The panel is 400 by 30 and docked to the top; it holds both the caption label and
            // the close image.
            mb_caption_panel = new Panel();
            mb_caption_panel.Size = new Size(400, 30);
            mb_caption_panel.Dock = DockStyle.Top;
            mb_caption_panel.BackColor = _effect.HintBackColor;
            mb_caption_panel.MouseDown += new MouseEventHandler(OnPaneDown);
            mb_caption_panel.Controls.Add(mb_caption);
            mb_caption_panel.Controls.Add(mb_close);
            #endregion
            // Buttons are added later by SetButtons, after Show has adjusted the height.
            msgbox.Controls.Add(mb_text);
            msgbox.Controls.Add(mb_caption_panel);
            msgbox.Controls.Add(mb_bigicon);
        }

        /// <summary>
        /// Any value not matched below, including None, gets the information image; for None the
        /// picture box is hidden anyway.
        /// </summary>
        private static void SetIconBitmap(MessageBoxIcon icon)
        {
            if (icon == MessageBoxIcon.Error || icon == MessageBoxIcon.Hand)
            {
                mb_icon = _effect.IconError;
            }
            else if (icon == MessageBoxIcon.Hand)
            {
                mb_icon = _effect.IconError;
            }
            else if (icon == MessageBoxIcon.Information)
            {
                mb_icon = _effect.IconInformation;
            }
            else if (icon == MessageBoxIcon.Asterisk)
            {
                mb_icon = _effect.IconInformation;
            }
            else if (icon == MessageBoxIcon.Question)
            {
                mb_icon = _effect.IconQuestion;
            }
            else if (icon == MessageBoxIcon.Warning)
            {
                mb_icon = _effect.IconWarning;
            }
            else if (icon == MessageBoxIcon.Exclamation)
            {
                mb_icon = _effect.IconWarning;
            }
            else
            {
                mb_icon = _effect.IconInformation;
            }
        }

        /// <summary>
        /// Buttons are laid out from the right. Slot n sits at x = Width - (ButtonWidth +
        /// ButtonPadding) * n and y = Height - (ButtonHeight + ButtonBottom). For example, Width
        /// 400, ButtonWidth 75 and ButtonPadding 10 put the slots at 315, 230 and 145. Because y
        /// depends on the height, this must run after Show grows the form.
        /// </summary>
        private static void SetButtons(MessageBoxButtons ms, MessageBoxDefaultButton btn)
        {
            Button button;
            if (ms == MessageBoxButtons.OK)
            {
                button = _getButton(DialogResult.OK);
                button.Size = new Size(_effect.ButtonWidth, _effect.ButtonHeight);
                button.Location = new Point(msgbox.Width - (_effect.ButtonWidth + _effect.ButtonPadding), msgbox.Height - (_effect.ButtonHeight + _effect.ButtonBottom));
                msgbox.Controls.Add(button);
            }
            else if (ms == MessageBoxButtons.OKCancel)
            {
                Button button1, button2;
                button1 = _getButton(DialogResult.OK);
                button1.Size = new Size(_effect.ButtonWidth, _effect.ButtonHeight);
                button1.Location = new Point(msgbox.Width - (_effect.ButtonWidth + _effect.ButtonPadding) * 2, msgbox.Height - (_effect.ButtonHeight + _effect.ButtonBottom));
                button2 = _getButton(DialogResult.Cancel);
                button2.Size = new Size(_effect.ButtonWidth, _effect.ButtonHeight);
                button2.Location = new Point(msgbox.Width - (_effect.ButtonWidth + _effect.ButtonPadding), msgbox.Height - (_effect.ButtonHeight + _effect.ButtonBottom));
                // Positions stay fixed; the default button only changes the order in which buttons
                // are added. In this set the chosen button is also given the focus with Select.
                if (btn == MessageBoxDefaultButton.Button2)
                {
                    msgbox.Controls.Add(button2);
                    msgbox.Controls.Add(button1);
                    button2.Select();
                }
                else
                {
                    msgbox.Controls.Add(button1);
                    msgbox.Controls.Add(button2);
                    button1.Select();
                }
            }
            else if (ms == MessageBoxButtons.RetryCancel)
            {
                Button button1, button2;
                button1 = _getButton(DialogResult.Retry);
                button1.Size = new Size(_effect.ButtonWidth, _effect.ButtonHeight);
                button1.Location = new Point(msgbox.Width - (_effect.ButtonWidth + _effect.ButtonPadding) * 2, msgbox.Height - (_effect.ButtonHeight + _effect.ButtonBottom));
                button2 = _getButton(DialogResult.Cancel);
                button2.Size = new Size(_effect.ButtonWidth, _effect.ButtonHeight);
                button2.Location = new Point(msgbox.Width - (_effect.ButtonWidth + _effect.ButtonPadding), msgbox.Height - (_effect.ButtonHeight + _effect.ButtonBottom));
                // For this set only the add order changes with the default button; no button is
                // selected explicitly.
                if (btn == MessageBoxDefaultButton.Button2)
                {
                    msgbox.Controls.Add(button2);
                    msgbox.Controls.Add(button1);
                }
                else
                {
                    msgbox.Controls.Add(button1);
                    msgbox.Controls.Add(button2);
                }
            }
            else if (ms == MessageBoxButtons.YesNo)
            {
                Button button1, button2;
                button1 = _getButton(DialogResult.Yes);
                button1.Size = new Size(_effect.ButtonWidth, _effect.ButtonHeight);
                button1.Location = new Point(msgbox.Width - (_effect.ButtonWidth + _effect.ButtonPadding) * 2, msgbox.Height - (_effect.ButtonHeight + _effect.ButtonBottom));
                button2 = _getButton(DialogResult.No);
                button2.Size = new Size(_effect.ButtonWidth, _effect.ButtonHeight);
                button2.Location = new Point(msgbox.Width - (_effect.ButtonWidth + _effect.ButtonPadding), msgbox.Height - (_effect.ButtonHeight + _effect.ButtonBottom));
                if (btn == MessageBoxDefaultButton.Button2)
                {
                    msgbox.Controls.Add(button2);
                    msgbox.Controls.Add(button1);
                }
                else
                {
                    msgbox.Controls.Add(button1);
                    msgbox.Controls.Add(button2);
                }
            }
            else if (ms == MessageBoxButtons.YesNoCancel)
            {
                Button button1, button2, button3;
                button1 = _getButton(DialogResult.Yes);
                button1.Size = new Size(_effect.ButtonWidth, _effect.ButtonHeight);
                button1.Location = new Point(msgbox.Width - (_effect.ButtonWidth + _effect.ButtonPadding) * 3, msgbox.Height - (_effect.ButtonHeight + _effect.ButtonBottom));
                button2 = _getButton(DialogResult.No);
                button2.Size = new Size(_effect.ButtonWidth, _effect.ButtonHeight);
                button2.Location = new Point(msgbox.Width - (_effect.ButtonWidth + _effect.ButtonPadding) * 2, msgbox.Height - (_effect.ButtonHeight + _effect.ButtonBottom));
                button3 = _getButton(DialogResult.Cancel);
                button3.Size = new Size(_effect.ButtonWidth, _effect.ButtonHeight);
                button3.Location = new Point(msgbox.Width - (_effect.ButtonWidth + _effect.ButtonPadding), msgbox.Height - (_effect.ButtonHeight + _effect.ButtonBottom));
                // With three buttons, Button2 or Button3 moves the chosen one to the front of the
                // add order. The others keep their relative order.
                if (btn == MessageBoxDefaultButton.Button2)
                {
                    msgbox.Controls.Add(button2);
                    msgbox.Controls.Add(button1);
                    msgbox.Controls.Add(button3);
                }
                else if (btn == MessageBoxDefaultButton.Button3)
                {
                    msgbox.Controls.Add(button3);
                    msgbox.Controls.Add(button1);
                    msgbox.Controls.Add(button2);
                }
                else
                {
                    msgbox.Controls.Add(button1);
                    msgbox.Controls.Add(button2);
                    msgbox.Controls.Add(button3);
                }
            }
            else if (ms == MessageBoxButtons.AbortRetryIgnore)
            {
                Button button1, button2, button3;
                button1 = _getButton(DialogResult.Abort);
                button1.Size = new Size(_effect.ButtonWidth, _effect.ButtonHeight);
                button1.Location = new Point(msgbox.Width - (_effect.ButtonWidth + _effect.ButtonPadding) * 3, msgbox.Height - (_effect.ButtonHeight + _effect.ButtonBottom));
                button2 = _getButton(DialogResult.Retry);
                button2.Size = new Size(_effect.ButtonWidth, _effect.ButtonHeight);
                button2.Location = new Point(msgbox.Width - (_effect.ButtonWidth + _effect.ButtonPadding) * 2, msgbox.Height - (_effect.ButtonHeight + _effect.ButtonBottom));
                button3 = _getButton(DialogResult.Ignore);
                button3.Size = new Size(_effect.ButtonWidth, _effect.ButtonHeight);
                button3.Location = new Point(msgbox.Width - (_effect.ButtonWidth + _effect.ButtonPadding), msgbox.Height - (_effect.ButtonHeight + _effect.ButtonBottom));
                if (btn == MessageBoxDefaultButton.Button2)
                {
                    msgbox.Controls.Add(button2);
                    msgbox.Controls.Add(button1);
                    msgbox.Controls.Add(button3);
                }
                else if (btn == MessageBoxDefaultButton.Button3)
                {
                    msgbox.Controls.Add(button3);
                    msgbox.Controls.Add(button1);
                    msgbox.Controls.Add(button2);
                }
                else
                {
                    msgbox.Controls.Add(button1);
                    msgbox.Controls.Add(button2);
                    msgbox.Controls.Add(button3);
                }
            }
            else
            {
                // Any unrecognized button value falls back to a single OK button in the rightmost
                // slot.
                Button button1;
                button1 = _getButton(DialogResult.OK);
                button1.Size = new Size(_effect.ButtonWidth, _effect.ButtonHeight);
                button1.Location = new Point(msgbox.Width - (_effect.ButtonWidth + _effect.ButtonPadding), msgbox.Height - (_effect.ButtonHeight + _effect.ButtonBottom));
                msgbox.Controls.Add(button1);
            }

        }

        /// <summary>
        /// 根据DialogResult的类型来设置按钮上的文本
        /// </summary>
        private static Button _getButton(DialogResult result)
        {
            // Each button gets the style's font, flat style and text color; the flat colors below
            // apply only when that style is Flat.
            Button button = new Button();
            button.Font = new Font(_effect.FontFamily, _effect.ButtonFontSize);
            button.FlatStyle = _effect.ButtonFlatStyle;
            button.ForeColor = _effect.ButtonForeColor;
            button.UseVisualStyleBackColor = false;
            //仅支持FlatStyle.Flat的类型
            if (button.FlatStyle == FlatStyle.Flat)
            {
                button.FlatAppearance.BorderSize = 0;
                button.FlatAppearance.BorderColor = _effect.ButtonBackColor;
                button.FlatAppearance.MouseOverBackColor = _effect.ButtonOverColor;
                button.FlatAppearance.MouseDownBackColor = _effect.ButtonDownColor;
                button.BackColor = _effect.ButtonBackColor;
            }
            // The DialogResult set here does three jobs: it ends the modal loop on click, gives
            // OnDialogClick its value, and is read by the Enter mapping in ProcessCmdKey.
            button.DialogResult = result;
            button.TabStop = true;
            button.Click += new EventHandler(OnDialogClick);
            //避免用户数组元素个数不足
            if (MsgButtonTexts.Length < 7)
            {
                // A shorter array is replaced as a whole, so an array of five custom labels falls
                // back to all seven defaults.
                MsgButtonTexts = new string[] { "确定", "取消", "是", "否", "中止", "忽略", "重试" };
            }

            // Indexes follow the array order: OK 0, Cancel 1, Yes 2, No 3, Abort 4, Ignore 5,
            // Retry 6. A result with no slot of its own gets the OK text.
            if (result == DialogResult.OK)
            {
                button.Text = MsgButtonTexts[0];
            }
            else if (result == DialogResult.Cancel)
            {
                button.Text = MsgButtonTexts[1];
            }
            else if (result == DialogResult.Yes)
            {
                button.Text = MsgButtonTexts[2];
            }
            else if (result == DialogResult.No)
            {
                button.Text = MsgButtonTexts[3];
            }
            else if (result == DialogResult.Abort)
            {
                button.Text = MsgButtonTexts[4];
            }
            else if (result == DialogResult.Ignore)
            {
                button.Text = MsgButtonTexts[5];
            }
            else if (result == DialogResult.Retry)
            {
                button.Text = MsgButtonTexts[6];
            }
            else
            {
                button.Text = MsgButtonTexts[0];
            }
            return button;
        }

        private static void OnTextKeyPress(object sender, KeyPressEventArgs e)
        {
            MessageBox.Show(sender.ToString());
        }

        #region ShowDialog overload
        /// <summary>
        /// 显示一个MessageBoxEx
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult Show(string text)
        {
            // The shorter overloads fill in an empty caption, OK only, no icon and Button1 as
            // needed, then call the six-argument overload.
            return Show(null, text, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 显示一个MessageBoxEx
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult Show(IWin32Window owner, string text)
        {
            return Show(owner, text, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 显示一个MessageBoxEx
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult Show(string text, string caption)
        {
            return Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 显示一个MessageBoxEx
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 显示一个MessageBoxEx
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(null, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 显示一个MessageBoxEx
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return Show(owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 显示一个MessageBoxEx
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 显示一个MessageBoxEx
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 显示一个MessageBoxEx
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(null, text, caption, buttons, icon, defaultButton);
        }

        /// <summary>
        /// 显示一个MessageBoxEx
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // This call must come first, because every following line uses the form and controls
            // it creates.
            CreateFormAndInit(icon);
            // Stored for ProcessCmdKey, which runs while the dialog is open.
            _buttons = buttons;
            //按照最大长度计算MessageBoxEx的宽度
            int maxLength = 0; //text最大长度
            // Width units are counted per character: characters above U+007F count 2, others 1. So
            // "ab" plus one CJK character gives 4.
            foreach (char c in text.ToCharArray())
            {
                if (c > '\u007F')  //如果超出ascii码的范围
                {
                    maxLength += 2;
                }
                else
                {
                    maxLength += 1;
                }
            }
            //根据系统dpi计算窗体宽度可容纳的最大字符数，目前仅支持ascii范围的字符，中文将为不规则的宽度造成比对似乎
            Int32 hs = 0;
            // The DPI value is read only to check that it is nonzero before the per-line character
            // count is computed.
            using (Graphics g = msgbox.CreateGraphics())
            {
                hs = (int)g.DpiX;
            }

            int constLegth = 0; 
            if (hs != 0)
            {
                // Points are converted to pixels at four thirds. For example, 12 points gives 16
                // pixels, and a 297-pixel label then holds 18 characters per line.
                float fontSize = (float)_effect.FontSize / 3 * 4;
                constLegth = (int)(mb_text.Width / fontSize);
            }

            // Text shorter than two full lines is shifted down by a quarter of the icon size. For
            // example, an IconSize of 48 moves it 12 pixels.
            if (constLegth > 0 && maxLength < constLegth * 2)
            {
                //防止1行情况下字体顶端被切割
                mb_text.Location = new Point(mb_text.Location.X, mb_text.Location.Y + _effect.IconSize / 4);
            }

            // s1 keeps only non-empty lines; s2 also keeps empty pieces. Each "\r\n" leaves one
            // empty piece, so "a\r\nb" gives s2 of 3 and s1 of 2.
            string[] s1 = text.Split(new string[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            string[] s2 = text.Split(new string[] { "\r", "\n" }, StringSplitOptions.None);

            // The height of this sample string is used as the height of one text row.
            Size strSize = TextRenderer.MeasureText("中文字符", new Font(_effect.FontFamily, _effect.FontSize));
            int tmpLength = 0;
            foreach (string s in s1)
            {
                // Each non-empty line counts as its character count divided by the row capacity,
                // plus one. For example, 40 characters at 18 per row counts 3 rows.
                tmpLength += s.Length / constLegth + 1;
            }
            //2行不填加高度
            tmpLength += (s2.Length - s1.Length) / 3;

            int addHeight = 0;
            // Only rows beyond the first three add height. For example, 5 rows with a row height
            // of 21 add 42 pixels to both the label and the form.
            if (constLegth > 0 && tmpLength > 3)
            {
                addHeight = (tmpLength - 3) * strSize.Height;
            }
            mb_text.Height = mb_text.Height + addHeight;
            msgbox.Height = msgbox.Height + addHeight;
            mb_text.Text = text;

            //添加text的悬宕功能
            ToolTip info = new ToolTip();
            info.SetToolTip(mb_text, text);

            // Buttons are placed only now, after msgbox.Height includes addHeight, so they land at
            // the grown bottom edge.
            SetButtons(buttons, defaultButton);
            mb_caption.Text = caption;
            mb_bigicon.BackgroundImage = mb_icon;
            mb_bigicon.BackgroundImageLayout = ImageLayout.Stretch;
            // ShowDialog blocks until the form closes, whether or not an owner is passed.
            if (owner != null)
            {
                msgbox.ShowDialog(owner);
            }
            else
            {
                msgbox.ShowDialog();
            }

            // Show returns the static _result rather than the form's own DialogResult.
            return _result;
        }
        #endregion

        /// <summary>
        /// Disposes the designer container when present, then lets the base form release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The form is 400 by 165 client pixels with no border, no taskbar entry and no auto
        /// scaling. The hard-coded 400 in the caption panel and close position relies on this
        /// width.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MessageBoxEx
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(400, 165);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MessageBoxEx";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MessageBoxEx";
            this.ResumeLayout(false);

        }
    }
}
