/*
 * Applies filters to GDI+ bitmaps in two ways. The first group of methods passes locked pixels to
 * native IPCORE routines. Each creates a handle with CreatTIP, locks the source through LockPixels
 * (which keeps the lock in the shared lockedData field) and passes an output buffer sized at 3
 * bytes per pixel. It then closes the handle with ShutDownTVR, releases the lock and rebuilds a
 * bitmap with CreateBitmap or CreateGrayBitmap. The second group works in managed code, through
 * LockBits pointers or GetPixel and SetPixel, on a clone or on the caller's bitmap. Canny
 * detection chains four private passes over one gray array, and the HSV stretch pairs RgbToHsv
 * with HsvToRgb.
 */
using System;
using System.Linq;

namespace ImageProcessing
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Soft.SDK;
    using Soft.Utils;

    /// <summary>
    /// A static-only helper. Public methods take an Image and cast it to Bitmap, so an Image that
    /// is not a Bitmap fails the cast before any pixel is touched.
    /// </summary>
    internal class ImageFilters
    {
        /// <summary>
        /// Holds the BitmapData of the most recent LockPixels call, and the native-filter methods
        /// unlock through it. Between a method's LockPixels and its UnlockBits, nothing may call
        /// LockPixels again, or this field would point at the newer lock and the first one would
        /// never be released.
        /// </summary>
        private static BitmapData lockedData;

        /// <summary>
        /// Locks the whole bitmap for reading and writing in the requested format and returns the
        /// address of the first row. GDI+ converts the pixels when the requested format differs
        /// from the stored one. The caller must later release the lock with UnlockBits(lockedData).
        /// </summary>
        private static IntPtr LockPixels(Bitmap bitmap, PixelFormat format)
        {
            // The lock is stored in the static field, not returned, so the matching UnlockBits
            // call must use lockedData.
            lockedData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, format);
            return lockedData.Scan0;
        }

        /// <summary>
        /// Builds a new bitmap of the given format from a packed buffer whose rows have no padding.
        /// The buffer can be shorter than the bitmap needs, as the loop condition below shows.
        /// </summary>
        private static Bitmap CreateBitmap(int width, int height, byte[] pixels, PixelFormat format)
        {
            Bitmap bitmap = new Bitmap(width, height, format);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, format);
            // Each packed row of width pixels goes to its padded row of the target (stride);
            // rows the buffer does not hold, as for 32bpp in a 3-byte-per-pixel buffer, stay empty.
            int row = width * Image.GetPixelFormatSize(format) / 8;
            // For 24bpp at width 10 and height 2, row is 30 and a 60-byte buffer fills both rows.
            // For 16bpp the same buffer gives rows of 20 bytes, so only the first 40 of its 60
            // bytes are read.
            for (int y = 0; y < height && (y + 1) * row <= pixels.Length; y++)
            {
                // The source offset uses the packed row length and the destination offset uses the
                // stride, because GDI+ pads each row to a multiple of 4 bytes.
                Marshal.Copy(pixels, y * row, data.Scan0 + y * data.Stride, row);
            }
            // The bitmap is unlocked before it is returned, so callers can draw it or lock it
            // again.
            bitmap.UnlockBits(data);
            return bitmap;
        }

        /// <summary>
        /// Wraps one gray byte per pixel, taken from the start of pixels, in an 8bpp indexed bitmap
        /// whose palette maps each index to the same gray level. Only width times height bytes are
        /// read, so a larger buffer is accepted.
        /// </summary>
        private static Bitmap CreateGrayBitmap(byte[] pixels, int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            int stride = data.Stride;
            // padding is the number of bytes GDI+ adds at the end of each row. For width 10 the
            // stride is 12, so 2 bytes are skipped per row.
            int padding = stride - width;
            IntPtr scan0 = data.Scan0;
            int size = stride * height;
            int target = 0;
            int source = 0;
            // A staging buffer of the full strided size lets a single Marshal.Copy fill every row,
            // padding included.
            byte[] buffer = new byte[size];
            ColorPalette palette;
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    buffer[target++] = pixels[source++];
                }
                // Skipping the padding keeps each source row aligned with the start of its stride
                // row. The skipped bytes stay 0.
                target += padding;
            }
            Marshal.Copy(buffer, 0, scan0, size);
            bitmap.UnlockBits(data);
            // ColorPalette has no public constructor, so a palette is taken from a throwaway 8bpp
            // bitmap that already has 256 entries. The template is disposed once the palette has
            // been read.
            using (Bitmap template = new Bitmap(1, 1, PixelFormat.Format8bppIndexed))
            {
                palette = template.Palette;
            }
            for (int level = 0; level < 256; level++)
            {
                // Index 128 becomes RGB 128,128,128, so each stored byte reads directly as its
                // gray level.
                palette.Entries[level] = Color.FromArgb(level, level, level);
            }
            // The Palette getter returns a copy, so the edited entries only take effect once the
            // palette is assigned back here.
            bitmap.Palette = palette;
            return bitmap;
        }

        /// <summary>
        /// Maps a GDI+ pixel format to the ImageBitFormat code that the IPCORE routines receive as
        /// an int. The 32bpp formats with and without alpha share one code, and any format not
        /// listed here, such as 1bpp or 48bpp, falls back to Bgr24.
        /// </summary>
        private static ImageBitFormat ToBitFormat(PixelFormat format)
        {
            if (format == PixelFormat.Format24bppRgb)
            {
                return ImageBitFormat.Bgr24;
            }
            if (format == PixelFormat.Format32bppRgb ||
                format == PixelFormat.Format32bppArgb)
            {
                return ImageBitFormat.Bgra32;
            }
            if (format == PixelFormat.Format8bppIndexed)
            {
                return ImageBitFormat.Gray8;
            }
            if ((format == PixelFormat.Format16bppRgb555)
                || (format == PixelFormat.Format16bppRgb565))
            {
                return ImageBitFormat.Gb16;
            }
            // The fallback also applies to the indexed formats other than 8bpp.
            return ImageBitFormat.Bgr24;
        }

        public static Bitmap ApplyBlur(Image image, PixelFormat format, int kernelSize)
        {
            // The handle from CreatTIP is passed to the native routine and closed by ShutDownTVR
            // after the routine returns.
            IntPtr handle = IPCORE.CreatTIP();
            // The output buffer is sized at 3 bytes per pixel, with no row padding. CreateBitmap
            // copies it row by row into the padded rows of the new bitmap, reading only the part
            // that the format's pixels take (a third of it for 8bpp). For example, a width of 10
            // gives 30 bytes per row, copied into a 32-byte stride.
            byte[] output = new byte[image.Width * image.Height * 3];
            // The source is locked in the requested format, so the routine receives pixels laid
            // out in that format even if the bitmap stores another one. The caller's bitmap itself
            // is locked, not a copy.
            IntPtr input = LockPixels((Bitmap)image, format);
            // Width, height and the format code tell the routine how to read the input. kernelSize
            // is passed through unchanged.
            IPCORE.IPBlur(handle, input, image.Width, image.Height, (int)ToBitFormat(format), kernelSize, output);
            // The lock taken by LockPixels is released inside this branch, which runs when
            // ShutDownTVR returns true.
            if (IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            // The result is a new bitmap in the requested format. image is not disposed here and
            // stays with the caller.
            return CreateBitmap(image.Width, image.Height, output, format);
        }

        public static Bitmap ApplyGaussianBlur(Image image, PixelFormat format, int kernelSize)
        {
            // Follows the same handle, lock, call and rebuild sequence as ApplyBlur. The routine
            // called is IPGaussianBlur, and kernelSize is passed through as given.
            IntPtr handle = IPCORE.CreatTIP();
            byte[] output = new byte[image.Width * image.Height * 3];
            IntPtr input = LockPixels((Bitmap)image, format);
            IPCORE.IPGaussianBlur(handle, input, image.Width, image.Height, (int)ToBitFormat(format), kernelSize, output);
            if (IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmap(image.Width, image.Height, output, format);
        }

        public static Bitmap ApplyMedianBlur(Image image, PixelFormat format, int kernelSize)
        {
            IntPtr handle = IPCORE.CreatTIP();
            byte[] output = new byte[image.Width * image.Height * 3];
            IntPtr input = LockPixels((Bitmap)image, format);
            // IPMedianBlur takes the same arguments as the blur routines. kernelSize is not
            // checked or adjusted here.
            IPCORE.IPMedianBlur(handle, input, image.Width, image.Height, (int)ToBitFormat(format), kernelSize, output);
            if (IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmap(image.Width, image.Height, output, format);
        }

        public static Bitmap ApplyBilateralFilter(Image image, PixelFormat format, int diameter, int sigmaColor, int sigmaSpace)
        {
            IntPtr handle = IPCORE.CreatTIP();
            byte[] output = new byte[image.Width * image.Height * 3];
            IntPtr input = LockPixels((Bitmap)image, format);
            // diameter, sigmaColor and sigmaSpace go to IPBilateralFilter as given, in that order,
            // before the output buffer.
            IPCORE.IPBilateralFilter(handle, input, image.Width, image.Height, (int)ToBitFormat(format), diameter, sigmaColor, sigmaSpace, output);
            if (IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmap(image.Width, image.Height, output, format);
        }

        public static Bitmap EqualizeHistogram(Image image, PixelFormat format)
        {
            // The starting value is overwritten by both branches below. mode is 0 when the
            // format's ImageBitFormat value is below 2, and 1 otherwise.
            int mode = 1;
            // Formats that ToBitFormat does not list take the Bgr24 value here, as they do in
            // every other use of that method.
            if ((int)ToBitFormat(format) < 2)
            {
                mode = 0;
            }
            else
            {
                mode = 1;
            }
            IntPtr handle = IPCORE.CreatTIP();
            byte[] output = new byte[image.Width * image.Height * 3];
            IntPtr input = LockPixels((Bitmap)image, format);
            // The format code and the mode chosen above are passed side by side, so the routine
            // receives both.
            IPCORE.IPEqualizeHist(handle, input, image.Width, image.Height, (int)ToBitFormat(format), mode, output);
            if (IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmap(image.Width, image.Height, output, format);
        }

        public static Bitmap ApplyRetinex(Image image, PixelFormat format, int scale, int strength)
        {
            IntPtr handle = IPCORE.CreatTIP();
            byte[] output = new byte[image.Width * image.Height * 3];
            IntPtr input = LockPixels((Bitmap)image, format);
            // scale and strength reach IPRetinex unchanged. The output buffer again holds 3 bytes
            // per pixel whatever the format.
            IPCORE.IPRetinex(handle, input, image.Width, image.Height, (int)ToBitFormat(format), scale, strength, output);
            if (IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmap(image.Width, image.Height, output, format);
        }

        public static Bitmap AdjustBrightness(Image image, PixelFormat format, int brightness)
        {
            IntPtr handle = IPCORE.CreatTIP();
            byte[] output = new byte[image.Width * image.Height * 3];
            IntPtr input = LockPixels((Bitmap)image, format);
            // brightness is passed as an int without range checks. Any clamping of the pixel
            // values is left to IPBright.
            IPCORE.IPBright(handle, input, image.Width, image.Height, (int)ToBitFormat(format), brightness, output);
            if (IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmap(image.Width, image.Height, output, format);
        }

        public static Bitmap AdjustContrast(Image image, PixelFormat format, double contrast)
        {
            IntPtr handle = IPCORE.CreatTIP();
            byte[] output = new byte[image.Width * image.Height * 3];
            IntPtr input = LockPixels((Bitmap)image, format);
            // contrast is a double here, while BoostContrast passes a fixed value to the same
            // routine.
            IPCORE.IPContrast(handle, input, image.Width, image.Height, (int)ToBitFormat(format), contrast, output);
            if (IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmap(image.Width, image.Height, output, format);
        }

        public static Bitmap AdjustHueSaturation(Image image, float hue, float saturation)
        {
            // The clone is what gets locked and read, so the input's own pixel data is never
            // locked by this method.
            Bitmap copy = (Bitmap)image.Clone();
            // Only 24bpp input is processed. Otherwise the clone comes back unchanged and image is
            // left undisposed.
            if (image.PixelFormat != PixelFormat.Format24bppRgb)
            {
                return copy;
            }
            IntPtr handle = IPCORE.CreatTIP();
            byte[] output = new byte[image.Width * image.Height * 3];
            IntPtr input = LockPixels(copy, PixelFormat.Format24bppRgb);
            // Unlike the other native calls, no format code is passed. The routine gets 24bpp
            // pixels plus hue and saturation as given.
            IPCORE.IPHueSat(handle, input, image.Width, image.Height, hue, saturation, output);
            if (IPCORE.ShutDownTVR(handle))
            {
                copy.UnlockBits(lockedData);
            }
            // The output buffer is read as 24bpp rows, 3 bytes per pixel, which matches its size
            // exactly.
            Bitmap result = CreateBitmap(image.Width, image.Height, output, PixelFormat.Format24bppRgb);
            if (copy != null)
            {
                ((IDisposable)copy).Dispose();
            }
            // On this path the caller's image is disposed as well as the clone, so a caller must
            // not use its image after a processed call. The returned bitmap is a separate object.
            if (image != null)
            {
                ((IDisposable)image).Dispose();
            }
            return result;
        }

        public static Bitmap ApplyFog(Image image, PixelFormat format, int level, int radius)
        {
            IntPtr handle = IPCORE.CreatTIP();
            byte[] output = new byte[image.Width * image.Height * 3];
            IntPtr input = LockPixels((Bitmap)image, format);
            // level and radius are passed to IPReFog unchanged, after the format code.
            IPCORE.IPReFog(handle, input, image.Width, image.Height, (int)ToBitFormat(format), level, radius, output);
            if (IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmap(image.Width, image.Height, output, format);
        }

        public static Bitmap ApplySharpen(Image image, PixelFormat format)
        {
            IntPtr handle = IPCORE.CreatTIP();
            byte[] output = new byte[image.Width * image.Height * 3];
            IntPtr input = LockPixels((Bitmap)image, format);
            // IPSharp takes no strength argument. Only the image, its size and the format code are
            // sent.
            IPCORE.IPSharp(handle, input, image.Width, image.Height, (int)ToBitFormat(format), output);
            if (IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmap(image.Width, image.Height, output, format);
        }

        public static Bitmap UndistortImage(Image image, PixelFormat format, double fx, double fy, double cx, double cy, double k1, double k2)
        {
            // Formats whose ImageBitFormat value is below 3 come back as the same object, neither
            // copied nor processed, so the caller must not dispose both input and result.
            if ((int)ToBitFormat(format) < 3)
            {
                return (Bitmap)image;
            }
            IntPtr handle = IPCORE.CreatTIP();
            byte[] output = new byte[image.Width * image.Height * 3];
            IntPtr input = LockPixels((Bitmap)image, format);
            // fx, fy, cx, cy, k1 and k2 reach IPUndistor unchanged and in that order.
            IPCORE.IPUndistor(handle, input, image.Width, image.Height, (int)ToBitFormat(format), fx, fy, cx, cy, k1, k2, output);
            if (IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmap(image.Width, image.Height, output, format);
        }

        public static Bitmap BoostContrast(Image image, PixelFormat format, int level)
        {
            if ((int)ToBitFormat(format) < 3)
            {
                return (Bitmap)image;
            }
            IntPtr handle = IPCORE.CreatTIP();
            byte[] output = new byte[image.Width * image.Height * 3];
            IntPtr input = LockPixels((Bitmap)image, format);
            // Calls the same native contrast routine as AdjustContrast, with a fixed contrast
            // value of 2, once the format check has passed.
            IPCORE.IPContrast(handle, input, image.Width, image.Height, (int)ToBitFormat(format), 2, output);
            if (IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmap(image.Width, image.Height, output, format);
        }

        public static Bitmap ApplyGamma(Image image, PixelFormat format, float gamma)
        {
            IntPtr handle = IPCORE.CreatTIP();
            byte[] output = new byte[image.Width * image.Height * 3];
            IntPtr input = LockPixels((Bitmap)image, format);
            // gamma is a float and is passed as given, with no check for zero or negative values.
            IPCORE.IPGamma(handle, input, image.Width, image.Height, (int)ToBitFormat(format), gamma, output);
            if (IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmap(image.Width, image.Height, output, format);
        }

        public static Bitmap BalanceColors(Image image, PixelFormat format, float strength)
        {
            // The same format gate as UndistortImage applies: a low format value returns the input
            // object itself.
            if ((int)ToBitFormat(format) < 3)
            {
                return (Bitmap)image;
            }
            IntPtr handle = IPCORE.CreatTIP();
            byte[] output = new byte[image.Width * image.Height * 3];
            IntPtr input = LockPixels((Bitmap)image, format);
            // strength goes to IPColorBanlance unchanged. GammaThenBalance and GaussianThenBalance
            // derive it from their level argument.
            IPCORE.IPColorBanlance(handle, input, image.Width, image.Height, (int)ToBitFormat(format), strength, output);
            if (IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmap(image.Width, image.Height, output, format);
        }

        public static Bitmap OtsuSegment(Image image, PixelFormat format)
        {
            // The format gate returns the input object unchanged, so the result is gray only when
            // the routine actually runs.
            if ((int)ToBitFormat(format) < 3)
            {
                return (Bitmap)image;
            }
            IntPtr handle = IPCORE.CreatTIP();
            byte[] output = new byte[image.Width * image.Height * 3];
            IntPtr input = LockPixels((Bitmap)image, format);
            IPCORE.IPOstuSegment(handle, input, image.Width, image.Height, (int)ToBitFormat(format), output);
            if (IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            // The routine's output is read as one gray byte per pixel. CreateGrayBitmap uses the
            // first width times height bytes of the 3-bytes-per-pixel buffer and returns an 8bpp
            // indexed bitmap.
            return CreateGrayBitmap(output, image.Width, image.Height);
        }

        public static Bitmap DetectEdges(Image image, PixelFormat format, int threshold)
        {
            if ((int)ToBitFormat(format) < 3)
            {
                return (Bitmap)image;
            }
            IntPtr handle = IPCORE.CreatTIP();
            byte[] output = new byte[image.Width * image.Height * 3];
            IntPtr input = LockPixels((Bitmap)image, format);
            // threshold is passed to IPEdgeDetect as given, after the format code.
            IPCORE.IPEdgeDetect(handle, input, image.Width, image.Height, (int)ToBitFormat(format), threshold, output);
            if (IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            // As in OtsuSegment, the result is an 8bpp gray bitmap whatever the input format was.
            return CreateGrayBitmap(output, image.Width, image.Height);
        }

        public static Bitmap GammaThenBalance(Image image, PixelFormat format, float level)
        {
            // Both steps use the pixel format of the image they receive. The gamma step creates a
            // new bitmap, and that bitmap, not the caller's, is what BalanceColors gets.
            image = ApplyGamma(
                image, image.PixelFormat, 0.5f);
            // Strength is level times 4 plus 100, so level 5 gives 120 and level 0 gives 100. If
            // the gamma result's format maps below 3, BalanceColors returns that result unchanged.
            return BalanceColors(image, image.PixelFormat, (level * 4f) + 100f);
        }

        public static Bitmap GaussianThenBalance(Image image, PixelFormat format, float level)
        {
            image = ApplyGaussianBlur(image, image.PixelFormat, 5);
            // The blur result is passed on with kernel size 5, and the same strength formula as
            // GammaThenBalance is applied.
            return BalanceColors(image, image.PixelFormat, (level * 4f) + 100f);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image ToGrayscale(Image image, AlgorithmsType algorithm)
        {
            int width = image.Width;
            int height = image.Height;
            // Works on a clone, so the caller's image is left unchanged.
            Bitmap bitmap = (Bitmap)image.Clone();
            Rectangle rect = new Rectangle(0, 0, width, height);
            ImageLockMode mode = ImageLockMode.ReadWrite;
            // Locking as 32bppArgb makes GDI+ convert any stored format to 4 bytes per pixel in B,
            // G, R, A order. Because 4 times width is already a multiple of 4, the rows have no
            // padding, which lets one copy move the whole image.
            PixelFormat format = PixelFormat.Format32bppArgb;
            BitmapData data = bitmap.LockBits(rect, mode, format);
            IntPtr scan0 = data.Scan0;
            int length = width * height * 4;
            byte[] pixels = new byte[length];
            Marshal.Copy(scan0, pixels, 0, length);
            // The index steps by 4, so offsets 0, 1 and 2 are blue, green and red, and alpha at
            // offset 3 is never changed.
            for (int index = 0; index < pixels.Length; index += 4)
            {
                int gray = 0;
                // An algorithm value that matches no case leaves gray at 0, which turns the pixel
                // black.
                switch (algorithm)
                {
                    // Keeps the largest of B, G and R. For B 10, G 200 and R 50 the result is 200.
                    case AlgorithmsType.maxPixel:
                        gray = pixels[index] > pixels[index + 1] ? pixels[index] : pixels[index + 1];
                        gray = gray > pixels[index + 2] ? gray : pixels[index + 2];
                        break;
                    // With integer division, the same pixel gives (10 + 200 + 50) / 3 = 86.
                    case AlgorithmsType.average:
                        gray = (pixels[index] + pixels[index + 1] + pixels[index + 2]) / 3;
                        break;
                    // The weights 0.114, 0.587 and 0.299 apply to B, G and R. The same pixel gives
                    // 1.14 + 117.4 + 14.95, truncated to 133.
                    case AlgorithmsType.Weight:
                        gray = (int)(pixels[index] * 0.114 + pixels[index + 1] * 0.587 + pixels[index + 2] * 0.299);
                        break;
                }
                // Only the three colour bytes are written, so transparency carries over to the
                // result.
                for (int channel = 0; channel < 3; channel++)
                {
                    pixels[index + channel] = (byte)gray;
                }
            }
            // The edited buffer is copied back over the locked clone before it is unlocked, which
            // is what makes the change visible.
            Marshal.Copy(pixels, 0, scan0, length);
            bitmap.UnlockBits(data);
            return bitmap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image ApplyLaplacianSharpen(Image image)
        {
            // Any exception inside the loops returns the input image itself, unchanged.
            try
            {
                int height = image.Height;
                int width = image.Width;
                // The result is a new bitmap in the default format for this constructor, separate
                // from both the input and the clone.
                Bitmap result = new Bitmap(width, height);
                Bitmap source = (Bitmap)image.Clone();
                Color pixel;
                // The kernel weights sum to 1, so a flat area keeps its value: 9 × 100 − 8 × 100 =
                // 100. A centre of 200 among 100s gives 1800 − 800 = 1000, which is clamped to
                // 255.
                int[] kernel = new int[]
                {
                    -1, -1, -1,
                    -1, 9, -1,
                    -1, -1, -1
                };
                // x and y skip the outer ring, so every neighbour read stays inside the image.
                for (int x = 1; x < (width - 1); x++)
                {
                    for (int y = 1; y < (height - 1); y++)
                    {
                        int red = 0;
                        int green = 0;
                        int blue = 0;
                        int index = 0;
                        for (int dy = -1; dy <= 1; dy++)
                        {
                            for (int dx = -1; dx <= 1; dx++)
                            {
                                // Each output pixel costs nine GetPixel calls, with the kernel
                                // index following the same row-by-row order as the array above.
                                pixel = source.GetPixel(x + dx, y + dy);
                                red += pixel.R * kernel[index];
                                green += pixel.G * kernel[index];
                                blue += pixel.B * kernel[index];
                                index++;
                            }
                        }
                        // Each channel is clamped to 0..255 before Color.FromArgb, which would
                        // throw on values outside that range.
                        red = red > 255 ? 255 : red;
                        red = red < 0 ? 0 : red;
                        green = green > 255 ? 255 : green;
                        green = green < 0 ? 0 : green;
                        blue = blue > 255 ? 255 : blue;
                        blue = blue < 0 ? 0 : blue;
                        result.SetPixel(x - 1, y - 1, Color.FromArgb(red, green, blue));
                    }
                }
                // Only the clone is disposed. image stays with the caller.
                source.Dispose();
                return result;
            }
            catch (Exception)
            {
                return image;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image AutoWhiteBalance(Image image)
        {
            BitmapData data;
            Bitmap bitmap = (Bitmap)image.Clone();
            // The lock uses the image's own format, but the loops step 3 bytes per pixel and read
            // B, G and R at offsets 0, 1 and 2.
            data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, image.PixelFormat);
            int width, height, stride, x, y;
            int threshold = 0;
            int count = 0;
            int sumBlue = 0;
            int sumGreen = 0;
            int sumRed = 0;
            // ratio is a percentage: the brightest 2 percent of pixels, ranked by channel sum,
            // serve as the white reference.
            int ratio = 2;
            int sum = 0;
            unsafe
            {
                byte* row, scan0;
                // The 768 slots cover every possible sum of three bytes, 0 to 765.
                int[] histogram = new int[768];
                width = bitmap.Width;
                height = bitmap.Height;
                stride = data.Stride;
                scan0 = (byte*)(void*)data.Scan0;
                // Each pixel's sum is stored so that the second pass can compare it with the
                // threshold without reading the channels twice.
                int[] sums = new int[width * height];
                int maxSum = 0;
                int maxGray = 0;
                for (y = 0; y < height; ++y)
                {
                    row = scan0 + (y * stride);
                    for (x = 0; x < width; ++x)
                    {
                        sum = (short)(*row + row[1] + row[2]);
                        if (sum > maxSum)
                        {
                            // maxGray is the brightest pixel's channel sum divided by 3. It
                            // becomes the level that the reference white is scaled to.
                            maxSum = sum;
                            maxGray = sum / 3;
                        }
                        ++histogram[sum];
                        sums[(y * width) + x] = sum;
                        row += 3;
                    }
                }
                sum = 0;
                // Walks from the top bin down until the count passes 2 percent of the pixels. For
                // 10000 pixels the limit is 200, and threshold is the first sum at which more than
                // 200 pixels lie at or above it.
                for (y = 767; y >= 0; y--)
                {
                    sum += histogram[y];
                    // With fewer than 50 pixels the limit is 0, so threshold becomes the highest
                    // sum present.
                    if (sum > (((width * height) * ratio) / 100))
                    {
                        threshold = y;
                        break;
                    }
                }
                for (y = 0; y < height; ++y)
                {
                    row = scan0 + (y * stride);
                    for (x = 0; x < width; ++x)
                    {
                        // Only sums strictly above threshold count, so pixels in the threshold bin
                        // itself are left out. A one-colour image puts every pixel in that bin and
                        // ends with count 0.
                        if (sums[(y * width) + x] > threshold) { sumBlue += *row; sumGreen += row[1]; sumRed += row[2]; ++count; }
                        row += 3;
                    }
                }
                // When no pixel passes, the clone is returned as it is.
                if (count == 0) { bitmap.UnlockBits(data); return bitmap; }
                // Integer averages per channel over the reference pixels. These are the divisors
                // in the scaling pass.
                sumBlue /= count; sumGreen /= count; sumRed /= count;
                for (y = 0; y < height; ++y)
                {
                    row = scan0 + (y * stride);
                    for (x = 0; x < width; ++x)
                    {
                        // Each channel is scaled by maxGray divided by the average of its bright
                        // pixels. This maps the reference white to gray. A channel whose bright-area
                        // average is 0 (pure red highlights have no blue or green) is left as it is.
                        int blue = sumBlue == 0 ? *row : (*row * maxGray) / sumBlue;
                        int green = sumGreen == 0 ? row[1] : (row[1] * maxGray) / sumGreen;
                        int red = sumRed == 0 ? row[2] : (row[2] * maxGray) / sumRed;
                        // With maxGray 240 and a blue average of 200, a blue of 100 becomes 100 ×
                        // 240 / 200 = 120. Any result above 255 is clamped.
                        if (red > 255) red = 255; else if (red < 0) red = 0;
                        if (green > 255) green = 255; else if (green < 0) green = 0;
                        if (blue > 255) blue = 255; else if (blue < 0) blue = 0;
                        *row = (byte)blue;
                        row[1] = (byte)green;
                        row[2] = (byte)red;
                        row += 3;
                    }
                }
            }
            bitmap.UnlockBits(data);
            return bitmap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image EqualizeChannels(Image image)
        {
            BitmapData data;
            // No clone is made. The caller's bitmap is locked, changed in place and returned as
            // the same object.
            Bitmap bitmap = (Bitmap)image;
            data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, image.PixelFormat);
            int width, height, stride, x, y, cumulative;
            // One histogram is shared by blue, green and red, so all three channels are remapped
            // through the same lookup table.
            int[] histogram = new int[256];
            byte[] lookup = new byte[256];
            unsafe
            {
                byte* scan0;
                width = bitmap.Width;
                height = bitmap.Height;
                stride = data.Stride;
                scan0 = (byte*)(void*)data.Scan0;
                for (y = 0; y < height; ++y)
                {
                    byte* row;
                    row = (scan0 + (y * stride));
                    for (x = 0; x < width; ++x)
                    {
                        // The three bytes at offsets 0, 1 and 2 are counted, and then the pointer
                        // moves 3 bytes to the next pixel.
                        histogram[(int)*row] += 1;
                        histogram[(int)row[1]] += 1;
                        histogram[(int)row[2]] += 1;
                        row += 3;
                    }
                }
                cumulative = 0;
                for (y = 0; y < 256; ++y)
                {
                    cumulative += histogram[y];
                    // lookup maps a level to its cumulative share of all 3 × width × height
                    // samples, scaled to 255 and truncated. For a 2x1 image whose six samples are
                    // three 0s and three 255s, lookup[0] is 3/6 × 255 = 127 and lookup[255] is
                    // 255.
                    lookup[y] = (byte)((((float)cumulative) / ((float)((width * height) * 3))) * 255f);
                }
                for (y = 0; y < height; ++y)
                {
                    byte* row;
                    row = (scan0 + (y * stride));
                    // Here x counts bytes and steps by 3 per pixel, so the row ends at width × 3.
                    for (x = 0; x < (width * 3); x += 3)
                    {
                        row[x] = lookup[(int)row[x]];
                        row[x + 1] = lookup[(int)row[x + 1]];
                        row[x + 2] = lookup[(int)row[x + 2]];
                    }
                }
            }
            bitmap.UnlockBits(data);
            return bitmap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image StretchSaturation(Image image)
        {
            Bitmap bitmap = ((Bitmap)image.Clone());
            int width = bitmap.Width;
            int height = bitmap.Height;
            int x, y;
            // The starting values, 1 for the minimums and 0 for the maximums, are the ends of the
            // 0..1 range, so the first pixel sets both.
            float maxSaturation = 0, minSaturation = 1, maxValue = (float)0, minValue = 1;
            for (y = 0; y < height; y++)
            {
                for (x = 0; x < width; x++)
                {
                    // The GetPixel and SetPixel calls cover every pixel in two full passes, one to
                    // find the ranges and one to rewrite the pixels.
                    Color pixel = bitmap.GetPixel(x, y);
                    float hue = pixel.GetHue();
                    float saturation = pixel.GetSaturation();
                    float value = pixel.GetBrightness();
                    // The GDI+ hue, saturation and brightness values are overwritten here. The RGB
                    // bytes go in scaled to 0..1, so value comes out in 0..1 like saturation.
                    RgbToHsv(pixel.R / 255f, pixel.G / 255f, pixel.B / 255f, ref hue, ref saturation, ref value);
                    if (saturation > maxSaturation) maxSaturation = saturation;
                    if (saturation < minSaturation) minSaturation = saturation;
                    if (value > maxValue) maxValue = value;
                    if (value < minValue) minValue = value;
                }
            }
            for (y = 0; y < height; y++)
            {
                for (x = 0; x < width; x++)
                {
                    Color pixel = bitmap.GetPixel(x, y);
                    float hue = pixel.GetHue();
                    float saturation = pixel.GetSaturation();
                    float value = pixel.GetBrightness();
                    RgbToHsv(pixel.R / 255f, pixel.G / 255f, pixel.B / 255f, ref hue, ref saturation, ref value);
                    // The range found in the first pass is stretched linearly to 0..1, so a
                    // saturation range of 0.2 to 0.6 takes 0.4 to 0.5. When every pixel shares one
                    // value it is left as it is, which avoids a zero divisor.
                    if (maxSaturation != minSaturation) saturation = (saturation - Math.Min(maxSaturation, minSaturation)) / (Math.Max(maxSaturation, minSaturation) - Math.Min(maxSaturation, minSaturation));
                    if (maxValue != minValue) value = (value - Math.Min(maxValue, minValue)) / (Math.Max(maxValue, minValue) - Math.Min(maxValue, minValue));
                    float red = 0, green = 0, blue = 0;
                    HsvToRgb(hue, saturation, value, ref red, ref green, ref blue);
                    // Channels at or above 1 map to 255, and the rest are scaled and truncated.
                    // Color.FromArgb with three values gives full alpha, so the clone's alpha is
                    // not kept.
                    bitmap.SetPixel(x, y, Color.FromArgb((int)(red < 1 ? red * 255.0f : 255.0f), (int)(green < 1 ? green * 255.0f : 255.0f), (int)(blue < 1 ? blue * 255.0f : 255.0f)));
                }
            }
            return bitmap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RgbToHsv(float red, float green, float blue, ref float hue, ref float saturation, ref float value)
        {
            float min = Math.Min(Math.Min(red, green), blue);
            float max = Math.Max(Math.Max(red, green), blue);
            value = max;
            float delta = max - min;
            // Black has no hue or saturation and returns early with both set to 0.
            if (max != 0)
            {
                saturation = delta / max;
            }
            else
            {
                saturation = 0;
                hue = 0;
                return;
            }
            // For a gray pixel that is not black, delta is 0 and this branch computes 0/0, which
            // is NaN in float. StretchSaturation never reads that hue: the gray pixel sets
            // minSaturation to 0, so its stretched saturation stays 0 and HsvToRgb returns before
            // using hue.
            if (red == max)
            {
                hue = (green - blue) / delta;
            }
            else if (green == max)
            {
                hue = 2 + ((blue - red) / delta);
            }
            else
            {
                hue = 4 + ((red - green) / delta);
            }
            // The sector value, from −1 to 5, becomes degrees. A negative angle from the red
            // branch, such as −30 when green is below blue, wraps to 330.
            hue = hue * 60;
            if (hue < 0)
            {
                hue = hue + 360;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void HsvToRgb(float hue, float saturation, float value, ref float red, ref float green, ref float blue)
        {
            // Zero saturation is gray: all channels take value, and hue is never read.
            if (saturation == 0)
            {
                red = green = blue = value;
                return;
            }
            hue = hue / 60;
            // sector is the 60-degree slice. A hue below 360 gives 0 to 5, and the default branch
            // handles 5.
            int sector = (int)Math.Floor(hue);
            float fraction = hue - sector;
            // p, q and t are the low, falling and rising channel levels. For hue 90, saturation 1
            // and value 1, sector is 1 and fraction 0.5, giving p 0, q 0.5 and t 0.5, so case 1
            // yields red 0.5, green 1 and blue 0.
            float p = value * (1 - saturation);
            float q = value * (1 - (saturation * fraction));
            float t = value * (1 - (saturation * (1 - fraction)));
            switch (sector)
            {
                case 0:
                    red = value;
                    green = t;
                    blue = p;
                    break;
                case 1:
                    red = q;
                    green = value;
                    blue = p;
                    break;
                case 2:
                    red = p;
                    green = value;
                    blue = t;
                    break;
                case 3:
                    red = p;
                    green = q;
                    blue = value;
                    break;
                case 4:
                    red = t;
                    green = p;
                    blue = value;
                    break;
                default:
                    red = value;
                    green = p;
                    blue = q;
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap OffsetChannels(Bitmap bitmap, int redOffset, int greenOffset, int blueOffset)
        {
            BitmapData data;
            Bitmap result = ((Bitmap)bitmap.Clone());
            // The clone is locked in its own format, while the loop below steps 3 bytes per pixel
            // in B, G, R order.
            data = result.LockBits(new Rectangle(0, 0, result.Width, result.Height), ImageLockMode.ReadWrite, result.PixelFormat);
            int width = result.Width;
            int height = result.Height;
            int stride = data.Stride;
            int x, y;
            unsafe
            {
                byte* row;
                byte* scan0 = (byte*)(void*)data.Scan0;
                for (y = 0; y < height; ++y)
                {
                    row = scan0 + (y * stride);
                    for (x = 0; x < width; ++x)
                    {
                        // Each sum is clamped to 0..255, so 250 plus 10 gives 255 and 5 minus 10
                        // gives 0.
                        int value = *row + blueOffset;
                        if (value > 255)
                        {
                            value = 255;
                        }

                        if (value < 0)
                        {
                            value = 0;
                        }

                        *row = (byte)value;
                        // Offset 1 is green. It is clamped the same way before being stored.
                        value = row[1] + greenOffset;

                        if (value > 255)
                        {
                            value = 255;
                        }

                        if (value < 0)
                        {
                            value = 0;
                        }

                        row[1] = (byte)value;
                        // Offset 2 is red, the last byte of the 3-byte step.
                        value = row[2] + redOffset;

                        if (value > 255)
                        {
                            value = 255;
                        }

                        if (value < 0)
                        {
                            value = 0;
                        }

                        row[2] = (byte)value;
                        row += 3;
                    }
                }
            }
            result.UnlockBits(data);
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image AdjustHslFactors(Image image, double saturation, double lightness, double hue)
        {
            // The percentage arguments are turned into deltas on a 0..255 scale. For example, a
            // value of 50 gives 63.5. The hue argument is a shift in degrees.
            double saturationDelta = 127.0 * saturation / 100.0;
            double lightnessDelta = 127.0 * lightness / 100.0;
            unsafe
            {
                double minimum, maximum, delta, sum, hueOffset, hueNumerator, hueAngle, sat, light, low, high, span, angle;
                BitmapData data;
                Bitmap bitmap = (Bitmap)image.Clone();
                // The clone is locked in its own format, and the loop steps 3 bytes per pixel with
                // blue first.
                data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, bitmap.PixelFormat);
                int width = bitmap.Width;
                int height = bitmap.Height;
                int stride = data.Stride;
                int x, y;
                byte* row;
                byte* scan0 = (byte*)(void*)data.Scan0;
                for (y = 0; y < height; ++y)
                {
                    double red = 0, green = 0, blue = 0;
                    row = scan0 + (y * stride);
                    for (x = 0; x < width; ++x)
                    {
                        // Bytes come in B, G, R order, so offset 2 is red.
                        blue = *row;
                        green = row[1];
                        red = row[2];
                        minimum = red;
                        if (green < minimum) minimum = green;
                        if (blue < minimum) minimum = blue;
                        maximum = red;
                        // hueOffset and hueNumerator select the hue formula for whichever channel
                        // is largest. Ties keep the earlier channel, because the tests use strict
                        // greater-than.
                        hueOffset = 0.0;
                        hueNumerator = (green - blue);
                        if (green > maximum) { maximum = green; hueOffset = 120.0; hueNumerator = (blue - red); }
                        if (blue > maximum) { maximum = blue; hueOffset = 240.0; hueNumerator = (red - green); }
                        delta = maximum - minimum;
                        sum = maximum + minimum;
                        light = 0.5 * sum;
                        // A gray pixel (delta 0) gets saturation 0 and hue 0; a saturation delta
                        // can still send it through the colour branch, which reads that hue.
                        if (delta == 0) { hueAngle = 0.0; sat = 0.0; }
                        else if (light < 127.5)
                            sat = 255.0 * delta / sum;
                        else
                            sat = 255.0 * delta / (510.0 - sum);
                        // Pure red, 255,0,0, gives delta 255, sum 255 and light 127.5. The second
                        // branch then sets sat to 255 × 255 / 255 = 255, and hueAngle becomes 0.
                        hueAngle = delta == 0 ? 0.0 : hueOffset + 60.0 * hueNumerator / delta;
                        if (hueAngle < 0.0) hueAngle = hueAngle + 360.0;
                        if (hueAngle >= 360.0) hueAngle = hueAngle - 360.0;
                        // The hue argument is added in degrees and then wrapped once in each
                        // direction.
                        hueAngle = hueAngle + (double)hue;
                        if (hueAngle < 0.0) hueAngle = hueAngle + 360.0;
                        if (hueAngle >= 360.0) hueAngle = hueAngle - 360.0;
                        // The saturation and lightness deltas are added on the 0..255 scale and
                        // clamped. A result of exactly 0 takes the gray branch below.
                        sat = sat + (double)saturationDelta;
                        if (sat < 0.0) sat = 0.0;
                        if (sat > 255.0) sat = 255.0;
                        light = light + (double)lightnessDelta;
                        if (light < 0.0) light = 0.0;
                        if (light > 255.0) light = 255.0;
                        if (sat == 0.0) { red = light; green = light; blue = light; }
                        else
                        {
                            // The inverse uses a 0..255 scale, where 0.00392156862745098 is 1/255.
                            // high is light × (255 + sat) / 255 below mid-lightness, and light +
                            // sat − light × sat / 255 above it.
                            if (light < 127.5)
                                high = 0.00392156862745098 * light * (255.0 + sat);
                            else
                                high = light + sat - 0.00392156862745098 * sat * light;
                            low = 2.0 * light - high;
                            span = high - low;
                            // Red reads the hue shifted by 120 degrees, green reads the hue itself
                            // and blue reads the hue minus 120. Since 0.0166... is 1/60, each
                            // channel ramps up over 0..60, holds high over 60..180 and ramps down
                            // over 180..240.
                            angle = hueAngle + 120.0;
                            if (angle >= 360.0) angle = angle - 360.0;
                            if (angle < 60.0) red = low + span * angle * 0.0166666666666666666666666666666667;
                            else if (angle < 180.0) red = high;
                            else if (angle < 240.0) red = low + span * (4.0 - angle * 0.0166666666666666666666666666666667);
                            else red = low;

                            angle = hueAngle;
                            if (angle < 60.0) green = low + span * angle * 0.0166666666666666666666666666666667;
                            else if (angle < 180.0) green = high;
                            else if (angle < 240.0) green = low + span * (4.0 - angle * 0.0166666666666666666666666666666667);
                            else green = low;

                            // For pure red with no deltas, high is 127.5 + 255 − 127.5 = 255 and
                            // low is 0. Red's angle of 120 gives 255, green's 0 gives 0 and blue's
                            // 240 gives 0, so the pixel comes back unchanged.
                            angle = hueAngle - 120.0;
                            if (angle < 0.0) angle = angle + 360.0;
                            if (angle < 60.0) blue = low + span * angle * 0.0166666666666666666666666666666667;
                            else if (angle < 180.0) blue = high;
                            else if (angle < 240.0) blue = low + span * (4.0 - angle * 0.0166666666666666666666666666666667);
                            else blue = low;
                        }
                        *row = (byte)blue;
                        // Casting to byte truncates the fraction. The computed channels lie
                        // between low and high, which stay within 0..255.
                        row[1] = (byte)green;
                        row[2] = (byte)red;
                        row += 3;
                    }
                }
                bitmap.UnlockBits(data);
                return bitmap;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image AdjustHsbFactors(Image image, double saturation, double brightness, double hue)
        {
            // This uses GetPixel and SetPixel, so it works on any pixel format those calls accept
            // and keeps alpha. The percentage arguments become deltas on a 0..255 scale, as in
            // AdjustHslFactors.
            double saturationDelta = 127.0 * saturation / 100.0;
            double brightnessDelta = 127.0 * brightness / 100.0;
            // Works on a clone, so the caller's image is left unchanged.
            Bitmap bitmap = (Bitmap)image.Clone();
            int width = bitmap.Width;
            int height = bitmap.Height;
            unsafe
            {
                double minimum, maximum, delta, sum, hueOffset, hueNumerator, hueAngle, sat, light, low, high, span, angle;
                for (int y = 0; y < height; ++y)
                {
                    double alpha = 0, red = 0, green = 0, blue = 0;
                    for (int x = 0; x < width; ++x)
                    {
                        Color pixel = bitmap.GetPixel(x, y);
                        // Alpha is read here and written back unchanged when the pixel is set.
                        alpha = pixel.A;
                        red = pixel.R;
                        green = pixel.G;
                        blue = pixel.B;
                        minimum = red;
                        if (green < minimum) minimum = green;
                        if (blue < minimum) minimum = blue;
                        maximum = red;
                        hueOffset = 0.0;
                        hueNumerator = (green - blue);
                        if (green > maximum) { maximum = green; hueOffset = 120.0; hueNumerator = (blue - red); }
                        if (blue > maximum) { maximum = blue; hueOffset = 240.0; hueNumerator = (red - green); }
                        delta = maximum - minimum;
                        sum = maximum + minimum;
                        light = 0.5 * sum;
                        // The conversion to and from hue, saturation and lightness matches
                        // AdjustHslFactors step for step, and brightnessDelta is added to that
                        // same lightness value.
                        if (delta == 0) { hueAngle = 0.0; sat = 0.0; }
                        else if (light < 127.5)
                            sat = 255.0 * delta / sum;
                        else
                            sat = 255.0 * delta / (510.0 - sum);
                        hueAngle = delta == 0 ? 0.0 : hueOffset + 60.0 * hueNumerator / delta;
                        if (hueAngle < 0.0) hueAngle = hueAngle + 360.0;
                        if (hueAngle >= 360.0) hueAngle = hueAngle - 360.0;
                        // The hue shift is added and then wrapped once each way. A shift beyond
                        // -360..360 can leave the angle outside 0..360.
                        hueAngle = hueAngle + (double)hue;
                        if (hueAngle < 0.0) hueAngle = hueAngle + 360.0;
                        if (hueAngle >= 360.0) hueAngle = hueAngle - 360.0;
                        sat = sat + (double)saturationDelta;
                        if (sat < 0.0) sat = 0.0;
                        if (sat > 255.0) sat = 255.0;
                        light = light + (double)brightnessDelta;
                        if (light < 0.0) light = 0.0;
                        if (light > 255.0) light = 255.0;
                        if (sat == 0.0) { red = light; green = light; blue = light; }
                        else
                        {
                            if (light < 127.5)
                                high = 0.00392156862745098 * light * (255.0 + sat);
                            else
                                high = light + sat - 0.00392156862745098 * sat * light;
                            low = 2.0 * light - high;
                            span = high - low;
                            angle = hueAngle + 120.0;
                            if (angle >= 360.0) angle = angle - 360.0;
                            if (angle < 60.0) red = low + span * angle * 0.0166666666666666666666666666666667;
                            else if (angle < 180.0) red = high;
                            else if (angle < 240.0) red = low + span * (4.0 - angle * 0.0166666666666666666666666666666667);
                            else red = low;

                            angle = hueAngle;
                            if (angle < 60.0) green = low + span * angle * 0.0166666666666666666666666666666667;
                            else if (angle < 180.0) green = high;
                            else if (angle < 240.0) green = low + span * (4.0 - angle * 0.0166666666666666666666666666666667);
                            else green = low;

                            angle = hueAngle - 120.0;
                            if (angle < 0.0) angle = angle + 360.0;
                            if (angle < 60.0) blue = low + span * angle * 0.0166666666666666666666666666666667;
                            else if (angle < 180.0) blue = high;
                            else if (angle < 240.0) blue = low + span * (4.0 - angle * 0.0166666666666666666666666666666667);
                            else blue = low;
                        }
                        // Color.FromArgb throws outside 0..255. The truncated channels stay inside
                        // that range for the same reason as in AdjustHslFactors.
                        bitmap.SetPixel(x, y, Color.FromArgb((int)alpha, (int)red, (int)green, (int)blue));
                    }
                }
            }
            return bitmap;
        }

        /// <summary>
        /// This inverts B, G and R on a clone, stepping by its pixel size, so a 32bpp pixel keeps
        /// its fourth (alpha) byte.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap InvertColors(Image image)
        {
            BitmapData data;
            Bitmap bitmap = ((Bitmap)image.Clone());
            data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, bitmap.PixelFormat);
            int width = bitmap.Width;
            int height = bitmap.Height;
            int stride = data.Stride;
            // bytesPerPixel comes from the format: 3 for 24bpp and 4 for 32bpp.
            int bytesPerPixel = Image.GetPixelFormatSize(bitmap.PixelFormat) / 8;
            int x, y;
            unsafe
            {
                byte* row;
                byte* scan0 = (byte*)(void*)data.Scan0;
                for (y = 0; y < height; ++y)
                {
                    row = scan0 + (y * stride);
                    for (x = 0; x < width; ++x)
                    {
                        *row = (byte)(255 - *row); row[1] = (byte)(255 - row[1]); row[2] = (byte)(255 - row[2]);
                        // A blue of 200 becomes 55. The pointer then moves by the full pixel size
                        // to the next pixel.
                        row += bytesPerPixel;
                    }
                }
            }
            bitmap.UnlockBits(data);
            return bitmap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap CannyEdgeDetect(Bitmap bitmap, int highThreshold, int lowThreshold)
        {
            // A null bitmap gives null. Otherwise the caller's bitmap is locked, overwritten in
            // place and returned.
            if (bitmap != null)
            {
                BitmapData data;
                Bitmap source = bitmap;
                data = source.LockBits(new Rectangle(0, 0, source.Width, source.Height), ImageLockMode.ReadWrite, source.PixelFormat);
                int width = source.Width;
                int height = source.Height;
                int stride = data.Stride;
                int x, y;
                unsafe
                {
                    byte* row;
                    byte* scan0 = (byte*)(void*)data.Scan0;
                    // gray is indexed [x, y]. It is read by the gradient pass, overwritten by
                    // suppression and ends as the 0 or 255 edge map.
                    int[,] gray = new int[width, height];
                    // Only Format32bppArgb steps 4 bytes. Every other format is read as 3 bytes
                    // per pixel.
                    int bytesPerPixel = 3;
                    if (source.PixelFormat == PixelFormat.Format32bppArgb)
                    {
                        bytesPerPixel = 4;
                    }

                    for (y = 0; y < height; ++y)
                    {
                        row = scan0 + (y * stride);
                        for (x = 0; x < width; ++x)
                        {
                            // The weights are the same B, G, R luminance weights as in
                            // ToGrayscale.
                            gray[x, y] = (short)((*row * 0.114) + (row[1] * 0.587)
                                + (row[2] * 0.299));
                            row += bytesPerPixel;
                        }
                    }
                    // maxMagnitude starts at 0 because ComputeGradients only ever raises it.
                    float maxMagnitude = 0;
                    float[,] magnitude = new float[width, height];
                    byte[,] direction = new byte[width, height];
                    // The order matters. Gradients are taken from the smoothed values, suppression
                    // overwrites gray with scaled magnitudes, and hysteresis reduces those to 0 or
                    // 255.
                    GaussianSmooth(ref gray, width, height);
                    ComputeGradients(gray, ref magnitude, ref direction, ref maxMagnitude, width, height);
                    SuppressNonMaxima(magnitude, ref gray, maxMagnitude, width, height, direction);
                    // The thresholds are compared with magnitudes already scaled to 0..255 by
                    // SuppressNonMaxima.
                    ApplyHysteresis(highThreshold, lowThreshold, ref gray, width, height);
                    for (y = 0; y < height; ++y)
                    {
                        row = scan0 + (y * stride);
                        for (x = 0; x < width; ++x)
                        {
                            *row = row[1] = row[2] = (byte)gray[x, y];
                            // The edge value goes into B, G and R. For 32bpp the fourth byte keeps
                            // its old value.
                            row += bytesPerPixel;
                        }
                    }
                }

                bitmap.UnlockBits(data);
                return bitmap;
            }
            return null;
        }

        /// <summary>
        /// Applies a 3x3 kernel with rows 1-2-1, 2-4-2, 1-2-1, divided by 16, and skips the outer
        /// ring. The weights sum to 16, so a flat area keeps its value and results stay within
        /// 0..255.
        /// </summary>
        private static void GaussianSmooth(ref int[,] gray, int width, int height)
        {
            for (int y = 1; y < (height - 1); y++)
            {
                for (int x = 1; x < (width - 1); x++)
                {
                    // A centre of 160 among 0s gives 4 × 160 / 16 = 40.
                    gray[x, y] = (((((((4 * gray[x, y])
                        + gray[x - 1, y - 1]) + gray[x + 1, y - 1]) + gray[x - 1, y + 1])
                        + gray[x + 1, y + 1]) + (2 * gray[x, y - 1])
                        + (2 * gray[x - 1, y]) + (2 * gray[x, y + 1]) + (2 * gray[x + 1, y])) / 16);
                }
            }
        }

        /// <summary>
        /// Computes Sobel gradients. gradientX is the right column minus the left, and gradientY is
        /// the top row minus the bottom, each weighted 1, 2, 1.
        /// </summary>
        private static void ComputeGradients(int[,] gray, ref float[,] magnitude, ref byte[,] direction, ref float maxMagnitude, int width, int height)
        {
            // New arrays are assigned through ref, so the outer ring stays 0 in both outputs.
            magnitude = new float[width, height];
            direction = new byte[width, height];
            unsafe
            {
                int gradientX, gradientY, angle;
                double slope;
                for (int y = 1; y < (height - 1); y++)
                {
                    for (int x = 1; x < (width - 1); x++)
                    {
                        gradientX = ((((gray[x + 1, y - 1] + (2 * gray[x + 1, y])) + gray[x + 1, y + 1]) - gray[x - 1, y - 1])
                            - (2 * gray[x - 1, y]) - gray[x - 1, y + 1]);
                        gradientY = ((((gray[x - 1, y - 1] + (2 * gray[x, y - 1])) + gray[x + 1, y - 1]) - gray[x - 1, y + 1])
                            - (2 * gray[x, y + 1]) - gray[x + 1, y + 1]);
                        // gradientX 30 and gradientY 40 give a magnitude of 50.
                        magnitude[x, y] = (float)Math.Sqrt((gradientX * gradientX) + (gradientY * gradientY));
                        if (maxMagnitude < magnitude[x, y]) maxMagnitude = magnitude[x, y];
                        // When gradientX is 0, the angle is 90 unless gradientY is also 0, in
                        // which case it is 0.
                        if (gradientX == 0) angle = gradientY == 0 ? 0 : 90;
                        else
                        {
                            slope = (double)gradientY / gradientX;
                            // A negative slope maps into 90..180 degrees and a positive one into
                            // 0..90, so directions fold onto 0..180. gradientX 10 with gradientY
                            // −10 gives 180 − 45 = 135.
                            if (slope < 0)
                            {
                                angle = (int)(180.0 - (Math.Atan(-slope) * 180.0 / Math.PI));
                            }
                            else
                            {
                                angle = (int)(Math.Atan(slope) * 180.0 / Math.PI);
                            }
                            // The truncated angle is sorted into four 45-degree bins. Angles of
                            // 157.5 and above go to 0, since 180 lies on the same line as 0.
                            if (angle < 22.5)
                            {
                                angle = 0;
                            }
                            else if (angle < 67.5)
                            {
                                angle = 45;
                            }
                            else if (angle < 112.5)
                            {
                                angle = 90;
                            }
                            else if (angle < 157.5)
                            {
                                angle = 135;
                            }
                            else
                            {
                                angle = 0;
                            }
                        }
                        direction[x, y] = (byte)angle;
                    }
                }
            }
        }

        private static void SuppressNonMaxima(float[,] magnitude, ref int[,] gray, float maxMagnitude, int width, int height, byte[,] direction)
        {
            float before = 0, after = 0f;
            unsafe
            {
                for (int y = 1; y < (height - 1); y++)
                {
                    for (int x = 1; x < (width - 1); x++)
                    {
                        // The two neighbours compared lie along the gradient bin: left and right
                        // for 0, the diagonals for 45 and 135, and above and below for 90.
                        // direction holds only those four values.
                        switch (direction[x, y])
                        {
                            case 0:
                                before = magnitude[x - 1, y]; after = magnitude[x + 1, y];
                                break;
                            case 45:
                                before = magnitude[x - 1, y + 1]; after = magnitude[x + 1, y - 1];
                                break;
                            case 90:
                                before = magnitude[x, y + 1]; after = magnitude[x, y - 1];
                                break;
                            case 135:
                                before = magnitude[x + 1, y + 1]; after = magnitude[x - 1, y - 1];
                                break;
                        }
                        // A pixel smaller than either neighbour is cleared. Otherwise its
                        // magnitude is scaled to 0..255 against maxMagnitude, so 50 with a maximum
                        // of 200 gives 63.
                        if (magnitude[x, y] < before || magnitude[x, y] < after)
                            gray[x, y] = 0;
                        else
                            gray[x, y] = (int)(255.0f * magnitude[x, y] / maxMagnitude);
                    }
                }
            }
        }

        /// <summary>
        /// A value above highThreshold becomes 255 and one below lowThreshold becomes 0. A value in
        /// between becomes 255 only when some neighbour is at least highThreshold.
        /// </summary>
        private static void ApplyHysteresis(int highThreshold, int lowThreshold, ref int[,] gray, int width, int height)
        {
            // The grid is rewritten in place in scan order, so the neighbours above and to the
            // left are already 0 or 255 when tested. A neighbour set to 255 keeps the pixel.
            for (int y = 1; y < (height - 1); y++)
            {
                for (int x = 1; x < (width - 1); x++)
                {
                    // With thresholds 100 and 50, a 70 next to a 120 becomes 255, and a 70 whose
                    // neighbours are all below 100 becomes 0.
                    if (gray[x, y] > highThreshold)
                    {
                        gray[x, y] = 255;
                    }
                    else if (gray[x, y] < lowThreshold)
                    {
                        gray[x, y] = 0;
                    }
                    else if (gray[x - 1, y - 1] < highThreshold && gray[x, y - 1] < highThreshold && gray[x + 1, y - 1] < highThreshold
                        && gray[x - 1, y] < highThreshold && gray[x + 1, y] < highThreshold && gray[x - 1, y + 1] < highThreshold
                        && gray[x, y + 1] < highThreshold && gray[x + 1, y + 1] < highThreshold)
                    {
                        gray[x, y] = 0;
                    }
                    else
                    {
                        gray[x, y] = 255;
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image SobelEdges(Image image)
        {
            Color top = default(Color), left = default(Color), right = default(Color), bottom = default(Color), topLeft = default(Color), bottomLeft = default(Color), topRight = default(Color), bottomRight = default(Color);
            int magnitude, topValue, leftValue, rightValue, bottomValue, bottomLeftValue, topRightValue, bottomRightValue, gradientX, gradientY, x, y;
            // Two separate copies are made. source is only read and result only written, so each
            // magnitude comes from the unchanged input.
            Bitmap source = new
                Bitmap(image);
            Bitmap result = new Bitmap(image);
            for (x = 1; x < (image.Width - 2); x++)
            {
                for (y = 1; y < (image.Height - 2); y++)
                {
                    top = source.GetPixel(x, y - 1);
                    left = source.GetPixel(x - 1, y);
                    right = source.GetPixel(x + 1, y);
                    bottom = source.GetPixel(x, y + 1);
                    topLeft = source.GetPixel(x - 1, y - 1);
                    bottomLeft = source.GetPixel(x - 1, y + 1);
                    topRight = source.GetPixel(x + 1, y - 1);
                    bottomRight = source.GetPixel(x + 1, y + 1);
                    // Only the red channel is read. For grayscale input all three channels are
                    // equal.
                    topValue = top.R;
                    leftValue = left.R;
                    rightValue = right.R;
                    bottomValue = bottom.R;
                    unsafe
                    {
                        byte topLeftValue = topLeft.R;
                        bottomLeftValue = bottomLeft.R;
                        topRightValue = topRight.R;
                        bottomRightValue = bottomRight.R;
                        // gradientX is the left column minus the right and gradientY is the top
                        // row minus the bottom, weighted 1, 2, 1.
                        gradientX = (((topLeftValue + (2 * leftValue)) + bottomLeftValue) - topRightValue - (2 * rightValue) - bottomRightValue);
                        gradientY = (((topLeftValue + (2 * topValue)) + topRightValue) - bottomLeftValue - (2 * bottomValue) - bottomRightValue);
                        // The sum of absolute values stands in for the Euclidean length. A left
                        // column of 100s beside a right column of 0s gives 400, which is clamped
                        // to 255.
                        magnitude = Math.Abs(gradientX) + Math.Abs(gradientY);
                        if (magnitude < 0)
                        {
                            magnitude = 0;
                        }

                        if (magnitude > 255)
                        {
                            magnitude = 255;
                        }

                        Color color = Color.FromArgb(magnitude, magnitude, magnitude);
                        // Pixels the loop does not visit keep the colour copied from the input.
                        result.SetPixel(x, y, color);
                    }
                }
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image RobertsEdges(Image image)
        {
            Color topLeft = default(Color), bottomRight = default(Color), topRight = default(Color), bottomLeft = default(Color);
            int red, green, blue, bottomRightRed, topRightRed, bottomLeftRed, redCross, x, y, bottomRightGreen, topRightGreen, bottomLeftGreen, greenCross, bottomRightBlue, topRightBlue, bottomLeftBlue, blueCross;
            Bitmap source = new
                Bitmap(image);
            Bitmap result = new Bitmap(image);
            for (x = 0; x < (image.Width - 2); x++)
            {
                for (y = 0; y < (image.Height - 2); y++)
                {
                    // Each pixel is compared with the 2x2 block that starts at its own position
                    // and reaches one step right and down.
                    topLeft = source.GetPixel(x, y);
                    bottomRight = source.GetPixel(x + 1, y + 1);
                    topRight = source.GetPixel(x + 1, y);
                    bottomLeft = source.GetPixel(x, y + 1);
                    unsafe
                    {
                        byte topLeftRed = topLeft.R;
                        bottomRightRed = bottomRight.R;
                        topRightRed = topRight.R;
                        bottomLeftRed = bottomLeft.R;
                        int redDiagonal = (topLeftRed - bottomRightRed);
                        redCross = (topRightRed - bottomLeftRed);
                        // The two diagonal differences per channel are summed and offset by 128,
                        // so a flat area comes out as 128. Top-left 200, bottom-right 100 and an
                        // equal cross pair give 100 + 0 + 128 = 228.
                        red = Math.Abs(redDiagonal) + Math.Abs(redCross) + 128;
                        if (red < 0)
                        {
                            red = 0;
                        }

                        if (red > 255)
                        {
                            red = 255;
                        }

                        byte topLeftGreen = topLeft.G;
                        bottomRightGreen = bottomRight.G;
                        topRightGreen = topRight.G;
                        bottomLeftGreen = bottomLeft.G;
                        int greenDiagonal = (topLeftGreen - bottomRightGreen);
                        greenCross = (topRightGreen - bottomLeftGreen);
                        green = Math.Abs(greenDiagonal) + Math.Abs(greenCross) + 128;
                        if (green < 0)
                        {
                            green = 0;
                        }

                        if (green > 255)
                        {
                            green = 255;
                        }

                        byte topLeftBlue = topLeft.B;
                        bottomRightBlue = bottomRight.B;
                        topRightBlue = topRight.B;
                        bottomLeftBlue = bottomLeft.B;
                        int blueDiagonal = (topLeftBlue - bottomRightBlue);
                        blueCross = (topRightBlue - bottomLeftBlue);
                        blue = Math.Abs(blueDiagonal) + Math.Abs(blueCross) + 128;
                        if (blue < 0)
                        {
                            blue = 0;
                        }

                        if (blue > 255)
                        {
                            blue = 255;
                        }

                        Color color = Color.FromArgb(red, green, blue);
                        result.SetPixel(x, y, color);
                    }
                }
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap OtsuThreshold(Bitmap bitmap)
        {
            // A null bitmap gives null. Otherwise the caller's bitmap is thresholded in place and
            // returned.
            if (bitmap != null)
            {
                BitmapData data;
                Bitmap source = bitmap;
                data = source.LockBits(new Rectangle(0, 0, source.Width, source.Height), ImageLockMode.ReadWrite, source.PixelFormat);
                int width = source.Width;
                int height = source.Height;
                int stride = data.Stride;
                int x, y;
                unsafe
                {
                    byte* row;
                    byte* scan0 = (byte*)(void*)data.Scan0;
                    int[] gray = new int[width * height];
                    int bytesPerPixel = 3;
                    if (source.PixelFormat == PixelFormat.Format32bppArgb)
                    {
                        bytesPerPixel = 4;
                    }

                    for (y = 0; y < height; ++y)
                    {
                        row = scan0 + (y * stride);
                        for (x = 0; x < width; ++x)
                        {
                            // Luminance is stored in a flat array, row by row, using the same
                            // weights as CannyEdgeDetect.
                            gray[x + (y * width)] = (short)((*row * 0.114) + (row[1] * 0.587) + (row[2] * 0.299));
                            row += bytesPerPixel;
                        }
                    }
                    int threshold = 0;
                    int backgroundCount = 0;
                    int foregroundCount = 0;
                    long backgroundSum = 0;
                    long foregroundSum = 0;
                    double backgroundMean = 0;
                    double foregroundMean = 0;
                    double variance = 0;
                    double maxVariance = 0;
                    // Every level from 0 to 255 is tried as the split, rescanning all pixels each
                    // time, so the work is 256 passes over the image.
                    for (int level = 0; level <= 255; level++)
                    {
                        for (int index = 0; index < gray.Length; index++)
                        {
                            // Values above level count as foreground and the rest as background.
                            if (gray[index] > level)
                            {
                                foregroundCount++;
                                foregroundSum += gray[index];
                            }
                            else
                            {
                                backgroundCount++;
                                backgroundSum += gray[index];
                            }
                        }
                        // The sums are long and the counts int, so the means use integer division
                        // and are whole numbers before they become double.
                        backgroundMean = (backgroundCount == 0) ? 0 : (backgroundSum / backgroundCount);
                        foregroundMean = (foregroundCount == 0) ? 0 : (foregroundSum / foregroundCount);
                        // This is the between-class variance without the division by the squared
                        // pixel count, which leaves the best level unchanged.
                        variance = (double)backgroundCount * foregroundCount * (backgroundMean - foregroundMean) * (backgroundMean - foregroundMean);
                        // Strict greater-than keeps the first level that reaches the maximum. An
                        // image of half 50s and half 200s gives the same value for levels 50 to
                        // 199, so threshold is 50.
                        if (variance > maxVariance)
                        {
                            maxVariance = variance;
                            threshold = level;
                        }
                        // The counts and sums are cleared so that the next level starts from zero.
                        backgroundCount = 0;
                        foregroundCount = 0;
                        backgroundSum = 0;
                        foregroundSum = 0;
                    }

                    // Levels at or below threshold become 0 and the rest 255. In a one-value image
                    // the variance is 0 at every level, so threshold stays 0 and every nonzero
                    // pixel becomes 255.
                    for (y = 0; y < height; ++y)
                    {
                        row = scan0 + (y * stride);
                        for (x = 0; x < width; ++x)
                        {
                            *row = row[1] = row[2] = (byte)((gray[x + (y * width)] <= threshold) ? 0 : 255);
                            row += bytesPerPixel;
                        }
                    }
                }

                bitmap.UnlockBits(data);
                return bitmap;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ConvertArgbToRgb24(Bitmap bitmap)
        {
            // Only the 32bpp formats, with or without alpha, are converted. Any other format
            // returns the same object.
            if (ToBitFormat(bitmap.PixelFormat) != ImageBitFormat.Bgra32)
            {
                return bitmap;
            }
            int width = bitmap.Width;
            int height = bitmap.Height;
            Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            BitmapData sourceData = bitmap.LockBits(rect, ImageLockMode.ReadWrite, bitmap.PixelFormat);
            Bitmap result = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            BitmapData resultData = result.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            // YuvUtil_V2.Rgb32ToRgb24 receives both first-row addresses and the size. Both bitmaps
            // stay locked until it returns.
            YuvUtil_V2.Rgb32ToRgb24(sourceData.Scan0, resultData.Scan0, width, height);
            bitmap.UnlockBits(sourceData);
            result.UnlockBits(resultData);
            // Rotate180FlipX mirrors the converted image top to bottom.
            result.RotateFlip(RotateFlipType.Rotate180FlipX);
            // The source bitmap is neither disposed nor changed by the conversion, so the caller
            // owns both bitmaps.
            return result;
        }
    }
}
