// Stand-in for the vendor's FFmpeg encoder SDK wrapper (FFmpegEncoder), which is not in the repo. Only the members that the
// built code uses are here: its two enums, which FFmpegEncodeParam carries into Soft.VideoBase's transcoder (the output
// kind that picks MovFileWriter, and the rate control that MovFileWriter hands to the MOV encoder), and the port-based file
// encoder that VideoCombine re-encodes each clip with. The encoding is done by Debian's ffmpeg: one child process per open
// file reads the YV12 frames from a pipe and writes MPEG-4 video at the given quantizer and frame rate, its container
// following the file name. No audio. A Windows path (backslashes) is handed to ffmpeg with this system's separators, as
// Mono's IOMAP does for the program's own file calls.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace Soft.SDK
{
    public static class FFmpegEncoder
    {
        /// <summary>The output kinds the transcoder writes through MovFileWriter.</summary>
        public enum FFOutFileType
        {
            ROW,
            FILE
        }

        /// <summary>
        /// Rate control: BitRate takes bits per second, PicQuality a quantizer; the values match VIDSDK.VID_FFEncodeQuality's
        /// and NPVideoTranscode's quality index (0 bit rate, 1 quantizer), which is cast to this type.
        /// </summary>
        public enum FFEncodeQuality
        {
            UnKnown = -1,
            BitRate,
            PicQuality
        }

        private class Port
        {
            public Process Encoder;
            public Stream Input;
            public int Width;
            public int Height;
            public byte[] Frame;
        }

        private static readonly Dictionary<int, Port> ports = new Dictionary<int, Port>();
        private static int nextPort;

        public static bool EncoderSdk_GetPort(ref int nPort)
        {
            lock (ports)
            {
                nPort = nextPort++;
                ports[nPort] = new Port();
            }
            return true;
        }

        public static bool EncoderSdk_FreePort(int nPort)
        {
            EncoderSdk_CloseFile(nPort);
            lock (ports)
            {
                return ports.Remove(nPort);
            }
        }

        private static Port Get(int nPort)
        {
            lock (ports)
            {
                Port port;
                ports.TryGetValue(nPort, out port);
                return port;
            }
        }

        /// <summary>
        /// Opens the output file on the port: frames of width x height at frameRate, MPEG-4 at the given quantizer (1 best).
        /// False when the port is unknown or busy, or ffmpeg does not start.
        /// </summary>
        public static bool EncoderSdk_OpenFile(int nPort, string file, int width, int height, int frameRate, int quantizer)
        {
            Port port = Get(nPort);
            if (port == null || port.Encoder != null || width <= 0 || height <= 0)
                return false;
            ProcessStartInfo start = new ProcessStartInfo("ffmpeg", string.Format(CultureInfo.InvariantCulture,
                "-v error -y -f rawvideo -pix_fmt yuv420p -s {0}x{1} -r {2} -i - -c:v mpeg4 -q:v {3} \"{4}\"",
                width, height, frameRate > 0 ? frameRate : 25, Math.Max(1, Math.Min(31, quantizer)), file.Replace('\\', Path.DirectorySeparatorChar)));
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.CreateNoWindow = true;
            try
            {
                port.Encoder = Process.Start(start);
            }
            catch (Exception)
            {
                return false;
            }
            port.Input = port.Encoder.StandardInput.BaseStream;
            port.Width = width;
            port.Height = height;
            port.Frame = new byte[width * height * 3 / 2];
            return true;
        }

        /// <summary>
        /// Writes one YV12 frame of the opened size (Y, then V, then U: ffmpeg is given Y, U, V). The caller always passes
        /// true for the last argument, whose meaning its callers do not show; it is not used. False when the encoder is gone.
        /// </summary>
        public static bool WriteVideoFrame(int nPort, IntPtr yv12Buffer, int length, bool flag)
        {
            Port port = Get(nPort);
            if (port == null || port.Input == null || yv12Buffer == IntPtr.Zero)
                return false;
            byte[] frame = port.Frame;
            int luma = port.Width * port.Height, chroma = luma / 4;
            if (length < luma + 2 * chroma)
                return false;
            Marshal.Copy(yv12Buffer, frame, 0, luma);
            Marshal.Copy(yv12Buffer + luma + chroma, frame, luma, chroma);
            Marshal.Copy(yv12Buffer + luma, frame, luma + chroma, chroma);
            try
            {
                port.Input.Write(frame, 0, frame.Length);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>Ends the file: ffmpeg gets the end of its input and finishes writing. True when it wrote the file.</summary>
        public static bool EncoderSdk_CloseFile(int nPort)
        {
            Port port = Get(nPort);
            if (port == null || port.Encoder == null)
                return false;
            Process encoder = port.Encoder;
            port.Encoder = null;
            try
            {
                port.Input.Close();
            }
            catch (IOException)
            {
            }
            port.Input = null;
            encoder.WaitForExit();
            bool written = encoder.ExitCode == 0;
            encoder.Dispose();
            return written;
        }
    }
}
