using System;
using System.Collections.Generic;
using System.Drawing;

namespace Soft.Utils
{
    /// <summary>
    /// The geometry behind GeometryUtil: point in polygon, segment crossing (also by direction, as
    /// for a guard line that a moving object crosses) and merging of overlapping rectangles.
    /// In the int overloads (x1,y1)-(x2,y2) is the line and (p1,q1)-(p2,q2) the other segment or
    /// the movement from (p1,q1) to (p2,q2). A point is on side 1 of the line when
    /// (x2-x1)*(q-y1) - (y2-y1)*(p-x1) is positive, on side 2 when it is negative.
    /// </summary>
    internal static class GeometryMath
    {
        /// <summary>
        /// polygon holds count vertices as x,y pairs; even-odd rule.
        /// </summary>
        public static bool PointInPolygon(float[] polygon, int count, float x, float y)
        {
            bool inside = false;
            for (int i = 0, j = count - 1; i < count; j = i++)
            {
                float xi = polygon[2 * i], yi = polygon[2 * i + 1];
                float xj = polygon[2 * j], yj = polygon[2 * j + 1];
                if ((yi > y) != (yj > y) && x < (xj - xi) * (y - yi) / (yj - yi) + xi)
                    inside = !inside;
            }
            return inside;
        }

        /// <summary>
        /// True when (p1,q1) and (p2,q2) are not both strictly on the same side of the line.
        /// </summary>
        public static bool Multiply(int x1, int y1, int x2, int y2, int p1, int q1, int p2, int q2)
        {
            return Side(x1, y1, x2, y2, p1, q1) * Side(x1, y1, x2, y2, p2, q2) <= 0;
        }

        /// <summary>
        /// True when the two segments meet (touching counts).
        /// </summary>
        public static bool DirectLine(int x1, int y1, int x2, int y2, int p1, int q1, int p2, int q2)
        {
            return Multiply(x1, y1, x2, y2, p1, q1, p2, q2) && Multiply(p1, q1, p2, q2, x1, y1, x2, y2);
        }

        /// <summary>
        /// True when the movement meets the line coming from the side that direct names:
        /// 1 or 2 for that side, any other value for either side.
        /// </summary>
        public static bool DirectLineIntersect(int x1, int y1, int x2, int y2, int p1, int q1, int p2, int q2, int direct)
        {
            return DirectLine(x1, y1, x2, y2, p1, q1, p2, q2) && FromSide(Side(x1, y1, x2, y2, p1, q1), direct);
        }

        /// <summary>
        /// As DirectLineIntersect, but the movement must really pass over the line: it starts and
        /// ends strictly on opposite sides.
        /// </summary>
        public static bool DirectLineIntersectEx(int x1, int y1, int x2, int y2, int p1, int q1, int p2, int q2, int direct)
        {
            int from = Side(x1, y1, x2, y2, p1, q1);
            int to = Side(x1, y1, x2, y2, p2, q2);
            return from * to < 0 && Multiply(p1, q1, p2, q2, x1, y1, x2, y2) && FromSide(from, direct);
        }

        /// <summary>
        /// True when segment p0-p1 meets segment p2-p3 (touching counts).
        /// </summary>
        public static bool Intersect(PointF p0, PointF p1, PointF p2, PointF p3)
        {
            return Side(p0, p1, p2) * Side(p0, p1, p3) <= 0 && Side(p2, p3, p0) * Side(p2, p3, p1) <= 0;
        }

        /// <summary>
        /// Overlapping rectangles are replaced by their union until no two overlap.
        /// </summary>
        public static List<Rectangle> MergeRectsList(IEnumerable<Rectangle> rects)
        {
            List<Rectangle> merged = new List<Rectangle>(rects);
            bool changed = true;
            while (changed)
            {
                changed = false;
                for (int i = 0; i < merged.Count && !changed; i++)
                {
                    for (int j = i + 1; j < merged.Count; j++)
                    {
                        if (merged[i].IntersectsWith(merged[j]))
                        {
                            merged[i] = Rectangle.Union(merged[i], merged[j]);
                            merged.RemoveAt(j);
                            changed = true;
                            break;
                        }
                    }
                }
            }
            return merged;
        }

        public static Rectangle[] MergeRectsArray(IEnumerable<Rectangle> rects)
        {
            return MergeRectsList(rects).ToArray();
        }

        private static int Side(int x1, int y1, int x2, int y2, int p, int q)
        {
            return Math.Sign((long)(x2 - x1) * (q - y1) - (long)(y2 - y1) * (p - x1));
        }

        private static int Side(PointF a, PointF b, PointF p)
        {
            return Math.Sign((b.X - a.X) * (p.Y - a.Y) - (b.Y - a.Y) * (p.X - a.X));
        }

        private static bool FromSide(int side, int direct)
        {
            if (direct == 1)
                return side > 0;
            if (direct == 2)
                return side < 0;
            return true;
        }
    }
}
