/*
 * A thumb that resizes the control set as its DataContext while it is dragged, choosing the edges
 * to move from its own vertical and horizontal alignment.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QuabeFen
{
    public class ResizeThumb : Thumb
    {
        public ResizeThumb()
        {
            DragDelta += ResizeThumb_DragDelta;
        }

        /// <summary>
        /// Top and Left treat the drag change as shrinkage, and Bottom and Right treat its negation
        /// as shrinkage. Each amount is capped so the size stays at least its minimum. For example,
        /// with ActualHeight 100, MinHeight 30 and a downward drag of 90, a top thumb takes off
        /// min(90, 70) = 70. Other alignments leave that axis alone.
        /// </summary>
        private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            var uc = DataContext as Control;
            if (uc != null)
            {
                // The font size is chosen from the size before this drag step.
                SetControlFontSize(uc);
                switch (VerticalAlignment)
                {
                    case VerticalAlignment.Top:
                        double dTop = System.Math.Min(e.VerticalChange, uc.ActualHeight - uc.MinHeight);
                        uc.Height -= dTop;
                        break;
                    case VerticalAlignment.Bottom:
                        double dBottom = System.Math.Min(-e.VerticalChange, uc.ActualHeight - uc.MinHeight);
                        uc.Height -= dBottom;
                        break;
                    default:
                        break;
                }
                switch (HorizontalAlignment)
                {
                    case HorizontalAlignment.Left:
                        double dLeft = System.Math.Min(e.HorizontalChange, uc.ActualWidth - uc.MinWidth);
                        uc.Width -= dLeft;
                        break;
                    case HorizontalAlignment.Right:
                        double dRight = System.Math.Min(-e.HorizontalChange, uc.ActualWidth - uc.MinWidth);
                        uc.Width -= dRight;
                        break;
                    default:
                        break;
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// A width over 200 with a height of at least 28 gives font size 20, a width over 150 gives
        /// 15, and a width over 100 gives 12. So a width of 180 gets 15, and at 100 or less the
        /// font size is unchanged.
        /// </summary>
        private void SetControlFontSize(Control control)
        {
            if (control.Width > 200 && control.Height >= 28)
            {
                control.FontSize = 20;
            }
            else if (control.Width > 150)
            {
                control.FontSize = 15;
            }
            else if (control.Width > 100)
            {
                control.FontSize = 12;
            }
        }
    }
}
