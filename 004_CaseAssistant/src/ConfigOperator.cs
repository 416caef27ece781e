/*
 * View model for a settings window that edits the local data folder. It starts from the
 * "LocalPath" value in GlobalConfig.NomalConfig and lets the user pick another folder or open the
 * current one in Explorer. Save stores a changed path, raises CloseEvent and then runs
 * LocalConfig.LocalArchive.LoadArchivesCmd. Cancel restores the stored value and raises
 * CloseEvent.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;
using BraviVel.Model.Common;
using Soft.Controls.Wpf;

namespace CaseAssistant
{
    public class ConfigOperator : ViewModelBase
    {
        private readonly ConfigManager _configManager;

        public ConfigOperator()
        {
            _configManager = GlobalConfig.NomalConfig;
            InitData();
        }

        private void InitData()
        {
            // The field is still null when the constructor calls this, so the first branch runs
            // and reads LocalPath with the user's Personal folder plus \CaseAssistant as the
            // default.
            if (string.IsNullOrEmpty(_caseAssistantPath))
            {
                _caseAssistantPath = _configManager["LocalPath", Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\CaseAssistant", false];
            }
            else
            {
                _caseAssistantPath = _configManager["LocalPath", false];
            }

            SetPathCmd = new DelegateCommand(delegate
                                                 {
                                                     ExSetPathCmd();
                                                 });

            OpenDirCmd = new DelegateCommand(delegate
                                                 {
                                                     ExBrowserCmd();
                                                 });
        }
        //用于通知关闭窗口
        public event EventHandler CloseEvent;
        private string _caseAssistantPath;
        public string CaseAssistantPath
        {
            get { return _caseAssistantPath; }
            set
            {
                _caseAssistantPath = value;
                NotifyChange("CaseAssistantPath");
            }
        }



        public ICommand SetPathCmd { get; set; }
        public ICommand OpenDirCmd { get; set; }

        private void ExSetPathCmd()
        {
            // If the dialog is cancelled the path is left as it was; setting it through the
            // property raises the change notification for bindings.
            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                CaseAssistantPath = fbd.SelectedPath;
            }
        }

        private void ExBrowserCmd()
        {
            ProcessStartInfo info = new ProcessStartInfo("Explorer.exe");
            // Explorer's /select switch opens the parent folder with this item highlighted, and
            // the quotes keep a path such as C:\My Cases as one argument.
            info.Arguments = "/select,\"" + CaseAssistantPath + "\"";
            info.WindowStyle = ProcessWindowStyle.Normal;
            Process.Start(info);
        }

        private ICommand _cancelCmd;
        public ICommand CancelCmd
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                return _cancelCmd ?? (_cancelCmd = new DelegateCommand(delegate
                {
                    ExCancelCmd();
                }));
            }
        }

        private void ExCancelCmd()
        {
            // An unsaved folder choice is discarded by resetting the bound path to the stored
            // value.
            if (_configManager["LocalPath", false] != _caseAssistantPath)
            {
                CaseAssistantPath = _configManager["LocalPath", false];
            }

            if (CloseEvent != null)
            {
                // Both sender and arguments are null, so handlers must not read them.
                CloseEvent(null, null);
            }
        }

        private ICommand _saveCmd;
        public ICommand SaveCmd
        {
            get
            {
                return _saveCmd ?? (_saveCmd = new DelegateCommand(
                    delegate
                        {
                            ExSaveCmd();
                        }));
            }
        }

        private void ExSaveCmd()
        {
            // The path is written only when it differs from the stored value, read here with an
            // empty default.
            if (_configManager["LocalPath", "", false] != _caseAssistantPath)
            {
                _configManager["LocalPath", false] = _caseAssistantPath;
            }
            if (CloseEvent != null)
            {
                CloseEvent(null, null);
            }

            // The reload runs after the new path has been stored.
            LocalConfig.LocalArchive.LoadArchivesCmd.Execute(null);
        }
    }
}
