/*
 * Manages a WPF list of case folders under GlobalConfig.LocalPath and the files copied into them,
 * each kept as a LocalArchivesMod record in the shared Archives.Singleton.ArchivesMods list.
 * Top-level records have ParentID 0, and file records have FolderType 1 with ParentID set to their
 * case's Id. Each change (create, remove, pin, unpin, add file) edits that list, sorts it with
 * ArchivesSort, reverses it, calls Archives.Save and reassigns the bound lists so the view
 * refreshes. SelectArchives switches the view to one case's files and hides the case-level
 * buttons, while LoadArchives reloads from disk and restores the case-level view.
 */
using Microsoft.Win32;
using BraviVel.Model;
using BraviVel.Model.Common;
using Soft.Controls.Wpf;
using Soft.Language;
using Soft.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace CaseAssistant
{
    public class LocalArchivesOperator : ViewModelBase
    {
        /// <summary>
        /// Backing list for whatever the view currently shows: the top-level cases, or the files of
        /// one case after SelectArchives or AddFile.
        /// </summary>
        private List<LocalArchivesMod> _LstLocalArchives;
        /// <summary>
        /// Backing list for the top-level cases only; it is reassigned together with
        /// LstLocalArchives whenever the case list is rebuilt, and left alone by SelectArchives and
        /// AddFile.
        /// </summary>
        private List<LocalArchivesMod> _LstArchives;
        public LocalArchivesOperator()
        {
            _caseName = "CaseName";
            // Keeps the first three characters as the drive root, e.g. "D:\" from "D:\Cases", so a
            // missing drive is reported instead of loading; a LocalPath shorter than three
            // characters makes Substring throw.
            string text = GlobalConfig.LocalPath.Substring(0, 3);
            if (!Directory.Exists(text))
            {
                CMessageBox.Show(string.Format(NpLanguage.GetText("str_path_error"), text), NpLanguage.GetText("message_title"), CMessageBoxButton.OK, CMessageBoxImage.Information);
            }
            else
            {
                LoadArchives(null);
            }
        }
        public List<LocalArchivesMod> LstLocalArchives
        {
            set
            {
                _LstLocalArchives = value;
                NotifyChange("LstLocalArchives");
            }
            get { return _LstLocalArchives; }
        }

        public List<LocalArchivesMod> LstArchives
        {
            set
            {
                _LstArchives = value;
                NotifyChange("LstArchives");
            }
            get { return _LstArchives; }
        }

        private string _caseName;

        public string CaseName
        {
            set
            {
                _caseName = value;
                NotifyChange("CaseName");
            }
            get { return _caseName; }
        }

        /// <summary>
        /// Path of the case folder most recently created by CheckCaseName; CreateArchives copies it
        /// into the new record's FullPath.
        /// </summary>
        private string _fullName;
        public string FullName
        {
            get { return _fullName; }
            set { _fullName = value; }
        }

        /// <summary>
        /// Proposes a default case name that has no folder yet: the localized "CaseName" text, or
        /// that text with the first free numeric suffix. With subfolders "CaseName" and "CaseName1"
        /// it tries CaseName1 (taken), then CaseName2 (free) and stops.
        /// </summary>
        public void CreateCaseName()
        {
            // When the drive root is missing, CaseName keeps its previous value.
            if (CheckRootDir(GlobalConfig.LocalPath))
            {
                return;
            }
            string temp = NpLanguage.GetText("CaseName");
            CaseName = temp;
            DirectoryInfo Dirinfo = new DirectoryInfo(GlobalConfig.LocalPath + "\\" + CaseName);
            if (Dirinfo.Exists)
            {
                DirectoryInfo direct = new DirectoryInfo(GlobalConfig.LocalPath);
                int count = direct.GetDirectories().Length;

                // The count + 1 bound is enough: the base name is one of the count subfolders, so
                // at most count - 1 of the suffixed candidates can already exist.
                for (int i = 1; i <= count + 1; i++)
                {
                    CaseName = temp + i.ToString();
                    Dirinfo = new DirectoryInfo(GlobalConfig.LocalPath + "\\" + CaseName);
                    if (!Dirinfo.Exists)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true to mean "stop": a missing drive, an empty name, more than 180 characters, a
        /// name ConfigCom.IsBadString rejects, a name of only spaces and dots, or an existing
        /// folder. Each of these shows a message first. Otherwise it creates the case folder and
        /// records its path in FullName, which CreateArchives relies on.
        /// </summary>
        private bool CheckCaseName()
        {
            if (CheckRootDir(GlobalConfig.LocalPath))
                return true;
            if (string.IsNullOrEmpty(CaseName))
            {
                CMessageBox.Show(NpLanguage.GetText("message_CaseNameNotEmpty"), NpLanguage.GetText("message_title"), CMessageBoxButton.OK, CMessageBoxImage.Information);
                return true;
            }
            if (CaseName.Length > 180)
            {
                CMessageBox.Show(NpLanguage.GetText("message_NameLength"), NpLanguage.GetText("message_title"), CMessageBoxButton.OK, CMessageBoxImage.Information);
                return true;
            }
            if (ConfigCom.IsBadString(CaseName))
            {
                CMessageBox.Show(NpLanguage.GetText("message_BadString"), NpLanguage.GetText("message_title"), CMessageBoxButton.OK, CMessageBoxImage.Information);
                return true;
            }
            if (!DirectoryCheck(CaseName))
            {
                CMessageBox.Show(NpLanguage.GetText("message_DirectoryCheck"), NpLanguage.GetText("message_title"), CMessageBoxButton.OK, CMessageBoxImage.Information);
                return true;
            }
            DirectoryInfo dirInfo = new DirectoryInfo(GlobalConfig.LocalPath + "\\" + CaseName);
            if (!dirInfo.Exists)
            {
                dirInfo.Create();
                FullName = dirInfo.FullName;
            }
            else
            {
                // An existing folder is not reused; dirInfo.Exists is true here, so the true
                // result makes CreateArchives give up.
                CMessageBox.Show(NpLanguage.GetText("message_DirectoryExist"), NpLanguage.GetText("message_title"), CMessageBoxButton.OK, CMessageBoxImage.Information);
            }
            return dirInfo.Exists;
        }
        /// <summary>
        /// True when the name has at least one character other than a space or a dot, e.g. " . "
        /// gives false and "a." gives true; an empty name gives false.
        /// </summary>
        private bool DirectoryCheck(string name)
        {
            bool result = false;
            string text = name;
            for (int i = 0; i < text.Length; i++)
            {
                switch (text[i])
                {
                    case ' ':
                    case '.':
                        continue;
                }
                result = true;
                break;
            }
            return result;
        }
        /// <summary>
        /// Returns true, after showing the full path in a message, when the drive root of the given
        /// path does not exist.
        /// </summary>
        private bool CheckRootDir(string temp)
        {
            if (!Directory.Exists(temp.Substring(0, 3)))
            {
                CMessageBox.Show(string.Format(NpLanguage.GetText("str_path_error"), temp), NpLanguage.GetText("message_title"), CMessageBoxButton.OK, CMessageBoxImage.Information);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Validates the name, creates the folder, and adds a top-level record for it. It returns
        /// false without changes when CheckCaseName reports a problem.
        /// </summary>
        public bool CreateArchives(object obj)
        {
            if (CheckCaseName())
            {
                return false;
            }
            var localArchivesMod = new LocalArchivesMod();
            localArchivesMod.Name = _caseName;
            localArchivesMod.ModifyTime = DateTime.Now;
            localArchivesMod.CreateTime = localArchivesMod.ModifyTime;
            localArchivesMod.FullPath = FullName;
            try
            {
                // Max throws on an empty list, so the first case ever created gets Id 1 through
                // the catch.
                localArchivesMod.Id = Archives.Singleton.ArchivesMods.Max((LocalArchivesMod p) => p.Id) + 1;
            }
            catch (Exception)
            {
                localArchivesMod.Id = 1;
            }

            if (Archives.Singleton.ArchivesMods != null)
            {
                Archives.Singleton.ArchivesMods.Add(localArchivesMod);
            }
            // Sorting and then reversing yields descending ArchivesSort order; every write path in
            // this class repeats these two steps before saving so the stored order stays
            // consistent.
            Archives.Singleton.ArchivesMods.Sort(new ArchivesSort());
            Archives.Singleton.ArchivesMods.Reverse();
            Archives.Save();
            // The list is cleared and then rebuilt from the saved records, which raises two change
            // notifications.
            LstLocalArchives = null;
            LstLocalArchives = Archives.Singleton.ArchivesMods.Where((LocalArchivesMod a) => a.ParentID == 0).ToList();
            LstArchives = LstLocalArchives;
            return true;
        }

        private ICommand _RemoveArchivesCmd;
        public ICommand RemoveArchivesCmd
        {
            // Created on first access and reused afterwards; the same pattern is used for every
            // command below.
            get { return _RemoveArchivesCmd ?? (_RemoveArchivesCmd = new DelegateCommand((p) => RemoveArchives(p))); }
        }
        /// <summary>
        /// FolderType 1 is a file inside a case, found at its FullPath (the case folder) and Name.
        /// Any other value is treated as a case folder, which is deleted recursively along with its
        /// file entries.
        /// </summary>
        private void RemoveArchives(object obj)
        {
            // Removes a record and what it stands for on disk, then saves and refreshes whichever
            // list the record was shown in.
            if (obj == null)
            {
                return;
            }
            var localArchivesMod = obj as LocalArchivesMod;
            if (localArchivesMod != null && localArchivesMod.FolderType == 1)
            {
                var localArchivesMod2 = Archives.Singleton.ArchivesMods.Find((LocalArchivesMod p) => p.Id == localArchivesMod.ParentID);
                if (localArchivesMod2 != null)
                {
                    // For a file stored as "C:\Cases\A\scan.jpg" this also removes
                    // "C:\Cases\A\scan.dictionary"; failures are only logged.
                    string text = Path.Combine(localArchivesMod.FullPath, localArchivesMod.Name);
                    try
                    {
                        File.Delete(text);
                        File.Delete(Path.ChangeExtension(text, ".dictionary"));
                    }
                    catch (Exception ex)
                    {
                        SoftLogger.Logger.Info(ex.Message);
                    }
                }
            }
            else
            {
                // The folder is deleted with all contents before the child file records are
                // dropped; if the delete throws, the child records stay in the list.
                try
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(localArchivesMod.FullPath);
                    directoryInfo.Delete(true);
                    Archives.Singleton.ArchivesMods.RemoveAll((LocalArchivesMod p) => p.ParentID == localArchivesMod.Id);
                }
                catch (Exception ex2)
                {
                    SoftLogger.Logger.Info(ex2.Message);
                }
            }

            // Runs whichever branch was taken and even after a logged failure, so the record
            // disappears from the list even if its files remain on disk.
            Archives.Singleton.ArchivesMods.Remove(localArchivesMod);

            Archives.Singleton.ArchivesMods.Sort(new ArchivesSort());
            Archives.Singleton.ArchivesMods.Reverse();
            Archives.Save();
            // Removing a case returns to the top-level list; removing a file stays in the case
            // view by listing the records that share its ParentID.
            if (localArchivesMod != null && localArchivesMod.FolderType == 0)
            {
                LstLocalArchives = null;
                LstLocalArchives = Archives.Singleton.ArchivesMods.Where((LocalArchivesMod a) => a.ParentID == 0).ToList();
                LstArchives = LstLocalArchives;
            }
            else
            {
                LstLocalArchives = Archives.Singleton.ArchivesMods.Where((LocalArchivesMod a) => localArchivesMod != null && a.ParentID == localArchivesMod.ParentID).ToList();
            }
        }

        private ICommand _viewFileOrDirCmd;

        public ICommand ViewFileOrDirCmd
        {
            get { return _viewFileOrDirCmd ?? (_viewFileOrDirCmd = new DelegateCommand((p) => ViewFileOrDir(p))); }
        }
        /// <summary>
        /// A case (FolderType 0) is opened through the shell as a folder, and a file with its
        /// default application, but only when its parent case record is still in the list. Start
        /// failures are only logged.
        /// </summary>
        private void ViewFileOrDir(object obj)
        {
            var localArchivesMod = obj as LocalArchivesMod;
            if (localArchivesMod == null)
            {
                return;
            }
            if (localArchivesMod.FolderType == 0)
            {
                try
                {
                    System.Diagnostics.Process.Start(localArchivesMod.FullPath);
                    return;
                }
                catch (Exception ex)
                {
                    SoftLogger.Logger.Info(ex.Message);
                    return;
                }
            }
            var localArchivesMod2 = Archives.Singleton.ArchivesMods.Find((LocalArchivesMod p) => p.Id == localArchivesMod.ParentID);
            if (localArchivesMod2 != null)
            {
                string fileName = Path.Combine(localArchivesMod.FullPath, localArchivesMod.Name);
                try
                {
                    System.Diagnostics.Process.Start(fileName);
                }
                catch (Exception ex)
                {
                    SoftLogger.Logger.Info(ex.Message);
                }
            }
        }
        private ICommand _TopShowCmd;

        public ICommand TopShowCmd
        {
            get { return _TopShowCmd ?? (_TopShowCmd = new DelegateCommand((p) => TopShow(p))); }
        }

        /// <summary>
        /// Pins a case. An already pinned item returns early, so nothing is re-sorted or saved;
        /// otherwise ModifyTime is updated and the list is re-sorted so ArchivesSort can place it.
        /// </summary>
        private void TopShow(object obj)
        {
            if (obj == null)
            {
                return;
            }
            LocalArchivesMod item = obj as LocalArchivesMod;
            if (item != null && item.TopShow)
            {
                return;
            }
            if (item != null)
            {
                item.TopShow = true;
                item.ModifyTime = DateTime.Now;
            }

            Archives.Singleton.ArchivesMods.Sort(new ArchivesSort());
            Archives.Singleton.ArchivesMods.Reverse();
            Archives.Save();
            LstLocalArchives = null;
            LstLocalArchives = Archives.Singleton.ArchivesMods.Where((LocalArchivesMod a) => a.ParentID == 0).ToList();
            LstArchives = LstLocalArchives;
        }

        private ICommand _NotTopShowCmd;

        public ICommand NotTopShowCmd
        {
            get { return _NotTopShowCmd ?? (_NotTopShowCmd = new DelegateCommand((p) => NotTopShow(p))); }
        }

        /// <summary>
        /// Mirror of TopShow: unpins the item and updates ModifyTime, returning early without
        /// saving when it is not pinned.
        /// </summary>
        private void NotTopShow(object obj)
        {
            if (obj == null)
            {
                return;
            }
            LocalArchivesMod item = obj as LocalArchivesMod;
            if (item != null && !item.TopShow)
            {
                return;
            }
            if (item != null)
            {
                item.TopShow = false;
                item.ModifyTime = DateTime.Now;
            }

            Archives.Singleton.ArchivesMods.Sort(new ArchivesSort());
            Archives.Singleton.ArchivesMods.Reverse();
            Archives.Save();
            LstLocalArchives = null;
            LstLocalArchives = Archives.Singleton.ArchivesMods.Where((LocalArchivesMod a) => a.ParentID == 0).ToList();
            LstArchives = LstLocalArchives;
        }
        private ICommand _LoadArchivesCmd;

        public ICommand LoadArchivesCmd
        {
            get { return _LoadArchivesCmd ?? (_LoadArchivesCmd = new DelegateCommand((p) => LoadArchives(p))); }
        }

        /// <summary>
        /// The five visibility flags switch the toolbar between case-list mode, set by
        /// LoadArchives, and file-list mode, set by SelectArchives.
        /// </summary>
        private Visibility _CreateVis;
        public Visibility CreateVis
        {
            get { return _CreateVis; }
            set
            {
                _CreateVis = value;
                NotifyChange("CreateVis");
            }
        }


        private Visibility _RemoveVis;
        public Visibility RemoveVis
        {
            get { return _RemoveVis; }
            set
            {
                _RemoveVis = value;
                NotifyChange("RemoveVis");
            }
        }
        

        private Visibility _TopShowVis;
        public Visibility TopShowVis
        {
            get { return _TopShowVis; }
            set
            {
                _TopShowVis = value;
                NotifyChange("TopShowVis");
            }
        }

        private Visibility _NotTopShowVis;

        public Visibility NotTopShowVis
        {
            get { return _NotTopShowVis; }
            set
            {
                _NotTopShowVis = value;
                NotifyChange("NotTopShowVis");
            }
        }

        private Visibility _AddFileVis;

        public Visibility AddFileVis
        {
            get { return _AddFileVis; }
            set
            {
                _AddFileVis = value;
                NotifyChange("AddFileVis");
            }
        }
        /// <summary>
        /// Replaces Archives.Singleton with freshly loaded data, so in-memory changes that were not
        /// saved are dropped; the command parameter is ignored.
        /// </summary>
        private void LoadArchives(object obj)
        {
            Archives.Singleton = Archives.Load();
            Archives.Singleton.ArchivesMods.Sort(new ArchivesSort());
            Archives.Singleton.ArchivesMods.Reverse();

            LstLocalArchives = Archives.Singleton.ArchivesMods.Where((LocalArchivesMod a) => a.ParentID == 0).ToList();
            LstArchives = LstLocalArchives;

            // Case-list mode: case commands visible, adding files hidden.
            CreateVis = Visibility.Visible;
            RemoveVis = Visibility.Visible;
            TopShowVis = Visibility.Visible;
            NotTopShowVis = Visibility.Visible;
            AddFileVis = Visibility.Collapsed;
        }
        private ICommand _SelectArchivesCmd;
        public ICommand SelectArchivesCmd
        {
            get { return _SelectArchivesCmd ?? (_SelectArchivesCmd = new DelegateCommand((p) => SelectArchives(p))); }
        }
        /// <summary>
        /// Enters one case: hides the case-level buttons and lists the records whose ParentID is
        /// the chosen case's Id, while LstArchives keeps the top-level list.
        /// </summary>
        private void SelectArchives(object obj)
        {
            if (obj == null)
            {
                return;
            }
            var localArchivesMod = obj as LocalArchivesMod;

            CreateVis = Visibility.Collapsed;
            RemoveVis = Visibility.Collapsed;
            TopShowVis = Visibility.Collapsed;
            NotTopShowVis = Visibility.Collapsed;
            AddFileVis = Visibility.Visible;

            LstLocalArchives = Archives.Singleton.ArchivesMods.Where((LocalArchivesMod a) => a.ParentID == localArchivesMod.Id).ToList();
        }

        private ICommand _AddFileCmd;

        public ICommand AddFileCmd
        {
            get { return _AddFileCmd ?? (_AddFileCmd = new DelegateCommand((p) => AddFile(p))); }
        }
        /// <summary>
        /// The parameter is the case that receives the files. Each chosen file is copied into the
        /// case folder and gets a FolderType 1 record pointing at that case.
        /// </summary>
        private void AddFile(object obj)
        {
            if (obj == null)
            {
                return;
            }
            LocalArchivesMod localArchivesMod = obj as LocalArchivesMod;
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "ALL Files (*.*)|*.*";
            openFileDialog.Multiselect = true;
            // The dialog starts in the folder remembered under "AddCaseFile", falls back to the
            // desktop, and uses an empty string when that folder no longer exists.
            String path = CustomConfig.CustomModle["AddCaseFile", true];
            if (String.IsNullOrEmpty(path))
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            }
            if (!System.IO.Directory.Exists(path))
            {
                path = "";
            }
            openFileDialog.InitialDirectory = path;
            bool? flag = openFileDialog.ShowDialog();
            if (flag.HasValue && flag.Value)
            {
                string[] fileNames = openFileDialog.FileNames;
                // Remembers the folder of the first selected file for the next time the dialog
                // opens.
                CustomConfig.CustomModle["AddCaseFile", false] = Path.GetDirectoryName(fileNames[0]);
                string[] array = fileNames;
                for (int i = 0; i < array.Length; i++)
                {
                    string filePath = array[i];
                    var fileInfo = new FileInfo(filePath);
                    if (fileInfo.Exists)
                    {
                        var archivesMod = new LocalArchivesMod();
                        archivesMod.ModifyTime = DateTime.Now;
                        archivesMod.Name = fileInfo.Name;
                        archivesMod.CreateTime = archivesMod.ModifyTime;
                        archivesMod.FullPath = localArchivesMod.FullPath;
                        archivesMod.FileSize = ConfigCom.FileCountSize(fileInfo.Length);
                        // The Id is recomputed for each file, so files added in one pass get
                        // increasing Ids.
                        archivesMod.Id = Archives.Singleton.ArchivesMods.Max((LocalArchivesMod p) => p.Id) + 1;
                        archivesMod.ParentID = localArchivesMod.Id;
                        archivesMod.FolderType = 1;
                        string text = Path.Combine(localArchivesMod.FullPath, fileInfo.Name);
                        // A file whose name already exists in the case folder is skipped silently,
                        // with neither a copy nor a record.
                        if (!File.Exists(text))
                        {
                            try
                            {
                                File.Copy(fileInfo.FullName, text);
                            }
                            catch (Exception)
                            {
                                // A copy failure shows a message only when the case folder itself
                                // is missing, and the break abandons the remaining files. Files
                                // copied earlier in the loop are already saved.
                                if (!Directory.Exists(Path.GetDirectoryName(text)))
                                {
                                    CMessageBox.Show(string.Format(NpLanguage.GetText("file_not_found"), Path.GetDirectoryName(text)), NpLanguage.GetText("message_title"), CMessageBoxButton.OK, CMessageBoxImage.Information);
                                }
                                break;
                            }
                            // Adding and saving after every copied file keeps the stored records
                            // in step with the files on disk if a later copy fails.
                            Archives.Singleton.ArchivesMods.Add(archivesMod);
                            Archives.Save();
                            LstLocalArchives = Archives.Singleton.ArchivesMods.Where((LocalArchivesMod a) => a.ParentID == localArchivesMod.Id).ToList();
                        } 
                    }
                }
            }

        }
    }
}
