/*
 * Turns one horizontal strip image into a four-state button. Whenever NormalImage or
 * ButtonSizeToContent changes, InitImage sizes the control from the strip, cuts it into four
 * equal-width crops stored in SourceArray, and shows the first crop through the read-only Source
 * property. Setting StepCount then picks which crop Source shows. SourceArray is created by the
 * instance constructor and shared by InitImage and the StepCount callback, so crops exist only
 * after a NormalImage has been set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.ComponentModel;
using WPFCtl.Simple;

namespace Soft.Controls.Wpf
{
    /// <summary>
    /// 轻按钮
    /// 支持分解图片4等份，分别为normal,mouseover,disabled,pressdown
    /// </summary>
    [TemplatePart(Name = "PART_NormalImage", Type = typeof(NineGridImage))]
    public class XButtonEx : Button
    {
        /// <summary>
        /// Holds the four crops in strip order; entries stay null until InitImage runs.
        /// </summary>
        private readonly ImageSource[] SourceArray;
        #region Dependency Property
        /// <summary>
        /// 按纽正常状态下的背影
        /// </summary>
        public static readonly DependencyProperty NormalImageProperty = DependencyProperty.Register("NormalImage", typeof(ImageSource), typeof(XButtonEx), new PropertyMetadata(new PropertyChangedCallback(NormalImagePropertyChanged)));
        public ImageSource NormalImage
        {
            get { return (ImageSource)GetValue(NormalImageProperty); }
            set { SetValue(NormalImageProperty, value); }
        }
        /// <summary>
        /// Has no change callback, so changing it does not rerun InitImage.
        /// </summary>
        public static readonly DependencyProperty NineGridProperty = DependencyProperty.Register("NineGrid", typeof(Thickness), typeof(XButtonEx), new PropertyMetadata(new Thickness(), null));
        [Category("Common Properties")]
        public Thickness NineGrid
        {
            get { return (Thickness)GetValue(NineGridProperty); }
            set { SetValue(NineGridProperty, value); }
        }
        /// <summary>
        /// 设置控件大小根据图片内容调整大小,0无,1宽度,2高度,3宽度和高度
        /// </summary>
        public static readonly DependencyProperty ButtonSizeToContentProperty = DependencyProperty.Register("ButtonSizeToContent", typeof(ButtonSizeToContent), typeof(XButtonEx), new PropertyMetadata(ButtonSizeToContent.WidthAndHeight, new PropertyChangedCallback(NineGridSizeStatePropertyChanged)));
        /// <summary>
        /// Defaults to WidthAndHeight; a change reruns InitImage, which does nothing while
        /// NormalImage is null, so the mode takes effect once an image is set.
        /// </summary>
        public ButtonSizeToContent ButtonSizeToContent
        {
            get { return (ButtonSizeToContent)GetValue(ButtonSizeToContentProperty); }
            set { SetValue(ButtonSizeToContentProperty, value); }
        }

        /// <summary>
        /// 显示按扭图片
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(ImageSource), typeof(XButtonEx), null);
        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            private set { SetValue(SourceProperty, value); }
        }
        /// <summary>
        /// Used directly as an index into SourceArray: values outside 0 to 3 throw
        /// IndexOutOfRangeException, and before any image is set Source becomes null. The default 0
        /// raises no change, so the first frame comes from InitImage instead.
        /// </summary>
        public static readonly DependencyProperty StepCountProperty = DependencyProperty.Register("StepCount", typeof(int), typeof(XButtonEx), new PropertyMetadata(new PropertyChangedCallback(SetCountPropertyChanged)));
        public int StepCount
        {
            get { return (int)GetValue(StepCountProperty); }
            set { SetValue(StepCountProperty, value); }
        }
        #endregion

        #region Static
        /// <summary>
        /// Makes the control look up a theme style keyed by XButtonEx instead of the Button style.
        /// </summary>
        static XButtonEx()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(XButtonEx), new FrameworkPropertyMetadata(typeof(XButtonEx)));
        }

        private static void NormalImagePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XButtonEx xbutton = d as XButtonEx;
            if (xbutton != null)
            {
                xbutton.InitImage();
            }
        }
        private static void NineGridSizeStatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XButtonEx xbutton = d as XButtonEx;
            if (xbutton != null)
            {
                xbutton.InitImage();
            }
        }
        private static void SetCountPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XButtonEx xbutton = d as XButtonEx;
            if (xbutton != null)
            {
                xbutton.Source = xbutton.SourceArray[xbutton.StepCount];
            }
        }
        #endregion
        #region Initialize
        /// <summary>
        /// 初始化将图片重新组合为4份,同时调整大小
        /// </summary>
        private void InitImage()
        {
            // A null image leaves size, crops and Source untouched, so clearing NormalImage keeps
            // the last frames.
            if (this.NormalImage != null)
            {
                // One frame is the image's device-independent Width divided by four; for a 400 by
                // 50 image WidthAndHeight gives Width 100 and Height 50. NaN hands a dimension
                // back to automatic layout, and None only sets one-frame minimums.
                switch (this.ButtonSizeToContent)
                {
                    case ButtonSizeToContent.None:
                        this.Width = double.NaN;
                        this.Height = double.NaN;
                        this.MinWidth = this.NormalImage.Width / 4;
                        this.MinHeight = this.NormalImage.Height;
                        break;
                    case ButtonSizeToContent.Width:
                        this.Width = this.NormalImage.Width / 4;
                        this.Height = double.NaN;
                        break;
                    case ButtonSizeToContent.Height:
                        this.Width = double.NaN;
                        this.Height = this.NormalImage.Height;
                        break;
                    case ButtonSizeToContent.WidthAndHeight:
                        this.Width = this.NormalImage.Width / 4;
                        this.Height = this.NormalImage.Height;
                        break;
                    default:
                        break;
                }

                for (int i = 0; i < 4; i++)
                {
                    // Reloads the bitmap from the image's string form as a URI, so NormalImage
                    // must be a source whose ToString yields a loadable address.
                    BitmapSource frame = BitmapFrame.Create(new Uri(NormalImage.ToString(), UriKind.RelativeOrAbsolute));
                    // Crops are in pixels with integer division: a 402-pixel-wide strip gives
                    // offsets 0, 100, 201 and 301, each 100 pixels wide and full height.
                    SourceArray[i] = new CroppedBitmap(frame, new Int32Rect(frame.PixelWidth * i / 4, 0, frame.PixelWidth / 4, frame.PixelHeight));
                }
                // Shows the first frame whatever StepCount currently holds.
                this.Source = this.SourceArray[0];
            }
        }

        public XButtonEx()
        {
            // Created here, before any property callback can read or write it.
            SourceArray = new ImageSource[4];
        }
        #endregion

    }
}
