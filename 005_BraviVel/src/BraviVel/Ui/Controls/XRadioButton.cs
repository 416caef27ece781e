/*
 * Sizes a radio button from the image in its template. SetSize sets the width to (image width + 3
 * × BorderWidth) / 4 plus padding and border thickness, and the height to the full image height
 * plus padding and border thickness. It also publishes that width slice and BorderWidth through
 * Step. SetSize runs when NormalImage or BorderWidth change and when the image part changes size,
 * but only after OnApplyTemplate has found that part. Each resize of the button re-clips the
 * container part to its bounds.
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
    [TemplatePart(Name = "PART_Image", Type = typeof(Image))]
    public class XRadioButton : RadioButton
    {
        #region Private Member

        //图片区大小（坐标）
        private double _oneSize;
        /// <summary>
        /// Both parts are null until OnApplyTemplate finds them, or stay null if the template lacks
        /// them; the code that reads them checks for null first.
        /// </summary>
        private Panel _partContainer;
        private Image _partImage;
        #endregion

        #region Dependency properties

        //设置图片的路径
        public static readonly DependencyProperty NormalImageProperty = DependencyProperty.Register("NormalImage",
            typeof(ImageSource), typeof(XRadioButton),
            new PropertyMetadata(NormalImagePropertyChanged));  //图片类型为图片资料

        public ImageSource NormalImage
        {
            get
            {
                return (ImageSource)GetValue(NormalImageProperty);
            }
            set
            {
                SetValue(NormalImageProperty, value);
            }
        }

        //边框的值
        public static readonly DependencyProperty BorderWidthProperty = DependencyProperty.Register("BorderWidth",
           typeof(double), typeof(XRadioButton),
           new PropertyMetadata(0.0, BorderWidthPropertyChanged));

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

        /// <summary>
        /// The default StepChange in this metadata is one instance shared by every button until
        /// SetSize assigns a new one.
        /// </summary>
        public static readonly DependencyProperty StepProperty = DependencyProperty.Register("Step",
            typeof(StepChange), typeof(XRadioButton), new UIPropertyMetadata(new StepChange()));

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

        //静态方法的初始化（必须）
        static XRadioButton()
        {
            //设置默认样式
            DefaultStyleKeyProperty.OverrideMetadata(typeof(XRadioButton),
                new FrameworkPropertyMetadata(typeof(XRadioButton)));
        }

        public XRadioButton()
        {
            // Wired in the constructor so the clip follows every resize, including those SetSize
            // causes by setting Width and Height.
            this.SizeChanged += this.SerialButtonSizeChanged;
        }

        //属性的正常相应
        private static void NormalImagePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XRadioButton button = d as XRadioButton;
            // Before the template is applied _partImage is null and SetSize does nothing, so the
            // size waits for the image part's own SizeChanged.
            if (button != null) button.SetSize();
        }

        private static void BorderWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XRadioButton button = d as XRadioButton;
            if (button != null) button.SetSize();
        }

        #endregion

        /// <summary>
        ///  应用模板
        /// </summary>
        public override void OnApplyTemplate()
        {
            _partContainer = Template.FindName("PART_Container", this) as Panel;
            _partImage = Template.FindName("PART_Image", this) as Image;
            if (_partImage != null)
            {
                // The image's ActualWidth is only known after layout, so this event, not the
                // property callbacks alone, is what resizes the button.
                _partImage.SizeChanged += ImageSizeChanged;
            }
            base.OnApplyTemplate();
        }

        private void ImageSizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetSize();
        }



        /// <summary>
        /// 控件Size发生变化
        /// </summary>
        private void SerialButtonSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The clip starts at the container's origin with its current actual size, so anything
            // drawn past its bounds is cut off.
            if (_partContainer != null)
                _partContainer.Clip =
                    new RectangleGeometry(new Rect(
                                                0, 0,
                                                _partContainer.ActualWidth,
                                                _partContainer.ActualHeight));
        }

        /// <summary>
        /// 设置Size大小，判断Image的宽度进行修改
        /// </summary>
        private void SetSize()
        {
            var img = _partImage;
            if (img != null)
            {
                // Example: an image 400 wide with BorderWidth 4 gives (400 + 4 * 3) / 4 = 103.
                _oneSize = (img.ActualWidth + BorderWidth * 3) / 4;
                // With padding 5 and border thickness 1 on each side this becomes 103 + 10 + 2 =
                // 115; setting it raises SizeChanged and re-clips the container.
                Width = _oneSize + Padding.Left + Padding.Right + BorderThickness.Left +
                                 BorderThickness.Right;
                Height = img.ActualHeight + Padding.Bottom + Padding.Top + BorderThickness.Bottom +
                                  BorderThickness.Top;
                // A new object is assigned rather than editing fields of the current one, so the
                // change goes through the dependency property and never touches the shared
                // default.
                Step = new StepChange { StepSize = _oneSize, BorderWidth = BorderWidth };
            }
        }
    }
}
