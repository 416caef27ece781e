using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using BraviVel.Model.Common;
using BraviVel.Model.Data;
using BraviVel.ViewModel;
using Soft.VideoBase;
using Xunit;

namespace BraviVel.Tests.Player
{
    /// <summary>
    /// The main program's jobs below its WPF screens (Mono loads no class with a WPF-typed field, such as Record,
    /// RecordOperator, CaptureConfigOperator or UpdateAgentOperator): the play history list, the system and hot-key
    /// settings read back in a new run, the settings' saves on OK, a cut through VideoCutOperator, a transcode through
    /// TranscoderOperator and the file details of a clip made with ffmpeg.
    /// </summary>
    public class MainProgramTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "bvmain-" + Guid.NewGuid().ToString("N"));

        public MainProgramTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        private string Clip()
        {
            var clip = Path.Combine(folder, "clip.avi");
            Run("ffmpeg", "-v error -f lavfi -i testsrc=size=160x120:rate=25:duration=2 -c:v mpeg4 -q:v 2 -g 10 \"" + clip + "\"");
            return clip;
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

        /// <summary>ffprobe's width, height and decoded frame count.</summary>
        private static string Probe(string file)
        {
            return Run("ffprobe", "-v quiet -count_frames -select_streams v:0 -show_entries stream=width,height,nb_read_frames -of csv=p=0 \"" + file + "\"").Trim();
        }

        private static void WaitFor(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(60))
                Thread.Sleep(100);
            Assert.True(done(), "timed out");
        }

        /// <summary>
        /// The text of a key in the main program's dictionary (LanguageData/BraviVelLangZH.xaml, copied beside the tests),
        /// null for a key it lacks, as LanguageCom.GetText gives it in Chinese (LanguageManager is WPF).
        /// </summary>
        private static string Text(string key)
        {
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            var dictionary = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LanguageData", "BraviVelLangZH.xaml"));
            return dictionary.Root.Elements().Where(e => (string)e.Attribute(x + "Key") == key).Select(e => e.Value).FirstOrDefault();
        }

        [Fact]
        public void TheStartFormatsTheRecordButtonsTooltip()
        {
            // MainWindow's ControlOperator formats this text in its constructor (LanguageChanged); a missing key is null there,
            // which String.Format refuses, so the window was never made.
            Assert.Equal("按F1开始、F1停止录像", String.Format(Text("按{0}开始、{0}停止录像"), "F1"));
        }

        [Fact]
        public void TheUpdateFormatsItsDownloadCounts()
        {
            // UpdateAgentOperator formats these with the number of files once a server offers an update; a missing key
            // is null there, which String.Format refuses on the download thread.
            Assert.Contains("3", String.Format(Text("update_fileDownloadFomatStr1"), 3));
            Assert.Contains("3", String.Format(Text("update_fileDownloadFomatStr2"), 3));
        }

        [Fact]
        public void PlayHistoryAddsSortsRemovesAndIsReadBack()
        {
            var path = Path.Combine(folder, "Recordlist.xml");
            var assist = new MRecordAssist(path);
            var start = new DateTime(2024, 5, 1, 10, 0, 0);
            // As RecordOperator.AddRecordToList adds a file and PlayRecord stamps its play: b added first, played last.
            string[] names = { "b.mp4", "C.avi", "a.mkv" };
            for (int i = 0; i < names.Length; i++)
            {
                assist.RecordList.Add(new MRecord { FilePath = Path.Combine(folder, names[i]), Name = names[i], AddDateTime = start.AddMinutes(i), BeginDateTime = start.AddHours(2 - i) });
                assist.SaveData();
            }
            Func<IEnumerable<string>> order = () => assist.RecordList.Select(r => r.Name);

            assist.RecordList.Sort(new NameComparer(true));
            Assert.Equal(new[] { "a.mkv", "b.mp4", "C.avi" }, order());
            assist.RecordList.Sort(new NameComparer(false));
            Assert.Equal(new[] { "C.avi", "b.mp4", "a.mkv" }, order());
            assist.RecordList.Sort(new DateTimeComparer(true));
            Assert.Equal(new[] { "b.mp4", "C.avi", "a.mkv" }, order());
            assist.RecordList.Sort(new PlayTimeComparer(false));
            Assert.Equal(new[] { "b.mp4", "C.avi", "a.mkv" }, order());
            Assert.Throws<ArgumentException>(() => new NameComparer(true).Compare(assist.RecordList[0], null));

            // DeletePlayRecord: removed from the list, then saved; the next run reads the saved order.
            assist.RecordList.RemoveAt(1);
            assist.SaveData();
            var next = new MRecordAssist(path);
            Assert.Equal(new[] { "b.mp4", "a.mkv" }, next.RecordList.Select(r => r.Name));
            Assert.Equal(start.AddHours(2), next.RecordList[0].BeginDateTime);

            File.WriteAllText(path, "not xml");
            Assert.Empty(new MRecordAssist(path).RecordList);
        }

        [Fact]
        public void SystemAndHotKeySettingsAreReadBackInANewRun()
        {
            bool? toolBar = null, hardDecoder = null;
            Action<bool> onToolBar = v => toolBar = v, onHard = v => hardDecoder = v;
            ConfigToolBar.ShowToolBarEventHandle += onToolBar;
            ConfigHardDecoder.OpenHardDecoderEventHandle += onHard;
            HotKeys applied = null;
            ConfigPlayHotkey.SetHotKeyEvent = keys => applied = keys;
            try
            {
                var sys = new SysConfig { AutoRenderEnabled = true, IsHardDecoder = false, IsShowToolBar = true, IsMinPause = true };
                sys.Save();
                Assert.True(toolBar);
                Assert.False(hardDecoder);

                var hotKeys = new PlayHotKeyConfig();
                hotKeys.Config.CaptureImageKey = "Control+X";
                hotKeys.Config.Playkey = "Shift+Space";
                Assert.True(hotKeys.Save());
                Assert.Equal(Keys.Control | Keys.X, applied.CaptureImageKey);

                // A new run: the settings file is read again, as GlobalConfig's first use does.
                GlobalConfig.NomalConfig = new ConfigManager(GlobalConfig.NomalConfig.Filename);
                var read = new SysConfig();
                Assert.True(read.AutoRenderEnabled);
                Assert.False(read.IsHardDecoder);
                Assert.True(read.IsShowToolBar);
                Assert.True(read.IsMinPause);
                applied = null;
                var readKeys = new PlayHotKeyConfig();
                Assert.Equal("Control+X", readKeys.Config.CaptureImageKey);
                Assert.Equal(Keys.Control | Keys.X, applied.CaptureImageKey);

                // A key given twice is refused before anything is written: Save shows its message box, which is WPF
                // and cannot open under Mono, so the refusal ends there; the stored keys stay as they were.
                readKeys.Config.QuickKey = readKeys.Config.CaptureImageKey;
                Assert.ThrowsAny<Exception>(() => readKeys.Save());
                Assert.Equal(Keys.Up.ToString(), new PlayHotKeyConfig().Config.QuickKey);
                readKeys.LoadConfig(true);
            }
            finally
            {
                ConfigToolBar.ShowToolBarEventHandle -= onToolBar;
                ConfigHardDecoder.OpenHardDecoderEventHandle -= onHard;
                ConfigPlayHotkey.SetHotKeyEvent = null;
            }
        }

        [Fact]
        public void SettingsOkSavesWithTheShippedFileFormats()
        {
            // The settings dialog's OK (ConfigOperator.ExOKCmd) names the WPF-typed capture tab, so Mono cannot compile it:
            // the saves that follow its library and capture tabs, in its order. The association tab reads
            // XmlConfig/fileformat.xml beside the program.
            string[] formats = { ".dav", ".mp4", ".rm", ".3gp", ".rmvb", ".h264", ".h265" };
            var associate = new FileAssociateOperator();
            Assert.Equal(formats, associate.FileFormatCollection.Select(f => f.FileFormatName));
            bool pause = !new SysConfig().IsMinPause;
            associate.Save();
            Assert.True(new PlayHotKeyConfig().Save());
            new SysConfig { IsMinPause = pause }.Save();

            // A new run reads the system settings saved after the association tab, and the format list.
            GlobalConfig.NomalConfig = new ConfigManager(GlobalConfig.NomalConfig.Filename);
            Assert.Equal(pause, new SysConfig().IsMinPause);
            Assert.Equal(formats, new FileAssociateOperator().FileFormatCollection.Select(f => f.FileFormatName));
        }

        [Fact]
        public void SettingsOkWithoutTheFileFormatsFileAssociatesNothing()
        {
            // A program folder without XmlConfig/fileformat.xml leaves the association tab's full list unread (null).
            var associate = new FileAssociateOperator { TotalFileFormatCollection = null };
            associate.Save();
            associate.ColseAppRegAssoic();
        }

        [Fact]
        public void CutsAClipThroughVideoCutOperator()
        {
            // A file of no vendor type is cut by bytes (its head, then the range's share of the file): a noisy MPEG
            // transport stream of 100 frames, several MB, stays playable so.
            var clip = Path.Combine(folder, "clip.ts");
            Run("ffmpeg", "-v error -f lavfi -i testsrc=size=320x240:rate=25:duration=4 -vf noise=alls=30:allf=t -c:v mpeg2video -q:v 3 -g 12 -f mpegts \"" + clip + "\"");
            var target = Path.Combine(folder, "cut.ts");
            // As the main window's cut button sets it up; the dialog (IControlBase) is only closed by its close command.
            var cut = new VideoCutOperator(null) { SourceUrl = clip, TargetUrl = target, StartPosition = 25, EndPosition = 75, TotalFrame = 100, CutVideo = CutVideoAbstract.Create(clip) };
            Assert.True(cut.Start());
            WaitFor(() => cut.ButtonText == "完成");
            Assert.Equal(100, cut.Percent);
            string[] probe = Probe(target).Split('\n')[0].Split(',');
            Assert.Equal("320", probe[0]);
            Assert.InRange(int.Parse(probe[2]), 45, 60);
        }

        [Fact]
        public void TranscodesAClipThroughTranscoderOperator()
        {
            var clip = Clip();
            VideoBaseConfig.RefFilePath = folder;
            // Its constructor subscribes to the WPF language library (not loadable under Mono) and, in LanguageChanged, takes
            // the button texts from the dictionary and the size list from Config/Transcodeini beside the program (both
            // shipped); the rest is as the main window's transcode button sets it up, the first size chosen.
            var transcoder = (TranscoderOperator)FormatterServices.GetUninitializedObject(typeof(TranscoderOperator));
            Action<string, object> set = (name, value) => typeof(TranscoderOperator).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(transcoder, value);
            set("_saveStr", Text(SetTrunCodeItem.Save));
            set("_completeStr", Text(SetTrunCodeItem.Complete));
            transcoder.ButtonText = Text(SetTrunCodeItem.Save);
            // (The test host's base folder has no trailing separator, so GlobalConfig's own path misses Config/.)
            GlobalConfig.Transcodeini = new ConfigManager(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Transcodeini"));
            set("_setResolution", GlobalConfig.Transcodeini[GlobalConfig.ResolutionSet, GlobalConfig.ResolutionStr, false].Split(';'));
            transcoder.SelectIndexResolution = 1;
            transcoder.SourceUrl = clip;
            transcoder.TargetUrl = Path.Combine(folder, "converted");
            transcoder.ConvertType = OperaterType.Avi;
            // Started on a thread with no synchronization context: VideoTranscoder announces an operation to the caller's
            // context and never ends it, which would hold xunit's test context open.
            Assert.True(System.Threading.Tasks.Task.Run(() => transcoder.Start()).Result);
            // Once done the button reads Complete: its next click closes the dialog and adds the clip to the clip tab's list
            // (AddCutVideoToList, through the WPF-typed MainOperator).
            WaitFor(() => transcoder.ButtonText == Text(SetTrunCodeItem.Complete));
            var target = Path.Combine(folder, "converted.avi");
            Assert.Equal("480,320,50", Probe(target));
            // The clip's preview for the capture list: the first frame, named by the MD5 of the source path.
            Assert.True(File.Exists(Path.Combine(folder, SecureMd5.StringToMd5(clip) + ".jpg")));
        }

        [Fact]
        public void ShowsTheFileDetailsOfAClip()
        {
            var clip = Clip();
            var details = new FileDetailsOperator(clip);
            Assert.Equal("clip.avi", details.FileName);
            Assert.Equal(ConfigCom.FileCountSize(new FileInfo(clip).Length), details.FileSize);
            Assert.Null(new FileDetailsOperator(Path.Combine(folder, "none.avi")).FileSize);

            // VideoParameterCapture's answer to the capture (its detection thread first reads two WPF language texts).
            var capture = new VideoParameterCapture(details);
            var info = new FileDetailCapture().GetFileDetailBlock(clip);
            typeof(VideoParameterCapture).GetMethod("FileDetailBack", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(capture, new object[] { info });
            Assert.Equal("160 × 120", details.Resolution);
            Assert.Equal("00:00:02", details.TotalTime);
            Assert.Equal(50, details.TotalFrame);
        }
    }
}
