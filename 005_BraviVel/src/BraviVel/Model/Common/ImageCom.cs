/*
 * Converts images between file paths, GDI+ Bitmap or Image objects, and WPF BitmapSource or
 * BitmapImage objects. The file-based loaders return null when the path is empty or the file is
 * missing. The stream-based WPF conversions use OnLoad caching and Freeze, so the image is fully
 * decoded before its stream is closed and can be used across threads. The HBITMAP route releases
 * its GDI handle through the imported DeleteObject, and GetImageCodecInfo supplies the BMP codec
 * for the Bitmap-to-BitmapImage path.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Windows;

namespace BraviVel.Model.Common
{
    /// <summary>
    /// 图片操作-通用
    /// </summary>
    public class ImageCom
    {
        /// <summary>
        /// Frees the GDI bitmap handle made by GetHbitmap; without this call every conversion would
        /// leave one GDI object allocated.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// 设置静态类型构造函数
        /// </summary>
        protected ImageCom()
        {

        }

        /// <summary>
        /// 根据ImageFormat获取指定图像编解码器
        /// </summary>
        /// <param name="format">指定要获取图像编解码器</param>
        /// <returns>图像编解码器</returns>
        private static ImageCodecInfo GetImageCodecInfo(ImageFormat format)
        {
            // Walks the installed decoders and returns the first one whose FormatID equals the
            // format's GUID, or null if none matches.
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();
            ImageCodecInfo retCodec = null;
            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    retCodec = codec;
                    break;
                }
            }
            return retCodec;
        }

        /// <summary>
        /// 图片转为BitmapSource
        /// </summary>
        /// <param name="bitPath"></param>
        /// <returns></returns>
        public static BitmapSource BitmapToBitmapSource(string bitPath)
        {
            // bitPath is resolved against the application base directory; if bitPath is already
            // rooted, Path.Combine returns it unchanged.
            string filePath = AppDomain.CurrentDomain.BaseDirectory;

            filePath = Path.Combine(filePath, bitPath);

            if (!File.Exists(filePath))
            {
                return null;
            }

            try
            {
                // Any failure to build the image from the file URI is turned into a null return by
                // the catch below.
                BitmapSource q = new BitmapImage(new Uri(filePath));
                return q;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 文件转换为BitmapImage对象
        /// </summary>
        /// <param name="fileName">文件名称（包括路径）</param>
        /// <returns>指定名称的BitmapImage对象</returns>
        public static BitmapImage FileToBitmapImage(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return null;
            }
            else
            {
                // The stream is disposed when the using block ends, so the image must be fully
                // read before the return.
                using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    BitmapImage bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    // OnLoad makes EndInit read the whole stream at once, which lets the using
                    // block close the file safely.
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.StreamSource = fileStream;
                    bitmapImage.EndInit();
                    bitmapImage.Freeze();//使文件流释放
                    return bitmapImage;
                }
            }
        }

        /// <summary>
        /// 将Bitmap转换为BitmapImage对象
        /// Bitmap转换为Bitmapimage
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        public static BitmapImage BitmapToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            BitmapImage bitmapImage = new BitmapImage();
            // Asks GetImageCodecInfo for the BMP codec, so the bitmap is written to memory in BMP
            // form before WPF decodes it.
            System.Drawing.Imaging.ImageCodecInfo ImageEncoder = GetImageCodecInfo(System.Drawing.Imaging.ImageFormat.Bmp);
            // This value is passed as the ColorDepth encoder parameter for the save below.
            const byte quality = 4;
            EncoderParameters MyEncoderParameters = new EncoderParameters(1);
            System.Drawing.Imaging.Encoder MyEncoder = System.Drawing.Imaging.Encoder.ColorDepth;
            System.Drawing.Imaging.EncoderParameter MyEncoderParameter = new EncoderParameter(MyEncoder, quality);
            MyEncoderParameters.Param[0] = MyEncoderParameter;

            using (MemoryStream ms = new MemoryStream())
            {
                // Encodes the bitmap into the memory stream that becomes the StreamSource; with
                // OnLoad caching it is decoded during EndInit, before the stream is disposed.
                bitmap.Save(ms, ImageEncoder, MyEncoderParameters);

                //一初始化图片对象
                bitmapImage.BeginInit();

                //指定源图片为Stream
                bitmapImage.StreamSource = ms;

                //指定缓存
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;

                //完成图片转换
                bitmapImage.EndInit();

                // Freezing after the OnLoad decode leaves the returned image independent of the
                // memory stream and usable from other threads.
                bitmapImage.Freeze();

                MyEncoderParameters.Dispose();

            }

            return bitmapImage;
        }

        /// <summary>
        /// 将Bitmap对象转换为BitmapSource对象，系统自带的转换器
        /// </summary>
        /// <param name="bitmap">转换的Bitmap对象</param>
        /// <returns>转换后的BitmapSource对象</returns>
        public static BitmapSource BitmapToBitmapSource(System.Drawing.Bitmap bitmap)
        {
            // GetHbitmap creates a new GDI bitmap that this method owns and must release.
            IntPtr hBitmap = bitmap.GetHbitmap();
            BitmapSource returnSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            // Released right after the copy is made, since CreateBitmapSourceFromHBitmap has
            // already copied the pixels.
            DeleteObject(hBitmap);
            return returnSource;
        }

        /// <summary>
        /// 获取指定文件名的图像
        /// </summary>
        /// <param name="fileName">文件名（包括路径）</param>
        /// <returns>获取的图像</returns>
        public static Image GetImage(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return null;
            }
            else
            {
                Image retImage = null;

                using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader reader = new BinaryReader(stream))
                    {
                        // Reads the whole file into memory; the int cast limits this to files
                        // under 2 GB.
                        byte[] bufferByte = reader.ReadBytes((int)stream.Length);

                        // The memory stream is not disposed, because GDI+ needs the stream of an
                        // Image created by FromStream to stay open while that Image is in use.
                        MemoryStream ms = new MemoryStream(bufferByte);

                        retImage = Image.FromStream(ms);

                        reader.Close();
                    }

                    stream.Close();
                }

                // The file is already closed here; the clone is returned and the image built on
                // the memory stream is disposed.
                Image temp = (Image)retImage.Clone();

                retImage.Dispose();

                return temp;
            }
        }
    }
}
