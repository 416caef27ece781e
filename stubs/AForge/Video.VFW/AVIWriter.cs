// Stand-in for AForge.NET's AVIWriter (AForge.Video.VFW), which writes AVI files through Windows' Video for Windows
// (avifil32) and is not served here. It does the same job with Debian's ffmpeg: Open starts an ffmpeg child that reads the
// frames as raw 24-bit pictures from a pipe and writes them, FrameRate a second, into an AVI file; Close ends the pipe and
// waits for the file. The codec is the four-character code of a Video for Windows compressor; "DIB " (uncompressed) is the
// one written here. A Windows path (backslashes) is handed to ffmpeg with this system's separators, as Mono's IOMAP does
// for the program's own file calls. Only the members that the screen recorder's AviStreamWriter calls are here.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace AForge.Video.VFW
{
    public class AVIWriter : IDisposable
    {
        private readonly string codec;
        private Process encoder;
        private Stream input;
        private int width;
        private int height;

        public AVIWriter(string codec)
        {
            this.codec = codec;
            FrameRate = 25;
        }

        /// <summary>Frames a second of the file; read when it is opened.</summary>
        public int FrameRate { get; set; }

        public void Open(string fileName, int width, int height)
        {
            Close();
            if (codec != "DIB ")
            {
                throw new ArgumentException("No compressor for the codec " + codec + ".");
            }
            ProcessStartInfo start = new ProcessStartInfo("ffmpeg", string.Format(
                "-v error -nostdin -y -f rawvideo -pix_fmt bgr24 -s {0}x{1} -framerate {2} -i - -c:v rawvideo -f avi \"{3}\"",
                width, height, FrameRate, fileName.Replace('\\', Path.DirectorySeparatorChar)));
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            encoder = Process.Start(start);
            input = encoder.StandardInput.BaseStream;
            this.width = width;
            this.height = height;
        }

        /// <summary>Appends the picture as the next frame; it must have the size the file was opened with.</summary>
        public void AddFrame(Bitmap frameImage)
        {
            if (encoder == null)
            {
                throw new IOException("The AVI file is not open.");
            }
            if (frameImage.Width != width || frameImage.Height != height)
            {
                throw new ArgumentException("Invalid image dimension.");
            }
            BitmapData data = frameImage.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            try
            {
                byte[] row = new byte[width * 3];
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
                    input.Write(row, 0, row.Length);
                }
            }
            finally
            {
                frameImage.UnlockBits(data);
            }
        }

        public void Close()
        {
            if (encoder == null)
            {
                return;
            }
            input.Close();
            encoder.WaitForExit();
            encoder.Dispose();
            encoder = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
