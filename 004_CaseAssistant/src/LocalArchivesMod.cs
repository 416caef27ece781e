/*
 * Holds one archive entry's metadata, where FolderType 0 marks a folder for the icon converter.
 * The plain properties just store values; only Name has side effects. Once both a name and
 * FullPath are set, a new name renames the matching directory under GlobalConfig.LocalPath, stamps
 * ModifyTime and calls Archives.Save. Because the setter acts only when FullPath is already set,
 * assigning Name before FullPath, or through the one-argument constructor, stores it with no disk
 * work.
 */
using System;
using System.IO;
using Soft.Core;
using Soft.Logging;

namespace CaseAssistant
{
    public class LocalArchivesMod
    {
        #region Fields

        private string _Name;
        private int _Id;
        private DateTime _CreateTime;
        private DateTime _ModifyTime;
        private string _FileSize;
        private string _FullPath;
        private bool _TopShow;
        private int _ParentID;

        private int _FolderType;

        #endregion
        public LocalArchivesMod()
        {
        }
        public LocalArchivesMod(string name)
        {
            _Name = name;
        }

        #region Properties
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // Both checks read the state before the change: on a first assignment _Name is
                // still null, so the value is simply stored.
                if (_Name != null && FullPath != null)
                {
                    try
                    {
                        var oldDir = new DirectoryInfo(GlobalConfig.LocalPath + "\\" + _Name);
                        var newDir = new DirectoryInfo(GlobalConfig.LocalPath + "\\" + value);
                        // If a directory with the new name already exists, the set is dropped
                        // entirely: the old name stays, nothing moves and nothing is saved.
                        if (newDir.Exists)
                        {
                            return;
                        }
                        else if (oldDir.Exists)
                        {
                            // Renaming "A" to "B" moves LocalPath\A to LocalPath\B, after which
                            // FullPath takes the moved directory's full path.
                            oldDir.MoveTo(GlobalConfig.LocalPath + "\\" + value);
                            _FullPath = oldDir.FullName;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed move is logged and the name, modify time and list stay as they
                        // were.
                        SoftLogger.Logger.Info(ex.Message);
                        return;
                    }
                    // Also reached when neither directory exists, so the name, modify time and
                    // save still happen without any move.
                    _Name = value;

                    ModifyTime = DateTime.Now;
                    Archives.Save();
                }
                else
                {
                    _Name = value;
                }
            }
        }

        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }

        public DateTime CreateTime
        {
            get
            {
                return _CreateTime;
            }
            set
            {
                _CreateTime = value;
            }
        }

        public DateTime ModifyTime
        {
            get
            {
                return _ModifyTime;
            }
            set
            {
                _ModifyTime = value;
            }
        }

        public string FileSize
        {
            get
            {
                return _FileSize;
            }
            set
            {
                _FileSize = value;
            }
        }

        public string FullPath
        {
            get
            {
                return _FullPath;
            }
            set
            {
                _FullPath = value;
            }
        }

        public bool TopShow
        {
            get
            {
                return _TopShow;
            }
            set
            {
                _TopShow = value;
            }
        }

        public int ParentID
        {
            get
            {
                return _ParentID;
            }
            set
            {
                _ParentID = value;
            }
        }

        public int FolderType
        {
            get
            {
                return _FolderType;
            }
            set
            {
                _FolderType = value;
            }
        }

        #endregion

        public string ToString()
        {
            return Name;
        }
    }
}
