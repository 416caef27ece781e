/*
 * Tests CaseAssistant's local case archive: cases and their files are entries in
 * Archives.Singleton.ArchivesMods, saved to Archives.xml under GlobalConfig's LocalPath and read
 * back by Archives.Load. A reload drops entries whose folder or file is gone, then rewrites the
 * xml. xUnit builds a new instance for each test, so each test gets its own temporary LocalPath
 * and a freshly loaded Singleton. The helpers replay the operators' steps: CreateCase and AddFile
 * add entries, SortAndSave orders and saves them, and NextRun reads what a new load would list.
 * The settings tests run each step in a separate AppDomain, so static configuration starts over as
 * in a new run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using BraviVel.Model.Common;
using CaseAssistant;
using Soft.Utils;
using Xunit;

namespace BraviVel.Tests.Cases
{
    /// <summary>
    /// CaseAssistant's jobs. Its operators (LocalArchivesOperator, SelectCase, ConfigOperator's Save) hold WPF types,
    /// which Mono can't load: each test takes their steps, in their order, on the plain classes they call.
    /// </summary>
    public class CaseArchiveTests : IDisposable
    {
        private readonly string _localPath;

        public CaseArchiveTests()
        {
            // GlobalConfig takes LocalPath's first three characters for its drive ("C:\"); "/./" is a folder here.
            _localPath = "/." + Path.Combine(Path.GetTempPath(), "bvcases-" + Guid.NewGuid().ToString("N"));
            // LocalPath must be set before Archives.Load, which takes it for Archives.xml;
            // replacing Singleton keeps entries from other tests out of the list.
            GlobalConfig.NomalConfig["LocalPath", false] = _localPath;
            Archives.Singleton = Archives.Load();
        }

        public void Dispose()
        {
            // A recursive delete removes the case folders, the picked files and Archives.xml
            // together.
            Directory.Delete(_localPath, true);
        }

        /// <summary>LocalArchivesOperator.CreateArchives once CheckCaseName has made the folder.</summary>
        private static LocalArchivesMod CreateCase(string name)
        {
            DirectoryInfo dir = new DirectoryInfo(Path.Combine(GlobalConfig.LocalPath, name));
            dir.Create();
            var mod = new LocalArchivesMod { Name = name, ModifyTime = DateTime.Now, FullPath = dir.FullName };
            mod.CreateTime = mod.ModifyTime;
            // Ids run on from the highest one, which AddFile also uses, so ids stay unique across
            // cases and files: after cases 1 and 2, a file gets 3. ParentID stays 0, which marks a
            // top-level case (checked at 735).
            mod.Id = Archives.Singleton.ArchivesMods.Count == 0 ? 1 : Archives.Singleton.ArchivesMods.Max(p => p.Id) + 1;
            Archives.Singleton.ArchivesMods.Add(mod);
            // Each new case is sorted into place before it is saved, as CaseAssistant keeps its
            // list.
            SortAndSave();
            return mod;
        }

        /// <summary>LocalArchivesOperator.AddFile for one picked file.</summary>
        private static LocalArchivesMod AddFile(LocalArchivesMod caseMod, string file)
        {
            var info = new FileInfo(file);
            // FullPath of a file entry is its case folder, not the file itself; callers join it
            // with Name. FolderType 1 marks a file, and ParentID ties it to the case. The Max call
            // needs a case already in the list.
            var mod = new LocalArchivesMod { ModifyTime = DateTime.Now, Name = info.Name, FullPath = caseMod.FullPath,
                FileSize = ConfigCom.FileCountSize(info.Length), Id = Archives.Singleton.ArchivesMods.Max(p => p.Id) + 1,
                ParentID = caseMod.Id, FolderType = 1 };
            // File.Copy without overwrite throws if the case folder already holds a file of that
            // name.
            File.Copy(info.FullName, Path.Combine(caseMod.FullPath, info.Name));
            Archives.Singleton.ArchivesMods.Add(mod);
            // Unlike CreateCase, this saves without sorting, so files are listed in the order they
            // were added (746).
            Archives.Save();
            return mod;
        }

        private static void SortAndSave()
        {
            Archives.Singleton.ArchivesMods.Sort(new ArchivesSort());
            // Going by the expectations at 765 to 775, sorting then reversing puts pinned cases
            // first and, among the rest, the newer ModifyTime first.
            Archives.Singleton.ArchivesMods.Reverse();
            Archives.Save();
        }

        /// <summary>What the next run reads (Archives.xml, entries whose folder or file is gone dropped), by parent.</summary>
        private static string[] NextRun(int parentId)
        {
            // This reads the file anew rather than Singleton; parent 0 lists the cases themselves.
            return Archives.Load().ArchivesMods.Where(a => a.ParentID == parentId).Select(a => a.Name).ToArray();
        }

        private string Picked(string name, int size)
        {
            string file = Path.Combine(_localPath, "picked", name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // The file is filled with zeros of the given size; only its length matters, through
            // FileCountSize.
            File.WriteAllBytes(file, new byte[size]);
            return file;
        }

        [Fact]
        public void TwoNewCasesAreKeptInArchivesXmlForTheNextRun()
        {
            CreateCase("盗窃案");
            CreateCase("抢劫案");

            Assert.True(File.Exists(Path.Combine(_localPath, "Archives.xml")));
            List<LocalArchivesMod> cases = Archives.Load().ArchivesMods;
            // Names and ids are compared sorted, since the saved order depends on ArchivesSort.
            Assert.Equal(new[] { "抢劫案", "盗窃案" }, cases.Select(c => c.Name).OrderBy(n => n));
            Assert.Equal(new[] { 1, 2 }, cases.Select(c => c.Id).OrderBy(i => i));
            Assert.All(cases, c => Assert.True(c.FolderType == 0 && c.ParentID == 0 && Directory.Exists(c.FullPath)));
        }

        [Fact]
        public void FilesAddedToACaseAreListedWhileTheyExist()
        {
            LocalArchivesMod theft = CreateCase("盗窃案");
            CreateCase("抢劫案");
            // 1536 bytes is shown as "2 KB" (747).
            AddFile(theft, Picked("门口.mp4", 1536));
            AddFile(theft, Picked("笔录.txt", 10));

            Assert.Equal(new[] { "门口.mp4", "笔录.txt" }, NextRun(theft.Id));
            Assert.Equal("2 KB", Archives.Load().ArchivesMods.Single(a => a.Name == "门口.mp4").FileSize);
            Assert.True(File.Exists(Path.Combine(theft.FullPath, "笔录.txt")));

            // A file deleted outside the program leaves the list at the next load, which rewrites Archives.xml.
            File.Delete(Path.Combine(theft.FullPath, "门口.mp4"));
            Assert.Equal(new[] { "笔录.txt" }, NextRun(theft.Id));
            // The load that dropped the entry also rewrote Archives.xml.
            Assert.DoesNotContain("门口.mp4", File.ReadAllText(Path.Combine(_localPath, "Archives.xml")));
        }

        [Fact]
        public void PinnedCasesComeFirstThenTheNewest()
        {
            DateTime now = DateTime.Now;
            LocalArchivesMod old = CreateCase("旧案"), middle = CreateCase("中案"), recent = CreateCase("新案");
            old.ModifyTime = now.AddHours(-2);
            middle.ModifyTime = now.AddHours(-1);
            recent.ModifyTime = now;
            SortAndSave();
            // Hours apart and unpinned, the cases come newest first.
            Assert.Equal(new[] { "新案", "中案", "旧案" }, NextRun(0));

            // TopShowCmd on the oldest, then on the middle one: pinned ones first, the last pinned on top.
            old.TopShow = true;
            // Pinning is replayed as TopShow plus a ModifyTime later than any other, so the case
            // just pinned sorts first.
            old.ModifyTime = now.AddMinutes(1);
            SortAndSave();
            Assert.Equal(new[] { "旧案", "新案", "中案" }, NextRun(0));
            middle.TopShow = true;
            middle.ModifyTime = now.AddMinutes(2);
            SortAndSave();
            // Both pinned cases come first, the later-pinned (+2 min) before the earlier (+1 min),
            // then the unpinned case.
            Assert.Equal(new[] { "中案", "旧案", "新案" }, NextRun(0));
        }

        [Fact]
        public void ACaptureIsFiledIntoACaseWithItsThumbnail()
        {
            LocalArchivesMod theft = CreateCase("盗窃案");
            string pic = Path.Combine(_localPath, "capture", "抓拍1.png");
            Directory.CreateDirectory(Path.GetDirectoryName(pic));
            using (var image = new Bitmap(320, 240)) image.Save(pic, ImageFormat.Png);
            // A capture is a PNG with a thumbnail beside it: a JPG of the same name.
            using (var thumb = new Bitmap(64, 48)) thumb.Save(Path.ChangeExtension(pic, "jpg"), ImageFormat.Jpeg);

            // SelectCase.btnConfirm_Click with the case chosen
            FileInfo imgInfo = new FileInfo(pic);
            Assert.True(imgInfo.Exists);
            // The case's parent folder plus its name gives the case folder that CreateCase made.
            string picPath = Path.Combine(Path.GetDirectoryName(theft.FullPath), theft.Name);
            string picDest = Path.Combine(picPath, imgInfo.Name);
            // Moving, not copying, empties the capture folder (801).
            File.Move(pic, picDest);
            File.Move(Path.ChangeExtension(pic, "jpg"), Path.Combine(picPath, Path.ChangeExtension(imgInfo.Name, "jpg")));
            // The entry is built as in AddFile, but its FullPath comes from the destination
            // folder.
            Archives.Singleton.ArchivesMods.Add(new LocalArchivesMod { ModifyTime = DateTime.Now, Name = imgInfo.Name,
                FullPath = Path.GetDirectoryName(picDest), FileSize = ConfigCom.FileCountSize(imgInfo.Length),
                Id = Archives.Singleton.ArchivesMods.Max(a => a.Id) + 1, ParentID = theft.Id, FolderType = 1 });
            Archives.Save();

            Assert.Equal(new[] { "抓拍1.png" }, NextRun(theft.Id));
            // The JPG thumbnail moves with the picture, yet only the PNG is an archive entry
            // (799).
            Assert.True(File.Exists(Path.Combine(theft.FullPath, "抓拍1.jpg")));
            Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(pic)));
            // ImageConvert's list thumbnail of the filed picture
            using (Image image = PicUtil.GetImage(picDest))
            using (Image thumb = image.GetThumbnailImage(100, 100, () => true, IntPtr.Zero))
                Assert.Equal(new Size(100, 100), thumb.Size);
        }

        [Fact]
        public void RemovingAFileTakesItsDictionaryAndRemovingACaseItsFolderAndFiles()
        {
            LocalArchivesMod theft = CreateCase("盗窃案"), robbery = CreateCase("抢劫案");
            LocalArchivesMod clip = AddFile(theft, Picked("门口.mp4", 100));
            AddFile(theft, Picked("笔录.txt", 10));
            // The clip's dictionary has the clip's name with a different extension.
            File.WriteAllText(Path.Combine(theft.FullPath, "门口.dictionary"), "marks");

            // RemoveArchivesCmd on the clip
            string text = Path.Combine(clip.FullPath, clip.Name);
            File.Delete(text);
            // ChangeExtension turns 门口.mp4 into 门口.dictionary, so the clip's dictionary goes with
            // it.
            File.Delete(Path.ChangeExtension(text, ".dictionary"));
            Archives.Singleton.ArchivesMods.Remove(clip);
            SortAndSave();
            // Only the other file is left in the case folder, on disk and in the list.
            Assert.Equal(new[] { "笔录.txt" }, Directory.GetFiles(theft.FullPath).Select(Path.GetFileName));
            Assert.Equal(new[] { "笔录.txt" }, NextRun(theft.Id));

            // RemoveArchivesCmd on the case
            new DirectoryInfo(theft.FullPath).Delete(true);
            Archives.Singleton.ArchivesMods.RemoveAll(p => p.ParentID == theft.Id);
            Archives.Singleton.ArchivesMods.Remove(theft);
            SortAndSave();
            Assert.False(Directory.Exists(theft.FullPath));
            Assert.Equal(new[] { robbery.Name }, Archives.Load().ArchivesMods.Select(a => a.Name));
        }

        [Fact]
        public void AnUnreadableArchivesXmlStartsAnEmptyList()
        {
            CreateCase("盗窃案");
            // Truncated XML cannot be read.
            File.WriteAllText(Path.Combine(_localPath, "Archives.xml"), "<Archives><ArchivesMods>");
            Assert.Empty(Archives.Load().ArchivesMods);
            // Load starts an empty list and writes it back as an empty ArchivesMods element.
            Assert.Contains("<ArchivesMods />", File.ReadAllText(Path.Combine(_localPath, "Archives.xml")));
        }

        [Fact]
        public void ACaseNameWithABadCharacterIsRefused()
        {
            // CheckCaseName's character check; an empty name stops at its IsNullOrEmpty before it.
            foreach (string name in new[] { "案/1", "案\\1", "案*1", "案?1", "案<1>", "案|1" })
                Assert.True(ConfigCom.IsBadString(name), name);
            // Spaces, digits and hyphens pass; each refused name above holds one of / \ * ? < > |.
            Assert.False(ConfigCom.IsBadString("2023 盗窃案-1"));
        }

        [Fact]
        public void LocalPathChosenInTheSettingsIsReadInTheNextRun()
        {
            string chosen = Path.Combine(_localPath, "moved");
            // The default is built with a literal backslash, exactly as the first run shows it.
            string personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\CaseAssistant";
            // The first run reports the default it showed and that setting the path raised
            // PropertyChanged for CaseAssistantPath.
            Assert.Equal(personal + "|CaseAssistantPath", InRun(nameof(ChooseInSettings), chosen));
            // This run relies on the previous one having stored the chosen path. ConfigOperator
            // and GlobalConfig both read it back, and the case list is empty while Archives.xml
            // exists in the new folder.
            Assert.Equal(chosen + "|" + chosen + "|True", InRun(nameof(ReadInNextRun), null));
            // A LocalPath whose drive is missing falls back to the default, which is written back.
            Assert.Equal(personal + "|" + personal, InRun(nameof(ReadMissingDrive), @"Q:\cases"));
        }

        private static string InRun(string method, string path)
        {
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory };
            // A new AppDomain with the same base directory shares the assemblies and the config
            // files beside them, but its statics (GlobalConfig, Archives.Singleton) start fresh,
            // as in a new run.
            AppDomain run = AppDomain.CreateDomain("run", null, setup);
            try
            {
                run.SetData("path", path);
                // The method is found by name as a private static; to fit CrossAppDomainDelegate,
                // it must take no parameters and return void. Data goes in as "path" and comes
                // back as "result".
                run.DoCallBack((CrossAppDomainDelegate)Delegate.CreateDelegate(typeof(CrossAppDomainDelegate),
                    typeof(CaseArchiveTests).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static)));
                return (string)run.GetData("result");
            }
            finally { AppDomain.Unload(run); }
        }

        /// <summary>The settings window of a first run: it shows the default, a folder is chosen, Save stores it.</summary>
        private static void ChooseInSettings()
        {
            // With the config file beside the assembly gone, ConfigOperator shows its default, as
            // on a first run.
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "CaseAssistant.xml");
            var oper = new ConfigOperator();
            string shown = oper.CaseAssistantPath, changed = null;
            // The handler keeps the name of the last property changed.
            oper.PropertyChanged += (s, e) => changed = e.PropertyName;
            oper.CaseAssistantPath = (string)AppDomain.CurrentDomain.GetData("path");
            // ExSaveCmd (its reload of the case list goes through LocalArchivesOperator, a WPF type)
            GlobalConfig.NomalConfig["LocalPath", false] = oper.CaseAssistantPath;
            AppDomain.CurrentDomain.SetData("result", shown + "|" + changed);
        }

        private static void ReadInNextRun()
        {
            // Result: the path ConfigOperator shows, then LocalPath, then whether the list is
            // empty while Archives.xml exists under LocalPath.
            AppDomain.CurrentDomain.SetData("result", new ConfigOperator().CaseAssistantPath + "|" + GlobalConfig.LocalPath + "|"
                + (Archives.Singleton.ArchivesMods.Count == 0 && File.Exists(Path.Combine(GlobalConfig.LocalPath, "Archives.xml"))));
        }

        private static void ReadMissingDrive()
        {
            GlobalConfig.NomalConfig["LocalPath", false] = (string)AppDomain.CurrentDomain.GetData("path");
            // The path read back, then the stored value read with the indexer's true argument; 860
            // expects both to be the default.
            AppDomain.CurrentDomain.SetData("result", GlobalConfig.LocalPath + "|" + GlobalConfig.NomalConfig["LocalPath", true]);
        }
    }
}
