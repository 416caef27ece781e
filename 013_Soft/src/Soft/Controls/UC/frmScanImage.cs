/*
 * Shows one image at a time in a borderless 960x540 form, taken from either a list of Image
 * objects or a list of file paths, and lets the user step through them with wrap-around, zoom with
 * the mouse wheel, drag a zoomed image, switch to full screen and save the current image as BMP or
 * JPEG. Load fixes imageCount and shows the starting index; ShowImage works out a fit size
 * (baseWidth/baseHeight), sizes and centers the picture box and resets scale to 100. Wheel zoom,
 * ApplyScale and AdjustPosition then resize and shift the box relative to that fit size, while the
 * drag handler clamps it so an enlarged image keeps covering the form. The isFullScreen flag is
 * shared by ShowImage and ApplyScale, which stretch the fit size by the ratio of the primary
 * screen to 960x540. The toolbar buttons and the percent label appear while the pointer is over
 * the form and hide once it leaves.
 */
namespace Soft.Controls.UC
{
    using Soft.Controls.UC.Properties;
    using Soft.Utils;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Text;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class frmScanImage : Form
    {
        /// <summary>
        /// Width of the area that images are fitted into at 100%; also the windowed client width
        /// set in InitializeComponent.
        /// </summary>
        private const int TYPE_SURFACE_WIDTH = 960;
        private const int TYPE_SURFACE_HEIGHT = 540;
        private string imageName;
        private string cameraName;
        private string videoName;
        /// <summary>
        /// When true, images come from imagePathList and are loaded from disk each time one is
        /// shown; when false, they come from imageList.
        /// </summary>
        private bool bDragImageFromPath;
        private List<string> imagePathList;
        private List<Image> imageList;
        /// <summary>
        /// Zero-based index of the image on display; it is set by the constructors and used as
        /// given on Load.
        /// </summary>
        private int currentIndex;
        /// <summary>
        /// Taken once on Load from whichever list is in use, so later changes to the lists do not
        /// change how many images can be browsed.
        /// </summary>
        private int imageCount;
        private bool detailsVisible;
        /// <summary>
        /// Size of the image at 100% in windowed mode, before any zoom; zoom and full-screen sizes
        /// are all derived from baseWidth and baseHeight.
        /// </summary>
        private int baseWidth;
        private int baseHeight;
        /// <summary>
        /// Zoom in percent, between 10 and 600 in steps of 10; ShowImage resets it to 100.
        /// </summary>
        private int scale;
        /// <summary>
        /// Direction of the last wheel step, which AdjustPosition reads to decide whether to move
        /// the box up-left or down-right.
        /// </summary>
        private bool zoomingIn;
        private bool isDragging;
        /// <summary>
        /// Pointer position inside the picture box at mouse-down, in the box's own coordinates.
        /// </summary>
        private Point dragStart;
        /// <summary>
        /// Form position saved before going full screen, restored when leaving it.
        /// </summary>
        private Point normalLocation;
        private bool isFullScreen;
        private IContainer components;
        private PictureBox imageViewer;
        private ToolTip toolTip;
        private SaveFileDialog saveFileDialog;
        private Label perText;
        private SkinButton btnPrevious;
        private SkinButton btnOriginalSize;
        private SkinButton btnNext;
        private SkinButton btnFullScreen;
        private SkinButton btnSave;
        private SkinButton btnClose;
        private Label lblImageSize;
        private Label lblCamera;
        private Label txtShotTime;
        private Label txtVideo;
        private Label txtSize;
        private Label lblSequence;

        /// <summary>
        /// All other constructors chain here, so the lists exist, scale starts at 100 and the wheel
        /// handler is attached to the form before any images are added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public frmScanImage()
        {
            this.imagePathList = new List<string>();
            this.imageList = new List<Image>();
            this.scale = 100;
            this.normalLocation = new Point(0, 0);
            this.InitializeComponent();
            this.MouseWheel += new MouseEventHandler(this.frmScanImage_MouseWheel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public frmScanImage(Image imageList) : this()
        {
            this.imageList.Add(imageList);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public frmScanImage(List<Image> imageList) : this()
        {
            this.imageList.AddRange(imageList);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public frmScanImage(List<Image> imageList, int showNum) : this(imageList)
        {
            this.currentIndex = showNum;
        }

        /// <summary>
        /// The path list is copied and isImagePath picks path mode; showNum is the zero-based index
        /// shown first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public frmScanImage(List<string> ImagePathList, int showNum, bool isImagePath) : this()
        {
            this.imagePathList.AddRange(ImagePathList);
            this.currentIndex = showNum;
            this.bDragImageFromPath = isImagePath;
        }

        /// <summary>
        /// ImageName, CameraName and VideoName are shown only if DetailsVidable is true when the
        /// form loads, so all of them must be set before Show.
        /// </summary>
        public string ImageName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.imageName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.imageName = value;
            }
        }

        public string CameraName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.cameraName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.cameraName = value;
            }
        }

        public string VideoName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.videoName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.videoName = value;
            }
        }

        /// <summary>
        /// The setter replaces the list reference, but imageCount is fixed at Load, so a list
        /// assigned after loading is browsed with the old count.
        /// </summary>
        public List<Image> ImageList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.imageList;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.imageList = value;
            }
        }

        /// <summary>
        /// Runs once when the form loads; it decides the image count, fills the optional detail
        /// labels and shows the starting image.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void frmScanImage_Load(object sender, EventArgs e)
        {
            if (this.bDragImageFromPath)
            {
                this.imageCount = this.imagePathList.Count;
            }
            else
            {
                this.imageCount = this.imageList.Count;
            }
            // The detail labels start hidden in InitializeComponent, so they appear only when
            // DetailsVidable was set to true before loading.
            if (this.detailsVisible)
            {
                this.SetDetailsVisible(this.detailsVisible);
                // The values go in this order: imageName into txtSize, cameraName into txtVideo
                // and videoName into txtShotTime.
                this.txtSize.Text = this.imageName;
                this.txtVideo.Text = this.cameraName;
                this.txtShotTime.Text = this.videoName;
            }
            this.ShowImage(this.currentIndex);
            this.UpdateScaleText();
            // These three buttons start with empty tooltips; btnFullScreen gets its text each time
            // it is clicked.
            this.toolTip.SetToolTip(this.btnOriginalSize, "");
            this.toolTip.SetToolTip(this.btnFullScreen, "");
            this.toolTip.SetToolTip(this.btnSave, "");
        }

        public bool DetailsVidable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.detailsVisible;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.detailsVisible = value;
            }
        }

        /// <summary>
        /// Shows or hides the three caption labels and their three value labels together.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetDetailsVisible(bool b)
        {
            this.lblImageSize.Visible = b;
            this.lblCamera.Visible = b;
            this.lblSequence.Visible = b;
            this.txtSize.Visible = b;
            this.txtVideo.Visible = b;
            this.txtShotTime.Visible = b;
        }

        /// <summary>
        /// Gives both arrows the same one-based position text, so index 0 of 5 images shows "1/5".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateNavigationToolTips()
        {
            string str = string.Format("{0}/{1}", (this.currentIndex + 1).ToString(), this.imageCount.ToString());
            this.toolTip.SetToolTip(this.btnPrevious, str);
            this.toolTip.SetToolTip(this.btnNext, str);
        }

        /// <summary>
        /// Fits the chosen image, sizes and centers the picture box for the current mode, and
        /// resets zoom to 100; callers run UpdateScaleText afterwards because this method does not
        /// update the label.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowImage(int imageIndex)
        {
            // With no images, nothing is shown and scale and the tooltips keep their values.
            if (this.imageCount <= 0)
            {
                return;
            }
            Image image;
            if (this.bDragImageFromPath)
            {
                // In path mode the file is read again on every show, including Previous, Next and
                // the original-size button.
                image = PicUtil.GetImage(this.imagePathList[imageIndex]);
            }
            else
            {
                image = this.imageList[imageIndex];
            }
            // If the image is null, the method returns early, leaving the previous image and its
            // size on screen.
            if (image == null)
            {
                return;
            }
            // Only images larger than the 960x540 window are shrunk to fit. Smaller images are
            // shown at their pixel size and never enlarged.
            if ((image.Width > TYPE_SURFACE_WIDTH) || (image.Height > TYPE_SURFACE_HEIGHT))
            {
                // Compares aspect ratios by cross-multiplying, which avoids integer division. If
                // the image is relatively taller than the window, height is the limiting side. For
                // example, a 1920x1080 image in a 960x540 form gives 960x540.
                if ((image.Height * TYPE_SURFACE_WIDTH) >= (TYPE_SURFACE_HEIGHT * image.Width))
                {
                    this.baseHeight = TYPE_SURFACE_HEIGHT;
                    this.baseWidth = (image.Width * TYPE_SURFACE_HEIGHT) / image.Height;
                }
                else
                {
                    this.baseWidth = TYPE_SURFACE_WIDTH;
                    this.baseHeight = (image.Height * TYPE_SURFACE_WIDTH) / image.Width;
                }
            }
            else
            {
                this.baseWidth = image.Width;
                this.baseHeight = image.Height;
            }
            // In full screen the fit size is stretched by screen/960 and screen/540; for example,
            // a 960x540 fit on a 1920x1080 screen becomes 1920x1080.
            if (this.isFullScreen)
            {
                this.imageViewer.Width = (Screen.PrimaryScreen.Bounds.Width * this.baseWidth) / 960;
                this.imageViewer.Height = (Screen.PrimaryScreen.Bounds.Height * this.baseHeight) / 540;
            }
            else
            {
                this.imageViewer.Width = this.baseWidth;
                this.imageViewer.Height = this.baseHeight;
            }
            this.imageViewer.Image = image;
            // Centers the box in the form; if the box is larger than the form, the offsets are
            // negative and the image overflows evenly on both sides.
            this.imageViewer.Top = (this.Height - this.imageViewer.Height) / 2;
            this.imageViewer.Left = (this.Width - this.imageViewer.Width) / 2;
            this.scale = 100;
            this.UpdateNavigationToolTips();
        }

        /// <summary>
        /// Each wheel notch moves zoom by 10 percent regardless of the size of Delta; steps that
        /// would go below 10 or above 600 are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void frmScanImage_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta < 0)
            {
                if (this.scale <= 10)
                {
                    return;
                }
                this.scale -= 10;
                this.zoomingIn = false;
            }
            else
            {
                if (this.scale >= 600)
                {
                    return;
                }
                this.scale += 10;
                this.zoomingIn = true;
            }
            this.ApplyScale(this.scale);
            this.UpdateScaleText();
        }

        /// <summary>
        /// Sizes the box to the fit size (stretched for full screen) times scaleTemp percent; for
        /// example, baseWidth 960 at 150 gives 1440. It passes the unscaled size to AdjustPosition
        /// so the shift matches one 10 percent step.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyScale(int scaleTemp)
        {
            int num;
            int num2;
            if (this.isFullScreen)
            {
                Rectangle bounds = Screen.PrimaryScreen.Bounds;
                num = (bounds.Width * this.baseWidth) / 960;
                num2 = (Screen.PrimaryScreen.Bounds.Height * this.baseHeight) / 540;
            }
            else
            {
                num = this.baseWidth;
                num2 = this.baseHeight;
            }
            this.imageViewer.Width = (num * scaleTemp) / 100;
            this.imageViewer.Height = (num2 * scaleTemp) / 100;
            this.AdjustPosition(num, num2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateScaleText()
        {
            this.perText.Text = string.Format("{0}%", this.scale.ToString());
        }

        /// <summary>
        /// Moves the box by half of the 10 percent size change so it grows or shrinks around its
        /// center; for example, a 960x540 base moves 48 left and 27 up when zooming in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AdjustPosition(int screenW, int screenH)
        {
            if (this.zoomingIn)
            {
                this.imageViewer.Left += -Math.Abs(((screenW * 10) / 100) / 2);
                this.imageViewer.Top += -Math.Abs(((screenH * 10) / 100) / 2);
            }
            else
            {
                int left = this.imageViewer.Left + Math.Abs(((screenW * 10) / 100) / 2);
                int top = this.imageViewer.Top + Math.Abs(((screenH * 10) / 100) / 2);
                int num3 = this.imageViewer.Height + top;
                int num4 = this.imageViewer.Width + left;
                // A box as wide as the form or wider must not start right of the form's left edge.
                if ((left > 0) && (this.imageViewer.Width >= this.Width))
                {
                    left = 0;
                }
                if ((top > 0) && (this.imageViewer.Height >= this.Height))
                {
                    top = 0;
                }
                // If the box's bottom edge would rise above the form's bottom, the box is aligned
                // to the bottom instead.
                if ((num3 < this.Height) && (this.imageViewer.Height >= this.Height))
                {
                    top = this.Height - this.imageViewer.Height;
                }
                if ((num4 < this.Width) && (this.imageViewer.Width >= this.Width))
                {
                    left = this.Width - this.imageViewer.Width;
                }
                this.imageViewer.Left = left;
                this.imageViewer.Top = top;
            }
        }

        /// <summary>
        /// Wired to the picture box, so e is relative to the box; adding e minus dragStart to the
        /// current position keeps the grabbed point under the pointer. Dragging is allowed only
        /// above 100 percent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void imageViewer_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isDragging && (this.scale > 100))
            {
                // An axis is moved only while the box overflows it (its top or left is at or above
                // the form's edge), so an image smaller than the form on that axis stays put.
                if (this.imageViewer.Top <= 0)
                {
                    int num = (this.imageViewer.Top + e.Y) - this.dragStart.Y;
                    int num2 = num + this.imageViewer.Height;
                    // Stops the top edge from being dragged below the form's top, and the bottom
                    // edge from being dragged above the form's bottom.
                    if (num > 0)
                    {
                        this.imageViewer.Top = 0;
                    }
                    else if ((num2 - this.Height) < 0)
                    {
                        this.imageViewer.Top = this.Height - this.imageViewer.Height;
                    }
                    else
                    {
                        this.imageViewer.Top = num;
                    }
                }
                if (this.imageViewer.Left <= 0)
                {
                    int num3 = (this.imageViewer.Left + e.X) - this.dragStart.X;
                    int num4 = num3 + this.imageViewer.Width;
                    if (num3 > 0)
                    {
                        this.imageViewer.Left = 0;
                    }
                    else if ((num4 - this.Width) < 0)
                    {
                        this.imageViewer.Left = this.Width - this.imageViewer.Width;
                    }
                    else
                    {
                        this.imageViewer.Left = num3;
                    }
                }
            }
        }

        /// <summary>
        /// Wired to the picture box's MouseDown, not the form's; it starts a drag for any mouse
        /// button.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void frmScanImage_MouseDown(object sender, MouseEventArgs e)
        {
            this.isDragging = true;
            this.dragStart = new Point(e.X, e.Y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void frmScanImage_MouseUp(object sender, MouseEventArgs e)
        {
            this.isDragging = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Does nothing with fewer than two images; stepping back from index 0 wraps to the last
        /// image.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            if (this.imageCount >= 2)
            {
                if (--this.currentIndex < 0)
                {
                    this.currentIndex = this.imageCount - 1;
                }
                this.ShowImage(this.currentIndex);
                this.UpdateScaleText();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (this.imageCount >= 2)
            {
                // Wraps forward with modulo; with 3 images, index 2 becomes 3 % 3 = 0.
                this.currentIndex = ++this.currentIndex % this.imageCount;
                this.ShowImage(this.currentIndex);
                this.UpdateScaleText();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnOriginalSize_Click(object sender, EventArgs e)
        {
            this.ShowImage(this.currentIndex);
            this.UpdateScaleText();
        }

        /// <summary>
        /// The toggle direction is chosen by comparing the form's width with the screen's width,
        /// while isFullScreen only records the new state for ShowImage and ApplyScale.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnFullScreen_Click(object sender, EventArgs e)
        {
            this.isFullScreen = !this.isFullScreen;
            Point point = new Point(0, 0);
            int width = this.imageViewer.Width;
            int height = this.imageViewer.Height;
            if (this.Width < Screen.PrimaryScreen.Bounds.Width)
            {
                // Scales the box's size and position by screen size over form size; a 960x540 form
                // on a 1920x1080 screen doubles both.
                this.imageViewer.Width = (this.imageViewer.Width * Screen.PrimaryScreen.Bounds.Width) / this.Width;
                this.imageViewer.Height = (this.imageViewer.Height * Screen.PrimaryScreen.Bounds.Height) / this.Height;
                point.X = (this.imageViewer.Location.X * this.imageViewer.Width) / width;
                point.Y = (this.imageViewer.Location.Y * this.imageViewer.Height) / height;
                this.normalLocation = base.Location;
                base.Location = new Point(0, 0);
                this.Width = Screen.PrimaryScreen.Bounds.Width;
                this.Height = Screen.PrimaryScreen.Bounds.Height;
            }
            else
            {
                // Reads the position before resizing the form back to 960x540, then rescales size
                // and position by form size over screen size.
                int x = this.imageViewer.Location.X;
                int y = this.imageViewer.Location.Y;
                base.Location = this.normalLocation;
                this.Width = 960;
                this.Height = 540;
                this.imageViewer.Width = (this.imageViewer.Width * this.Width) / Screen.PrimaryScreen.Bounds.Width;
                this.imageViewer.Height = (this.imageViewer.Height * this.Height) / Screen.PrimaryScreen.Bounds.Height;
                point.X = (x * this.imageViewer.Width) / width;
                point.Y = (y * this.imageViewer.Height) / height;
            }
            this.imageViewer.Location = point;
            if (this.isFullScreen)
            {
                this.toolTip.SetToolTip(this.btnFullScreen, "Exit De-interlacing screen");
            }
            else
            {
                this.toolTip.SetToolTip(this.btnFullScreen, "De-interlacing screen");
            }
        }

        /// <summary>
        /// Saves the image currently in the picture box; the default name is the zero-based index
        /// and the default filter is BMP.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = this.currentIndex.ToString();
            dialog.Filter = "Bmp Files(*.bmp)|*.bmp|Jpeg Files(*.jpg)|*.jpg|All Files(*.*)|*.*";
            dialog.FilterIndex = 1;
            dialog.RestoreDirectory = true;
            dialog.AddExtension = true;
            if (DialogResult.OK == dialog.ShowDialog())
            {
                try
                {
                    string filename = dialog.FileName;
                    string strFilterExtension = this.GetFilterExtension(dialog.Filter, dialog.FilterIndex);
                    // The "All Files" choice gives ".*", which becomes an empty extension, so
                    // nothing is appended and the file is written as BMP.
                    if (strFilterExtension.Equals(".*"))
                    {
                        strFilterExtension = "";
                    }
                    // Appends the filter's extension only when the name does not already end with
                    // it, so "3" becomes "3.jpg" while "3.jpg" stays as it is.
                    if (!dialog.FileName.EndsWith(strFilterExtension))
                    {
                        filename = string.Format("{0}{1}", dialog.FileName, strFilterExtension);
                    }
                    // Only ".jpg" selects JPEG encoding; every other choice is written as BMP
                    // whatever the file name says.
                    if (strFilterExtension.Equals(".jpg"))
                    {
                        this.imageViewer.Image.Save(filename, ImageFormat.Jpeg);
                    }
                    else
                    {
                        this.imageViewer.Image.Save(filename, ImageFormat.Bmp);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message);
                }
            }
        }

        /// <summary>
        /// Turns a one-based FilterIndex into the extension of that entry's pattern; for index 2 of
        /// the BMP/JPEG/All filter, it picks "*.jpg" and returns ".jpg".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetFilterExtension(string filter, int index)
        {
            // FilterIndex is one-based, so it is made zero-based here; 0 or a negative value
            // returns an empty string.
            index--;
            if (index < 0)
            {
                return "";
            }
            // A filter alternates description and pattern, so the odd-positioned parts after
            // splitting on '|' are the patterns.
            string[] strArray = filter.Split(new char[] { '|' });
            string[] strArray2 = new string[strArray.Length / 2];
            int num = 0;
            for (int i = 0; i < strArray.Length; i++)
            {
                if ((strArray[i].Length >= 1) && ((i % 2) == 1))
                {
                    strArray2[num] = strArray[i];
                    num++;
                }
            }
            string str = "";
            // An index beyond the number of patterns gives an empty string, which btnSave_Click
            // treats as BMP with no extension added.
            if (strArray2.Length > index)
            {
                str = strArray2[index];
                str = Path.GetExtension(str);
            }
            return str;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void frmScanImage_MouseEnter(object sender, EventArgs e)
        {
            this.SetToolbarVisible(true);
        }

        /// <summary>
        /// The form's MouseLeave also fires when the pointer moves onto a child control such as the
        /// picture box, so the toolbar hides only if the pointer has left the form's screen
        /// rectangle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void frmScanImage_MouseLeave(object sender, EventArgs e)
        {
            if (!this.IsMouseInside())
            {
                this.SetToolbarVisible(false);
            }
        }

        /// <summary>
        /// Shows or hides all six toolbar buttons and the zoom percent label as one group.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetToolbarVisible(bool b)
        {
            this.btnClose.Visible = b;
            this.btnPrevious.Visible = b;
            this.btnNext.Visible = b;
            this.btnOriginalSize.Visible = b;
            this.btnFullScreen.Visible = b;
            this.btnSave.Visible = b;
            this.perText.Visible = b;
        }

        /// <summary>
        /// Compares the pointer's screen position with the form's location and size using strict
        /// comparisons, so a pointer exactly on the outer edge counts as outside.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsMouseInside()
        {
            Point mousePosition = Control.MousePosition;
            if ((mousePosition.X > base.Location.X) && (mousePosition.X < (base.Location.X + this.Width)))
            {
                Point point2 = Control.MousePosition;
                if ((point2.Y > base.Location.Y) && (point2.Y < (base.Location.Y + this.Height)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The picture box covers the form, so its enter and leave events drive the toolbar in the
        /// same way as the form's own events.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            this.SetToolbarVisible(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            if (!this.IsMouseInside())
            {
                this.SetToolbarVisible(false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new Container();
            StringFormat format = new StringFormat();
            StringFormat format2 = new StringFormat();
            StringFormat format3 = new StringFormat();
            StringFormat format4 = new StringFormat();
            StringFormat format5 = new StringFormat();
            StringFormat format6 = new StringFormat();
            this.toolTip = new ToolTip(this.components);
            this.saveFileDialog = new SaveFileDialog();
            this.perText = new Label();
            this.imageViewer = new PictureBox();
            this.lblImageSize = new Label();
            this.lblCamera = new Label();
            this.lblSequence = new Label();
            this.txtSize = new Label();
            this.txtVideo = new Label();
            this.txtShotTime = new Label();
            this.btnClose = new SkinButton();
            this.btnPrevious = new SkinButton();
            this.btnNext = new SkinButton();
            this.btnOriginalSize = new SkinButton();
            this.btnSave = new SkinButton();
            this.btnFullScreen = new SkinButton();
            ((ISupportInitialize)this.imageViewer).BeginInit();
            ((ISupportInitialize)this.btnClose).BeginInit();
            ((ISupportInitialize)this.btnPrevious).BeginInit();
            ((ISupportInitialize)this.btnNext).BeginInit();
            ((ISupportInitialize)this.btnOriginalSize).BeginInit();
            ((ISupportInitialize)this.btnSave).BeginInit();
            ((ISupportInitialize)this.btnFullScreen).BeginInit();
            base.SuspendLayout();
            this.perText.Anchor = AnchorStyles.None;
            this.perText.AutoSize = true;
            this.perText.BackColor = Color.Transparent;
            this.perText.Font = new Font("微软雅黑", 11f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.perText.ForeColor = Color.White;
            this.perText.Location = new Point(440, 0xf7);
            this.perText.Name = "perText";
            this.perText.Size = new Size(0, 15);
            this.perText.TabIndex = 6;
            this.imageViewer.Anchor = AnchorStyles.None;
            this.imageViewer.BackgroundImageLayout = ImageLayout.Zoom;
            this.imageViewer.Location = new Point(0, 0);
            this.imageViewer.Margin = new Padding(0);
            this.imageViewer.Name = "imageViewer";
            this.imageViewer.Size = new Size(960, 540);
            this.imageViewer.SizeMode = PictureBoxSizeMode.Zoom;
            this.imageViewer.TabIndex = 11;
            this.imageViewer.TabStop = false;
            this.imageViewer.MouseDown += new MouseEventHandler(this.frmScanImage_MouseDown);
            this.imageViewer.MouseEnter += new EventHandler(this.pictureBox1_MouseEnter);
            this.imageViewer.MouseLeave += new EventHandler(this.pictureBox1_MouseLeave);
            this.imageViewer.MouseMove += new MouseEventHandler(this.imageViewer_MouseMove);
            this.imageViewer.MouseUp += new MouseEventHandler(this.frmScanImage_MouseUp);
            this.lblImageSize.AutoSize = true;
            this.lblImageSize.BackColor = Color.Transparent;
            this.lblImageSize.Font = new Font("微软雅黑", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.lblImageSize.ForeColor = Color.White;
            this.lblImageSize.Location = new Point(0x17, 11);
            this.lblImageSize.Name = "label4";
            this.lblImageSize.Size = new Size(0x54, 20);
            this.lblImageSize.TabIndex = 12;
            this.lblImageSize.Text = "Image Size";
            this.lblImageSize.Visible = false;
            this.lblCamera.AutoSize = true;
            this.lblCamera.BackColor = Color.Transparent;
            this.lblCamera.Font = new Font("微软雅黑", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.lblCamera.ForeColor = Color.White;
            this.lblCamera.Location = new Point(0x16e, 11);
            this.lblCamera.Name = "label5";
            this.lblCamera.Size = new Size(0x45, 20);
            this.lblCamera.TabIndex = 12;
            this.lblCamera.Text = "Camera";
            this.lblCamera.Visible = false;
            this.lblSequence.AutoSize = true;
            this.lblSequence.BackColor = Color.Transparent;
            this.lblSequence.Font = new Font("微软雅黑", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.lblSequence.ForeColor = Color.White;
            this.lblSequence.Location = new Point(640, 11);
            this.lblSequence.Name = "label7";
            this.lblSequence.Size = new Size(0x54, 20);
            this.lblSequence.TabIndex = 12;
            this.lblSequence.Text = "Sequence:";
            this.lblSequence.Visible = false;
            this.txtSize.AutoSize = true;
            this.txtSize.BackColor = Color.Transparent;
            this.txtSize.Font = new Font("微软雅黑", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.txtSize.ForeColor = Color.White;
            this.txtSize.Location = new Point(0x6a, 11);
            this.txtSize.Name = "txtSize";
            this.txtSize.Size = new Size(0, 20);
            this.txtSize.TabIndex = 13;
            this.txtSize.Visible = false;
            this.txtVideo.AutoSize = true;
            this.txtVideo.BackColor = Color.Transparent;
            this.txtVideo.Font = new Font("微软雅黑", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.txtVideo.ForeColor = Color.White;
            this.txtVideo.Location = new Point(0x1b1, 11);
            this.txtVideo.Name = "txtVideo";
            this.txtVideo.Size = new Size(0, 20);
            this.txtVideo.TabIndex = 13;
            this.txtVideo.Visible = false;
            this.txtShotTime.AutoSize = true;
            this.txtShotTime.BackColor = Color.Transparent;
            this.txtShotTime.Font = new Font("微软雅黑", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.txtShotTime.ForeColor = Color.White;
            this.txtShotTime.Location = new Point(0x2d3, 11);
            this.txtShotTime.Name = "txtShotTime";
            this.txtShotTime.Size = new Size(0, 20);
            this.txtShotTime.TabIndex = 13;
            this.txtShotTime.Visible = false;
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.BackColor = Color.Transparent;
            this.btnClose.Caption = "";
            this.btnClose.DialogResult = DialogResult.None;
            this.btnClose.Disable = Resources.close_disable;
            this.btnClose.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btnClose.ForeColor = SystemColors.ControlText;
            this.btnClose.Hover = Resources.close_hover;
            this.btnClose.Image = Resources.close_normal;
            this.btnClose.Location = new Point(0x3a1, 6);
            this.btnClose.Name = "skinButton1";
            this.btnClose.Normal = Resources.close_normal;
            this.btnClose.PressButton = false;
            this.btnClose.Pressed = Resources.close_pressed;
            this.btnClose.PressedFlag = false;
            this.btnClose.Size = new Size(0x1a, 0x1a);
            this.btnClose.SizeMode = PictureBoxSizeMode.StretchImage;
            this.btnClose.TabIndex = 10;
            this.btnClose.TabStop = false;
            format.Alignment = StringAlignment.Center;
            format.HotkeyPrefix = HotkeyPrefix.None;
            format.LineAlignment = StringAlignment.Center;
            format.Trimming = StringTrimming.Character;
            this.btnClose.TextAlignment = format;
            this.btnClose.TextColor = SystemColors.ControlText;
            this.btnClose.TextFont = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.btnPrevious.Anchor = AnchorStyles.Left;
            this.btnPrevious.BackColor = Color.Transparent;
            this.btnPrevious.Caption = "";
            this.btnPrevious.DialogResult = DialogResult.None;
            this.btnPrevious.Disable = null;
            this.btnPrevious.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btnPrevious.ForeColor = SystemColors.ControlText;
            this.btnPrevious.Hover = Resources.lastImage_pressed;
            this.btnPrevious.Image = Resources.lastImage_normal;
            this.btnPrevious.Location = new Point(12, 0xf7);
            this.btnPrevious.Name = "skinButton2";
            this.btnPrevious.Normal = Resources.lastImage_normal;
            this.btnPrevious.PressButton = false;
            this.btnPrevious.Pressed = Resources.lastImage_pressed;
            this.btnPrevious.PressedFlag = false;
            this.btnPrevious.Size = new Size(40, 40);
            this.btnPrevious.TabIndex = 10;
            this.btnPrevious.TabStop = false;
            format2.Alignment = StringAlignment.Center;
            format2.HotkeyPrefix = HotkeyPrefix.None;
            format2.LineAlignment = StringAlignment.Center;
            format2.Trimming = StringTrimming.Character;
            this.btnPrevious.TextAlignment = format2;
            this.btnPrevious.TextColor = SystemColors.ControlText;
            this.btnPrevious.TextFont = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            this.btnNext.Anchor = AnchorStyles.Right;
            this.btnNext.BackColor = Color.Transparent;
            this.btnNext.Caption = "";
            this.btnNext.DialogResult = DialogResult.None;
            this.btnNext.Disable = null;
            this.btnNext.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btnNext.ForeColor = SystemColors.ControlText;
            this.btnNext.Hover = Resources.nextImage_hover;
            this.btnNext.Image = Resources.nextImage_normal;
            this.btnNext.Location = new Point(910, 0xf7);
            this.btnNext.Name = "skinButton3";
            this.btnNext.Normal = Resources.nextImage_normal;
            this.btnNext.PressButton = false;
            this.btnNext.Pressed = Resources.nextImage_hover;
            this.btnNext.PressedFlag = false;
            this.btnNext.Size = new Size(40, 40);
            this.btnNext.TabIndex = 10;
            this.btnNext.TabStop = false;
            format3.Alignment = StringAlignment.Center;
            format3.HotkeyPrefix = HotkeyPrefix.None;
            format3.LineAlignment = StringAlignment.Center;
            format3.Trimming = StringTrimming.Character;
            this.btnNext.TextAlignment = format3;
            this.btnNext.TextColor = SystemColors.ControlText;
            this.btnNext.TextFont = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            this.btnOriginalSize.Anchor = AnchorStyles.Bottom;
            this.btnOriginalSize.BackColor = Color.Transparent;
            this.btnOriginalSize.Caption = "";
            this.btnOriginalSize.DialogResult = DialogResult.None;
            this.btnOriginalSize.Disable = null;
            this.btnOriginalSize.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btnOriginalSize.ForeColor = SystemColors.ControlText;
            this.btnOriginalSize.Hover = Resources.originalSize_pressed;
            this.btnOriginalSize.Image = Resources.originalSize_normal;
            this.btnOriginalSize.Location = new Point(370, 0x1db);
            this.btnOriginalSize.Name = "fullScreen";
            this.btnOriginalSize.Normal = Resources.originalSize_normal;
            this.btnOriginalSize.PressButton = false;
            this.btnOriginalSize.Pressed = Resources.originalSize_pressed;
            this.btnOriginalSize.PressedFlag = false;
            this.btnOriginalSize.Size = new Size(40, 40);
            this.btnOriginalSize.TabIndex = 10;
            this.btnOriginalSize.TabStop = false;
            format4.Alignment = StringAlignment.Center;
            format4.HotkeyPrefix = HotkeyPrefix.None;
            format4.LineAlignment = StringAlignment.Center;
            format4.Trimming = StringTrimming.Character;
            this.btnOriginalSize.TextAlignment = format4;
            this.btnOriginalSize.TextColor = SystemColors.ControlText;
            this.btnOriginalSize.TextFont = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btnOriginalSize.Click += new EventHandler(this.btnOriginalSize_Click);
            this.btnSave.Anchor = AnchorStyles.Bottom;
            this.btnSave.BackColor = Color.Transparent;
            this.btnSave.Caption = "";
            this.btnSave.DialogResult = DialogResult.None;
            this.btnSave.Disable = null;
            this.btnSave.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btnSave.ForeColor = SystemColors.ControlText;
            this.btnSave.Hover = Resources.save_pressed;
            this.btnSave.Image = Resources.save_normal;
            this.btnSave.Location = new Point(0x1e9, 0x1db);
            this.btnSave.Name = "saveImage";
            this.btnSave.Normal = Resources.save_normal;
            this.btnSave.PressButton = false;
            this.btnSave.Pressed = Resources.save_pressed;
            this.btnSave.PressedFlag = false;
            this.btnSave.Size = new Size(40, 40);
            this.btnSave.TabIndex = 10;
            this.btnSave.TabStop = false;
            format5.Alignment = StringAlignment.Center;
            format5.HotkeyPrefix = HotkeyPrefix.None;
            format5.LineAlignment = StringAlignment.Center;
            format5.Trimming = StringTrimming.Character;
            this.btnSave.TextAlignment = format5;
            this.btnSave.TextColor = SystemColors.ControlText;
            this.btnSave.TextFont = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnFullScreen.Anchor = AnchorStyles.Bottom;
            this.btnFullScreen.BackColor = Color.Transparent;
            this.btnFullScreen.Caption = "";
            this.btnFullScreen.DialogResult = DialogResult.None;
            this.btnFullScreen.Disable = null;
            this.btnFullScreen.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btnFullScreen.ForeColor = SystemColors.ControlText;
            this.btnFullScreen.Hover = Resources.fullscreen_pressed;
            this.btnFullScreen.Image = Resources.fullscreen_normal;
            this.btnFullScreen.Location = new Point(0x1b1, 0x1db);
            this.btnFullScreen.Name = "deInterlacing";
            this.btnFullScreen.Normal = Resources.fullscreen_normal;
            this.btnFullScreen.PressButton = false;
            this.btnFullScreen.Pressed = Resources.fullscreen_pressed;
            this.btnFullScreen.PressedFlag = false;
            this.btnFullScreen.Size = new Size(40, 40);
            this.btnFullScreen.TabIndex = 10;
            this.btnFullScreen.TabStop = false;
            format6.Alignment = StringAlignment.Center;
            format6.HotkeyPrefix = HotkeyPrefix.None;
            format6.LineAlignment = StringAlignment.Center;
            format6.Trimming = StringTrimming.Character;
            this.btnFullScreen.TextAlignment = format6;
            this.btnFullScreen.TextColor = SystemColors.ControlText;
            this.btnFullScreen.TextFont = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.btnFullScreen.Click += new EventHandler(this.btnFullScreen_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(45, 0x2d, 0x2d);
            this.BackgroundImageLayout = ImageLayout.Zoom;
            base.ClientSize = new Size(960, 540);
            base.Controls.Add(this.txtVideo);
            base.Controls.Add(this.txtShotTime);
            base.Controls.Add(this.txtSize);
            base.Controls.Add(this.lblSequence);
            base.Controls.Add(this.lblCamera);
            base.Controls.Add(this.lblImageSize);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.btnPrevious);
            base.Controls.Add(this.btnNext);
            base.Controls.Add(this.btnOriginalSize);
            base.Controls.Add(this.btnSave);
            base.Controls.Add(this.btnFullScreen);
            base.Controls.Add(this.perText);
            base.Controls.Add(this.imageViewer);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "frmScanImage";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "frmImageDetails";
            base.Load += new EventHandler(this.frmScanImage_Load);
            base.MouseEnter += new EventHandler(this.frmScanImage_MouseEnter);
            base.MouseLeave += new EventHandler(this.frmScanImage_MouseLeave);
            ((ISupportInitialize)this.imageViewer).EndInit();
            ((ISupportInitialize)this.btnClose).EndInit();
            ((ISupportInitialize)this.btnPrevious).EndInit();
            ((ISupportInitialize)this.btnNext).EndInit();
            ((ISupportInitialize)this.btnOriginalSize).EndInit();
            ((ISupportInitialize)this.btnSave).EndInit();
            ((ISupportInitialize)this.btnFullScreen).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
