/*
 * View model for a settings dialog that edits three options: the video save folder, a wizard flag
 * and a resolution flag. The constructor loads them from GlobalConfig.NomalConfig, and the bound
 * properties raise change notifications as the user edits. SaveCmd writes back only the values
 * that differ from the stored ones, while CancelCmd resets the fields from the stored values; both
 * then raise CloseEvent so the view can close. OpenDirCmd opens a file or folder and, when given
 * the parameter "Wizard" while the wizard is active, turns the wizard off for good and shows a
 * tip.
 */
using BraviVel.Model.Common;
using Soft.Controls.Wpf;
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace VideoJoin
{
    public class ConfigOperator : ViewModelBase
    {
        /// <summary>
        /// Raised with null sender and null args once save or cancel has finished.
        /// </summary>
        public event EventHandler CloseEvent;        
        public ConfigOperator()
        {
            _isWizard = true;
            _isResolution = true;
            // The fallback passed here is the Personal folder joined with
            // MethodsCom.Constants.CompanyFilesName.
            if (string.IsNullOrEmpty(_videoPath))
            {
                _videoPath = GlobalConfig.NomalConfig[GlobalConfig.Param.VideoSavePath, (Environment.GetFolderPath(Environment.SpecialFolder.Personal) + MethodsCom.Constants.CompanyFilesName)];
            }
            else
            {
                _videoPath = GlobalConfig.NomalConfig[GlobalConfig.Param.VideoSavePath, false];
            }
            // TryParse sets the flag to false when the stored text is not a boolean, so the true
            // set above does not survive a bad value.
            Boolean.TryParse(GlobalConfig.NomalConfig[GlobalConfig.Param.IsWizard, Boolean.TrueString], out _isWizard);
            Boolean.TryParse(GlobalConfig.NomalConfig[GlobalConfig.Param.IsResolution, Boolean.TrueString], out _isResolution);
        }        

        #region
        private bool _isWizard;
        public bool IsWizard
        {
            get { return _isWizard; }
            set
            {
                _isWizard = value;
                // The notification uses the config key as the property name, so bindings refresh
                // only if that key matches "IsWizard".
                this.NotifyChange(GlobalConfig.Param.IsWizard);
            }
        }

        private bool _isResolution;
        public bool IsResolution
        {
            get { return _isResolution; }
            set
            {
                _isResolution = value;
                this.NotifyChange(GlobalConfig.Param.IsResolution);
            }
        }

        #endregion

        #region 文件路径

        private string _videoPath;
        public string VideoPath
        {
            get { return _videoPath; }
            set
            {
                _videoPath = value;
                this.NotifyChange(GlobalConfig.Param.VideoSavePath);
            }
        }

        private string _videoFilePath;

        /// <summary>
        /// Has no change notification; ExBrowserCmd opens this file directly when it exists,
        /// otherwise the folder in VideoPath.
        /// </summary>
        public string VideoFilePath
        {
            get { return _videoFilePath; }
            set
            {
                _videoFilePath = value;
            }
        }


        private ICommand _setVideoPathCmd;
        public ICommand SetVideoPathCmd //选择目录
        {
            get
            {
                return _setVideoPathCmd ??
                       (_setVideoPathCmd = new DelegateCommand(p => { ExSetVideoPathCmd(); }));
            }
        }

        /// <summary>
        /// Uses the WinForms folder dialog; if the user cancels, VideoPath keeps its value.
        /// </summary>
        private void ExSetVideoPathCmd()
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                VideoPath = dialog.SelectedPath;
            }
        }

        private ICommand _openDirCmd;
        public ICommand OpenDirCmd //open
        {
            get
            {
                return _openDirCmd ??
                    (_openDirCmd = new DelegateCommand(ExBrowserCmd));
            }
        }

        #endregion

        #region cancel cmd
        private ICommand _cancelCmd;
        public ICommand CancelCmd
        {
            get
            {
                return _cancelCmd ??
                       (_cancelCmd = new DelegateCommand(param => { ExCancelCmd(); }));
            }
        }

        /// <summary>
        /// Resets each edited value through its property setter, so the view refreshes, and only
        /// when it differs from the stored one. Boolean.Parse throws FormatException if a stored
        /// flag is not "True" or "False", in which case CloseEvent is not raised.
        /// </summary>
        private void ExCancelCmd()
        {
            if (GlobalConfig.NomalConfig[GlobalConfig.Param.VideoSavePath, false] != _videoPath)
            {
                VideoPath = GlobalConfig.NomalConfig[GlobalConfig.Param.VideoSavePath, false];
            }
            if (Boolean.Parse(GlobalConfig.NomalConfig[GlobalConfig.Param.IsWizard, false]) != _isWizard)
            {
                IsWizard = Boolean.Parse(GlobalConfig.NomalConfig[GlobalConfig.Param.IsWizard, false]);
            }
            if (Boolean.Parse(GlobalConfig.NomalConfig[GlobalConfig.Param.IsResolution, false]) != _isResolution)
            {
                IsResolution = Boolean.Parse(GlobalConfig.NomalConfig[GlobalConfig.Param.IsResolution, false]);
            }
            if (CloseEvent != null)
            {
                CloseEvent(null, null);
            }
        }

        #endregion
        #region save cmd

        private ICommand _saveCmd;
        public ICommand SaveCmd
        {
            get
            {
                return _saveCmd ??
                       (_saveCmd = new DelegateCommand(param => { ExSaveCmd(); }));
            }
        }
        private void ExSaveCmd()
        {
            // Writes the path only when it changed, so an unchanged path leaves the stored entry
            // untouched.
            if (GlobalConfig.NomalConfig[GlobalConfig.Param.VideoSavePath, ""] != _videoPath)
            {
                GlobalConfig.NomalConfig[GlobalConfig.Param.VideoSavePath, false] = _videoPath;
            }

            if (Boolean.Parse(GlobalConfig.NomalConfig[GlobalConfig.Param.IsWizard, false]) != _isWizard)
            {
                GlobalConfig.NomalConfig[GlobalConfig.Param.IsWizard, false] = _isWizard.ToString();
                // Also updates the static Wizard.IsWizard, so the running wizard sees the change
                // without reading the config again.
                Wizard.IsWizard = _isWizard;
            }

            if (Boolean.Parse(GlobalConfig.NomalConfig[GlobalConfig.Param.IsResolution, false]) != _isResolution)
            {
                GlobalConfig.NomalConfig[GlobalConfig.Param.IsResolution, false] = this.IsResolution.ToString();
            }
            if (CloseEvent != null)
            {
                CloseEvent(null, null);
            }
        }

        #endregion

        private void ExBrowserCmd(object obj)
        {
            // For example, if _videoFilePath names a file that has since been deleted, the
            // containing save folder opens instead.
            if (File.Exists(_videoFilePath))
            {
                MethodsCom.OpenFilePath(_videoFilePath);
            }
            else
            {
                MethodsCom.OpenPath(VideoPath);
            }
            // The wizard is turned off only when this command was bound with the "Wizard"
            // parameter and the wizard is still active. It is cleared in the view model, in Wizard
            // and in the stored config, so it stays off after a restart.
            if(Wizard.IsWizard && obj!=null && obj.ToString() == "Wizard")
            {
              
                IsWizard = false;
                Wizard.IsWizard = false;
                GlobalConfig.NomalConfig[GlobalConfig.Param.IsWizard, false] = Boolean.FalseString;

                // Invoke runs the completion step and the message box on the UI thread and blocks
                // until the box is closed.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    Wizard.OpenFile_Completed();
                    CMessageBox.Show(NpLanguage.GetText("ConfigOperator_ConfirmTip"),
                        NpLanguage.GetText("Common_Tip"), CMessageBoxButton.OK, CMessageBoxImage.Information);
                }), new object[0]);
            }
        }
    }
}
