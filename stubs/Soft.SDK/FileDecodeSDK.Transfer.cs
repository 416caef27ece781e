// Stand-in for the transcoding part (Transfer_*) of the vendor's generic file SDK (FileDecodeSDK), which is not in the repo.
// A transfer runs Debian's ffmpeg from the source file to the target with the container and codec that the TranscoderType
// names; its progress lines give the progress callback and its end the file-end callback. The vendor's own formats
// (SoftMp4's .soft, BSPLAYER's .bsf) are refused. Only the members FileTranscoding.FileTranscoder calls are here. Windows
// paths (backslashes) are handed to ffmpeg with this system's separators, as Mono's IOMAP does for the program's own file calls.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Soft.VideoBase;

namespace Soft.SDK
{
    public static partial class FileDecodeSDK
    {
        public delegate void Transfer_ProgressChangeCallback(int nPort, int nProgress, IntPtr pUser);

        public delegate void Transfer_FileEndCallback(int nPort, IntPtr pUser);

        private class TransferPort
        {
            public Transfer_ProgressChangeCallback Progress;
            public Transfer_FileEndCallback FileEnd;
            public IntPtr ProgressUser, FileEndUser;
            public Process Encoder;
        }

        private static readonly Dictionary<int, TransferPort> transfers = new Dictionary<int, TransferPort>();

        public static bool Transfer_GetPort(ref int nPort)
        {
            lock (ports)
            {
                nPort = nextPort++;
                transfers[nPort] = new TransferPort();
            }
            return true;
        }

        public static bool Transfer_FreePort(int nPort)
        {
            Transfer_Stop(nPort);
            lock (ports)
            {
                return transfers.Remove(nPort);
            }
        }

        private static TransferPort GetTransfer(int nPort)
        {
            lock (ports)
            {
                TransferPort port;
                transfers.TryGetValue(nPort, out port);
                return port;
            }
        }

        public static bool Transfer_SetProgressChangeCallback(int nPort, Transfer_ProgressChangeCallback callback, IntPtr pUser)
        {
            TransferPort port = GetTransfer(nPort);
            if (port == null)
                return false;
            port.Progress = callback;
            port.ProgressUser = pUser;
            return true;
        }

        public static bool Transfer_SetFileEndCallback(int nPort, Transfer_FileEndCallback callback, IntPtr pUser)
        {
            TransferPort port = GetTransfer(nPort);
            if (port == null)
                return false;
            port.FileEnd = callback;
            port.FileEndUser = pUser;
            return true;
        }

        /// <summary>Whether the file can be transcoded: ffprobe finds a video stream in it. The reference file is not used.</summary>
        public static bool Transfer_CheckWithRef(string file, string refFile)
        {
            return Read(file) != null;
        }

        /// <summary>
        /// Starts transcoding frames startFrame to endFrame (-1: from the first, to the last) of the source into the target.
        /// False when the source holds no video, the range starts past its last frame, or the type is one ffmpeg cannot write.
        /// </summary>
        public static bool Transfer_StartWithRef(int nPort, string source, string refFile, string target, TranscoderType type, int startFrame, int endFrame)
        {
            TransferPort port = GetTransfer(nPort);
            Probe info = Read(source);
            if (port == null || info == null || startFrame >= info.Frames)
                return false;
            string output;
            switch (type)
            {
                case TranscoderType.Copy:
                case TranscoderType.XDSO:
                case TranscoderType.OTHER:
                    output = "-c copy";
                    break;
                case TranscoderType.Mpeg2:
                    output = "-c:v mpeg2video";
                    break;
                case TranscoderType.WMV:
                    output = "-c:v wmv2 -f asf";
                    break;
                case TranscoderType.Flv:
                case TranscoderType.KylinFlv:
                    output = "-f flv";
                    break;
                case TranscoderType.MP4:
                case TranscoderType.NPMp4Ver:
                case TranscoderType.Efficeo4MP4:
                    output = "-f mp4";
                    break;
                case TranscoderType.Normal:
                case TranscoderType.FFmpeg:
                    output = "";
                    break;
                default:
                    return false;
            }
            int first = Math.Max(0, startFrame);
            int last = endFrame >= first ? Math.Min(endFrame, info.Frames - 1) : info.Frames - 1;
            string range = string.Format(CultureInfo.InvariantCulture, "-ss {0:0.######} ", first / info.Rate);
            Transfer_Stop(nPort);
            Process encoder = Run("ffmpeg", "-v error -nostdin -nostats -y " + (first > 0 ? range : "") + "-i \"" + source.Replace('\\', Path.DirectorySeparatorChar) + "\" -map 0:v:0 -an -sn "
                + "-frames:v " + (last - first + 1) + " " + output + " -progress pipe:1 \"" + target.Replace('\\', Path.DirectorySeparatorChar) + "\"");
            port.Encoder = encoder;
            Thread thread = new Thread(() => Watch(nPort, port, encoder, last - first + 1));
            thread.IsBackground = true;
            thread.Start();
            return true;
        }

        /// <summary>Reads ffmpeg's progress lines until it ends, then tells the end.</summary>
        private static void Watch(int nPort, TransferPort port, Process encoder, int frames)
        {
            int reported = -1;
            string line;
            while ((line = encoder.StandardOutput.ReadLine()) != null)
            {
                int frame;
                if (!line.StartsWith("frame=") || !int.TryParse(line.Substring(6), out frame))
                    continue;
                int progress = Math.Min(100, frame * 100 / frames);
                if (progress > reported && port.Progress != null)
                    port.Progress(nPort, progress, port.ProgressUser);
                reported = Math.Max(reported, progress);
            }
            encoder.WaitForExit();
            if (port.FileEnd != null)
                port.FileEnd(nPort, port.FileEndUser);
        }

        [DllImport("libc")]
        private static extern int kill(int pid, int sig);

        private const int SIGCONT = 18, SIGSTOP = 19;

        /// <summary>Holds (SIGSTOP) or resumes (SIGCONT) the running ffmpeg.</summary>
        public static bool Transfer_Pause(int nPort, bool bPause)
        {
            TransferPort port = GetTransfer(nPort);
            Process encoder = port == null ? null : port.Encoder;
            if (encoder == null || encoder.HasExited)
                return false;
            return kill(encoder.Id, bPause ? SIGSTOP : SIGCONT) == 0;
        }

        public static bool Transfer_Stop(int nPort)
        {
            TransferPort port = GetTransfer(nPort);
            if (port == null)
                return false;
            Process encoder = port.Encoder;
            if (encoder != null && !encoder.HasExited)
            {
                kill(encoder.Id, SIGCONT);
                Kill(encoder);
            }
            return true;
        }
    }
}
