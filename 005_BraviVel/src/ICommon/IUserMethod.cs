/*
 * Contract for assorted helper methods. It covers converting seconds to a time string, shortening
 * strings, loading images and making thumbnails, 2-D point-in-polygon and line-intersection tests,
 * and raw pixel-buffer conversions between YUY2, YV12, YUV and RGB layouts. It also declares a
 * file copy with a progress callback and a unique file name generator. The buffer methods take
 * unmanaged pointers plus width and height, so the caller supplies and owns both the source and
 * the destination memory.
 */
using System;
using System.Drawing;

namespace ICommon
{
    /// <summary>
    /// 常用方法
    /// </summary>
    public interface IUserMethod
    {
        string SecondsChangeTohhmmss(int seconds);
        string ShowString(string str, int maxLen);
        Image GetImage(string fileName);
        bool IsPicture(string filePath);
        Image MakeThumbnail(string originalImagePath, int width, int height);
        Image MakeThumbnail(Image originalImage, int width, int height);
        /// <summary>
        /// The point count is passed separately rather than taken from the array's Length.
        /// </summary>
        bool PointInPolygon(float[] polygon, int count, float x, float y);
        bool DirectLineIntersect(int x1, int y1, int x2, int y2, int p1, int q1, int p2, int q2, int direct);
        bool DirectLine(int x1, int y1, int x2, int y2, int p1, int q1, int p2, int q2);
        bool Multiply(int x1, int y1, int x2, int y2, int p1, int q1, int p2, int q2);
        bool DirectLineIntersectEx(int x1, int y1, int x2, int y2, int p1, int q1, int p2, int q2, int direct);
        /// <summary>
        /// Intersect has a PointF and a Point overload of the same four-point test.
        /// </summary>
        bool Intersect(PointF p0, PointF p1, PointF p2, PointF p3);
        bool Intersect(Point p0, Point p1, Point p2, Point p3);
        void Yuy2ToRgb24(IntPtr yuy2Buf, IntPtr rgb24Buf, int width, int height);
        void Yv12ToYv12UV(IntPtr yv12Buf, IntPtr yv12UVBuffer, int width, int height);
        /// <summary>
        /// This overload takes no separate destination buffer.
        /// </summary>
        void Yv12ToYv12UV(IntPtr yv12Buf, int width, int height);
        void Yuy2ToYuy2UV(IntPtr yuy2Buf, IntPtr yuy2UVBuffer, int width, int height);
        void Yv12UVToRgb24Downward(IntPtr yv12Buf, IntPtr rgb24Buf, int width, int height);
        void Yv12ToRgb24Downward(IntPtr yv12Buf, IntPtr rgb24Buf, int width, int height);
        void Yuy2ToRgb24Downward(IntPtr yuy2Buf, IntPtr rgb24Buf, int width, int height);
        void Rgb32Downward(IntPtr rgb32Src, IntPtr rgb32Dst, int width, int height);
        void Rgb32ToRgb24(IntPtr rgb32Buffer, IntPtr rgb24Buffer, int width, int height);
        void Yuy2ToYuv24(IntPtr yuy2Buf, IntPtr yuv24Buf, int width, int height);
        void Yuv24ToYuy2(IntPtr yuv24Buf, IntPtr yuy2Buf, int width, int height);
        void Yuy2ToYuv32(IntPtr yuy2Buf, IntPtr yuv32Buf, int width, int height);
        void Yuv32ToYuy2(IntPtr yuv32Buf, IntPtr yuy2Buf, int width, int height);
        /// <summary>
        /// The down-sampling methods take width and height by ref, so a call can change the
        /// caller's size values.
        /// </summary>
        void Yuy2DownSampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height);
        void Rgb32DownSampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height);
        void Yuy2Down4Sampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height);
        void Yuv24DownSampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height);
        void Yv12DownSampling2(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height);
        void Yv12DownSampling4(IntPtr buffer, IntPtr desBuffer, ref int width, ref int height);
        void Yv12ToYuy2(IntPtr yv12Buf, IntPtr yuy2Buf, int width, int height);
        void Yv12UVToYuy2(IntPtr yv12Buf, IntPtr yuy2Buf, int width, int height);
        void Yuy2ToYv12(IntPtr yuy2Buf, IntPtr yv12Buf, int width, int height);
        /// <summary>
        /// The truncate methods take the frame size by ref, so a call can update it.
        /// </summary>
        void Yuy2Truncate(IntPtr source, IntPtr destination, int truncateWidth, int truncateHeight, ref Size frameSz);
        void Yv12Truncate(IntPtr source, IntPtr destination, int truncateWidth, int truncateHeight, ref Size frameSz);
        void Rgb24ToYuy2(IntPtr rgb24Buf, IntPtr yuy2Buf, int width, int height);
        void Rgb32ToYuy2DownWard(IntPtr rgb32Buf, IntPtr yuy2Buf, int width, int height);
        void Rgb24ToYv12(IntPtr rgb24Buf, IntPtr yv12Buf, int width, int height);
        void Rgb24ToDownward(IntPtr rgb24Buf, IntPtr rgb24DownBuf, int width, int height);
        /// <summary>
        /// bufferSize defaults to 3,145,728, which is 3 × 1024 × 1024; the progress delegate and
        /// the flags type are nested in UserMethod.
        /// </summary>
        bool CopyFile(string fromPath, string toPath, UserMethod.CopyProgressRoutineEventHandler copyProgressEvent, UserMethod.CopyFileFlags copyFlags, int bufferSize = 3145728);
        string GetUniqueFileName(string ext);
    }
}
