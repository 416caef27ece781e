/*
 * Loads image files into GDI+ images and makes resized or cropped copies of them. When GDI+ cannot
 * read a file's bytes, loading falls back to a JPEG 2000 decoder. LoadImage is the entry point for
 * the file-based helpers, which pass the loaded image on to the resizing or cropping code and
 * dispose it afterwards. Each bitmap they draw into swaps the formats in convertibleFormats for
 * 32bpp ARGB, checked through NeedsConversion. TranslateCoordinates maps a point in a view back
 * onto the image shown in it.
 */
using CSJ2K;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Color = System.Drawing.Color;
using PixelFormat = System.Drawing.Imaging.PixelFormat;

namespace ImageLoading
{
    internal class ImageLoader
    {
        /// <summary>
        /// NeedsConversion reports these formats, and any drawing target is created as 32bpp ARGB
        /// in their place. Graphics.FromImage throws for indexed pixel formats, so the indexed ones
        /// cannot be drawn on directly.
        /// </summary>
        private static PixelFormat[] convertibleFormats = new PixelFormat[]
        {
            PixelFormat.Undefined,
            PixelFormat.DontCare,
            PixelFormat.Format16bppArgb1555,
            PixelFormat.Format1bppIndexed,
            PixelFormat.Format4bppIndexed,
            PixelFormat.Format8bppIndexed
        };

        /// <summary>
        /// Returns null for a missing or empty file. Otherwise the whole file is copied into memory
        /// and the file stream is closed, so the file is not held open. If GDI+ rejects the bytes,
        /// LoadJpeg2000 gets a second try on the path, and null comes back only if both fail.
        /// </summary>
        public static Image LoadImage(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
            if (fileStream.Length == 0L)
            {
                fileStream.Close();
                fileStream.Dispose();
                return null;
            }
            BinaryReader binaryReader = new BinaryReader(fileStream);
            // The MemoryStream is left open because a GDI+ image created from a stream reads from
            // it for as long as the image lives.
            MemoryStream stream = new MemoryStream(binaryReader.ReadBytes((int)fileStream.Length));
            Image image = null;
            try
            {
                image = Image.FromStream(stream);
            }
            catch (Exception)
            {
                image = null;
            }
            finally
            {
                binaryReader.Close();
                binaryReader.Dispose();
                fileStream.Close();
                fileStream.Dispose();
            }
            if (image == null)
            {
                image = LoadJpeg2000(path);
            }
            return image;
        }

