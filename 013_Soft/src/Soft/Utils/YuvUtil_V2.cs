/*
 * Declares P/Invoke bindings to frame-conversion routines exported by YuvUtil.dll, plus one
 * managed helper that copies a System.Drawing bitmap's pixels into an unmanaged 24bpp buffer. The
 * native calls read and write caller-supplied buffers, so the caller allocates and frees them and
 * must size each one for the layout and dimensions passed. BmpRgb24ToRgb24Buffer locks the bitmap
 * and copies its pixels in one of two ways, depending on row padding: row by row, or in one block
 * through kernel32's RtlMoveMemory. It unlocks the bitmap in a finally block.
 */
using System;
using System.Runtime.InteropServices;

namespace Soft.Utils
{
    public class YuvUtil_V2
    {
        /// <summary>
        /// Passed by value to YuvtoGetRect and YuvtoPutRect. A C# struct has sequential layout by
        /// default, so the four ints are marshalled in the declared order Left, Top, Right, Bottom.
        /// </summary>
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }


        private const string YuvDllName = "YuvUtil.dll";

        /// <summary>
        /// The library is loaded on the first call to any of these, and each export is looked up on
        /// its own first call. A missing DLL or export therefore surfaces at that point as
        /// DllNotFoundException or EntryPointNotFoundException.
        /// </summary>
        [DllImport("YuvUtil.dll", EntryPoint = "Rgb24ToDownward")]
        public static extern void Rgb24ToDownward(IntPtr rgb24Buf, IntPtr rgb24DownBuf, int width, int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Rgb24ToYuy2")]
        public static extern void Rgb24ToYuy2(IntPtr rgb24Buf, IntPtr yuy2Buf, int width, int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Rgb24ToYv12")]
        public static extern void Rgb24ToYv12(IntPtr rgb24Buf, IntPtr yv12Buf, int width, int height);

        /// <summary>
        /// A ref int marshals as a pointer to the caller's variable, so the native routine can
        /// write new dimensions back into width and height.
        /// </summary>
        [DllImport("YuvUtil.dll", EntryPoint = "Rgb32DownSampling")]
        public static extern void Rgb32DownSampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Rgb32Downward")]
        public static extern void Rgb32Downward(IntPtr rgb32Src, IntPtr rgb32Dst, int width, int height);

        /// <summary>
        /// Takes a single buffer, unlike Rgb32Downward above, and has the same signature as
        /// YuvUtil's three-argument Rgb32Downward overload.
        /// </summary>
        [DllImport("YuvUtil.dll", EntryPoint = "Rgb32DownwardEx")]
        public static extern void Rgb32DownwardEx(IntPtr rgb32Src, int width, int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Rgb32ToRgb24")]
        public static extern void Rgb32ToRgb24(IntPtr rgb32Buffer, IntPtr rgb24Buffer, int width, int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Rgb32DownToRgb24")]
        public static extern void Rgb32DownToRgb24(IntPtr rgb32Buffer, IntPtr rgb24Buffer, int width, int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Rgb32ToYuy2DownWard")]
        public static extern void Rgb32ToYuy2DownWard(IntPtr rgb32Buf, IntPtr yuy2Buf, int width, int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Yuv24DownSampling")]
        public static extern void Yuv24DownSampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Yuv24ToYuy2")]
        public static extern void Yuv24ToYuy2(IntPtr yuv24Buf, IntPtr yuy2Buf, int width, int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Yuv32ToYuy2")]
        public static extern void Yuv32ToYuy2(IntPtr yuv32Buf, IntPtr yuy2Buf, int width, int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Yuy2Down4Sampling")]
        public static extern void Yuy2Down4Sampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Yuy2DownSampling")]
        public static extern void Yuy2DownSampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Yuy2ToRgb24")]
        public static extern void Yuy2ToRgb24(IntPtr yuy2Buf, IntPtr rgb24Buf, int width, int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Yuy2ToRgb24Downward")]
        public static extern void Yuy2ToRgb24Downward(IntPtr yuy2Buf, IntPtr rgb24Buf, int width, int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Yuy2ToYuv24")]
        public static extern void Yuy2ToYuv24(IntPtr yuy2Buf, IntPtr yuv24Buf, int width, int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Yuy2ToYuv32")]
        public static extern void Yuy2ToYuv32(IntPtr yuy2Buf, IntPtr yuv32Buf, int width, int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Yuy2ToYuy2UV")]
        public static extern void Yuy2ToYuy2UV(IntPtr yuy2Buf, IntPtr yuy2UVBuffer, int width, int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Yuy2ToYv12")]
        public static extern void Yuy2ToYv12(IntPtr yuy2Buf, IntPtr yv12Buf, int width, int height);

        /// <summary>
        /// The frame size goes as two ref ints, where YuvUtil's version takes a Size by ref.
        /// </summary>
        [DllImport("YuvUtil.dll", EntryPoint = "Yuy2Truncate")]
        public static extern void Yuy2Truncate(IntPtr source, IntPtr destination, int truncateWidth, int truncateHeight, ref int frameWidth, ref int frameHeight);

        [DllImport("YuvUtil.dll", EntryPoint = "Yv12DownSampling2")]
        public static extern void Yv12DownSampling2(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Yv12DownSampling4")]
        public static extern void Yv12DownSampling4(IntPtr buffer, IntPtr desBuffer, ref int width, ref int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Yv12ToRgb24Downward")]
        public static extern void Yv12ToRgb24Downward(IntPtr yv12Buf, IntPtr rgb24Buf, int width, int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Yv12ToYuy2")]
        public static extern void Yv12ToYuy2(IntPtr yv12Buf, IntPtr yuy2Buf, int width, int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Yv12ToYv12UV")]
        public static extern void Yv12ToYv12UV(IntPtr yv12Buf, int width, int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Yv12ToYv12UVBuf")]
        public static extern void Yv12ToYv12UVBuf(IntPtr yv12Buf, IntPtr yv12UVBuffer, int width, int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Yv12Truncate")]
        public static extern void Yv12Truncate(IntPtr source, IntPtr destination, int truncateWidth, int truncateHeight, ref int frameWidth, ref int frameHeight);

        [DllImport("YuvUtil.dll", EntryPoint = "Yv12UVToRgb24Downward")]
        public static extern void Yv12UVToRgb24Downward(IntPtr yv12Buf, IntPtr rgb24Buf, int width, int height);

        [DllImport("YuvUtil.dll", EntryPoint = "Yv12UVToYuy2")]
        public static extern void Yv12UVToYuy2(IntPtr yv12Buf, IntPtr yuy2Buf, int width, int height);

        /// <summary>
        /// ExactSpelling = true makes the runtime look up only this exact export name, without
        /// probing for A- or W-suffixed variants.
        /// </summary>
        [DllImport("YuvUtil.dll", EntryPoint = "YuvtoGetRect", ExactSpelling = true)]
        public static extern void YuvtoGetRect(IntPtr buffer, IntPtr desBuffer, int width, int height, YuvUtil_V2.RECT rect);

        [DllImport("YuvUtil.dll", EntryPoint = "YuvtoPutRect", ExactSpelling = true)]
        public static extern void YuvtoPutRect(IntPtr buffer, IntPtr desBuffer, int width, int height, YuvUtil_V2.RECT rect);

        [DllImport("YuvUtil.dll", EntryPoint = "Nv12ToRgb24Downward")]
        public static extern void Nv12ToRgb24Downward(IntPtr nv12Buf, IntPtr rgb24Buf, int width, int height);

        [DllImport("YuvUtil.dll", EntryPoint = "YV12_to_RGB24")]
        public static extern void YV12_to_RGB24(IntPtr pYV12, IntPtr pRGB24, int iWidth, int iHeight);

        /// <summary>
        /// RtlMoveMemory copies length bytes and allows the blocks to overlap. It does no bounds
        /// checking, so length must fit both the source and the destination.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory", SetLastError = false)]
        private static extern void CopyMemory(IntPtr destination, IntPtr source, uint length);

        /// <summary>
        /// Copies a bitmap's pixels as tightly packed 24bpp rows into rgb24Buffer, which must hold
        /// at least Width*Height*3 bytes. A failure is thrown on to the caller, as the buffer is then
        /// left partly filled or untouched.
        /// </summary>
        public static unsafe void BmpRgb24ToRgb24Buffer(System.Drawing.Bitmap bmp, IntPtr rgb24Buffer)
        {
            try
            {
                // This byte count is used by both copy paths below; a 5 x 2 bitmap gives 30. A
                // null bmp throws here, inside the outer try, so that exception also goes through
                // the catch below.
                int num = bmp.Width * bmp.Height * 3;

                // Requesting Format24bppRgb makes GDI+ present the pixels in that format even when
                // the bitmap is stored in another one.
                System.Drawing.Imaging.BitmapData bitmapData = bmp.LockBits(
                    new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height),
                    System.Drawing.Imaging.ImageLockMode.ReadWrite,
                    System.Drawing.Imaging.PixelFormat.Format24bppRgb);

                try
                {
                // If the locked data is in any other format, nothing is copied and rgb24Buffer is
                // left as it was.
                if (bitmapData.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb)
                {
                    // GDI+ rounds the stride up to a multiple of 4 bytes. A width of 5 gives 15
                    // data bytes in a 16-byte stride, so num2 = 1. A width of 4 gives 12 bytes in
                    // a 12-byte stride, so num2 = 0.
                    int num2 = bitmapData.Stride - bmp.Width * 3;
                    if (num2 != 0)
                    {
                        // Walks the rows, collecting each row's Width * 3 bytes in memory order
                        // and skipping the num2 padding bytes before the next row. The list
                        // therefore ends with exactly num bytes for the copy below.
                        byte* ptr = (byte*)bitmapData.Scan0.ToPointer();
                        System.Collections.Generic.List<byte> list = new System.Collections.Generic.List<byte>();
                        for (int j = 0; j < bmp.Height; j++)
                        {
                            for (int k = 0; k < bmp.Width; k++)
                            {
                                list.Add(*ptr);
                                list.Add(ptr[1]);
                                list.Add(ptr[2]);
                                ptr += 3;
                            }
                            ptr += num2;
                        }
                        System.Runtime.InteropServices.Marshal.Copy(list.ToArray(), 0, rgb24Buffer, num);
                    }
                    else
                    {
                        // With no padding the rows are contiguous, so the whole image is one
                        // num-byte block.
                        CopyMemory(rgb24Buffer, bitmapData.Scan0, (uint)num);
                    }
                }
                }
                finally
                {
                    // Runs even if an exception is thrown above, so the bitmap is always unlocked.
                    bmp.UnlockBits(bitmapData);
                }
            }
            catch (Exception)
            {
                // On any failure a full collection and finalizer run is forced, then the error is
                // thrown on.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                // A bare throw keeps the original exception and its stack trace.
                throw;
            }
        }

    }
}
