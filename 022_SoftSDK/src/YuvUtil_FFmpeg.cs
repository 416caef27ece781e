/*
 * Converts YV12 frames to RGB24 through one lazily created native converter handle that all calls
 * share; Dispose releases it, and a later conversion creates a new one.
 */
using System;

namespace Soft.SDK
{
    public class YuvUtil_FFmpeg
    {
        static IntPtr _converHd = IntPtr.Zero;

        public static void Yv12UVToRgb24(IntPtr pYV12, IntPtr pRGB24,
            int width, int height)
        {
            if (_converHd == IntPtr.Zero)
            {
                VIDSDK.VID_YUVConvert_Make(ref _converHd);
            }

            // If creation left the handle zero, the frame is skipped with no error.
            if (_converHd != IntPtr.Zero)
            {
                VIDSDK.VID_YV12UVToRGB24_FFmpeg(_converHd,
                    pYV12, pRGB24, width, height);
            }
        }

        public static void Dispose()
        {
            if (_converHd != IntPtr.Zero)
            {
                VIDSDK.VID_YUVConvert_Release(_converHd);

                _converHd = IntPtr.Zero;
            }
        }
    }
}
