/*
 * Converts between GDI+ bitmaps, image files and WPF bitmap sources. The file loaders return null
 * for an empty name or a missing file. The WPF images they build are loaded fully and frozen, so
 * nothing stays tied to an open stream and they can be used from other threads.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace BraviVel.Model.Common
{
  public class ImageCom
  {
    /// <summary>
    /// Frees the GDI bitmap handle made by GetHbitmap; without this call, each conversion leaks a
    /// handle.
    /// </summary>
    [DllImport("gdi32.dll")]
    private static extern bool DeleteObject(IntPtr hObject);

    protected ImageCom()
    {
    }

    /// <summary>
    /// Scans the installed decoders for one whose FormatID equals the format's Guid, and returns
    /// null if none matches.
    /// </summary>
    private static System.Drawing.Imaging.ImageCodecInfo GetImageCodecInfo(System.Drawing.Imaging.ImageFormat format)
    {
      System.Drawing.Imaging.ImageCodecInfo[] imageDecoders = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders();
      System.Drawing.Imaging.ImageCodecInfo imageCodecInfo = (System.Drawing.Imaging.ImageCodecInfo) null;
      foreach (System.Drawing.Imaging.ImageCodecInfo imageCodecInfo1 in imageDecoders)
      {
        if (imageCodecInfo1.FormatID == format.Guid)
        {
          imageCodecInfo = imageCodecInfo1;
          break;
        }
      }
      return imageCodecInfo;
    }

    /// <summary>
    /// bitPath is taken relative to the application base directory; a missing file or a load error
    /// gives null.
    /// </summary>
    public static BitmapSource BitmapToBitmapSource(string bitPath)
    {
      string str = AppDomain.CurrentDomain.BaseDirectory;
      string path = Path.Combine(str, bitPath);
      if (!File.Exists(path))
        return (BitmapSource) null;
      try
      {
        return (BitmapSource) new BitmapImage(new Uri(path));
      }
      catch (Exception)
      {
        return (BitmapSource) null;
      }
    }

    public static BitmapImage FileToBitmapImage(string fileName)
    {
      if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
        return (BitmapImage) null;
      using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
      {
        BitmapImage bitmapImage = new BitmapImage();
        bitmapImage.BeginInit();
        // OnLoad reads every pixel during EndInit, which is why the stream may close when the
        // using block ends.
        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
        bitmapImage.StreamSource = (Stream) fileStream;
        bitmapImage.EndInit();
        bitmapImage.Freeze();
        return bitmapImage;
      }
    }

    public static BitmapImage BitmapToBitmapImage(Bitmap bitmap)
    {
      BitmapImage bitmapImage = new BitmapImage();
      // Saves the bitmap as BMP into memory with one colour-depth encoder parameter, then decodes
      // that stream into a frozen BitmapImage.
      System.Drawing.Imaging.ImageCodecInfo imageCodecInfo = ImageCom.GetImageCodecInfo(System.Drawing.Imaging.ImageFormat.Bmp);
      System.Drawing.Imaging.EncoderParameters encoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
      System.Drawing.Imaging.EncoderParameter encoderParameter = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.ColorDepth, (byte) 4);
      encoderParameters.Param[0] = encoderParameter;
      using (MemoryStream memoryStream = new MemoryStream())
      {
        bitmap.Save((Stream) memoryStream, imageCodecInfo, encoderParameters);
        bitmapImage.BeginInit();
        bitmapImage.StreamSource = (Stream) memoryStream;
        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
        bitmapImage.EndInit();
        bitmapImage.Freeze();
        encoderParameters.Dispose();
      }
      return bitmapImage;
    }

    public static BitmapSource BitmapToBitmapSource(Bitmap bitmap)
    {
      // GetHbitmap copies the bitmap into a new GDI object; the WPF source is built from it, then
      // the handle is deleted.
      IntPtr hbitmap = bitmap.GetHbitmap();
      BitmapSource bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(hbitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
      ImageCom.DeleteObject(hbitmap);
      return bitmapSource;
    }

    public static Image GetImage(string fileName)
    {
      if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
        return (Image) null;
      Image image = (Image) null;
      using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
      {
        using (BinaryReader binaryReader = new BinaryReader((Stream) fileStream))
        {
          // The whole file is copied into a MemoryStream, so the file itself is closed right away.
          image = Image.FromStream((Stream) new MemoryStream(binaryReader.ReadBytes((int) fileStream.Length)));
          binaryReader.Close();
        }
        fileStream.Close();
      }
      // The caller gets the clone and owns its disposal; the original is disposed here.
      Image image1 = (Image) image.Clone();
      image.Dispose();
      return image1;
    }
  }
}
