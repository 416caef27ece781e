using System;
using System.Linq;
using System.Threading;
using VideoCombine;

namespace JoinHost
{
    /// <summary>
    /// `mono JoinHost.exe &lt;output&gt; &lt;clip&gt;...`: joins the clips as VideoJoin's export command does (IsResulotion on, join
    /// type Tolerate, temporary files deleted) and prints each progress value on a line; exit code 0 once progress reached 100.
    /// Outputs given as `a.mp4|b.mp4` are joined one after the other by the same joiner. Clips given as `clip@start-end`
    /// (frame numbers) are joined through the per-clip overload with those trims, no frame effects and the other clips whole.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var done = new ManualResetEvent(false);
            var combine = new VideoFileCombine();
            VideoFileCombine.IsResulotion = true;
            combine.AddCombinePosEvent(pos =>
            {
                Console.WriteLine(pos);
                if (pos >= 100)
                    done.Set();
            });
            foreach (string output in args[0].Split('|'))
            {
                done.Reset();
                if (args.Skip(1).Any(a => a.Contains('@')))
                    combine.StartConmbine(args.Skip(1).Select(a => a.Split('@')).Select(c => new VideoFile
                    {
                        FullName = c[0],
                        StartPosition = c.Length > 1 ? int.Parse(c[1].Split('-')[0]) : -1,
                        EndPosition = c.Length > 1 ? int.Parse(c[1].Split('-')[1]) : -1
                    }).ToList(), null, output, JoinTypeEnum.Tolerate, true);
                else
                    combine.StartConmbine(args.Skip(1).ToList(), output, JoinTypeEnum.Tolerate, true);
                if (!done.WaitOne(TimeSpan.FromSeconds(120)))
                    Environment.Exit(1);
            }
            Environment.Exit(0);
        }
    }
}
