/*
 * Shows an image through a templated control and keeps a Scale9Effect in its template tuned to the
 * current sizes, using a NineGrid thickness for the border widths. The template supplies an Image
 * named PART_Image and the effect named PART_Effect, which OnApplyTemplate looks up and stores.
 * Changes to Source or NineGrid, a resize of the inner image and a resize of the control all lead
 * to Update. Update compares the image's rendered size with the control's actual size and writes
 * border positions as fractions, scale factors and pixel margins onto the effect.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace BraviVel.Ui.Controls
{
    /// <summary>
    /// 九宫格图片展示控件
    /// </summary>
    [TemplatePart(Name = "PART_Image", Type = typeof(Image))]
    [TemplatePart(Name = "PART_Effect", Type = typeof(Scale9Effect))]
    public class NineGridImage : Control
    {
        #region 依赖属性

        /// <summary>
        /// Source：图片资源
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(ImageSource), typeof(NineGridImage), new PropertyMetadata(new PropertyChangedCallback(SourceChanged)));
        /// <summary>
        /// NineGrid：像素渐变分离区
        /// </summary>
        public static readonly DependencyProperty NineGridProperty = DependencyProperty.Register("NineGrid", typeof(Thickness), typeof(NineGridImage), new PropertyMetadata(new Thickness(2.0, 2.0, 2.0, 2.0), new PropertyChangedCallback(NineGridChanged)));
        #endregion

        #region 属性

        /// <summary>
        /// 图片资源
        /// </summary>
        public ImageSource Source
        {
            get { return (ImageSource)this.GetValue(NineGridImage.SourceProperty); }
            set { this.SetValue(NineGridImage.SourceProperty, value); }
        }

        /// <summary>
        /// 像素渐变分离区
        /// </summary>
        [System.ComponentModel.Category("Common Properties")]
        public Thickness NineGrid
        {
            get { return (Thickness)this.GetValue(NineGridImage.NineGridProperty); }
            set { this.SetValue(NineGridImage.NineGridProperty, value); }
        }

        #endregion

        #region PropertyChanged方法
        /// <summary>
        /// Source属性值发生变化
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        public static void SourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast filters out any other DependencyObject, so the callback does nothing unless
            // the sender is this control type.
            NineGridImage sInstance = d as NineGridImage;
            if (sInstance != null)
                sInstance.Update();
        }

        /// <summary>
        /// NineGrid属性值发生变化
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void NineGridChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NineGridImage sInstance = d as NineGridImage;
            if (sInstance != null)
                sInstance.Update();
        }

        #endregion

        #region 重写Control方法

        /// <summary>
        /// Control静态构造函数
        /// </summary>
        static NineGridImage()
        {
            // Points the default style key at this type, so the template comes from the theme
            // style registered for NineGridImage.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(NineGridImage), new FrameworkPropertyMetadata(typeof(NineGridImage)));
        }

        /// <summary>
        /// 当应用程序代码或内部过程（例如重新生成过程）调用 ApplyTemplate 时调用
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // FindName yields null if the template lacks the part; Update then returns without
            // touching the effect.
            _partImage = this.Template.FindName("PART_Image", this) as Image;
            if (_partImage != null)
                _partImage.SizeChanged += new SizeChangedEventHandler(this.PartImageSizeChanged);

            _partEffect = this.Template.FindName("PART_Effect", this) as Scale9Effect;
            // Property changes made before the template existed returned early in Update, so the
            // effect is brought up to date here once both parts are known.
            Update();
        }

        /// <summary>
        /// 内部图片大小发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PartImageSizeChanged(object sender, SizeChangedEventArgs e)
        {
            Update();
        }

        /// <summary>
        /// 控件大小发生变化
        /// </summary>
        /// <param name="sizeInfo"></param>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            Update();
        }

        /// <summary>
        /// 更新效果
        /// </summary>
        private void Update()
        {
            // Both template parts are needed; until OnApplyTemplate has found them, every call
            // ends here.
            if (_partEffect == null || _partImage == null)
                return;
            //实际大小
            Size actualSize = _partImage.RenderSize;
            //分配大小
            Size boundsSize = new Size(this.ActualWidth, this.ActualHeight);
            //实际为了防止变形，取实际大小和分配大小的较大值作为依据，defSize是依据内部图片较大的情况
            Size defSize = boundsSize;
            // Before layout, or when either element is collapsed, a size is zero; stopping here
            // keeps the divisions below from dividing by zero.
            if (actualSize.Width == 0 || actualSize.Height == 0 || boundsSize.Width == 0 || boundsSize.Height == 0)
                return;

            //Update Offset
            if (actualSize.Width > boundsSize.Width)
                defSize.Width = actualSize.Width;
            if (actualSize.Height > boundsSize.Height)
                defSize.Height = actualSize.Height;

            // Left and top borders become fractions of the larger size, e.g. NineGrid 2 with
            // bounds 100 and image 40 gives Left = 2/100 = 0.02; with an image 200 wide it gives
            // 2/200 = 0.01.
            _partEffect.Left = NineGrid.Left / defSize.Width;
            _partEffect.Top = NineGrid.Top / defSize.Height;
            //Update Edge and Margin
            if (actualSize.Width > boundsSize.Width)
            {
                // Image wider than the control: the right border position is measured in image
                // width, e.g. bounds 100, image 200, right 2 gives (100-2)/200 = 0.49.
                _partEffect.Right = (boundsSize.Width - NineGrid.Right) / actualSize.Width;
            }
            else
            {
                // Image no wider than the control: bounds 100, right 2 gives (100-2)/100 = 0.98,
                // and EdgeX is set to 1.0 in this branch only.
                _partEffect.Right = (boundsSize.Width - NineGrid.Right) / defSize.Width;
                _partEffect.EdgeX = 1.0;
            }
            if (actualSize.Height > boundsSize.Height)
            {
                _partEffect.Bottom = (boundsSize.Height - NineGrid.Bottom) / actualSize.Height;
            }
            else
            {
                _partEffect.Bottom = (boundsSize.Height - NineGrid.Bottom) / defSize.Height;
                _partEffect.EdgeY= 1.0;
            }

            //Update Scale
            double w = NineGrid.Left + NineGrid.Right;
            // Ratio of the image's middle span to the control's middle span, e.g. image 40, bounds
            // 100, borders 2+2 give (40-4)/(100-4) = 0.375; when the borders fill the bounds
            // exactly the divisor is zero, so 0 is written instead.
            if (boundsSize.Width - w != 0)
                _partEffect.ScaleX = (actualSize.Width - w) / (boundsSize.Width - w);
            else
                _partEffect.ScaleX = 0;

            double h = NineGrid.Top + NineGrid.Bottom;

            // Same ratio vertically, e.g. image 20, bounds 50, borders 2+2 give 16/46, about
            // 0.348.
            if (boundsSize.Height - h != 0)
                _partEffect.ScaleY = (actualSize.Height - h) / (boundsSize.Height - h);
            else
                _partEffect.ScaleY = 0;

            // The margin is the space the control has beyond the image, e.g. 100 - 40 = 60, and is
            // 0 when the image is wider.
            if (actualSize.Width > boundsSize.Width)
                _partEffect.MarginRight = 0;
            else
                _partEffect.MarginRight = boundsSize.Width - actualSize.Width;

            if (actualSize.Height > boundsSize.Height)
                _partEffect.MarginBottom = 0;
            else
                _partEffect.MarginBottom = boundsSize.Height - actualSize.Height;
        }
        #endregion

        #region Private Members
        private Scale9Effect _partEffect;
        private Image _partImage;
        #endregion
    }
}
