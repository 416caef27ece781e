/*
 * Builds a four-point arrow shape sized to a client area and draws it rotated about any origin.
 * The constructor scales the fixed fractional outline by the amplifier and by the client width and
 * height. It then converts the result to polar form (radius plus angle) once and keeps that. Each
 * Draw adds the requested angle in radians to every stored angle, converts back to pixels, shifts
 * by the origin with y flipped and fills the polygon. The brush is made on the first Draw and
 * reused.
 */
namespace Soft.Controls.UC {
    using System;
    using System.Drawing;

    public class Arrower {
        /// <summary>
        /// Must equal the number of points returned by GetPercentagePoints, because the polar loops
        /// index by this count and not by array length.
        /// </summary>
        int NumberOfPoints=4;
        System.Drawing.PointF[] percentagePoints;
        System.Drawing.Point[] cartesianPoints;
        PolarPoint[] polarPoints;
        public struct PolarPoint {
            public int R { get; set; }
            public double Angle { get; set; }
        }
        Brush brush;
        public Arrower(float amplifier, Size clientSize) {
            percentagePoints = GetPercentagePoints(amplifier);
            cartesianPoints = GetCartesianPoints(percentagePoints, clientSize);
            polarPoints = GetPolarPoints(cartesianPoints);
        }
        PointF[] GetPercentagePoints(float a) {
            // Fractions of the client size with y pointing up. The first point is the tip and the
            // third is the notch between the two barbs.
            return new PointF[] { new PointF(0, 0.100f * a), new PointF(-0.03f * a, -0.05f * a), new PointF(0, -0.025f * a), new PointF(0.03f * a, -0.05f * a) };
        }
        public void Draw(Graphics g, System.Drawing.Pen pen, float angle, Point origin) {
            var points = GetPolarPoints(angle, origin);
            if (brush == null) {
                // Built from the first pen only, at alpha 160 (about 63% opacity). Later calls
                // with another pen colour still use this brush.
                brush = new System.Drawing.SolidBrush(Color.FromArgb(160, pen.Color));
            }
            g.FillPolygon(brush, points);
        }
        Point[] GetPolarPoints(float angle, Point origin) {
            Point[] results = new Point[NumberOfPoints];
            for (int i = 0; i < NumberOfPoints; i++) {
                results[i] = GetPolarPoint(polarPoints[i], angle, origin);
            }
            return results;
        }
        Point GetPolarPoint(PolarPoint p, float angle, Point origin) {
            var newP = p;
            newP.Angle += angle;
            var result = Polar2Cartesian(newP);
            result.X += origin.X;
            // Polar math treats y as increasing upward, but screen y grows downward. With origin
            // (50,50), a point R=20 at angle π/2 lands at (50,30), above the origin.
            result.Y = origin.Y - result.Y;   // invert y's coordinate
            return result;
        }
        PolarPoint[] GetPolarPoints(Point[] cartPoints) {
            PolarPoint[] results = new PolarPoint[NumberOfPoints];
            for (int i = 0; i < NumberOfPoints; i++) {
                results[i] = Cartesian2Polar(cartPoints[i]);
            }
            return results;
        }
        /// <summary>
        /// For a client size of 100x200 and amplifier 1, the tip (0, 0.1) becomes (0, 20), so R=20
        /// and Angle=π/2.
        /// </summary>
        PolarPoint Cartesian2Polar(Point p) {
            PolarPoint result = new PolarPoint();
            // A point at (0, 0) gives R of 0, and its angle is then taken as 0.
            result.R = (int)Math.Sqrt(p.X * p.X + p.Y * p.Y);
            result.Angle = result.R == 0 ? 0 : Math.Acos((double)p.X / result.R);   // x=rcosA, y=rsinA
            // Acos only yields 0..π, so points below the x axis are reflected into π..2π. For
            // example, (0,-20) gives π/2 and then 3π/2.
            if (p.Y < 0) result.Angle = Math.PI * 2 - result.Angle;
            return result;
        }
        Point Polar2Cartesian(PolarPoint p) {
            var result = new Point {
                X = (int)(p.R * Math.Cos(p.Angle)),
                Y = (int)(p.R * Math.Sin(p.Angle))
            };
            return result;
        }
        Point[] GetCartesianPoints(PointF[] percentagePoints, Size clientSize) {
            Point[] results = new Point[percentagePoints.Length];
            for (int i = 0; i < percentagePoints.Length; i++) {
                results[i] = GetCartesianPoint(percentagePoints[i], clientSize);
            }
            return results;
        }
        Point GetCartesianPoint(PointF point, Size clientSize) {
            Point p = new Point((int)(clientSize.Width * point.X), (int)(clientSize.Height * point.Y));
            return p;
        }
    }
}
