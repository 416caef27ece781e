/*
 * Loads images from disk, checks files by their first two bytes, and resizes, crops and maps
 * points for images using System.Drawing. LoadImage is the shared entry point: LoadResized,
 * LoadAndCrop and LoadAndCropToSize all call it and get null back for a missing, empty or
 * undecodable file. Before drawing, the resize and crop paths pass the source pixel format through
 * IsIndexedFormat, and substitute Format32bppArgb for any listed format, so the target Bitmap gets
 * a non-indexed format that Graphics.FromImage can draw into. The IndexedFormats table is filled
 * once by the static constructor and only read afterwards.
 */
namespace ImageTools {
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;

    internal class ImageHelper {
        /// <summary>
        /// Formats that IsIndexedFormat treats as needing replacement by Format32bppArgb when a
        /// drawable Bitmap is created.
        /// </summary>
        private static System.Drawing.Imaging.PixelFormat[] IndexedFormats;
        
        /// <summary>
        /// Fills IndexedFormats with Undefined (listed twice), Format16bppArgb1555 and the 1, 4 and
        /// 8 bpp indexed formats, so all of these count as indexed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static ImageHelper() {
            IndexedFormats = new System.Drawing.Imaging.PixelFormat[] {
                System.Drawing.Imaging.PixelFormat.Undefined,
                System.Drawing.Imaging.PixelFormat.Undefined,
                System.Drawing.Imaging.PixelFormat.Format16bppArgb1555,
                System.Drawing.Imaging.PixelFormat.Format1bppIndexed,
                System.Drawing.Imaging.PixelFormat.Format4bppIndexed,
                System.Drawing.Imaging.PixelFormat.Format8bppIndexed};
        }
        
