/*
 * Builds a rectangle outline whose corners are rounded or square according to RoundStyle, for
 * controls such as MACTrackBar's tracker to fill and stroke.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Soft.Controls.UC
{
	/// <summary>
	/// 路径帮助类
	/// </summary>
	public static class GraphicsPathHelper
	{
		/// <summary>
		/// 建立带有圆角样式的路径
		/// </summary>
		/// <param name="rect">矩形</param>
		/// <param name="radius">圆角半径</param>
		/// <param name="style">圆角样式</param>
		/// <param name="correction">是否把宽高各减 1，使路径落在控件内</param>
		public static GraphicsPath CreatePath(Rectangle rect, int radius, RoundStyle style, bool correction)
		{
			GraphicsPath path = new GraphicsPath();
			int fix = correction ? 1 : 0;
			// A rounded corner is a quarter arc in a square of side 2 × radius; with correction,
			// the right and bottom edges move in by one so that a pen outline stays inside rect.
			int d = radius * 2;
			int right = rect.Right - fix, bottom = rect.Bottom - fix;
			bool tl = style == RoundStyle.All || style == RoundStyle.Left || style == RoundStyle.Top;
			bool tr = style == RoundStyle.All || style == RoundStyle.Right || style == RoundStyle.Top;
			bool br = style == RoundStyle.All || style == RoundStyle.Right || style == RoundStyle.Bottom || style == RoundStyle.BottomRight;
			bool bl = style == RoundStyle.All || style == RoundStyle.Left || style == RoundStyle.Bottom || style == RoundStyle.BottomLeft;
			// A square corner gets a zero-length line at the corner point, so the figure turns
			// there and CloseFigure draws the straight sides.
			if (tl) path.AddArc(rect.X, rect.Y, d, d, 180, 90); else path.AddLine(rect.X, rect.Y, rect.X, rect.Y);
			if (tr) path.AddArc(right - d, rect.Y, d, d, 270, 90); else path.AddLine(right, rect.Y, right, rect.Y);
			if (br) path.AddArc(right - d, bottom - d, d, d, 0, 90); else path.AddLine(right, bottom, right, bottom);
			if (bl) path.AddArc(rect.X, bottom - d, d, d, 90, 90); else path.AddLine(rect.X, bottom, rect.X, bottom);
			path.CloseFigure();
			return path;
		}
	}
}
