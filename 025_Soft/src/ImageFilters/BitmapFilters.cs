/*
 * Filters System.Drawing bitmaps in two ways: by handing locked pixel memory to the Soft.SDK
 * IPCORE routines, or by walking the pixels in managed or unsafe code. Each SDK wrapper runs the
 * same steps. It opens a handle with CreatTIP and locks the source through LockBitmap, which
 * stores the lock in the shared lockedData field. The routine then fills a packed buffer of width
 * * height * 3 bytes. The wrapper closes the handle, unlocks the source only if ShutDownTVR
 * returns true, and builds a new bitmap from the buffer with CreateBitmapFromBytes or
 * CreateGrayscaleBitmap. Most managed filters work on a clone, but EqualizeColorHistogram,
 * ApplyCannyEdgeDetection and ApplyOtsuThreshold change the caller's bitmap in place, and the HSV
 * and HSL filters share private colour-space helpers and the two constants.
 */
namespace ImageFilters
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    internal class BitmapFilters
    {
        /// <summary>
        /// Holds the BitmapData from the most recent LockBitmap call, and each SDK wrapper unlocks
        /// through it after its routine returns. Because it is one static field, a second
        /// LockBitmap before the matching UnlockBits replaces it, so lock and unlock must not be
        /// interleaved across calls or threads.
        /// </summary>
        private static System.Drawing.Imaging.BitmapData lockedData;
        /// <summary>
        /// Equals 1/60. It turns a hue in degrees into a fraction of a 60-degree sector in the HSL
        /// channel formulas, so a hue of 30 gives 0.5.
        /// </summary>
        public const double HueSectorScale = 0.016666666666666666;
        /// <summary>
        /// Equals 1/255. It rescales a product of two 0..255 quantities back onto 0..255 in the HSL
        /// upper-bound formula.
        /// </summary>
        public const double InvByteMax = 0.00392156862745098;

        /// <summary>
        /// Locks the whole bitmap for reading and writing in the requested format and returns the
        /// address of its first scan line. The BitmapData is kept in lockedData rather than
        /// returned, so the caller releases it with UnlockBits(lockedData) on the same bitmap. When
        /// format differs from the bitmap's own format, LockBits presents the pixels converted to
        /// that layout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IntPtr LockBitmap(Bitmap bitmap, PixelFormat format)
        {
            lockedData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, format);
            return lockedData.Scan0;
        }

        /// <summary>
        /// Builds a new bitmap of the given size and format and fills it from a packed buffer with
        /// no row padding, which is the layout the SDK routines produce. The bytes are not
        /// interpreted, so the buffer must already be laid out in format. The caller owns the
        /// returned bitmap.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Bitmap CreateBitmapFromBytes(int width, int height, byte[] pixels, PixelFormat format)
        {
            Bitmap bitmap = new Bitmap(width, height, format);
            BitmapData data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, format);
            // pixels is copied row by row, each packed row of width * bytes-per-pixel going to its
            // padded row; for example, 24bpp at width 10 gives 30 bytes of data in a 32-byte
            // stride. Rows the buffer does not hold stay empty.
            int row = width * System.Drawing.Image.GetPixelFormatSize(format) / 8;
            for (int y = 0; y < height && (y + 1) * row <= pixels.Length; y++)
            {
                // Scan0 + y * Stride uses IntPtr arithmetic to reach the start of padded row y.
                // The copy writes exactly row bytes, so the padding bytes after each row are not
                // touched.
                Marshal.Copy(pixels, y * row, data.Scan0 + y * data.Stride, row);
            }
            // Unlocking commits the copied rows. The bitmap cannot be locked again until this has
            // run.
            bitmap.UnlockBits(data);
            return bitmap;
        }

        /// <summary>
        /// Turns a packed buffer of one byte per pixel into an 8bpp indexed bitmap whose palette
        /// maps each index to the grey of the same level. Only the first width * height bytes of
        /// pixels are read, although the SDK callers pass a buffer three times that size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Bitmap CreateGrayscaleBitmap(byte[] pixels, int width, int height)
        {
            int x;
            int y;
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
            BitmapData bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            int stride = bitmapData.Stride;
            // Each 8bpp row holds width bytes followed by padding up to the stride, which is a
            // multiple of four. A width of 10 gives a stride of 12 and a padding of 2.
            int padding = stride - width;
            IntPtr scan0 = bitmapData.Scan0;
            int size = stride * height;
            int targetIndex = 0;
            int sourceIndex = 0;
            // The whole padded image is staged in a managed buffer and written with one
            // Marshal.Copy, so the padding bytes are written as zeros.
            byte[] buffer = new byte[size];
            for (y = 0; y < height; y++)
            {
                for (x = 0; x < width; x++)
                {
                    // sourceIndex runs through pixels without gaps, while targetIndex skips the
                    // padding at the end of each row.
                    buffer[targetIndex++] = pixels[sourceIndex++];
                }
                targetIndex += padding;
            }
            ColorPalette palette;
            Marshal.Copy(buffer, 0, scan0, size);
            bitmap.UnlockBits(bitmapData);
            // ColorPalette cannot be constructed directly, so a palette is taken from a 1 x 1
            // indexed bitmap that is disposed straight after.
            using (Bitmap paletteSource = new Bitmap(1, 1, PixelFormat.Format8bppIndexed))
            {
                palette = paletteSource.Palette;
            }
            // All 256 entries are set to (y, y, y), so index 0 is black and index 255 is white.
            for (y = 0; y < 0x100; y++)
            {
                palette.Entries[y] = System.Drawing.Color.FromArgb(y, y, y);
            }
            // The edited palette has to be assigned back through the Palette property for the new
            // entries to apply to the bitmap.
            bitmap.Palette = palette;
            return bitmap;
        }

        /// <summary>
        /// Maps a GDI+ pixel format to the SDK's bit-depth enum. Every IPCORE call receives this
        /// value cast to int, and several filters use it to decide whether to run. 24bpp RGB gives
        /// BIT24, both 32bpp RGB forms give BIT32, 8bpp indexed gives BIT8 and the two 16bpp RGB
        /// forms give BIT16. Any other format, such as 48bpp or 1bpp indexed, falls through to
        /// BIT24.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Soft.SDK.ImageBitFormat GetImageBitFormat(PixelFormat format)
        {
            if (format == PixelFormat.Format24bppRgb)
            {
                return Soft.SDK.ImageBitFormat.BIT24;
            }
            if ((format == PixelFormat.Format32bppRgb) || (format == PixelFormat.Format32bppArgb))
            {
                return Soft.SDK.ImageBitFormat.BIT32;
            }
            if (format == PixelFormat.Format8bppIndexed)
            {
                return Soft.SDK.ImageBitFormat.BIT8;
            }
            if ((format == PixelFormat.Format16bppRgb555) || (format == PixelFormat.Format16bppRgb565))
            {
                return Soft.SDK.ImageBitFormat.BIT16;
            }
            return Soft.SDK.ImageBitFormat.BIT24;
        }

        /// <summary>
        /// Runs IPBlur over a locked view of image in format, passing kernelSize through, and
        /// returns a new bitmap in that same format built from the routine's packed output. image
        /// must really be a Bitmap because it is cast, and it is not disposed. The SDK wrappers
        /// below repeat this sequence with other routines.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ApplyBlur(System.Drawing.Image image, PixelFormat format, int kernelSize)
        {
            // The handle is opened before the source is locked and closed only after the routine
            // returns, so it spans exactly one IPBlur call.
            IntPtr handle = Soft.SDK.IPCORE.CreatTIP();
            // The output buffer holds three bytes per pixel with no row padding, whatever format
            // is. It is allocated before the call because the routine writes into it.
            byte[] destination = new byte[image.Width * image.Height * 3];
            IntPtr source = LockBitmap((Bitmap)image, format);
            // The SDK receives the format as an int from GetImageBitFormat, matching the layout in
            // which LockBits presented the locked rows.
            Soft.SDK.IPCORE.IPBlur(handle, source, image.Width, image.Height, (int)GetImageBitFormat(format), kernelSize, destination);
            // ShutDownTVR releases the handle, and its boolean result decides whether lockedData
            // is unlocked. A false result leaves image locked.
            if (Soft.SDK.IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            // The output keeps the input's width and height and the format the caller passed, not
            // necessarily the bitmap's own format.
            return CreateBitmapFromBytes(image.Width, image.Height, destination, format);
        }

        /// <summary>
        /// Follows the ApplyBlur sequence but calls IPGaussianBlur, with kernelSize passed through
        /// unchanged. ApplyGaussianAndColorBalance calls it with a kernel size of 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ApplyGaussianBlur(System.Drawing.Image image, PixelFormat format, int kernelSize)
        {
            IntPtr handle = Soft.SDK.IPCORE.CreatTIP();
            byte[] destination = new byte[image.Width * image.Height * 3];
            IntPtr source = LockBitmap((Bitmap)image, format);
            Soft.SDK.IPCORE.IPGaussianBlur(handle, source, image.Width, image.Height, (int)GetImageBitFormat(format), kernelSize, destination);
            if (Soft.SDK.IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmapFromBytes(image.Width, image.Height, destination, format);
        }

        /// <summary>
        /// Follows the ApplyBlur sequence with IPMedianBlur, passing kernelSize through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ApplyMedianBlur(System.Drawing.Image image, PixelFormat format, int kernelSize)
        {
            IntPtr handle = Soft.SDK.IPCORE.CreatTIP();
            byte[] destination = new byte[image.Width * image.Height * 3];
            IntPtr source = LockBitmap((Bitmap)image, format);
            Soft.SDK.IPCORE.IPMedianBlur(handle, source, image.Width, image.Height, (int)GetImageBitFormat(format), kernelSize, destination);
            if (Soft.SDK.IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmapFromBytes(image.Width, image.Height, destination, format);
        }

        /// <summary>
        /// Follows the ApplyBlur sequence. diameter, sigmaColor and sigmaSpace go to
        /// IPBilateralFilter in that order, as ints.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ApplyBilateralFilter(System.Drawing.Image image, PixelFormat format, int diameter, int sigmaColor, int sigmaSpace)
        {
            IntPtr handle = Soft.SDK.IPCORE.CreatTIP();
            byte[] destination = new byte[image.Width * image.Height * 3];
            IntPtr source = LockBitmap((Bitmap)image, format);
            Soft.SDK.IPCORE.IPBilateralFilter(handle, source, image.Width, image.Height, (int)GetImageBitFormat(format), diameter, sigmaColor, sigmaSpace, destination);
            if (Soft.SDK.IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmapFromBytes(image.Width, image.Height, destination, format);
        }

        /// <summary>
        /// Follows the ApplyBlur sequence with one extra mode argument, which is worked out from
        /// the format before the handle is opened.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ApplyHistogramEqualization(System.Drawing.Image image, PixelFormat format)
        {
            // colorMode is 0 when the mapped SDK format compares below BIT16 in the enum and 1
            // otherwise. It is passed to IPEqualizeHist just before the output buffer.
            int colorMode = (GetImageBitFormat(format) < Soft.SDK.ImageBitFormat.BIT16) ? 0 : 1;
            IntPtr handle = Soft.SDK.IPCORE.CreatTIP();
            byte[] destination = new byte[image.Width * image.Height * 3];
            IntPtr source = LockBitmap((Bitmap)image, format);
            Soft.SDK.IPCORE.IPEqualizeHist(handle, source, image.Width, image.Height, (int)GetImageBitFormat(format), colorMode, destination);
            if (Soft.SDK.IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmapFromBytes(image.Width, image.Height, destination, format);
        }

        /// <summary>
        /// Follows the ApplyBlur sequence, with scale and strength passed to IPRetinex unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ApplyRetinex(System.Drawing.Image image, PixelFormat format, int scale, int strength)
        {
            IntPtr handle = Soft.SDK.IPCORE.CreatTIP();
            byte[] destination = new byte[image.Width * image.Height * 3];
            IntPtr source = LockBitmap((Bitmap)image, format);
            Soft.SDK.IPCORE.IPRetinex(handle, source, image.Width, image.Height, (int)GetImageBitFormat(format), scale, strength, destination);
            if (Soft.SDK.IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmapFromBytes(image.Width, image.Height, destination, format);
        }

        /// <summary>
        /// Follows the ApplyBlur sequence, with brightness passed to IPBright as an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap AdjustBrightness(System.Drawing.Image image, PixelFormat format, int brightness)
        {
            IntPtr handle = Soft.SDK.IPCORE.CreatTIP();
            byte[] destination = new byte[image.Width * image.Height * 3];
            IntPtr source = LockBitmap((Bitmap)image, format);
            Soft.SDK.IPCORE.IPBright(handle, source, image.Width, image.Height, (int)GetImageBitFormat(format), brightness, destination);
            if (Soft.SDK.IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmapFromBytes(image.Width, image.Height, destination, format);
        }

        /// <summary>
        /// Follows the ApplyBlur sequence, with contrast passed to IPContrast as a double.
        /// ApplyFixedContrast uses the same routine with a fixed value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap AdjustContrast(System.Drawing.Image image, PixelFormat format, double contrast)
        {
            IntPtr handle = Soft.SDK.IPCORE.CreatTIP();
            byte[] destination = new byte[image.Width * image.Height * 3];
            IntPtr source = LockBitmap((Bitmap)image, format);
            Soft.SDK.IPCORE.IPContrast(handle, source, image.Width, image.Height, (int)GetImageBitFormat(format), contrast, destination);
            if (Soft.SDK.IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmapFromBytes(image.Width, image.Height, destination, format);
        }

        /// <summary>
        /// Runs IPHueSat on a clone of image and returns a new 24bpp bitmap built from the output.
        /// Unlike the other wrappers it takes no format argument, processes only 24bpp RGB input
        /// and passes no format code to the routine. When it processes the image it disposes image
        /// itself, so the caller must not use image after a successful call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap AdjustHueSaturation(System.Drawing.Image image, float hue, float saturation)
        {
            Bitmap bitmap = null;
            byte[] destination = null;
            IntPtr source;
            // The clone is locked, not image, so image's own pixels are never locked here.
            bitmap = (Bitmap)image.Clone();
            PixelFormat pixelFormat = PixelFormat.Format24bppRgb;
            // For any other format the unprocessed clone is returned, the caller owns it, and
            // image is not disposed.
            if (image.PixelFormat != PixelFormat.Format24bppRgb)
            {
                return bitmap;
            }
            IntPtr handle = Soft.SDK.IPCORE.CreatTIP();
            destination = new byte[image.Width * image.Height * 3];
            // The lock is taken as Format24bppRgb, which matches the clone because the check above
            // has passed.
            source = LockBitmap(bitmap, pixelFormat);
            Soft.SDK.IPCORE.IPHueSat(handle, source, image.Width, image.Height, hue, saturation, destination);
            if (Soft.SDK.IPCORE.ShutDownTVR(handle))
            {
                bitmap.UnlockBits(lockedData);
            }
            // The result is built from destination before both the clone and image are disposed.
            Bitmap result = CreateBitmapFromBytes(image.Width, image.Height, destination, pixelFormat);
            if (bitmap != null)
            {
                bitmap.Dispose();
                bitmap = null;
            }
            // Setting the parameter to null after disposing it affects only this method's copy of
            // the reference, not the caller's variable.
            if (image != null)
            {
                image.Dispose();
                image = null;
            }
            return result;
        }

        /// <summary>
        /// Follows the ApplyBlur sequence, with radius and strength passed to IPReFog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ApplyFogRemoval(System.Drawing.Image image, PixelFormat format, int radius, int strength)
        {
            IntPtr handle = Soft.SDK.IPCORE.CreatTIP();
            byte[] destination = new byte[image.Width * image.Height * 3];
            IntPtr source = LockBitmap((Bitmap)image, format);
            Soft.SDK.IPCORE.IPReFog(handle, source, image.Width, image.Height, (int)GetImageBitFormat(format), radius, strength, destination);
            if (Soft.SDK.IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmapFromBytes(image.Width, image.Height, destination, format);
        }

        /// <summary>
        /// Follows the ApplyBlur sequence and passes nothing beyond the image, its size and the
        /// format.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ApplySharpen(System.Drawing.Image image, PixelFormat format)
        {
            IntPtr handle = Soft.SDK.IPCORE.CreatTIP();
            byte[] destination = new byte[image.Width * image.Height * 3];
            IntPtr source = LockBitmap((Bitmap)image, format);
            Soft.SDK.IPCORE.IPSharp(handle, source, image.Width, image.Height, (int)GetImageBitFormat(format), destination);
            if (Soft.SDK.IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmapFromBytes(image.Width, image.Height, destination, format);
        }

        /// <summary>
        /// Calls IPUndistor with the six coefficients in order, but only when the mapped format
        /// compares at or above BIT24 in the SDK enum. Otherwise image itself is returned, cast to
        /// Bitmap, so the caller may get back either a new bitmap or the same object it passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ApplyUndistort(System.Drawing.Image image, PixelFormat format, double coefficient1, double coefficient2, double coefficient3, double coefficient4, double coefficient5, double coefficient6)
        {
            byte[] destination = null;
            if (GetImageBitFormat(format) >= Soft.SDK.ImageBitFormat.BIT24)
            {
                IntPtr handle = Soft.SDK.IPCORE.CreatTIP();
                destination = new byte[image.Width * image.Height * 3];
                IntPtr source = LockBitmap((Bitmap)image, format);
                Soft.SDK.IPCORE.IPUndistor(handle, source, image.Width, image.Height, (int)GetImageBitFormat(format), coefficient1, coefficient2, coefficient3, coefficient4, coefficient5, coefficient6, destination);
                if (Soft.SDK.IPCORE.ShutDownTVR(handle))
                {
                    ((Bitmap)image).UnlockBits(lockedData);
                }
                return CreateBitmapFromBytes(image.Width, image.Height, destination, format);
            }
            return (Bitmap)image;
        }

        /// <summary>
        /// Returns image itself for formats that compare below BIT24. Otherwise it runs the usual
        /// wrapper sequence and calls IPContrast with a fixed contrast of 2.0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ApplyFixedContrast(System.Drawing.Image image, PixelFormat format, int level)
        {
            if (GetImageBitFormat(format) < Soft.SDK.ImageBitFormat.BIT24)
            {
                return (Bitmap)image;
            }
            IntPtr handle = Soft.SDK.IPCORE.CreatTIP();
            byte[] destination = new byte[image.Width * image.Height * 3];
            IntPtr source = LockBitmap((Bitmap)image, format);
            Soft.SDK.IPCORE.IPContrast(handle, source, image.Width, image.Height, (int)GetImageBitFormat(format), 2.0, destination);
            if (Soft.SDK.IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmapFromBytes(image.Width, image.Height, destination, format);
        }

        /// <summary>
        /// Follows the ApplyBlur sequence, with gamma passed to IPGamma as a float.
        /// ApplyGammaAndColorBalance calls it with 0.5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ApplyGamma(System.Drawing.Image image, PixelFormat format, float gamma)
        {
            IntPtr handle = Soft.SDK.IPCORE.CreatTIP();
            byte[] destination = new byte[image.Width * image.Height * 3];
            IntPtr source = LockBitmap((Bitmap)image, format);
            Soft.SDK.IPCORE.IPGamma(handle, source, image.Width, image.Height, (int)GetImageBitFormat(format), gamma, destination);
            if (Soft.SDK.IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmapFromBytes(image.Width, image.Height, destination, format);
        }

        /// <summary>
        /// Returns image itself for formats that compare below BIT24. Otherwise it passes balance
        /// to IPColorBanlance through the usual wrapper sequence. The two combined filters below
        /// feed it balance * 4 + 100.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ApplyColorBalance(System.Drawing.Image image, PixelFormat format, float balance)
        {
            if (GetImageBitFormat(format) < Soft.SDK.ImageBitFormat.BIT24)
            {
                return (Bitmap)image;
            }
            IntPtr handle = Soft.SDK.IPCORE.CreatTIP();
            byte[] destination = new byte[image.Width * image.Height * 3];
            IntPtr source = LockBitmap((Bitmap)image, format);
            Soft.SDK.IPCORE.IPColorBanlance(handle, source, image.Width, image.Height, (int)GetImageBitFormat(format), balance, destination);
            if (Soft.SDK.IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateBitmapFromBytes(image.Width, image.Height, destination, format);
        }

        /// <summary>
        /// For formats that compare at or above BIT24, runs IPOstuSegment and builds an 8bpp grey
        /// bitmap from the first width * height bytes of the output. Only one byte per pixel is
        /// read, although three per pixel were allocated. Lower formats return image itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ApplyOtsuSegmentation(System.Drawing.Image image, PixelFormat format)
        {
            if (GetImageBitFormat(format) < Soft.SDK.ImageBitFormat.BIT24)
            {
                return (Bitmap)image;
            }
            IntPtr handle = Soft.SDK.IPCORE.CreatTIP();
            byte[] destination = new byte[image.Width * image.Height * 3];
            IntPtr source = LockBitmap((Bitmap)image, format);
            Soft.SDK.IPCORE.IPOstuSegment(handle, source, image.Width, image.Height, (int)GetImageBitFormat(format), destination);
            if (Soft.SDK.IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateGrayscaleBitmap(destination, image.Width, image.Height);
        }

        /// <summary>
        /// Uses the same format gate and grey output as ApplyOtsuSegmentation, with threshold
        /// passed to IPEdgeDetect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ApplyEdgeDetect(System.Drawing.Image image, PixelFormat format, int threshold)
        {
            if (GetImageBitFormat(format) < Soft.SDK.ImageBitFormat.BIT24)
            {
                return (Bitmap)image;
            }
            IntPtr handle = Soft.SDK.IPCORE.CreatTIP();
            byte[] destination = new byte[image.Width * image.Height * 3];
            IntPtr source = LockBitmap((Bitmap)image, format);
            Soft.SDK.IPCORE.IPEdgeDetect(handle, source, image.Width, image.Height, (int)GetImageBitFormat(format), threshold, destination);
            if (Soft.SDK.IPCORE.ShutDownTVR(handle))
            {
                ((Bitmap)image).UnlockBits(lockedData);
            }
            return CreateGrayscaleBitmap(destination, image.Width, image.Height);
        }

        /// <summary>
        /// Chains ApplyGamma with a gamma of 0.5 and then ApplyColorBalance on its result. Each
        /// step takes the PixelFormat of the image it receives rather than format. balance is
        /// mapped to balance * 4 + 100, so 0 gives 100 and 5 gives 120.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ApplyGammaAndColorBalance(System.Drawing.Image image, PixelFormat format, float balance)
        {
            // image is reassigned to the new bitmap from ApplyGamma, which is then passed to
            // ApplyColorBalance. For formats below BIT24 that second step returns it unchanged.
            image = ApplyGamma(image, image.PixelFormat, 0.5f);
            return ApplyColorBalance(image, image.PixelFormat, (balance * 4f) + 100f);
        }

        /// <summary>
        /// Chains ApplyGaussianBlur with a kernel size of 5 and then ApplyColorBalance, mapping
        /// balance as ApplyGammaAndColorBalance does, so a balance of -25 gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ApplyGaussianAndColorBalance(System.Drawing.Image image, PixelFormat format, float balance)
        {
            image = ApplyGaussianBlur(image, image.PixelFormat, 5);
            return ApplyColorBalance(image, image.PixelFormat, (balance * 4f) + 100f);
        }

        /// <summary>
        /// Returns a grey copy of image. The clone is locked as 32bpp ARGB, and each pixel's blue,
        /// green and red bytes are replaced by one grey level chosen by algorithm. Alpha is kept
        /// and the input is not changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Drawing.Image ToGrayscale(System.Drawing.Image image, Soft.SDK.AlgorithmsType algorithm)
        {
            int width;
            int height;
            width = image.Width;
            height = image.Height;
            Bitmap bitmap = (Bitmap)image.Clone();
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, width, height);
            ImageLockMode flags = ImageLockMode.ReadWrite;
            PixelFormat format = PixelFormat.Format32bppArgb;
            BitmapData data = bitmap.LockBits(rect, flags, format);
            IntPtr scan0 = data.Scan0;
            // For 32bpp data the stride is exactly width * 4, because every row is already a
            // multiple of four bytes, so all rows can be copied as one block of this size.
            int count = (width * height) * 4;
            byte[] buffer = new byte[count];
            Marshal.Copy(scan0, buffer, 0, count);
            // Bytes come in B, G, R, A order, so buffer[i] is blue and buffer[i + 2] is red, and i
            // steps over whole pixels.
            for (int i = 0; i < buffer.Length; i += 4)
            {
                // Any algorithm value not matched below leaves gray at 0, so the pixel turns black
                // while its alpha stays as it was.
                int gray = 0;
                switch (algorithm)
                {
                    // MAX takes the largest channel, so B 10, G 200, R 50 gives 200.
                    case Soft.SDK.AlgorithmsType.ALGORITHM_MAX:
                        gray = (buffer[i] > buffer[i + 1]) ? buffer[i] : buffer[i + 1];
                        gray = (gray > buffer[i + 2]) ? gray : buffer[i + 2];
                        break;

                    // AVERAGE uses integer division, so 10 + 200 + 50 = 260 gives 86.
                    case Soft.SDK.AlgorithmsType.ALGORITHM_AVERAGE:
                        gray = (buffer[i] + buffer[i + 1]) + buffer[i + 2];
                        gray /= 3;
                        break;

                    // The weights 0.114, 0.587 and 0.299 apply to blue, green and red as they sit
                    // in memory, and the result is truncated. The same pixel gives 1.14 + 117.4 +
                    // 14.95 = 133.49, so 133.
                    case Soft.SDK.AlgorithmsType.ALGORITHM_WEIGHTEDAVERAGE:
                        gray = (int)(((buffer[i] * 0.114) + (buffer[i + 1] * 0.587)) + (buffer[i + 2] * 0.299));
                        break;
                }
                // Only the first three bytes are written, so buffer[i + 3], the alpha, keeps the
                // value that was read.
                for (int j = 0; j < 3; j++)
                {
                    buffer[i + j] = (byte)gray;
                }
            }
            Marshal.Copy(buffer, 0, scan0, count);
            bitmap.UnlockBits(data);
            return bitmap;
        }

        /// <summary>
        /// Sharpens with a 3 x 3 kernel of 9 at the centre and -1 around it. Pixels are read from a
        /// clone with GetPixel and written with SetPixel into a new bitmap of the same size. The
        /// kernel sums to 1, so a flat area keeps its colour. On any exception image itself is
        /// returned, so the caller gets back either a new bitmap or its own image.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Drawing.Image ApplySharpenKernel(System.Drawing.Image image)
        {
            try
            {
                int height = image.Height;
                int width = image.Width;
                // new Bitmap(width, height) uses the default 32bpp ARGB format and starts fully
                // transparent. Pixels this loop does not write stay transparent.
                Bitmap result = new Bitmap(width, height);
                Bitmap source = (Bitmap)image.Clone();
                System.Drawing.Color pixel;
                int[] kernel = new int[] { -1, -1, -1, -1, 9, -1, -1, -1, -1 };
                // Only interior centres are visited, so every neighbour lookup stays inside the
                // image. An image narrower or shorter than 3 pixels gets no writes at all.
                for (int x = 1; x < (width - 1); x++)
                {
                    for (int y = 1; y < (height - 1); y++)
                    {
                        int red = 0;
                        int green = 0;
                        int blue = 0;
                        int index = 0;
                        // index walks the kernel row by row, which matches dy in the outer loop
                        // and dx in the inner loop.
                        for (int dy = -1; dy <= 1; dy++)
                        {
                            for (int dx = -1; dx <= 1; dx++)
                            {
                                pixel = source.GetPixel(x + dx, y + dy);
                                red += pixel.R * kernel[index];
                                green += pixel.G * kernel[index];
                                blue += pixel.B * kernel[index];
                                index++;
                            }
                        }
                        // Each sum is clamped to 0..255. A centre of 120 with eight neighbours of
                        // 100 gives 1080 - 800 = 280, which is clamped to 255.
                        red = (red > 0xff) ? 0xff : red;
                        red = (red < 0) ? 0 : red;
                        green = (green > 0xff) ? 0xff : green;
                        green = (green < 0) ? 0 : green;
                        blue = (blue > 0xff) ? 0xff : blue;
                        blue = (blue < 0) ? 0 : blue;
                        // Each result is written one pixel up and to the left of the centre it
                        // came from, so result pixel (0, 0) holds the value computed at source (1,
                        // 1). FromArgb with three values makes the pixel opaque.
                        result.SetPixel(x - 1, y - 1, System.Drawing.Color.FromArgb(red, green, blue));
                    }
                }
                source.Dispose();
                source = null;
                return result;
            }
            catch (System.Exception)
            {
                return image;
            }
        }

        /// <summary>
        /// Scales a clone so that the brightest 2% of pixels average to a neutral grey. A first
        /// pass records each pixel's B + G + R sum, a histogram of those sums and the largest sum.
        /// The histogram yields a threshold, and a second pass averages each channel over the
        /// pixels above it. A third pass rescales every channel toward maxGray. Pixels are stepped
        /// 3 bytes at a time in the clone's own format, so the layout is read as 24bpp.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe System.Drawing.Image ApplyWhiteBalance(System.Drawing.Image image)
        {
            Bitmap bitmap = (Bitmap)image.Clone();
            BitmapData bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, image.PixelFormat);
            int threshold = 0;
            int brightCount = 0;
            int sumBlue = 0;
            int sumGreen = 0;
            int sumRed = 0;
            int ratio = 2;
            int sum = 0;
            // A sum of three bytes is at most 765, so 768 bins cover every possible sum.
            int[] histogram = new int[0x300];
            int width = bitmap.Width;
            int height = bitmap.Height;
            int stride = bitmapData.Stride;
            byte* scan0 = (byte*)((void*)bitmapData.Scan0);
            // Each pixel's sum is kept at index y * width + x, so the second pass can compare
            // without adding the channels again.
            int[] sums = new int[width * height];
            int maxSum = 0;
            int maxGray = 0;
            for (int y = 0; y < height; y++)
            {
                byte* row = scan0 + (y * stride);
                for (int x = 0; x < width; x++)
                {
                    sum = row[0] + row[1] + row[2];
                    // maxGray is the grey level of the single brightest pixel. Ties keep the first
                    // one met because the test is strictly greater.
                    if (sum > maxSum)
                    {
                        maxSum = sum;
                        maxGray = sum / 3;
                    }
                    histogram[sum]++;
                    sums[(y * width) + x] = sum;
                    row += 3;
                }
            }
            int accumulated = 0;
            // Walking down from the highest sum, the threshold is the first level at which the
            // pixels counted so far exceed ratio percent of the image. For a 100 x 100 image the
            // quota is 200 pixels. If 150 pixels sit at 765 and 80 at 760, the walk stops at 760.
            for (int k = 0x2ff; k >= 0; k--)
            {
                accumulated += histogram[k];
                if (accumulated > (((width * height) * ratio) / 100))
                {
                    threshold = k;
                    break;
                }
            }
            for (int y = 0; y < height; y++)
            {
                byte* row = scan0 + (y * stride);
                for (int x = 0; x < width; x++)
                {
                    // The test is strictly greater, so pixels at the threshold level itself are
                    // left out of the averages. In the example above only the 150 pixels at 765
                    // count.
                    if (sums[(y * width) + x] > threshold)
                    {
                        sumBlue += row[0];
                        sumGreen += row[1];
                        sumRed += row[2];
                        brightCount++;
                    }
                    row += 3;
                }
            }
            // No pixel lies above the threshold when the brightest sum alone fills the 2% quota,
            // as in a mostly white image (or one of fewer than 50 pixels). There is no brighter
            // region to scale by, so the clone is unlocked and returned as it is.
            if (brightCount == 0)
            {
                bitmap.UnlockBits(bitmapData);
                return bitmap;
            }
            // These are integer averages, and each stays within 0..255.
            sumBlue /= brightCount;
            sumGreen /= brightCount;
            sumRed /= brightCount;
            for (int y = 0; y < height; y++)
            {
                byte* row = scan0 + (y * stride);
                for (int x = 0; x < width; x++)
                {
                    // Each channel is scaled so that the mean of the brightest pixels becomes
                    // maxGray in every channel. For example, with a bright-region blue mean of 200
                    // and maxGray 240, blue 100 becomes 120. A channel whose mean is 0 (blue and
                    // green under pure red highlights) has nothing to scale by and is kept.
                    int blue = (sumBlue == 0) ? row[0] : (row[0] * maxGray) / sumBlue;
                    int green = (sumGreen == 0) ? row[1] : (row[1] * maxGray) / sumGreen;
                    int red = (sumRed == 0) ? row[2] : (row[2] * maxGray) / sumRed;
                    // Scaling pushes a channel past 255 when its bright-region mean is below
                    // maxGray, so each result is clamped before it is written back.
                    if (red > 0xff)
                    {
                        red = 0xff;
                    }
                    else if (red < 0)
                    {
                        red = 0;
                    }
                    if (green > 0xff)
                    {
                        green = 0xff;
                    }
                    else if (green < 0)
                    {
                        green = 0;
                    }
                    if (blue > 0xff)
                    {
                        blue = 0xff;
                    }
                    else if (blue < 0)
                    {
                        blue = 0;
                    }
                    row[0] = (byte)blue;
                    row[1] = (byte)green;
                    row[2] = (byte)red;
                    row += 3;
                }
            }
            // The clone is unlocked and returned, and image itself was never locked or changed.
            bitmap.UnlockBits(bitmapData);
            return bitmap;
        }

        /// <summary>
        /// Equalizes the caller's bitmap in place and returns that same object. One histogram is
        /// built over the blue, green and red bytes together, and all three channels go through the
        /// same cumulative table, so the channels keep their order relative to each other. Pixels
        /// are stepped 3 bytes at a time, so the data is read as 24bpp.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe System.Drawing.Image EqualizeColorHistogram(System.Drawing.Image image)
        {
            BitmapData data;
            Bitmap bitmap;
            int width;
            int height;
            int stride;
            int y;
            int x;
            int cumulative;
            byte* scan0;
            byte[] lookup;
            int[] histogram;
            bitmap = (Bitmap)image;
            data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, image.PixelFormat);
            histogram = new int[0x100];
            lookup = new byte[0x100];
            width = bitmap.Width;
            height = bitmap.Height;
            stride = data.Stride;
            scan0 = (byte*)((void*)data.Scan0);
            for (y = 0; y < height; y++)
            {
                byte* row = scan0 + (y * stride);
                for (x = 0; x < width; x++)
                {
                    histogram[row[0]]++;
                    histogram[row[1]]++;
                    histogram[row[2]]++;
                    row += 3;
                }
            }
            cumulative = 0;
            // lookup[v] is the share of all channel samples at or below v, scaled to 0..255 and
            // truncated. If half the samples are 100 or less, lookup[100] is 127. The largest
            // value present always maps to 255.
            for (y = 0; y < 0x100; y++)
            {
                cumulative += histogram[y];
                lookup[y] = (byte)((((float)cumulative) / ((float)((height * width) * 3))) * 255f);
            }
            for (y = 0; y < height; y++)
            {
                byte* row = scan0 + (y * stride);
                // Here x counts bytes rather than pixels, stepping by 3 up to width * 3, so each
                // turn of the inner loop rewrites one pixel's three channels.
                for (x = 0; x < (width * 3); x += 3)
                {
                    row[x] = lookup[row[x]];
                    row[x + 1] = lookup[row[x + 1]];
                    row[x + 2] = lookup[row[x + 2]];
                }
            }
            bitmap.UnlockBits(data);
            return bitmap;
        }

        /// <summary>
        /// Stretches the saturation and value of a clone to their full range while keeping hue. One
        /// pass finds the smallest and largest saturation and value over all pixels through
        /// RGBToHSV. A second pass rescales each pixel and converts it back with HSVToRGB. Access
        /// goes through GetPixel and SetPixel, and every written pixel is opaque because FromArgb
        /// is given three channels.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Drawing.Image StretchSaturationBrightness(System.Drawing.Image image)
        {
            Bitmap bitmap = (Bitmap)image.Clone();
            int width = bitmap.Width;
            int height = bitmap.Height;
            float maxSaturation = 0f;
            float minSaturation = 1f;
            float maxValue = 0f;
            float minValue = 255f;
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    System.Drawing.Color pixel = bitmap.GetPixel(x, y);
                    float hue;
                    float saturation;
                    float value;
                    // The channels are passed as 0..255 floats, so value comes back on 0..255,
                    // saturation on 0..1 and hue in degrees.
                    RGBToHSV(pixel.R, pixel.G, pixel.B, out hue, out saturation, out value);
                    if (saturation > maxSaturation)
                    {
                        maxSaturation = saturation;
                    }
                    if (saturation < minSaturation)
                    {
                        minSaturation = saturation;
                    }
                    if (value > maxValue)
                    {
                        maxValue = value;
                    }
                    if (value < minValue)
                    {
                        minValue = value;
                    }
                }
            }
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    System.Drawing.Color pixel = bitmap.GetPixel(x, y);
                    float hue;
                    float saturation;
                    float value;
                    RGBToHSV(pixel.R, pixel.G, pixel.B, out hue, out saturation, out value);
                    // When every pixel has the same saturation, the stretch is skipped to avoid
                    // dividing by zero, and saturation keeps its own value.
                    if (maxSaturation != minSaturation)
                    {
                        // Min/Max are used because the initial sentinels (max 0, min 1 or 255) may
                        // end up swapped if no pixel updates them. Saturation is stretched linearly
                        // to 0..1.
                        saturation = (saturation - Math.Min(maxSaturation, minSaturation)) / (Math.Max(maxSaturation, minSaturation) - Math.Min(maxSaturation, minSaturation));
                    }
                    // Value is mapped from its observed range onto 0..1, so with values from 40 to
                    // 240 in the image, 140 becomes 0.5. This is what puts HSVToRGB's output on
                    // 0..1 for the scaling below.
                    if (maxValue != minValue)
                    {
                        value = (value - Math.Min(maxValue, minValue)) / (Math.Max(maxValue, minValue) - Math.Min(maxValue, minValue));
                    }
                    float red;
                    float green;
                    float blue;
                    HSVToRGB(hue, saturation, value, out red, out green, out blue);
                    // Each channel is scaled by 255 and truncated, and any channel at 1 or above
                    // becomes 255.
                    bitmap.SetPixel(x, y, System.Drawing.Color.FromArgb(((red < 1f) ? ((int)(red * 255f)) : 0xff), ((green < 1f) ? ((int)(green * 255f)) : 0xff), ((blue < 1f) ? ((int)(blue * 255f)) : 0xff)));
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Converts one colour to a hue in degrees on 0..360, a saturation of (max - min) / max on
        /// 0..1, and a value equal to the largest channel on the inputs' own scale. Black returns
        /// all zeros early. The largest channel picks the formula, with red winning ties over green
        /// and green over blue. For example, (255, 128, 0) gives v 255, s 1 and h = 128 / 255 * 60,
        /// about 30.1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RGBToHSV(float r, float g, float b, out float h, out float s, out float v)
        {
            float min;
            float max;
            min = Math.Min(Math.Min(r, g), b);
            max = Math.Max(Math.Max(r, g), b);
            v = max;
            float delta = max - min;
            if (max != 0f)
            {
                s = delta / max;
            }
            else
            {
                s = 0f;
                h = 0f;
                return;
            }
            // For a grey colour other than black, delta is 0 and the division is 0 / 0, which
            // gives NaN in float arithmetic. Saturation is then 0, and HSVToRGB returns before it
            // reads h.
            if (r == max)
                h = (g - b) / delta;
            else if (g == max)
                h = 2 + (b - r) / delta;
            else
                h = 4 + (r - g) / delta;
            h = h * 60;
            // A negative hue arises only when red is largest and blue exceeds green. Adding 360
            // brings it into range, so (255, 0, 128) gives about -30.1 + 360 = 329.9.
            if (h < 0)
                h = h + 360;
        }

        /// <summary>
        /// Converts a hue in degrees, a saturation and a value back to three channels on the same
        /// scale as v. Zero saturation returns v for all three channels without reading h.
        /// Otherwise h / 60 picks one of six sectors, and f, the position within that sector,
        /// blends between p, q and t.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void HSVToRGB(float h, float s, float v, out float r, out float g, out float b)
        {
            int i;
            float f;
            float p, q, t;
            if (s == 0)
            {
                r = g = b = v;
                return;
            }
            h /= 60;
            // i is 0..5 for a hue below 360. A hue of 360 or more gives 6 or above and falls to
            // the default case, which is the same as sector 5.
            i = ((int)Math.Floor(h));
            f = h - i;
            // For h 90, s 0.5 and v 1: i is 1, f is 0.5, p is 0.5, q is 0.75 and t is 0.75, so
            // case 1 gives r 0.75, g 1 and b 0.5.
            p = v * (1 - s);
            q = v * (1 - s * f);
            t = v * (1 - s * (1 - f));
            switch (i)
            {
                case 0:
                    r = v;
                    g = t;
                    b = p;
                    break;
                case 1:
                    r = q;
                    g = v;
                    b = p;
                    break;
                case 2:
                    r = p;
                    g = v;
                    b = t;
                    break;
                case 3:
                    r = p;
                    g = q;
                    b = v;
                    break;
                case 4:
                    r = t;
                    g = p;
                    b = v;
                    break;
                default:
                    r = v;
                    g = p;
                    b = q;
                    break;
            }
        }

        /// <summary>
        /// Adds redShift, greenShift and blueShift to the matching bytes of a clone and clamps each
        /// result to 0..255. Red 250 with a redShift of 10 becomes 255, and red 5 with a redShift
        /// of -10 becomes 0. Blue, green and red are read as bytes 0, 1 and 2, and pixels are
        /// stepped 3 bytes at a time, so the layout is read as 24bpp. image itself is unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe Bitmap ShiftColorChannels(Bitmap image, int redShift, int greenShift, int blueShift)
        {
            BitmapData data;
            Bitmap bitmap;
            int width;
            int height;
            int stride;
            int y;
            int x;
            int value;
            byte* scan0;
            bitmap = (Bitmap)image.Clone();
            data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, bitmap.PixelFormat);
            width = bitmap.Width;
            height = bitmap.Height;
            stride = data.Stride;
            scan0 = (byte*)((void*)data.Scan0);
            for (y = 0; y < height; y++)
            {
                byte* row = scan0 + (y * stride);
                for (x = 0; x < width; x++)
                {
                    value = row[0] + blueShift;
                    if (value > 0xff)
                    {
                        value = 0xff;
                    }
                    if (value < 0)
                    {
                        value = 0;
                    }
                    row[0] = (byte)value;
                    value = row[1] + greenShift;
                    if (value > 0xff)
                    {
                        value = 0xff;
                    }
                    if (value < 0)
                    {
                        value = 0;
                    }
                    row[1] = (byte)value;
                    value = row[2] + redShift;
                    if (value > 0xff)
                    {
                        value = 0xff;
                    }
                    if (value < 0)
                    {
                        value = 0;
                    }
                    row[2] = (byte)value;
                    row += 3;
                }
            }
            bitmap.UnlockBits(data);
            return bitmap;
        }

        /// <summary>
        /// Adjusts a clone in HSL space, with every quantity on 0..255 except hue, which is in
        /// degrees. For each pixel it derives hue, saturation and lightness from the blue, green
        /// and red bytes, rotates hue by hueShift and adds offsets to saturation and lightness. It
        /// then rebuilds the channels with the two-bound HSL formula. Pixels are stepped 3 bytes at
        /// a time, so the data is read as 24bpp.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe System.Drawing.Image ApplyHslAdjustment(System.Drawing.Image image, double saturationPercent, double lightnessPercent, double hueShift)
        {
            // A percentage maps to an offset of 127 per 100%, so 50 gives 63.5 and -100 gives
            // -127.
            double saturationOffset = 127.0 * saturationPercent / 100.0;
            double lightnessOffset = 127.0 * lightnessPercent / 100.0;
            Bitmap bitmap = (Bitmap)image.Clone();
            BitmapData bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, bitmap.PixelFormat);
            int width = bitmap.Width;
            int height = bitmap.Height;
            int stride = bitmapData.Stride;
            byte* scan0 = (byte*)((void*)bitmapData.Scan0);
            for (int y = 0; y < height; y++)
            {
                byte* row = scan0 + (y * stride);
                for (int x = 0; x < width; x++)
                {
                    double blue = row[0];
                    double green = row[1];
                    double red = row[2];
                    double min = red;
                    if (green < min)
                    {
                        min = green;
                    }
                    if (blue < min)
                    {
                        min = blue;
                    }
                    // max starts at red and only a strictly larger channel replaces it, so on ties
                    // red wins over green and green over blue. hueDelta holds the difference of
                    // the other two channels in the order the hue formula needs.
                    double max = red;
                    double hueBase = 0.0;
                    double hueDelta = green - blue;
                    if (green > max)
                    {
                        max = green;
                        hueBase = 120.0;
                        hueDelta = blue - red;
                    }
                    if (blue > max)
                    {
                        max = blue;
                        hueBase = 240.0;
                        hueDelta = red - green;
                    }
                    double range = max - min;
                    double total = max + min;
                    double lightness = 0.5 * total;
                    double saturation;
                    // Saturation is the range divided by the sum, or by 510 minus the sum for
                    // light colours, scaled to 0..255. Pure red (255, 0, 0) has a range of 255, a
                    // total of 255 and a lightness of 127.5, so it takes the second form and gets
                    // 255.
                    if (range == 0.0)
                    {
                        saturation = 0.0;
                    }
                    else if (lightness < 127.5)
                    {
                        saturation = 255.0 * range / total;
                    }
                    else
                    {
                        saturation = 255.0 * range / (510.0 - total);
                    }
                    // When range is 0 (a grey pixel), this division gives NaN. Such a pixel takes
                    // the grey branch below whatever the saturation offset, so hue is not used.
                    double hue = hueBase + 60.0 * hueDelta / range;
                    // Hue is first brought into 0..360, and only the red-largest case can be
                    // negative here.
                    if (hue < 0.0)
                    {
                        hue += 360.0;
                    }
                    if (hue >= 360.0)
                    {
                        hue -= 360.0;
                    }
                    hue += hueShift;
                    // The shifted hue is wrapped back into 0..360 either way. For example, red (0)
                    // shifted by -30 becomes 330.
                    if (hue >= 360.0)
                    {
                        hue -= 360.0;
                    }
                    if (hue < 0.0)
                    {
                        hue += 360.0;
                    }
                    // Both offsets are added and each result is clamped to 0..255, while hue has
                    // already been wrapped.
                    saturation += saturationOffset;
                    if (saturation < 0.0)
                    {
                        saturation = 0.0;
                    }
                    if (saturation > 255.0)
                    {
                        saturation = 255.0;
                    }
                    lightness += lightnessOffset;
                    if (lightness < 0.0)
                    {
                        lightness = 0.0;
                    }
                    if (lightness > 255.0)
                    {
                        lightness = 255.0;
                    }
                    // A grey pixel, or one whose saturation was pushed down to 0, takes the
                    // adjusted lightness in all three channels.
                    if ((range == 0.0) || (saturation == 0.0))
                    {
                        red = lightness;
                        green = lightness;
                        blue = lightness;
                    }
                    else
                    {
                        double upper;
                        // upper and lower are the two bounds that every channel lies between. For
                        // unchanged pure red, a lightness of 127.5 and a saturation of 255 give
                        // upper 127.5 + 255 - 127.5 = 255 and lower 0.
                        if (lightness < 127.5)
                        {
                            upper = InvByteMax * lightness * (255.0 + saturation);
                        }
                        else
                        {
                            upper = lightness + saturation - InvByteMax * saturation * lightness;
                        }
                        double lower = 2.0 * lightness - upper;
                        double span = upper - lower;
                        // Each channel reads the hue offset by its own third of the circle: red
                        // uses hue + 120, green uses hue and blue uses hue - 120, each wrapped
                        // into 0..360. Over a sector's first 60 degrees the channel rises from
                        // lower to upper, then holds upper for 120 degrees, falls back over the
                        // next 60 and stays at lower for the rest.
                        double sector = hue + 120.0;
                        if (sector >= 360.0)
                        {
                            sector -= 360.0;
                        }
                        if (sector < 60.0)
                        {
                            red = lower + span * sector * HueSectorScale;
                        }
                        else if (sector < 180.0)
                        {
                            red = upper;
                        }
                        else if (sector < 240.0)
                        {
                            red = lower + span * (4.0 - sector * HueSectorScale);
                        }
                        else
                        {
                            red = lower;
                        }
                        // Continuing pure red, red read sector 120 and took upper, 255, while
                        // green reads sector 0 and stays at lower, 0.
                        sector = hue;
                        if (sector < 60.0)
                        {
                            green = lower + span * sector * HueSectorScale;
                        }
                        else if (sector < 180.0)
                        {
                            green = upper;
                        }
                        else if (sector < 240.0)
                        {
                            green = lower + span * (4.0 - sector * HueSectorScale);
                        }
                        else
                        {
                            green = lower;
                        }
                        // For pure red, blue reads sector 240 and takes lower, so the pixel comes
                        // back as (255, 0, 0).
                        sector = hue - 120.0;
                        if (sector < 0.0)
                        {
                            sector += 360.0;
                        }
                        if (sector < 60.0)
                        {
                            blue = lower + span * sector * HueSectorScale;
                        }
                        else if (sector < 180.0)
                        {
                            blue = upper;
                        }
                        else if (sector < 240.0)
                        {
                            blue = lower + span * (4.0 - sector * HueSectorScale);
                        }
                        else
                        {
                            blue = lower;
                        }
                    }
                    // The casts truncate. lower and upper stay within 0..255 and every channel
                    // lies between them, so the bytes cannot wrap.
                    row[0] = (byte)blue;
                    row[1] = (byte)green;
                    row[2] = (byte)red;
                    row += 3;
                }
            }
            bitmap.UnlockBits(bitmapData);
            return bitmap;
        }

        /// <summary>
        /// Performs the same HSL adjustment as ApplyHslAdjustment but reads and writes through
        /// GetPixel and SetPixel instead of locked memory, so the byte layout of the format does
        /// not matter. It works on a clone and leaves image unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Drawing.Image ApplyHslAdjustmentPixelwise(System.Drawing.Image image, double saturationPercent, double lightnessPercent, double hueShift)
        {
            Bitmap bitmap = (Bitmap)image.Clone();
            int width = bitmap.Width;
            int height = bitmap.Height;
            double saturationOffset = 127.0 * saturationPercent / 100.0;
            double lightnessOffset = 127.0 * lightnessPercent / 100.0;
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    System.Drawing.Color pixel = bitmap.GetPixel(x, y);
                    double alpha = pixel.A;
                    double red = pixel.R;
                    double green = pixel.G;
                    double blue = pixel.B;
                    double min = red;
                    if (green < min)
                    {
                        min = green;
                    }
                    if (blue < min)
                    {
                        min = blue;
                    }
                    double max = red;
                    double hueBase = 0.0;
                    double hueDelta = green - blue;
                    if (green > max)
                    {
                        max = green;
                        hueBase = 120.0;
                        hueDelta = blue - red;
                    }
                    if (blue > max)
                    {
                        max = blue;
                        hueBase = 240.0;
                        hueDelta = red - green;
                    }
                    double range = max - min;
                    double total = max + min;
                    double lightness = 0.5 * total;
                    double saturation;
                    if (range == 0.0)
                    {
                        saturation = 0.0;
                    }
                    else if (lightness < 127.5)
                    {
                        saturation = 255.0 * range / total;
                    }
                    else
                    {
                        saturation = 255.0 * range / (510.0 - total);
                    }
                    double hue = hueBase + 60.0 * hueDelta / range;
                    if (hue < 0.0)
                    {
                        hue += 360.0;
                    }
                    if (hue >= 360.0)
                    {
                        hue -= 360.0;
                    }
                    hue += hueShift;
                    if (hue >= 360.0)
                    {
                        hue -= 360.0;
                    }
                    if (hue < 0.0)
                    {
                        hue += 360.0;
                    }
                    saturation += saturationOffset;
                    if (saturation < 0.0)
                    {
                        saturation = 0.0;
                    }
                    if (saturation > 255.0)
                    {
                        saturation = 255.0;
                    }
                    lightness += lightnessOffset;
                    if (lightness < 0.0)
                    {
                        lightness = 0.0;
                    }
                    if (lightness > 255.0)
                    {
                        lightness = 255.0;
                    }
                    // This is the same rebuild as in ApplyHslAdjustment. Grey or fully desaturated
                    // pixels take the lightness, and the rest use the upper and lower bounds with
                    // the channel sectors offset by 120 degrees.
                    if ((range == 0.0) || (saturation == 0.0))
                    {
                        red = lightness;
                        green = lightness;
                        blue = lightness;
                    }
                    else
                    {
                        double upper;
                        if (lightness < 127.5)
                        {
                            upper = InvByteMax * lightness * (255.0 + saturation);
                        }
                        else
                        {
                            upper = lightness + saturation - InvByteMax * saturation * lightness;
                        }
                        double lower = 2.0 * lightness - upper;
                        double span = upper - lower;
                        double sector = hue + 120.0;
                        if (sector >= 360.0)
                        {
                            sector -= 360.0;
                        }
                        if (sector < 60.0)
                        {
                            red = lower + span * sector * HueSectorScale;
                        }
                        else if (sector < 180.0)
                        {
                            red = upper;
                        }
                        else if (sector < 240.0)
                        {
                            red = lower + span * (4.0 - sector * HueSectorScale);
                        }
                        else
                        {
                            red = lower;
                        }
                        sector = hue;
                        if (sector < 60.0)
                        {
                            green = lower + span * sector * HueSectorScale;
                        }
                        else if (sector < 180.0)
                        {
                            green = upper;
                        }
                        else if (sector < 240.0)
                        {
                            green = lower + span * (4.0 - sector * HueSectorScale);
                        }
                        else
                        {
                            green = lower;
                        }
                        sector = hue - 120.0;
                        if (sector < 0.0)
                        {
                            sector += 360.0;
                        }
                        if (sector < 60.0)
                        {
                            blue = lower + span * sector * HueSectorScale;
                        }
                        else if (sector < 180.0)
                        {
                            blue = upper;
                        }
                        else if (sector < 240.0)
                        {
                            blue = lower + span * (4.0 - sector * HueSectorScale);
                        }
                        else
                        {
                            blue = lower;
                        }
                    }
                    // The channels are on the 0..255 scale, as in ApplyHslAdjustment, and are
                    // truncated. Alpha is carried over unchanged.
                    bitmap.SetPixel(x, y, System.Drawing.Color.FromArgb((int)alpha, (int)red, (int)green, (int)blue));
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Inverts blue, green and red of a clone by subtracting each from 255, so 30 becomes 225,
        /// and returns the clone. image itself is unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe Bitmap InvertColors(System.Drawing.Image image)
        {
            BitmapData data;
            Bitmap bitmap;
            int width;
            int height;
            int stride;
            int y;
            int x;
            int bytesPerPixel;
            byte* scan0;
            bitmap = (Bitmap)image.Clone();
            data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, bitmap.PixelFormat);
            width = bitmap.Width;
            height = bitmap.Height;
            stride = data.Stride;
            scan0 = (byte*)((void*)data.Scan0);
            // Bytes per pixel come from the clone's format, 3 for 24bpp and 4 for 32bpp.
            bytesPerPixel = System.Drawing.Image.GetPixelFormatSize(bitmap.PixelFormat) / 8;
            for (y = 0; y < height; y++)
            {
                byte* row = scan0 + (y * stride);
                for (x = 0; x < width; x++)
                {
                    // B, G and R are inverted and the pixel is stepped by its own size, so a
                    // 32bpp pixel keeps its alpha byte.
                    row[0] = (byte)(0xff - row[0]);
                    row[1] = (byte)(0xff - row[1]);
                    row[2] = (byte)(0xff - row[2]);
                    row += bytesPerPixel;
                }
            }
            bitmap.UnlockBits(data);
            return bitmap;
        }

        /// <summary>
        /// Runs Canny edge detection on the caller's bitmap in place and returns it. The pixels
        /// become grey levels, FindFriend smooths them, FindFilter takes Sobel gradients and
        /// quantised directions, FeatherExtract keeps only local maxima scaled to 0..255, and
        /// TransAndShow turns them into 0 or 255 using the two thresholds. Each stage reads what
        /// the previous one left, so the order matters. A null image returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe Bitmap ApplyCannyEdgeDetection(Bitmap image, int highThreshold, int lowThreshold)
        {
            if (image != null)
            {
                BitmapData data;
                Bitmap bitmap;
                int width;
                int height;
                int stride;
                int x;
                int y;
                int[,] gray;
                int bytesPerPixel;
                byte* scan0;
                float maxMagnitude;
                float[,] magnitude;
                byte[,] direction;
                bitmap = image;
                // The lock uses the bitmap's own format, so no conversion happens and writes go
                // straight to the caller's pixels.
                data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, bitmap.PixelFormat);
                width = bitmap.Width;
                height = bitmap.Height;
                stride = data.Stride;
                scan0 = (byte*)((void*)data.Scan0);
                gray = new int[width, height];
                // Any format other than 32bpp ARGB is stepped 3 bytes per pixel, as for 24bpp.
                bytesPerPixel = 3;
                if (bitmap.PixelFormat == PixelFormat.Format32bppArgb)
                {
                    bytesPerPixel = 4;
                }
                for (y = 0; y < height; y++)
                {
                    byte* row = scan0 + (y * stride);
                    for (x = 0; x < width; x++)
                    {
                        // The grey weights 0.114, 0.587 and 0.299 apply to the blue, green and red
                        // bytes, and the result is truncated.
                        gray[x, y] = (short)(((row[0] * 0.114) + (row[1] * 0.587)) + (row[2] * 0.299));
                        row += bytesPerPixel;
                    }
                }
                maxMagnitude = 0f;
                // FindFilter replaces these arrays with its own and hands them back through ref.
                magnitude = new float[width, height];
                direction = new byte[width, height];
                FindFriend(ref gray, width, height);
                FindFilter(gray, ref magnitude, ref direction, ref maxMagnitude, width, height);
                FeatherExtract(magnitude, ref gray, maxMagnitude, width, height, direction);
                TransAndShow(highThreshold, lowThreshold, ref gray, width, height);
                for (y = 0; y < height; y++)
                {
                    byte* row = scan0 + (y * stride);
                    for (x = 0; x < width; x++)
                    {
                        // Every stage skips the one-pixel border, so border pixels keep their
                        // plain grey level while interior pixels are 0 or 255.
                        row[0] = row[1] = row[2] = (byte)gray[x, y];
                        row += bytesPerPixel;
                    }
                }
                // image is the same object as bitmap, so this releases the lock taken above.
                image.UnlockBits(data);
                return image;
            }
            return null;
        }

        /// <summary>
        /// Smooths the interior of gray in place with a 3 x 3 weighted average that gives 4 to the
        /// centre, 2 to each edge neighbour and 1 to each corner. The weights sum to 16, the
        /// divisor, so a pixel of 100 with all neighbours at 100 stays 100. The one-pixel border is
        /// left unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void FindFriend(ref int[,] gray, int width, int height)
        {
            int x;
            int y;
            for (y = 1; y < (height - 1); y++)
            {
                for (x = 1; x < (width - 1); x++)
                {
                    gray[x, y] = ((4 * gray[x, y]) + gray[x - 1, y - 1] + gray[x + 1, y - 1] + gray[x - 1, y + 1] + gray[x + 1, y + 1] + (2 * gray[x, y - 1]) + (2 * gray[x - 1, y]) + (2 * gray[x, y + 1]) + (2 * gray[x + 1, y])) / 0x10;
                }
            }
        }

        /// <summary>
        /// Computes Sobel gradients for each interior pixel of gray and stores the magnitude and a
        /// direction quantised to 0, 45, 90 or 135 degrees. It also keeps the largest magnitude in
        /// maxMagnitude for later scaling. gradientX is the right column minus the left, and
        /// gradientY the top row minus the bottom.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void FindFilter(int[,] gray, ref float[,] magnitude, ref byte[,] direction, ref float maxMagnitude, int width, int height)
        {
            int y;
            int x;
            int gradientX;
            int gradientY;
            int angle;
            double ratio;
            // New arrays replace whatever the caller passed, so the ref parameters carry the
            // results out and border cells stay 0 in both.
            magnitude = new float[width, height];
            direction = new byte[width, height];
            for (y = 1; y < (height - 1); y++)
            {
                for (x = 1; x < (width - 1); x++)
                {
                    gradientX = gray[x + 1, y - 1] + (2 * gray[x + 1, y]) + gray[x + 1, y + 1] - gray[x - 1, y - 1] - (2 * gray[x - 1, y]) - gray[x - 1, y + 1];
                    gradientY = gray[x - 1, y - 1] + (2 * gray[x, y - 1]) + gray[x + 1, y - 1] - gray[x - 1, y + 1] - (2 * gray[x, y + 1]) - gray[x + 1, y + 1];
                    magnitude[x, y] = (float)Math.Sqrt((double)((gradientX * gradientX) + (gradientY * gradientY)));
                    if (maxMagnitude < magnitude[x, y])
                    {
                        maxMagnitude = magnitude[x, y];
                    }
                    // A zero gradientX avoids dividing by zero. A purely vertical gradient is 90
                    // degrees, and no gradient at all is 0.
                    if (gradientX == 0)
                    {
                        angle = (gradientY == 0) ? 0 : 90;
                    }
                    else
                    {
                        // The angle comes out in 0..180. gradientX 10 with gradientY 10 gives 45,
                        // and gradientX 10 with gradientY -10 gives 180 - 45 = 135. The int cast
                        // truncates before binning, so 22.9 degrees becomes 22 and falls in bin 0.
                        ratio = ((double)gradientY) / ((double)gradientX);
                        if (ratio < 0)
                        {
                            angle = (int)(180.0 - ((Math.Atan(-ratio) * 180.0) / 3.141592653589793));
                        }
                        else
                        {
                            angle = (int)((Math.Atan(ratio) * 180.0) / 3.141592653589793);
                        }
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
                            // Angles from 157.5 up to 180 point along the same line as 0 and share
                            // its bin.
                            angle = 0;
                        }
                    }
                    direction[x, y] = (byte)angle;
                }
            }
        }

        /// <summary>
        /// Performs non-maximum suppression. Each interior magnitude is compared with its two
        /// neighbours along the quantised gradient direction, and result is set to 0 unless the
        /// magnitude is at least as large as both. Survivors are scaled so that maxMagnitude maps
        /// to 255, so with a maxMagnitude of 400 a peak of 200 becomes 127. result is the grey
        /// array, so its border keeps its grey values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void FeatherExtract(float[,] magnitude, ref int[,] result, float maxMagnitude, int width, int height, byte[,] direction)
        {
            // The neighbour values carry over from the previous pixel if no case matches.
            // FindFilter stores only the four angles handled below.
            float neighbour1 = 0f;
            float neighbour2 = 0f;
            for (int y = 1; y < (height - 1); y++)
            {
                for (int x = 1; x < (width - 1); x++)
                {
                    switch (direction[x, y])
                    {
                        case 0:
                            neighbour1 = magnitude[x - 1, y];
                            neighbour2 = magnitude[x + 1, y];
                            break;

                        case 45:
                            neighbour1 = magnitude[x - 1, y + 1];
                            neighbour2 = magnitude[x + 1, y - 1];
                            break;

                        case 90:
                            neighbour1 = magnitude[x, y + 1];
                            neighbour2 = magnitude[x, y - 1];
                            break;

                        case 135:
                            neighbour1 = magnitude[x + 1, y + 1];
                            neighbour2 = magnitude[x - 1, y - 1];
                            break;
                    }
                    // Equal magnitudes survive, so along a plateau of equal values every pixel is
                    // kept.
                    if ((magnitude[x, y] < neighbour1) || (magnitude[x, y] < neighbour2))
                    {
                        result[x, y] = 0;
                    }
                    else
                    {
                        result[x, y] = (int)((255f * magnitude[x, y]) / maxMagnitude);
                    }
                }
            }
        }

        /// <summary>
        /// Applies double thresholding in place. Values above highThreshold become 255 and values
        /// below lowThreshold become 0. Values in between become 255 only when one of the eight
        /// neighbours is at or above highThreshold. Because the array is rewritten during the scan,
        /// neighbours above and to the left already hold 0 or 255 when they are tested, while the
        /// others still hold scaled magnitudes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void TransAndShow(int highThreshold, int lowThreshold, ref int[,] values, int width, int height)
        {
            int y;
            int x;
            for (y = 1; y < (height - 1); y++)
            {
                for (x = 1; x < (width - 1); x++)
                {
                    if (values[x, y] > highThreshold)
                    {
                        values[x, y] = 0xff;
                    }
                    else if (values[x, y] < lowThreshold)
                    {
                        values[x, y] = 0;
                    }
                    else if ((values[x - 1, y - 1] < highThreshold) && (values[x, y - 1] < highThreshold) && (values[x + 1, y - 1] < highThreshold) && (values[x - 1, y] < highThreshold) && (values[x + 1, y] < highThreshold) && (values[x - 1, y + 1] < highThreshold) && (values[x, y + 1] < highThreshold) && (values[x + 1, y + 1] < highThreshold))
                    {
                        // All eight neighbours are below highThreshold, so this in-between pixel
                        // has no strong neighbour and is dropped.
                        values[x, y] = 0;
                    }
                    else
                    {
                        values[x, y] = 0xff;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new bitmap whose interior holds the Sobel edge strength of the red channel,
        /// computed as |gx| + |gy|, clamped to 0..255 and written as grey. Only red is read, so for
        /// a grey image it follows the grey level. x and y stop before Width - 2 and Height - 2, so
        /// the first column and row and the last two columns and rows keep the copied input
        /// colours.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Drawing.Image ApplySobelEdge(System.Drawing.Image image)
        {
            // Separate source and result copies ensure reads never see values already written.
            Bitmap source = new Bitmap(image);
            Bitmap result = new Bitmap(image);
            for (int x = 1; x < (image.Width - 2); x++)
            {
                for (int y = 1; y < (image.Height - 2); y++)
                {
                    System.Drawing.Color top = source.GetPixel(x, y - 1);
                    System.Drawing.Color left = source.GetPixel(x - 1, y);
                    System.Drawing.Color right = source.GetPixel(x + 1, y);
                    System.Drawing.Color bottom = source.GetPixel(x, y + 1);
                    System.Drawing.Color topLeft = source.GetPixel(x - 1, y - 1);
                    System.Drawing.Color bottomLeft = source.GetPixel(x - 1, y + 1);
                    System.Drawing.Color topRight = source.GetPixel(x + 1, y - 1);
                    System.Drawing.Color bottomRight = source.GetPixel(x + 1, y + 1);
                    int gradientX = topLeft.R + (2 * left.R) + bottomLeft.R - topRight.R - (2 * right.R) - bottomRight.R;
                    int gradientY = topLeft.R + (2 * top.R) + topRight.R - bottomLeft.R - (2 * bottom.R) - bottomRight.R;
                    // A step from 0 on the left to 255 on the right gives gx -1020 and gy 0, so
                    // value is 1020 and is clamped to 255.
                    int value = Math.Abs(gradientX) + Math.Abs(gradientY);
                    if (value < 0)
                    {
                        value = 0;
                    }
                    if (value > 0xff)
                    {
                        value = 0xff;
                    }
                    System.Drawing.Color color = System.Drawing.Color.FromArgb(value, value, value);
                    result.SetPixel(x, y, color);
                }
            }
            return result;
        }

        /// <summary>
        /// Applies the Roberts cross to each channel separately. It adds the absolute differences
        /// across both diagonals of a 2 x 2 block plus an offset of 128, so a flat area becomes mid
        /// grey 128 and any edge is brighter. Output goes to a new bitmap, and the last two columns
        /// and rows keep the input colours.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Drawing.Image ApplyRobertsCross(System.Drawing.Image image)
        {
            Bitmap source = new Bitmap(image);
            Bitmap result = new Bitmap(image);
            for (int x = 0; x < (image.Width - 2); x++)
            {
                for (int y = 0; y < (image.Height - 2); y++)
                {
                    System.Drawing.Color current = source.GetPixel(x, y);
                    System.Drawing.Color diagonal = source.GetPixel(x + 1, y + 1);
                    System.Drawing.Color right = source.GetPixel(x + 1, y);
                    System.Drawing.Color below = source.GetPixel(x, y + 1);
                    // Red 200 at (x, y) and 100 on the diagonal, with 150 and 150 on the other
                    // diagonal, gives 100 + 0 + 128 = 228. The sum can reach 510 + 128, which is
                    // why it is clamped.
                    int red = (Math.Abs(current.R - diagonal.R) + Math.Abs(right.R - below.R)) + 0x80;
                    if (red < 0)
                    {
                        red = 0;
                    }
                    if (red > 0xff)
                    {
                        red = 0xff;
                    }

                    int green = (Math.Abs(current.G - diagonal.G) + Math.Abs(right.G - below.G)) + 0x80;
                    if (green < 0)
                    {
                        green = 0;
                    }
                    if (green > 0xff)
                    {
                        green = 0xff;
                    }

                    int blue = (Math.Abs(current.B - diagonal.B) + Math.Abs(right.B - below.B)) + 0x80;
                    if (blue < 0)
                    {
                        blue = 0;
                    }
                    if (blue > 0xff)
                    {
                        blue = 0xff;
                    }
                    // FromArgb with three values makes the written pixel opaque.
                    System.Drawing.Color color = System.Drawing.Color.FromArgb(red, green, blue);
                    result.SetPixel(x, y, color);
                }
            }
            return result;
        }

        /// <summary>
        /// Binarises the caller's bitmap in place using Otsu's threshold on its grey levels and
        /// returns it, or returns null for a null image. It tries every threshold from 0 to 255 and
        /// keeps the one with the largest between-class spread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static unsafe Bitmap ApplyOtsuThreshold(Bitmap image)
        {
            if (image != null)
            {
                BitmapData data;
                Bitmap bitmap;
                int width;
                int height;
                int stride;
                int[] gray;
                int bytesPerPixel;
                int y;
                int x;
                int threshold;
                int backgroundCount;
                int foregroundCount;
                long foregroundSum;
                long backgroundSum;
                byte* scan0;
                double maxVariance;
                bitmap = image;
                // The lock uses the bitmap's own format, so the black and white results are
                // written straight into the caller's pixels.
                data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, bitmap.PixelFormat);
                width = bitmap.Width;
                height = bitmap.Height;
                stride = data.Stride;
                scan0 = (byte*)((void*)data.Scan0);
                gray = new int[width * height];
                bytesPerPixel = 3;
                if (bitmap.PixelFormat == PixelFormat.Format32bppArgb)
                {
                    bytesPerPixel = 4;
                }
                for (y = 0; y < height; y++)
                {
                    byte* row = scan0 + (y * stride);
                    for (x = 0; x < width; x++)
                    {
                        // The grey weights 0.114, 0.587 and 0.299 apply to the blue, green and red
                        // bytes, and values are stored row by row at x + y * width.
                        gray[x + (y * width)] = (short)(((row[0] * 0.114) + (row[1] * 0.587)) + (row[2] * 0.299));
                        row += bytesPerPixel;
                    }
                }
                threshold = 0;
                backgroundCount = 0;
                foregroundCount = 0;
                foregroundSum = 0;
                backgroundSum = 0;
                maxVariance = 0.0;
                // The whole grey array is scanned once per candidate threshold, 256 scans in all.
                for (int i = 0; i <= 0xff; i++)
                {
                    foreach (int value in gray)
                    {
                        if (value <= i)
                        {
                            backgroundCount++;
                            // The sums are long, because about 8.4 million pixels at 255
                            // already pass int.MaxValue.
                            backgroundSum += value;
                            continue;
                        }
                        foregroundCount++;
                        foregroundSum += value;
                    }
                    // Both operands are integers, so this is integer division and the means are
                    // truncated before being converted to double. For example, 7 / 2 gives 3.0.
                    double backgroundMean = (backgroundCount == 0) ? 0.0 : (backgroundSum / backgroundCount);
                    double foregroundMean = (foregroundCount == 0) ? 0.0 : (foregroundSum / foregroundCount);
                    // backgroundCount * foregroundCount * (difference of means)^2 is the
                    // between-class variance multiplied by the square of the pixel count, so its
                    // maximum picks the same threshold. The first count is cast to double, so the
                    // whole product is computed in double and cannot overflow int.
                    double variance = (double)backgroundCount * foregroundCount * (backgroundMean - foregroundMean) * (backgroundMean - foregroundMean);
                    // The test is strictly greater, so ties keep the lower threshold. An image of
                    // a single grey level gives 0 variance for every candidate and leaves
                    // threshold at 0, so every pixel above 0 turns white.
                    if (variance > maxVariance)
                    {
                        maxVariance = variance;
                        threshold = i;
                    }
                    // The counters and sums are reset for the next candidate threshold.
                    backgroundCount = 0;
                    foregroundCount = 0;
                    backgroundSum = 0;
                    foregroundSum = 0;
                }
                for (y = 0; y < height; y++)
                {
                    byte* row = scan0 + (y * stride);
                    for (x = 0; x < width; x++)
                    {
                        // Pixels at or below the threshold (the background class above) become
                        // black and all others become white. The caller's bitmap is modified in
                        // place and returned.
                        row[0] = row[1] = row[2] = (byte)((gray[x + (y * width)] <= threshold) ? 0 : 0xff);
                        row += bytesPerPixel;
                    }
                }
                image.UnlockBits(data);
                return image;
            }
            return null;
        }

        /// <summary>
        /// Converts a 32bpp bitmap into a new 24bpp one through the Rgb32ToRgb24 helper, which
        /// receives both locked buffers and the size, and returns the new bitmap. Any other format
        /// returns image itself. Both bitmaps are locked over the same rectangle while the helper
        /// runs and are unlocked before the result is flipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ConvertArgb32ToRgb24(Bitmap image)
        {
            int width;
            int height;
            if (GetImageBitFormat(image.PixelFormat) != Soft.SDK.ImageBitFormat.BIT32)
            {
                return image;
            }
            width = image.Width;
            height = image.Height;
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, image.Width, image.Height);
            BitmapData sourceData = image.LockBits(rect, ImageLockMode.ReadWrite, image.PixelFormat);
            Bitmap result = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            BitmapData resultData = result.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            Soft.Utils.YuvUtil_V2.Rgb32ToRgb24(sourceData.Scan0, resultData.Scan0, width, height);
            image.UnlockBits(sourceData);
            result.UnlockBits(resultData);
            // Rotate180FlipX is the same transform as RotateNoneFlipY, so the result is mirrored
            // top to bottom after the helper has written it.
            result.RotateFlip(RotateFlipType.Rotate180FlipX);
            return result;
        }
    }
}
