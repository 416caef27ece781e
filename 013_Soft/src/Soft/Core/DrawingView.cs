using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Soft.Core
{
    public class DrawingView
    {
        #region 显示图像 - gdi32.dll

        [StructLayout(LayoutKind.Sequential)]
        public struct BITMAPINFOHEADER
        {
            /// <summary>
            /// Specifies the number of bytes required by the structure.
            /// </summary>
            public uint biSize;

            /// <summary>
            /// Specifies the width of the bitmap, in pixels.
            /// </summary>
            public int biWidth;

            /// <summary>
            /// Specifies the height of the bitmap, in pixels. 
            /// </summary>
            public int biHeight;

            /// <summary>
            /// Specifies the number of planes for the target device. This value must be set to 1.
            /// </summary>
            public ushort biPlanes;

            /// <summary>
            /// Specifies the number of bits per pixel (bpp).
            /// </summary>
            public ushort biBitCount;

            /// <summary>
            /// Specifies the type of compression for a compressed bottom-up bitmap (top-down DIBs cannot be compressed).
            /// </summary>
            public BitmapCompressionMode biCompression;

            /// <summary>
            /// Specifies the size, in bytes, of the image.
            /// </summary>
            public uint biSizeImage;

            /// <summary>
            /// Specifies the horizontal resolution, in pixels per meter, of the target device for the bitmap.
            /// </summary>
            public int biXPelsPerMeter;

            /// <summary>
            /// Specifies the vertical resolution, in pixels per meter, of the target device for the bitmap.
            /// </summary>
            public int biYPelsPerMeter;

            /// <summary>
            /// Specifies the number of color indices in the color table that are actually used by the bitmap.
            /// </summary>
            public uint biClrUsed;

            /// <summary>
            /// Specifies the number of color indices that are considered important for displaying the bitmap.
            /// </summary>
            public uint biClrImportant;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Init()
            {
                // GDI reads biSize to tell which header layout follows; this struct marshals to 40
                // bytes. Call Init on the variable itself, because calling it on a copy leaves
                // this biSize at zero.
                biSize = (uint)Marshal.SizeOf(this);
            }
        };

        /// <summary>
        /// The values match the Win32 BI_* compression codes and go straight into biCompression.
        /// </summary>
        public enum BitmapCompressionMode : uint
        {
            BI_RGB = 0,
            BI_RLE8 = 1,
            BI_RLE4 = 2,
            BI_BITFIELDS = 3,
            BI_JPEG = 4,
            BI_PNG = 5
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RGBQUAD
        {
            public Byte rgbBlue;
            public Byte rgbGreen;
            public Byte rgbRed;
            public Byte rgbReserved;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct BitmapInfoBlock
        {
            public DrawingView.BITMAPINFOHEADER Header;

            /// <summary>
            /// SizeConst = 1 fixes the inline colour table at one RGBQUAD after the header,
            /// matching the BITMAPINFO layout.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.Struct, SizeConst = 1)]
            public RGBQUAD[] ColorTable;
        };

        [DllImport("gdi32.dll")]
        private static extern int StretchDIBits(IntPtr hdc, int hdcX, int hdcY, int nWidth, int nHeight, int x, int y, int srcWidth, int srcHeight, byte[] pBits, [In] ref DrawingView.BitmapInfoBlock bitmapInfo, uint usage, uint rasterOp);

        [DllImport("gdi32.dll")]
        private static extern bool BitBlt(IntPtr hdc, int hdcX, int hdcY, int nWidth, int nHeight, IntPtr hdcSrc, int xSrc, int ySrc, int rasterOp);

        /// <summary>
        /// Win32 raster-operation code 0x00CC0020: copies source pixels unchanged.
        /// </summary>
        public const int SRCCOPY = 13369376;
        public const int COLORONCOLOR = 3;

        [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = true)]
        public static extern bool StretchBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr pSrcDc, int xSrc, int ySrc, int nSrcWidth, int nSrcHeight, int dwRop);
        [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true, ExactSpelling = true)]
        public static extern int SetStretchBltMode(IntPtr hdc, int iStretchMode);
        [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdcPtr);
        [DllImport("gdi32.dll", ExactSpelling = true)]
        public static extern IntPtr SelectObject(IntPtr hdcPtr, IntPtr hObject);
        [DllImport("gdi32.dll", ExactSpelling = true)]
        public static extern bool DeleteDC(IntPtr hdcPtr);
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);


        /// <summary>
        /// Stretches the whole bitmap onto (0,0)-(viewWidth,viewHeight) of gs without keeping its
        /// aspect ratio; e.g. 1920x1080 into 960x540 halves each axis.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnDrawingView(Graphics gs, Bitmap bmp, int viewWidth, int viewHeight)
        {
            // While the HDC is held, gs must not be used for GDI+ drawing; it is handed back only
            // at the end.
            IntPtr destHdc = gs.GetHdc();
            IntPtr srcHdc = CreateCompatibleDC(destHdc);
            // GetHbitmap creates a new GDI bitmap on every call, which must be freed with
            // DeleteObject below.
            IntPtr bitmapPtr = bmp.GetHbitmap();
            // The bitmap has to be selected into a memory DC to serve as StretchBlt's source.
            SelectObject(srcHdc, bitmapPtr);

            // COLORONCOLOR drops surplus rows and columns without blending, which is fast but
            // gives no smoothing when shrinking.
            SetStretchBltMode(destHdc, COLORONCOLOR);
            StretchBlt(destHdc, 0, 0, viewWidth, viewHeight, srcHdc, 0, 0, bmp.Width, bmp.Height, SRCCOPY);

            // The DC is deleted before the bitmap, so the bitmap is no longer selected into a DC
            // when DeleteObject runs.
            DeleteDC(srcHdc);
            DeleteObject(bitmapPtr);
            gs.ReleaseHdc(destHdc);
        }

        #endregion
    }
}
