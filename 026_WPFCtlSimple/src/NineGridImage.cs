/*
 * Scales an image with a Scale9Effect taken from the control's template, so that its corners keep
 * their size while the middle stretches. Update turns the pixel margins in NineGrid into
 * normalized bounds, stretch factors and margins, and writes them onto the effect. Update runs
 * when Source or NineGrid changes, when the template is applied, and when either the control or
 * the template image changes size. It does nothing until both template parts are found and both
 * sizes are non-zero.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPFCtl.Simple
{
    /// <summary>
    /// 比例尺控件，用于将图像 分割成九部分绘制，边角不会改变，中间会拉伸
    /// </summary>
    [TemplatePart(Name = PART_IMAGE, Type = typeof(Image))]
    [TemplatePart(Name = PART_EFFECT, Type = typeof(Scale9Effect))]
    public class NineGridImage : Control
    {
        /// <summary>
        /// Source Dependency Property
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(NineGridImage),
                new PropertyMetadata(SourceChanged));

        /// <summary>
        /// 标准图像的数据
        /// </summary>
        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set
            {
                SetValue(SourceProperty, value);
            }
        }

        /// <summary>
        /// Called when the <see cref="Source"/> property changes.
        /// </summary>
        public static void SourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The handler only re-runs Update, which reads the image and control sizes rather than
            // the Source value itself.
            var ctl = d as NineGridImage;

            if (ctl != null)
            {
                ctl.Update();
            }
        }

        /// <summary>
        /// NineGrid Dependency Property
        /// </summary>
        public static readonly DependencyProperty NineGridProperty =
            DependencyProperty.Register("NineGrid", typeof(Thickness), typeof(NineGridImage),
                new PropertyMetadata(new Thickness(2, 2, 2, 2 ), NineGridChanged));

        /// <summary>
        /// 九宫格的比例设置
        /// </summary>
        [Category("Common Properties")]
        public Thickness NineGrid
        {
            get { return (Thickness)GetValue(NineGridProperty); }
            set
            {
                SetValue(NineGridProperty, value);
            }
        }

        private static void NineGridChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctl = d as NineGridImage;

            if (ctl != null)
            {
                ctl.Update();
            }
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        static NineGridImage()
        {
            // Makes the control take its template from a style keyed by this type.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(NineGridImage), new FrameworkPropertyMetadata(typeof(NineGridImage)));
        }

        private const string PART_IMAGE = "PART_Image";

        private const string PART_EFFECT = "PART_Effect";

        private Scale9Effect _partEffect;

        private Image _partImage;

        /// <summary>
        /// Called when the template's tree has been generated.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _partImage = Template.FindName(PART_IMAGE, this) as Image;

            if (_partImage != null)
            {
                // A change in the image's layout size changes the values Update computes, so those
                // changes re-run it too.
                _partImage.SizeChanged += PartImageSizeChanged;
            }

            _partEffect = Template.FindName(PART_EFFECT, this) as Scale9Effect;

            // Property changes made before this point returned early because the parts were still
            // null, so the effect is filled in here.
            Update();
        }

        private void PartImageSizeChanged(object sender, SizeChangedEventArgs e)
        {
            Update();
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            Update();
        }

        private void Update()
        {
            if (_partEffect != null && _partImage != null)
            {
                //图像字身的大小
                Size imageSize = _partImage.RenderSize;
                //渲染的大小
                Size renderSize = new Size(ActualWidth, ActualHeight);
                //如果木有渲染就返回
                Size yyy = renderSize;
             
                // Sizes are zero before layout, and these values are divisors below.
                if (imageSize.Width == 0 || imageSize.Height == 0 
                    || renderSize.Width == 0 || renderSize.Height == 0)
                {
                    return;
                }
                // For each axis, yyy holds the larger of the image size and the control size. For
                // example, an image 100 wide in a control 60 wide gives yyy.Width = 100.
                if (imageSize.Width > renderSize.Width)
                    yyy.Width = imageSize.Width;
                if (imageSize.Height > renderSize.Height)
                    yyy.Height = imageSize.Height;

                // Normalizes the left margin to a fraction. With NineGrid.Left = 2 and yyy.Width =
                // 100, Left is 0.02.
                _partEffect.Left = NineGrid.Left / yyy.Width;
                _partEffect.Top = NineGrid.Top / yyy.Height;

                if (imageSize.Width > renderSize.Width)
                {
                    // The right bound is measured from the control's right edge but divided by the
                    // image width. With a control 60 wide, NineGrid.Right = 2 and an image 100
                    // wide, Right is 0.58.
                    _partEffect.Right = (renderSize.Width - NineGrid.Right) / imageSize.Width;
                }
                else
                {
                    _partEffect.Right = (renderSize.Width - NineGrid.Right) / yyy.Width;
                    // EdgeX is set only in this branch. When the image is wider, it keeps whatever
                    // value it had before.
                    _partEffect.EdgeX = 1.0;
                }

                if (imageSize.Height > renderSize.Height)
                {
                    _partEffect.Bottom = (renderSize.Height - NineGrid.Bottom) / imageSize.Height;
                }
                else
                {
                    _partEffect.Bottom = (renderSize.Height - NineGrid.Bottom) / yyy.Height;
                    _partEffect.EdgeY = 1.0;
                }

                double hl = NineGrid.Left + NineGrid.Right;

                // ScaleX compares the image's middle span with the control's middle span. With an
                // image 100 wide, a control 60 wide and hl = 4, it is 96 / 56, about 1.71. When
                // the control's width equals the two margins, ScaleX is set to 0 to avoid dividing
                // by zero.
                if (renderSize.Width - hl != 0)
                    _partEffect.ScaleX = (imageSize.Width - hl) / (renderSize.Width - hl);
                else 
                    _partEffect.ScaleX = 0;

                double vl = NineGrid.Top + NineGrid.Bottom;

                if (renderSize.Height - vl != 0)
                    _partEffect.ScaleY = (imageSize.Height - vl) / (renderSize.Height - vl);
                else _partEffect.ScaleY = 0;
                
                // MarginRight is the control width left over beyond the image. An image 40 wide in
                // a control 60 wide gives 20, and a wider image gives 0.
                if (imageSize.Width > renderSize.Width)
                    _partEffect.MarginRight = 0;
                else
                    _partEffect.MarginRight = renderSize.Width - imageSize.Width;

                if (imageSize.Height > renderSize.Height)
                    _partEffect.MarginBottom = 0;
                else
                    _partEffect.MarginBottom = renderSize.Height - imageSize.Height;
            }
        }
    }
}
