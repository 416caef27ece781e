/*
 * Implements a radio-style button drawn from a horizontal strip of four equal-width frames in
 * NormalImage. Setting Checked to true clears every other RadioButton under the same parent, so
 * only one per container stays selected. A mouse press either forces the button on, or toggles it
 * when IsThreeState is set. Painting uses GetImageIndex to pick the frame, then centers the text
 * in the checked color or ForeColor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Soft.Controls.UC
{
    [DefaultEvent(nameof(CheckedChanged))]
    public class RadioButton : ModernButton
    {
        #region 事件

        /// <summary>
        /// Raised only when Checked actually changes value.
        /// </summary>
        public event EventHandler CheckedChanged;

        #endregion 事件

        #region Field

        /// <summary>
        /// When true, a click toggles the button off as well as on.
        /// </summary>
        private bool _isThreeState;

        #endregion

        #region Property

        /// <summary>
        /// 获取或者设置一个值来确定控制是否选中
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("The checked of the control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override bool Checked
        {
            get
            {
                return this._isChecked;
            }
            set
            {
                // Captured before assignment so the event fires only on a real change.
                var flag = this._isChecked != value;
                this._isChecked = value;

                // Unchecking a sibling re-enters its setter with false, which skips this loop, so
                // the recursion stops after one level; sibling events fire before this button's
                // own.
                if (_isChecked && this.Parent != null)
                {
                    foreach (Control item in this.Parent.Controls)
                    {
                        var button = item as RadioButton;
                        if (button != null && button != this)
                        {
                            button.Checked = false;
                        }
                    }
                }
                if (this.CheckedChanged != null && flag)
                {
                    this.CheckedChanged(this, EventArgs.Empty);
                }

                base.Invalidate();
            }
        }

        /// <summary>
        /// 获取或者设置一个值来指定如果控件选中，前景色是什么
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("The checkedColor of the control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Color CheckedColor
        {
            get
            {
                return this._checkedColor;
            }
            set
            {
                this._checkedColor = value;
                base.Invalidate();
            }
        }

        /// <summary>
        /// 获取或者设置一个值来确定是否可以点击标签至取消选中
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [Description("The IsThreeState associated with the control.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool IsThreeState
        {
            get
            {
                return this._isThreeState;
            }
            set
            {
                this._isThreeState = value;
            }
        }
        #endregion

        #region 事件重写

        /// <summary>
        /// 鼠标按下时执行此方法
        /// </summary>
        /// <param name="e">包含有关事件数据的 MouseEventArgs</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (this.Enabled)
            {
                // Toggle mode: unchecking resets State to Normal so the pressed frame no longer
                // shows.
                if (this.IsThreeState)
                {
                    this.Checked = !this._isChecked;
                    if (!this.Checked)
                    {
                        this.State = ButtonState.Normal;
                    }
                    base.Invalidate();
                }
                else
                {
                    // Clicking an already checked button keeps it checked and raises no event.
                    this.Checked = true;
                    this.State = ButtonState.Press;
                    base.Invalidate();
                }
            }
        }

        /// <summary>
        /// 获取集成此控件的图片索引
        /// </summary>
        /// <returns></returns>
        protected override int GetImageIndex()
        {
            // Returns a pixel offset, not a frame number: the frame width times the State value.
            // For a 200-pixel strip, frames are 50 wide.
            int x = (this.NormalImage.Width / 4) * (int)this.State;
            if (this._isChecked)
            {
                // Checked overrides State with the third frame; for a 200-pixel strip, x = 100.
                x = (this.NormalImage.Width / 4) * 2;
            }
            return x;
        }

        /// <summary>
        /// 重绘资源时执行
        /// </summary>
        /// <param name="e">包含事件数据的 PaintEventArgs</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            var graphics = e.Graphics;
            var image = this.NormalImage;

            if (image != null && !IsDisposed)
            {
                int x = GetImageIndex();

                // This is the source rectangle within the strip; an offset at or past the image
                // width falls back to the first frame.
                Rectangle destRect =
                    image.Width > x ?
                    new Rectangle(new Point(x, 0), new Size(image.Width / 4, image.Height)) :
                    new Rectangle(new Point(0, 0), new Size(image.Width / 4, image.Height));

                // The chosen frame is stretched to fill the whole client area.
                graphics.DrawImage(image, ClientRectangle, destRect, GraphicsUnit.Pixel);
            }

            if (!string.IsNullOrEmpty(this.Text))
            {
                using (SolidBrush solidBrush = new SolidBrush(_isChecked ? _checkedColor : this.ForeColor))
                {
                    var num = e.Graphics.MeasureString(this.Text, this.Font);
                    // Centers the measured text; the control size is halved with integer division
                    // before the float text size is subtracted.
                    PointF point = new PointF(this.Width / 2 - num.Width / 2f, this.Height / 2 - num.Height / 2f);
                    e.Graphics.DrawString(Text, Font, solidBrush, point);
                }
            }
        }

        /// <summary>
        /// 将此控件转换为字符串，以便调试
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return base.ToString() + ", Checked: " + Checked;
        }
        #endregion
    }
}
