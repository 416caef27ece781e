/*
 * A control that fills its whole area with LineColor at Alpha opacity, so whatever lies behind it
 * shows through tinted. Its defaults of alpha 30 over black give a faint grey line. Changing
 * either property takes effect the next time the control paints.
 */
namespace Soft.Controls.UC {
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    [ComVisible(false)]
    public class TransparentLine : Control {

        int alpha;
        /// <summary>
        /// 线条的颜色
        /// </summary>
        Color lineColor;
        public TransparentLine() {
            alpha = 30;
            lineColor = Color.FromArgb(0, 0, 0);
            // Opaque skips the normal background erase, so the translucent fill blends with what
            // is underneath instead of with a solid back colour.
            SetStyle(ControlStyles.Opaque | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// 创建参数
        /// </summary>
        protected override CreateParams CreateParams {
            get {
                CreateParams StyleParam = base.CreateParams;
                // Sets WS_EX_TRANSPARENT, so windows beneath are painted before this one and
                // appear through the fill.
                StyleParam.ExStyle |= 0x20;
                return StyleParam;
            }
        }

        /// <summary>
        /// 刷新背景
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e) {
            base.OnPaintBackground(e);
        }

        public Color LineColor {
            get {
                return lineColor;
            }
            set {
                lineColor = value;
            }
        }

        /// <summary>
        /// Alpha的值
        /// </summary>
        public int Alpha {
            get {
                return alpha;
            }
            set {
                alpha = value;
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            // Color.FromArgb throws an ArgumentException if Alpha is outside 0 to 255.
            Color transparentColor = Color.FromArgb(Alpha, LineColor);
            SolidBrush sb = new SolidBrush(transparentColor);
            e.Graphics.FillRectangle(sb, 0, 0, Size.Width, Size.Height);
            base.OnPaint(e);
        }

    }
}
