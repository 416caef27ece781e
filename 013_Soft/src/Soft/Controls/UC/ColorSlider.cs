/*
 * A horizontal slider drawn entirely in OnPaint. XOf maps a value to a pixel centre, and ValueAt
 * maps a mouse x back to a rounded, clamped value; both use a track that is Width minus the thumb
 * width. Mouse, wheel and keys all end in the Value setter, directly or through Step, which
 * range-checks, raises ValueChanged and repaints. The private dragging field links OnMouseDown,
 * OnMouseMove and OnMouseUp, and decides whether a drag moves the thumb or one end of the
 * interval.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Soft.Controls.UC
{
	/// <summary>
	/// 颜色滑块：水平的圆角滑条，滑块左侧的已走过部分用 Elapsed 颜色填充，滑块可用自定义形状。
	/// 播放条用 IsShowInterval 显示一段 A-B 区间（LeftIntervalValue 到 RightInterval，IntervaCol 颜色），
	/// 区间两端可用鼠标拖动。Value 超出 Minimum..Maximum 时抛出 ArgumentOutOfRangeException。
	/// </summary>
	public class ColorSlider : Control
	{
		/// <summary>
		/// Horizontal distance in pixels within which a mouse-down on an interval end grabs that
		/// end instead of moving the thumb.
		/// </summary>
		private const int IntervalGrip = 4;

		private int value;
		private int minimum;
		private int maximum = 100;
		private int leftIntervalValue;
		private int rightInterval;
		private bool isShowInterval;
		private int thumbSize = 15;
		private Size thumbRoundRectSize = new Size(8, 8);
		private Size borderRoundRectSize = new Size(8, 8);
		private GraphicsPath thumbCustomShape;
		private Color thumbInnerColor = Color.Gainsboro;
		private Color barInnerColor = Color.FromArgb(35, 35, 35);
		private Color barOuterColor = Color.FromArgb(60, 60, 60);
		private Color barPenColor = Color.FromArgb(81, 81, 81);
		private Color elapsedInnerColor = Color.FromArgb(127, 181, 73);
		private Color elapsedOuterColor = Color.FromArgb(168, 205, 100);
		private Color intervaCol = Color.FromArgb(255, 102, 0);
		private bool drawFocusRectangle = true;
		/// <summary>
		/// 正在拖动的部分：0 无，1 滑块，2 区间左端，3 区间右端
		/// </summary>
		private int dragging;

		/// <summary>
		/// Selectable lets the control take focus for key input, and ResizeRedraw with double
		/// buffering repaints the whole bar on resize.
		/// </summary>
		public ColorSlider()
		{
			SmallChange = 1;
			LargeChange = 5;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor
				| ControlStyles.UserMouse, true);
			Size = new Size(200, 30);
		}

		/// <summary>
		/// 值改变事件（代码赋值和鼠标、键盘操作都会引发）
		/// </summary>
		public event EventHandler ValueChanged;

		public int Value
		{
			get { return value; }
			set
			{
				// The check uses the current bounds, so Minimum and Maximum store their new bound
				// before they assign Value.
				if (value < minimum || value > maximum)
				{
					throw new ArgumentOutOfRangeException("Value", value, "Value must lie between Minimum and Maximum.");
				}
				// Assigning the current value again raises no event and does not repaint.
				if (this.value != value)
				{
					this.value = value;
					if (ValueChanged != null)
					{
						ValueChanged(this, EventArgs.Empty);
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
				// E.g. a range of 0..100 with Value 10 and then Minimum = 20 gives 20..100 and
				// Value 20, and that raises ValueChanged.
				if (maximum < value) maximum = value;
				if (this.value < value) Value = value;
				Invalidate();
			}
		}

		public int Maximum
		{
			get { return maximum; }
			set
			{
				// Mirror of Minimum: lowering Maximum below Minimum drags Minimum down, and a
				// Value above the new top is pulled down to it.
				maximum = value;
				if (minimum > value) minimum = value;
				if (this.value > value) Value = value;
				Invalidate();
			}
		}

		/// <summary>
		/// 方向键和鼠标滚轮的步长
		/// </summary>
		public uint SmallChange { get; set; }

		/// <summary>
		/// PageUp/PageDown 的步长
		/// </summary>
		public uint LargeChange { get; set; }

		/// <summary>
		/// 鼠标当前所在位置对应的值
		/// </summary>
		public int MouseMoveValue { get; set; }

		public bool IsShowInterval
		{
			get { return isShowInterval; }
			set { isShowInterval = value; Invalidate(); }
		}

		public int LeftIntervalValue
		{
			get { return leftIntervalValue; }
			set { leftIntervalValue = value; Invalidate(); }
		}

		public int RightInterval
		{
			get { return rightInterval; }
			set { rightInterval = value; Invalidate(); }
		}

		public int ThumbSize
		{
			get { return thumbSize; }
			set { thumbSize = value; Invalidate(); }
		}

		public Size ThumbRoundRectSize
		{
			get { return thumbRoundRectSize; }
			set { thumbRoundRectSize = value; Invalidate(); }
		}

		public Size BorderRoundRectSize
		{
			get { return borderRoundRectSize; }
			set { borderRoundRectSize = value; Invalidate(); }
		}

		/// <summary>
		/// 滑块形状；为 null 时画圆角矩形。形状以其外接矩形的中心对准滑块位置。
		/// </summary>
		public GraphicsPath ThumbCustomShape
		{
			get { return thumbCustomShape; }
			set { thumbCustomShape = value; Invalidate(); }
		}

		public Color ThumbInnerColor { get { return thumbInnerColor; } set { thumbInnerColor = value; Invalidate(); } }
		public Color BarInnerColor { get { return barInnerColor; } set { barInnerColor = value; Invalidate(); } }
		public Color BarOuterColor { get { return barOuterColor; } set { barOuterColor = value; Invalidate(); } }
		public Color BarPenColor { get { return barPenColor; } set { barPenColor = value; Invalidate(); } }
		public Color ElapsedInnerColor { get { return elapsedInnerColor; } set { elapsedInnerColor = value; Invalidate(); } }
		public Color ElapsedOuterColor { get { return elapsedOuterColor; } set { elapsedOuterColor = value; Invalidate(); } }
		public Color IntervaCol { get { return intervaCol; } set { intervaCol = value; Invalidate(); } }
		public bool DrawFocusRectangle { get { return drawFocusRectangle; } set { drawFocusRectangle = value; Invalidate(); } }

		private int ThumbWidth
		{
			// The bounding width of a custom shape, rounded up, replaces ThumbSize, so the track
			// length follows the shape.
			get { return thumbCustomShape != null ? (int)Math.Ceiling(thumbCustomShape.GetBounds().Width) : thumbSize; }
		}

		/// <summary>
		/// 值在控件中的横坐标
		/// </summary>
		private int XOf(int v)
		{
			// The thumb centre runs from half a thumb in from each edge. E.g. with Width 200, a
			// thumb of 15 and a range of 0..100, XOf(50) = 7 + 50*185/100 = 99. The long product
			// keeps a large range times a wide control from overflowing.
			int half = ThumbWidth / 2;
			if (maximum == minimum) return half;
			return half + (int)((long)(v - minimum) * Math.Max(0, Width - ThumbWidth) / (maximum - minimum));
		}

		/// <summary>
		/// 横坐标对应的值（限制在 Minimum..Maximum）
		/// </summary>
		private int ValueAt(int x)
		{
			// Inverse of XOf, with a track of at least 1 so it never divides by zero. E.g. x 99
			// gives 9200/185 = 49.7, which rounds to 50.
			int track = Math.Max(1, Width - ThumbWidth);
			double v = minimum + (double)(x - ThumbWidth / 2) * (maximum - minimum) / track;
			return (int)Math.Max(minimum, Math.Min(maximum, Math.Round(v)));
		}

		private void Step(long delta)
		{
			// The sum is taken in long so it cannot wrap, then clamped, so a step past an end
			// stops there instead of throwing.
			Value = (int)Math.Max(minimum, Math.Min(maximum, value + delta));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			// The bar is a third of the height, at least 3 pixels, centred vertically, and spans
			// only between the thumb centres of Minimum and Maximum.
			int barHeight = Math.Max(3, Height / 3);
			Rectangle bar = new Rectangle(XOf(minimum), (Height - barHeight) / 2, Math.Max(1, XOf(maximum) - XOf(minimum)), barHeight);
			// The gradients cover the top half of the bar; TileFlipXY mirrors them into the lower
			// half, so the outer colour lies on both edges and the inner colour in the middle.
			Rectangle gradient = new Rectangle(bar.X, bar.Y, bar.Width, Math.Max(1, bar.Height / 2));
			int x = XOf(value);
			using (GraphicsPath barPath = RoundRect(bar, borderRoundRectSize))
			using (LinearGradientBrush barBrush = new LinearGradientBrush(gradient, barOuterColor, barInnerColor, LinearGradientMode.Vertical))
			using (LinearGradientBrush elapsedBrush = new LinearGradientBrush(gradient, elapsedOuterColor, elapsedInnerColor, LinearGradientMode.Vertical))
			using (Pen barPen = new Pen(barPenColor))
			{
				barBrush.WrapMode = WrapMode.TileFlipXY;
				elapsedBrush.WrapMode = WrapMode.TileFlipXY;
				g.FillPath(barBrush, barPath);
				// The clip is saved and limited to the rounded bar so that the elapsed and
				// interval fills take its corners; it is restored before the outline is drawn.
				Region clip = g.Clip;
				g.SetClip(barPath, CombineMode.Intersect);
				g.FillRectangle(elapsedBrush, bar.X, bar.Y, x - bar.X, bar.Height);
				if (isShowInterval)
				{
					// Alpha 160 lets the bar show under the interval band; a right end left of the
					// left end still draws a 1-pixel strip.
					using (SolidBrush intervalBrush = new SolidBrush(Color.FromArgb(160, intervaCol)))
					{
						int left = XOf(leftIntervalValue), right = XOf(rightInterval);
						g.FillRectangle(intervalBrush, left, bar.Y, Math.Max(1, right - left), bar.Height);
					}
				}
				g.Clip = clip;
				g.DrawPath(barPen, barPath);
				if (isShowInterval)
				{
					using (Pen intervalPen = new Pen(intervaCol, 2))
					{
						// The ends are drawn as 2-pixel lines over nearly the full height, outside
						// the clip, at the positions OnMouseDown tests.
						g.DrawLine(intervalPen, XOf(leftIntervalValue), 1, XOf(leftIntervalValue), Height - 2);
						g.DrawLine(intervalPen, XOf(rightInterval), 1, XOf(rightInterval), Height - 2);
					}
				}
			}
			// The thumb is drawn last so it covers the bar; a disabled control shows it lighter.
			using (GraphicsPath thumb = ThumbPath(x))
			using (SolidBrush thumbBrush = new SolidBrush(Enabled ? thumbInnerColor : ControlPaint.Light(thumbInnerColor)))
			using (Pen thumbPen = new Pen(ControlPaint.Dark(thumbInnerColor)))
			{
				g.FillPath(thumbBrush, thumb);
				g.DrawPath(thumbPen, thumb);
			}
			if (drawFocusRectangle && Focused)
			{
				ControlPaint.DrawFocusRectangle(g, ClientRectangle);
			}
		}

		private GraphicsPath ThumbPath(int x)
		{
			if (thumbCustomShape != null)
			{
				// A clone is moved so that the stored shape stays put; the matrix puts the centre
				// of its bounding box at x and centres it vertically.
				GraphicsPath shape = (GraphicsPath)thumbCustomShape.Clone();
				RectangleF bounds = shape.GetBounds();
				using (Matrix move = new Matrix())
				{
					move.Translate(x - bounds.X - bounds.Width / 2, (Height - bounds.Height) / 2 - bounds.Y);
					shape.Transform(move);
				}
				return shape;
			}
			// The default thumb is at least ThumbSize tall, and one pixel is taken off each size
			// so the outline fits.
			int height = Math.Max(thumbSize, Height - 4);
			return RoundRect(new Rectangle(x - thumbSize / 2, (Height - height) / 2, thumbSize - 1, height - 1), thumbRoundRectSize);
		}

		private static GraphicsPath RoundRect(Rectangle rect, Size corner)
		{
			GraphicsPath path = new GraphicsPath();
			// The corner size is clamped to the rectangle, and a non-positive size gives a plain
			// rectangle; otherwise four arcs run clockwise from the top-left.
			int w = Math.Min(corner.Width, rect.Width), h = Math.Min(corner.Height, rect.Height);
			if (w <= 0 || h <= 0)
			{
				path.AddRectangle(rect);
				return path;
			}
			path.AddArc(rect.X, rect.Y, w, h, 180, 90);
			path.AddArc(rect.Right - w, rect.Y, w, h, 270, 90);
			path.AddArc(rect.Right - w, rect.Bottom - h, w, h, 0, 90);
			path.AddArc(rect.X, rect.Bottom - h, w, h, 90, 90);
			path.CloseFigure();
			return path;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left) return;
			// Focus lets arrow keys follow a click; Capture keeps move and up events coming while
			// the mouse is outside the control.
			Focus();
			Capture = true;
			// The left end is tested first, so it wins when both ends are within IntervalGrip; a
			// click elsewhere jumps the thumb there and starts a thumb drag.
			if (isShowInterval && Math.Abs(e.X - XOf(leftIntervalValue)) <= IntervalGrip) dragging = 2;
			else if (isShowInterval && Math.Abs(e.X - XOf(rightInterval)) <= IntervalGrip) dragging = 3;
			else
			{
				dragging = 1;
				Value = ValueAt(e.X);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// MouseMoveValue updates on every move; while an end is dragged it is clamped so
			// neither end passes the other.
			MouseMoveValue = ValueAt(e.X);
			if (dragging == 1) Value = MouseMoveValue;
			else if (dragging == 2) LeftIntervalValue = Math.Min(MouseMoveValue, rightInterval);
			else if (dragging == 3) RightInterval = Math.Max(MouseMoveValue, leftIntervalValue);
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Any button release ends the current drag.
			dragging = 0;
			Capture = false;
			base.OnMouseUp(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			// Each wheel event moves one SmallChange, whatever the size of Delta.
			Step(e.Delta > 0 ? (long)SmallChange : -(long)SmallChange);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// Arrow keys are claimed so they reach OnKeyDown instead of moving focus.
			switch (keyData)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// SmallChange and LargeChange are unsigned, so they are widened to long before they
			// are negated.
			switch (e.KeyCode)
			{
				case Keys.Left:
				case Keys.Down:
					Step(-(long)SmallChange);
					break;
				case Keys.Right:
				case Keys.Up:
					Step(SmallChange);
					break;
				case Keys.PageDown:
					Step(-(long)LargeChange);
					break;
				case Keys.PageUp:
					Step(LargeChange);
					break;
			}
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// Repaint so the focus rectangle appears or disappears.
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}
	}
}
