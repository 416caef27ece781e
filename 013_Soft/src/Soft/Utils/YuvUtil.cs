/*
 * Exposes static frame-buffer operations, each of which passes its arguments straight to one
 * FrameConverter method and adds no checks, copying or state of its own. Buffers are raw unmanaged
 * pointers, so the caller owns them and must size them for the layout and dimensions passed;
 * nothing here validates them. Most public names and signatures match the entry points of
 * YuvUtil_V2, which the obsolete marker names as the replacement.
 */
using System;
using System.Drawing;
using ImageFilters;

namespace Soft.Utils
{
    /// <summary>
    /// Any use of the class compiles with an obsolete warning that points to YuvUtil_V2, but the
    /// methods still run.
    /// </summary>
    [Obsolete("此类建议不要使用，可以使用新的YuvUtil_V2来代替，速度比之前的要快")]
    public class YuvUtil
    {
        public static void Yuy2ToRgb24(IntPtr yuy2Buf, IntPtr rgb24Buf, int width, int height)
        {
            FrameConverter.YuyvToRgbFlipped(yuy2Buf, rgb24Buf, width, height);
        }

        /// <summary>
        /// This two-buffer overload writes into a separate destination. It forwards to a different
        /// FrameConverter method than the one-buffer overload below, which works on yv12Buf alone.
        /// In YuvUtil_V2 the two are Yv12ToYv12UVBuf and Yv12ToYv12UV.
        /// </summary>
        public static void Yv12ToYv12UV(IntPtr yv12Buf, IntPtr yv12UVBuffer, int width, int height)
        {
            FrameConverter.CopyPlanes(yv12Buf, yv12UVBuffer, width, height);
        }

        public static void Yv12ToYv12UV(IntPtr yv12Buf, int width, int height)
        {
            FrameConverter.XorSwapBlocks(yv12Buf, width, height);
        }

        public static void Yuy2ToYuy2UV(IntPtr yuy2Buf, IntPtr yuy2UVBuffer, int width, int height)
        {
            FrameConverter.ReorderPixelChannels(yuy2Buf, yuy2UVBuffer, width, height);
        }

        /// <summary>
        /// This method and Yv12ToRgb24Downward forward to different FrameConverter methods, so
        /// their two YV12 input kinds cannot be swapped between them.
        /// </summary>
        public static void Yv12UVToRgb24Downward(IntPtr yv12Buf, IntPtr rgb24Buf, int width, int height)
        {
            FrameConverter.I420ToRgb(yv12Buf, rgb24Buf, width, height);
        }

        public static void Yv12ToRgb24Downward(IntPtr yv12Buf, IntPtr rgb24Buf, int width, int height)
        {
            FrameConverter.Yv12ToRgb(yv12Buf, rgb24Buf, width, height);
        }

        public static void Yuy2ToRgb24Downward(IntPtr yuy2Buf, IntPtr rgb24Buf, int width, int height)
        {
            FrameConverter.PackedYuvToRgb(yuy2Buf, rgb24Buf, width, height);
        }

        /// <summary>
        /// This overload leaves rgb32Src as input only. The three-argument overload below passes
        /// just the one buffer and matches Rgb32DownwardEx in YuvUtil_V2.
        /// </summary>
        public static void Rgb32Downward(IntPtr rgb32Src, IntPtr rgb32Dst, int width, int height)
        {
            FrameConverter.FlipRowsVertically(rgb32Src, rgb32Dst, width, height);
        }

        public static void Rgb32Downward(IntPtr rgb32Src, int width, int height)
        {
            FrameConverter.FlipRowsInPlace(rgb32Src, width, height);
        }

        public static void Rgb32ToRgb24(IntPtr rgb32Buffer, IntPtr rgb24Buffer, int width, int height)
        {
            FrameConverter.DropAlphaChannel(rgb32Buffer, rgb24Buffer, width, height);
        }

        public static void Rgb32DownToRgb24(IntPtr rgb32Buffer, IntPtr rgb24Buffer, int width, int height)
        {
            FrameConverter.DropAlphaFlipped(rgb32Buffer, rgb24Buffer, width, height);
        }

        public static void Yuy2ToYuv24(IntPtr yuy2Buf, IntPtr yuv24Buf, int width, int height)
        {
            FrameConverter.UnpackPixelPairs(yuy2Buf, yuv24Buf, width, height);
        }

