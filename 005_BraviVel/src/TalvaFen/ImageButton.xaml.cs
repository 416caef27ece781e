using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows;
using System.Windows.Threading;

namespace TalvaFen
{
    /// <summary>
    /// 该界面主要用来打图片上的切换按钮 
    /// </summary>
    public partial class ImageButton : UserControl
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ImageButton()
        {
            InitializeComponent();
        }
        #endregion

        #region 公共变量
        /// <summary>
        /// 是否能用
        /// </summary>
        private bool isEnable = true;

        /// <summary>
        /// 鼠标悬停图片
        /// </summary>
        private System.Windows.Media.ImageSource imageHover = null;

        /// <summary>
        /// 鼠标按下图片
        /// </summary>
        private System.Windows.Media.ImageSource imageDown = null;

        /// <summary>
        /// 禁用图片
        /// </summary>
        private System.Windows.Media.ImageSource imageDisable = null;

        /// <summary>
        /// 文字
        /// </summary>
        private string text = "";

        /// <summary>
        /// 文字的字体
        /// </summary>
        private System.Windows.Media.FontFamily textFamily;

        /// <summary>
        /// 文字的字体大小
        /// </summary>
        private Double textSize;

        /// <summary>
        /// 文字的颜色
        /// </summary>
        private System.Windows.Media.Brush textColor;

        /// <summary>
        /// 鼠标是否按在图片上
        /// </summary>
        private bool isClicking = false;

        /// <summary>
        /// 双击事件
        /// </summary>
        public event MouseEventHandler DoubleClick;

        /// <summary>
        /// 单击事件
        /// </summary>
        public event System.EventHandler Click;

        /// <summary>
        /// 右键事件
        /// </summary>
        public event System.EventHandler RightClick;
        #endregion

        #region 私有变量
        /// <summary>
        /// 是否按下该按钮
        /// </summary>
        private bool _pressedFlag = false;

        /// <summary>
        /// 是否是字体色
        /// </summary>
        private bool _isFontColor = false;

        /// <summary>
        /// 背景色，只有字体色的时候才起作用
        /// </summary>
        private System.Windows.Media.Brush _backGround;

        /// <summary>
        /// 正常状态下的按钮
        /// </summary>
        private System.Windows.Media.ImageSource imageNormal;
        #endregion

        #region 公有属性
        /// <summary>
        /// 设置或得到是否启用图标属性
        /// </summary>
        public bool IsEnable
        {
            get
            {
                return this.isEnable;
            }
            set
            {
                this.isEnable = value;
                // Turning the button on always shows the normal image, even when PressedFlag is
                // set. If imageDisable has not been set yet, disabling it sets Source to null and
                // the image is blank.
                this.imageBtn.Source = this.isEnable == true ? this.imageNormal : this.imageDisable;
            }
        }

        /// <summary>
        /// 设置或得到按钮是否按下
        /// </summary>
        public bool PressedFlag
        {
            get
            {
                return _pressedFlag;
            }
            set
            {
                this._pressedFlag = value;
                this.imageBtn.Source = this._pressedFlag == true ? this.imageDown : this.imageNormal;
            }
        }

        /// <summary>
        /// 设置或得到按钮是否字体色
        /// </summary>
        public bool IsFontColor
        {
            get
            {
                return _isFontColor;
            }
            set
            {
                this._isFontColor = value;
                this.gridColor.Visibility = this._isFontColor == true ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 设置或得到按钮背景色，只有字体色的时候才起作用
        /// </summary>
        public System.Windows.Media.Brush BackGround
        {
            get
            {
                return _backGround;
            }
            set
            {
                _backGround = value;
                // The brush is stored either way but is painted only in colour mode. Switching
                // IsFontColor on later does not apply a brush that was stored before.
                if (_isFontColor)
                {
                    this.gridColor.Background = _backGround;
                }
            }
        }

        /// <summary>
        /// 设置或得到正常图片
        /// </summary>
        public ImageSource ImageNormal
        {
            get
            {
                return imageNormal;
            }
            set
            {
                imageNormal = value;
                // The image is applied at once. While the button is pressed, the down image stays
                // on screen and the new normal image is only stored.
                this.imageBtn.Source = this._pressedFlag == true ? this.imageDown : this.imageNormal;
            }
        }

        /// <summary>
        /// 设置或得到鼠标移动到按钮时的图片
        /// </summary>
        public ImageSource ImageHover
        {
            get
            {
                return this.imageHover;
            }
            set
            {
                this.imageHover = value;
            }
        }

        /// <summary>
        /// 设置或得到鼠标单击下去，未拾起时的图片
        /// </summary>
        public ImageSource ImageDown
        {
            get
            {
                return this.imageDown;
            }
            set
            {
                this.imageDown = value;
                // The image is shown at once only while the button is pressed. Otherwise it is
                // used on the next left press or mouse leave.
                if (this._pressedFlag)
                {
                    this.imageBtn.Source = this.imageDown;
                }
            }
        }

        /// <summary>
        /// 设置或得到禁用是的图片
        /// </summary>
        public ImageSource ImageDisable
        {
            get
            {
                return this.imageDisable;
            }
            set
            {
                this.imageDisable = value;
            }
        }

        /// <summary>
        /// 设置或得到文字
        /// </summary>
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
                this.labelBtn.Content = this.text;
            }
        }

