/*
 * Turns a PictureBox into an image button. NormalImage holds a horizontal strip of four equal
 * frames, and the mouse, focus and Enabled handlers move State among Normal, Hover, Press and
 * Disabled. GetImageIndex converts the state into the x offset of a frame. OnPaint copies that
 * frame, centered or stretched, then draws Text centered over it in ForeColor, or in DisableColor
 * while disabled. Clicking copies DialogResult to the owning form for IButtonControl, and the
 * checked fields are protected so subclasses can reuse them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soft.Controls.UC
{
	[DefaultEvent("Click")]
	public class ModernButton : PictureBox, IButtonControl
	{
		/// <summary>
		/// Declared order matters: each value's integer is its frame index in NormalImage, so
		/// Normal, Hover, Press and Disabled map to the first through fourth quarter of the strip.
		/// </summary>
		public enum ButtonState : int
		{
			Normal,
			Hover,
			Press,
			Disabled
		};

		private ButtonState _state = ButtonState.Normal;
		private Color _disableColor = Color.FromArgb(170, 170, 170);

		/// <summary>
		/// Protected so CheckedButton can read and write the checked state and color directly,
		/// bypassing the virtual properties.
		/// </summary>
		protected bool _isChecked = false;
		protected Color _checkedColor = Color.White;

		private bool _isDefault;

		#region Property

		[Category("Appearance")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new PictureBoxSizeMode SizeMode
		{
			get => base.SizeMode;
			set => base.SizeMode = value;
		}

		[Category("Appearance")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ImageLayout BackgroundImageLayout
		{
			get => base.BackgroundImageLayout;
			set => base.BackgroundImageLayout = value;
		}

		[Category("Appearance")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Image Image
		{
			get => base.Image;
			set => base.Image = value;
		}

		[Category("Appearance")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Image BackgroundImage
		{
			get => base.BackgroundImage;
			set => base.BackgroundImage = value;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string ImageLocation
		{
			get => base.ImageLocation;
			set => base.ImageLocation = value;
		}

		[Category("Appearance")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Image ErrorImage
		{
			get => base.ErrorImage;
			set => base.ErrorImage = value;
		}

		[Category("Appearance")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Image InitialImage
		{
			get => base.InitialImage;
			set => base.InitialImage = value;
		}

		[Category("Appearance")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new bool WaitOnLoad
		{
			get => base.WaitOnLoad;
			set => base.WaitOnLoad = value;
		}

		/// <summary>
		/// 得到或设置状态
		/// </summary>
		[Category("Appearance")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The state of the control.")]
		public ButtonState State
		{
			get => _state;
			set
			{
				// Unchanged states return early, which avoids a redundant synchronous Refresh on
				// repeated hover or mouse events.
				if (_state == value)
					return;
				_state = value;
				Refresh();
			}
		}


		[Category("Appearance")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The foreColor associated with the control.")]
		override public Color ForeColor
		{
			get => base.ForeColor;
			set
			{
				base.ForeColor = value;
				this.Invalidate();
			}
		}

		[Category("Appearance")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The disableColor associated with the control.")]
		public Color DisableColor
		{
			get => _disableColor;
			set
			{
				_disableColor = value;
				this.Invalidate();
			}
		}

		[Category("Appearance")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The button display image which contains four state.")]
		public Image NormalImage
		{
			// Shares storage with Image, so setting either one replaces the four-frame strip that
			// painting slices.
			get => base.Image;
			set => base.Image = value;
		}

		[Category("Appearance")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The font used to display text in the control.")]
		public override Font Font
		{
			get => base.Font;
			set
			{
				base.Font = value;
				this.Invalidate();
			}
		}

		[Category("Appearance")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The text associated with the control.")]
		override public string Text
		{
			get => base.Text;
			set
			{
				base.Text = value;
				this.Invalidate();
			}
		}

		[Category("Appearance")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The checked of the control.")]
		virtual public bool Checked
		{
			get => _isChecked;
			set
			{
				_isChecked = value;
				this.Invalidate();
			}
		}

		[Category("Appearance")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The checkedColor of the control.")]
		virtual public Color CheckedColor
		{
			get => _checkedColor;
			set
			{
				_checkedColor = value;
				this.Invalidate();
			}
		}

		#endregion

		#region protected

		protected override void OnMouseLeave(EventArgs e)
		{
			// A disabled button ignores leave, focus, hover and mouse events entirely and skips
			// the base call too, so the matching events are not raised and State stays Disabled.
			if (!this.Enabled)
				return;
			base.OnMouseLeave(e);
			State = ButtonState.Normal;
			this.Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			if (!this.Enabled)
				return;
			base.OnLostFocus(e);
			State = ButtonState.Normal;
			this.Invalidate();
		}

		protected override void OnMouseHover(EventArgs e)
		{
			if (!this.Enabled)
				return;
			base.OnMouseHover(e);
			State = ButtonState.Hover;
			this.Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (!this.Enabled)
				return;
			base.OnMouseUp(e);
			State = ButtonState.Normal;
			this.Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (!this.Enabled)
				return;
			base.OnMouseDown(e);
			State = ButtonState.Press;
			// Pressing always sets Checked to true here; CheckedButton overrides this method to
			// toggle the value instead.
			this.Checked = true;
			this.Invalidate();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			// Keeps State in step with Enabled, so the fourth frame shows while disabled and the
			// first frame shows again after re-enabling.
			State = this.Enabled ? ButtonState.Normal : ButtonState.Disabled;
			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Exceptions raised while measuring or drawing are caught and dropped, so OnPaint
			// never propagates them.
			try
			{
				Graphics gh = e.Graphics;
				Image image = NormalImage;
				if (image != null && !this.IsDisposed)
				{
					Rectangle rect = this.ClientRectangle;

					int _x = GetImageIndex();
					// If the offset falls at or beyond the image width, the first frame is used
					// instead.
					Rectangle srcRect = image.Width > _x ? new Rectangle(new Point(_x, 0), new Size(image.Width / 4, image.Height)) : new Rectangle(new Point(0, 0), new Size(image.Width / 4, image.Height));

					// CenterImage draws the frame at its native size, centered in the client area.
					// For example, a 40x30 frame in a 100x50 control lands at (30, 10). Any other
					// mode stretches the frame to fill the client rectangle.
					if (this.SizeMode == PictureBoxSizeMode.CenterImage)
					{
						int rectX = (rect.Width - srcRect.Width) / 2;
						int rectY = (rect.Height - srcRect.Height) / 2;
						rect = new Rectangle(rectX, rectY, srcRect.Width, srcRect.Height);
					}


					gh.DrawImage(image, rect, srcRect, GraphicsUnit.Pixel);
				}
				if (!string.IsNullOrEmpty(Text))
				{
					using (SolidBrush Brushes = new SolidBrush(this.Enabled ? base.ForeColor : DisableColor))
					{
						SizeF sizef = e.Graphics.MeasureString(base.Text, base.Font);
						// Centers the measured string; with Width 120 and a 50-pixel-wide string,
						// the text starts at x = 35.
						PointF point = new PointF((this.Width / 2) - (sizef.Width / 2), (this.Height / 2) - (sizef.Height / 2));
						e.Graphics.DrawString(Text, Font, Brushes, point);
					}
				}
			}
			catch (Exception) { }
		}

		/// <summary>
		/// 图片图片索引值
		/// </summary>
		protected virtual int GetImageIndex()
		{
			// Frame width is a quarter of the strip, truncated. For example, a 322-pixel image
			// gives 80-pixel frames, and Press (2) starts at x = 160.
			return NormalImage.Width / 4 * (int)_state;
		}

		#endregion

		#region IButtonControl 接口

		public DialogResult DialogResult { get; set; } = DialogResult.None;

		protected override void OnClick(EventArgs e)
		{
			// The owning form's DialogResult is set before Click is raised, so handlers see it
			// already assigned; None leaves the form untouched.
			Form form = FindForm();
			if (form != null && DialogResult != DialogResult.None)
				form.DialogResult = DialogResult;
			base.OnClick(e);
		}

		public void NotifyDefault(bool value)
		{
			_isDefault = value;
		}

		public void PerformClick()
		{
			// Raises Click directly, without changing state; a disabled button raises nothing.
			if (!this.Enabled)
				return;
			OnClick(EventArgs.Empty);
		}

		#endregion

		#region constructors

		public ModernButton()
		{
		}

		#endregion
	}
}
