using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using BraviVel.ViewModel;
using ScreenCaptureLib;
using Xunit;

namespace BraviVel.Tests.Player
{
    /// <summary>
    /// The main program hands files to its tools through a file in the temp folder and starts the tool from its own folder
    /// (the tests' output folder holds the built tools, as BraviVel's does). The joiner and the converter are WPF: Mono starts
    /// them and they stop at their start, so the reading side is run as far as Mono loads it.
    /// </summary>
    public class ToolHandOffTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "bvhand-" + Guid.NewGuid().ToString("N"));

        public ToolHandOffTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        private string File(string name)
        {
            string file = Path.Combine(folder, name);
            System.IO.File.WriteAllBytes(file, new byte[16]);
            return file;
        }

        /// <summary>RecordOperator without its constructor (which reads the play history into WPF-typed Records), its capture list set.</summary>
        private static RecordOperator Record(params PicDetailData[] clips)
        {
            var record = (RecordOperator)FormatterServices.GetUninitializedObject(typeof(RecordOperator));
            var list = new PicListControl(record) { VideoPath = "video.mp4" };
            foreach (var clip in clips) list.ListBoxData.Add(clip);
            record.PicControls = new ObservableCollection<PicListControl> { list };
            return record;
        }

        /// <summary>The tool's hand-off file: its lines, then it is deleted, as the tool's AcceptVideoMessage reads it.</summary>
        private static string[] Take(string name)
        {
            string path = Path.Combine(Path.GetTempPath(), name);
            string[] lines = System.IO.File.ReadLines(path).ToArray();
            System.IO.File.Delete(path);
            return lines;
        }

        [Fact]
        public void TheCheckedClipsReachVideoJoinsImport()
        {
            string a = File("a.mp4"), b = File("b.mp4"), c = File("c.mp4");
            var record = Record(new PicDetailData(null) { IsCutVideo = true, IsCheckItem = true, CutVideoPath = a },
                new PicDetailData(null) { IsCutVideo = true, CutVideoPath = b },
                new PicDetailData(null) { IsCutVideo = true, IsCheckItem = true, CutVideoPath = c });
            System.IO.File.Delete(Path.Combine(Path.GetTempPath(), "VideoJoinClient.txt"));

            // The capture tab's join button: the file is written and VideoJoin.exe started from the program folder.
            record.VideoJoinCmd.Execute(null);

            // VideoJoin's MainWindow.AcceptVideoMessage hands the lines to MainOperator.AddFileToListView, which gives the
            // new files to the import window (GetVideoInfoWnd). Its constructor makes the WPF player model: left out.
            var join = (VideoJoin.MainOperator)FormatterServices.GetUninitializedObject(typeof(VideoJoin.MainOperator));
            join.ListVideoFiles = new ObservableCollection<VideoJoin.VideoFile>();
            List<string> imported = null;
            join.GetVideoInfoWndEvent = (files, e) => imported = (List<string>)files;
            Assert.False(join.AddFileToListView(Take("VideoJoinClient.txt")));
            Assert.Equal(new[] { a, c }, imported);
        }

        [Fact]
        public void AClipReachesTheConvertersList()
        {
            string clip = File("clip.avi");
            System.IO.File.Delete(Path.Combine(Path.GetTempPath(), "defaultMsg.txt"));

            // A clip's convert button: NPVideoTranscode.exe started, the clip in its file (its MainWindow.AcceptVideoMessage
            // gives the lines to AddConvertTaskOperator.AddTaskFileCount, whose rows are WPF).
            Record().VideoConvertCmd.Execute(clip);
            Assert.Equal(new[] { clip }, Take("defaultMsg.txt"));
            // A path that is no file starts nothing.
            Record().VideoConvertCmd.Execute(Path.Combine(folder, "none.avi"));
            Assert.False(System.IO.File.Exists(Path.Combine(Path.GetTempPath(), "defaultMsg.txt")));
        }

        [Fact]
        public void TheRecordButtonStartsTheRecorder()
        {
            // ControlOperator has WPF-typed fields, so Mono does not load it: its command's start is run with the program
            // name that the command's own code names.
            MethodInfo command = typeof(RecordOperator).Assembly.GetType("BraviVel.ViewModel.ControlOperator").GetMethod("ExStartScreenCaptueCmd", BindingFlags.Instance | BindingFlags.NonPublic);
            byte[] il = command.GetMethodBody().GetILAsByteArray();
            string program = Enumerable.Range(0, il.Length - 4).Where(i => il[i] == 0x72)
                .Select(i => { try { return command.Module.ResolveString(BitConverter.ToInt32(il, i + 1)); } catch (ArgumentException) { return ""; } })
                .Single(s => s.EndsWith(".exe"));
            // The recorder makes its saved folder as its window opens.
            string records = Path.Combine(folder, "records");
            ScreenCaptureUtils.SetScreenCaptureFolderPath(ScreenCaptureSoftCategory.bravivel, records);
            Directory.Delete(records);

            using (var recorder = Process.Start(new ProcessStartInfo { FileName = program, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory }))
            {
                try
                {
                    var clock = Stopwatch.StartNew();
                    while (!Directory.Exists(records) && clock.ElapsedMilliseconds < 20000) Thread.Sleep(200);
                    Thread.Sleep(2000);
                    Assert.True(Directory.Exists(records));
                    Assert.False(recorder.HasExited);
                }
                finally
                {
                    if (!recorder.HasExited) recorder.Kill();
                }
            }
        }
    }
}
