/*
 * Makes ModernButton a toggle: each mouse press flips Checked, and the setter raises
 * CheckedChanged only when the value actually changes. Painting ignores the hover, press and
 * disabled states. It picks the first frame of NormalImage when unchecked or the third when
 * checked and stretches it over the client area. It then centers Text, drawn in CheckedColor while
 * checked and in ForeColor otherwise.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soft.Controls.UC
{
	[DefaultEvent("CheckedChanged")]
	public class CheckedButton : ModernButton
	{
		#region Events

		public event EventHandler CheckedChanged;
		#endregion

		#region Properties

		[Category("Appearance")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The checked of the control.")]
		override public bool Checked
		{
			get => _isChecked;
			set
			{
				// True when the value is unchanged, so CheckedChanged is raised only when the new
				// value differs, while Invalidate still runs on every assignment.
				bool checkedChanged = _isChecked == value;
				_isChecked = value;
				if (!checkedChanged && this.CheckedChanged != null)
				{
					CheckedChanged(this, EventArgs.Empty);
				}
				this.Invalidate();
			}
		}

		[Category("Appearance")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The checkedColor of the control.")]
		public override Color CheckedColor
		{
			get => _checkedColor;
			set
			{
				_checkedColor = value;
				this.Invalidate();
			}
		}

		#endregion

		#region Protected
		protected override int GetImageIndex()
		{
			// With a 400-pixel strip the checked frame starts at x = 200 and the unchecked one at
			// x = 0.
			int _x = NormalImage.Width / 4 * (_isChecked ? 2 : 0);
			if (_isChecked)
			{
				_x = NormalImage.Width / 4 * 2;
			}
			return _x;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			State = ButtonState.Press;
			// Each press flips Checked, which raises CheckedChanged through the setter; State
			// becomes Press until ModernButton's OnMouseUp resets it to Normal.
			this.Checked = !_isChecked;
			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics gh = e.Graphics;
			Image image = NormalImage;
			if (image != null && !this.IsDisposed)
			{
				int _x = GetImageIndex();
				Rectangle srcRect = image.Width > _x ? new Rectangle(new Point(_x, 0), new Size(image.Width / 4, image.Height)) : new Rectangle(new Point(0, 0), new Size(image.Width / 4, image.Height));

				// SizeMode is not consulted here, unlike in ModernButton's painter, so CenterImage
				// has no effect on a CheckedButton.
				gh.DrawImage(image, ClientRectangle, srcRect, GraphicsUnit.Pixel);
			}
			if (!string.IsNullOrEmpty(Text))
			{
				using (SolidBrush Brushes = new SolidBrush(_isChecked ? _checkedColor : base.ForeColor))
				{
					SizeF sizef = e.Graphics.MeasureString(base.Text, base.Font);
					PointF point = new PointF((this.Width / 2) - (sizef.Width / 2), (this.Height / 2) - (sizef.Height / 2));
					e.Graphics.DrawString(Text, Font, Brushes, point);
				}
			}
		}

		public override string ToString()
		{
			string s = base.ToString();
			return s + ", Checked: " + Checked.ToString();
		}

		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="CheckedButton"/> class.
		/// </summary>
		public CheckedButton()
		{
		}
		#endregion
	}
}
