/*
 * Loads a list of file-extension entries from XmlConfig\fileformat.xml under the application base
 * directory and lets a view edit a filtered subset of them. The constructor deserializes the full
 * list, then FilterExtension builds the shown list plus a parallel baseline copy that records each
 * entry's loaded check state. Save copies the edited entries back into the full list by name and
 * calls Register only for entries whose check state differs from the baseline. It then writes the
 * full list back to the same file. ColseAppRegAssoic reapplies every entry to Register without
 * comparing to the baseline, and Cancel reloads check states from the file.
 */
using BraviVel.Model.Common;
using System;
using System.Collections.ObjectModel;
using System.IO;

namespace BraviVel.ViewModel
{
    public class FileAssociateOperator : OperatorControl
    {
        /// <summary>
        /// Load, Save and Cancel all use this one path, so Cancel rereads whatever Save last wrote.
        /// </summary>
        private readonly string fileformatPath;
        public FileAssociateOperator()
        {
            fileformatPath = AppDomain.CurrentDomain.BaseDirectory + "\\XmlConfig\\fileformat.xml";
            _fileFormatCollection = new ObservableCollection<FileFormat>();
            _lastfileFormatCollection = new ObservableCollection<FileFormat>();
            // With no file, the full list stays null and both shown lists stay empty, so Save and
            // ColseAppRegAssoic stop at their null check.
            if (!File.Exists(fileformatPath))
                return;
            var obj = SerializeCom.XmlDeSerialize(fileformatPath, typeof(ObservableCollection<FileFormat>));
            if (obj != null)
            {
                _totalFileFormatCollection = obj as ObservableCollection<FileFormat>;
                // FilterExtension fills _fileFormatCollection in place and returns that same
                // instance.
                FileFormatCollection = FilterExtension();
            }
        }

        private ObservableCollection<FileFormat> _totalFileFormatCollection;
        public ObservableCollection<FileFormat> TotalFileFormatCollection
        {
            get
            {
                return _totalFileFormatCollection;
            }
            set
            {
                _totalFileFormatCollection = value;
            }
        }
        private ObservableCollection<FileFormat> _fileFormatCollection;
        public ObservableCollection<FileFormat> FileFormatCollection
        {
            get
            {
                return _fileFormatCollection;
            }
            set
            {
                _fileFormatCollection = value;
            }
        }
        /// <summary>
        /// Filled in the same loop as _fileFormatCollection, so index i in both lists refers to the
        /// same extension. Save indexes both with one i, so the two lists must keep equal length
        /// and order.
        /// </summary>
        private ObservableCollection<FileFormat> _lastfileFormatCollection;

        public ObservableCollection<FileFormat> LastfileFormatCollection
        {
            get { return _lastfileFormatCollection; }
            set { _lastfileFormatCollection = value; }
        }
        public void Save()
        {
            Register register = new Register();
            string processPath = System.AppDomain.CurrentDomain.BaseDirectory;
            string programmPath = processPath + "SylaLinFramePlayerPro.exe";
            if (_fileFormatCollection == null || _totalFileFormatCollection == null)
                return;
            // Each full-list entry whose name matches a shown entry is replaced by that shown
            // object. If two shown entries share a name, the later one wins. Entries that are not
            // shown keep their state, which FilterExtension set to true.
            for (int i = 0; i < _totalFileFormatCollection.Count; i++)
            {
                foreach (var temp in _fileFormatCollection)
                {
                    if (_totalFileFormatCollection[i].FileFormatName == temp.FileFormatName)
                    {
                        _totalFileFormatCollection[i] = temp;
                    }
                }
            }
            // Only changes since the baseline are applied. For example, ".mp4" loaded false and
            // now true calls RegistryApp(".mp4", base directory + executable name); true to false
            // calls UnRegistryApp. Unchanged entries are skipped. The baseline is not refreshed
            // here, so a later Save on the same instance still compares against the original load.
            for (int i = 0; i < _fileFormatCollection.Count; i++)
            {
                if (_fileFormatCollection[i].IsChecked != _lastfileFormatCollection[i].IsChecked)
                {
                    if (_fileFormatCollection[i].IsChecked)
                    {
                        register.RegistryApp(_fileFormatCollection[i].FileFormatName, programmPath);
                    }
                    else
                    {
                        register.UnRegistryApp(_fileFormatCollection[i].FileFormatName);
                    }
                }
            }
            // Runs after the Register calls and stores the merged full list, including the
            // replaced shown objects.
            SerializeCom.XmlSerialize(fileformatPath, _totalFileFormatCollection);
        }

