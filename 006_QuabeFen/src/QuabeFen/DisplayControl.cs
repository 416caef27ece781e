/*
 * Hosts the video picture box inside a black panel and lets the user zoom it with the wheel, pan
 * it by dragging with the right button, drop files onto it, and letterbox it to an aspect ratio.
 * The panel dispnl clips dispic, so zooming and panning only move and resize dispic. Both keep
 * dispic's Left and Top between zero and the negative overhang, so the panel stays covered. A
 * full-size background picture sits in front of the panel until IsShowBackImage hides it. Dropped
 * files leave through the VideoAdded event, and every mouse-up on the video calls
 * Wizard.RunAddMark.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using VideoEditCommon;
using QuabeFen.Properties;
using Soft.Drawings;
using Application = System.Windows.Application;

namespace QuabeFen
{
    public partial class DisplayControl : UserControl, IDisplayControl
    {
        /// <summary>
        /// Set on right-button press and cleared on right-button release; MouseMove pans only while
        /// it is true.
        /// </summary>
        private bool _isPress;
        /// <summary>
        /// Grab point in dispic's own coordinates; since dispic moves with the cursor, the distance
        /// from this point is the pan for one move event.
        /// </summary>
        private Point _oPointClicked;

        public DisplayControl()
        {
            InitializeComponent();
            // When UseId is 0 the back picture gets its own color and image; LanguageChanged may
            // still replace the image afterwards, whatever UseId is.
            if (Common.UseId == 0)
            {
                picBackColor.BackColor = Color.FromArgb(67, 72, 92);
                picBackColor.BackgroundImage = Resources.PictureBack;
            }
            CheckForIllegalCrossThreadCalls = false;
            picBackColor.AllowDrop = true;
            // Both the background picture and the video accept drops, so files can be dropped
            // whether or not the background is showing.
            picBackColor.DragEnter += PicBack_DragEnter;
            picBackColor.DragDrop += PicBack_DragDrop;
            dispic.AllowDrop = true;
            dispic.DragEnter += PicBack_DragEnter;
            dispic.DragDrop += PicBack_DragDrop;
            dispic.MouseUp += dispic_MouseUp;
            dispic.MouseDown += dispic_MouseDown;
            dispic.Click += dispic_Click;
            dispic.MouseWheel += dispic_MouseWheel;
            dispic.MouseMove += dispic_MouseMove;
            // Turns on watermark figure drawing on dispic at creation; CloseFigure clears it.
            ActiveFigure();
            // Subscribes for later language changes, and the next line applies the current
            // language once.
            NpLanguage.GetInstance().LanguageChanged += DisplayControl_LanguageChanged;
            LanguageChanged();
        }

        private void DisplayControl_LanguageChanged(object sender, EventArgs e)
        {
            LanguageChanged();
        }

        // 语言改变则更新
        private void LanguageChanged()
        {
            // Only non-Chinese languages swap in the English background image.
            if (!NpLanguage.IsLanguageZh) picBackColor.BackgroundImage = Resources.PictureBack_En;
        }

        /// <summary>
        /// 处理右键拖动
        /// </summary>
        private void dispic_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                _isPress = true;
                _oPointClicked = new Point(e.X, e.Y);
                dispic.Focus();
                Cursor = Cursors.Hand;
            }
            // Raises this control's own MouseDown, with coordinates still relative to dispic.
            base.OnMouseDown(e);
        }

        private void dispic_Click(object sender, EventArgs e)
        {
            dispic.Focus();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            FigurePaintInfo figure = dispic.GetSelectFigureStruct();

            // A selected figure that is not text, or the Space key, hands focus to the WPF main
            // window; the key still goes on to the base handling.
            if (figure != null && (!figure.IsFigureText) || keyData == Keys.Space)
            { 
                Application.Current.MainWindow.Focus();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// 处理可视视频放大缩小
        /// </summary>
        private void dispic_MouseWheel(object sender, MouseEventArgs e)
        {
            // The wheel point is converted from dispic to this control's coordinates, because
            // SetDisplayZoom takes control coordinates and converts back itself.
            SetDisplayZoom(PointToClient(dispic.PointToScreen(e.Location)), e.Delta > 0);
        }

        /// <summary>
        /// 初始化可视视频大小
        /// </summary>
        public void ResetNormalDisplay()
        {
            dispic.Width = dispnl.Width;
            dispic.Height = dispnl.Height;
            dispic.Bounds = dispnl.ClientRectangle;
        }

        /// <summary>
        /// 设置大小
        /// </summary>
        /// <param name="pt">相对于视频的点</param>
        /// <param name="big">放大?</param>
        public void SetDisplayZoom(Point pt, bool big)
        {
            // pt is now in dispic coordinates; wScale and hScale record where it falls as a
            // fraction of dispic's size.
            pt = dispic.PointToClient(PointToScreen(pt));
            // 默认显示大小的25%
            int dw = (int)(dispnl.Width * 0.25f);
            // Each step is a quarter of the panel: for the designer panel of 541 by 428 that is
            // 135 by 107 pixels.
            int dh = (int)(dispnl.Height * 0.25f);
            float wScale = pt.X / (float)dispic.Width;
            float hScale = pt.Y / (float)dispic.Height;
            if (big)
            {   // 放大
                // Zoom-in stops only once dispic is wider than eight panels, so the last step
                // allowed may go just past that.
                if (dispic.Width > dispnl.Width * 8) return;
                dispic.Width = dispic.Width + dw;
                dispic.Height = dispic.Height + dh;
            }
            else
            {   //缩小
                int leftWidth = dispic.Width - dw;
                int leftHeight = dispic.Height - dh;
                // If either side would reach panel size, zoom-out snaps dispic back to exactly
                // cover the panel instead of shrinking below it.
                if (leftWidth <= dispnl.Width || leftHeight <= dispnl.Height)
                {   // 小于实际大小则直接显示实际大小
                    dispic.Bounds = dispnl.ClientRectangle;
                    return;
                }
                dispic.Width = leftWidth;
                dispic.Height = leftHeight;
            }
            // 最大限度保持鼠标位置不变
            int dl = -((int)(dispic.Width * wScale) - pt.X);
            dispic.Left += dl;
            // The right edge may not come inside the parent, and Left may not pass zero; the
            // vertical clamps below do the same for Top.
            if (dispic.Left + dispic.Width < dispic.Parent.Width) dispic.Left = dispic.Parent.Width - dispic.Width;
            if (dispic.Left > 0) dispic.Left = 0;

            int dt = -((int)(dispic.Height * hScale) - pt.Y);
            dispic.Top += dt;
            if (dispic.Top + dispic.Height < dispic.Parent.Height) dispic.Top = dispic.Parent.Height - dispic.Height;
            if (dispic.Top > 0) dispic.Top = 0;
        }

        // 处理右键拖动
        private void dispic_MouseMove(object sender, MouseEventArgs e)
        {
            // Panning needs both the right button held and a press seen by dispic_MouseDown.
            if (e.Button == MouseButtons.Right && _isPress)
            {
                Cursor = Cursors.Hand;
                int dw = e.X - _oPointClicked.X;
                int dh = e.Y - _oPointClicked.Y;
                int sl = dispic.Left + dw;
                int st = dispic.Top + dh;
                // Dragging right or down raises Left or Top to zero at most; dragging left or up
                // lowers them to minus dispic's overhang past the panel, so no gap shows.
                if (dw > 0) dispic.Left = Math.Min(sl, 0);
                if (dh > 0) dispic.Top = Math.Min(st, 0);
                if (dw < 0)
                {
                    int maxW = dispic.Width - dispnl.Width;
                    dispic.Left = Math.Max(sl, -maxW);
                }
                if (dh < 0)
                {
                    int maxH = dispic.Height - dispnl.Height;
                    dispic.Top = Math.Max(st, -maxH);
                }
            }

            // Re-raises the move on this control in its own client coordinates, so its MouseMove
            // subscribers get positions relative to DisplayControl, not dispic.
            Point point = PointToClient(dispic.PointToScreen(e.Location));
            var me = new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta);
            OnMouseMove(me);
        }

        /// <summary>
        /// 处理右键松开
        /// </summary>
        private void dispic_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                _isPress = false;
                Cursor = Cursors.Default;
            }
            // Runs on every mouse-up, for any button.
            Wizard.RunAddMark();
        }

        /// <summary>
        /// 拖动多个视频或者图片时触发－－添加视频
        /// </summary>
        private void PicBack_DragDrop(object sender, DragEventArgs e)
        {
            object data = null;
            // Formats are tried in order: a file drop, a single string wrapped in a one-item
            // array, a List<string>, then a string[].
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                data = e.Data.GetData(DataFormats.FileDrop);
            else if (e.Data.GetDataPresent(typeof (string)))
                data = new[] {e.Data.GetData(typeof (string)).ToString()};
            else if (e.Data.GetDataPresent(typeof (List<string>)))
                data = e.Data.GetData(typeof (List<string>));
            else
                data = e.Data.GetData(typeof(string[]));
            // If the data is not a sequence of strings, files is null and the event is still
            // raised with it.
            var files = data as IEnumerable<string>;
            OnVideoAdded(new VideoAddedEventArgs(files));
        }

        public event EventHandler<VideoAddedEventArgs> VideoAdded;

        private void OnVideoAdded(VideoAddedEventArgs e)
        {
            if (VideoAdded != null)
            {
                VideoAdded(this, e);
            }
        }

        /// <summary>
        /// 拖动多个视频或者图片时触发
        /// </summary>
        private void PicBack_DragEnter(object sender, DragEventArgs e)
        {
            // Shows the copy cursor for the same four formats that PicBack_DragDrop reads.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent(typeof (string)) || e.Data.GetDataPresent(typeof(string[])) || e.Data.GetDataPresent(typeof (List<string>))) e.Effect = DragDropEffects.Copy;
            else e.Effect = DragDropEffects.None;
        }
        /// <summary>
        /// 设置显示横纵比
        /// </summary>
        /// <param name="aspectRatio"></param>
        public void SetDisplayAspectRatio(double aspectRatio)
        {
            Size size;
            // A ratio no wider than the control's fills the height; a wider one fills the width.
            // For 592 by 428 (about 1.38) and 16:9, the panel becomes 592 by 333 at top 47.
            if (aspectRatio <= Width / (Height * 1.0d))
            {
                size = new Size((int)Math.Ceiling(Height * aspectRatio), Height);
            }
            else
            {
                size = new Size(Width, (int)Math.Ceiling(Width / aspectRatio));
            }
            dispnl.Size = size;
            dispnl.Location = new Point((Width - size.Width) / 2, (Height - size.Height) / 2);
        }

        public bool IsShowBackImage
        {
            // picBackColor is added to Controls before dispnl, so it is in front and covers the
            // video panel while visible.
            get { return picBackColor.Visible; }
            set { picBackColor.Visible = value; }
        }
        /// <summary>
        /// 激活水印图形绘制
        /// </summary>
        public void ActiveFigure()
        {
            // The label passed to FigureActive is looked up from NpLanguage by key.
            dispic.FigureActive(NpLanguage.GetText("M2V4dldQmuZym6zYi51ziJ/lrZfluZXogahsdjzlrZfluZXogah2YWx1ZQ=="));
        }

        /// <summary>
        /// 删除水印
        /// </summary>
        public void CloseFigure()
        {
            dispic.FigureClear();
        }

        public PictureBox Image
        {
            // Returns dispic itself, not a copy.
            get { return dispic; }
        }

        public IntPtr Wndhandle
        {
            // The native window handle of dispic rather than of this control.
            get { return dispic.Handle; }
        }
    }
}
