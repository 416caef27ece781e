/*
 * Paint arguments for an up-down button, the same as PaintEventArgs except in type.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Soft.Controls.UC
{
	/// <summary>
	/// 调节按钮绘制事件参数
	/// </summary>
	public class UpDownButtonPaintEventArgs : PaintEventArgs
	{
		public UpDownButtonPaintEventArgs(Graphics graphics, Rectangle clipRect) : base(graphics, clipRect)
		{
		}
	}
}
