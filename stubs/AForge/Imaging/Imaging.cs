// Stand-in for the parts of the AForge.Imaging library that Soft.VideoBase's motion code (Motion/) uses: an image in
// unmanaged memory, the byte order of a 24/32-bit pixel, and the two exceptions a filter throws on a wrong image.
// The library is not served here; this is written from its callers.
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace AForge.Imaging
{
    /// <summary>
    /// An image whose pixels lie in unmanaged memory: either memory it allocated itself (Create, freed by Dispose) or
    /// memory owned by someone else, such as a locked bitmap's bits.
    /// </summary>
    public class UnmanagedImage : IDisposable
    {
        private bool _owned;

        public UnmanagedImage(IntPtr imageData, int width, int height, int stride, PixelFormat pixelFormat)
        {
            ImageData = imageData;
            Width = width;
            Height = height;
            Stride = stride;
            PixelFormat = pixelFormat;
        }

        /// <summary>A new image of zeroed pixels, rows padded to 4 bytes.</summary>
        public static UnmanagedImage Create(int width, int height, PixelFormat pixelFormat)
        {
            int stride = (width * (System.Drawing.Image.GetPixelFormatSize(pixelFormat) / 8) + 3) & ~3;
            IntPtr data = Marshal.AllocHGlobal(stride * height);
            Marshal.Copy(new byte[stride * height], 0, data, stride * height);
            return new UnmanagedImage(data, width, height, stride, pixelFormat) { _owned = true };
        }

        public IntPtr ImageData { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public int Stride { get; private set; }

        public PixelFormat PixelFormat { get; private set; }

        public void Dispose()
        {
            if (_owned && ImageData != IntPtr.Zero)
                Marshal.FreeHGlobal(ImageData);
            ImageData = IntPtr.Zero;
        }
    }

    /// <summary>Byte offsets of the colour components in a 24/32-bit pixel (GDI+ stores them blue, green, red).</summary>
    public static class RGB
    {
        public const int R = 2;
        public const int G = 1;
        public const int B = 0;
    }

    public class InvalidImagePropertiesException : ArgumentException
    {
        public InvalidImagePropertiesException(string message) : base(message)
        {
        }
    }

    public class UnsupportedImageFormatException : ArgumentException
    {
        public UnsupportedImageFormatException(string message) : base(message)
        {
        }
    }
}
