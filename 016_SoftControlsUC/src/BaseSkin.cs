/*
 * Draws a soft shadow or glow behind another form by placing a borderless layered window 5 pixels
 * outside it on every side. The constructor copies the main form's position and size and hooks its
 * Closing, LocationChanged, SizeChanged and VisibleChanged events, so this window follows the main
 * form. SetBits renders the light background resource into a 32-bit ARGB bitmap through the
 * nine-slice DrawRect routine. It then pushes that bitmap to the window with UpdateLayeredWindow,
 * so per-pixel alpha decides what shows. CanPenetrate then makes the window click-through.
 * SetReion is a separate static helper that gives any form a rounded clipping region.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Soft.Controls.UC.Properties;

namespace Soft.Controls.UC
{
    [ComVisibleAttribute(false)]
    public class BaseSkin : Form
    {
        /// <summary>
        /// The form this window surrounds, set once in the constructor; every handler and SetBits
        /// read its current bounds.
        /// </summary>
        private Form Main;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="main"></param>
        public BaseSkin(Form main)
        {
            this.Main = main;
            this.TopMost = this.Main.TopMost;
            this.Main.BringToFront();
            this.ShowInTaskbar = false;
            this.FormBorderStyle = FormBorderStyle.None;
            // The -5 offset here and the +10 size below give a 5-pixel margin on each side, e.g. a
            // 400x300 form at (100,100) gets an 410x310 skin at (95,95).
            this.Location = new Point(this.Main.Location.X - 5, this.Main.Location.Y - 5);
            this.Icon = Main.Icon;
            this.ShowIcon = Main.ShowIcon;
            this.Width = Main.Width + 10;
            this.Height = Main.Height + 10;
            this.Text = Main.Text;

            // These handlers keep this window in step with the main form; each runs whenever the
            // main form raises the event.
            this.Main.Closing += new CancelEventHandler(Main_FormClosing);
            this.Main.LocationChanged += new System.EventHandler(this.Main_LocationChanged);
            this.Main.SizeChanged += new EventHandler(this.Main_SizeChanged);
            this.Main.VisibleChanged += new EventHandler(this.Main_VisibleChanged);
            // Runs after Width and Height are set, because SetBits sizes the layered bitmap from
            // the current window size and position.
            this.SetBits();
            // Called after SetBits; both read Handle, which forces the window handle to exist.
            CanPenetrate();
        }

        #region event

        /// <summary>
        /// 主窗体闭合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Main_FormClosing(object sender, CancelEventArgs e)
        {
            // Closes the skin when the main form starts closing; any exception is swallowed so the
            // main form's close carries on.
            try
            {
                this.Close();
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// WS_EX_LAYERED must be present when the handle is created for UpdateLayeredWindow in
        /// SetBits to take effect.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                const int WS_EX_LAYERED = 0x80000;
                CreateParams createparams = base.CreateParams;
                createparams.ExStyle |= WS_EX_LAYERED;
                return createparams;
            }
        }


        private void Main_LocationChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Re-applies the 5-pixel outward offset each time the main form moves.
                this.Location = new Point(this.Main.Left - 5, this.Main.Top - 5);
            }
            catch (Exception)
            { }
        }

        private void Main_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Re-sizes with the same 10-pixel growth, then redraws, since a layered window
                // shows only the last bitmap passed to UpdateLayeredWindow.
                this.Width = this.Main.Width + 10;
                this.Height = this.Main.Height + 10;
                this.SetBits();
            }
            catch (Exception)
            { }
        }

        void Main_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                // Shows or hides the skin together with the main form.
                this.Visible = this.Main.Visible;
            }
            catch (Exception)
            { }
        }
        #endregion

        /// <summary>
        /// Replaces the extended style with exactly WS_EX_TRANSPARENT | WS_EX_LAYERED, so mouse
        /// input passes through the skin to windows beneath it while layering stays on.
        /// </summary>
        private void CanPenetrate()
        {
            Win32.GetWindowLong(this.Handle, Win32.GWL_EXSTYLE);
            Win32.SetWindowLong(this.Handle, Win32.GWL_EXSTYLE, Win32.WS_EX_TRANSPARENT | Win32.WS_EX_LAYERED);
        }

        /// <summary>
        /// P/Invoke declarations and native constants for user32 and gdi32; its nested Point and
        /// Size shadow the System.Drawing types inside this class.
        /// </summary>
        private class Win32
        {
            public const int GWL_EXSTYLE = (-20);
            public const int WS_EX_TRANSPARENT = 0x00000020;
            /// <summary>
            /// 启用分层窗口支持层叠窗口支持 支持透明才有效
            /// </summary>
            public const int WS_EX_LAYERED = 0x00080000;
            /// <summary>
            /// AlphaBlend控制值，控制透明度
            /// </summary>
            public const byte AC_SRC_OVER = 0x00;
            public const int ULW_ALPHA = 0x00000002;
            /// <summary>
            /// AlphaBlend控制值，纯Alpha渲染
            /// </summary>
            public const byte AC_SRC_ALPHA = 0x01;
            /// <summary>
            /// Flag bits for AnimateWindow's dwflag, which can be combined with bitwise OR.
            /// </summary>
            public const Int32 AW_HOR_POSITIVE = 0x00000001;
            public const Int32 AW_HOR_NEGATIVE = 0x00000002;
            public const Int32 AW_VER_POSITIVE = 0x00000004;
            public const Int32 AW_VER_NEGATIVE = 0x00000008;
            public const Int32 AW_CENTER = 0x00000010;
            public const Int32 AW_HIDE = 0x00010000;
            public const Int32 AW_ACTIVATE = 0x00020000;
            public const Int32 AW_SLIDE = 0x00040000;
            public const Int32 AW_BLEND = 0x00080000;

            // Declares managed prototypes for unmanaged functions.
            [DllImport("user32", EntryPoint = "AnimateWindow")]
            public static extern bool AnimateWindow(IntPtr whnd, int dwtime, int dwflag);//处理阴影窗口显示效果 
            [DllImport("User32.dll", EntryPoint = "SendMessageA", CharSet = CharSet.Auto)]
            public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
            //专门处理自定义窗体一些透明、效果等
            [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
            public static extern bool ReleaseCapture();//释放鼠标捕获 

            [DllImport("user32", EntryPoint = "GetWindowLong")]
            public static extern int GetWindowLong(
                IntPtr hwnd,
                int nIndex
                );


            [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
            public static extern int SetWindowLong(
                IntPtr hwnd,
                int nIndex,
                int dwNewLong
                );


            [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
            public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

            [DllImport("user32.dll", SetLastError = true, ExactSpelling = true)]
            public static extern IntPtr GetDC(IntPtr hWnd);

            [DllImport("gdi32.dll", ExactSpelling = true)]
            public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObj);

            [DllImport("user32.dll", ExactSpelling = true)]
            public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

            [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
            public static extern int DeleteDC(IntPtr hDC);

            [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
            public static extern int DeleteObject(IntPtr hObj);

            /// <summary>
            /// With ULW_ALPHA, the window takes its pixels from the bitmap selected into hdcSrc and
            /// blends them by the BLENDFUNCTION; dest and dsize set its screen position and size.
            /// </summary>
            [DllImport("user32.dll", SetLastError = true, ExactSpelling = true)]
            public static extern int UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref Point pptDst, ref Size psize, IntPtr hdcSrc, ref Point pptSrc, int crKey, ref BLENDFUNCTION pblend, int dwFlags);

            /// <summary>
            /// Mirrors the native SIZE layout of two ints so it can be passed by ref.
            /// </summary>
            public struct Size
            {
                public int cx;
                public int cy;

                public Size(int x, int y)
                {
                    cx = x;
                    cy = y;
                }
            }

            public struct Point
            {
                public int x;
                public int y;

                public Point(int x, int y)
                {
                    this.x = x;
                    this.y = y;
                }
            }

            /// <summary>
            /// Four single bytes packed to match the native BLENDFUNCTION layout.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct BLENDFUNCTION
            {
                public byte BlendOp;
                public byte BlendFlags;
                public byte SourceConstantAlpha;
                public byte AlphaFormat;
            }
        }

        /// <summary>
        /// 设置窗体
        /// </summary>
        public void SetBits()
        {
            // A new Bitmap defaults to 32bpp ARGB, so the format check below passes and the alpha
            // drawn here reaches the screen.
            Bitmap bitmap = new Bitmap(Main.Width + 10, Main.Height + 10);
            IntPtr hBitmap = IntPtr.Zero;
            IntPtr hOldBitmap = IntPtr.Zero;
            // A screen DC and a compatible memory DC; both are released in finally whatever
            // happens.
            IntPtr hdcScreen = Win32.GetDC(IntPtr.Zero);
            IntPtr hMemDC = Win32.CreateCompatibleDC(hdcScreen);
            try
            {
                // Rectangle.FromLTRB(20, 20, 20, 20) below gives Left, Top, Right and Bottom all
                // 20, which DrawRect reads as 20-pixel margins on every edge.
                Rectangle imgRect = new Rectangle(20, 20, 20, 20);
                using (Graphics g = Graphics.FromImage(bitmap))
                using (Bitmap bg = Resources.main_light_bg)
                {
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                    // Index 1 of 1 uses the whole image as a single frame, stretched over the
                    // client area, which equals the full window since there is no border.
                    DrawRect(g, bg, this.ClientRectangle, Rectangle.FromLTRB(imgRect.X, imgRect.Y, imgRect.Width, imgRect.Height), 1, 1);
                }

                // UpdateLayeredWindow with AC_SRC_ALPHA needs per-pixel alpha, so any format
                // without an alpha channel is rejected.
                if (!Image.IsCanonicalPixelFormat(bitmap.PixelFormat) || !Image.IsAlphaPixelFormat(bitmap.PixelFormat))
                {
                    throw new ApplicationException("图片必须是32位带Alhpa通道的图片。");
                }
                Win32.Point dest = new Win32.Point(this.Left, this.Top);
                Win32.Size dsize = new Win32.Size(this.Width, this.Height);

                Win32.BLENDFUNCTION blend = new Win32.BLENDFUNCTION();
                Win32.Point dpos = new Win32.Point(0, 0);
                // The GDI bitmap must be selected into the memory DC before UpdateLayeredWindow
                // can read it; the old selection is kept for restoring.
                hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
                hOldBitmap = Win32.SelectObject(hMemDC, hBitmap);

                // SourceConstantAlpha 255 applies no extra fading, so only each pixel's own alpha
                // sets transparency.
                blend.BlendOp = Win32.AC_SRC_OVER;
                blend.SourceConstantAlpha = byte.Parse("255");
                blend.AlphaFormat = Win32.AC_SRC_ALPHA;
                blend.BlendFlags = 0;
                Win32.UpdateLayeredWindow(this.Handle, hdcScreen, ref dest, ref dsize, hMemDC, ref dpos, 0, ref blend, Win32.ULW_ALPHA);
            }
            catch
            {
            }
            finally
            {
                // The original bitmap is selected back before the GDI bitmap is deleted, then the
                // DCs are released and the managed bitmap disposed.
                if (hBitmap != IntPtr.Zero)
                {
                    Win32.SelectObject(hMemDC, hOldBitmap);
                    Win32.DeleteObject(hBitmap);
                }
                Win32.ReleaseDC(IntPtr.Zero, hdcScreen);
                Win32.DeleteDC(hMemDC);
                bitmap.Dispose();
            }
        }


        /// <summary>
        /// 设置窗体为无重叠圆角形状
        /// </summary>
        /// <param name="frm"></param>
        public static void SetReion(Form frm)
        {
            // Builds a rounded path with radius 4 over the form's full size.
            using (GraphicsPath graphicsPath = GraphicsPathHelper.CreatePath(new Rectangle(Point.Empty, frm.Size), 4, RoundStyle.All, true))
            {
                Region region = new Region(graphicsPath);
                graphicsPath.Widen(Pens.White); //为了去除边框的白线，外加一条白色的笔。
                // Widen turns the path into its outline at the pen's width, and the union grows
                // the region to cover that stroke, so edge pixels are not clipped.
                region.Union(graphicsPath);
                frm.Region = region;
            }
        }

        /// <summary>
        /// Nine-slice drawing: img is split into totalindex equal-width frames, and index (1-based)
        /// picks one; lr's Left, Top, Right and Bottom are edge margins inside that frame. The four
        /// branch conditions cover every case, so with a non-null img exactly one branch draws, and
        /// totalindex must be positive.
        /// </summary>
        private static void DrawRect(Graphics g, Bitmap img, Rectangle r, Rectangle lr, int index, int totalindex)
        {
            if (img == null) return;
            Rectangle source, target;
            // Frame origin, e.g. width 300, totalindex 3, index 2 gives x = 100 and a frame width
            // of 100.
            int x = (index - 1) * img.Width / totalindex; int y = 0;
            int dx = r.Left; int dy = r.Top;
            //拉伸 中间竖方向一条不重复绘图
            if (r.Height > img.Height && r.Width <= img.Width / totalindex)
            {
                //上
                source = new Rectangle(x, y, img.Width / totalindex, lr.Top);
                // Taller than the image but no wider than a frame: top strip, stretched middle and
                // bottom strip, each spanning the full target width.
                target = new Rectangle(dx, dy, r.Width, lr.Top);
                g.DrawImage(img, target, source, GraphicsUnit.Pixel);
                //中
                source = new Rectangle(x, y + lr.Top, img.Width / totalindex, img.Height - lr.Top - lr.Bottom);
                target = new Rectangle(dx, dy + lr.Top, r.Width, r.Height - lr.Top - lr.Bottom);
                // With no top or bottom margin, the middle source is shortened by one row.
                if ((lr.Top + lr.Bottom) == 0)
                {
                    source.Height -= 1;
                }
                g.DrawImage(img, target, source, GraphicsUnit.Pixel);
                //下
                source = new Rectangle(x, y + img.Height - lr.Bottom, img.Width / totalindex, lr.Bottom);
                target = new Rectangle(dx, dy + r.Height - lr.Bottom, r.Width, lr.Bottom);
                g.DrawImage(img, target, source, GraphicsUnit.Pixel);
            }
            else if (r.Height <= img.Height && r.Width > img.Width / totalindex)
            {
                //左 中 右 不重复绘图
                //左
                source = new Rectangle(x, y, lr.Left, img.Height);
                // Wider than a frame but no taller than the image: left strip, stretched middle
                // and right strip, each at full target height.
                target = new Rectangle(dx, dy, lr.Left, r.Height);
                g.DrawImage(img, target, source, GraphicsUnit.Pixel);
                //中
                source = new Rectangle(x + lr.Left, y, img.Width / totalindex - lr.Left - lr.Right, img.Height);
                target = new Rectangle(dx + lr.Left, dy, r.Width - lr.Left - lr.Right, r.Height);
                g.DrawImage(img, target, source, GraphicsUnit.Pixel);
                //右
                source = new Rectangle(x + img.Width / totalindex - lr.Right, y, lr.Right, img.Height);
                target = new Rectangle(dx + r.Width - lr.Right, dy, lr.Right, r.Height);
                g.DrawImage(img, target, source, GraphicsUnit.Pixel);
            }
            else if (r.Height <= img.Height && r.Width <= img.Width / totalindex)
            {
                // Fits within one frame: the whole frame minus its last row is scaled into r.
                source = new Rectangle((index - 1) * img.Width / totalindex, 0, img.Width / totalindex, img.Height - 1);
                g.DrawImage(img, new Rectangle(dx, dy, r.Width, r.Height), source, GraphicsUnit.Pixel);
            }
            //重复  
            else if (r.Height > img.Height && r.Width > img.Width / totalindex)
            {
                //左 上 区域
                source = new Rectangle(x, y, lr.Left, lr.Top);
                // Larger in both directions: the four corners keep their size, edges stretch along
                // one axis, and the center stretches along both.
                target = new Rectangle(dx, dy, lr.Left, lr.Top);
                g.DrawImage(img, target, source, GraphicsUnit.Pixel);
                //左 下 区域
                source = new Rectangle(x, y + img.Height - lr.Bottom, lr.Left, lr.Bottom);
                target = new Rectangle(dx, dy + r.Height - lr.Bottom, lr.Left, lr.Bottom);
                g.DrawImage(img, target, source, GraphicsUnit.Pixel);
                //左 中 区域
                source = new Rectangle(x, y + lr.Top, lr.Left, img.Height - lr.Top - lr.Bottom);
                target = new Rectangle(dx, dy + lr.Top, lr.Left, r.Height - lr.Top - lr.Bottom);
                g.DrawImage(img, target, source, GraphicsUnit.Pixel);

                //上 中 区域
                source = new Rectangle(x + lr.Left, y, img.Width / totalindex - lr.Left - lr.Right, lr.Top);
                target = new Rectangle(dx + lr.Left, dy, r.Width - lr.Left - lr.Right, lr.Top);
                g.DrawImage(img, target, source, GraphicsUnit.Pixel);

                //右 上 区域
                source = new Rectangle(x + img.Width / totalindex - lr.Right, y, lr.Right, lr.Top);
                target = new Rectangle(dx + r.Width - lr.Right, dy, lr.Right, lr.Top);
                g.DrawImage(img, target, source, GraphicsUnit.Pixel);

                //右 中 区域
                source = new Rectangle(x + img.Width / totalindex - lr.Right, y + lr.Top, lr.Right, img.Height - lr.Top - lr.Bottom);
                target = new Rectangle(dx + r.Width - lr.Right, dy + lr.Top, lr.Right, r.Height - lr.Top - lr.Bottom);
                g.DrawImage(img, target, source, GraphicsUnit.Pixel);

                //右 下 区域
                source = new Rectangle(x + img.Width / totalindex - lr.Right, y + img.Height - lr.Bottom, lr.Right, lr.Bottom);
                target = new Rectangle(dx + r.Width - lr.Right, dy + r.Height - lr.Bottom, lr.Right, lr.Bottom);
                g.DrawImage(img, target, source, GraphicsUnit.Pixel);
                //下 中 区域 
                source = new Rectangle(x + lr.Left, y + img.Height - lr.Bottom, img.Width / totalindex - lr.Left - lr.Right, lr.Bottom);
                target = new Rectangle(dx + lr.Left, dy + r.Height - lr.Bottom, r.Width - lr.Left - lr.Right, lr.Bottom);
                g.DrawImage(img, target, source, GraphicsUnit.Pixel);

                //中 中 区域 
                source = new Rectangle(x + lr.Left, y + lr.Top, img.Width / totalindex - lr.Left - lr.Right, img.Height - lr.Top - lr.Bottom);
                // Center piece fills whatever is left after all four margins.
                target = new Rectangle(dx + lr.Left, dy + lr.Top, r.Width - lr.Left - lr.Right, r.Height - lr.Top - lr.Bottom);
                g.DrawImage(img, target, source, GraphicsUnit.Pixel);
            }
        }
    }
}
