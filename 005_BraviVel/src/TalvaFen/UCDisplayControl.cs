/*
 * Hosts an image viewer in which a black panel, dispnl, clips a picture box, dispic, that carries
 * the background image and figures. A backdrop picture box the size of the whole control is shown
 * or hidden through IsShowBackImage. Setting DisplayImage resets dispic to fill the panel, then
 * refits the panel to the image's aspect ratio and centres it. Mouse-wheel zoom grows or shrinks
 * dispic in quarter-panel steps around the cursor, and right-button dragging pans it, with both
 * clamping dispic's position against the panel. Drops of files or strings on either picture box
 * become a string sequence raised through VideoAdded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Soft.Drawings;
using StructuredDataLib;
using Point = System.Drawing.Point;

namespace TalvaFen
{
    ////显示宿主控件
    public class UCDisplayControl : UserControl, IDisplayControl
    {
        /// <summary>
        /// True from a right-button press on dispic until its release; while false, right-drag
        /// moves do not pan.
        /// </summary>
        private bool _isPress;
        /// <summary>
        /// Press position in dispic's own coordinates; because dispic moves under the cursor while
        /// panning, this fixed point keeps the grabbed image point under the pointer.
        /// </summary>
        private Point _oPointClicked;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel dispnl;
        private System.Windows.Forms.PictureBox dispic;
        private System.Windows.Forms.PictureBox picBackColor;

        ////构造函数
        public UCDisplayControl()
        {
            InitializeComponent();

            // This is a static setting, so it turns off cross-thread call checks for every control
            // in the process, not only this one.
            Control.CheckForIllegalCrossThreadCalls = false;
            picBackColor.AllowDrop = true;
            picBackColor.DragEnter += PicBack_DragEnter;
            picBackColor.DragDrop += PicBack_DragDrop;

            // dispic gets the same drop handlers as the backdrop, so drops are accepted whether
            // the backdrop is shown or hidden.
            dispic.AllowDrop = true;
            dispic.MouseDown += dispic_MouseDown;
            dispic.MouseMove += dispic_MouseMove;
            dispic.MouseUp += dispic_MouseUp;
            dispic.Click += PicBack_Click;
            dispic.DragEnter += PicBack_DragEnter;
            dispic.DragDrop += PicBack_DragDrop;
            dispic.MouseWheel += PicBack_MouseWheel;
            dispic.SizeChanged += dispic_SizeChanged;

            // Runs after InitializeComponent, since dispic has to exist before a figure tool can
            // be activated on it.
            ActiveFigure();

            NpLanguage.GetInstance().LanguageChanged += UCDisplayControl_LanguageChanged;
            // Applies the current language once at construction; the handler above covers later
            // changes.
            LanguageChanged();
        }

        private void UCDisplayControl_LanguageChanged(object sender, EventArgs e)
        {
            LanguageChanged();
        }

        private void LanguageChanged()
        {
            // Only the non-Chinese case assigns an image; otherwise the image set in
            // InitializeComponent is left as it is.
            if (!NpLanguage.IsLanguageZh)
                picBackColor.BackgroundImage = global::TalvaFen.Properties.Resources.ImageMarkBG_En; ;
        }

        // 调整绘图大小
        private void dispic_SizeChanged(object sender, EventArgs e)
        {
            // Every figure on dispic is resized against the new size; this also runs on each zoom
            // step, because zooming changes dispic's size.
            foreach (var figure in dispic.GetFigureStruct())
            {
                dispic.GetFigureObject().ResetFigureSize(figure);
            }
        }

        private void dispic_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                _isPress = false;
                Cursor = Cursors.Default;
            }
        }

        private void dispic_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (_isPress)
                {
                    Cursor = Cursors.Hand;
                    // Offsets are measured in dispic coordinates from the press point, so moving
                    // dispic by them keeps the grabbed point under the cursor.
                    int disX = e.X - _oPointClicked.X;
                    int disY = e.Y - _oPointClicked.Y;
                    int newX = dispic.Left + disX;
                    int newY = dispic.Top + disY;

                    // 向右移动
                    if (disX > 0)
                    {
                        // Left and Top stay between 0 and (panel size minus dispic size), but each
                        // is clamped only on the side it is moving toward. Example: with the panel
                        // 541 wide and dispic 812 wide, Left -10 dragged right 30 gives newX 20,
                        // which becomes 0; Left 0 dragged left 300 gives -300, which becomes -271.
                        dispic.Left = Math.Min(newX, 0);
                    }

                    // 向下移动
                    if (disY > 0)
                    {
                        dispic.Top = Math.Min(newY, 0);
                    }

                    // 向左移动
                    if (disX < 0)
                    {
                        int maxBgWidth = dispic.Width - dispnl.Width;
                        dispic.Left = Math.Max(newX, -maxBgWidth);
                    }

                    // 向上移动
                    if (disY < 0)
                    {
                        int maxBgHeight = dispic.Height - dispnl.Height;
                        dispic.Top = Math.Max(newY, -maxBgHeight);
                    }
                }
            }

            // Every move, panning or not, is re-raised as this control's MouseMove with the
            // position converted from dispic to control coordinates.
            Point pt = PointToClient(dispic.PointToScreen(e.Location));
            var ex = new MouseEventArgs(e.Button, e.Clicks, pt.X, pt.Y, e.Delta);
            OnMouseMove(ex);
        }

        private void dispic_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                _isPress = true;
                _oPointClicked = new Point(e.X, e.Y);
                // Focus is taken so that dispic receives the wheel events that drive zoom.
                dispic.Focus();
                Cursor = Cursors.Hand;
            }

            // Unlike MouseMove, the down event is passed on with e unchanged, so its position
            // stays relative to dispic.
            base.OnMouseDown(e);
        }

        private void PicBack_Click(object sender, EventArgs e)
        {
            dispic.Focus();
        }

        private void PicBack_MouseWheel(object sender, MouseEventArgs e)
        {
            // SetDisplayZoom takes points in this control's coordinates, so the dispic-relative
            // wheel position is converted first; a positive Delta zooms in, and zero or negative
            // zooms out.
            SetDisplayZoom(PointToClient(dispic.PointToScreen(e.Location)), e.Delta > 0);
        }

        /// <summary>
        /// Zooms dispic by a quarter of the panel size per step, keeping the image point under pt
        /// in place where the clamps allow. For example, a 541x428 panel gives steps of 135 and 107
        /// pixels.
        /// </summary>
        public void SetDisplayZoom(Point pt, bool big)
        {
            pt = dispic.PointToClient(PointToScreen(pt));
            int deltaX = (int)(dispnl.Width * 0.25f);
            int deltaY = (int)(dispnl.Height * 0.25f);

            // 记录以前的位置
            float oldX = pt.X / (float)dispic.Width;
            // The cursor's position as a fraction of dispic's size, taken before resizing, locates
            // the same image point after the resize.
            float oldY = pt.Y / (float)dispic.Height;

            if (big)
            {
                // Growth stops once dispic is wider than eight panel widths; the check runs before
                // the step is added, so the final width can go one step past that limit.
                if (dispic.Width > dispnl.Width * 8)
                    return;

                dispic.Width = dispic.Width + deltaX;
                dispic.Height = dispic.Height + deltaY;
            }
            else
            {
                int newW = dispic.Width - deltaX;
                int newH = dispic.Height - deltaY;
                // If a shrink would bring either side to the panel size or below, dispic snaps to
                // exactly fill the panel at 0,0 and no repositioning follows.
                if (newW <= dispnl.Width || newH <= dispnl.Height)
                {
                    dispic.Bounds = dispnl.ClientRectangle;
                    return;
                }

                dispic.Width = newW;
                dispic.Height = newH;
            }

            // 使用相同的比率,确保图像大小改变的过程中在第一时间能够完成定位
            int tmpX = (int)(dispic.Width * oldX);
            // Example: dispic 541 wide at Left 0 with the cursor at 270 gives a ratio of 0.499.
            // After growing to 676, tmpX is 337, so Left shifts by -67 and the point stays under
            // the cursor.
            int deltaPlusX = -(tmpX - pt.X);
            dispic.Left += deltaPlusX;

            // After the shift, the right edge may not come inside the parent and then Left may not
            // be positive; the vertical steps below clamp Top the same way.
            if ((dispic.Left + dispic.Width) < dispic.Parent.Width)
            {
                dispic.Left = dispic.Parent.Width - dispic.Width;
            }

            if (dispic.Left > 0)
                dispic.Left = 0;

            int tmpY = (int)(dispic.Height * oldY);
            int deltaPlusY = -(tmpY - pt.Y);
            dispic.Top += deltaPlusY;

            if ((dispic.Top + dispic.Height) < dispic.Parent.Height)
            {
                dispic.Top = dispic.Parent.Height - dispic.Height;
            }

            if (dispic.Top > 0)
                dispic.Top = 0;
        }

        /// <summary>
        /// 释放设备.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容.
        /// </summary>
        private void InitializeComponent()
        {
            this.dispnl = new System.Windows.Forms.Panel();
            this.dispic = new System.Windows.Forms.PictureBox();
            this.picBackColor = new System.Windows.Forms.PictureBox();
            this.dispnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dispic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBackColor)).BeginInit();
            this.SuspendLayout();
            // 
            // dispnl
            // 
            this.dispnl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dispnl.BackColor = System.Drawing.Color.Black;
            this.dispnl.Controls.Add(this.dispic);
            this.dispnl.Location = new System.Drawing.Point(27, 0);
            this.dispnl.Margin = new System.Windows.Forms.Padding(0);
            this.dispnl.Name = "dispnl";
            this.dispnl.Size = new System.Drawing.Size(541, 428);
            this.dispnl.TabIndex = 0;
            // 
            // dispic
            // 
            this.dispic.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dispic.BackColor = System.Drawing.Color.Black;
            this.dispic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.dispic.Location = new System.Drawing.Point(0, 0);
            this.dispic.Name = "dispic";
            this.dispic.Size = new System.Drawing.Size(541, 428);
            this.dispic.TabIndex = 0;
            this.dispic.TabStop = false;
            // 
            // picBackColor
            // 
            this.picBackColor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picBackColor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(67)))), ((int)(((byte)(85)))));
            this.picBackColor.BackgroundImage = global::TalvaFen.Properties.Resources.ImageMarkBG;
            this.picBackColor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picBackColor.Location = new System.Drawing.Point(0, 0);
            this.picBackColor.Margin = new System.Windows.Forms.Padding(0);
            this.picBackColor.Name = "picBackColor";
            this.picBackColor.Size = new System.Drawing.Size(592, 428);
            this.picBackColor.TabIndex = 1;
            this.picBackColor.TabStop = false;
            // 
            // UCDisplayControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.picBackColor);
            this.Controls.Add(this.dispnl);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UCDisplayControl";
            this.Size = new System.Drawing.Size(592, 428);
            this.dispnl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dispic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBackColor)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Letterboxes dispnl inside this control. When the ratio is no wider than the control's,
        /// the height is kept and the width becomes ratio times height; otherwise the width is kept
        /// and the panel is centred. Example: a 592x428 control and a 4:3 image give 571x428 at
        /// (10, 0).
        /// </summary>
        public void SetDisplayAspectRatio(double aspectRatio)
        {
            Size newSize;
            if (aspectRatio <= Width / (Height * 1.0))
            {
                newSize = new Size((int)Math.Ceiling(Height * aspectRatio), Height);
            }
            else
            {
                newSize = new Size(Width, (int)Math.Ceiling(Width / aspectRatio));
            }

            dispnl.Size = newSize;
            dispnl.Location = new Point((Width - newSize.Width) / 2, (Height - newSize.Height) / 2);
        }

        protected override void OnResize(EventArgs e)
        {
            // Only the base behaviour runs here; dispnl follows the control through its four-side
            // anchor and is not refit to the image ratio.
            base.OnResize(e);
        }

        public bool IsShowBackImage
        {
            get
            {
                return picBackColor.Visible;
            }
            set
            {
                picBackColor.Visible = value;
            }
        }

        ////添加视频文件
        public event EventHandler<VideoAddedEventArgs> VideoAdded;

        private void OnVideoAdded(VideoAddedEventArgs e)
        {
            // The event is raised only when it has a subscriber, avoiding a call through a null
            // delegate.
            if (VideoAdded != null)
            {
                VideoAdded(this, e);
            }
        }

        private void PicBack_DragDrop(object sender, DragEventArgs e)
        {
            object obj = null;
            // Formats are tried in order: a file list, then a single string wrapped in a
            // one-element array, then a List<string>, and finally a string[].
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                obj = e.Data.GetData(DataFormats.FileDrop);
            }
            else if (e.Data.GetDataPresent(typeof(string)))
            {
                obj = new[] { e.Data.GetData(typeof(string)).ToString() };
            }
            else if (e.Data.GetDataPresent(typeof(List<string>)))
            {
                obj = e.Data.GetData(typeof(List<string>));
            }
            else
            {
                obj = e.Data.GetData(typeof(string[]));
            }
            // If the payload is none of these, the cast yields null and VideoAdded is still raised
            // with that null.
            var list = obj as IEnumerable<string>;

            OnVideoAdded(new VideoAddedEventArgs(list));
        }

        private void PicBack_DragEnter(object sender, DragEventArgs e)
        {
            // The accepted formats match those DragDrop reads; any other format gets no effect, so
            // no drop takes place.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) ||
                e.Data.GetDataPresent(typeof(string)) ||
                e.Data.GetDataPresent(typeof(string[])) ||
                e.Data.GetDataPresent(typeof(List<string>))
                )
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        ////当前图形工具
        // 当前活动的绘图工具
        public void ActiveFigure()
        {
            // The tool name is the localized text for the 矩形 key, so it follows the language
            // current at the time of the call.
            string figText = NpLanguage.GetText("矩形");
            dispic.FigureActive(figText);
        }

        ////清空图形列表
        // 关闭图形控制
        public void CloseFigure()
        {
            dispic.FigureClear();
        }

        ////交互显示容器
        public PictureBox PictureBox
        {
            get { return dispic; }
        }

        ////图像
        public Image DisplayImage
        {
            get
            {
                return dispic.BackgroundImage;
            }

            set
            {
                // A null image is ignored, so the previous image stays shown.
                if (value != null)
                {
                    // dispic is reset to fill the panel at 0,0 before the panel is resized; being
                    // anchored on all four sides, it then resizes with the panel, which clears any
                    // zoom and pan.
                    dispic.Width = dispnl.Width;
                    dispic.Height = dispnl.Height;
                    dispic.Location = new Point(0, 0);

                    SetDisplayAspectRatio(value.Width / (double)value.Height);
                    // The same image is also stored in the static FigureExtensions.CurBgImage,
                    // which is shared by every instance.
                    FigureExtensions.CurBgImage = dispic.BackgroundImage = value;
                }
            }
        }

        public IntPtr Wndhandle
        {
            // Reading Handle creates dispic's window handle if it does not exist yet.
            get { return dispic.Handle; }
        }
    }
}
