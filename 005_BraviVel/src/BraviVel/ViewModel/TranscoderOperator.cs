/*
 * Drives a transcoding dialog: it holds the source and target paths, the optional frame range and
 * the chosen format and resolution, and runs a VideoTranscoder. Start completes the target path,
 * checks the target drive, builds the transcoder and subscribes to its progress and completion
 * events, which update Percent, the button label and the save button. Pressing the button again
 * after completion, or closing, goes through OnClosed, which either asks to cancel a running job
 * or adds the finished clip to the main window's record list. A language change rebuilds the
 * format and resolution lists and the button labels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.ComponentModel;
using Soft.Controls.Wpf;
using Soft.VideoBase;
using BraviVel.Model.Data;

namespace BraviVel.ViewModel
{
    /// <summary>
    /// 视频转格式
    /// </summary>
    public class TranscoderOperator : ViewModelBase
    {

        #region 属性与字段

        /// <summary>
        /// 视频转换器
        /// </summary>
        private VideoTranscoder VideoCoder;

        /// <summary>
        /// 源文件路径[必要]
        /// </summary>
        private string _sourceUrl;

        /// <summary>
        /// 源文件路径getter setter
        /// </summary>
        public string SourceUrl
        {
            get
            {
                return _sourceUrl;
            }
            set
            {
                _sourceUrl = value;
            }
        }

        /// <summary>
        /// 转码后文件保存路径[必要]
        /// </summary>
        private string _targetUrl;

        /// <summary>
        /// 转码后文件保存路径getter setter
        /// </summary>
        public string TargetUrl
        {
            get
            {
                return _targetUrl;
            }
            set
            {
                // A null or empty value is ignored, so the previous target path stays in place.
                if (string.IsNullOrEmpty(value))
                    return;
                _targetUrl = value;
            }
        }

        /// <summary>
        /// 转码开始位置[可选]
        /// </summary>
        private int _startPosition;
        /// <summary>
        /// Frame index where transcoding begins; with EndPosition and TotalFrame it also scales the
        /// disk-space estimate.
        /// </summary>
        public int StartPosition
        {
            get
            {
                return _startPosition;
            }
            set
            {
                _startPosition = value;
            }
        }

        /// <summary>
        /// 转码结束位置[可选]
        /// </summary>
        private int _endPosition;
        public int EndPosition
        {
            get
            {
                return _endPosition;
            }
            set
            {
                _endPosition = value;
            }
        }

        /// <summary>
        /// 总帧数
        /// </summary>
        private int _totalFrame;
        /// <summary>
        /// When zero or less, CheckTrancoderFileLength uses the whole source file size instead of a
        /// share of it.
        /// </summary>
        public int TotalFrame
        {
            get
            {
                return _totalFrame;
            }
            set
            {
                _totalFrame = value;
            }
        }

        private int _percent;
        public int Percent
        {
            get
            {
                return _percent;
            }
            set
            {
                // Msg is derived from _percent, so both names are raised; for 42 the bound text
                // becomes "42%".
                _percent = value;
                NotifyChange("Percent");
                NotifyChange("Msg");
            }
        }

        /// <summary>
        /// Set false when Start begins and true again when the transcoder completes.
        /// </summary>
        private bool _saveBtnEnable = true;
        public bool SaveBtnEnable
        {
            get
            {
                return _saveBtnEnable;
            }
            set
            {
                _saveBtnEnable = value;
                NotifyChange("SaveBtnEnable");
            }
        }

        private string _buttonText;
        public string ButtonText
        {
            get
            {
                return _buttonText;
            }
            set
            {
                _buttonText = value;
                NotifyChange("ButtonText");
            }
        }

        /// <summary>
        /// Set false when Start begins; nothing in this class sets it back.
        /// </summary>
        private bool _isEnable = true;
        public bool IsEnable
        {
            get
            {
                return _isEnable;
            }
            set
            {
                _isEnable = value;
                NotifyChange("IsEnable");
            }
        }
        private CaptureConfigOperator _captureConfig;
        public CaptureConfigOperator CaptureConfig
        {
            get
            {
                return _captureConfig;
            }
            set
            {
                _captureConfig = value;
            }
        }

        public string Msg
        {
            get
            {
                return _percent + "%";
            }
        }

        private ICommand _browserCmd;
        public ICommand BrowserCmd
        {
            get
            {
                // Created once on first read and reused; it opens the target path.
                return _browserCmd ?? (_browserCmd = new DelegateCommand(p => OnBrowsered()));
            }
        }

        private ICommand _closeCmd;
        public ICommand CloseCmd
        {
            get
            {
                // Routes the close command to OnClosed, which may ask for confirmation before
                // closing.
                return _closeCmd ?? (_closeCmd = new DelegateCommand(OnClosed));
            }
        }

        /// <summary>
        /// Dialog closed by OnClosed and by a failed resolution parse in Start.
        /// </summary>
        private readonly IControlBase _owerControl;

        private OperaterType _convertType;
        public OperaterType ConvertType
        {
            get { return _convertType; }
            set { _convertType = value; }
        }

        /// <summary>
        /// Gives access to the record list where AddCutVideoToList puts the finished clip.
        /// </summary>
        private readonly MainOperator _mainOper;

        #endregion

        #region 构造函数

        public TranscoderOperator(IControlBase control, MainOperator mianOper)
        {
            _owerControl = control;
            _mainOper = mianOper;
            // Subscribes for later language changes, then fills the lists and labels once now so
            // bindings have data before any change happens.
            BraviVel.Model.Common.LanguageCom.GetInstance("Operator").LanguageChanged += TranscoderOperator_LanguageChanged;
           LanguageChanged();
        }

        private void TranscoderOperator_LanguageChanged(object sender, EventArgs e)
        {
            LanguageChanged();
        }

        private string _saveStr;
        private string _completeStr;

        /// <summary>
        /// DstFormat is filled in the order Avi, WMV, MP4, BSPLAYER, and ButtonText is reset to the
        /// save label.
        /// </summary>
        private void LanguageChanged()
        {
            var temp = BraviVel.Model.Common.LanguageCom.GetText(TransCodeItem.Avi);
            var temp1 = BraviVel.Model.Common.LanguageCom.GetText(TransCodeItem.WMV);
            var temp2 = BraviVel.Model.Common.LanguageCom.GetText(TransCodeItem.MP4);
            var temp3 = BraviVel.Model.Common.LanguageCom.GetText(TransCodeItem.BSPLAYER);
            DstFormat = new string[] { temp, temp1, temp2, temp3 };

            GetResolution();



            _saveStr = BraviVel.Model.Common.LanguageCom.GetText(SetTrunCodeItem.Save);

            _completeStr = BraviVel.Model.Common.LanguageCom.GetText(SetTrunCodeItem.Complete);

            ButtonText = _saveStr;


        }

        /// <summary>
        /// Resolution entries without the leading no-change item, so list index i maps to entry i -
        /// 1.
        /// </summary>
        private string[] _setResolution;

        /// <summary>
        /// Splits the ';'-separated setting and puts a no-change label in front: "640*480;1280*720"
        /// gives three items, where item 2 is "1280*720", which is _setResolution[1].
        /// </summary>
        private void GetResolution()
        {
            string resolution = GlobalConfig.Transcodeini[GlobalConfig.ResolutionSet, GlobalConfig.ResolutionStr, false];
            _setResolution = resolution.Split(';');
            DstResolution = new string[_setResolution.Length + 1];
            DstResolution[0] = BraviVel.Model.Common.LanguageCom.GetText(TransCodeItem.NoModify);
            for (int i = 0; i < _setResolution.Length; i++)
            {
                DstResolution[i + 1] = _setResolution[i];
            }
        }


        private int _selectIndexResolution;

        public int SelectIndexResolution
        {
            get
            {
                return _selectIndexResolution;
            }
            set
            {
                // Any index other than 0 marks the resolution as changed and moves encode index 1
                // back to 0, since index 1 ignores resolution. Setting the encode index to 1 sets
                // this to 0, which does not call back, so the two setters never loop.
                _selectIndexResolution = value;
                _isModifyResolution = _selectIndexResolution != 0;
                if (_isModifyResolution)
                {
                    if (_selectIndexEncodeType == 1)
                    {
                        SelectIndexEncodeType = 0;
                    }
                }
                NotifyChange("SelectIndexResolution");
            }
        }

        #region 质量选择项

        /// <summary>
        /// 是否修改分辨率
        /// </summary>
        private bool _isModifyResolution;

        /// <summary>
        /// 编码格式选择条目
        /// </summary>
        private int _selectIndexEncodeType;

        /// <summary>
        /// 视频编码类型[默认该类型为原始类型即TranscoderType.OTHER]
        /// </summary>
        private Soft.VideoBase.TranscoderType _typeEncode;

        public int SelectIndexEncodeType
        {
            get
            {
                return _selectIndexEncodeType;
            }
            set
            {
                _selectIndexEncodeType = value;
                // Maps the list index to an encoder type: 0 and 1 give OTHER, 2 gives WMV and 3
                // gives MP4, and any other index leaves the type as it was. Index 1 also resets
                // the resolution choice to no change.
                switch (_selectIndexEncodeType)
                {
                    case 0:
                        _typeEncode = TranscoderType.OTHER;
                        break;
                    case 1:
                        SelectIndexResolution = 0;
                        _typeEncode = TranscoderType.OTHER;
                        break;
                    case 2:
                        _typeEncode = TranscoderType.WMV;
                        break;
                    case 3:
                        _typeEncode = TranscoderType.MP4;
                        break;
                }
                NotifyChange("SelectIndexEncodeType");
            }
        }

        /// <summary>
        /// 目标格式数组
        /// </summary>
        private IList<string> _dstFormat;
        /// <summary>
        /// Replaced as a whole by LanguageChanged; the setter raises no change notification.
        /// </summary>
        public IList<string> DstFormat
        {
            get { return _dstFormat; }
            private set { _dstFormat = value; }
        }

        private IList<string> _dstResolution;
        public IList<string> DstResolution
        {
            get { return _dstResolution; }
            private set { _dstResolution = value; }
        }
        #endregion

        #endregion

        #region 公有方法
        /// <summary>
        /// 检查目标磁盘空间是否足够存放转码文件
        /// </summary>
        private bool CheckTrancoderFileLength()
        {
            // A null root or a share root means the drive cannot be found from the path, so the
            // space check is skipped and the transcode goes ahead.
            string strRoot = Path.GetPathRoot(_targetUrl);
            if (null == strRoot || strRoot.StartsWith(@"\\"))
            {
                return true;
            }
            DriveInfo driveRoot = new DriveInfo(strRoot); //初始化DriveInfo对象 
            FileInfo fi = new FileInfo(_sourceUrl);
            long fileLen = fi.Length;
            // Estimates the output size as the source size times the share of frames kept: frames
            // 100 to 400 of 1,000 on a 1,000 MB file give 300 MB.
            if (TotalFrame > 0)//保证转码位置信息不为空
                fileLen = (long)((double)(_endPosition - _startPosition) / _totalFrame * fi.Length);

            // Shows a message and returns false when the estimate exceeds the drive's free space.
            if (fileLen > driveRoot.TotalFreeSpace)
            {
                CMessageBox.Show(BraviVel.Model.Common.MsgTextCom.MsgContentStr42, BraviVel.Model.Common.MsgTextCom.MsgCaptionStr2,
                    CMessageBoxButton.OK, CMessageBoxImage.Information);
                return false;
            }

            // One GiB; the limit checked is four of these, about the largest file FAT32 can hold.
            long FAT32MAXLENTH = 1024L * 1024 * 1024;
            if (fileLen > (4 * FAT32MAXLENTH) && driveRoot.DriveFormat == "FAT32")
            {
                CMessageBox.Show(BraviVel.Model.Common.MsgTextCom.MsgContentStr43, BraviVel.Model.Common.MsgTextCom.MsgCaptionStr2,
                     CMessageBoxButton.OK, CMessageBoxImage.Information);
                return false;
            }
            return true;
        }

        private string _startSeconds;

        /// <summary>
        /// Display text for the cut start, used only to build the list entry's time label.
        /// </summary>
        public string StartSeconds
        {
            get { return _startSeconds; }
            set
            {
                _startSeconds = value;
            }
        }
        private string _endSeconds;
        public string EndSeconds
        {
            get { return _endSeconds; }
            set
            {
                _endSeconds = value;
            }
        }

        /// <summary>
        /// Adds an extension only when the target has none, chosen from the encoder type. For
        /// "D:\out\clip" with WMV the name becomes "D:\out\clip.wmv", and Path.Combine returns that
        /// rooted second part as is. A bare name with no directory, such as "clip", is returned
        /// unchanged and without an extension.
        /// </summary>
        private string GetTargetFilePath()
        {
            string targetFileName = Path.GetFileName(_targetUrl);
            string targetDirectory = Path.GetDirectoryName(_targetUrl);
            if (string.IsNullOrEmpty(Path.GetExtension(_targetUrl)))
            {
                switch (_typeEncode)
                {
                    case TranscoderType.WMV:
                        targetFileName = _targetUrl + ".wmv";
                        break;
                    case TranscoderType.BSPLAYER:
                        targetFileName = _targetUrl + ".bsf";
                        break;
                    case TranscoderType.MP4:
                        targetFileName = _targetUrl + ".mp4";
                        break;
                    case TranscoderType.OTHER:
                        targetFileName = _targetUrl + ".avi";
                        break;
                    default:
                        targetFileName = _targetUrl + Path.GetExtension(_sourceUrl);
                        break;
                }
            }
            if (string.IsNullOrEmpty(targetDirectory) || string.IsNullOrEmpty(targetFileName))
            {
                return _targetUrl;
            }
            return Path.Combine(targetDirectory, targetFileName);
        }

        public bool Start()
        {
            // After completion the button shows the complete label, so a second press closes the
            // dialog instead of starting again.
            if (ButtonText == _completeStr)
            {
                OnClosed(null);
                return true;
            }
            else
            {
                // The completed path is stored back so the checks, the transcoder and the later
                // list entry all use it.
                _targetUrl = GetTargetFilePath();
                SaveBtnEnable = false;
                IsEnable = false;
                if (!CheckTrancoderFileLength())
                {
                    return false;
                }
                // This default transcoder keeps the source format and carries the start and end
                // positions. The AVI branch below may replace it with one that also sets the
                // encoding type and size.
                VideoCoder = new VideoTranscoder(_sourceUrl, _targetUrl) { StartPosition = _startPosition, EndPosition = _endPosition };

                switch (ConvertType)
                {
                    case OperaterType.Avi:
                        int width = 0;
                        int height = 0;
                        try
                        {
                            // List index 0 means no change; otherwise the entry is read from
                            // _setResolution[index - 1] and split on '*', so "640*480" gives 640
                            // by 480. Width and height stay 0 when the resolution is not changed.
                            if (_isModifyResolution && _selectIndexResolution > 0 && _selectIndexResolution - 1 < _setResolution.Length)
                            {
                                string[] temp = _setResolution[_selectIndexResolution - 1].Split('*');
                                width = int.Parse(temp[0]);
                                height = int.Parse(temp[1]);
                            }
                        }
                        catch (Exception)
                        {
                            // A malformed entry writes GlobalConfig.ResolutionStr into the
                            // ResolutionSet entry, reloads the list, tells the user and closes the
                            // dialog.
                            GlobalConfig.Transcodeini[GlobalConfig.ResolutionSet, false] = GlobalConfig.ResolutionStr;
                            GetResolution();
                            CMessageBox.Show(BraviVel.Model.Common.LanguageCom.GetText(TransCodeItem.ResoltionError), BraviVel.Model.Common.MsgTextCom.MsgCaptionStr2, CMessageBoxButton.OK, CMessageBoxImage.Information);
                            _owerControl.Close();
                            return false;
                        }
                        // Encode index 1 keeps the default transcoder built above, so the encoder
                        // type and size are not applied.
                        if (!(_selectIndexEncodeType == 1))//EncodeType==OtherFlv时忽略分辨率
                        {
                            VideoCoder = new VideoTranscoder(_sourceUrl, _targetUrl, _typeEncode, width, height) { StartPosition = _startPosition, EndPosition = _endPosition };
                        }
                        break;
                    // Convert uses the default transcoder built above.
                    case OperaterType.Convert:
                        break;
                }
                // Handlers are attached before Start so reports raised once the job runs reach
                // this object.
                VideoCoder.ProgressChanged += VideoCoder_ProgressChanged;
                VideoCoder.Completed += VideoCoder_Completed;
                bool flag = VideoCoder.Start();
                // The first-frame thumbnail path is kept for AddCutVideoToList; an empty result
                // there means no list entry is added.
                _thumbCutVideoPicPath = GetViodeInfo.GetVideoThumbFirstBitmap(_sourceUrl);
                return flag;
            }
        }

        private string _thumbCutVideoPicPath;

        /// <summary>
        /// Puts the finished clip at the top of the record list and switches the tab to index 1.
        /// Entries are grouped by source video path: an existing group is opened and gets the entry
        /// first, otherwise a new group for the source is added at the top. PicTime shows the
        /// range, as "[3-8]" for StartSeconds "3" and EndSeconds "8".
        /// </summary>
        private void AddCutVideoToList(string cutVideoPath)
        {
            if (string.IsNullOrEmpty(_thumbCutVideoPicPath))
            {
                return;
            }
            _mainOper.RecordOper.TabSelectIndex = 1;
            var picDetailData = new PicDetailData(_mainOper.RecordOper)
            {
                IsCutVideo = true,
                PicPath = _targetUrl,
                VideoPath = _sourceUrl,
                CutVideoPath = cutVideoPath,
                ImageUri = new Uri(_thumbCutVideoPicPath,UriKind.Absolute),
                PicTime = string.Format("[{0}-{1}]", _startSeconds, _endSeconds)
            };
            PicListControl picList = _mainOper.RecordOper.PicControls.FirstOrDefault(p => p.VideoPath == _sourceUrl);

            if (picList != null)
            {
                picList.IsOpen = true;
                picList.ListBoxData.Insert(0, picDetailData);
            }
            else
            {
                var model = new PicListControl(_mainOper.RecordOper) { VideoPath = _sourceUrl, VideoName = Path.GetFileName(_sourceUrl), IsOpen = true };
                model.ListBoxData.Insert(0, picDetailData);
                _mainOper.RecordOper.PicControls.Insert(0, model);
            }

        }

        private void OnClosed(object sender)
        {
            // Percent from 0 to 99 counts as running, so the user must confirm, and answering No
            // keeps the dialog open. Percent starts at 0, so closing before any Start also asks,
            // and Stop then returns false because no transcoder exists.
            if (this.Percent < 100 && this.Percent >= 0)
            {
                var result = CMessageBox.Show(BraviVel.Model.Common.LanguageCom.GetText(SetTrunCodeItem.CancelTrun), BraviVel.Model.Common.MsgTextCom.MsgCaptionStr2,
                    CMessageBoxButton.YesNo, CMessageBoxImage.Question);
                if (result == CMessageBoxResult.No) return;
                this.OnStoped();
            }
            else
            {
                // Reached only when no job counts as running; the cancel path above skips it, so a
                // stopped job is not listed.
                AddCutVideoToList(_targetUrl);
            }
            _owerControl.Close();
        }

        private void OnBrowsered()
        {


            // Failures to open the target path are only logged at Info level with the exception
            // message.
            try
            {
                BraviVel.Model.Common.MethodsCom.OpenFilePath(_targetUrl);
            }
            catch (Exception e)
            {
                Soft.Logging.SoftLogger.Logger.Info(e.Message);
            }
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// Sets Percent to 100 after stopping so the bound progress shows the end and later close
        /// checks treat the job as not running.
        /// </summary>
        private void OnStoped()
        {
            Stop();
            this.Percent = 100;
        }

        /// <summary>
        /// Returns false when no transcoder has been created; otherwise passes on the transcoder's
        /// result.
        /// </summary>
        private bool Stop()
        {
            if (VideoCoder == null)
                return false;
            return VideoCoder.Stop();
        }

        //完成
        void VideoCoder_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            // Switching the label to the complete text makes the next Start call close the dialog.
            ButtonText = _completeStr;
            SaveBtnEnable = true;
            this.Percent = 100;

        }
        //转码进度
        void VideoCoder_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Each report updates the bound progress and its percent text.
            this.Percent = e.ProgressPercentage;
        }
        #endregion
    }
}
