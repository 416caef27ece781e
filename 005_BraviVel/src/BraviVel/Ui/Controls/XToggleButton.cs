/*
 * Sizes a toggle button from one of two template images, a normal one and a checked one, using one
 * rule for both. The width is (image width + 3 × BorderWidth) / 4 plus padding and border
 * thickness, and the height is the image height plus padding and border thickness. That slice and
 * BorderWidth are published through Step. SetSize receives the image to measure, so whichever
 * image part triggered the latest call decides the size. Calls come from the image property
 * callbacks, BorderWidth changes and each image part's SizeChanged, which OnApplyTemplate wires
 * up; resizing the button re-clips the container part.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Soft.Controls.Wpf
{
    /// <summary>
    ///   带左右带滑动角标的滑动选择
    /// </summary>
    [TemplatePart(Name = "PART_Container", Type = typeof(Panel))]
    [TemplatePart(Name = "PART_NormalImage", Type = typeof(Image))]
    [TemplatePart(Name = "PART_CheckedImage", Type = typeof(Image))]
    public class XToggleButton : ToggleButton
    {
        #region Private Member

        /// <summary>
        /// Null until OnApplyTemplate finds them, or if the template lacks them; SetSize and the
        /// clip handler skip null parts.
        /// </summary>
        private Panel _partContainer;
        private Image _partNormalImage;
        private Image _partCheckedImage;
        //图片区大小（坐标）
        private double _oneSize;
        #endregion

        #region Dependency properties

        public static DependencyProperty NormalImageProperty = DependencyProperty.Register("NormalImage",
            typeof(ImageSource), typeof(XToggleButton),
            new PropertyMetadata(NormalImagePropertyChanged));  //图片类型为图片资料

        //选中状态的图片属性
        public static DependencyProperty CheckedImageProperty = DependencyProperty.Register("CheckedImage",
            typeof(ImageSource), typeof(XToggleButton),
            new PropertyMetadata(CheckedImagePropertyChanged)); //图片类型为图片资料


        public static DependencyProperty BorderWidthProperty = DependencyProperty.Register("BorderWidth",
            typeof(double), typeof(XToggleButton),
            new PropertyMetadata(0.0, BorderWidthPropertyChanged));

        /// <summary>
        /// The default StepChange in this metadata is one instance shared by every button until
        /// SetSize assigns a new one.
        /// </summary>
        public static readonly DependencyProperty StepProperty = DependencyProperty.Register("Step",
            typeof(StepChange), typeof(XToggleButton), new UIPropertyMetadata(new StepChange()));


        /// <summary>
        /// 正常状态的图片
        /// </summary>
        public ImageSource NormalImage
        {
            get { return (ImageSource)GetValue(NormalImageProperty); }
            set { SetValue(NormalImageProperty, value); }
        }

        /// <summary>
        /// 选中状态的图片
        /// </summary>
        public ImageSource CheckedImage
        {
            get { return (ImageSource)GetValue(CheckedImageProperty); }
            set { SetValue(CheckedImageProperty, value); }
        }

        /// <summary>
        /// 边框值
        /// </summary>
        public double BorderWidth
        {
            get
            {
                return (double)GetValue(BorderWidthProperty);
            }
            set
            {
                SetValue(BorderWidthProperty, value);
            }
        }

        public StepChange Step
        {
            get
            {
                return (StepChange)GetValue(StepProperty);
            }
            set
            {
                SetValue(StepProperty, value);
            }
        }
        
        #endregion

        #region Private Static Member

        static XToggleButton()//静态方法的初始化（必须）
        {
            //设置默认样式
            DefaultStyleKeyProperty.OverrideMetadata(typeof(XToggleButton),
                new FrameworkPropertyMetadata(typeof(XToggleButton)));
        }

        /// <summary>
        /// XML读值时运行
        /// </summary>
        public XToggleButton()
        {
            // Wired in the constructor so the clip tracks every resize, including those SetSize
            // causes by setting Width and Height.
            this.SizeChanged += this.SerialButtonSizeChanged;
        }

        /// <summary>
        /// 正常图片改变时
        /// </summary>
        private static void NormalImagePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XToggleButton button = d as XToggleButton;
            // The part may still be null here, and then SetSize returns without changes; a new
            // picture's size also arrives later through PartImageSizeChanged when layout resizes
            // the part.
            if (button != null)
                button.SetSize(button._partNormalImage);
        }

        private static void CheckedImagePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XToggleButton button = d as XToggleButton;
            if (button != null)
                button.SetSize(button._partCheckedImage);
        }

        private static void BorderWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XToggleButton button = d as XToggleButton;
            if (button != null)
            {
                // Both parts are measured in turn, so the checked image, applied last, wins: with
                // a normal image 400 wide, a checked one 200 wide and BorderWidth 4, the final
                // slice is (200 + 12) / 4 = 53.
                if (button._partNormalImage != null)
                    button.SetSize(button._partNormalImage);
                if (button._partCheckedImage != null)
                    button.SetSize(button._partCheckedImage);
            }
        }
        #endregion

        /// <summary>
        /// 应用模板
        /// </summary>
        public override void OnApplyTemplate()
        {
            _partContainer = Template.FindName("PART_Container", this) as Panel;
            _partNormalImage = Template.FindName("PART_NormalImage", this) as Image;
            if (_partNormalImage != null)
            {
                // Both parts share one handler; the sender tells SetSize which image to measure.
                _partNormalImage.SizeChanged += PartImageSizeChanged;
            }

            _partCheckedImage = Template.FindName("PART_CheckedImage", this) as Image;
            if (_partCheckedImage != null)
            {
                _partCheckedImage.SizeChanged += PartImageSizeChanged;
            }

            base.OnApplyTemplate();
        }

        //如果图片的值发生改变，（重新设置属性）
        private void PartImageSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The sender is the image whose size just changed, so a change in either image resizes
            // the button from that image alone.
            SetSize(sender);
        }

        private void SerialButtonSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Clips the container to a rectangle from its origin with its current actual size, so
            // anything drawn past its bounds is cut off.
            if (_partContainer != null)
                _partContainer.Clip = new RectangleGeometry(new Rect(0, 0, _partContainer.ActualWidth, _partContainer.ActualHeight));
        }

        private void SetSize(object sender)
        {
            // A sender that is not an Image, including null, leaves the size and Step unchanged.
            Image img = sender as Image;
            if (img != null)
            {
                // Example: an image 320 wide with BorderWidth 2 gives (320 + 2 * 3) / 4 = 81.5.
                _oneSize = (img.ActualWidth + BorderWidth * 3) / 4;
                Width = _oneSize + Padding.Left + Padding.Right + BorderThickness.Left +
                         BorderThickness.Right;
                // Height uses the whole image height, while the width above uses only the computed
                // slice.
                Height = img.ActualHeight + Padding.Bottom + Padding.Top + BorderThickness.Bottom +
                          BorderThickness.Top;
                // A new StepChange is assigned rather than editing fields of the current one, so
                // the change goes through the dependency property and never touches the shared
                // default.
                Step = new StepChange { StepSize = _oneSize, BorderWidth = BorderWidth };
            }
        }
    }

   
}
