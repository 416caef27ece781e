/*
 * Paints a semi-transparent rectangle, usually a thin line, over whatever lies beneath it, filling
 * its whole area with LineColor at the Alpha opacity.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Soft.Controls.UC
{
    [ComVisibleAttribute(false)]
    public class TransparentLine : Control
    {
        private int _alpha = 30;
        private Color _lineColor = Color.FromArgb(0, 0, 0);

        public TransparentLine()
        {
            // Opaque skips background erasing, so only OnPaint's translucent fill is drawn.
            SetStyle(ControlStyles.Opaque | ControlStyles.SupportsTransparentBackColor, true);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams p = base.CreateParams;
                // Sets 0x20, the same value as WS_EX_TRANSPARENT in BaseSkin, so siblings beneath
                // are painted first.
                p.ExStyle |= 0x20;
                return p;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        public Color LineColor
        {
            get { return _lineColor; }
            set { _lineColor = value; }
        }

        /// <summary>
        /// Used as the alpha in Color.FromArgb, so it must be 0–255; changes show at the next
        /// repaint.
        /// </summary>
        public int Alpha
        {
            get { return this._alpha; }
            set { this._alpha = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The default is alpha 30 over black, which gives a faint dark line.
            SolidBrush sb = new SolidBrush(Color.FromArgb(this.Alpha, this.LineColor));
            e.Graphics.FillRectangle(sb, 0, 0, this.Size.Width, this.Size.Height);
            base.OnPaint(e);
        }
    }
}
