/*
 * Renders a radio-style button from a horizontal image strip split into four equal-width frames,
 * with optional centered text. Setting Checked to true unchecks every other RadioButton in the
 * same parent, raises CheckedChanged only when the value actually changes, and repaints. A mouse
 * press either toggles the checked value (IsThreeState) or forces it on with the pressed state.
 * OnPaint asks GetImageIndex for the frame's x offset, and a checked button always shows the third
 * frame.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Soft.Controls.UC
{
	[System.ComponentModel.DefaultEvent("CheckedChanged")]
    public class RadioButton : ModernButton
    {
        public event EventHandler CheckedChanged;

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("The checked of the control.")]
        public override bool Checked
        {
            get { return _isChecked; }
            set
            {
                // The change test must come before the assignment, so that setting the same value
                // again fires no event.
                var ischeckchanged = _isChecked != value;
                _isChecked = value;
                if (_isChecked && Parent != null)
                {
                    // Siblings are set to false, so their own setters skip this loop, and the
                    // recursion stops after one level.
                    foreach (Control c in Parent.Controls)
                    {
                        var rb = c as RadioButton;
                        if (rb != null && rb != this)
                        {
                            rb.Checked = false;
                        }
                    }
                }
                // Siblings are cleared before this event fires, so handlers already see the group
                // in its final state.
                if (ischeckchanged && CheckedChanged != null)
                {
                    CheckedChanged(this, EventArgs.Empty);
                }
                Invalidate();
            }

        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("The checkedColor of the control.")]
	    public override Color CheckedColor
        {
	        get { return _checkedColor; }
	        set
	        {
	            _checkedColor = value;
                Invalidate();
	        }
	    }

	    /// <summary>
	    /// The only effect of this flag is to choose the click behaviour in OnMouseDown.
	    /// </summary>
	    private bool _isThreeState;
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("The IsThreeState associated with the control.")]
        public bool IsThreeState
	    {
            get { return _isThreeState; }
            set { _isThreeState=value; }
	    }
	    
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (Enabled)
			{
                if (this.IsThreeState)
                {
                    // In this mode a click toggles the value, and unchecking also resets the
                    // visual state to Normal.
                    this.Checked = !_isChecked;
                    if (!this.Checked)
                    {
                        this.State = ButtonState.Normal;
                    }
                    this.Invalidate();
                }
                else
                {
                    // Without toggling, a click can never uncheck the button; only checking
                    // another sibling or code can.
                    this.Checked = true;
				    this.State = ButtonState.Press;
				    this.Invalidate();
                }
			}
		}

        protected override int GetImageIndex(Image source)
        {
            // Example: a strip 400 pixels wide has 100-pixel frames, so the offset is 100 times
            // the integer value of State.
            var index = source.Width / 4 * (int)this.State;
            if (_isChecked)
            {
                // When checked, the offset is fixed at the third frame: 200 in a 400-pixel strip.
                index = source.Width / 4 * 2;
            }
            return index;
        }
		
		protected override void OnPaint(PaintEventArgs e)
		{
		    var g = e.Graphics;
		    var image = this.NormalImage;
            if (image != null && !IsDisposed)
            {
                var index = GetImageIndex(image);
                // An offset at or past the image width falls back to the first frame rather than
                // reading outside the image.
                var source = image.Width > index ? new Rectangle(new Point(index, 0), new Size(image.Width / 4, image.Height)) : new Rectangle(new Point(0, 0), new Size(image.Width / 4, image.Height));
                g.DrawImage(image, this.ClientRectangle, source, GraphicsUnit.Pixel);
            }
            if (!string.IsNullOrEmpty(this.Text))
            {
                using (var brush = new SolidBrush(_isChecked ? _checkedColor : this.ForeColor))
                {
                    SizeF sizef = e.Graphics.MeasureString(base.Text, base.Font);
                    // Width and Height are halved with integer division before the text is
                    // centred, so a width of 101 gives a centre of 50.
                    PointF pointByWidthOfBounds = new PointF((float)(((float)(this.Width / 2)) - (sizef.Width / 2f)), (float)(((float)(this.Height / 2)) - (sizef.Height / 2f)));
                    e.Graphics.DrawString(this.Text, this.Font, brush, pointByWidthOfBounds);
                }
            }		    
		}

        public override string ToString()
        {
            return base.ToString() + ", Checked: " + Checked.ToString();
        }
    }
}