        /// <summary>
        /// 设置或得到文字的字体
        /// </summary>
        public System.Windows.Media.FontFamily TextFamily
        {
            get
            {
                return this.textFamily;
            }
            set
            {
                this.textFamily = value;
                this.labelBtn.FontFamily = this.textFamily;
            }
        }

        /// <summary>
        /// 设置或得到文字的字体大小
        /// </summary>
        public Double TextSize
        {
            get
            {
                return this.textSize;
            }
            set
            {
                this.textSize = value;
                this.labelBtn.FontSize = this.textSize;
            }
        }

        /// <summary>
        /// 设置或得到文字的颜色
        /// </summary>
        public System.Windows.Media.Brush TextColor
        {
            get
            {
                return this.textColor;
            }
            set
            {
                this.textColor = value;
                this.labelBtn.Foreground = this.textColor;
            }
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 当鼠标进入时要执行的事件函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imageBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.isEnable)
            {
                // If no hover image has been set, the current image stays as it is.
                if (null != imageHover)
                {
                    this.imageBtn.Source = imageHover;
                }
            }
        }

        /// <summary>
        /// 当鼠标左键按下时要执行的事件函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imageBtn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.isEnable)
            {
                if (null != imageDown)
                {
                    this.imageBtn.Source = imageDown;
                }
            }
        }

        /// <summary>
        /// Counts left-button releases within the current click window. It is shared by every timer
        /// that the release handler starts and is set back to 0 after a double click or when a
        /// timer ticks.
        /// </summary>
        private int releaseCount = 0;

        /// <summary>
        /// 当鼠标左键拾起时要执行的事件函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imageBtn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            //DispatcherTimer为消息根据时间一次次的触发，
            //触发后执行方法，
            //相当于间隔时间发一次方法
            //保证单击了执行一次之后才可以再次执行
            //否则，在一个单击未处理完就触发，快速单击会导致发生单击两次触发事件
            if (this.isEnable)
            {
                DispatcherTimer timer = new DispatcherTimer();
                releaseCount++;
                timer.Interval = new TimeSpan(0, 0, 0, 0, 300);
                // A single release that is not followed by another within 300 ms lets this tick
                // set releaseCount back to 0, so the next release counts as a new single click. Any earlier
                // timer that ticks between two quick releases clears the count in the same way.
                timer.Tick += (s, e1) =>
                {
                    timer.IsEnabled = false;
                    releaseCount = 0;
                };
                timer.IsEnabled = true;
                // Every release toggles the parity of the shared counter releaseCount: the first release
                // makes it odd and raises Click, and a second release before any timer has ticked
                // makes it even and raises DoubleClick. Each release starts its own timer, and
                // only the timer that gets to tick first resets the count.
                if (releaseCount % 2 == 0)//双击
                {
                    // The pair has been reported as a double click, so this timer is stopped and
                    // the count is reset. A third quick release is then taken as a new single
                    // click, not as part of the pair.
                    timer.IsEnabled = false;
                    releaseCount = 0;
                    if (DoubleClick != null)
                        DoubleClick(this, null);
                }
                else
                {
                    // A double click always raises Click on its first release before it raises
                    // DoubleClick on its second, so subscribers to both events receive both.
                    this.isClicking = true;
                    if (null != Click)
                        Click(this, null);
                }
            }
        }

        /// <summary>
        /// 当鼠标离开时要执行的事件函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imageBtn_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.isEnable)
            {
                this.isClicking = false;
                // On leave the image goes back to the pressed or normal image, and this undoes
                // both the hover image and the down image. The release handler does not change the
                // image, so a pressed look lasts until the mouse leaves.
                this.imageBtn.Source = this.PressedFlag == true ? this.imageDown : this.imageNormal;
            }
        }

        /// <summary>
        /// 当鼠标右键弹起时要执行的事件函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imageBtn_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.isEnable)
            {
                // The event is raised with null arguments, so handlers must not read e.
                if (null != RightClick)
                {
                    RightClick(this, null);
                }
            }
        }
        #endregion
    }
}
