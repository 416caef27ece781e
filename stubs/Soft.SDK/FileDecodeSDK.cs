// Stand-in for the vendor's generic file decoding SDK (FileDecodeSDK), which is not in the repo.
// It does the real work through Debian's ffprobe (file parameters and type) and ffmpeg (a child
// process per play or seek that writes raw I420 frames to a pipe); each frame goes to the port's
// frame callback. Only the members that Soft.VideoBase calls are here. No audio is decoded. A Windows path (backslashes)
// is handed to ffmpeg and ffprobe with this system's separators, as Mono's IOMAP does for the program's own file calls.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Soft.SDK
{
    public static partial class FileDecodeSDK
    {
        public enum COLOR_SPACE
        {
            CS_UNKNOWN,
            CS_YV12,
            CS_I420,
            CS_YUY2,
            CS_UYVY,
            CS_NV12,
            CS_RGB24,
            CS_RGB24_BMP,
            CS_RGB24_BMP_FLIP,
            CS_RGB32,
            CS_RGB32_BMP,
            CS_AUDIO,
            CS_OSD1_TIME
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct CS_OSD1_TIME
        {
            public int time_year;
            public int time_month;
            public int time_day;
            public int time_hour;
            public int time_minute;
            public int time_second;
        }

        public delegate void CallBackFrame(int nPort, IntPtr pBuf, int nSize, int nWidth, int nHeight, float fStamp, long nTimeStamp, COLOR_SPACE enColorSpace, IntPtr pUser);

        public delegate void CallBackDecodeRefDoneEventHandler(int nPort, IntPtr pUser);

        public delegate void CallBackFileEnd(int nPort, IntPtr pUser);

        /// <summary>What ffprobe tells about a file's first video stream.</summary>
        private class Probe
        {
            public string Format = "";
            public string Codec = "";
            public int Width;
            public int Height;
            public float Rate;
            public int Frames;
            public double Seconds;
            public DateTime? Created;
        }

        /// <summary>One play session: a decode thread reading one ffmpeg process after another (a seek replaces it).</summary>
        private class Session
        {
            public volatile bool Stopped;
            public Process Decoder;
            public int NextFrame;
            public bool RepeatFirst;
            public readonly AutoResetEvent SeekDone = new AutoResetEvent(false);
        }

        private class Port
        {
            public string File;
            public Probe Info;
            public CallBackFrame Frame;
            public CallBackDecodeRefDoneEventHandler RefDone;
            public CallBackFileEnd FileEnd;
            public IntPtr FrameUser, RefDoneUser, FileEndUser;
            public Session Session;
            public readonly ManualResetEvent Running = new ManualResetEvent(true);
            public readonly object Sync = new object();
        }

        private static readonly Dictionary<int, Port> ports = new Dictionary<int, Port>();
        private static int nextPort;

        /// <summary>
        /// The vendor's registration of the calling product: this stand-in registers nothing (-1); decoding does not depend on it.
        /// </summary>
        public static int Initialize(string customer, uint registerId)
        {
            return -1;
        }

        public static bool GetPort(ref int nPort)
        {
            lock (ports)
            {
                nPort = nextPort++;
                ports[nPort] = new Port();
            }
            return true;
        }

        public static bool ReleasePort(int nPort)
        {
            Close(nPort);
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

        public static void SetFrameCallBackEvent(int nPort, CallBackFrame callback, IntPtr pUser)
        {
            Port port = Get(nPort);
            if (port != null) { port.Frame = callback; port.FrameUser = pUser; }
        }

        public static void SetDecodeRefDoneEvent(int nPort, CallBackDecodeRefDoneEventHandler callback, IntPtr pUser)
        {
            Port port = Get(nPort);
            if (port != null) { port.RefDone = callback; port.RefDoneUser = pUser; }
        }

        public static void SetFileEndCallBackEvent(int nPort, CallBackFileEnd callback, IntPtr pUser)
        {
            Port port = Get(nPort);
            if (port != null) { port.FileEnd = callback; port.FileEndUser = pUser; }
        }

        /// <summary>
        /// Opens a file on the port: 0 when ffprobe finds a video stream in it, else -1 (no port) or 1 (no video).
        /// The reference (index) file is not used: the counts come from the container.
        /// </summary>
        public static int OpenVideoExWithRef(int nPort, string file, int flag, int isOpenAudio, string refFile)
        {
            Port port = Get(nPort);
            if (port == null)
                return -1;
            Close(nPort);
            Probe info = Read(file);
            if (info == null)
                return 1;
            port.File = file;
            port.Info = info;
            return 0;
        }

        public static bool GetDecoderType(int nPort, ref VideoTypeSDK type)
        {
            Port port = Get(nPort);
            if (port == null || port.Info == null)
                return false;
            type = CodecType(port.Info);
            return true;
        }

        /// <summary>Frame count, length in milliseconds and frame rate of the open file.</summary>
        public static bool GetVideoPara(int nPort, ref int frameCount, ref int fileTime, ref float frameRate)
        {
            Port port = Get(nPort);
            if (port == null || port.Info == null)
                return false;
            frameCount = port.Info.Frames;
            fileTime = (int)(port.Info.Seconds * 1000);
            frameRate = port.Info.Rate;
            return true;
        }

        public static bool FDC_GetAudioParam(int nPort, ref int channels, ref int sampleRate, ref int sampleBits)
        {
            channels = 0;
            sampleRate = 0;
            sampleBits = 0;
            return false;
        }

        /// <summary>The type of a file without opening it on a port; VIDEO_TYPE_UNKOWN when it holds no video.</summary>
        public static VideoTypeSDK FDC_GetVideoType(string file)
        {
            Probe info = Read(file);
            if (info == null)
                return VideoTypeSDK.VIDEO_TYPE_UNKOWN;
            if (info.Format.Contains("mp4") || info.Format.Contains("mov"))
                return VideoTypeSDK.VIDEO_TYPE_MP4;
            return CodecType(info);
        }

        /// <summary>Starts decoding from the first frame; the index-done callback comes first.</summary>
        public static bool Play(int nPort)
        {
            Port port = Get(nPort);
            if (port == null || port.Info == null)
                return false;
            lock (port.Sync)
            {
                Halt(port);
                Session session = new Session();
                port.Session = session;
                port.Running.Set();
                Restart(port, session, 0);
                Thread thread = new Thread(() => Decode(nPort, port, session));
                thread.IsBackground = true;
                thread.Start();
            }
            return true;
        }

        public static bool Suspended(int nPort, bool suspend)
        {
            Port port = Get(nPort);
            if (port == null)
                return false;
            if (suspend)
                port.Running.Reset();
            else
                port.Running.Set();
            return true;
        }

        /// <summary>
        /// Moves decoding to frame nPos (KEY_POS and SM_FRAMENUMBER) or to nPos milliseconds (SM_TIME); frames read
        /// before the seek are dropped. KEY_POS lands like a key-frame seek, one frame before the target (frame 0 is
        /// given twice), and that first frame is the one the caller drops.
        /// </summary>
        public static bool Seek(int nPort, SEEK_MODE mode, ref int nPos)
        {
            Port port = Get(nPort);
            if (port == null || port.Info == null)
                return false;
            int frame = mode == SEEK_MODE.SM_TIME ? (int)(nPos * port.Info.Rate / 1000) : nPos;
            frame = Math.Max(0, Math.Min(frame, Math.Max(0, port.Info.Frames - 1)));
            lock (port.Sync)
            {
                Session session = port.Session;
                if (session == null || session.Stopped)
                    return false;
                Restart(port, session, mode == SEEK_MODE.KEY_POS ? Math.Max(0, frame - 1) : frame);
                session.RepeatFirst = mode == SEEK_MODE.KEY_POS && frame == 0;
                session.SeekDone.Set();
            }
            nPos = frame;
            return true;
        }

        public static bool Stop(int nPort)
        {
            Port port = Get(nPort);
            if (port == null)
                return false;
            lock (port.Sync)
            {
                Halt(port);
            }
            return true;
        }

        public static bool Close(int nPort)
        {
            Port port = Get(nPort);
            if (port == null)
                return false;
            Stop(nPort);
            port.File = null;
            port.Info = null;
            return true;
        }

        private static void Halt(Port port)
        {
            Session session = port.Session;
            if (session == null)
                return;
            session.Stopped = true;
            Kill(session.Decoder);
            session.SeekDone.Set();
            port.Running.Set();
            port.Session = null;
        }

        private static void Kill(Process process)
        {
            try
            {
                if (process != null && !process.HasExited)
                    process.Kill();
            }
            catch (InvalidOperationException)
            {
            }
            // Mono: the process ended between HasExited and Kill (a stop right after a seek's restart).
            catch (System.ComponentModel.Win32Exception)
            {
            }
        }

        /// <summary>Replaces the session's ffmpeg process by one that starts at the given frame.</summary>
        private static void Restart(Port port, Session session, int frame)
        {
            Process old = session.Decoder;
            // Half a frame before the wanted one, so rounding never lets the frame before it through.
            double start = Math.Max(0, (frame - 0.5) / port.Info.Rate);
            session.Decoder = Run("ffmpeg", string.Format(CultureInfo.InvariantCulture,
                "-v error -nostdin -ss {0:0.######} -i \"{1}\" -map 0:v:0 -an -sn -vsync passthrough -f rawvideo -pix_fmt yuv420p -",
                start, port.File.Replace('\\', Path.DirectorySeparatorChar)));
            session.NextFrame = frame;
            Kill(old);
        }

        private static void Decode(int nPort, Port port, Session session)
        {
            Probe info = port.Info;
            int w = info.Width, h = info.Height;
            int size = w * h + ((w + 1) / 2) * ((h + 1) / 2) * 2;
            byte[] frame = new byte[size];
            IntPtr buffer = Marshal.AllocHGlobal(size);
            IntPtr osd = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CS_OSD1_TIME)));
            try
            {
                Process ended = null;
                Process repeat = null;
                if (port.RefDone != null)
                    port.RefDone(nPort, port.RefDoneUser);
                while (!session.Stopped)
                {
                    Process decoder = session.Decoder;
                    bool again = repeat == decoder;
                    repeat = null;
                    int number = again ? session.NextFrame - 1 : session.NextFrame;
                    if (!again && !ReadFrame(decoder, frame))
                    {
                        if (session.Stopped)
                            break;
                        if (decoder != session.Decoder)
                            continue;
                        // End of file, told once: the port stays open until a seek or a stop.
                        if (ended != decoder && port.FileEnd != null)
                            port.FileEnd(nPort, port.FileEndUser);
                        ended = decoder;
                        session.SeekDone.WaitOne();
                        continue;
                    }
                    lock (port.Sync)
                    {
                        if (decoder == session.Decoder && !again)
                            session.NextFrame = number + 1;
                    }
                    port.Running.WaitOne();
                    if (session.Stopped)
                        break;
                    // A frame read before a seek is dropped; the first frame of a key-frame seek to 0 is given twice.
                    if (decoder != session.Decoder)
                        continue;
                    if (session.RepeatFirst)
                    {
                        session.RepeatFirst = false;
                        repeat = decoder;
                    }
                    long stamp = (long)(number * 1000 / info.Rate);
                    if (info.Created.HasValue && port.Frame != null)
                    {
                        DateTime t = info.Created.Value.AddMilliseconds(stamp);
                        CS_OSD1_TIME time = new CS_OSD1_TIME { time_year = t.Year, time_month = t.Month, time_day = t.Day, time_hour = t.Hour, time_minute = t.Minute, time_second = t.Second };
                        Marshal.StructureToPtr(time, osd, false);
                        port.Frame(nPort, osd, Marshal.SizeOf(typeof(CS_OSD1_TIME)), 0, 0, stamp / 1000f, stamp, COLOR_SPACE.CS_OSD1_TIME, port.FrameUser);
                    }
                    Marshal.Copy(frame, 0, buffer, size);
                    if (port.Frame != null)
                        port.Frame(nPort, buffer, size, w, h, stamp / 1000f, stamp, COLOR_SPACE.CS_I420, port.FrameUser);
                }
            }
            finally
            {
                Kill(session.Decoder);
                Marshal.FreeHGlobal(buffer);
                Marshal.FreeHGlobal(osd);
            }
        }

        private static bool ReadFrame(Process decoder, byte[] frame)
        {
            try
            {
                Stream stream = decoder.StandardOutput.BaseStream;
                int read = 0;
                while (read < frame.Length)
                {
                    int n = stream.Read(frame, read, frame.Length - read);
                    if (n <= 0)
                        return false;
                    read += n;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static VideoTypeSDK CodecType(Probe info)
        {
            bool mp4 = info.Format.Contains("mp4") || info.Format.Contains("mov");
            switch (info.Codec)
            {
                case "h264":
                    return mp4 ? VideoTypeSDK.H264_MP4 : VideoTypeSDK.H264_Full;
                case "mpeg4":
                    return mp4 ? VideoTypeSDK.MPEG4_MP4 : info.Format == "avi" ? VideoTypeSDK.MPEG4_AVI : VideoTypeSDK.VIDEO_FILE_ENCODE_TYPE0;
                case "wmv3":
                    return VideoTypeSDK.WMV9;
                case "hevc":
                    return mp4 ? VideoTypeSDK.DaHua_H265_MP4 : VideoTypeSDK.DaHua_H265;
                default:
                    return VideoTypeSDK.VIDEO_FILE_ENCODE_TYPE0;
            }
        }

        /// <summary>Asks ffprobe about the file's first video stream; null when there is none.</summary>
        private static Probe Read(string file)
        {
            if (string.IsNullOrEmpty(file) || !System.IO.File.Exists(file))
                return null;
            Process probe = Run("ffprobe", "-v error -select_streams v:0 -show_entries "
                + "stream=codec_name,width,height,r_frame_rate,avg_frame_rate,nb_frames,duration:format=format_name,duration:format_tags=creation_time "
                + "-of default=noprint_wrappers=1 \"" + file.Replace('\\', Path.DirectorySeparatorChar) + "\"");
            string output = probe.StandardOutput.ReadToEnd();
            probe.WaitForExit();
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string line in output.Split('\n'))
            {
                int eq = line.IndexOf('=');
                // The stream's values come before the container's; a stream value ffprobe lacks (N/A) is taken from the container.
                if (eq > 0 && !values.ContainsKey(line.Substring(0, eq)) && line.Substring(eq + 1).Trim() != "N/A")
                    values[line.Substring(0, eq)] = line.Substring(eq + 1).Trim();
            }
            Probe info = new Probe();
            if (probe.ExitCode != 0 || !values.ContainsKey("width")
                || !int.TryParse(values["width"], out info.Width) || !int.TryParse(values["height"], out info.Height) || info.Width <= 0)
                return null;
            info.Codec = values["codec_name"];
            info.Format = values.ContainsKey("format_name") ? values["format_name"] : "";
            info.Rate = Rational(values, "avg_frame_rate");
            if (info.Rate <= 0)
                info.Rate = Rational(values, "r_frame_rate");
            if (info.Rate <= 0)
                info.Rate = 25f;
            double.TryParse(Value(values, "duration"), NumberStyles.Float, CultureInfo.InvariantCulture, out info.Seconds);
            string framesText = Value(values, "nb_frames");
            if (framesText == null || !int.TryParse(framesText, out info.Frames) || info.Frames <= 0)
                info.Frames = (int)Math.Round(info.Seconds * info.Rate);
            if (info.Seconds <= 0)
                info.Seconds = info.Frames / info.Rate;
            DateTime created;
            if (DateTime.TryParse(Value(values, "TAG:creation_time"), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out created))
                info.Created = created;
            return info;
        }

        private static string Value(Dictionary<string, string> values, string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        private static float Rational(Dictionary<string, string> values, string key)
        {
            string text = Value(values, key);
            if (text == null)
                return 0f;
            string[] parts = text.Split('/');
            double num, den = 1;
            if (!double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out num)
                || (parts.Length > 1 && !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out den)) || den == 0)
                return 0f;
            return (float)(num / den);
        }

        private static Process Run(string program, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(program, arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = false;
            start.CreateNoWindow = true;
            return Process.Start(start);
        }
    }
}