        /// <summary>
        /// Returns null for a missing or zero-length file or for bytes that Image.FromStream cannot
        /// decode; otherwise the caller owns and must dispose the returned image.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Drawing.Image LoadImage(string path) {
            if (!System.IO.File.Exists(path))
            {
                return null;
            }
            System.IO.FileStream stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            if (stream.Length == 0L)
            {
                stream.Close();
                stream.Dispose();
                return null;
            }
            // The whole file is copied into a MemoryStream, so the FileStream can be closed in the
            // finally block while the image keeps reading from memory rather than holding the file
            // open.
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            byte[] bytes = reader.ReadBytes(((int) (stream.Length)));
            System.IO.MemoryStream memory = new System.IO.MemoryStream(bytes);
            System.Drawing.Image image = null;
            // Any decoding exception is swallowed and turned into a null result, so callers only
            // need a null check.
            try
            {
                image = System.Drawing.Image.FromStream(memory);
            }
            catch
            {
                image = null;
            }
            finally
            {
                reader.Close();
                reader.Dispose();
                stream.Close();
                stream.Dispose();
            }
            return image;
        }
        
        /// <summary>
        /// Returns true only when the first two bytes match one of four signatures from
        /// StringTable; a missing file, a file shorter than two bytes or any read error lands in
        /// the catch and gives false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsImageFile(string path) {
            try
            {
                System.IO.FileStream stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
                string signature;
                byte value;
                // Each byte is appended as its decimal text, not as a character, so bytes 1 and 23
                // build the string "123".
                byte[] header = new byte[2];
                value = reader.ReadByte();
                header[0] = value;
                signature = value.ToString();
                value = reader.ReadByte();
                header[1] = value;
                signature += value.ToString();
                reader.Close();
                stream.Close();
                if ((((signature == StringTable.Strings.xYnkN0vvKj(34686)) || (signature == StringTable.Strings.xYnkN0vvKj(34702)))
                            || (signature == StringTable.Strings.xYnkN0vvKj(34714)))
                            || (signature == StringTable.Strings.xYnkN0vvKj(34726)))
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
        /// Stretches the whole source image to exactly width by height, with no aspect-ratio
        /// correction; the loaded source is disposed here and the caller owns the result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Drawing.Image LoadResized(string path, int width, int height) {
            if (!System.IO.File.Exists(path))
            {
                return null;
            }
            System.Drawing.Image source = LoadImage(path);
            if ((source == null))
            {
                return null;
            }
            int targetWidth = width;
            int targetHeight = height;
            int srcX = 0;
            int srcY = 0;
            int srcWidth = source.Width;
            int srcHeight = source.Height;
            // Graphics.FromImage cannot draw into an indexed Bitmap, so indexed sources get a
            // 32bpp ARGB target instead of their own format.
            System.Drawing.Image result = new System.Drawing.Bitmap(targetWidth, targetHeight, IsIndexedFormat(source.PixelFormat) ? System.Drawing.Imaging.PixelFormat.Format32bppArgb : source.PixelFormat);
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(result);
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graphics.Clear(System.Drawing.Color.Transparent);
            graphics.DrawImage(source, new System.Drawing.Rectangle(0, 0, targetWidth, targetHeight), new System.Drawing.Rectangle(srcX, srcY, srcWidth, srcHeight), System.Drawing.GraphicsUnit.Pixel);
            graphics.Dispose();
            source.Dispose();
            return result;
        }
        
        /// <summary>
        /// Returns a new image scaled to the requested size; the caller keeps ownership of image,
        /// which is not disposed here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Drawing.Image ScaleImage(System.Drawing.Image image, int width, int height) {
            if ((image == null))
            {
                return null;
            }
            int newWidth = 0;
            int newHeight = 0;
            // A zero in both dimensions keeps the original size, and a zero in one dimension
            // derives it from the aspect ratio.
            if (((width == 0) 
                        && (height == 0)))
            {
                newWidth = image.Width;
                newHeight = image.Height;
            }
            else
            {
                // With integer division the result truncates, for example a 400x300 image with
                // width 0 and height 150 gives newWidth 400*150/300 = 200.
                if ((width == 0))
                {
                    newHeight = height;
                    newWidth = ((image.Width * height) 
                                / image.Height);
                }
                else
                {
                    if ((height == 0))
                    {
                        newWidth = width;
                        newHeight = ((image.Height * width) 
                                    / image.Width);
                    }
                    else
                    {
                        newWidth = width;
                        newHeight = height;
                    }
                }
            }
            int srcX = 0;
            int srcY = 0;
            int srcWidth = image.Width;
            int srcHeight = image.Height;
            System.Drawing.Image source = image;
            // For indexed inputs a temporary 32bpp ARGB copy is made; this copy decides the pixel
            // format of result below.
            if (IsIndexedFormat(image.PixelFormat))
            {
                source = new System.Drawing.Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(source))
                {
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    graphics.DrawImage(image, 0, 0);
                }
            }
            // The result uses source's format, which is never indexed, so Graphics.FromImage can
            // draw into it.
            System.Drawing.Image result = new System.Drawing.Bitmap(newWidth, newHeight, source.PixelFormat);
            using (System.Drawing.Graphics resultGraphics = System.Drawing.Graphics.FromImage(result))
            {
                resultGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                resultGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                resultGraphics.Clear(System.Drawing.Color.Transparent);
                resultGraphics.DrawImage(image, new System.Drawing.Rectangle(0, 0, newWidth, newHeight), new System.Drawing.Rectangle(srcX, srcY, srcWidth, srcHeight), System.Drawing.GraphicsUnit.Pixel);
            }
            // Only the temporary copy made above is disposed; the caller's image is left alone.
            if (!object.ReferenceEquals(source, image))
            {
                source.Dispose();
            }
            return result;
        }
        
        /// <summary>
        /// Passes the Size's Width and Height straight to CropToSize; the caller still owns image.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Drawing.Image CropImage(System.Drawing.Image image, System.Drawing.Rectangle area, System.Drawing.Size size) {
            return CropToSize(image, area, size.Width, size.Height);
        }
        
        /// <summary>
        /// Loads, crops to size and disposes the loaded image, returning null if loading failed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Drawing.Image LoadAndCrop(string path, System.Drawing.Rectangle area, System.Drawing.Size size) {
            System.Drawing.Image image = LoadImage(path);
            if ((image == null))
            {
                return null;
            }
            System.Drawing.Image result = CropToSize(image, area, size.Width, size.Height);
            image.Dispose();
            return result;
        }
        
        /// <summary>
        /// Same as LoadAndCrop but takes the target size as two integers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Drawing.Image LoadAndCropToSize(string path, System.Drawing.Rectangle area, int width, int height) {
            System.Drawing.Image image = LoadImage(path);
            if ((image == null))
            {
                return null;
            }
            System.Drawing.Image result = CropToSize(image, area, width, height);
            image.Dispose();
            return result;
        }
        
        /// <summary>
        /// Grows area to the target aspect ratio, enforces a minimum of one sixth of the image,
        /// centres and clamps it inside the image, and draws it into an output no larger than width
        /// by height. width and height must be nonzero because both are used as divisors. Example
        /// with a 1200x900 image, area (500,400,100,200) and target 300x200: area becomes 300x200,
        /// the crop 600x400 at (350,300), and the output is scaled down to 300x200.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Drawing.Image CropToSize(System.Drawing.Image image, System.Drawing.Rectangle area, int width, int height) {
            // When area covers the image in both dimensions the method returns a clone at the
            // image's own size, without aspect adjustment.
            if (((area.Width >= image.Width) 
                        && (area.Height >= image.Height)))
            {
                return ((System.Drawing.Image) (image.Clone()));
            }
            // Only one side is changed: the width is widened if the target ratio needs more width,
            // otherwise the height is recomputed from the width.
            int widthByHeight = ((area.Height * width) 
                        / height);
            int heightByWidth = ((area.Width * height) 
                        / width);
            if ((widthByHeight > area.Width))
            {
                area.Width = widthByHeight;
            }
            else
            {
                area.Height = heightByWidth;
            }
            int left = area.X;
            int top = area.Y;
            int areaWidth = area.Width;
            int areaHeight = area.Height;
            // areaWidth and areaHeight were copied from area, so the crop size here is twice the
            // adjusted area in each dimension.
            int cropWidth = (area.Width + areaWidth);
            int cropHeight = (area.Height + areaHeight);
            // The minimum crop is one sixth of the image; when raised, the other side follows the
            // target ratio, and the height check runs only when the width was not raised.
            int minWidth = (image.Width / 6);
            int minHeight = (image.Height / 6);
            if ((cropWidth < minWidth))
            {
                cropWidth = minWidth;
                cropHeight = ((minWidth * height) 
                            / width);
            }
            else
            {
                if ((cropHeight < minHeight))
                {
                    cropHeight = minHeight;
                    cropWidth = ((minHeight * width) 
                                / height);
                }
            }
            // Shifting left and top by half the growth keeps the enlarged crop centred on the
            // adjusted area; negative values are then clamped to 0.
            left = (left - ((cropWidth - area.Width) 
                        / 2));
            top = (top - ((cropHeight - area.Height) 
                        / 2));
            left = System.Math.Max(0, left);
            top = System.Math.Max(0, top);
            // The size is capped at the image size first, so moving X or Y back by the overflow
            // below always keeps the rectangle inside the image.
            area.Width = (cropWidth > image.Width) 
                        ? image.Width : cropWidth;
            area.Height = (cropHeight > image.Height) 
                        ? image.Height : cropHeight;
            area.X = left;
            area.Y = top;
            if (((area.X + area.Width) 
                        > image.Width))
            {
                area.X = (image.Width - area.Width);
            }
            if (((area.Y + area.Height) 
                        > image.Height))
            {
                area.Y = (image.Height - area.Height);
            }
            int outWidth;
            int outHeight;
            System.Drawing.Bitmap result = null;
            // If the crop is larger than the target in either dimension, each output side is
            // capped at the target independently; otherwise the crop is copied at its own size and
            // never upscaled.
            if (((area.Width > width) 
                        || (area.Height > height)))
            {
                outWidth = (area.Width > width) 
                            ? width : area.Width;
                outHeight = (area.Height > height) 
                            ? height : area.Height;
                result = new System.Drawing.Bitmap(outWidth, outHeight, IsIndexedFormat(image.PixelFormat) ? System.Drawing.Imaging.PixelFormat.Format32bppArgb : image.PixelFormat);
                System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(result);
                graphics.DrawImage(image, new System.Drawing.Rectangle(0, 0, outWidth, outHeight), area, System.Drawing.GraphicsUnit.Pixel);
                graphics.Dispose();
            }
            else
            {
                result = new System.Drawing.Bitmap(area.Width, area.Height, IsIndexedFormat(image.PixelFormat) ? System.Drawing.Imaging.PixelFormat.Format32bppArgb : image.PixelFormat);
                System.Drawing.Graphics copyGraphics = System.Drawing.Graphics.FromImage(result);
                copyGraphics.DrawImage(image, new System.Drawing.Rectangle(0, 0, area.Width, area.Height), area, System.Drawing.GraphicsUnit.Pixel);
                copyGraphics.Dispose();
            }
            // The drawn bitmap is passed through Soft.Utils.PicUtil.Format24bppRgb and that call's
            // return value is what the caller receives.
            result = Soft.Utils.PicUtil.Format24bppRgb(result);
            return result;
        }
        
        /// <summary>
        /// Converts a point in a view of viewSize to pixel coordinates in a targetWidth by
        /// targetHeight image shown centred with preserved aspect ratio. With target 800x400 and
        /// view 400x400, offsetX is 0 and offsetY is 100 with visibleHeight 200, so point (200,200)
        /// maps to (400,200). Points in the empty bands map outside the image and are not clamped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static System.Drawing.Point MapPoint(int targetWidth, int targetHeight, System.Drawing.Size viewSize, int pointX, int pointY) {
            int viewWidth = viewSize.Width;
            int viewHeight = viewSize.Height;
            // Positive means the image fills the full view width, so the horizontal offset is 0;
            // otherwise half the unused width is the left band.
            int offsetX = ((viewHeight * targetWidth) 
                        / targetHeight) 
                        - viewWidth;
            offsetX = ((offsetX > 0) 
                        ? 0 : (System.Math.Abs(offsetX) 
                            / 2));
            int visibleWidth = (viewWidth - (offsetX * 2));
            int offsetY = ((viewWidth * targetHeight) 
                        / targetWidth) 
                        - viewHeight;
            offsetY = ((offsetY > 0) 
                        ? 0 : (System.Math.Abs(offsetY) 
                            / 2));
            int visibleHeight = (viewHeight - (offsetY * 2));
            // Removes the band offset and then rescales from the visible size to image size; a
            // zero target or visible size throws on division.
            int mappedX = (((pointX - offsetX) * targetWidth) 
                        / visibleWidth);
            int mappedY = (((pointY - offsetY) * targetHeight) 
                        / visibleHeight);
            return new System.Drawing.Point(mappedX, mappedY);
        }
        
        /// <summary>
        /// Linear scan of IndexedFormats with Equals; any format not in that table returns false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsIndexedFormat(System.Drawing.Imaging.PixelFormat format) {
            System.Drawing.Imaging.PixelFormat[] formats = IndexedFormats;
            for (int index = 0; (index < formats.Length); index = (index + 1))
            {
                System.Drawing.Imaging.PixelFormat current = formats[index];
                if (current.Equals(format))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
