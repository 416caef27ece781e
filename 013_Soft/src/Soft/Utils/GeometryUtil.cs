/*
 * A static facade over GeometryMath in which each method passes its arguments straight through and
 * returns the result unchanged, so all behavior lives in GeometryMath. It gathers point-in-polygon
 * and line tests together with rectangle merging. Its overloads let callers work with Point or
 * PointF, and with arrays or lists.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Soft.Utils
{
    public class GeometryUtil
    {
        /// <summary>
        /// The polygon array and count are forwarded as given; their layout is defined by
        /// GeometryMath.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool PointInPolygon(float[] polygon, int count, float x, float y)
        {
            return GeometryMath.PointInPolygon(polygon, count, x, y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DirectLineIntersect(int x1, int y1, int x2, int y2, int p1, int q1, int p2, int q2, int direct)
        {
            return GeometryMath.DirectLineIntersect(x1, y1, x2, y2, p1, q1, p2, q2, direct);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DirectLine(int x1, int y1, int x2, int y2, int p1, int q1, int p2, int q2)
        {
            return GeometryMath.DirectLine(x1, y1, x2, y2, p1, q1, p2, q2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Multiply(int x1, int y1, int x2, int y2, int p1, int q1, int p2, int q2)
        {
            return GeometryMath.Multiply(x1, y1, x2, y2, p1, q1, p2, q2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool DirectLineIntersectEx(int x1, int y1, int x2, int y2, int p1, int q1, int p2, int q2, int direct)
        {
            return GeometryMath.DirectLineIntersectEx(x1, y1, x2, y2, p1, q1, p2, q2, direct);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Intersect(PointF p0, PointF p1, PointF p2, PointF p3)
        {
            return GeometryMath.Intersect(p0, p1, p2, p3);
        }

        /// <summary>
        /// Integer points are widened to PointF and sent to the float implementation, so both
        /// overloads share one code path; the conversion is exact for coordinates up to 16,777,216
        /// in magnitude.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Intersect(Point p0, Point p1, Point p2, Point p3)
        {
            return GeometryMath.Intersect((PointF)p0, (PointF)p1, (PointF)p2, (PointF)p3);
        }

        /// <summary>
        /// The four merge methods cover each pairing of array or list input with array or list
        /// output, so callers can pick the one that matches their collection type without
        /// converting at the call site.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Rectangle> MergeRectsList(Rectangle[] rects)
        {
            return GeometryMath.MergeRectsList(rects);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Rectangle[] MergeRectsArray(Rectangle[] rects)
        {
            return GeometryMath.MergeRectsArray(rects);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Rectangle[] MergeRectsArray(List<Rectangle> rects)
        {
            return GeometryMath.MergeRectsArray(rects);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Rectangle> MergeRectsList(List<Rectangle> rects)
        {
            return GeometryMath.MergeRectsList(rects);
        }
    }
}