        public static void Yuv24ToYuy2(IntPtr yuv24Buf, IntPtr yuy2Buf, int width, int height)
        {
            FrameConverter.PackPixelPairs(yuv24Buf, yuy2Buf, width, height);
        }

        public static void Yuy2ToYuv32(IntPtr yuy2Buf, IntPtr yuv32Buf, int width, int height)
        {
            FrameConverter.SpreadPixelPairs(yuy2Buf, yuv32Buf, width, height);
        }

        public static void Yuv32ToYuy2(IntPtr yuv32Buf, IntPtr yuy2Buf, int width, int height)
        {
            FrameConverter.CompactPixelPairs(yuv32Buf, yuy2Buf, width, height);
        }

        /// <summary>
        /// width and height go by ref to FrameConverter, so after the call the caller's variables
        /// hold whatever that method writes. cifBuffer must be sized for its output. The other
        /// DownSampling methods below follow the same pattern.
        /// </summary>
        public static void Yuy2DownSampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height)
        {
            FrameConverter.DownsampleTopLeft(buffer, cifBuffer, ref width, ref height);
        }

        public static void Rgb32DownSampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height)
        {
            FrameConverter.DownsampleByteSelect(buffer, cifBuffer, ref width, ref height);
        }

        public static void Yuy2Down4Sampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height)
        {
            FrameConverter.DownsampleQuarter(buffer, cifBuffer, ref width, ref height);
        }

        public static void Yuv24DownSampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height)
        {
            FrameConverter.DownsamplePacked(buffer, cifBuffer, ref width, ref height);
        }

        public static void Yv12DownSampling2(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height)
        {
            FrameConverter.SplitPlanesQuarter(buffer, cifBuffer, ref width, ref height);
        }

        public static void Yv12DownSampling4(IntPtr buffer, IntPtr desBuffer, ref int width, ref int height)
        {
            FrameConverter.SplitPlanesEighth(buffer, desBuffer, ref width, ref height);
        }

        public static void Yv12ToYuy2(IntPtr yv12Buf, IntPtr yuy2Buf, int width, int height)
        {
            FrameConverter.PackYuv420ToInts(yv12Buf, yuy2Buf, width, height);
        }

        public static void Yv12UVToYuy2(IntPtr yv12Buf, IntPtr yuy2Buf, int width, int height)
        {
            FrameConverter.PackYvu420ToInts(yv12Buf, yuy2Buf, width, height);
        }

        public static void Yuy2ToYv12(IntPtr yuy2Buf, IntPtr yv12Buf, int width, int height)
        {
            FrameConverter.SplitPackedYuv(yuy2Buf, yv12Buf, width, height);
        }

        /// <summary>
        /// Size is a struct, so it is passed by ref to let the callee write the frame size back to
        /// the caller. YuvUtil_V2 takes the same pair as two ref ints.
        /// </summary>
        public static void Yuy2Truncate(IntPtr source, IntPtr destination, int truncateWidth, int truncateHeight, ref Size frameSz)
        {
            FrameConverter.CropPlane(source, destination, truncateWidth, truncateHeight, ref frameSz);
        }

        public static void Yv12Truncate(IntPtr source, IntPtr destination, int truncateWidth, int truncateHeight, ref Size frameSz)
        {
            FrameConverter.CropAndSplitPlanes(source, destination, truncateWidth, truncateHeight, ref frameSz);
        }

        public static void Rgb24ToYuy2(IntPtr rgb24Buf, IntPtr yuy2Buf, int width, int height)
        {
            FrameConverter.RgbToYuvPlanar(rgb24Buf, yuy2Buf, width, height);
        }

        public static void Rgb32ToYuy2DownWard(IntPtr rgb32Buf, IntPtr yuy2Buf, int width, int height)
        {
            FrameConverter.RgbToYuvPlanarFlipped(rgb32Buf, yuy2Buf, width, height);
        }

        public static void Rgb24ToYv12(IntPtr rgb24Buf, IntPtr yv12Buf, int width, int height)
        {
            FrameConverter.RgbToYuv420Quad(rgb24Buf, yv12Buf, width, height);
        }

        public static void Rgb24ToDownward(IntPtr rgb24Buf, IntPtr rgb24DownBuf, int width, int height)
        {
            FrameConverter.FlipRowsCopy(rgb24Buf, rgb24DownBuf, width, height);
        }
    }
}
