/*
 * Draws a toggle button from a horizontal image strip of four equal-width frames, with its text
 * centred on top. Each mouse press flips Checked, and that setter raises CheckedChanged and
 * repaints. GetImageIndex picks which frame OnPaint cuts from the strip. OnPaint stretches that
 * frame over the whole client area, then draws the text in CheckedColor while checked and in
 * ForeColor otherwise.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Soft.Controls.UC
{
    [DefaultEvent("CheckedChanged")]
    public class CheckedButton : ModernButton
    {
        public event EventHandler CheckedChanged;

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance"), Description("The checked of the control.")]
        public override bool Checked
        {
            // Checked and CheckedColor are stored in fields that this class reads directly during
            // painting.
            get { return this._isChecked; }
            set
            {
                // The comparison is taken before the assignment, so CheckedChanged fires only when
                // the value actually changes, while the repaint below happens on every set.
                bool tmp = (_isChecked == value);
                _isChecked = value;
                if (!tmp)
                    if (CheckedChanged != null)
                        CheckedChanged(this, EventArgs.Empty);
                Invalidate();
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance"), Description("The checkedColor of the control.")]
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
        /// Returns the x offset of the frame to draw. Each frame is a quarter of the strip's width,
        /// so a 400-pixel strip gives frames 100 wide, with an offset of 200 (the third frame) when
        /// checked and 0 (the first frame) when not.
        /// </summary>
        protected override int GetImageIndex(Image source)
        {
            int light = source.Width / 4 * (_isChecked ? 2 : 0);
            if (_isChecked)
                light = source.Width / 4 * 2;
            return light;
        }

        /// <summary>
        /// A press both marks the button as pressed and toggles the checked value. Toggling through
        /// the Checked property, not the field, makes the change event fire.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            State = ButtonState.Press;
            Checked = !_isChecked;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {

            System.Drawing.Graphics g = e.Graphics;
            if (this.NormalImage != null && !IsDisposed)
            {
                Image image = NormalImage;
                int index = GetImageIndex(image);            
                // If the computed offset lies beyond the strip, the first frame is used instead,
                // so the source rectangle always starts inside the image.
                Rectangle rectangle = image.Width > index ? new Rectangle(new Point(index, 0),
                    new Size(image.Width / 4, image.Height)) : new Rectangle(new Point(0, 0), new Size(image.Width / 4, image.Height));
               g.DrawImage(image, ClientRectangle, rectangle, GraphicsUnit.Pixel);
            }
           
           
            if (!string.IsNullOrEmpty(this.Text))
            {
                // The brush is disposed by the using block after each paint. The text colour
                // follows only the checked value.
                using (SolidBrush brush = new SolidBrush(_isChecked ? _checkedColor : this.ForeColor))
                {
                    SizeF size = e.Graphics.MeasureString(base.Text, base.Font);
                    // The text is centred on the control: half the control size minus half the
                    // measured text size. For example, Width 120 and text width 40 give x = 60 -
                    // 20 = 40.
                    PointF p = new PointF(this.Width / 2 - size.Width / 2, this.Height / 2 - size.Height / 2);
                    e.Graphics.DrawString(this.Text, this.Font, brush, p);

                }

            }
            
        }
        public override string ToString()
        {
            return base.ToString() + ", Checked: " + Checked.ToString();
        }
    }
}
