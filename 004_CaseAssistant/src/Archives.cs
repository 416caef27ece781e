/*
 * Keeps the list of local archive entries stored in Archives.xml under GlobalConfig.LocalPath, and
 * the static constructor loads it once into Singleton. Load deserializes the file. If that gives
 * no object, it creates an empty one and saves it. Otherwise it removes entries whose folder or
 * file no longer exists and saves only when something was removed. Save writes Singleton back to
 * the same folder. ArchivesSort ranks pinned (TopShow) entries above unpinned ones, and entries
 * within each group by ModifyTime.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BraviVel.Model.Common;
using Soft.Core;
using Soft.Logging;


namespace CaseAssistant
{
    [Configurable(ConfigFileName)]
    public class Archives
    {
        public const string ConfigFileName = "Archives.xml";

        public static Archives Singleton;
        static Archives()
        {
            // This runs on first use of the type, so Singleton reflects the LocalPath of that
            // moment; Load by itself never reassigns Singleton.
            Singleton = Load();
        }

        private List<LocalArchivesMod> _archivesMods = new List<LocalArchivesMod>();
        public List<LocalArchivesMod> ArchivesMods
        {
            get { return _archivesMods; }
            set { _archivesMods = value; }
        }

        public static Archives Load()
        {
            Archives archives = SerializeCom.XmlDeSerialize(Path.Combine(GlobalConfig.LocalPath, "Archives.xml"), typeof(Archives)) as Archives;
            if (archives == null)
            {
                archives = new Archives();
                ConfigObjectManager.SaveConfig(archives, GlobalConfig.LocalPath);
            }
            else
            {
                // CheckDelItem edits the list in place, so the returned object already lacks stale
                // entries; its result only decides whether the file is rewritten.
                if (CheckDelItem(archives.ArchivesMods))
                {
                    ConfigObjectManager.SaveConfig(archives, GlobalConfig.LocalPath);
                }
            }

            return archives;
        }

        //清除不存在的档案
        private static bool CheckDelItem(List<LocalArchivesMod> archivesMods)
        {
            bool saved = false;
            try
            {
                List<LocalArchivesMod> delList = new List<LocalArchivesMod>();
                foreach (LocalArchivesMod localArchive in archivesMods)
                {
                    // FolderType 0 entries are checked as a directory at FullPath, and type 1 as a
                    // file called Name inside FullPath; entries with any other value are kept
                    // without a check.
                    switch (localArchive.FolderType)
                    {
                        case 0:
                            if (!Directory.Exists(localArchive.FullPath))
                            {
                                delList.Add(localArchive);
                            }
                            break;
                        case 1:
                            if (!File.Exists(Path.Combine(localArchive.FullPath, localArchive.Name)))
                            {
                                delList.Add(localArchive);
                            }
                            break;
                    }
                }

                // Entries are removed in a second pass because removing from a List while a
                // foreach walks it throws.
                foreach (LocalArchivesMod mod in delList)
                {
                    archivesMods.Remove(mod);
                    saved = true;
                }
            }
            catch (Exception e)
            {
                // A failure is only logged. The method then returns false, or true if some entries
                // were already removed before the exception.
                SoftLogger.Logger.Info(e.Message);
            }

            return saved;
        }

        //保存xml文件
        public static void Save()
        {
            ConfigObjectManager.SaveConfig(Singleton, GlobalConfig.LocalPath);
        }
    }

    //档案排序
    public class ArchivesSort : IComparer<LocalArchivesMod>
    {
        /// <summary>
        /// A positive result sorts x after y. A pinned x is greater than an unpinned y, and within
        /// the same group a later ModifyTime is greater, e.g. x modified 3 s after y gives 1.
        /// </summary>
        public int Compare(LocalArchivesMod x, LocalArchivesMod y)
        {
            if (x.TopShow)
            {
                if (y.TopShow)
                {
                    TimeSpan topSpan = x.ModifyTime - y.ModifyTime;
                    if (topSpan.TotalSeconds > 0d)
                    {
                        return 1;
                    }
                    if ((int)topSpan.TotalSeconds == 0)
                    {
                        return 0;
                    }
                    return -1;
                }
                return 1;
            }
            // Reached only when x is unpinned, so a pinned y places x first.
            if (!x.TopShow && y.TopShow)
            {
                return -1;
            }

            // Both entries are unpinned here, so only their modification times decide.
            TimeSpan span = x.ModifyTime - y.ModifyTime;
            if (span.TotalSeconds > 0d)
            {
                return 1;
            }
            if ((int)span.TotalSeconds == 0)
            {
                return 0;
            }
            return -1;
        }
    }

}
