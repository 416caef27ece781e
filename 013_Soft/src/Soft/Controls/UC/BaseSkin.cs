/*
 * Builds a borderless layered companion window that sits 5 pixels outside another form on every
 * side and follows it. The constructor copies the main form's position, size, icon and text,
 * subscribes to its closing, move, resize and visibility events, then paints once through SetBits
 * and sets the extended style. SetBits renders a background image into an off-screen 32-bit bitmap
 * with DrawExceedBackground, selects it into a memory device context and hands it to
 * UpdateLayeredWindow with per-pixel alpha. The event handlers keep bounds and visibility in step
 * and call SetBits again after each resize. SetReion is a separate static helper that gives
 * another form a rounded clipping region.
 */
using Soft.Controls.UC.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Soft.Controls.UC
{
    [ComVisible(false)]
    public class BaseSkin : Form
    {
        /// <summary>
        /// Win32 entry points, interop structs and flag values for the layered window. The literal
        /// numbers passed in the code below match these constants: -20 is GwlExStyle, 524288 is
        /// WsExLayered, 2 is UlwAlpha and 1 is AcSrcAlpha.
        /// </summary>
        private static class NativeMethods
        {
            [DllImport("user32", EntryPoint = "AnimateWindow")]
            public static extern bool AnimateWindow(IntPtr hwnd, int time, int flags);

            [DllImport("user32.dll", EntryPoint = "SendMessageA", CharSet = CharSet.Auto)]
            public static extern IntPtr SendMessage(IntPtr hwnd, int msg, int wParam, int lParam);

            [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
            public static extern bool ReleaseCapture();

            [DllImport("user32", EntryPoint = "GetWindowLong")]
            public static extern int GetWindowLong(IntPtr hwnd, int index);

            [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
            public static extern int SetWindowLong(IntPtr hwnd, int index, int newLong);

            [DllImport("gdi32.dll", EntryPoint = "CreateCompatibleDC", ExactSpelling = true, SetLastError = true)]
            public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

            [DllImport("user32.dll", EntryPoint = "GetDC", ExactSpelling = true, SetLastError = true)]
            public static extern IntPtr GetDC(IntPtr hwnd);

            [DllImport("gdi32.dll", EntryPoint = "SelectObject", ExactSpelling = true)]
            public static extern IntPtr SelectObject(IntPtr hdc, IntPtr obj);

            [DllImport("user32.dll", EntryPoint = "ReleaseDC", ExactSpelling = true)]
            public static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

            [DllImport("gdi32.dll", EntryPoint = "DeleteDC", ExactSpelling = true, SetLastError = true)]
            public static extern int DeleteDC(IntPtr hdc);

            [DllImport("gdi32.dll", EntryPoint = "DeleteObject", ExactSpelling = true, SetLastError = true)]
            public static extern int DeleteObject(IntPtr obj);

            /// <summary>
            /// Copies the source DC's bitmap onto the layered window at the given screen position
            /// and size; with the alpha flag the blend struct controls transparency and the crKey
            /// colour key is ignored.
            /// </summary>
            [DllImport("user32.dll", EntryPoint = "UpdateLayeredWindow", ExactSpelling = true, SetLastError = true)]
            public static extern int UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref NativePoint pptDst, ref NativeSize psize, IntPtr hdcSrc, ref NativePoint pptSrc, int crKey, ref BlendFunction pblend, int flags);

            // Nested Types
            public struct NativeSize
            {
                public int Width;

                public int Height;

                public NativeSize(int width, int height)
                {
                    Width = width;
                    Height = height;
                }
            }

            /// <summary>
            /// Field order X then Y matches the Win32 POINT passed by reference for both the
            /// destination and the source origin.
            /// </summary>
            public struct NativePoint
            {
                public int X;

                public int Y;

                public NativePoint(int x, int y)
                {
                    X = x;
                    Y = y;
                }
            }

            /// <summary>
            /// Matches the four-byte Win32 BLENDFUNCTION layout; Pack = 1 keeps the bytes
            /// contiguous so the struct can be passed by reference to UpdateLayeredWindow.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1)]
            public struct BlendFunction
            {
                public byte BlendOp;

                public byte BlendFlags;

                public byte SourceConstantAlpha;

                public byte AlphaFormat;
            }

            // Fields
            public const int GwlExStyle = -20;

            /// <summary>
            /// Together with the layered style, this makes the window ignore mouse input, so clicks
            /// reach the windows beneath it.
            /// </summary>
            public const int WsExTransparent = 32;

            /// <summary>
            /// Lets the window's content be supplied through UpdateLayeredWindow; CreateParams ORs
            /// in the same value.
            /// </summary>
            public const int WsExLayered = 524288;

            public const byte AcSrcOver = 0;

            public const int UlwAlpha = 2;

            public const byte AcSrcAlpha = 1;

            public const int AwHorPositive = 1;

            public const int AwHorNegative = 2;

            public const int AwVerPositive = 4;

            public const int AwVerNegative = 8;

            public const int AwCenter = 16;

            public const int AwHide = 65536;

            public const int AwActivate = 131072;

            public const int AwSlide = 262144;

            public const int AwBlend = 524288;
        }

        /// <summary>
        /// The form this skin tracks; set once in the constructor and read by every handler and by
        /// SetBits for the bitmap size.
        /// </summary>
        private Form mainForm;

        /// <summary>
        /// Expects a non-null main form with its initial bounds already set. The skin is offset by
        /// (-5,-5) and enlarged by 10 in each dimension, so a main form at (100,100) sized 400x300
        /// gives a skin at (95,95) sized 410x310.
        /// </summary>
        public BaseSkin(Form main)
        {
            mainForm = main;
            TopMost = mainForm.TopMost;
            mainForm.BringToFront();
            base.ShowInTaskbar = false;
            base.FormBorderStyle = FormBorderStyle.None;
            base.Location = new Point(mainForm.Location.X - 5, mainForm.Location.Y - 5);
            base.Icon = mainForm.Icon;
            base.ShowIcon = mainForm.ShowIcon;
            base.Width = mainForm.Width + 10;
            base.Height = mainForm.Height + 10;
            Text = mainForm.Text;
            // No handler is detached anywhere in this class, so these subscriptions last as long
            // as the main form's event lists hold them.
            mainForm.Closing += new CancelEventHandler(OnMainFormClosing);
            mainForm.LocationChanged += new EventHandler(OnMainFormLocationChanged);
            mainForm.SizeChanged += new EventHandler(OnMainFormSizeChanged);
            mainForm.VisibleChanged += new EventHandler(OnMainFormVisibleChanged);
            // SetBits must come after the size assignments above: the bitmap uses the main form's
            // size plus 10 while UpdateLayeredWindow uses this window's Width and Height, and the
            // two must agree. SetBits also reads Handle, which creates the window with the
            // CreateParams override before ApplyLayeredStyle runs.
            SetBits();
            ApplyLayeredStyle();
        }

        /// <summary>
        /// Closes the skin when the main form starts closing; exceptions from Close are swallowed
        /// so they do not propagate into the main form's closing event.
        /// </summary>
        private void OnMainFormClosing(object sender, CancelEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds the layered extended style (524288) at window creation, so the handle already
        /// accepts UpdateLayeredWindow when SetBits first runs.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= 524288;
                return createParams;
            }
        }

        /// <summary>
        /// Keeps the 5-pixel outset when the main form moves; only the position changes, so the
        /// layered content is not redrawn.
        /// </summary>
        private void OnMainFormLocationChanged(object sender, EventArgs e)
        {
            try
            {
                base.Location = new Point(mainForm.Left - 5, mainForm.Top - 5);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The size is set before SetBits so the bitmap and the window size passed to
        /// UpdateLayeredWindow agree; for a 400x300 main form both are 410x310.
        /// </summary>
        private void OnMainFormSizeChanged(object sender, EventArgs e)
        {
            try
            {
                base.Width = mainForm.Width + 10;
                base.Height = mainForm.Height + 10;
                SetBits();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows or hides the skin together with the main form; any exception from the Visible
        /// setter is ignored.
        /// </summary>
        private void OnMainFormVisibleChanged(object sender, EventArgs e)
        {
            try
            {
                base.Visible = mainForm.Visible;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes 524320, which is WsExLayered (524288) plus WsExTransparent (32). The value
        /// returned by GetWindowLong is not combined in, so the extended style becomes exactly
        /// these two bits.
        /// </summary>
        private void ApplyLayeredStyle()
        {
            NativeMethods.GetWindowLong(base.Handle, -20);
            NativeMethods.SetWindowLong(base.Handle, -20, 524320);
        }

        /// <summary>
        /// Redraws the skin image and pushes it to the layered window. Any exception, including a
        /// non-alpha pixel format or an unparsable alpha string, lands in the empty catch and skips
        /// the update, while the finally block still frees the GDI handles and the bitmap.
        /// </summary>
        public void SetBits()
        {
            // The Bitmap(width, height) constructor produces 32bpp ARGB, which the pixel-format
            // check below requires.
            Bitmap bitmap = new Bitmap(mainForm.Width + 10, mainForm.Height + 10);
            IntPtr hbitmap = IntPtr.Zero;
            IntPtr oldObj = IntPtr.Zero;
            // The screen DC (window handle zero) is both the destination DC and the template for
            // the memory DC; both are released in finally.
            IntPtr screenDc = NativeMethods.GetDC(IntPtr.Zero);
            IntPtr memDc = NativeMethods.CreateCompatibleDC(screenDc);
            try
            {
                // Rectangle.FromLTRB below turns (20,20,20,20) into a rectangle whose Left, Top,
                // Right and Bottom are all 20. DrawExceedBackground reads those edges as slice
                // margins, so each border of the background stays 20 pixels.
                Rectangle rectangle = new Rectangle(20, 20, 20, 20);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                using (Bitmap background = Resources.main_light_bg)
                {
                    graphics.SmoothingMode = SmoothingMode.HighQuality;
                    graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    // The destination is ClientRectangle, which is sized to the skin window; image
                    // index 1 of 1 uses the whole resource width as the only frame.
                    DrawExceedBackground(graphics, background, ClientRectangle, Rectangle.FromLTRB(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height), 1, 1);
                }
                // Requires a canonical pixel format that has an alpha channel before anything is
                // sent to UpdateLayeredWindow; the throw goes to the empty catch, so the window is
                // left un-updated.
                if (!Image.IsCanonicalPixelFormat(bitmap.PixelFormat) || !Image.IsAlphaPixelFormat(bitmap.PixelFormat))
                {
                    throw new ApplicationException(StringTable.Strings.xYnkN0vvKj(14110));
                }
                NativeMethods.NativePoint windowPosition = new NativeMethods.NativePoint(Left, Top);
                NativeMethods.NativeSize windowSize = new NativeMethods.NativeSize(Width, Height);
                NativeMethods.BlendFunction blend;
                blend = default(NativeMethods.BlendFunction);
                NativeMethods.NativePoint sourcePosition = new NativeMethods.NativePoint(0, 0);
                // Converts the image to a GDI bitmap handle, using transparent black as the
                // background colour; the handle is deleted in finally.
                hbitmap = bitmap.GetHbitmap(Color.FromArgb(0));
                // The previous object is kept so it can be selected back into the DC before the
                // bitmap is deleted.
                oldObj = NativeMethods.SelectObject(memDc, hbitmap);
                blend.BlendOp = 0;
                // The constant opacity, applied on top of per-pixel alpha, comes from a string
                // table entry; byte.Parse throws on anything outside 0 to 255, and the update is
                // then skipped.
                blend.SourceConstantAlpha = byte.Parse(StringTable.Strings.xYnkN0vvKj(14154));
                // AcSrcAlpha: each pixel's own alpha channel is used.
                blend.AlphaFormat = 1;
                blend.BlendFlags = 0;
                // Flag 2 is UlwAlpha, so the blend struct applies and colour key 0 is ignored; the
                // window is placed at its current Left and Top.
                NativeMethods.UpdateLayeredWindow(base.Handle, screenDc, ref windowPosition, ref windowSize, memDc, ref sourcePosition, 0, ref blend, 2);
            }
            catch
            {
            }
            finally
            {
                // A bitmap cannot be deleted while it is selected into a DC, so the old object is
                // put back first. If the handle was never created, there is nothing to restore or
                // delete.
                if (hbitmap != IntPtr.Zero)
                {
                    NativeMethods.SelectObject(memDc, oldObj);
                    NativeMethods.DeleteObject(hbitmap);
                }
                NativeMethods.ReleaseDC(IntPtr.Zero, screenDc);
                NativeMethods.DeleteDC(memDc);
                bitmap.Dispose();
            }
        }

        /// <summary>
        /// Clips frm to a path built by GraphicsPathHelper.CreatePath over the form's full size
        /// with RoundStyle.All. The region reflects the form's size at the time of the call.
        /// </summary>
        public static void SetReion(Form frm)
        {
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(new Rectangle(Point.Empty, frm.Size), 4, RoundStyle.All, true))
            {
                Region region = new Region(path);
                // Widen turns the path into the outline a 1-pixel pen would stroke; the union adds
                // those border pixels, which the fill region alone leaves out.
                path.Widen(Pens.White);
                region.Union(path);
                frm.Region = region;
            }
        }

        /// <summary>
        /// Stretches one frame of a horizontally tiled image over bgRenctangle. Where the target
        /// exceeds the frame, the margins given by slideBorderSize's Left, Top, Right and Bottom
        /// edges keep their size. The four branches cover every combination of the target being
        /// taller or not and wider or not than the frame, imageIndex is 1-based, and a null image
        /// draws nothing.
        /// </summary>
        private static void DrawExceedBackground(Graphics g, Bitmap srcBackground, Rectangle bgRenctangle, Rectangle slideBorderSize, int imageIndex, int imageCount)
        {
            if (srcBackground == null)
            {
                return;
            }
            // Frame origin: with a 300-pixel-wide image, imageCount 3 and imageIndex 2, srcLeft is
            // 100 and each frame is 100 wide; the multiplication happens before the integer
            // division.
            int srcLeft = (imageIndex - 1) * srcBackground.Width / imageCount;
            int srcTop = 0;
            int destLeft = bgRenctangle.Left;
            int destTop = bgRenctangle.Top;
            // Taller only: the frame is drawn as three bands. The top and bottom bands keep their
            // border heights and the middle band stretches vertically, while every band stretches
            // horizontally to the target width.
            if (bgRenctangle.Height > srcBackground.Height && bgRenctangle.Width <= srcBackground.Width / imageCount)
            {
                Rectangle rectangle = new Rectangle(srcLeft, srcTop, srcBackground.Width / imageCount, slideBorderSize.Top);
                Rectangle destRect = new Rectangle(destLeft, destTop, bgRenctangle.Width, slideBorderSize.Top);
                g.DrawImage(srcBackground, destRect, rectangle, GraphicsUnit.Pixel);
                rectangle = new Rectangle(srcLeft, srcTop + slideBorderSize.Top, srcBackground.Width / imageCount, srcBackground.Height - slideBorderSize.Top - slideBorderSize.Bottom);
                destRect = new Rectangle(destLeft, destTop + slideBorderSize.Top, bgRenctangle.Width, bgRenctangle.Height - slideBorderSize.Top - slideBorderSize.Bottom);
                // With no top or bottom border, the middle band spans the whole frame height and
                // one source row is dropped, as in the fitting case below.
                if (slideBorderSize.Top + slideBorderSize.Bottom == 0)
                {
                    rectangle.Height--;
                }
                g.DrawImage(srcBackground, destRect, rectangle, GraphicsUnit.Pixel);
                rectangle = new Rectangle(srcLeft, srcTop + srcBackground.Height - slideBorderSize.Bottom, srcBackground.Width / imageCount, slideBorderSize.Bottom);
                destRect = new Rectangle(destLeft, destTop + bgRenctangle.Height - slideBorderSize.Bottom, bgRenctangle.Width, slideBorderSize.Bottom);
                g.DrawImage(srcBackground, destRect, rectangle, GraphicsUnit.Pixel);
                return;
            }
            // Wider only: the frame is drawn as three columns. The left and right columns keep
            // their border widths and the middle column stretches horizontally, while each column
            // stretches vertically to the target height.
            if (bgRenctangle.Height <= srcBackground.Height && bgRenctangle.Width > srcBackground.Width / imageCount)
            {
                Rectangle rectangle = new Rectangle(srcLeft, srcTop, slideBorderSize.Left, srcBackground.Height);
                Rectangle destRect = new Rectangle(destLeft, destTop, slideBorderSize.Left, bgRenctangle.Height);
                g.DrawImage(srcBackground, destRect, rectangle, GraphicsUnit.Pixel);
                rectangle = new Rectangle(srcLeft + slideBorderSize.Left, srcTop, srcBackground.Width / imageCount - slideBorderSize.Left - slideBorderSize.Right, srcBackground.Height);
                destRect = new Rectangle(destLeft + slideBorderSize.Left, destTop, bgRenctangle.Width - slideBorderSize.Left - slideBorderSize.Right, bgRenctangle.Height);
                g.DrawImage(srcBackground, destRect, rectangle, GraphicsUnit.Pixel);
                rectangle = new Rectangle(srcLeft + srcBackground.Width / imageCount - slideBorderSize.Right, srcTop, slideBorderSize.Right, srcBackground.Height);
                destRect = new Rectangle(destLeft + bgRenctangle.Width - slideBorderSize.Right, destTop, slideBorderSize.Right, bgRenctangle.Height);
                g.DrawImage(srcBackground, destRect, rectangle, GraphicsUnit.Pixel);
                return;
            }
            // Target fits inside the frame: one scaled draw of the whole frame, minus its last
            // source row.
            if (bgRenctangle.Height <= srcBackground.Height && bgRenctangle.Width <= srcBackground.Width / imageCount)
            {
                Rectangle srcRect = new Rectangle((imageIndex - 1) * srcBackground.Width / imageCount, 0, srcBackground.Width / imageCount, srcBackground.Height - 1);
                g.DrawImage(srcBackground, new Rectangle(destLeft, destTop, bgRenctangle.Width, bgRenctangle.Height), srcRect, GraphicsUnit.Pixel);
            }
            else if (bgRenctangle.Height > srcBackground.Height && bgRenctangle.Width > srcBackground.Width / imageCount)
            {
                // Larger in both directions: nine-slice drawing. With a 100x100 frame, 20-pixel
                // borders and a 300x200 target, the four 20x20 corners are copied unchanged, the
                // top and bottom edges stretch from 60x20 to 260x20, and the side edges stretch
                // from 20x60 to 20x160.
                Rectangle rectangle = new Rectangle(srcLeft, srcTop, slideBorderSize.Left, slideBorderSize.Top);
                Rectangle destRect = new Rectangle(destLeft, destTop, slideBorderSize.Left, slideBorderSize.Top);
                g.DrawImage(srcBackground, destRect, rectangle, GraphicsUnit.Pixel);
                rectangle = new Rectangle(srcLeft, srcTop + srcBackground.Height - slideBorderSize.Bottom, slideBorderSize.Left, slideBorderSize.Bottom);
                destRect = new Rectangle(destLeft, destTop + bgRenctangle.Height - slideBorderSize.Bottom, slideBorderSize.Left, slideBorderSize.Bottom);
                g.DrawImage(srcBackground, destRect, rectangle, GraphicsUnit.Pixel);
                rectangle = new Rectangle(srcLeft, srcTop + slideBorderSize.Top, slideBorderSize.Left, srcBackground.Height - slideBorderSize.Top - slideBorderSize.Bottom);
                destRect = new Rectangle(destLeft, destTop + slideBorderSize.Top, slideBorderSize.Left, bgRenctangle.Height - slideBorderSize.Top - slideBorderSize.Bottom);
                g.DrawImage(srcBackground, destRect, rectangle, GraphicsUnit.Pixel);
                rectangle = new Rectangle(srcLeft + slideBorderSize.Left, srcTop, srcBackground.Width / imageCount - slideBorderSize.Left - slideBorderSize.Right, slideBorderSize.Top);
                destRect = new Rectangle(destLeft + slideBorderSize.Left, destTop, bgRenctangle.Width - slideBorderSize.Left - slideBorderSize.Right, slideBorderSize.Top);
                g.DrawImage(srcBackground, destRect, rectangle, GraphicsUnit.Pixel);
                rectangle = new Rectangle(srcLeft + srcBackground.Width / imageCount - slideBorderSize.Right, srcTop, slideBorderSize.Right, slideBorderSize.Top);
                destRect = new Rectangle(destLeft + bgRenctangle.Width - slideBorderSize.Right, destTop, slideBorderSize.Right, slideBorderSize.Top);
                g.DrawImage(srcBackground, destRect, rectangle, GraphicsUnit.Pixel);
                rectangle = new Rectangle(srcLeft + srcBackground.Width / imageCount - slideBorderSize.Right, srcTop + slideBorderSize.Top, slideBorderSize.Right, srcBackground.Height - slideBorderSize.Top - slideBorderSize.Bottom);
                destRect = new Rectangle(destLeft + bgRenctangle.Width - slideBorderSize.Right, destTop + slideBorderSize.Top, slideBorderSize.Right, bgRenctangle.Height - slideBorderSize.Top - slideBorderSize.Bottom);
                g.DrawImage(srcBackground, destRect, rectangle, GraphicsUnit.Pixel);
                rectangle = new Rectangle(srcLeft + srcBackground.Width / imageCount - slideBorderSize.Right, srcTop + srcBackground.Height - slideBorderSize.Bottom, slideBorderSize.Right, slideBorderSize.Bottom);
                destRect = new Rectangle(destLeft + bgRenctangle.Width - slideBorderSize.Right, destTop + bgRenctangle.Height - slideBorderSize.Bottom, slideBorderSize.Right, slideBorderSize.Bottom);
                g.DrawImage(srcBackground, destRect, rectangle, GraphicsUnit.Pixel);
                rectangle = new Rectangle(srcLeft + slideBorderSize.Left, srcTop + srcBackground.Height - slideBorderSize.Bottom, srcBackground.Width / imageCount - slideBorderSize.Left - slideBorderSize.Right, slideBorderSize.Bottom);
                destRect = new Rectangle(destLeft + slideBorderSize.Left, destTop + bgRenctangle.Height - slideBorderSize.Bottom, bgRenctangle.Width - slideBorderSize.Left - slideBorderSize.Right, slideBorderSize.Bottom);
                g.DrawImage(srcBackground, destRect, rectangle, GraphicsUnit.Pixel);
                // The centre is drawn last and stretches on both axes, 60x60 to 260x160 in the
                // example above.
                rectangle = new Rectangle(srcLeft + slideBorderSize.Left, srcTop + slideBorderSize.Top, srcBackground.Width / imageCount - slideBorderSize.Left - slideBorderSize.Right, srcBackground.Height - slideBorderSize.Top - slideBorderSize.Bottom);
                destRect = new Rectangle(destLeft + slideBorderSize.Left, destTop + slideBorderSize.Top, bgRenctangle.Width - slideBorderSize.Left - slideBorderSize.Right, bgRenctangle.Height - slideBorderSize.Top - slideBorderSize.Bottom);
                g.DrawImage(srcBackground, destRect, rectangle, GraphicsUnit.Pixel);
            }
        }
    }
}
