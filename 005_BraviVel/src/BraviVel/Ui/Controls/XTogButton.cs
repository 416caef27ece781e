/*
 * Toggle button that sizes itself from the image in its template. Its width is a quarter of the
 * image width plus three border widths, plus padding and border thickness, and its height follows
 * the image height. The size is recomputed when NormalImage or BorderWidth changes or when the
 * template image resizes, and each recomputation also publishes a new Step holding the step size
 * and border width. When the button resizes, the template's container panel is clipped to its own
 * actual bounds.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using WPFCtl.CommonLibrary.Animations;

namespace BraviVel.Ui.Controls
{
    /// <summary>
    /// These template parts are looked up by name in OnApplyTemplate. A template without them
    /// leaves the fields null, and then sizing and clipping do nothing.
    /// </summary>
    [TemplatePart(Name = "PART_Container", Type = typeof(Panel))]
    [TemplatePart(Name = "PART_NormalImage", Type = typeof(Image))]
    public class XTogButton : ToggleButton
    {
        private Panel _partContainer;
        private Image _partNormalImage;

        private double _oneSize;


        public static DependencyProperty NormalImageProperty;
        public static DependencyProperty BorderWidthProperty;

        public static readonly DependencyProperty StepProperty =
                                DependencyProperty.Register("Step", typeof(StepChange), typeof(XTogButton), new UIPropertyMetadata(null));

        #region Public Members

        public ImageSource NormalImage 
        { 
            get { return (ImageSource)GetValue(NormalImageProperty); }
            set { SetValue(NormalImageProperty, value); }
        }

        public double BorderWidth
        {
            get { return (double)GetValue(BorderWidthProperty); }
            set { SetValue(BorderWidthProperty, value); }
        }

        /// <summary>
        /// 单步的步长变化,由按钮的大小决定
        /// </summary>
        public StepChange Step
        {
            get { return (StepChange)GetValue(StepProperty); }
            set { SetValue(StepProperty, value); }
        }
        #endregion

        #region Constructions
        static XTogButton()
        {
            
            NormalImageProperty = DependencyProperty.Register("NormalImage", 
                typeof(ImageSource), typeof(XTogButton), 
                new PropertyMetadata(NormalImagePropertyChanged));

            BorderWidthProperty = DependencyProperty.Register("BorderWidth", typeof(double), typeof(XTogButton),
                new PropertyMetadata(0.0, BorderWidthPropertyChanged));

            // Points the default style key at this type, so the theme style for XTogButton
            // supplies the template instead of ToggleButton's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(XTogButton), 
                new System.Windows.FrameworkPropertyMetadata(typeof(XTogButton)));
        }

        public XTogButton()
        {
            this.SizeChanged += new SizeChangedEventHandler(SerialButtonSizeChanged);
        }
      
        #endregion

        private static void NormalImagePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as XTogButton)?.SetSize();
        }

        private static void BorderWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as XTogButton)?.SetSize();
        }

        #region Override Methods
        public override void OnApplyTemplate()
        {
            _partContainer = Template.FindName("PART_Container", this) as Panel;
            _partNormalImage = Template.FindName("PART_NormalImage", this) as Image;
            // Sizing waits for the image's SizeChanged because ActualWidth is zero until the image
            // has gone through layout. Property changes made before the template is applied find
            // no image and do nothing.
            if (_partNormalImage != null)
                _partNormalImage.SizeChanged += new SizeChangedEventHandler(PartImageSizeChanged);

            base.OnApplyTemplate();
        }
        #endregion

        private void PartImageSizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetSize();
        }

        private void SerialButtonSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The clip uses the container's actual size at the moment the button's size changes.
            if (_partContainer != null)
                _partContainer.Clip = new RectangleGeometry(new Rect(0.0, 0.0, _partContainer.ActualWidth, _partContainer.ActualHeight));
        }

        /// <summary>
        /// 大小改变
        /// </summary>
        private void SetSize()
        {
           
                Image img = _partNormalImage;
                if (img != null)
                {
                    // The image width plus three border widths is split into four equal parts and
                    // one is kept. Example: an image 400 wide with BorderWidth 4 gives (400 + 12)
                    // / 4 = 103, so Width is 103 plus the left and right padding and border
                    // thickness.
                    _oneSize = (img.ActualWidth + BorderWidth * 3) / 4;
                    Width = _oneSize + Padding.Left + Padding.Right + BorderThickness.Left + BorderThickness.Right;
                    Height = img.ActualHeight + Padding.Bottom + Padding.Top + BorderThickness.Bottom + BorderThickness.Top;
                    // A new StepChange object is assigned on each recomputation, so anything bound
                    // to Step gets a change notification.
                    Step = new StepChange()
                    {
                        StepSize = _oneSize,
                        BorderWidth = BorderWidth //按钮边框
                    };
                }
       
            
        }

    }
}
