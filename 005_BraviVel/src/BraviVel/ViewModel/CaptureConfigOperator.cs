/*
 * Holds the capture and video-cut settings for a WPF settings view and exposes them as properties
 * that raise change notifications, plus commands for choosing and opening folders. The constructor
 * fills the fields from GlobalConfig.NomalConfig through InitData, falling back to a default
 * wherever the stored text is empty. The view edits the properties. Save then writes back only the
 * values that differ from what is stored, while Cancel reloads the stored values, mostly through
 * the setters, so bound controls refresh. Folder commands either show a folder picker or create a
 * missing folder and open it in the shell.
 */
using BraviVel.Model.Common;
using BraviVel.Model.Data;
using Soft.Controls.Wpf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace BraviVel.ViewModel
{
    public class CaptureConfigOperator : ViewModelBase
    {
        public CaptureConfigOperator()
        {
            // IsModifyFileName starts true and is never read from or written to settings here. The
            // capture count and preview flag set next are overwritten by InitData right after.
            _isModifyFileName = true;
            _captureNum = 5;
            _isShowPrew = true;
            InitData();
            // Each DelegateCommand passes the view's command parameter to the matching Ex method
            // below. OpenDirCmd is the exception: it is built lazily the first time it is read.
            _pictureMarkCmd = new DelegateCommand(ExectuPicTureMarkCmd);
            _setPathCmd = new DelegateCommand(ExSetPathCmd);
            _setVideoPathCmd = new DelegateCommand(ExSetVideoPathCmd);
            _openVideoDirCmd = new DelegateCommand(ExOpenVideoDirCmd);
        }

        /// <summary>
        /// Reads every persisted setting into its field. It parses strings, so a stored value that
        /// is not a valid bool or int throws out of the constructor.
        /// </summary>
        private void InitData()
        {
            //CapturePath
            _isBrowserEnable = false;
            // Each setting follows the same pattern: read the stored text, and if it is empty,
            // read again with the indexer form that takes a default. For example, an empty preview
            // entry yields SettingsConfig.ValIsShowPrew, which bool.Parse accepts only as "True"
            // or "False" in any letter case.
            _isShowPrew = bool.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyIsShowPrew, false] == string.Empty ? GlobalConfig.NomalConfig[SettingsConfig.KeyIsShowPrew, SettingsConfig.ValIsShowPrew, false] : GlobalConfig.NomalConfig[SettingsConfig.KeyIsShowPrew, false]);
            _isSingleFrame = bool.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyIsSingleFrame, false] == string.Empty ? GlobalConfig.NomalConfig[SettingsConfig.KeyIsSingleFrame, SettingsConfig.ValIsSingleFrame, false] : GlobalConfig.NomalConfig[SettingsConfig.KeyIsSingleFrame, false]);
            // The visibility is written straight to the field, so it matches the single-frame flag
            // without going through the IsSingleFrame setter.
            _multlFrameVis = _isSingleFrame ? Visibility.Collapsed : Visibility.Visible;
            _waitTime = int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyWaitTime, false] == string.Empty ? GlobalConfig.NomalConfig[SettingsConfig.KeyWaitTime, SettingsConfig.ValWaitTimeDefault, false] : GlobalConfig.NomalConfig[SettingsConfig.KeyWaitTime, false]);
            _jumpFrame = int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyJumpFrame, false] == string.Empty ? GlobalConfig.NomalConfig[SettingsConfig.KeyJumpFrame, "1", false] : GlobalConfig.NomalConfig[SettingsConfig.KeyJumpFrame, false]);
            // Written to the field directly, so the stored number is taken as is, without the
            // 2..999 clamp that the MaxCaptureNumber setter applies.
            _maxCaptureNumber = int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyMaxCaptureNumber, false] == string.Empty ? GlobalConfig.NomalConfig[SettingsConfig.KeyMaxCaptureNumber, SettingsConfig.ValMaxCaptureNumber, false] : GlobalConfig.NomalConfig[SettingsConfig.KeyMaxCaptureNumber, false]);
            _capturePath = GlobalConfig.NomalConfig[SettingsConfig.KeyCapturePath, false];
            // An empty stored capture path falls back to a Pins folder under the user's Personal
            // (Documents) folder; the video path below uses a CutVideo folder the same way.
            if (_capturePath == string.Empty)
                _capturePath = GlobalConfig.NomalConfig[SettingsConfig.KeyCapturePath, Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\TalvaFen\Pins", false];
            // These three go through their property setters, so they raise change notifications
            // even during construction.
            SelectPicIndex = int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeySelectPicIndex, false] == string.Empty ? GlobalConfig.NomalConfig[SettingsConfig.KeySelectPicIndex, SettingsConfig.ValSelectPicIndexDefault, false] : GlobalConfig.NomalConfig[SettingsConfig.KeySelectPicIndex, false]);
            SelectPicSizeIndex = int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeySelectPicSizeIndex, false] == string.Empty ? GlobalConfig.NomalConfig[SettingsConfig.KeySelectPicSizeIndex, "0", false] : GlobalConfig.NomalConfig[SettingsConfig.KeySelectPicSizeIndex, false]);
            CaptureNum = int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyCaptureNum, false] == string.Empty ? GlobalConfig.NomalConfig[SettingsConfig.KeyCaptureNum, "1", false] : GlobalConfig.NomalConfig[SettingsConfig.KeyCaptureNum, false]);

            //VideoPath
            _videoPath = GlobalConfig.NomalConfig[SettingsConfig.KeyCutVideoPath, false];
            if (_videoPath == string.Empty)
                _videoPath = GlobalConfig.NomalConfig[SettingsConfig.KeyCutVideoPath, Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\TalvaFen\CutVideo", false];

            // Each item's Index equals its position in the list, and the resolution lookups below
            // rely on that by indexing the list directly.
            _resolutionList = new List<ResolutionItem>()
            {
                new ResolutionItem(){ Index = 0, Value = "720 X 408"},
                new ResolutionItem(){ Index = 1, Value = "1280 X 720"},
                new ResolutionItem(){ Index = 2, Value = "1920 X 1080"},
                new ResolutionItem(){ Index = 3, Value = "2048 X 1024"}
            };
            // When called from the constructor the field is still null, so this branch always runs
            // there.
            if (_selectedResolution == null)
            {
                // This placeholder stays selected if the stored text is non-empty but matches none
                // of the four cases below.
                _selectedResolution = new ResolutionItem();
                string datag = GlobalConfig.NomalConfig[SettingsConfig.KeySnapShotResolution, false];
                if (string.IsNullOrEmpty(datag))
                {
                    _selectedResolution = _resolutionList[0];
                }
                else
                {
                    // The stored text must match an item's Value exactly. For example, "1920 X
                    // 1080" selects _resolutionList[2], while "1920x1080" matches nothing and
                    // leaves the empty placeholder.
                    switch (datag)
                    {
                        case "720 X 408":
                            _selectedResolution = _resolutionList[0];
                            break;
                        case "1280 X 720":
                            _selectedResolution = _resolutionList[1];
                            break;
                        case "1920 X 1080":
                            _selectedResolution = _resolutionList[2];
                            break;
                        case "2048 X 1024":
                            _selectedResolution = _resolutionList[3];
                            break;
                    }
                }
            }


        }

        #region Field

        private bool _isModifyFileName;
        private string _videoPath;
        private string _capturePath;
        private int _selectPicIndex;
        private int _selectPicSizeIndex;
        private int _captureNum;
        private bool _isShowPrew;
        private bool _isSingleFrame;
        /// <summary>
        /// Derived from _isSingleFrame. Multi-frame controls are collapsed when single-frame
        /// capture is on.
        /// </summary>
        private Visibility _multlFrameVis;
        private int _waitTime;
        private int _jumpFrame;
        private int _maxCaptureNumber;
        private bool _isBrowserEnable;
        private List<ResolutionItem> _resolutionList;
        private ResolutionItem _selectedResolution;

        #endregion

        #region Property

        public bool IsModifyFileName
        {
            get { return _isModifyFileName; }
            set
            {
                _isModifyFileName = value;
                NotifyChange(GetMemberName(() => IsModifyFileName));
            }
        }
        public string CutVideoPath
        {
            get { return _videoPath; }
            set
            {
                _videoPath = value;
                NotifyChange(GetMemberName(() => CutVideoPath));
            }
        }
        public string CapturePath
        {
            get { return _capturePath; }
            set
            {
                _capturePath = value;
                NotifyChange(GetMemberName(() => CapturePath));
            }
        }
        public int SelectPicIndex
        {
            get { return _selectPicIndex; }
            set
            {
                _selectPicIndex = value;
                NotifyChange(GetMemberName(() => SelectPicIndex));
            }
        }
        public int SelectPicSizeIndex
        {
            get { return _selectPicSizeIndex; }
            set
            {
                _selectPicSizeIndex = value;
                NotifyChange(GetMemberName(() => SelectPicSizeIndex));
            }
        }
        public int CaptureNum
        {
            get { return _captureNum; }
            set
            {
                _captureNum = value;
                NotifyChange(GetMemberName(() => CaptureNum));
            }
        }
        public bool IsShowPrew
        {
            get { return _isShowPrew; }
            set
            {
                _isShowPrew = value;
                NotifyChange(GetMemberName(() => IsShowPrew));
            }
        }
        /// <summary>
        /// The setter raises a notification only for MultlFrameVis, not for IsSingleFrame itself.
        /// Code that changes it from outside the view raises that notification separately, as
        /// Cancel does.
        /// </summary>
        public bool IsSingleFrame
        {
            get { return _isSingleFrame; }
            set
            {
                _isSingleFrame = value;
                MultlFrameVis = _isSingleFrame ? Visibility.Collapsed : Visibility.Visible;
            }
        }
        public Visibility MultlFrameVis
        {
            get { return _multlFrameVis; }
            set
            {
                _multlFrameVis = value;
                NotifyChange(GetMemberName(() => MultlFrameVis));
            }
        }
        /// <summary>
        /// Raises no change notification; Cancel notifies for it explicitly after reloading the
        /// field.
        /// </summary>
        public int WaitTime { get { return _waitTime; } set { _waitTime = value; } }
        public int JumpFrame
        {
            get { return _jumpFrame; }
            set
            {
                _jumpFrame = value;
                NotifyChange(GetMemberName(() => JumpFrame));
            }
        }
        public int MaxCaptureNumber
        {
            get { return _maxCaptureNumber; }
            set
            {
                // Clamps the value into 2..999 before storing it. For example, 0 becomes 2 and
                // 1500 becomes 999, and the notification lets the view show the clamped number.
                if (value < 2)
                {
                    value = 2;
                }
                else if (value > 999)
                {
                    value = 999;
                }
                _maxCaptureNumber = value;
                NotifyChange(GetMemberName(() => MaxCaptureNumber));
            }
        }

        public bool IsBrowserEnable
        {
            // Ignores _isBrowserEnable and reports only whether the capture path is non-empty. The
            // setter therefore just makes bindings re-read this value.
            get { return !string.IsNullOrEmpty(_capturePath); }
            set
            {
                _isBrowserEnable = value;
                NotifyChange(GetMemberName(() => IsBrowserEnable));
            }
        }

        /// <summary>
        /// Resolution-Select项集合
        /// </summary>
        public List<ResolutionItem> ResolutionList
        {
            get { return _resolutionList; }
            set
            {
                _resolutionList = value;
                NotifyChange(GetMemberName(() => ResolutionList));
            }
        }

        /// <summary>
        /// 截屏的分辨率大小
        /// </summary>
        public ResolutionItem SelectedResolution
        {
            get { return _selectedResolution; }
            set
            {
                // Calls Equals on the current selection, so it expects _selectedResolution to be
                // non-null; the notification is raised even when the value did not change.
                if (!_selectedResolution.Equals(value))
                {
                    _selectedResolution = value;
                }
                NotifyChange(GetMemberName(() => SelectedResolution));
            }
        }

        #endregion

        #region Command 浏览按钮命令

        private readonly ICommand _setPathCmd;

        /// <summary>
        /// 浏览按钮设置路径的命令
        /// </summary>
        public ICommand SetPathCmd { get { return _setPathCmd; } }

        /// <summary>
        /// Lets the user choose the capture folder. If the dialog is not closed with OK, the path
        /// is left unchanged.
        /// </summary>
        private void ExSetPathCmd(object param)
        {
            System.Windows.Forms.FolderBrowserDialog fbDlg = new System.Windows.Forms.FolderBrowserDialog();
            if (fbDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                CapturePath = fbDlg.SelectedPath;
                // Assigning triggers a notification so the view re-reads IsBrowserEnable, which by
                // now is true because a non-empty path was just chosen.
                IsBrowserEnable = true;
            }
        }

        #endregion

        #region Command 工具制作命令

        private readonly ICommand _pictureMarkCmd;
        /// <summary>
        /// 工具制作命令
        /// </summary>
        public ICommand PicTureMarkCmd
        {
            get { return _pictureMarkCmd; }
        }

        /// <summary>
        /// The command parameter is cast to string, so a non-string parameter throws
        /// InvalidCastException, while null is passed on as null.
        /// </summary>
        private void ExectuPicTureMarkCmd(object param)
        {
            string toolName = (string)param;

            InvokedTools.UsePicTureMark(toolName);

        }

        #endregion

        #region Command 浏览视频剪切保存路径命令

        private readonly ICommand _setVideoPathCmd;
        /// <summary>
        /// 浏览按钮设置视频剪切保存路径的命令
        /// </summary>
        public ICommand SetVideoPathCmd
        {
            get { return _setVideoPathCmd; }
        }

        /// <summary>
        /// Same flow as ExSetPathCmd but for the video-cut folder. Setting IsBrowserEnable here
        /// only refreshes a value that depends on the capture path.
        /// </summary>
        private void ExSetVideoPathCmd(object param)
        {
            System.Windows.Forms.FolderBrowserDialog fbDlg = new System.Windows.Forms.FolderBrowserDialog();
            if (fbDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                CutVideoPath = fbDlg.SelectedPath;
                IsBrowserEnable = true;
            }
        }

        #endregion

        private readonly ICommand _openVideoDirCmd;
        /// <summary>
        /// 视频剪切保存路径-窗口关联命令
        /// </summary>
        public ICommand OpenVideoDirCmd { get { return _openVideoDirCmd; } }
        /// <summary>
        /// Opens the video-cut folder and shows an error box if creating or opening it fails.
        /// </summary>
        private void ExOpenVideoDirCmd(object param)
        {
            if (!TryOpenOreCreateDir(_videoPath))
            {
                CMessageBox.Show(Model.Common.MsgTextCom.MsgContentStr23, Model.Common.MsgTextCom.MsgCaptionStr2, CMessageBoxButton.OK, CMessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Created on first access of OpenDirCmd rather than in the constructor, unlike the other
        /// commands.
        /// </summary>
        private ICommand _openDirCmd;
        /// <summary>
        /// 窗体命令-打开截图保存路径
        /// </summary>
        public ICommand OpenDirCmd { get { return _openDirCmd ?? (_openDirCmd = new DelegateCommand(ExOpenDirCmd)); } }
        private void ExOpenDirCmd(object param)
        {
            if (!TryOpenOreCreateDir(_capturePath))
            {
                CMessageBox.Show(MsgTextCom.MsgContentStr39, MsgTextCom.MsgCaptionStr2, CMessageBoxButton.OK, CMessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Returns true only when the folder exists or was created and the shell start call did not
        /// throw. Any exception, for example from a null or invalid path reaching CreateDirectory,
        /// is caught and reported as false.
        /// </summary>
        private bool TryOpenOreCreateDir(string path)
        {
            bool isSuccess;
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                // Hands the directory path to Process.Start, which on .NET Framework opens it
                // through the shell by default.
                System.Diagnostics.Process.Start(path);
                isSuccess = true;
            }
            catch
            {
                isSuccess = false;
            }
            return isSuccess;
        }


        #region Methord

        /// <summary>
        /// 保存设置
        /// </summary>
        public void Save()
        {
            // Every setting is compared with its stored value and written only when it differs.
            // The path reads use "" as a default, so a missing entry counts as different from any
            // non-empty path.
            if (GlobalConfig.NomalConfig[SettingsConfig.KeyCapturePath, "", false] != _capturePath)
                GlobalConfig.NomalConfig[SettingsConfig.KeyCapturePath, false] = _capturePath;
            // int.Parse expects the stored text to be a number. An empty or non-numeric entry
            // throws FormatException out of Save, and later settings are then not written.
            if (int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeySelectPicIndex, false]) != SelectPicIndex)
                GlobalConfig.NomalConfig[SettingsConfig.KeySelectPicIndex, false] = SelectPicIndex.ToString();
            if (int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeySelectPicSizeIndex, false]) != SelectPicSizeIndex)
                GlobalConfig.NomalConfig[SettingsConfig.KeySelectPicSizeIndex, false] = SelectPicSizeIndex.ToString();
            if (int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyCaptureNum, false]) != CaptureNum)
                GlobalConfig.NomalConfig[SettingsConfig.KeyCaptureNum, false] = CaptureNum.ToString();

            if (GlobalConfig.NomalConfig[SettingsConfig.KeyCutVideoPath, "", false] != _videoPath)
                GlobalConfig.NomalConfig[SettingsConfig.KeyCutVideoPath, false] = _videoPath.ToString();
            // bool.Parse likewise expects the stored text to be "True" or "False"; the value
            // written back comes from bool.ToString, which produces exactly those forms.
            if (bool.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyIsShowPrew, false]) != _isShowPrew)
            {
                GlobalConfig.NomalConfig[SettingsConfig.KeyIsShowPrew, false] = _isShowPrew.ToString();
            }
            if (bool.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyIsSingleFrame, false]) != _isSingleFrame)
            {
                GlobalConfig.NomalConfig[SettingsConfig.KeyIsSingleFrame, false] = _isSingleFrame.ToString();
            }
            if (int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyWaitTime, false]) != _waitTime)
            {
                GlobalConfig.NomalConfig[SettingsConfig.KeyWaitTime, false] = _waitTime.ToString();
            }
            if (int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyJumpFrame, false]) != _jumpFrame)
            {
                GlobalConfig.NomalConfig[SettingsConfig.KeyJumpFrame, false] = _jumpFrame.ToString();
            }
            if (int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyMaxCaptureNumber, false]) != _maxCaptureNumber)
            {
                GlobalConfig.NomalConfig[SettingsConfig.KeyMaxCaptureNumber, false] = _maxCaptureNumber.ToString();
            }

            // Equals is called on the stored string, so this step expects the resolution entry to
            // be non-null. The item's Value text is what gets stored, and InitData and Cancel
            // match on that text.
            if (!GlobalConfig.NomalConfig[SettingsConfig.KeySnapShotResolution, false].Equals(_selectedResolution.Value))
            {
                GlobalConfig.NomalConfig[SettingsConfig.KeySnapShotResolution, false] = _selectedResolution.Value;
            }
        }

        /// <summary>
        /// 取消设置
        /// </summary>
        public void Cancel()
        {
            // Reverts unsaved edits by comparing each stored value with the current field and
            // assigning the stored value back when they differ. Most assignments go through
            // property setters so bound controls refresh.
            if (GlobalConfig.NomalConfig[SettingsConfig.KeyCapturePath, false] != _capturePath)
                CapturePath = GlobalConfig.NomalConfig[SettingsConfig.KeyCapturePath, false];
            // The comparison reads with a default, while the assignment re-reads without one. Both
            // rely on the stored text parsing as an int.
            if (int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeySelectPicIndex, SettingsConfig.ValSelectPicIndexDefault.ToString(), false]) != _selectPicIndex)
                SelectPicIndex = int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeySelectPicIndex, false]);
            if (int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeySelectPicSizeIndex, SettingsConfig.ValSelectPicSizeIndexDefault.ToString(), false]) != _selectPicSizeIndex)
                SelectPicSizeIndex = int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeySelectPicSizeIndex, false]);
            if (int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyCaptureNum, SettingsConfig.ValCaptureNumDefault.ToString(), false]) != _captureNum)
                CaptureNum = int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyCaptureNum, false]);
            if (GlobalConfig.NomalConfig[SettingsConfig.KeyCutVideoPath, "", false] != _videoPath)
                CutVideoPath = GlobalConfig.NomalConfig[SettingsConfig.KeyCutVideoPath, false];
            if (bool.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyIsShowPrew, "", false]) != _isShowPrew)
                IsShowPrew = bool.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyIsShowPrew, false]);
            if (bool.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyIsSingleFrame, "", false]) != _isSingleFrame)
                IsSingleFrame = bool.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyIsSingleFrame, false]);
            // Raised unconditionally because the IsSingleFrame setter only notifies MultlFrameVis.
            NotifyChange(GetMemberName(() => IsSingleFrame));
            if (int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyWaitTime, "", false]) != _waitTime)
                _waitTime = int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyWaitTime, false]);
            if (int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyJumpFrame, "", false]) != _jumpFrame)
                JumpFrame = int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyJumpFrame, false]);
            if (int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyMaxCaptureNumber, "", false]) != _maxCaptureNumber)
                _maxCaptureNumber = int.Parse(GlobalConfig.NomalConfig[SettingsConfig.KeyMaxCaptureNumber, false]);
            NotifyChange(GetMemberName(() => WaitTime));
            NotifyChange(GetMemberName(() => MaxCaptureNumber));

            
            // Re-selects the list item that matches the stored resolution text, using the same
            // mapping as InitData. Unlike InitData, unrecognised non-empty text leaves the current
            // selection in place, and the notification is raised only when the stored text
            // differed.
            if (!GlobalConfig.NomalConfig[SettingsConfig.KeySnapShotResolution, false].Equals(_selectedResolution.Value))
            {
                string data = GlobalConfig.NomalConfig[SettingsConfig.KeySnapShotResolution, false];
                if (string.IsNullOrEmpty(data))
                {
                    _selectedResolution = _resolutionList[0];
                }
                else
                {
                    switch (data)
                    {
                        case "720 X 408":
                            _selectedResolution = _resolutionList[0];
                            break;
                        case "1280 X 720":
                            _selectedResolution = _resolutionList[1];
                            break;
                        case "1920 X 1080":
                            _selectedResolution = _resolutionList[2];
                            break;
                        case "2048 X 1024":
                            _selectedResolution = _resolutionList[3];
                            break;
                    }
                }
                NotifyChange(GetMemberName(() => SelectedResolution));
            }
        }

        #endregion
    }
}
