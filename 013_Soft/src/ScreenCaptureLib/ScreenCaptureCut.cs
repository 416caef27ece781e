/*
 * Shows a borderless, semi-transparent, topmost form maximized over the screen, on which the user
 * drags with the left mouse button to mark a region. Mouse-down stores the start point. Each mouse
 * move during a drag stores the end point and invalidates the form, and the Paint handler rebuilds
 * captureRectangle from the two points and draws it in red. Mouse-up turns that rectangle into one
 * with a positive size, sets DialogResult.OK and closes, after which callers read
 * CaptureRectangle. An info panel shows the rectangle's position and size, with label text taken
 * from the shared Language instance and refreshed on each language change.
 */
using Soft.Language;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ScreenCaptureLib
{
	public class ScreenCaptureCut : Form
	{
		/// <summary>
		/// True from a left-button press until a left-button release; mouse moves update endPoint
		/// only while it is set.
		/// </summary>
		private bool isDragging;

		/// <summary>
		/// Set on a left-button release; once true, mouse moves no longer change endPoint.
		/// </summary>
		private bool isSelectionDone;

		/// <summary>
		/// Rewritten on every paint from startPoint and endPoint, so its width and height are
		/// negative while the drag goes up or left; MouseUp turns it into a rectangle with a
		/// positive size.
		/// </summary>
		private Rectangle captureRectangle;

		private Point startPoint;

		private Point endPoint;

		private bool isCancelRecord;

		private IContainer components;

		private Panel infoPanel;

		private Label heightValueLabel;

		private Label widthValueLabel;

		private Label coordinateValueLabel;

		private Label heightLabel;

		private Label widthLabel;

		private Label pointLabel;

		private Label hintLabel;

		/// <summary>
		/// Meaningful after the form closes with DialogResult.OK; it is in this form's client
		/// coordinates, as the mouse events report them.
		/// </summary>
		public Rectangle CaptureRectangle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.captureRectangle;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ScreenCaptureCut()
		{
			this.startPoint = default(Point);
			this.endPoint = default(Point);
			this.InitializeComponent();
			Language.GetInstance().LanguageChanged += new EventHandler(this.OnLanguageChanged);
			this.ApplyLanguage();
			// A Graphics object for the null window handle reads the desktop's DPI. Because
			// AutoScaleMode is None, the label fonts are set here by hand: 7.2 pt at 120 DPI and 6
			// pt at 144 DPI both come to 7.2×120/72 = 6×144/72 = 12 pixels, which matches the
			// 12-pixel label heights set in InitializeComponent. Any other DPI keeps the fonts set
			// in InitializeComponent.
			using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
			{
				float dpiX = graphics.DpiX;
				if ((int)dpiX == 120)
				{
					float num = 7.2f;
					this.hintLabel.Font = new Font(this.hintLabel.Font.FontFamily, num);
					this.pointLabel.Font = new Font(this.pointLabel.Font.FontFamily, num);
					this.widthLabel.Font = new Font(this.widthLabel.Font.FontFamily, num);
					this.heightLabel.Font = new Font(this.heightLabel.Font.FontFamily, num);
					this.coordinateValueLabel.Font = new Font(this.coordinateValueLabel.Font.FontFamily, num);
					this.widthValueLabel.Font = new Font(this.widthValueLabel.Font.FontFamily, num);
					this.heightValueLabel.Font = new Font(this.heightValueLabel.Font.FontFamily, num);
				}
				else if ((int)dpiX == 144)
				{
					float num2 = 6f;
					this.hintLabel.Font = new Font(this.hintLabel.Font.FontFamily, num2);
					this.pointLabel.Font = new Font(this.pointLabel.Font.FontFamily, num2);
					this.widthLabel.Font = new Font(this.widthLabel.Font.FontFamily, num2);
					this.heightLabel.Font = new Font(this.heightLabel.Font.FontFamily, num2);
					this.coordinateValueLabel.Font = new Font(this.coordinateValueLabel.Font.FontFamily, num2);
					this.widthValueLabel.Font = new Font(this.widthValueLabel.Font.FontFamily, num2);
					this.heightValueLabel.Font = new Font(this.heightValueLabel.Font.FontFamily, num2);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnLanguageChanged(object sender, EventArgs e)
		{
			this.ApplyLanguage();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyLanguage()
		{
			this.heightLabel.Text = Language.GetText("mesHeight");
			this.widthLabel.Text = Language.GetText("mesWidth");
			this.pointLabel.Text = Language.GetText("mesPoint");
			// The localized text is a format string whose {0} and {1} are filled with "V " and "H
			// ".
			string text = string.Format(Language.GetText("CursorToChange"), "V ", "H ");
			this.hintLabel.Text = text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ChangeFormStyle(Color backColor, Color foreColor)
		{
			this.infoPanel.BackColor = backColor;
			this.hintLabel.BackColor = Color.Transparent;
			this.hintLabel.ForeColor = foreColor;
			this.pointLabel.ForeColor = foreColor;
			this.widthLabel.ForeColor = foreColor;
			this.heightLabel.ForeColor = foreColor;
			this.coordinateValueLabel.ForeColor = foreColor;
			this.widthValueLabel.ForeColor = foreColor;
			this.heightValueLabel.ForeColor = foreColor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ScreenCaptureCut_Load(object sender, EventArgs e)
		{
			// The overlay covers the whole screen, the info panel is hidden by InitializeComponent
			// and is shown only here, and both flags are cleared so a fresh selection can start.
			base.WindowState = FormWindowState.Maximized;
			this.isDragging = false;
			this.infoPanel.Visible = true;
			this.isSelectionDone = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ScreenCaptureCut_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.startPoint = new Point(e.X, e.Y);
				this.isDragging = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ScreenCaptureCut_MouseMove(object sender, MouseEventArgs e)
		{
			// The labels show the rectangle from the last paint, which came before this move, so
			// they lag the pointer by one event and show negative sizes while the drag goes up or
			// left.
			this.widthValueLabel.Text = this.captureRectangle.Width.ToString();
			this.heightValueLabel.Text = this.captureRectangle.Height.ToString();
			this.coordinateValueLabel.Text = "X=" + this.captureRectangle.X.ToString() + "    " + "Y=" + this.captureRectangle.Y.ToString();
			if (!this.isSelectionDone && this.isDragging)
			{
				this.endPoint = new Point(e.X, e.Y);
				// Invalidate leads to Paint, which recomputes captureRectangle from the new
				// endPoint.
				base.Invalidate();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ScreenCaptureCut_MouseUp(object sender, MouseEventArgs e)
		{
			// The panel is hidden first: hiding it repaints the overlay (at once, under Mono), and that paint rebuilds the
			// rectangle from the two points, which would undo the steps below.
			this.infoPanel.Visible = false;
			// Adjusts the rectangle from the last paint. For example, start (100,80) and end
			// (40,30) give X=100, Y=80, width -60 and height -50. The first branch moves the
			// corner to (40,30), and the Abs calls make the size 60 by 50. When the start is left
			// of and above the end, the rectangle is already positive and is kept as it is.
			if (this.startPoint.X > this.endPoint.X && this.startPoint.Y > this.endPoint.Y)
			{
				this.captureRectangle.X = this.endPoint.X;
				this.captureRectangle.Y = this.endPoint.Y;
			}
			if (this.startPoint.X > this.endPoint.X && this.startPoint.Y < this.endPoint.Y)
			{
				this.captureRectangle.X = this.endPoint.X;
			}
			if (this.startPoint.X < this.endPoint.X && this.startPoint.Y > this.endPoint.Y)
			{
				this.captureRectangle.Y = this.endPoint.Y;
			}
			this.captureRectangle.Width = Math.Abs(this.captureRectangle.Width);
			this.captureRectangle.Height = Math.Abs(this.captureRectangle.Height);
			if (e.Button == MouseButtons.Left)
			{
				this.isDragging = false;
				this.isSelectionDone = true;
			}
			// Releasing any button ends the form with OK; only a left-button release also marks
			// the selection done.
			base.DialogResult = DialogResult.OK;
			base.Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InfoPanel_MouseEnter(object sender, EventArgs e)
		{
			// Each time the pointer enters the panel, the panel jumps between the form's top-left
			// corner and its top-right corner.
			if (this.infoPanel.Location == new Point(base.Left, base.Top))
			{
				this.infoPanel.Location = new Point(base.Right - this.infoPanel.Width, base.Top);
				return;
			}
			this.infoPanel.Location = new Point(base.Left, base.Top);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ScreenCaptureCut_Paint(object sender, PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			// Each dimension is the end minus the start, so it can be negative; the rectangle is
			// drawn with an 8-pixel red pen.
			this.captureRectangle = new Rectangle(this.startPoint, new Size(this.endPoint.X - this.startPoint.X, this.endPoint.Y - this.startPoint.Y));
			graphics.DrawRectangle(new Pen(Brushes.Red, 8f), this.captureRectangle);
		}

		/// <summary>
		/// Holds a value for callers; nothing in this form reads or sets it.
		/// </summary>
		public bool IsCancelRecord
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isCancelRecord;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isCancelRecord = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.infoPanel = new Panel();
			this.heightValueLabel = new Label();
			this.widthValueLabel = new Label();
			this.coordinateValueLabel = new Label();
			this.heightLabel = new Label();
			this.widthLabel = new Label();
			this.pointLabel = new Label();
			this.hintLabel = new Label();
			this.infoPanel.SuspendLayout();
			base.SuspendLayout();
			this.infoPanel.BackColor = SystemColors.ButtonShadow;
			this.infoPanel.Controls.Add(this.heightValueLabel);
			this.infoPanel.Controls.Add(this.widthValueLabel);
			this.infoPanel.Controls.Add(this.coordinateValueLabel);
			this.infoPanel.Controls.Add(this.heightLabel);
			this.infoPanel.Controls.Add(this.widthLabel);
			this.infoPanel.Controls.Add(this.pointLabel);
			this.infoPanel.Controls.Add(this.hintLabel);
			this.infoPanel.ForeColor = Color.White;
			this.infoPanel.Location = new Point(0, 0);
			this.infoPanel.Name = "FuzzyLogoContainer";
			this.infoPanel.Size = new Size(254, 210);
			this.infoPanel.TabIndex = 5;
			this.infoPanel.Visible = false;
			this.infoPanel.MouseEnter += new EventHandler(this.InfoPanel_MouseEnter);
			this.heightValueLabel.AutoSize = true;
			this.heightValueLabel.BackColor = Color.Transparent;
			this.heightValueLabel.ForeColor = Color.Red;
			this.heightValueLabel.Location = new Point(105, 148);
			this.heightValueLabel.Name = "lbl_H";
			this.heightValueLabel.Size = new Size(0, 12);
			this.heightValueLabel.TabIndex = 6;
			this.widthValueLabel.AutoSize = true;
			this.widthValueLabel.BackColor = Color.Transparent;
			this.widthValueLabel.ForeColor = Color.Red;
			this.widthValueLabel.Location = new Point(105, 105);
			this.widthValueLabel.Name = "lbl_W";
			this.widthValueLabel.Size = new Size(0, 12);
			this.widthValueLabel.TabIndex = 5;
			this.coordinateValueLabel.AutoSize = true;
			this.coordinateValueLabel.BackColor = Color.Transparent;
			this.coordinateValueLabel.ForeColor = Color.Red;
			this.coordinateValueLabel.Location = new Point(115, 60);
			this.coordinateValueLabel.Name = "lbl_Coordinate";
			this.coordinateValueLabel.Size = new Size(0, 12);
			this.coordinateValueLabel.TabIndex = 4;
			this.heightLabel.AutoSize = true;
			this.heightLabel.BackColor = Color.Transparent;
			this.heightLabel.ForeColor = Color.Red;
			this.heightLabel.Location = new Point(16, 148);
			this.heightLabel.Name = "mesHeight";
			this.heightLabel.Size = new Size(29, 12);
			this.heightLabel.TabIndex = 3;
			this.heightLabel.Text = "nmzhH";
			this.widthLabel.AutoSize = true;
			this.widthLabel.BackColor = Color.Transparent;
			this.widthLabel.ForeColor = Color.Red;
			this.widthLabel.Location = new Point(16, 105);
			this.widthLabel.Name = "mesWidth";
			this.widthLabel.Size = new Size(29, 12);
			this.widthLabel.TabIndex = 2;
			this.widthLabel.Text = "区域宽度“";
			this.pointLabel.AutoSize = true;
			this.pointLabel.BackColor = Color.Transparent;
			this.pointLabel.ForeColor = Color.Red;
			this.pointLabel.Location = new Point(16, 60);
			this.pointLabel.Name = "mesPoint";
			this.pointLabel.Size = new Size(53, 12);
			this.pointLabel.TabIndex = 1;
			this.pointLabel.Text = "起始坐标:";
			this.hintLabel.AutoSize = true;
			this.hintLabel.BackColor = Color.Transparent;
			this.hintLabel.ForeColor = Color.Red;
			this.hintLabel.Location = new Point(16, 17);
			this.hintLabel.Name = "mesSelectedArea";
			this.hintLabel.Size = new Size(227, 12);
			this.hintLabel.TabIndex = 0;
			this.hintLabel.Text = "请拖动鼠标选择区域,按方向键↑播放器;方向键←恢复";
			base.AutoScaleMode = AutoScaleMode.None;
			base.AutoValidate = AutoValidate.EnablePreventFocusChange;
			this.BackColor = SystemColors.ControlLight;
			this.BackgroundImageLayout = ImageLayout.None;
			base.ClientSize = new Size(339, 276);
			base.Controls.Add(this.infoPanel);
			base.DoubleBuffered = true;
			base.FormBorderStyle = FormBorderStyle.None;
			base.Name = "ZoomInWindow";
			this.Opacity = 0.4;
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			this.Text = "选取录制区域";
			base.TopMost = true;
			base.Load += new EventHandler(this.ScreenCaptureCut_Load);
			base.Paint += new PaintEventHandler(this.ScreenCaptureCut_Paint);
			base.MouseDown += new MouseEventHandler(this.ScreenCaptureCut_MouseDown);
			base.MouseMove += new MouseEventHandler(this.ScreenCaptureCut_MouseMove);
			base.MouseUp += new MouseEventHandler(this.ScreenCaptureCut_MouseUp);
			this.infoPanel.ResumeLayout(false);
			this.infoPanel.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
