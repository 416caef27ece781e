/*
 * Static facade over an IUserMethod object that DALFactory.Create_UserMethod builds on first use
 * and the shared UMethod field holds. Every method except GetImageExt creates the object if
 * needed, checks it for null, then forwards its arguments unchanged. When no object exists, string
 * and Image methods return null, GetUniqueFileName returns an empty string, bool methods return
 * false, and void methods do nothing. The void methods leave destination buffers and ref arguments
 * untouched. The file also declares the flag enum, result enum and progress delegate that CopyFile
 * takes.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace ICommon
{
    public static class UserMethod
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string SecondsChangeTohhmmss(int seconds)
        {
            // No failed attempt is recorded, so the factory is asked again on every call while it
            // returns null. Once it returns an object, this branch is skipped for good.
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                // A missing implementation yields null here, not an empty string, so callers must
                // expect null.
                return null;
            }
            return UMethod.SecondsChangeTohhmmss(seconds);
        }

        /// <summary>
        /// str and maxLen reach the implementation unchanged; no check for a null string or a
        /// negative maxLen happens at this level.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ShowString(string str, int maxLen)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return null;
            }
            return UMethod.ShowString(str, maxLen);
        }

        /// <summary>
        /// Returns the empty string without touching UMethod, so calling it never triggers creation
        /// of the implementation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetImageExt()
        {
            return "";
        }

        /// <summary>
        /// Null comes back both when the implementation is missing and when the implementation
        /// itself returns null, so the caller cannot tell which case occurred.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image GetImage(string fileName)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return null;
            }
            return UMethod.GetImage(fileName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsPicture(string filePath)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                // false here cannot be told apart from the implementation answering that the file
                // is not a picture.
                return false;
            }
            return UMethod.IsPicture(filePath);
        }

        /// <summary>
        /// Path-based overload. It and the Image-based overload below share the same lazily created
        /// implementation and both give null when it is absent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image MakeThumbnail(string originalImagePath, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return null;
            }
            return UMethod.MakeThumbnail(originalImagePath, width, height);
        }

        /// <summary>
        /// originalImage is handed over as the same reference. Zero or negative width and height
        /// are not rejected here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image MakeThumbnail(Image originalImage, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return null;
            }
            return UMethod.MakeThumbnail(originalImage, width, height);
        }

        /// <summary>
        /// No relation between count and polygon.Length is checked here; the array and count go to
        /// the implementation exactly as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool PointInPolygon(float[] polygon, int count, float x, float y)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                // Without an implementation every point tests false.
                return false;
            }
            return UMethod.PointInPolygon(polygon, count, x, y);
        }

        /// <summary>
        /// The eight coordinates and direct are forwarded in the same order; what direct selects is
        /// decided by the implementation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DirectLineIntersect(int x1, int y1, int x2, int y2, int p1, int q1, int p2, int q2, int direct)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return false;
            }
            return UMethod.DirectLineIntersect(x1, y1, x2, y2, p1, q1, p2, q2, direct);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DirectLine(int x1, int y1, int x2, int y2, int p1, int q1, int p2, int q2)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return false;
            }
            return UMethod.DirectLine(x1, y1, x2, y2, p1, q1, p2, q2);
        }

        /// <summary>
        /// Same eight-int shape as DirectLine, but a separate call on the implementation; both
        /// return false when it is missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Multiply(int x1, int y1, int x2, int y2, int p1, int q1, int p2, int q2)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return false;
            }
            return UMethod.Multiply(x1, y1, x2, y2, p1, q1, p2, q2);
        }

        /// <summary>
        /// Parameter list identical to DirectLineIntersect, so calling the wrong one still
        /// compiles; check which implementation method a caller needs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DirectLineIntersectEx(int x1, int y1, int x2, int y2, int p1, int q1, int p2, int q2, int direct)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return false;
            }
            return UMethod.DirectLineIntersectEx(x1, y1, x2, y2, p1, q1, p2, q2, direct);
        }

        /// <summary>
        /// C# picks between this PointF overload and the Point overload below from the argument
        /// types; each forwards to the matching overload on the implementation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Intersect(PointF p0, PointF p1, PointF p2, PointF p3)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return false;
            }
            return UMethod.Intersect(p0, p1, p2, p3);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Intersect(Point p0, Point p1, Point p2, Point p3)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return false;
            }
            return UMethod.Intersect(p0, p1, p2, p3);
        }

        /// <summary>
        /// Pixel conversions take raw unmanaged pointers with no size check here, so the caller
        /// must allocate both buffers for width by height. Under the standard layouts of two bytes
        /// per pixel for YUY2 and three for RGB24, a 640x480 frame needs 614400 source bytes and
        /// 921600 destination bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yuy2ToRgb24(IntPtr yuy2Buf, IntPtr rgb24Buf, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                // Without an implementation the call returns silently and the destination keeps
                // its previous contents; no return value signals this.
                return;
            }
            UMethod.Yuy2ToRgb24(yuy2Buf, rgb24Buf, width, height);
        }

        /// <summary>
        /// Two-buffer overload with a separate yv12UVBuffer; the overload below passes only one
        /// buffer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yv12ToYv12UV(IntPtr yv12Buf, IntPtr yv12UVBuffer, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yv12ToYv12UV(yv12Buf, yv12UVBuffer, width, height);
        }

        /// <summary>
        /// Single-buffer overload: only yv12Buf, width and height reach the implementation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yv12ToYv12UV(IntPtr yv12Buf, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yv12ToYv12UV(yv12Buf, width, height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yuy2ToYuy2UV(IntPtr yuy2Buf, IntPtr yuy2UVBuffer, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yuy2ToYuy2UV(yuy2Buf, yuy2UVBuffer, width, height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yv12UVToRgb24Downward(IntPtr yv12Buf, IntPtr rgb24Buf, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yv12UVToRgb24Downward(yv12Buf, rgb24Buf, width, height);
        }

        /// <summary>
        /// Under the standard YV12 size of 12 bits per pixel, a 640x480 source holds 640*480*3/2 =
        /// 460800 bytes, while the RGB24 destination needs 921600.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yv12ToRgb24Downward(IntPtr yv12Buf, IntPtr rgb24Buf, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yv12ToRgb24Downward(yv12Buf, rgb24Buf, width, height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yuy2ToRgb24Downward(IntPtr yuy2Buf, IntPtr rgb24Buf, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yuy2ToRgb24Downward(yuy2Buf, rgb24Buf, width, height);
        }

        /// <summary>
        /// Source and destination are separate pointers; at four bytes per pixel, each needs
        /// 1228800 bytes for a 640x480 frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Rgb32Downward(IntPtr rgb32Src, IntPtr rgb32Dst, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Rgb32Downward(rgb32Src, rgb32Dst, width, height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Rgb32ToRgb24(IntPtr rgb32Buffer, IntPtr rgb24Buffer, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Rgb32ToRgb24(rgb32Buffer, rgb24Buffer, width, height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yuy2ToYuv24(IntPtr yuy2Buf, IntPtr yuv24Buf, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yuy2ToYuv24(yuy2Buf, yuv24Buf, width, height);
        }

        /// <summary>
        /// Argument order mirrors Yuy2ToYuv24 with source and destination swapped, so the first
        /// pointer is always the one read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yuv24ToYuy2(IntPtr yuv24Buf, IntPtr yuy2Buf, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yuv24ToYuy2(yuv24Buf, yuy2Buf, width, height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yuy2ToYuv32(IntPtr yuy2Buf, IntPtr yuv32Buf, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yuy2ToYuv32(yuy2Buf, yuv32Buf, width, height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yuv32ToYuy2(IntPtr yuv32Buf, IntPtr yuy2Buf, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yuv32ToYuy2(yuv32Buf, yuy2Buf, width, height);
        }

        /// <summary>
        /// width and height are passed by reference so the implementation can write back the output
        /// size. Without an implementation they come back unchanged and cifBuffer is not written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yuy2DownSampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yuy2DownSampling(buffer, cifBuffer, ref width, ref height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Rgb32DownSampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Rgb32DownSampling(buffer, cifBuffer, ref width, ref height);
        }

        /// <summary>
        /// Same by-reference size contract as Yuy2DownSampling; read width and height after the
        /// call rather than assuming the output size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yuy2Down4Sampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yuy2Down4Sampling(buffer, cifBuffer, ref width, ref height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yuv24DownSampling(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yuv24DownSampling(buffer, cifBuffer, ref width, ref height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yv12DownSampling2(IntPtr buffer, IntPtr cifBuffer, ref int width, ref int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yv12DownSampling2(buffer, cifBuffer, ref width, ref height);
        }

        /// <summary>
        /// Also updates width and height through ref; the destination pointer here is named
        /// desBuffer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yv12DownSampling4(IntPtr buffer, IntPtr desBuffer, ref int width, ref int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yv12DownSampling4(buffer, desBuffer, ref width, ref height);
        }

        /// <summary>
        /// Under the standard layouts, a 352x288 frame is 152064 bytes in YV12 and 202752 in YUY2,
        /// so the destination must be larger than the source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yv12ToYuy2(IntPtr yv12Buf, IntPtr yuy2Buf, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yv12ToYuy2(yv12Buf, yuy2Buf, width, height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yv12UVToYuy2(IntPtr yv12Buf, IntPtr yuy2Buf, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yv12UVToYuy2(yv12Buf, yuy2Buf, width, height);
        }

        /// <summary>
        /// Reverse direction of Yv12ToYuy2: for 352x288 the source needs 202752 bytes and the
        /// destination 152064.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yuy2ToYv12(IntPtr yuy2Buf, IntPtr yv12Buf, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yuy2ToYv12(yuy2Buf, yv12Buf, width, height);
        }

        /// <summary>
        /// frameSz is a System.Drawing.Size struct passed by reference, so a size written by the
        /// implementation replaces the caller's copy. Without an implementation it stays as passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yuy2Truncate(IntPtr source, IntPtr destination, int truncateWidth, int truncateHeight, ref Size frameSz)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yuy2Truncate(source, destination, truncateWidth, truncateHeight, ref frameSz);
        }

        /// <summary>
        /// Same by-reference frameSz contract as Yuy2Truncate, with truncateWidth and
        /// truncateHeight forwarded unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Yv12Truncate(IntPtr source, IntPtr destination, int truncateWidth, int truncateHeight, ref Size frameSz)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Yv12Truncate(source, destination, truncateWidth, truncateHeight, ref frameSz);
        }

        /// <summary>
        /// Sizing is again the caller's duty: a 640x480 frame needs 921600 source bytes and, under
        /// the standard YUY2 layout, 614400 destination bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Rgb24ToYuy2(IntPtr rgb24Buf, IntPtr yuy2Buf, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Rgb24ToYuy2(rgb24Buf, yuy2Buf, width, height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Rgb32ToYuy2DownWard(IntPtr rgb32Buf, IntPtr yuy2Buf, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Rgb32ToYuy2DownWard(rgb32Buf, yuy2Buf, width, height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Rgb24ToYv12(IntPtr rgb24Buf, IntPtr yv12Buf, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Rgb24ToYv12(rgb24Buf, yv12Buf, width, height);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Rgb24ToDownward(IntPtr rgb24Buf, IntPtr rgb24DownBuf, int width, int height)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return;
            }
            UMethod.Rgb24ToDownward(rgb24Buf, rgb24DownBuf, width, height);
        }

        /// <summary>
        /// Unlike the other string methods, failure gives the empty string rather than null; ext is
        /// forwarded unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetUniqueFileName(string ext)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return "";
            }
            return UMethod.GetUniqueFileName(ext);
        }

        /// <summary>
        /// bufferSize defaults to 1024*1024*3 = 3145728 bytes when omitted. The callback and flags
        /// pass straight through, and false also comes back when no implementation exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CopyFile(string fromPath, string toPath, CopyProgressRoutineEventHandler copyProgressEvent, CopyFileFlags copyFlags, int bufferSize = 1024*1024*3)
        {
            if (UMethod == null)
            {
                UMethod = DALFactory.Create_UserMethod();
            }
            if (UMethod == null)
            {
                return false;
            }
            return UMethod.CopyFile(fromPath, toPath, copyProgressEvent, copyFlags, bufferSize);
        }

        /// <summary>
        /// Values are distinct powers of two, so they can be OR-ed: COPY_FILE_FAIL_IF_EXISTS |
        /// COPY_FILE_RESTARTABLE = 3. With no [Flags] attribute, such a combination prints as the
        /// number 3.
        /// </summary>
        public enum CopyFileFlags
        {
            COPY_FILE_FAIL_IF_EXISTS = 1,
            COPY_FILE_RESTARTABLE = 2,
            COPY_FILE_OPEN_SOURCE_FOR_WRITE = 4,
            COPY_FILE_ALLOW_DECRYPTED_DESTINATION = 8,
            COPY_FILE_COPY_SYMLINK = 2048
        }

        /// <summary>
        /// Return type of CopyProgressRoutineEventHandler, with values 0 to 3; how each is acted on
        /// is up to the code that invokes the callback.
        /// </summary>
        public enum CopyProgressResult
        {
            Continue = 0,
            Cancel = 1,
            Stop = 2,
            Quiet = 3
        }

        /// <summary>
        /// Declared inside UserMethod, so callers name it
        /// UserMethod.CopyProgressRoutineEventHandler. The two sizes are long, so files beyond int
        /// range fit, while percent is an int.
        /// </summary>
        public delegate CopyProgressResult CopyProgressRoutineEventHandler(long TotalFileSize, long TotalBytesTransferred, int percent);

        /// <summary>
        /// Assigned only while null, so the first non-null object from the factory serves every
        /// method for the rest of the process.
        /// </summary>
        private static IUserMethod UMethod = null;
    }
}
