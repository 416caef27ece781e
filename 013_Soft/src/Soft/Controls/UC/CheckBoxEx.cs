/*
 * Paints a check box from images or a hand-drawn tick. A Paint handler draws CheckedImage when
 * checked, or a small tick in CheckColor if that image is null, and draws UncheckedImage when
 * unchecked if one is set. Each property setter calls Invalidate, so a change appears on the next
 * repaint, and CheckAlign chooses where the tick goes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soft.Controls.UC
{
    public class CheckBoxEx : CheckBox
    {
        private Color checkColor;

        private Image checkedImage;

        private Image uncheckedImage;

        [Description("The color used to display the check painted in the CheckBox")]
        public Color CheckColor
        {
            get
            {
                return checkColor;
            }
            set
            {
                checkColor = value;
                Invalidate();
            }
        }

        [Description("The color used to display the checkedImage in the CheckBox")]
        public Image CheckedImage
        {
            get
            {
                return checkedImage;
            }
            set
            {
                checkedImage = value;
                Invalidate();
            }
        }

        [Description("The color used to display the uncheckedImage in the CheckBox")]
        public Image UncheckedImage
        {
            get
            {
                return uncheckedImage;
            }
            set
            {
                uncheckedImage = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Both images start as whatever BackgroundImage holds at construction time. The tick is
        /// centred by default, and the handler is attached to this control's own Paint event.
        /// </summary>
        public CheckBoxEx()
        {
            checkColor = ForeColor;
            CheckedImage = BackgroundImage;
            UncheckedImage = BackgroundImage;
            CheckAlign = ContentAlignment.MiddleCenter;
            Paint += OnCheckBoxPaint;
            Invalidate();
        }

        private void OnCheckBoxPaint(object sender, PaintEventArgs e)
        {
            // When unchecked with no image, nothing extra is drawn.
            if (Checked)
            {
                if (CheckedImage != null)
                {
                    DrawCheckImage(e.Graphics, CheckedImage);
                }
                else
                {
                    DrawCheck(e.Graphics, checkColor);
                }
            }
            else if (UncheckedImage != null)
            {
                DrawCheckImage(e.Graphics, UncheckedImage);
            }
        }

        /// <summary>
        /// Stretches the image over the whole client area, ignoring its aspect ratio.
        /// </summary>
        public void DrawCheckImage(Graphics g, Image c)
        {
            g.DrawImage(c, ClientRectangle);
        }

        /// <summary>
        /// Draws a 7x7 tick whose top-left corner depends on CheckAlign: 3 pixels in from a near
        /// edge, Width or Height minus 11 from a far edge, or half the size minus 4 when centred.
        /// For example, MiddleCenter on a 20x20 box puts it at (6,6). All nine ContentAlignment
        /// values are handled; any other value leaves the corner at (0,0).
        /// </summary>
        public void DrawCheck(Graphics g, Color c)
        {
            Point location = default(Point);
            Pen pen = new Pen(c);
            if (CheckAlign == ContentAlignment.BottomCenter)
            {
                location.X = Width / 2 - 4;
                location.Y = Height - 11;
            }
            if (CheckAlign == ContentAlignment.BottomLeft)
            {
                location.X = 3;
                location.Y = Height - 11;
            }
            if (CheckAlign == ContentAlignment.BottomRight)
            {
                location.X = Width - 11;
                location.Y = Height - 11;
            }
            if (CheckAlign == ContentAlignment.MiddleCenter)
            {
                location.X = Width / 2 - 4;
                location.Y = Height / 2 - 4;
            }
            if (CheckAlign == ContentAlignment.MiddleLeft)
            {
                location.X = 3;
                location.Y = Height / 2 - 4;
            }
            if (CheckAlign == ContentAlignment.MiddleRight)
            {
                location.X = Width - 11;
                location.Y = Height / 2 - 4;
            }
            if (CheckAlign == ContentAlignment.TopCenter)
            {
                location.X = Width / 2 - 4;
                location.Y = 3;
            }
            if (CheckAlign == ContentAlignment.TopLeft)
            {
                location.X = 3;
                location.Y = 3;
            }
            if (CheckAlign == ContentAlignment.TopRight)
            {
                location.X = Width - 11;
                location.Y = 3;
            }
            // Three parallel strokes form the short arm, running from (x, y+2..4) down to (x+2,
            // y+4..6).
            g.DrawLine(pen, location.X, location.Y + 2, location.X + 2, location.Y + 4);
            g.DrawLine(pen, location.X, location.Y + 3, location.X + 2, location.Y + 5);
            g.DrawLine(pen, location.X, location.Y + 4, location.X + 2, location.Y + 6);
            // Three more strokes form the long arm, rising from (x+3, y+3..5) to (x+6, y..y+2); in
            // the 20x20 example the top stroke ends at (12,6).
            g.DrawLine(pen, location.X + 3, location.Y + 3, location.X + 6, location.Y);
            g.DrawLine(pen, location.X + 3, location.Y + 4, location.X + 6, location.Y + 1);
            g.DrawLine(pen, location.X + 3, location.Y + 5, location.X + 6, location.Y + 2);
        }
    }
}
