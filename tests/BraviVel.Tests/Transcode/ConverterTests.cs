using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BraviVel.Model.Common;
using NPVideoTranscode;
using Soft.SDK;
using Soft.Utils;
using Soft.VideoBase;
using TransCodeBase;
using Xunit;

namespace BraviVel.Tests.Transcode
{
    /// <summary>
    /// NPVideoTranscode's conversion queue on clips made with ffmpeg. Its view models take their captions from
    /// Soft.Language's LanguageManager, which is WPF and does not load under Mono, so TransCoderManger's and ParamConfig's
    /// constructors cannot run here: the manager is taken without its constructor, with the list and ExecuteMax that it
    /// sets, and the tick method of its DispatcherTimer (which ticks only on a WPF dispatcher) is called every 500 ms as
    /// the timer does. Jobs are queued with AddTaskCoder as AddConvertTaskOperator.ExTaskStartCmd fills them.
    /// </summary>
    public class ConverterTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "bvconvert-" + Guid.NewGuid().ToString("N"));

        private string OutDir => Path.Combine(folder, "out");

        public ConverterTests()
        {
            Directory.CreateDirectory(OutDir);
        }

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        private static string Run(string program, string arguments)
        {
            var start = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, program + " " + arguments);
                return output;
            }
        }

        /// <summary>A 160x120, 25 fps mpeg4 clip of the given length.</summary>
        private string Clip(string name, int seconds)
        {
            string clip = Path.Combine(folder, name + ".avi");
            Run("ffmpeg", "-v error -f lavfi -i testsrc=size=160x120:rate=25:duration=" + seconds + " -c:v mpeg4 -q:v 2 -g 25 \"" + clip + "\"");
            return clip;
        }

        /// <summary>ffprobe's container name and decoded frame count.</summary>
        private static string Probe(string file)
        {
            string text = Run("ffprobe", "-v quiet -count_frames -select_streams v:0 -show_entries format=format_name:stream=nb_read_frames -of default=nw=1 \"" + file + "\"");
            return string.Join(" ", text.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).OrderBy(l => l));
        }

        private static TransCoderManger Manager(int executeMax)
        {
            var manager = (TransCoderManger)FormatterServices.GetUninitializedObject(typeof(TransCoderManger));
            manager.AddCoderTasks = new ObservableCollection<TransCoderAbstract>();
            manager.ExecuteMax = executeMax;
            return manager;
        }

        private static void Tick(TransCoderManger manager)
        {
            typeof(TransCoderManger).GetMethod("TaskTimer_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, new object[] { null, EventArgs.Empty });
        }

        private static int Running(TransCoderManger manager) => manager.AddCoderTasks.Count(t => t.CoderState == TransCoderState.Start);

        /// <summary>As ExTaskStartCmd: OutDir\name_yyyyMMddHHmmss{i}.ext, quality type 1 with quantizer 6, original size.</summary>
        private TransCoderParamType Param(string clip, int i, TranscoderType type, string extension)
        {
            return new TransCoderParamType
            {
                SrcUrl = clip,
                DstUrl = Path.Combine(OutDir, string.Format("{0}_{1}{2}{3}", Path.GetFileNameWithoutExtension(clip), DateTime.Now.ToString("yyyyMMddHHmmss"), i, extension)),
                State = TransCoderState.Wait, CoderType = type, IsSupport = true, EncodeQualityType = 1, BitRateOrQuantificatio = 6
            };
        }

        /// <summary>
        /// Ticks every 500 ms until no job waits or runs; the most jobs seen in state Start after a tick. Runs on a thread
        /// with no synchronization context: the transcoder announces an operation to the caller's context and never ends it.
        /// </summary>
        private static int RunQueue(TransCoderManger manager, int seconds = 60)
        {
            return Task.Run(() =>
            {
                int most = 0;
                var clock = Stopwatch.StartNew();
                do
                {
                    Tick(manager);
                    most = Math.Max(most, Running(manager));
                    Thread.Sleep(500);
                } while (manager.AddCoderTasks.Any(t => t.CoderState == TransCoderState.Wait || t.CoderState == TransCoderState.Start)
                         && clock.Elapsed.TotalSeconds < seconds);
                Tick(manager);
                return most;
            }).Result;
        }

        [Fact]
        public void ThreeClipsAreConvertedTwoAtATimeToMp4AndFlv()
        {
            string a = Clip("a", 2), b = Clip("b", 2), c = Clip("c", 2);
            TransCoderManger manager = Manager(2);
            // Two batches of the add window: two files as mp4 (format 0), then one as flv (format 2).
            manager.AddTaskCoder(Param(a, 0, TranscoderType.Efficeo4MP4, ".mp4"));
            manager.AddTaskCoder(Param(b, 1, TranscoderType.Efficeo4MP4, ".mp4"));
            manager.AddTaskCoder(Param(c, 0, TranscoderType.KylinFlv, ".flv"));
            TransCoderAbstract[] tasks = manager.AddCoderTasks.ToArray();

            // Besides the states, the transcoders that really run are counted all along.
            int mostTranscoding = 0;
            bool done = false;
            var watch = new Thread(() =>
            {
                while (!Volatile.Read(ref done))
                {
                    mostTranscoding = Math.Max(mostTranscoding, tasks.Count(t => t.VideoCoder.IsRunning));
                    Thread.Sleep(20);
                }
            });
            watch.Start();
            int mostStarted = RunQueue(manager);
            Volatile.Write(ref done, true);
            watch.Join();

            Assert.Equal(2, mostStarted);
            Assert.Equal(2, mostTranscoding);
            foreach (TransCoderAbstract task in tasks)
            {
                Assert.Equal(TransCoderState.Complete, task.CoderState);
                Assert.Equal("100%", task.ProgressStr);
            }
            Assert.Equal("format_name=mov,mp4,m4a,3gp,3g2,mj2 nb_read_frames=50", Probe(tasks[0].DstUrl));
            Assert.Equal("format_name=mov,mp4,m4a,3gp,3g2,mj2 nb_read_frames=50", Probe(tasks[1].DstUrl));
            Assert.Equal("format_name=flv nb_read_frames=50", Probe(tasks[2].DstUrl));
        }

        [Fact]
        public void ThreeClipsAreConvertedAsTheUntouchedFormatBoxShows()
        {
            // The add window's format box shows index 0 (Efficeo4MP4) without calling SelectIndexEncodeType's setter, so
            // ExTaskStartCmd hands on the coder type and extension the operator's constructor leaves. The constructor runs
            // here as far as Mono gets: its field initializers, then the file list of AddFileTask (WPF Visibility fields) throws.
            var op = (AddConvertTaskOperator)FormatterServices.GetUninitializedObject(typeof(AddConvertTaskOperator));
            Assert.Throws<TargetInvocationException>(() => typeof(AddConvertTaskOperator).GetConstructor(Type.EmptyTypes).Invoke(op, null));
            var type = (TranscoderType)typeof(AddConvertTaskOperator).GetField("_coderType", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(op);
            var extension = (string)typeof(AddConvertTaskOperator).GetField("_fileExtension", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(op);
            string[] clips = { Clip("a", 2), Clip("b", 2), Clip("c", 2) };
            TransCoderManger manager = Manager(2);
            for (int i = 0; i < clips.Length; i++)
                manager.AddTaskCoder(Param(clips[i], i, type, extension));
            TransCoderAbstract[] tasks = manager.AddCoderTasks.ToArray();
            RunQueue(manager);

            foreach (TransCoderAbstract task in tasks)
            {
                Assert.Equal(TransCoderState.Complete, task.CoderState);
                Assert.Equal("format_name=mov,mp4,m4a,3gp,3g2,mj2 nb_read_frames=50", Probe(task.DstUrl));
            }
        }

        [Fact]
        public void PausedTaskHoldsItsProgressAndContinuesInALeftSlot()
        {
            string[] clips = { Clip("a", 6), Clip("b", 6), Clip("c", 6) };
            TransCoderManger manager = Manager(2);
            for (int i = 0; i < clips.Length; i++)
                manager.AddTaskCoder(Param(clips[i], i, TranscoderType.Efficeo4MP4, ".mp4"));
            TransCoderAbstract[] tasks = manager.AddCoderTasks.ToArray();

            Task.Run(() =>
            {
                Tick(manager);
                Thread.Sleep(500);
                manager.PauseTask(0);
                Assert.Equal(TransCoderState.Pause, tasks[0].CoderState);
                // The freed slot goes to the waiting third clip.
                Tick(manager);
                Assert.Equal(new[] { TransCoderState.Pause, TransCoderState.Start, TransCoderState.Start }, tasks.Select(t => t.CoderState).ToArray());
                Thread.Sleep(200);
                int held = tasks[0].Progress;
                Thread.Sleep(800);
                Tick(manager);
                Assert.Equal(held, tasks[0].Progress);
                Assert.InRange(held, 1, 99);

                // Both slots are taken, so the last running task waits while the first one goes on.
                manager.CountinueTask(0);
                Assert.Equal(new[] { TransCoderState.Start, TransCoderState.Start, TransCoderState.Wait }, tasks.Select(t => t.CoderState).ToArray());
            }).Wait();
            Assert.Equal(2, RunQueue(manager));

            foreach (TransCoderAbstract task in tasks)
            {
                Assert.Equal(TransCoderState.Complete, task.CoderState);
                Assert.Equal("format_name=mov,mp4,m4a,3gp,3g2,mj2 nb_read_frames=150", Probe(task.DstUrl));
            }
        }

        [Fact]
        public void StoppedTaskLeavesTheListAndItsPartialFileIsDeleted()
        {
            TransCoderManger manager = Manager(2);
            manager.AddTaskCoder(Param(Clip("a", 4), 0, TranscoderType.KylinFlv, ".flv"));
            TransCoderAbstract task = manager.AddCoderTasks[0];

            Task.Run(() => Tick(manager)).Wait();
            var clock = Stopwatch.StartNew();
            while (!File.Exists(task.DstUrl) && clock.ElapsedMilliseconds < 10000)
                Thread.Sleep(50);
            Assert.True(File.Exists(task.DstUrl), "no output while converting");

            manager.StopTask(0);
            Assert.Empty(manager.AddCoderTasks);
            while ((File.Exists(task.DstUrl) || task.VideoCoder.IsRunning) && clock.ElapsedMilliseconds < 20000)
                Thread.Sleep(50);
            Assert.False(task.VideoCoder.IsRunning);
            Assert.False(File.Exists(task.DstUrl));
            Assert.Empty(Directory.GetFiles(OutDir));
        }

        [Fact]
        public void RemovingAFinishedTaskKeepsItsOutput()
        {
            TransCoderManger manager = Manager(2);
            manager.AddTaskCoder(Param(Clip("a", 2), 0, TranscoderType.Efficeo4MP4, ".mp4"));
            TransCoderAbstract task = manager.AddCoderTasks[0];
            RunQueue(manager);
            Assert.Equal(TransCoderState.Complete, task.CoderState);

            manager.StopTask(0);
            Assert.Empty(manager.AddCoderTasks);
            // Stop runs on a pool task.
            Thread.Sleep(1000);
            Assert.Equal("format_name=mov,mp4,m4a,3gp,3g2,mj2 nb_read_frames=50", Probe(task.DstUrl));
        }

        [Fact]
        public void ATaskWhoseOutputCannotBeOpenedEndsInError()
        {
            // The output name is taken by a folder, which the encoder cannot open as a file.
            TransCoderManger manager = Manager(2);
            TransCoderParamType param = Param(Clip("a", 1), 0, TranscoderType.Efficeo4MP4, ".mp4");
            Directory.CreateDirectory(param.DstUrl);
            manager.AddTaskCoder(param);
            RunQueue(manager);
            Assert.Equal(TransCoderState.Error, manager.AddCoderTasks[0].CoderState);
        }

        [Fact]
        public void ATaskPausedAndContinuedBeforeItStartedIsConvertedInItsTurn()
        {
            TransCoderManger manager = Manager(1);
            manager.AddTaskCoder(Param(Clip("a", 2), 0, TranscoderType.Efficeo4MP4, ".mp4"));
            manager.AddTaskCoder(Param(Clip("b", 2), 1, TranscoderType.Efficeo4MP4, ".mp4"));
            TransCoderAbstract[] tasks = manager.AddCoderTasks.ToArray();

            Task.Run(() =>
            {
                Tick(manager);
                manager.PauseTask(1);
                manager.CountinueTask(1);
            }).Wait();
            RunQueue(manager, 30);

            foreach (TransCoderAbstract task in tasks)
            {
                Assert.Equal(TransCoderState.Complete, task.CoderState);
                Assert.Equal("format_name=mov,mp4,m4a,3gp,3g2,mj2 nb_read_frames=50", Probe(task.DstUrl));
            }
        }

        [Fact]
        public void AddedFilesAreCheckedWithTheDecoderAndTextOrPicturesAreUnsupported()
        {
            string clip = Clip("a", 1), text = Path.Combine(folder, "list.txt"), picture = Path.Combine(folder, "shot.png");
            File.WriteAllText(text, "not a video\n");
            using (var bitmap = new Bitmap(32, 24))
                bitmap.Save(picture, ImageFormat.Png);

            // The check AddConvertTaskOperator.AddTaskFileCount makes for each file (its AddFileTask rows are WPF).
            Func<string, bool> supported = f => FileDecodeSDK.FDC_GetVideoType(f) != VideoTypeSDK.VT_UNKNOWN && !PicUtil.IsPicture(f);
            Assert.True(supported(clip));
            Assert.Equal(VideoTypeSDK.VT_UNKNOWN, FileDecodeSDK.FDC_GetVideoType(text));
            Assert.False(supported(text));
            Assert.False(supported(picture));
        }

        [Fact]
        public void SettingsAreReadBackFromAFreshConfigNamingTheChangedProperties()
        {
            // config.xml as the settings window's OK leaves it (ParamConfig.Save, which also sets the WPF guide, so it
            // cannot run here), read by a fresh ConfigManager.
            string file = Path.Combine(folder, "config.xml"), chosen = Path.Combine(folder, "chosen");
            File.WriteAllText(file, "outputdir=" + chosen + "\r\nthredcountindex=2\r\niswizard=False\r\nsetThreadcount=1;2;4\r\n", Encoding.Unicode);
            GlobalConfig.NomalConfig = new ConfigManager(file);

            // Cancel on a window with other edits reads the saved values back, and each change notice names its property.
            var settings = (ParamConfig)FormatterServices.GetUninitializedObject(typeof(ParamConfig));
            settings.OutDir = OutDir;
            settings.SelectThreadIndex = 0;
            settings.IsWizard = true;
            var names = new System.Collections.Generic.List<string>();
            settings.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            settings.Cancel();
            Assert.Equal(chosen, settings.OutDir);
            Assert.Equal(2, settings.SelectThreadIndex);
            Assert.False(settings.IsWizard);
            Assert.Equal(new[] { "OutDir", "SelectThreadIndex", "IsWizard" }, names);
        }

        [Fact]
        public void AThreadEntryThatIsNoNumberGivesOneThread()
        {
            var settings = (ParamConfig)FormatterServices.GetUninitializedObject(typeof(ParamConfig));
            typeof(ParamConfig).GetField("_setThreadcount", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, new[] { "setThreadcount" });
            Assert.Equal(1, settings.ThreadExecuteMax());
        }

        [Fact]
        public void SchedulerStartsNoMoreThanExecuteMaxWhenARunningTaskFollowsWaitingOnes()
        {
            string[] clips = { Clip("a", 4), Clip("b", 4), Clip("c", 4) };
            TransCoderManger manager = Manager(2);
            for (int i = 0; i < clips.Length; i++)
                manager.AddTaskCoder(Param(clips[i], i, TranscoderType.Efficeo4MP4, ".mp4"));
            TransCoderAbstract[] tasks = manager.AddCoderTasks.ToArray();

            Task.Run(() =>
            {
                // The last task runs already (as one resumed there does); one slot is left for the two waiting before it.
                Assert.True(tasks[2].Start());
                Tick(manager);
            }).Wait();
            Assert.Equal(new[] { TransCoderState.Start, TransCoderState.Wait, TransCoderState.Start }, tasks.Select(t => t.CoderState).ToArray());
            while (manager.AddCoderTasks.Count > 0)
                manager.StopTask(0);
        }
    }
}
