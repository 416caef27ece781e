// Stand-in for the vendor's ffmpeg build ffmpeg_C.exe (<program>\Python27\Scripts\ffmpeg_C.exe), which is not in the repo.
// VideoCombine's Method.CombineAVIFiles runs it as `ffmpeg_C.exe -o "<out>" -i |<file1> |<file2> ... -orderby PTS` to join
// files that share one codec and size into <out>, one after the other. The join is done by Debian's ffmpeg (concat demuxer,
// streams copied, timestamps running on from file to file); the exit code is ffmpeg's. Windows paths (backslashes) are
// handed to ffmpeg with this system's separators, as Mono's IOMAP does for the program's own file calls.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace FFmpegC
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string output = null;
            var inputs = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-o" && i + 1 < args.Length)
                {
                    output = args[++i];
                }
                else if (args[i] == "-i")
                {
                    // The files are given unquoted, each behind a '|': a path with spaces arrives in several arguments.
                    var files = new StringBuilder();
                    while (i + 1 < args.Length && args[i + 1] != "-o" && args[i + 1] != "-orderby")
                        files.Append(args[++i]).Append(' ');
                    inputs.AddRange(files.ToString().Split('|').Select(f => f.Trim()).Where(f => f.Length > 0));
                }
                else if (args[i] == "-orderby")
                {
                    i++;
                }
            }
            if (output == null || inputs.Count == 0)
            {
                Console.Error.WriteLine("usage: ffmpeg_C -o <out> -i |<file1> |<file2> ... [-orderby PTS]");
                return 2;
            }

            string list = Path.Combine(Path.GetTempPath(), "ffmpeg_C-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(list, inputs.Select(f => "file '" + Path.GetFullPath(f.Replace('\\', Path.DirectorySeparatorChar)).Replace("'", "'\\''") + "'"));
            try
            {
                var start = new ProcessStartInfo("ffmpeg", "-v error -y -f concat -safe 0 -i \"" + list + "\" -map 0:v -c copy \"" + output.Replace('\\', Path.DirectorySeparatorChar) + "\"")
                {
                    UseShellExecute = false
                };
                using (Process ffmpeg = Process.Start(start))
                {
                    ffmpeg.WaitForExit();
                    return ffmpeg.ExitCode;
                }
            }
            finally
            {
                File.Delete(list);
            }
        }
    }
}