        public void ColseAppRegAssoic()
        {
            Register register = new Register();
            string processPath = System.AppDomain.CurrentDomain.BaseDirectory;
            string programmPath = processPath + "SylaLinFramePlayerPro.exe";
            if (_fileFormatCollection == null || _totalFileFormatCollection == null)
                return;
            // Unlike Save, there is no baseline comparison: every full-list entry is registered if
            // checked and unregistered otherwise, and nothing is written to the file.
            for (int i = 0; i < _totalFileFormatCollection.Count; i++)
            {
                foreach (var temp in _fileFormatCollection)
                {
                    if (_totalFileFormatCollection[i].FileFormatName == temp.FileFormatName)
                    {
                        _totalFileFormatCollection[i] = temp;
                    }
                }
                if (_totalFileFormatCollection[i].IsChecked)
                {
                    register.RegistryApp(_totalFileFormatCollection[i].FileFormatName, programmPath);
                }
                else
                {
                    register.UnRegistryApp(_totalFileFormatCollection[i].FileFormatName);
                }
            }
        }
        /// <summary>
        /// Only full-list entries whose name equals one of these strings exactly (ordinal,
        /// case-sensitive) are shown. Shown order follows the full list, not this array.
        /// </summary>
        private string[] fileformatnames = { ".dav", ".mp4", ".rm", ".3gp", ".rmvb", ".h264", ".h265" };
        /// <summary>
        /// Builds copies of the listed entries in file order, keeping their saved check state, and a
        /// second copy of each as the baseline that Save compares with.
        /// Every entry in the total list is then marked checked, including ones not shown.
        /// </summary>
        public ObservableCollection<FileFormat> FilterExtension()
        {
            for (int i = 0; i < _totalFileFormatCollection.Count; i++)
            {
                for (int j = 0; j < fileformatnames.Length; j++)
                {
                    if (_totalFileFormatCollection[i].FileFormatName == fileformatnames[j])
                    {
                        FileFormat fileFormat = new FileFormat();
                        fileFormat.FileFormatName = _totalFileFormatCollection[i].FileFormatName;
                        fileFormat.IsChecked = _totalFileFormatCollection[i].IsChecked;
                        _fileFormatCollection.Add(fileFormat);
                        _lastfileFormatCollection.Add(new FileFormat { FileFormatName = fileFormat.FileFormatName, IsChecked = fileFormat.IsChecked });
                    }
                }
                _totalFileFormatCollection[i].IsChecked = true;
            }
            return _fileFormatCollection;
        }
        /// <summary>
        /// Restores each shown entry's check state from the file by name, taking the first match.
        /// Shown entries with no match in the file keep their current state. The baseline and the
        /// full list are left untouched.
        /// </summary>
        public void Cancel()
        {
            var temp = SerializeCom.XmlDeSerialize(fileformatPath, typeof(ObservableCollection<FileFormat>));
            if (temp != null)
            {
                ObservableCollection<FileFormat> fileFormats = temp as ObservableCollection<FileFormat>;
                foreach (var option in _fileFormatCollection)
                {
                    foreach (var tempOption in fileFormats)
                    {
                        if (option.FileFormatName == tempOption.FileFormatName)
                        {
                            option.IsChecked = tempOption.IsChecked;
                            break;
                        }
                    }
                }
            }

        }
    }
}
