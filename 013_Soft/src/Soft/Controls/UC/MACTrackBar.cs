/*
 * A horizontal track bar painted in OnPaint. XOf turns a value into the tracker's centre x on a
 * track inset by IndentWidth plus half the tracker, and ValueAt turns a mouse x back into the
 * nearest value. A left-button click or drag goes through ValueAt into the Value setter, which
 * range-checks, raises ValueChanged with the new value and repaints. Painting draws the line, one
 * tick and an optional number per integer value, the tracker, and then the border.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Soft.Controls.UC
{
	/// <summary>
	/// 刻度滑条（播放速度条）：水平的细轨道，左右各留 IndentWidth，每个整数值一个刻度，
	/// 用鼠标点击或拖动滑块选值。Value 超出 Minimum..Maximum 时抛出 ArgumentOutOfRangeException。
	/// </summary>
	public class MACTrackBar : Control
	{
		private int value;
		private int minimum;
		private int maximum = 10;
		private int indentWidth = 6;
		private int trackLineHeight = 3;
		private int tickHeight = 4;
		private Size trackerSize = new Size(16, 11);
		private Color trackLineColor = Color.FromArgb(90, 93, 90);
		private Color trackerColor = Color.FromArgb(24, 130, 198);
		private Color tickColor = Color.FromArgb(148, 146, 148);
		private Color borderColor = SystemColors.ActiveBorder;
		private TickStyle tickStyle = TickStyle.BottomRight;
		private TickStyle textTickStyle = TickStyle.None;
		private MACBorderStyle borderStyle = MACBorderStyle.None;

		public MACTrackBar()
		{
			// The control is not Selectable and handles no keys, so of the input events only the
			// mouse changes Value.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
			Size = new Size(200, 30);
		}

		/// <summary>
		/// 值改变事件，参数为新值
		/// </summary>
		public event ValueChangedHandler ValueChanged;

		public int Value
		{
			get { return value; }
			set
			{
				if (value < minimum || value > maximum)
				{
					throw new ArgumentOutOfRangeException("Value", value, "Value must lie between Minimum and Maximum.");
				}
				if (this.value != value)
				{
					this.value = value;
					if (ValueChanged != null)
					{
						ValueChanged(this, value);
					}
					Invalidate();
				}
			}
		}

		public int Minimum
		{
			get { return minimum; }
			set
			{
				minimum = value;
				if (maximum < value) maximum = value;
				// minimum is stored first so that the Value assignment passes the range check;
				// e.g. Value 2 with Minimum set to 4 ends as Value 4.
				if (this.value < value) Value = value;
				Invalidate();
			}
		}

		public int Maximum
		{
			get { return maximum; }
			set
			{
				maximum = value;
				// Lowering Maximum below Minimum moves Minimum down with it, and Value is clamped
				// to the new top.
				if (minimum > value) minimum = value;
				if (this.value > value) Value = value;
				Invalidate();
			}
		}

		/// <summary>
		/// 轨道两端与控件边缘的距离
		/// </summary>
		public int IndentWidth { get { return indentWidth; } set { indentWidth = value; Invalidate(); } }
		public int TrackLineHeight { get { return trackLineHeight; } set { trackLineHeight = value; Invalidate(); } }
		public int TickHeight { get { return tickHeight; } set { tickHeight = value; Invalidate(); } }
		public Size TrackerSize { get { return trackerSize; } set { trackerSize = value; Invalidate(); } }
		public Color TrackLineColor { get { return trackLineColor; } set { trackLineColor = value; Invalidate(); } }
		public Color TrackerColor { get { return trackerColor; } set { trackerColor = value; Invalidate(); } }
		public Color TickColor { get { return tickColor; } set { tickColor = value; Invalidate(); } }
		public Color BorderColor { get { return borderColor; } set { borderColor = value; Invalidate(); } }
		/// <summary>
		/// 刻度线画在轨道的哪一侧
		/// </summary>
		public TickStyle TickStyle { get { return tickStyle; } set { tickStyle = value; Invalidate(); } }
		/// <summary>
		/// 刻度数字画在轨道的哪一侧（用 Font 和 ForeColor）
		/// </summary>
		public TickStyle TextTickStyle { get { return textTickStyle; } set { textTickStyle = value; Invalidate(); } }
		/// <summary>
		/// 边框样式（用 BorderColor），默认无边框
		/// </summary>
		public MACBorderStyle BorderStyle { get { return borderStyle; } set { borderStyle = value; Invalidate(); } }

		/// <summary>
		/// 值在控件中的横坐标
		/// </summary>
		private int XOf(int v)
		{
			// E.g. with Width 200, indent 6, a tracker of 16 and a range of 0..10: left = 14,
			// track = 172, and XOf(5) = 14 + 5*172/10 = 100. An empty range puts the tracker at
			// left.
			int left = indentWidth + trackerSize.Width / 2;
			if (maximum == minimum) return left;
			int track = Math.Max(0, Width - 2 * indentWidth - trackerSize.Width);
			return left + (int)((long)(v - minimum) * track / (maximum - minimum));
		}

		private int ValueAt(int x)
		{
			// Inverse of XOf with a track of at least 1; x 100 gives (100-14)*10/172 = 5, and
			// positions outside the track clamp to Minimum or Maximum.
			int track = Math.Max(1, Width - 2 * indentWidth - trackerSize.Width);
			double v = minimum + (double)(x - indentWidth - trackerSize.Width / 2) * (maximum - minimum) / track;
			return (int)Math.Max(minimum, Math.Min(maximum, Math.Round(v)));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			int middle = Height / 2;
			int lineTop = middle - trackLineHeight / 2;
			using (SolidBrush lineBrush = new SolidBrush(trackLineColor))
			{
				g.FillRectangle(lineBrush, XOf(minimum), lineTop, XOf(maximum) - XOf(minimum), Math.Max(1, trackLineHeight));
			}
			// Ticks and labels start 2 pixels beyond the tracker's top and bottom edges so that
			// the tracker does not hide them.
			int above = middle - trackerSize.Height / 2 - 2, below = middle + trackerSize.Height / 2 + 2;
			using (Pen tickPen = new Pen(tickColor))
			{
				for (int v = minimum; v <= maximum; v++)
				{
					int x = XOf(v);
					if (tickStyle == TickStyle.TopLeft || tickStyle == TickStyle.Both) g.DrawLine(tickPen, x, above - tickHeight, x, above);
					if (tickStyle == TickStyle.BottomRight || tickStyle == TickStyle.Both) g.DrawLine(tickPen, x, below, x, below + tickHeight);
					string text = v.ToString();
					Size size = TextRenderer.MeasureText(text, Font);
					if (textTickStyle == TickStyle.TopLeft || textTickStyle == TickStyle.Both)
						TextRenderer.DrawText(g, text, Font, new Point(x - size.Width / 2, above - tickHeight - size.Height), ForeColor);
					if (textTickStyle == TickStyle.BottomRight || textTickStyle == TickStyle.Both)
						TextRenderer.DrawText(g, text, Font, new Point(x - size.Width / 2, below + tickHeight), ForeColor);
				}
			}
			g.SmoothingMode = SmoothingMode.AntiAlias;
			// The rectangle is one pixel smaller than TrackerSize so the outline fits, so
			// CreatePath is asked for no further correction.
			Rectangle tracker = new Rectangle(XOf(value) - trackerSize.Width / 2, middle - trackerSize.Height / 2, trackerSize.Width - 1, trackerSize.Height - 1);
			Color color = Enabled ? trackerColor : ControlPaint.LightLight(trackerColor);
			using (GraphicsPath path = GraphicsPathHelper.CreatePath(tracker, 3, RoundStyle.All, false))
			using (LinearGradientBrush brush = new LinearGradientBrush(tracker, ControlPaint.Light(color), color, LinearGradientMode.Vertical))
			using (Pen pen = new Pen(ControlPaint.Dark(color)))
			{
				g.FillPath(brush, path);
				g.DrawPath(pen, path);
			}
			if (borderStyle != MACBorderStyle.None)
			{
				// The first five styles are the flat ButtonBorderStyle ones, the rest are the Border3DStyle ones.
				if (borderStyle <= MACBorderStyle.Solid)
					ControlPaint.DrawBorder(g, ClientRectangle, borderColor, (ButtonBorderStyle)Enum.Parse(typeof(ButtonBorderStyle), borderStyle.ToString()));
				else
					ControlPaint.DrawBorder3D(g, ClientRectangle, (Border3DStyle)Enum.Parse(typeof(Border3DStyle), borderStyle.ToString()));
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				// A click jumps straight to the value under the mouse; Capture keeps moves coming
				// while the mouse is outside the control.
				Capture = true;
				Value = ValueAt(e.X);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// Only moves while the control is captured and the left button is held change Value.
			if (Capture && e.Button == MouseButtons.Left)
			{
				Value = ValueAt(e.X);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			Capture = false;
			base.OnMouseUp(e);
		}
	}
}
