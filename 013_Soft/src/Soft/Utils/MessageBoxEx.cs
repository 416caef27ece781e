/*
 * Shows a modal message box as a borderless, styled form, with the body label made taller from a
 * rough count of wrapped lines. Each Show overload passes its defaults to the six-argument Show.
 * That method calls Init to build a new form and its child controls from the current style, works
 * out the extra height, adds the buttons through SetButtons and CreateStyleButton, and then shows
 * the form modally. Every part keeps its state in static fields: the form, its controls, the
 * chosen buttons, the icon image and the result. Because of that, only one box can be open at a
 * time, and InitStyle changes the look of every box opened after it.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Soft.Utils
{
	/// <summary>提供自定义窗体显示样式,并且能根据文字动态调整窗体高度</summary>
	public class MessageBoxEx : Form
	{
		#region 内存定义

		/// <summary>
		/// The form from the latest Init call; the event handlers and ProcessCmdKey read it, so
		/// they always act on the box being shown.
		/// </summary>
		private static MessageBoxEx msgForm;
		/// <summary>
		/// The value that Show returns. Button clicks, the shortcut letters and the close box write
		/// it before the form closes.
		/// </summary>
		private static DialogResult result = DialogResult.None;
		private static Label detailLabel;
		private static Label cationLabel;
		private static PictureBox closeBox;
		private static Panel panDialogBorder;
		private static PictureBox pictureBox1;
		private static Image img;
		/// <summary>
		/// Set by Show before the form opens; ProcessCmdKey uses it to decide which shortcut
		/// letters apply.
		/// </summary>
		private static MessageBoxButtons buttons = MessageBoxButtons.OK;
		/// <summary>
		/// Besides choosing the style object, this also decides whether the close box shows a hand
		/// cursor.
		/// </summary>
		private static SystemStyle currentStyle = SystemStyle.Default;

		/// <summary>自定义样式</summary>
		private static ISystemStyle sys = new DefaultSystemStyle();
		/// <summary>自定义信息框上的按钮 OK ,Cancel ,Yes ,No ,Abort ,Ignore ,Retry </summary>
		public static string[] MsgButtonTexts = { "确定", "取消", "是", "否", "终止", "忽略", "重试" };
		/// <summary>
		/// Win32 message and command values used to start a window move from a mouse press.
		/// </summary>
		private const int WM_SYSCOMMAND = 0x0112;
		private const int SC_MOVE = 0xF017;
		/// <summary>
		/// Class style bit and index for GetClassLong/SetClassLong. The shadow is set on the window
		/// class, not on one window.
		/// </summary>
		private const int CS_DROPSHADOW = 0x00020000;
		private const int GCL_STYLE = -26;


		/// <summary>
		/// ReleaseCapture and PostMessage together let the title area drag the borderless form.
		/// </summary>
		[DllImport("user32", EntryPoint="ReleaseCapture")]
		private static extern bool ReleaseCapture();
		[DllImport("user32", EntryPoint="PostMessage")]
		private static extern bool PostMessage(int hwnd,int msg,int wParam,int lParam);
		/// <summary>
		/// Read and written together in Init to add the drop-shadow bit to the existing class
		/// style.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SetClassLong(IntPtr hwnd, int nIndex, int dwNewLong);
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int GetClassLong(IntPtr hwnd, int nIndex);
		private IContainer components = null;			

		#endregion

		#region 方法

		/// <summary>
		/// Private, so forms are only created through Init, which Show calls.
		/// </summary>
		private MessageBoxEx() : base()
		{
			InitializeComponent();
		}

		/// <summary>用预置样式初始化消息框</summary>
		/// <param name="style">
		/// <list type="bullet">
		/// <item>Default   — 默认样式</item>
		/// <item>PE        — 一个类似电子与电器杂志样式的样式</item>
		/// </list>
		/// </param>
		public static void InitStyle(SystemStyle style)
		{
			// SystemStyle.Default keeps whatever style object is already set, so after a PE or
			// Cape call, Default does not bring back DefaultSystemStyle.
			currentStyle = style;
			if (currentStyle == SystemStyle.PE)
			{
				sys = new PESystemStyle();
			}
			else if (currentStyle == SystemStyle.Cape)
			{
				sys = new CapeSystemStyle();
			}
		}

		/// <summary>用自定义样式初始化消息框</summary>
		/// <param name="style">自定义样式</param>
		public static void InitStyle(ISystemStyle style)
		{
			// Replaces the style object but leaves currentStyle alone, so the hand cursor on the
			// close box still follows the last enum value.
			sys = style;
		}

		/// <summary>
		/// Builds a new form and all its child controls on each call and stores them in the static
		/// fields; Show must call it before it measures text or adds buttons.
		/// </summary>
		private static void Init(MessageBoxIcon b)
		{
			//对话框本体
			msgForm = new MessageBoxEx();
			// On OS version 5.1 the style's opacity is overridden and the form is fully opaque.
			msgForm.Opacity = (double)sys.Opacity;
			OperatingSystem osVer = Environment.OSVersion;
			if (osVer.Version.Major == 5 && osVer.Version.Minor == 1)
			{
				msgForm.Opacity = 1;
			}

			//解决.net 2.0的跨线程访问问题
			Control.CheckForIllegalCrossThreadCalls = false;
			msgForm.BackColor = sys.BodyBackColor;
			// Reading msgForm.Handle creates the window handle here, before the form is shown, so
			// the class style can be changed.
			SetClassLong(msgForm.Handle, GCL_STYLE, GetClassLong(msgForm.Handle, GCL_STYLE) | CS_DROPSHADOW);
			// Must run before Show assigns the picture box image, because it fills the static img
			// field.
			SetIcon(b);
			detailLabel = new Label();
			detailLabel.Font = new System.Drawing.Font(sys.FontFamily, sys.FontSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			// The label starts to the right of the icon: 20 plus the icon size, so a 32-pixel icon
			// puts it at x = 52.
			detailLabel.Location = new Point(20 + sys.IconSize, 50);
			detailLabel.Name = "contentLabel";
			detailLabel.Size = new System.Drawing.Size(297, 64);
			detailLabel.TabIndex = 3;
			detailLabel.Text = "";
			detailLabel.ForeColor = sys.BodyForeColor;
			detailLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;

			// With no icon, the label moves left to x = 20 and grows wider by the icon size,
			// taking the space the icon would have used.
			if (b == MessageBoxIcon.None)
			{
				detailLabel.Location = new Point(20, 50);
				detailLabel.Size = new Size(sys.IconSize + 297, 64);
			}

			//消息框标题
			cationLabel = new Label();
			cationLabel.BackColor = Color.Transparent;
			// Docked left inside the title panel, so it fills the panel height next to the close
			// box.
			cationLabel.Dock = DockStyle.Left;
			cationLabel.Font = new System.Drawing.Font(sys.FontFamily, sys.ColorFontSize, sys.HintFontStyle, GraphicsUnit.Point, ((byte)(134)));
			cationLabel.ForeColor = sys.HintForeColor;
			cationLabel.Location = new Point(0, 0);
			cationLabel.Name = "cationLabel";
			cationLabel.Size = new Size(300, 30);
			cationLabel.TabIndex = 0;
			cationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// The title label covers much of the panel, so it needs its own drag handler as well
			// as the panel's.
			cationLabel.MouseDown += new MouseEventHandler(cationLabel_MouseDown);

			//消息框左上角的标题图标
			pictureBox1 = new PictureBox();
			pictureBox1.Location = new Point(12, 50);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new Size(sys.IconSize, sys.IconSize);
			pictureBox1.TabIndex = 2;
			// Hidden when no icon is asked for, which matches the wider label set above.
			pictureBox1.Visible = !(b == MessageBoxIcon.None);

			//关闭按钮
			closeBox = new PictureBox();
			// Uses the same margin on the right and at the top, so the box sits centered in the
			// 30-pixel title bar. For example, a 20×20 image gives a margin of 5, so x = 375 and y
			// = 5 on the 400-pixel form.
			closeBox.Location = new Point(400 - sys.CloseWidth - (30 - sys.CloseHeight) / 2, (30 - sys.CloseHeight) / 2);
			closeBox.Name = "closeBox";
			closeBox.Size = new Size(sys.CloseWidth, sys.CloseHeight);
			closeBox.BackColor = Color.Transparent;
			closeBox.BackgroundImage = sys.CloseNoraml;
			closeBox.BackgroundImageLayout = ImageLayout.Stretch;
			closeBox.TabIndex = 1;
			if (currentStyle == SystemStyle.PE)
			{
				closeBox.Cursor = Cursors.Hand;
			}
			closeBox.Click += new EventHandler(closeBox_Click);
			closeBox.MouseHover += new EventHandler(closeBox_MouseHover);
			closeBox.MouseLeave += new EventHandler(closeBox_MouseLeave);
			closeBox.MouseDown += new MouseEventHandler(closeBox_MouseDown);

			//标题区面板
			panDialogBorder = new Panel();
			// The 400 × 30 size matches the form width from InitializeComponent and the 30 used in
			// the close-box position.
			panDialogBorder.Size = new Size(400, 30);
			panDialogBorder.Dock = DockStyle.Top;
			panDialogBorder.BackColor = sys.HintBackColor;
			panDialogBorder.MouseDown += new MouseEventHandler(panDialogBorder_MouseDown);
			panDialogBorder.Controls.Add(cationLabel);
			panDialogBorder.Controls.Add(closeBox);

			//消息框加入组件
			msgForm.Controls.Add(detailLabel);
			// The title panel is docked to the top; the label and icon keep their fixed positions
			// below it.
			msgForm.Controls.Add(panDialogBorder);
			msgForm.Controls.Add(pictureBox1);
		}

		/// <summary>处理组合键</summary>
		/// <returns>返回是否触发快捷方式</returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			//处理组合键
			if (buttons == MessageBoxButtons.AbortRetryIgnore)
			{
				if (keyData == Keys.A)
				{
					result = DialogResult.Abort;
				}
				else if (keyData == Keys.R)
				{
					result = DialogResult.Retry;
				}
				else if (keyData == Keys.I)
				{
					result = DialogResult.Ignore;
				}
				else
				{
					return base.ProcessCmdKey(ref msg, keyData);
				}
				msgForm.Close();
				return true;
			}
			else if (buttons == MessageBoxButtons.RetryCancel)
			{
				if (keyData == Keys.R)
				{
					result = DialogResult.Retry;
				}
				else
				{
					return base.ProcessCmdKey(ref msg, keyData);
				}
				msgForm.Close();
				return true;
			}
			else if (buttons == MessageBoxButtons.YesNo)
			{
				if (keyData == Keys.Y)
				{
					result = DialogResult.Yes;
				}
				else if (keyData == Keys.N)
				{
					result = DialogResult.No;
				}
				else
				{
					return base.ProcessCmdKey(ref msg, keyData);
				}
				msgForm.Close();
				return true;
			}
			else if (buttons == MessageBoxButtons.YesNoCancel)
			{
				if (keyData == Keys.Y)
				{
					result = DialogResult.Yes;
				}
				else if (keyData == Keys.N)
				{
					result = DialogResult.No;
				}
				else
				{
					return base.ProcessCmdKey(ref msg, keyData);
				}
				msgForm.Close();
				return true;
			}
			else
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}
		}

		#region 按钮事件

		/// <summary>
		/// The three close-box handlers swap its image between the pressed, normal and hover images
		/// of the current style.
		/// </summary>
		private static void closeBox_MouseDown(object sender, MouseEventArgs e)
		{
			closeBox.BackgroundImage = sys.ClosePressed;
		}

		private static void closeBox_MouseLeave(object sender, EventArgs e)
		{
			closeBox.BackgroundImage = sys.CloseNoraml;
		}

		private static void closeBox_MouseHover(object sender, EventArgs e)
		{
			closeBox.BackgroundImage = sys.CloseHover;
		}

		/// <summary>
		/// Releases the mouse capture that the click started, then posts a system-command move to
		/// the form, so Windows drags the borderless window.
		/// </summary>
		private static void panDialogBorder_MouseDown(object sender, MouseEventArgs e)
		{
			// 发送消息模拟鼠标拖动
			ReleaseCapture();
			PostMessage((int)msgForm.Handle, WM_SYSCOMMAND, SC_MOVE, 0);
		}

		private static void cationLabel_MouseDown(object sender, MouseEventArgs e)
		{
			// 发送消息模拟鼠标拖动
			ReleaseCapture();
			PostMessage((int)msgForm.Handle, WM_SYSCOMMAND, SC_MOVE, 0);
		}

		/// <summary>
		/// Closing from the title bar sets the result to DialogResult.None, not Cancel.
		/// </summary>
		private static void closeBox_Click(object sender, EventArgs e)
		{
			result = DialogResult.None;
			msgForm.Close();
		}

		#endregion

		#region Show方法重载

		#region 1参数

		/// <summary>
		/// Every shorter overload fills in a null owner, an empty caption, OK, no icon and Button1
		/// as needed, then calls the six-argument Show.
		/// </summary>
		public static DialogResult Show(string text)
		{
			return Show(null, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		#endregion

		#region 2参数

		public static DialogResult Show(IWin32Window owner, string text)
		{
			return Show(owner, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(string text, string caption)
		{
			return Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		#endregion

		#region 3参数

		public static DialogResult Show(IWin32Window owner, string text, string caption)
		{
			return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
		{
			return Show(null, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		#endregion

		#region 4参数

		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
		{
			return Show(owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return Show(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
		}

		#endregion

		#region 5参数

		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
		}

		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			return Show(null, text, caption, buttons, icon, defaultButton);
		}

		#endregion

		#region 6参数

		/// <summary>显示消息框</summary>
		/// <param name="owner">父窗体</param>
		/// <param name="text">消息内容</param>
		/// <param name="caption">标题</param>
		/// <param name="buttons">要显示的按钮</param>
		/// <param name="icon">要显示的图标</param>
		/// <param name="defaultButton">默认按钮</param>
		/// <returns>用户点击的按钮</returns>
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			Size ct;
			int x;
			int y;

			// Must come first: the code after it reads detailLabel, msgForm and pictureBox1 as
			// Init created them.
			Init(icon);

			MessageBoxEx.buttons = buttons;
			//计算字符数量
			int count = 0;
			// Counts width units: characters above 127 count as two and ASCII counts as one, so
			// "ab中" counts as 4.
			foreach (char c in text.ToCharArray())
			{
				if (c > 127)
				{
					count += 2;
				}
				else
				{
					count++;
				}
			}
			// The DPI only serves to check that a graphics context could be made; it is not used
			// in the width calculation.
			int dpiX = 0;
			using (Graphics graphc = msgForm.CreateGraphics())
			{
				dpiX = (int)graphc.DpiX;
			}

			int widthCount = 0;
			if (dpiX != 0)
			{
				// Estimates the width of one character from the point size. A size of 9 gives 9 /
				// 3 × 4 = 12, and a 297-pixel label then holds 297 / 12 = 24 characters per line.
				float fontWidth = (float)sys.FontSize / 3 * 4;
				widthCount = (int)(detailLabel.Width / fontWidth);
			}

			//文字不足两行时,内容下移
			if (widthCount > 0 && count < widthCount * 2)
			{
				// If the text fits in under two lines (for example fewer than 48 units at 24 per
				// line), the label moves down by a quarter of the icon size so short text sits
				// near the icon's middle.
				detailLabel.Location = new Point(detailLabel.Location.X, detailLabel.Location.Y + sys.IconSize / 4);
			}

			//计算高度
			string[] lines = text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			// The split that keeps empty parts is compared with the one that drops them to count
			// blank lines. "a\r\nb" gives 3 parts here and 2 above.
			string[] OriLines = text.Split(new char[] { '\r', '\n' });
			// Measures a sample string once to get the line height used for each extra line.
			ct = TextRenderer.MeasureText("123", new Font(sys.FontFamily, sys.FontSize));
			x = 0;
			foreach (string line in lines)
			{
				// Each non-empty line counts as its character count divided by the line width,
				// plus one. A 50-character line at 24 per line counts as 3.
				x += (line.Length / widthCount + 1);
			}
			// Three empty parts add one line, so a single CRLF (one empty part) adds nothing.
			x += (OriLines.Length - lines.Length) / 3;
			y = 0;
			// The base label holds three lines; each extra line adds one text height. For example,
			// 5 lines at 14 pixels adds 28.
			if (widthCount > 0 && x > 3)
			{
				y = (x - 3) * ct.Height;
			}
			// Form and label grow by the same amount. This must happen before SetButtons, which
			// places the buttons from the form's final height.
			detailLabel.Height += y;
			msgForm.Height += y;

			//内容及提示
			detailLabel.Text = text;
			// The tooltip shows the whole message if the sized label still cuts it off.
			ToolTip t = new ToolTip();
			t.SetToolTip(detailLabel, text);

			//设置按钮
			SetButtons(buttons, defaultButton);

			//标题
			cationLabel.Text = caption;

			//显示小图标
			pictureBox1.BackgroundImage = img;
			pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;

			// ShowDialog blocks until a button, a shortcut or the close box closes the form; the
			// static result is then returned.
			if (owner != null)
			{
				msgForm.ShowDialog(owner);
			}
			else
			{
				msgForm.ShowDialog();
			}
			return result;
		}


		#endregion

		#endregion

		#region 搜索Icon图标

		/// <summary>
		/// Chooses the image from the style for Init. Hand maps to the error icon, Question to the
		/// question icon, Exclamation to the warning icon, and every other value, None included, to
		/// the information icon.
		/// </summary>
		private static void SetIcon(MessageBoxIcon b)
		{
			if (b == MessageBoxIcon.Hand || b == MessageBoxIcon.Hand)
			{
				img = sys.IconError;
			}
			else if (b == MessageBoxIcon.Hand)
			{
				img = sys.IconError;
			}
			else if (b == MessageBoxIcon.Asterisk)
			{
				img = sys.IconInformation;
			}
			else if (b == MessageBoxIcon.Asterisk)
			{
				img = sys.IconInformation;
			}
			else if (b == MessageBoxIcon.Question)
			{
				img = sys.IconQuestion;
			}
			else if (b == MessageBoxIcon.Exclamation)
			{
				img = sys.IconWarning;
			}
			else if (b == MessageBoxIcon.Exclamation)
			{
				img = sys.IconWarning;
			}
			else
			{
				img = sys.IconInformation;
			}
		}

		#endregion

		#region 生成按钮

		/// <summary>
		/// Buttons line up to the right at the bottom of the form. The rightmost sits one
		/// ButtonWidth plus ButtonPadding in from the right edge, and each button to its left is
		/// one more step in.
		/// </summary>
		private static void SetButtons(MessageBoxButtons b, MessageBoxDefaultButton c)
		{
			Button btn;
			Button btn1;
			Button btn2;
			if (b == MessageBoxButtons.OK)
			{
				btn = CreateStyleButton(DialogResult.OK);
				btn.Size = new Size(sys.ButtonWidth, sys.ButtonHeight);
				// A width of 400, ButtonWidth 75 and ButtonPadding 10 put the OK button at x =
				// 315. Its y is form height minus ButtonHeight minus ButtonBottom.
				btn.Location = new Point(msgForm.Width - (sys.ButtonWidth + sys.ButtonPadding), msgForm.Height - (sys.ButtonHeight + sys.ButtonBottom));
				msgForm.Controls.Add(btn);

			}
			else if (b == MessageBoxButtons.OKCancel)
			{
				btn = CreateStyleButton(DialogResult.OK);
				btn.Size = new Size(sys.ButtonWidth, sys.ButtonHeight);
				btn.Location = new Point(msgForm.Width - (sys.ButtonWidth + sys.ButtonPadding) * 2, msgForm.Height - (sys.ButtonHeight + sys.ButtonBottom));

				btn1 = CreateStyleButton(DialogResult.Cancel);
				btn1.Size = new Size(sys.ButtonWidth, sys.ButtonHeight);
				btn1.Location = new Point(msgForm.Width - (sys.ButtonWidth + sys.ButtonPadding), msgForm.Height - (sys.ButtonHeight + sys.ButtonBottom));

				// Positions stay fixed, and only the order of adding changes. Controls added first
				// come earlier in the tab order, which is how the default button is chosen.
				// OKCancel also selects that button directly.
				if (c == MessageBoxDefaultButton.Button2)
				{
					msgForm.Controls.Add(btn1);
					msgForm.Controls.Add(btn);
					btn1.Select();
				}
				else
				{
					msgForm.Controls.Add(btn);
					msgForm.Controls.Add(btn1);
					btn.Select();
				}
			}
			else if (b == MessageBoxButtons.RetryCancel)
			{
				btn = CreateStyleButton(DialogResult.Retry);
				btn.Size = new Size(sys.ButtonWidth, sys.ButtonHeight);
				btn.Location = new Point(msgForm.Width - (sys.ButtonWidth + sys.ButtonPadding) * 2, msgForm.Height - (sys.ButtonHeight + sys.ButtonBottom));

				btn1 = CreateStyleButton(DialogResult.Cancel);
				btn1.Size = new Size(sys.ButtonWidth, sys.ButtonHeight);
				btn1.Location = new Point(msgForm.Width - (sys.ButtonWidth + sys.ButtonPadding), msgForm.Height - (sys.ButtonHeight + sys.ButtonBottom));
				if (c == MessageBoxDefaultButton.Button2)
				{
					msgForm.Controls.Add(btn1);
					msgForm.Controls.Add(btn);
				}
				else
				{
					msgForm.Controls.Add(btn);
					msgForm.Controls.Add(btn1);
				}
			}
			else if (b == MessageBoxButtons.YesNo)
			{
				btn = CreateStyleButton(DialogResult.Yes);
				btn.Size = new Size(sys.ButtonWidth, sys.ButtonHeight);
				btn.Location = new Point(msgForm.Width - (sys.ButtonWidth + sys.ButtonPadding) * 2, msgForm.Height - (sys.ButtonHeight + sys.ButtonBottom));

				btn1 = CreateStyleButton(DialogResult.No);
				btn1.Size = new Size(sys.ButtonWidth, sys.ButtonHeight);
				btn1.Location = new Point(msgForm.Width - (sys.ButtonWidth + sys.ButtonPadding), msgForm.Height - (sys.ButtonHeight + sys.ButtonBottom));
				if (c == MessageBoxDefaultButton.Button2)
				{
					msgForm.Controls.Add(btn1);
					msgForm.Controls.Add(btn);
				}
				else
				{
					msgForm.Controls.Add(btn);
					msgForm.Controls.Add(btn1);
				}
			}
			else if (b == MessageBoxButtons.YesNoCancel)
			{
				btn = CreateStyleButton(DialogResult.Yes);
				btn.Size = new Size(sys.ButtonWidth, sys.ButtonHeight);
				btn.Location = new Point(msgForm.Width - (sys.ButtonWidth + sys.ButtonPadding) * 3, msgForm.Height - (sys.ButtonHeight + sys.ButtonBottom));

				btn1 = CreateStyleButton(DialogResult.No);
				btn1.Size = new Size(sys.ButtonWidth, sys.ButtonHeight);
				btn1.Location = new Point(msgForm.Width - (sys.ButtonWidth + sys.ButtonPadding) * 2, msgForm.Height - (sys.ButtonHeight + sys.ButtonBottom));

				btn2 = CreateStyleButton(DialogResult.Cancel);
				btn2.Size = new Size(sys.ButtonWidth, sys.ButtonHeight);
				btn2.Location = new Point(msgForm.Width - (sys.ButtonWidth + sys.ButtonPadding), msgForm.Height - (sys.ButtonHeight + sys.ButtonBottom));
				// The three-button sets keep their layout left to right and only move the default
				// button to the front of the tab order.
				if (c == MessageBoxDefaultButton.Button2)
				{
					msgForm.Controls.Add(btn1);
					msgForm.Controls.Add(btn);
					msgForm.Controls.Add(btn2);
				}
				else if (c == MessageBoxDefaultButton.Button3)
				{
					msgForm.Controls.Add(btn2);
					msgForm.Controls.Add(btn);
					msgForm.Controls.Add(btn1);
				}
				else
				{
					msgForm.Controls.Add(btn);
					msgForm.Controls.Add(btn1);
					msgForm.Controls.Add(btn2);
				}
			}
			else if (b == MessageBoxButtons.AbortRetryIgnore)
			{
				btn = CreateStyleButton(DialogResult.Abort);
				btn.Size = new Size(sys.ButtonWidth, sys.ButtonHeight);
				btn.Location = new Point(msgForm.Width - (sys.ButtonWidth + sys.ButtonPadding) * 3, msgForm.Height - (sys.ButtonHeight + sys.ButtonBottom));

				btn1 = CreateStyleButton(DialogResult.Retry);
				btn1.Size = new Size(sys.ButtonWidth, sys.ButtonHeight);
				btn1.Location = new Point(msgForm.Width - (sys.ButtonWidth + sys.ButtonPadding) * 2, msgForm.Height - (sys.ButtonHeight + sys.ButtonBottom));

				btn2 = CreateStyleButton(DialogResult.Ignore);
				btn2.Size = new Size(sys.ButtonWidth, sys.ButtonHeight);
				btn2.Location = new Point(msgForm.Width - (sys.ButtonWidth + sys.ButtonPadding), msgForm.Height - (sys.ButtonHeight + sys.ButtonBottom));
				if (c == MessageBoxDefaultButton.Button2)
				{
					msgForm.Controls.Add(btn1);
					msgForm.Controls.Add(btn);
					msgForm.Controls.Add(btn2);
				}
				else if (c == MessageBoxDefaultButton.Button3)
				{
					msgForm.Controls.Add(btn2);
					msgForm.Controls.Add(btn);
					msgForm.Controls.Add(btn1);
				}
				else
				{
					msgForm.Controls.Add(btn);
					msgForm.Controls.Add(btn1);
					msgForm.Controls.Add(btn2);
				}
			}
			else
			{
				// Any other button set gets a single OK button, placed like the OK case.
				btn = CreateStyleButton(DialogResult.OK);
				btn.Size = new Size(sys.ButtonWidth, sys.ButtonHeight);
				btn.Location = new Point(msgForm.Width - (sys.ButtonWidth + sys.ButtonPadding), msgForm.Height - (sys.ButtonHeight + sys.ButtonBottom));
				msgForm.Controls.Add(btn);
			}
		}

		/// <summary>创建信息框上的按钮</summary>
		private static Button CreateStyleButton(DialogResult d)
		{
			// Each button gets its font, flat look and colors from the current style. The flat
			// colors apply only when the style asks for FlatStyle.Flat.
			Button btn = new Button();
			btn.Font = new Font(sys.FontFamily, sys.ButtonFontSize);
			btn.FlatStyle = sys.ButtonFlatStyle;
			btn.ForeColor = sys.ButtonForeColor;
			btn.UseVisualStyleBackColor = false;
			if (btn.FlatStyle == FlatStyle.Flat)
			{
				btn.FlatAppearance.BorderSize = 0;
				btn.FlatAppearance.BorderColor = sys.ButtonBackColor;
				btn.FlatAppearance.MouseOverBackColor = sys.ButtonOverColor;
				btn.FlatAppearance.MouseDownBackColor = sys.ButtonDownColor;
				btn.BackColor = sys.ButtonBackColor;
			}

			// Setting DialogResult makes the click close the modal form; btn_Click records the
			// same value for Show to return.
			btn.DialogResult = d;
			btn.TabStop = true;
			btn.Click += new EventHandler(btn_Click);
			//防止按钮文字数组不足导致越界
			if (MsgButtonTexts.Length < 7)
			{
				MsgButtonTexts = new string[] { "确　定", "取　消", "是　(&Y)", "否　(&N)", "终止　(&A)", "忽略　(&I)", "重试　(&R)" };
			}
			if (d == DialogResult.OK)
			{
				btn.Text = MsgButtonTexts[0];
			}
			else if (d == DialogResult.Cancel)
			{
				btn.Text = MsgButtonTexts[1];
			}
			else if (d == DialogResult.Yes)
			{
				btn.Text = MsgButtonTexts[2];
			}
			else if (d == DialogResult.No)
			{
				btn.Text = MsgButtonTexts[3];
			}
			else if (d == DialogResult.Abort)
			{
				btn.Text = MsgButtonTexts[4];
			}
			else if (d == DialogResult.Ignore)
			{
				btn.Text = MsgButtonTexts[5];
			}
			else if (d == DialogResult.Retry)
			{
				btn.Text = MsgButtonTexts[6];
			}
			else
			{
				// Any result not listed above gets the OK text.
				btn.Text = MsgButtonTexts[0];
			}
			return btn;
		}

		#endregion

		/// <summary>
		/// Copies the clicked button's DialogResult into the static result, which Show returns once
		/// the form has closed.
		/// </summary>
		private static void btn_Click(object sender, EventArgs e)
		{
			Button b = sender as Button;
			result = b.DialogResult;
		}

		/// <summary>
		/// Disposes the designer container if one was set, then lets the base form release its
		/// window and child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows窗体设计器组件

		/// <summary>
		/// Sets the fixed 400 × 165 client size that the layout math in Init and SetButtons
		/// assumes, along with the borderless, centered, no-taskbar look.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			//
			//msgForm
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(400, 165);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "msgForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MessageBoxEx1.1";
			this.ResumeLayout(false);
		}

		#endregion		
	}
}
