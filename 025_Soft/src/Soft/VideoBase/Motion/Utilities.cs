using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Soft.VideoBase.Motion
{
    /// <summary>
    /// 检测区域的换算：区域以相对坐标（0–1，相对图像宽、高）的多边形顶点保存，检测时换算到图像像素
    /// </summary>
    public static class Utilities
    {
        /// <summary>相对坐标的顶点换算为该尺寸图像上的像素坐标</summary>
        public static PointF[] PointFListToImagePointFs(List<PointF> points, Size size)
        {
            return points.Select(p => new PointF(p.X * size.Width, p.Y * size.Height)).ToArray();
        }

        /// <summary>多边形顶点的中心（顶点的平均位置）</summary>
        public static PointF CalPolygonCenterPoint(List<PointF> points)
        {
            if (points.Count == 0)
                return PointF.Empty;
            return new PointF(points.Average(p => p.X), points.Average(p => p.Y));
        }

        /// <summary>
        /// 把图像按 blockWidth×blockHeight 分块，返回中心落在多边形（相对坐标）内的块
        /// </summary>
        public static List<Rectangle> PointsToRectangles(List<PointF> points, int width, int height, int blockWidth, int blockHeight)
        {
            PointF[] polygon = PointFListToImagePointFs(points, new Size(width, height));
            List<Rectangle> blocks = new List<Rectangle>();
            blockWidth = Math.Max(1, blockWidth);
            blockHeight = Math.Max(1, blockHeight);
            for (int y = 0; y < height; y += blockHeight)
            {
                for (int x = 0; x < width; x += blockWidth)
                {
                    Rectangle block = Rectangle.Intersect(new Rectangle(x, y, blockWidth, blockHeight), new Rectangle(0, 0, width, height));
                    if (Contains(polygon, block.X + block.Width / 2f, block.Y + block.Height / 2f))
                        blocks.Add(block);
                }
            }
            return blocks;
        }

        /// <summary>点是否在多边形内（射线法）</summary>
        private static bool Contains(PointF[] polygon, float x, float y)
        {
            bool inside = false;
            for (int i = 0, j = polygon.Length - 1; i < polygon.Length; j = i++)
            {
                if ((polygon[i].Y > y) != (polygon[j].Y > y)
                    && x < (polygon[j].X - polygon[i].X) * (y - polygon[i].Y) / (polygon[j].Y - polygon[i].Y) + polygon[i].X)
                    inside = !inside;
            }
            return inside;
        }

        /// <summary>
        /// 两帧在区域内（按 cropWidth×cropHeight 分块）灰度差超过 pelDistance 的像素占全图的比例
        /// </summary>
        public static float Cropping(Bitmap current, Bitmap previous, int cropWidth, int cropHeight, int pelDistance, List<PointF> points)
        {
            MotionDetector detector = new MotionDetector(new TwoFramesDifferenceDetector(false) { DifferenceThreshold = pelDistance });
            detector.MotionZones = PointsToRectangles(points, current.Width, current.Height, cropWidth, cropHeight).ToArray();
            detector.ProcessFrame(previous);
            return detector.ProcessFrame(current);
        }
    }
}
