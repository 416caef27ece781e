/*
 * View model for the settings window. The constructor loads the output folder, thread-count choice
 * and wizard flag from GlobalConfig.NomalConfig and builds the selectable thread-count list. Edits
 * change only the bound properties: Save writes the changed ones to the config and Cancel reloads
 * them from it, so the config holds the committed copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Input;
using BraviVel.Model.Common; 
using System.Windows.Forms;
using System.Diagnostics; 
using Soft.Controls.Wpf;


namespace NPVideoTranscode
{
    public class ParamConfig : TransCodeBase.ViewModelBase
    {
        /// <summary>
        /// Raw entries of the "setThreadcount" list split on ';'; SelectThreadIndex indexes into
        /// it.
        /// </summary>
        private readonly string[] _setThreadcount;
        private readonly AddConvertTaskOperator _addConvertTaskOper;
        public string ThreadCountKey = "setThreadcount"; 
        
        private string _outDir;

        private bool _isWizard;

        public string OutDir
        {
            get { return _outDir; }
            set
            {
                _outDir = value;
                NotifyChange("OutDir");
            }
        }

        public ParamConfig(AddConvertTaskOperator ato)
        {
            _outDir = "";
            _isWizard = true;
            _selectThreadIndex = 1;
            _freeSpace = "";
            if (ato == null)
            {
                throw new Exception(" ParamConfig init error, ConvertTaskOperator is null");
            }

            _addConvertTaskOper = ato;

            // _outDir was just set to empty, so the first branch is always taken and "outputdir"
            // is read with the Documents folder plus a trailing backslash as its default.
            OutDir = _outDir == string.Empty ? GlobalConfig.NomalConfig["outputdir", Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\"] : GlobalConfig.NomalConfig["outputdir"]; //默认输出路径
            // The stored index is read with its default (1) only when "ThreadCount" is empty;
            // otherwise the bare "thredcountindex" value is parsed, and int.Parse throws if it is
            // not a number.
            SelectThreadIndex = int.Parse(GlobalConfig.NomalConfig["ThreadCount"] == string.Empty ? GlobalConfig.NomalConfig["thredcountindex", "1"] : GlobalConfig.NomalConfig["thredcountindex"]);
            // If the stored text is not a valid bool, TryParse leaves _isWizard false, overriding
            // the true set above.
            bool.TryParse(GlobalConfig.NomalConfig["iswizard", bool.TrueString],out _isWizard);
            string pathd = "";

            // The first three characters are taken as the drive root, e.g. "D:\Videos" gives
            // "D:\". A shorter path leaves pathd empty, which Directory.Exists reports as missing.
            if (OutDir.Length >= 3) 
            {
                pathd = OutDir.Substring(0, 3);
            }
            // A missing root falls back to Documents and is written to the config so the next
            // start agrees.
            if (!Directory.Exists(pathd))
            {
                string defaultpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\";
                OutDir = _outDir = defaultpath;
                GlobalConfig.NomalConfig["outputdir"] = defaultpath;
            }
            // The folder itself may still be absent on an existing drive, so it is created.
            if (!Directory.Exists(OutDir))
            {
                Directory.CreateDirectory(OutDir);
            }
            FreeSpace = CheckFreeSpace(OutDir);

            // When no list is stored, the default list of counts 1;2;4 is stored.
            string str = GlobalConfig.NomalConfig["setThreadcount", "1;2;4"];
            _setThreadcount = str.Split(';');

            // Positions match _setThreadcount, so one selected index means the same entry in both.
            DstThradList = new string[_setThreadcount.Length];
            for (int i = 0; i < _setThreadcount.Length;i++)
            {
               DstThradList[i]=_setThreadcount[i]; 
            }
            _setPathCmd = new DelegateCommand(param => ExSetPathCmd());
            _openDirCmd = new DelegateCommand(param => ExBrowserCmd(param));
        }

        /// <summary>
        /// Maps the selected index to a count. With "1;2;4", index 1 gives 2, while index 5 uses
        /// the last entry, 4, and stores index 2 in the config. An entry that is not a number
        /// yields 1.
        /// </summary>
        public int ThreadExecuteMax()
        {
            int threadcount = 1;
            if (_setThreadcount != null)
            {
                if (_selectThreadIndex < _setThreadcount.Length)
                {
                    if (!int.TryParse(_setThreadcount[_selectThreadIndex], out threadcount)) threadcount = 1;
                }
                else
                {
                    if (!int.TryParse(_setThreadcount[_setThreadcount.Length - 1], out threadcount)) threadcount = 1;
                    //恢复有效值
                    GlobalConfig.NomalConfig["thredcountindex"] = (_setThreadcount.Length - 1).ToString();
                }
            }

            return threadcount;
        }

        /// <summary>
        /// Only values differing from the config are written; a changed wizard flag is also pushed
        /// to Wizard.IsWizard for the running app.
        /// </summary>
        public void Save()
        {
            if (GlobalConfig.NomalConfig != null && GlobalConfig.NomalConfig["outputdir"] != _outDir)
            {
                GlobalConfig.NomalConfig["outputdir"] = _outDir;
            }
            if (GlobalConfig.NomalConfig != null && int.Parse(GlobalConfig.NomalConfig["thredcountindex"]) != _selectThreadIndex)
            {
                GlobalConfig.NomalConfig["thredcountindex"] = _selectThreadIndex.ToString();
            }
            if (GlobalConfig.NomalConfig != null && bool.Parse(GlobalConfig.NomalConfig["iswizard"]) != _isWizard)
            {
                GlobalConfig.NomalConfig["iswizard"] = _isWizard.ToString();
                Wizard.IsWizard = _isWizard;
            }
        }

        /// <summary>
        /// Each value is restored through its property setter, so bindings are notified and the
        /// window shows the committed settings again.
        /// </summary>
        public void Cancel()
        {
            if (GlobalConfig.NomalConfig["outputdir"] != _outDir)
            {
                OutDir = GlobalConfig.NomalConfig["outputdir"];
            }
            if (int.Parse(GlobalConfig.NomalConfig["thredcountindex"]) != _selectThreadIndex)
            {
                SelectThreadIndex = int.Parse(GlobalConfig.NomalConfig["thredcountindex"]);
            }
            if (bool.Parse(GlobalConfig.NomalConfig["iswizard"]) != _isWizard)
            {
                IsWizard = bool.Parse(GlobalConfig.NomalConfig["iswizard"]);
            }
        }

        private readonly ICommand _setPathCmd;
        public ICommand SetPathCmd
        {
            get { return _setPathCmd; }
        }

        private void ExSetPathCmd()
        {
            // The chosen folder goes to both the task operator and this view model, and the free
            // space is computed once and shared by both.
            FolderBrowserDialog fd = new FolderBrowserDialog();
            if (fd.ShowDialog() == DialogResult.OK)
            {
                _addConvertTaskOper.OutFileDir = fd.SelectedPath;
                OutDir = fd.SelectedPath;
                string freeSpace = CheckFreeSpace(OutDir);
                _addConvertTaskOper.FreeSpace = freeSpace;
                FreeSpace = freeSpace;
            }
        }

        private readonly ICommand _openDirCmd;

        public ICommand OpenDirCmd
        {
            get { return _openDirCmd; }
        }


        /// <summary>
        /// Opens Explorer on OutDir. The "first_not_show" parameter also ends the wizard, clearing
        /// the flag here, in Wizard and in the config. It then completes the wizard step and shows
        /// the message on the UI thread through the dispatcher.
        /// </summary>
        private void ExBrowserCmd(object obj)
        {
            ProcessStartInfo info = new ProcessStartInfo("explorer.exe");
            info.Arguments = "/open," + OutDir;
            info.WindowStyle = ProcessWindowStyle.Normal;
            Process.Start(info);

            if (Wizard.IsWizard && obj != null && obj.ToString() == "first_not_show")
            {
                IsWizard = false;
                Wizard.IsWizard = false;
                GlobalConfig.NomalConfig["iswizard"] = bool.FalseString;
                System.Windows.Application.Current.Dispatcher.Invoke(
                  new Action(
                      () =>
                      {
                          Wizard.RunOpenClick_Completed();
                          CMessageBox.Show(TransCodeBase.NpLanguage.GetText("label.opensetoutdir"),
                              MsgTextCom.MsgCaptionStr1, CMessageBoxButton.OK, CMessageBoxImage.Information);
                      }
                      ));
            } 
        }

        private string _freeSpace;

        public string FreeSpace
        {
            get { return _freeSpace; }
            set { _freeSpace = value; NotifyChange("FreeSpace"); }
        }

        public bool IsWizard
        {
            get { return _isWizard; }
            set { _isWizard = value; NotifyChange("IsWizard"); }
        }


        private int _selectThreadIndex;

        public int SelectThreadIndex
        {
            get { return _selectThreadIndex; }
            set
            {
                _selectThreadIndex = value;
                NotifyChange("SelectThreadIndex");
            }
        }


        private IList<string> _dstThradList;
        public IList<string> DstThradList
        {
            get { return _dstThradList; }
            private set { _dstThradList = value; }
        }

        //检测文件夹所在盘符的空闲磁盘空间大小
        private string CheckFreeSpace(string dir)
        {
            // Only the first character, the drive letter, is used. Bytes are divided into
            // gigabytes and rounded to two decimals through text, e.g. 53687091200 bytes gives
            // "50GB" after the label.
            DriveInfo drive = new DriveInfo(dir.Substring(0, 1));
            float free = drive.AvailableFreeSpace / 1024.0f / 1024.0f / 1024.0f;
            free = float.Parse(free.ToString("F2"));
            return TransCodeBase.NpLanguage.GetText("label.hasdiskspace") + free + "GB";
        }
    }
}
