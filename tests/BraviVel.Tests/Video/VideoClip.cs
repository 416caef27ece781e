using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace BraviVel.Tests.Video
{
    /// <summary>
    /// A 6 s, 25 fps, 160x120 testsrc clip (150 frames, more than a player's frame queue holds) made once with ffmpeg,
    /// and ffmpeg's own decoding of single frames to compare the player's pictures with.
    /// </summary>
    public class VideoClip : IDisposable
    {
        public const int Width = 160, Height = 120, Frames = 150;

        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "bvvideo-" + Guid.NewGuid().ToString("N"));

        public string ClipPath => Path.Combine(Folder, "clip.avi");

        public VideoClip()
        {
            Directory.CreateDirectory(Folder);
            Run("ffmpeg", "-v error -f lavfi -i testsrc=size=160x120:rate=25:duration=6 -c:v mpeg4 -q:v 2 -g 25 \"" + ClipPath + "\"");
        }

        internal static byte[] Run(string program, string arguments)
        {
            var start = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(start))
            using (var output = new MemoryStream())
            {
                process.StandardOutput.BaseStream.CopyTo(output);
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException(program + " failed");
                return output.ToArray();
            }
        }

        /// <summary>Frame n as ffmpeg decodes it, B, G, R bytes row by row.</summary>
        public byte[] Frame(int n)
        {
            return Run("ffmpeg", "-v error -i \"" + ClipPath + "\" -vf \"select=eq(n\\," + n + ")\" -vsync 0 -frames:v 1 -f rawvideo -pix_fmt bgr24 -");
        }

        /// <summary>Which of the frames n-1, n, n+1 the picture is closest to (mean difference over all pixels).</summary>
        public int ClosestFrame(Bitmap picture, int n)
        {
            Assert24(picture);
            int best = -1;
            double bestDiff = double.MaxValue;
            for (int k = Math.Max(0, n - 1); k <= Math.Min(Frames - 1, n + 1); k++)
            {
                double diff = Difference(picture, Frame(k));
                if (diff < bestDiff)
                {
                    bestDiff = diff;
                    best = k;
                }
            }
            return best;
        }

        /// <summary>Mean absolute difference per byte between the picture and a decoded frame.</summary>
        public static double Difference(Bitmap picture, byte[] frame)
        {
            var bits = picture.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            try
            {
                var row = new byte[Width * 3];
                long sum = 0;
                for (int y = 0; y < Height; y++)
                {
                    System.Runtime.InteropServices.Marshal.Copy(bits.Scan0 + y * bits.Stride, row, 0, row.Length);
                    for (int x = 0; x < row.Length; x++)
                        sum += Math.Abs(row[x] - frame[y * Width * 3 + x]);
                }
                return (double)sum / (Width * Height * 3);
            }
            finally
            {
                picture.UnlockBits(bits);
            }
        }

        private static void Assert24(Bitmap picture)
        {
            if (picture == null || picture.Width != Width || picture.Height != Height)
                throw new InvalidOperationException("no picture of the clip's size");
        }

        public void Dispose()
        {
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
