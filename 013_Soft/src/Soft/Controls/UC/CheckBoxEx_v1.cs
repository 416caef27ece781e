/*
 * A WinForms check box that paints its own check mark on top of the normal drawing. It draws a
 * 14-by-14 image for the current state or, when checked with no image, a tick drawn with lines in
 * CheckColor. The Paint handler chooses between the two drawing helpers, and both place their
 * output from CheckAlign and the control's size. Setting any of the three appearance properties
 * invalidates the control, so the next paint uses the new value.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soft.Controls.UC
{
	public class CheckBoxEx_v1 : CheckBox
	{
		private Color checkColor;

		private Image checkedImage;

		private Image uncheckedImage;

		public CheckBoxEx_v1()
		{
			this.checkColor = this.ForeColor;
			// Each image setter swaps a null value for a bundled resource image, so both images
			// are filled in whatever BackgroundImage holds.
			this.CheckedImage = this.BackgroundImage;
			this.UncheckedImage = this.BackgroundImage;
			// Handling its own Paint event layers the custom drawing onto the control's normal
			// painting.
			this.Paint += this.CheckBox_Paint;
			this.Invalidate();
		}

		[Description("The color used to display the check painted in the CheckBox")]
		public Color CheckColor
		{
			get
			{
				return this.checkColor;
			}
			set
			{
				this.checkColor = value;
				this.Invalidate();
			}
		}

		[Description("The color used to display the checkedImage in the CheckBox")]
		public Image CheckedImage
		{
			get
			{
				return this.checkedImage;
			}
			set
			{
				// A null value stores the built-in checked image instead of leaving the field
				// empty.
				if (value == null)
				{
					this.checkedImage = global::Soft.Controls.UC.Properties.Resources.checkbox_checked;
				}
				else
				{
					this.checkedImage = value;
				}
				this.Invalidate();
			}
		}

		[Description("The color used to display the uncheckedImage in the CheckBox")]
		public Image UncheckedImage
		{
			get
			{
				return this.uncheckedImage;
			}
			set
			{
				if (value == null)
				{
					this.uncheckedImage = global::Soft.Controls.UC.Properties.Resources.checkbox_normal;
				}
				else
				{
					this.uncheckedImage = value;
				}
				this.Invalidate();
			}
		}

		/// <summary>
		/// When checked, this prefers CheckedImage and draws the line tick only if that image is
		/// null. When unchecked, it draws UncheckedImage if one is set and otherwise adds nothing.
		/// </summary>
		private void CheckBox_Paint(object sender, PaintEventArgs e)
		{
			if (this.Checked)
			{
				if (this.CheckedImage != null)
				{
					this.DrawCheckImage(e.Graphics, this.CheckedImage);
					return;
				}
				this.DrawCheck(e.Graphics, this.checkColor);
				return;
			}
			else if (this.UncheckedImage != null)
			{
				this.DrawCheckImage(e.Graphics, this.UncheckedImage);
			}
		}

		/// <summary>
		/// Finds the top-left corner of a 14-pixel square from CheckAlign. Centring subtracts half
		/// the size (7), and right or bottom alignment subtracts the full 14. Example: Width 100,
		/// Height 20 and MiddleCenter give (43, 3). MiddleLeft is the only case that uses the left
		/// padding.
		/// </summary>
		public void DrawCheckImage(Graphics g, Image c)
		{
			Padding padding = new Padding(0, 0, 0, 0);
			padding = this.Padding;
			Point point = default(Point);
			if (this.CheckAlign == ContentAlignment.BottomCenter)
			{
				point.X = this.Width / 2 - 7;
				point.Y = this.Height - 14;
			}
			if (this.CheckAlign == ContentAlignment.BottomLeft)
			{
				point.X = 0;
				point.Y = this.Height - 14;
			}
			if (this.CheckAlign == ContentAlignment.BottomRight)
			{
				point.X = this.Width - 14;
				point.Y = this.Height - 14;
			}
			if (this.CheckAlign == ContentAlignment.MiddleCenter)
			{
				point.X = this.Width / 2 - 7;
				point.Y = this.Height / 2 - 7;
			}
			if (this.CheckAlign == ContentAlignment.MiddleLeft)
			{
				point.X = padding.Left;
				point.Y = this.Height / 2 - 7;
			}
			if (this.CheckAlign == ContentAlignment.MiddleRight)
			{
				point.X = this.Width - 14;
				point.Y = this.Height / 2 - 7;
			}
			if (this.CheckAlign == ContentAlignment.TopCenter)
			{
				point.X = this.Width / 2 - 7;
				point.Y = 0;
			}
			if (this.CheckAlign == ContentAlignment.TopLeft)
			{
				point.X = 0;
				point.Y = 0;
			}
			if (this.CheckAlign == ContentAlignment.TopRight)
			{
				point.X = this.Width - 14;
				point.Y = 0;
			}
			// The image is scaled to 14 by 14 whatever its own size.
			g.DrawImage(c, new Rectangle(point, new Size(14, 14)));
		}

		/// <summary>
		/// Places a tick about 7 pixels square, inset 3 from the edges. Left and top use 3, right
		/// and bottom subtract 11, and centring subtracts 4. Example: Height 20 with BottomLeft
		/// gives (3, 9). The pen takes the checkColor field.
		/// </summary>
		public void DrawCheck(Graphics g, Color c)
		{
			Point point = default(Point);
			Pen p = new Pen(this.checkColor);
			if (this.CheckAlign == ContentAlignment.BottomCenter)
			{
				point.X = this.Width / 2 - 4;
				point.Y = this.Height - 11;
			}
			if (this.CheckAlign == ContentAlignment.BottomLeft)
			{
				point.X = 3;
				point.Y = this.Height - 11;
			}
			if (this.CheckAlign == ContentAlignment.BottomRight)
			{
				point.X = this.Width - 11;
				point.Y = this.Height - 11;
			}
			if (this.CheckAlign == ContentAlignment.MiddleCenter)
			{
				point.X = this.Width / 2 - 4;
				point.Y = this.Height / 2 - 4;
			}
			if (this.CheckAlign == ContentAlignment.MiddleLeft)
			{
				point.X = 3;
				point.Y = this.Height / 2 - 4;
			}
			if (this.CheckAlign == ContentAlignment.MiddleRight)
			{
				point.X = this.Width - 11;
				point.Y = this.Height / 2 - 4;
			}
			if (this.CheckAlign == ContentAlignment.TopCenter)
			{
				point.X = this.Width / 2 - 4;
				point.Y = 3;
			}
			if (this.CheckAlign == ContentAlignment.TopLeft)
			{
				point.X = 3;
				point.Y = 3;
			}
			if (this.CheckAlign == ContentAlignment.TopRight)
			{
				point.X = this.Width - 11;
				point.Y = 3;
			}
			// The first three parallel lines run from (x, y+2..y+4) down to (x+2, y+4..y+6) and
			// form the short left stroke. The last three rise from (x+3, y+3..y+5) to (x+6,
			// y..y+2) and form the long right stroke, giving a tick 3 pixels thick.
			g.DrawLine(p, point.X, point.Y + 2, point.X + 2, point.Y + 4);
			g.DrawLine(p, point.X, point.Y + 3, point.X + 2, point.Y + 5);
			g.DrawLine(p, point.X, point.Y + 4, point.X + 2, point.Y + 6);
			g.DrawLine(p, point.X + 3, point.Y + 3, point.X + 6, point.Y);
			g.DrawLine(p, point.X + 3, point.Y + 4, point.X + 6, point.Y + 1);
			g.DrawLine(p, point.X + 3, point.Y + 5, point.X + 6, point.Y + 2);
		}
	}
}
