/*
 * Applies an ImageEnhance to a bitmap as a fixed chain of hue, brightness, saturation and contrast
 * steps, each step feeding its output to the next. ApplyFilter runs the AForge filters on a clone,
 * while PicLight shifts brightness in place. Intermediate copies are disposed, but the caller's
 * input never is.
 */
using System.Runtime.CompilerServices;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Soft.Net.Rtp;
using AForge.Imaging.Filters;
using AForge.Imaging;

namespace Soft.VideoBase
{
    public static class PlaybackParametersControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ApplayToImage(Bitmap bit, ImageEnhance enhance)
        {
            if (bit == null)
            {
                return bit;
            }
            if (enhance == null)
            {
                return bit;
            }
            var source = bit;
            // Hue 0 passes this check but is skipped below, so only values from 1 up change the
            // image.
            if (enhance.hue >= 0)
            {
                var hueFilter = new AForge.Imaging.Filters.HueModifier();
                hueFilter.Hue = enhance.hue;
                if (hueFilter.Hue > 0)
                {
                    bit = PlaybackParametersControl.ApplyFilter(hueFilter, bit);
                }
            }
            // PicLight edits its argument in place, so when the hue step produced no copy, the
            // caller's own bitmap is brightened.
            if (enhance.light >= -100)
            {
                bit = PicLight(enhance.light, bit);
            }
            if (enhance.Saturation >= -100)
            {
                var prev = bit;
                bit = ApplyFilter(new AForge.Imaging.Filters.SaturationCorrection() { AdjustValue = (float)enhance.Saturation }, bit);
                // The previous bitmap is freed only if it was an intermediate copy; when
                // ApplyFilter fell back to returning its input, prev equals bit and is kept.
                if (prev != source && prev != bit) prev.Dispose();
            }
            if (enhance.contrast >= -100)
            {
                var prev = bit;
                // Casting truncates, so a contrast of 2.7 becomes a Factor of 2.
                bit = ApplyFilter(new AForge.Imaging.Filters.ContrastCorrection() { Factor = (int)enhance.contrast }, bit);
                if (prev != source && prev != bit) prev.Dispose();
            }
            return bit;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ApplyFilter(IFilter filter, Bitmap bit)
        {
            try
            {
                // Filtering a clone leaves the input untouched; an 8bpp indexed image comes back
                // as that unfiltered clone, and an ArgumentException returns the input itself.
                var b2 = (Bitmap)bit.Clone();
                if (b2.PixelFormat == PixelFormat.Format8bppIndexed)
                {
                    return b2;
                }
                var result = filter.Apply(b2);
                b2.Dispose();
                return result;
            }
            catch (ArgumentException)
            {
                return bit;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public unsafe static Bitmap PicLight(int num, Bitmap b)
        {
            // Locking as 24bpp RGB makes each pixel three bytes, and each byte gets num added,
            // clamped to 0–255, so 250 with num 10 gives 255.
            System.Drawing.Imaging.BitmapData bmData = b.LockBits(new System.Drawing.Rectangle(0, 0, b.Width, b.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            int stride = bmData.Stride;
            int tempV;
            System.IntPtr Scan0 = bmData.Scan0;
            unsafe
            {
                byte* p = (byte*)(void*)Scan0;
                // Rows are padded to stride: at width 5 a row holds 15 bytes, and with a stride of
                // 16 one padding byte is skipped after each row.
                int nOffset = stride - b.Width * 3;
                int nWidth = b.Width * 3;
                for (int y = 0; y < b.Height; ++y)
                {
                    for (int x = 0; x < nWidth; ++x)
                    {
                        tempV = *p + num;
                        if (tempV < 0)
                        {
                            tempV = 0;
                        }
                        if (tempV > 255)
                        {
                            tempV = 255;
                        }
                        *p = (byte)(tempV);
                        ++p;
                    }
                    p += nOffset;
                }
            }

            b.UnlockBits(bmData);
            return b;
        }
    }
}