        /// <summary>
        /// Joins the decimal values of the first eight bytes with no separators and compares the
        /// result by prefix against fixed digit strings. A missing file, or one shorter than eight
        /// bytes, throws inside the try and yields false.
        /// </summary>
        public static bool IsJpeg2000File(string path)
        {
            try
            {
                FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
                BinaryReader binaryReader = new BinaryReader(fileStream);
                byte[] array = binaryReader.ReadBytes(8);
                string signature = "";
                for (int i = 0; i < 8; i++)
                {
                    signature += array[i];
                }
                binaryReader.Close();
                fileStream.Close();
                if (signature.StartsWith("7150131141326997"))
                {
                    return true;
                }
                if (signature.StartsWith("8097128249899710"))
                {
                    return true;
                }
                if (signature.StartsWith("818999867291090"))
                {
                    return true;
                }
                if (signature.StartsWith("8210312032167166"))
                {
                    return true;
                }
                if (signature.StartsWith("866855557797100"))
                {
                    return true;
                }
                if (signature.StartsWith("00012106803232"))
                {
                    return true;
                }
                if (signature.StartsWith("2557925581"))
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Stretches the whole source to exactly width x height without keeping the aspect ratio.
        /// The result keeps the source pixel format, except that an indexed one becomes 32bpp ARGB.
        /// </summary>
        public static Image LoadImageResized(string path, int width, int height)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            // The loaded image is disposed once drawn, and the caller owns the returned bitmap.
            Image image = LoadImage(path);
            if (image == null)
            {
                return null;
            }
            int num = width;
            int num2 = height;
            int x2 = 0;
            int y2 = 0;
            int sourceWidth = image.Width;
            int sourceHeight = image.Height;
            Bitmap bitmap = new Bitmap(num, num2, NeedsConversion(image.PixelFormat) ? PixelFormat.Format32bppArgb : image.PixelFormat);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graphics.Clear(Color.Transparent);
            graphics.DrawImage(image, new Rectangle(0, 0, num, num2), new Rectangle(x2, y2, sourceWidth, sourceHeight), GraphicsUnit.Pixel);
            graphics.Dispose();
            image.Dispose();
            return bitmap;
        }

        /// <summary>
        /// A zero width or height is computed from the other side to keep the aspect ratio, and
        /// both zero keep the source size. Integer division rounds down: 800x600 with width 0 and
        /// height 300 gives 800*300/600 = 400 wide. The input image stays with the caller and is
        /// not disposed.
        /// </summary>
        public static Image ResizeImage(Image image, int width, int height)
        {
            if (image == null)
            {
                return null;
            }
            int num = 0;
            int num2 = 0;
            if (width == 0 && height == 0)
            {
                num = image.Width;
                num2 = image.Height;
            }
            else if (width == 0)
            {
                num2 = height;
                num = image.Width * height / image.Height;
            }
            else if (height == 0)
            {
                num = width;
                num2 = image.Height * width / image.Width;
            }
            else
            {
                num = width;
                num2 = height;
            }
            int x2 = 0;
            int y2 = 0;
            int sourceWidth = image.Width;
            int sourceHeight = image.Height;
            Image converted = image;
            // An indexed or unspecified source gets a 32bpp ARGB copy, so the target created from
            // converted's format can be used with Graphics.FromImage.
            if (NeedsConversion(image.PixelFormat))
            {
                converted = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
                using (Graphics graphics = Graphics.FromImage(converted))
                {
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    graphics.DrawImage(image, 0, 0);
                }
            }
            Image image2 = new Bitmap(num, num2, converted.PixelFormat);
            using (Graphics graphics2 = Graphics.FromImage(image2))
            {
                graphics2.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                graphics2.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics2.Clear(Color.Transparent);
                graphics2.DrawImage(image, new Rectangle(0, 0, num, num2), new Rectangle(x2, y2, sourceWidth, sourceHeight), GraphicsUnit.Pixel);
            }
            // Only a copy made here is disposed; without conversion, converted is the caller's
            // image.
            if (converted != image)
            {
                converted.Dispose();
            }
            return image2;
        }

        public static Image CropImageToSize(Image image, Rectangle area, Size size)
        {
            return CropImage(image, area, size.Width, size.Height);
        }

        public static Image CropImageFileToSize(string path, Rectangle area, Size size)
        {
            Image image = LoadImage(path);
            if (image == null)
            {
                return null;
            }
            Image result = CropImage(image, area, size.Width, size.Height);
            image.Dispose();
            return result;
        }

        public static Image CropImageFile(string path, Rectangle area, int width, int height)
        {
            Image image = LoadImage(path);
            if (image == null)
            {
                return null;
            }
            Image result = CropImage(image, area, width, height);
            image.Dispose();
            return result;
        }

        /// <summary>
        /// Fits the area to the target aspect ratio, doubles it around its centre and enforces a
        /// minimum of a sixth of the image. It then clamps the area inside the image and draws it
        /// at no more than width x height. Width and height must be nonzero because both are
        /// divisors. If the area already covers the whole image, an unscaled clone is returned, and
        /// that clone can be larger than the target.
        /// </summary>
        public static Image CropImage(Image image, Rectangle area, int width, int height)
        {
            if (area.Width >= image.Width && area.Height >= image.Height)
            {
                return (Image)image.Clone();
            }
            // The side that is short for the target ratio is widened. With area 200x100 and target
            // 400x300, num is 100*400/300 = 133, which is not above 200, so the height becomes
            // 200*300/400 = 150.
            int num = area.Height * width / height;
            int num2 = area.Width * height / width;
            if (num > area.Width)
            {
                area.Width = num;
            }
            else
            {
                area.Height = num2;
            }
            int num3 = area.X;
            int num4 = area.Y;
            int num5 = area.Width;
            int num6 = area.Height;
            // num7 and num8 are twice the adjusted size, so 200x150 becomes 400x300. If the width
            // is under a sixth of the image width, it is raised to that and the height derived
            // from the target ratio; otherwise the same check applies to the height.
            int num7 = area.Width + num5;
            int num8 = area.Height + num6;
            int num9 = image.Width / 6;
            int num10 = image.Height / 6;
            if (num7 < num9)
            {
                num7 = num9;
                num8 = num9 * height / width;
            }
            else if (num8 < num10)
            {
                num8 = num10;
                num7 = num10 * width / height;
            }
            // Shifting by half the growth keeps the centre. With X 100 and growth 400-200, X
            // becomes 0; with Y 100 and growth 300-150, Y becomes 25.
            num3 -= (num7 - area.Width) / 2;
            num4 -= (num8 - area.Height) / 2;
            num3 = Math.Max(0, num3);
            num4 = Math.Max(0, num4);
            // The size is capped to the image first, so moving the region back inside the image
            // below never pushes X or Y under zero.
            area.Width = ((num7 > image.Width) ? image.Width : num7);
            area.Height = ((num8 > image.Height) ? image.Height : num8);
            area.X = num3;
            area.Y = num4;
            if (area.X + area.Width > image.Width)
            {
                area.X = image.Width - area.Width;
            }
            if (area.Y + area.Height > image.Height)
            {
                area.Y = image.Height - area.Height;
            }
            Bitmap bitmap = null;
            // A region larger than the target in either direction is scaled down, with each side
            // capped on its own. Otherwise the region is copied at its own size, so this path
            // never returns more than width x height.
            if (area.Width > width || area.Height > height)
            {
                int num11 = (area.Width > width) ? width : area.Width;
                int num12 = (area.Height > height) ? height : area.Height;
                bitmap = new Bitmap(num11, num12, NeedsConversion(image.PixelFormat) ? PixelFormat.Format32bppArgb : image.PixelFormat);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.DrawImage(image, new Rectangle(0, 0, num11, num12), area, GraphicsUnit.Pixel);
                }
            }
            else
            {
                bitmap = new Bitmap(area.Width, area.Height, NeedsConversion(image.PixelFormat) ? PixelFormat.Format32bppArgb : image.PixelFormat);
                using (Graphics graphics2 = Graphics.FromImage(bitmap))
                {
                    graphics2.DrawImage(image, new Rectangle(0, 0, area.Width, area.Height), area, GraphicsUnit.Pixel);
                }
            }
            bitmap = Soft.Utils.PicUtil.Format24bppRgb(bitmap);
            return bitmap;
        }

