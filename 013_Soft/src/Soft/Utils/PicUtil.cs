using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ImageLoading;

namespace Soft.Utils
{
    /// <summary>
    /// Picture helpers the programs call; loading and scaling are ImageLoader's.
    /// </summary>
    public static class PicUtil
    {
        /// <summary>
        /// The picture in memory (the file is not kept open), or null for a missing or unreadable file.
        /// </summary>
        public static Image GetImage(string fileName)
        {
            return ImageLoader.LoadImage(fileName);
        }

        /// <summary>
        /// True when the file holds a picture: one that GDI+ reads, or a JPEG 2000 file by its signature.
        /// </summary>
        public static bool IsPicture(string filePath)
        {
            if (!File.Exists(filePath))
                return false;
            if (ImageLoader.IsJpeg2000File(filePath))
                return true;
            try
            {
                using (FileStream stream = File.OpenRead(filePath))
                using (Image.FromStream(stream, false, false))
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The picture scaled to width x height (a zero side keeps the aspect ratio), or null.
        /// </summary>
        public static Image MakeThumbnail(string originalImagePath, int width, int height)
        {
            Image image = ImageLoader.LoadImage(originalImagePath);
            if (image == null)
                return null;
            using (image)
                return ImageLoader.ResizeImage(image, width, height);
        }

        /// <summary>
        /// The bitmap in 24-bit RGB; one already in that format is returned as it is.
        /// </summary>
        public static Bitmap Format24bppRgb(Bitmap bitmap)
        {
            if (bitmap.PixelFormat == PixelFormat.Format24bppRgb)
                return bitmap;
            Bitmap converted = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format24bppRgb);
            using (Graphics graphics = Graphics.FromImage(converted))
                graphics.DrawImage(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            return converted;
        }
    }
}