        /// <summary>
        /// Assumes the image is fitted inside the view with its aspect ratio kept and centred
        /// between equal bars. For a 1000x500 image in a 400x400 view, offsetX is 400*1000/500-400
        /// = 400, which is positive and so becomes 0. offsetY is -200, giving bars of 100 and a
        /// display height of 200, so view point (200, 150) maps to (500, 125). Points on the bars
        /// give unclamped results.
        /// </summary>
        public static Point TranslateCoordinates(int imageWidth, int imageHeight, Size viewSize, int viewX, int viewY)
        {
            int width = viewSize.Width;
            int height = viewSize.Height;
            int offsetX = height * imageWidth / imageHeight - width;
            offsetX = ((offsetX > 0) ? 0 : (Math.Abs(offsetX) / 2));
            int displayWidth = width - offsetX * 2;
            int offsetY = width * imageHeight / imageWidth - height;
            offsetY = ((offsetY > 0) ? 0 : (Math.Abs(offsetY) / 2));
            int displayHeight = height - offsetY * 2;
            int x2 = (viewX - offsetX) * imageWidth / displayWidth;
            int y2 = (viewY - offsetY) * imageHeight / displayHeight;
            return new Point(x2, y2);
        }

        /// <summary>
        /// A linear scan over convertibleFormats; any format not listed returns false.
        /// </summary>
        public static bool NeedsConversion(PixelFormat format)
        {
            PixelFormat[] array = convertibleFormats;
            foreach (PixelFormat value in array)
            {
                if (value.Equals(format))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Decodes with CSJ2K into a WPF ImageSource, re-encodes it as BMP into memory and builds a
        /// GDI+ Bitmap from those bytes. The stream stays open because the bitmap needs it. Any
        /// exception yields null.
        /// </summary>
        private static Image LoadJpeg2000(string path)
        {
            Image result = null;
            if (!File.Exists(path))
            {
                return null;
            }
            MemoryStream memoryStream = new MemoryStream();
            try
            {
                ImageSource imageSource = J2kImage.FromFile(path, null).As<ImageSource>();
                BmpBitmapEncoder bitmapEncoder = new BmpBitmapEncoder();
                bitmapEncoder.Frames.Add(BitmapFrame.Create((BitmapSource)imageSource));
                bitmapEncoder.Save(memoryStream);
                result = new Bitmap(memoryStream);
            }
            catch (Exception)
            {
                result = null;
            }
            return result;
        }
    }
}
