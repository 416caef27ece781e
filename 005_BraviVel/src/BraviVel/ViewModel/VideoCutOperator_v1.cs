/*
 * Drives a dialog that turns a frame span of a source video into a cut copy, a transcoded file or
 * a GIF, and reports progress through bound properties. The caller fills SourceUrl and the frame
 * positions and counts, then sets OperaterType, which builds a default TargetfileName. SaveCmd
 * validates the folder and name, Start checks disk space, and then it runs StartCut on a new
 * thread, StartConvert or StartSaveGif. Each job pushes progress into Percent and ends by setting
 * ButtonText to the finish text, which re-enables saving so the next save or close adds the result
 * to the main record list. The GIF path splits work between a decoder callback that queues bitmaps
 * and a consumer thread that writes them, sharing a synchronized queue, position counters and a
 * manual-reset stop event that Stop signals.
 */
using BraviVel.Model.Data;
namespace BraviVel.ViewModel
{
    using BraviVel.Model.Common;
    using Soft.Controls.Wpf;
    using Soft.Logging;
    using Soft.VideoBase;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;

    public partial class VideoCutOperator_v1 : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Gates user input; SetUiInteraction clears it when a job starts and nothing in this class
        /// sets it back to true.
        /// </summary>
        private bool _isEnable = true;
        private int _percent = 0;
        /// <summary>
        /// These ttt values are replaced by LanguageChanged, which the constructor calls, so the
        /// finish, cancel and save texts are localized before any command runs.
        /// </summary>
        private string _buttonText = ttt(1253);
        private string _FormTitle;
        private Visibility _pgbVisibility = Visibility.Collapsed;
        private CaptureConfigOperator _captureConfig;
        private string _sourceUrl;
        private string _targetUrl;
        private float _frameRate;
        private string _startSeconds;
        private string _endSeconds;
        private int _startPosition;
        private int _endPosition;
        private int _totalFrame = 0;
        private int _originalTotalFrame = 0;
        private OperaterType _operaterType;
        private string _targetfileName;
        private readonly IControlBase _owerControl;
        private readonly MainOperator _mainOper;
        /// <summary>
        /// Setting ButtonText to this text turns the save button back on, and ExSaveCmd treats a
        /// button text containing it as a request to close instead of start.
        /// </summary>
        private string _finishStr = ttt(1256);
        private string _cancelStr = ttt(1257);
        private string _saveStr = ttt(1253);
        /// <summary>
        /// Derived in SelectIndexResolution: false only for index 0, which selects the hardware
        /// path in StartConvert; any other index picks a fixed size from _setResolution.
        /// </summary>
        private bool _isSoftEncode = false;
        private int _selectIndexResolution = 0;
        /// <summary>
        /// Entries are parsed as width*height; DstResolution holds the same entries one slot later
        /// behind a localized first entry, so list index i maps to _setResolution[i - 1].
        /// </summary>
        private string[] _setResolution;
        private ICommand _browserCmd;
        private ICommand _closeCmd;
        private ICommand _saveCmd;
        private ICommand _cancelCmd;
        private bool _saveBtnEnable = true;
        private CutVideoAbstract _cutVideo;
        /// <summary>
        /// Holds the result of the last VideoCut_Completed; StartCut and AddCutVideoToList take a
        /// thumbnail from the source only when it is true.
        /// </summary>
        private bool _isSupportSpeedCut;
        private VideoTranscoder _videoCoder;
        private string _thumbCutVideoPicPath;
        private VideoDecoder _videoDec;
        private BuildGIFOperator _gifOperator;
        /// <summary>
        /// Counts in-range decoded frames; only even counts are queued, so every second frame goes
        /// into the GIF.
        /// </summary>
        private int _recPicNum = 0;
        /// <summary>
        /// Pictures written to the GIF so far, the numerator of GIF progress over _totalPicNum.
        /// </summary>
        private int _gifPicNum = 0;
        private int _totalPicNum = 0;
        /// <summary>
        /// Index of the last decoded frame, written by the decoder callback and read on the
        /// AddGifPicture thread to detect the end of the span or a stall.
        /// </summary>
        private int _curPosition = 0;
        /// <summary>
        /// dtStart, _initial and _lastRecord keep IsTimeout's stall-detection state between calls.
        /// </summary>
        private DateTime dtStart;
        private int _initial;
        private int _lastRecord;
        /// <summary>
        /// Wrapped with Queue.Synchronized because the decoder callback enqueues while the
        /// AddGifPicture thread dequeues.
        /// </summary>
        private Queue _frameQueue;
        /// <summary>
        /// Manual reset, and nothing in this class resets it, so once Stop sets it every later
        /// check on it returns signalled.
        /// </summary>
        private readonly ManualResetEvent _stopGifEvent = new ManualResetEvent(false);

        public bool IsEnable { get { return _isEnable; } set { _isEnable = value; NotifyChange(ttt(1)); } }

        /// <summary>
        /// Each assignment raises two property notifications, so both bound names refresh together.
        /// </summary>
        public int Percent
        {
            get { return _percent; }
            set
            {
                _percent = value;
                NotifyChange(ttt(1250));
                NotifyChange(ttt(1251));
            }
        }

        public string ButtonText
        {
            get { return _buttonText; }
            set
            {
                _buttonText = value;
                // The completion handlers re-enable saving by setting this text; SetUiInteraction
                // disables saving when a job begins.
                if (ButtonText == _finishStr)
                {
                    this.SaveBtnEnable = true;
                }
                NotifyChange(ttt(1252));
            }
        }

        public string FormTitle
        {
            get { return _FormTitle; }
            set { _FormTitle = value; NotifyChange(ttt(1254)); }
        }

        public Visibility PgbVisibility
        {
            get { return _pgbVisibility; }
            set { _pgbVisibility = value; NotifyChange(ttt(1255)); }
        }

        public CaptureConfigOperator CaptureConfig
        {
            get { return _captureConfig; }
            set
            {
                _captureConfig = value;
            }
        }

        public string SourceUrl
        {
            get { return _sourceUrl; }
            set
            {
                _sourceUrl = value;
            }
        }

        public string TargetUrl
        {
            get { return _targetUrl; }
            set
            {
                // Null or empty values are ignored, so the previous target stays in place.
                if (String.IsNullOrEmpty(value)) return;
                _targetUrl = value;
            }
        }

        public float FrameRate
        {
            get { return _frameRate; }
            set
            {
                _frameRate = value;
            }
        }

        public string StartSeconds
        {
            get { return _startSeconds; }
            set
            {
                _startSeconds = value;
            }
        }

        public string EndSeconds
        {
            get { return _endSeconds; }
            set
            {
                _endSeconds = value;
            }
        }

        public int StartPosition
        {
            get { return _startPosition; }
            set
            {
                _startPosition = value;
            }
        }

        public int EndPosition
        {
            get { return _endPosition; }
            set
            {
                _endPosition = value;
            }
        }

        public int TotalFrame
        {
            get { return _totalFrame; }
            set
            {
                _totalFrame = value;
            }
        }

        public int OriginalTotalFrame
        {
            get { return _originalTotalFrame; }
            set
            {
                _originalTotalFrame = value;
            }
        }
        /// <summary>
        /// Setting the type rebuilds TargetfileName from SourceUrl and the current time, so
        /// SourceUrl must be set first, and a later type change overwrites an edited name.
        /// </summary>
        public OperaterType OperaterType { get { return _operaterType; } set { _operaterType = value; TypeMatchFileName(_operaterType); } }

        public string TargetfileName { get { return _targetfileName; } set { _targetfileName = value; NotifyChange(ttt(1262)); } }

        /// <summary>
        /// The name is the source base name, ttt(1264) and the current time formatted by ttt(1265),
        /// then a suffix by type: the source extension for Cut, ttt(1266) for Convert, ttt(1267)
        /// for Gif. For source "C:\v\demo.avi" in Cut mode the name starts with "demo" and ends
        /// with ".avi".
        /// </summary>
        private void TypeMatchFileName(OperaterType type)
        {
            var s = Path.GetFileNameWithoutExtension(this.SourceUrl) + ttt(1264) + DateTime.Now.ToString(ttt(1265));
            switch (type)
            {
                case OperaterType.Convert:
                    TargetfileName = s + ttt(1266);
                    break;
                case OperaterType.Cut:
                    var ext = Path.GetExtension(this.SourceUrl);
                    TargetfileName = s + ext;
                    break;
                case OperaterType.Gif:
                    TargetfileName = s + ttt(1267);
                    break;
            }
        }

        /// <summary>
        /// Shows Percent followed by the ttt(1268) text.
        /// </summary>
        public string Msg { get { return _percent + ttt(1268); } }

        /// <summary>
        /// 视频剪切控制器构造函数
        /// </summary>
        public VideoCutOperator_v1(IControlBase control, MainOperator mainOper)
        {
            // Keeps the owning control, which is closed when the dialog ends, and the main
            // operator whose record list receives results; the LanguageChanged call fills the
            // texts and resolution list right away.
            _owerControl = control;
            _mainOper = mainOper;
            LanguageCom.GetInstance(ttt(569)).LanguageChanged += VideoCutOperator_v1_LanguageChanged;   //注册动态语言资源事件
            LanguageChanged();
        }

        private void VideoCutOperator_v1_LanguageChanged(object sender, EventArgs e)
        {
            LanguageChanged();
        }

        /// <summary>
        /// Runs on every language change, so ButtonText returns to the save text; the resolution
        /// list is rebuilt so its localized first entry updates too.
        /// </summary>
        private void LanguageChanged()
        {
            _finishStr = LanguageCom.GetText(ttt(1269));
            _cancelStr = LanguageCom.GetText(ttt(1270));
            _saveStr = LanguageCom.GetText(ttt(1271));
            ButtonText = _saveStr;
            GetResolution();
        }

        /// <summary>
        /// Example: a config value "1280*720;640*480" gives two _setResolution entries and three
        /// DstResolution entries, the localized one at index 0. An empty value still yields one
        /// empty entry, since Split returns the whole string.
        /// </summary>
        private void GetResolution()
        {
            string resolution = GlobalConfig.Transcodeini[ttt(1272), GlobalConfig.ResolutionStr, false];
            _setResolution = resolution.Split(';');
            DstResolution = new string[_setResolution.Length + 1];
            DstResolution[0] = LanguageCom.GetText(ttt(1273));
            for (var i = 0; i < _setResolution.Length; i++)
            {
                DstResolution[i + 1] = _setResolution[i];
            }
        }

        /// <summary>
        /// Index 0 is the localized first entry and means hardware encoding; changing the selection
        /// updates _isSoftEncode at once.
        /// </summary>
        public int SelectIndexResolution { get { return _selectIndexResolution; } set { _selectIndexResolution = value; _isSoftEncode = _selectIndexResolution != 0; NotifyChange(ttt(1274)); } }

        public IList<string> DstResolution { get; private set; }

        #region Command
        /// <summary>
        /// Each command is created on first access and cached, so bindings get the same instance
        /// every time.
        /// </summary>
        public ICommand BrowserCmd { get { return _browserCmd ?? (_browserCmd = new DelegateCommand(p => OnBrowsered())); } }
        public ICommand CloseCmd { get { return _closeCmd ?? (_closeCmd = new DelegateCommand(p => OnClosed(p))); } }
        public ICommand SaveCmd { get { return _saveCmd ?? (_saveCmd = new DelegateCommand(p => this.ExSaveCmd(p))); } }
        public ICommand CancelCmd { get { return _cancelCmd ?? (_cancelCmd = new DelegateCommand(p => this.ExCancelCmd(p))); } }
        #endregion

        #region Event
        /// <summary>
        /// Opens the target file if it exists, otherwise its folder; any exception, including one
        /// from an unset target, is logged at Info level and swallowed.
        /// </summary>
        private void OnBrowsered()
        {
            try
            {
                if (File.Exists(_targetUrl))
                {
                    MethodsCom.OpenFilePath(_targetUrl);
                }
                else
                {
                    MethodsCom.OpenPath(Path.GetDirectoryName(_targetUrl));
                }
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Info(ex.Message);
                return;
            }
        }

        /// <summary>
        /// The sender is not used. While a job runs (save disabled and progress under 100) the user
        /// must confirm; answering No keeps the dialog open.
        /// </summary>
        public void OnClosed(object sender)
        {
            if (!this.SaveBtnEnable && this.Percent < 100)
            {
                var result = CMessageBox.Show(LanguageCom.GetText(ttt(1275)), MsgTextCom.MsgCaptionStr2,
                    CMessageBoxButton.YesNo,
                    CMessageBoxImage.Question);
                if (result == CMessageBoxResult.No)
                    return;
                // Stopping forces Percent to 100, and clearing the thumbnail path keeps the
                // aborted output out of the record list.
                OnStoped();
                _thumbCutVideoPicPath = "";
            }
            else
            {
                // Here the job is done or was never started; AddCutVideoToList lists the output
                // only when a thumbnail path is available.
                AddCutVideoToList(_targetUrl);
            }
            // Re-allows name editing, undoing SetUiInteraction, before the owning control closes.
            CaptureConfig.IsModifyFileName = true;
            _owerControl.Close();
        }

        /// <summary>
        /// 停止
        /// </summary>
        private void OnStoped()
        {
            // Forcing Percent to 100 afterwards makes the dialog count as finished for later
            // checks; the result of Stop is not used.
            this.Stop();
            this.Percent = 100;
        }

        /// <summary>
        /// 停止
        /// </summary>
        private bool Stop()
        {
            // Signals each worker that exists: the cutter, the transcoder, the GIF stop event,
            // then the decoder. An exception ends the sequence and returns false, so the workers
            // after it are not signalled.
            try
            {
                // The cut is aborted only while progress is below 100. OnStoped calls this before
                // setting 100, so a stop from there aborts a running cut.
                if (_cutVideo != null && this.Percent < 100)
                {
                    _cutVideo.Abort();
                }
                if (_videoCoder != null)
                {
                    _videoCoder.Stop();
                }

                if (_stopGifEvent != null)
                {
                    _stopGifEvent.Set();
                }

                if (_videoDec != null)
                {
                    _videoDec.Stop();
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public bool SaveBtnEnable { get { return _saveBtnEnable; } set { _saveBtnEnable = value; NotifyChange(ttt(1276)); } }
        /// <summary>
        /// Validation runs on every press, even to finish. With the finish text showing, the press
        /// closes the dialog through OnClosed, which lists the result; otherwise it starts the job.
        /// </summary>
        private void ExSaveCmd(object obj)
        {
            if (!IsParamRight()) return;
            if (ButtonText.Contains(_finishStr))
            {
                this.OnClosed(_finishStr);
            }
            else
                Start();
        }

        /// <summary>
        /// Cancel uses the same close path, so a running job is confirmed and stopped there.
        /// </summary>
        private void ExCancelCmd(object obj)
        {
            this.OnClosed(_cancelStr);
        }
        #endregion

        /// <summary>
        /// 剪切视频转码参数检查
        /// </summary>
        public bool IsParamRight()
        {
            // The folder is written to config before it is validated, so an invalid folder is
            // still remembered.
            GlobalConfig.NomalConfig[ttt(750), false] = CaptureConfig.CutVideoPath;
            // Assumes CutVideoPath begins with a drive root such as "C:\". A path shorter than 3
            // characters is used whole. An empty path is reported before this check.
            if (string.IsNullOrEmpty(CaptureConfig.CutVideoPath))
            {
                CMessageBox.Show(MsgTextCom.MsgContentStr1, MsgTextCom.MsgCaptionStr2, CMessageBoxButton.OK, CMessageBoxImage.Information);
                return false;
            }
            // Example: "D:\Videos\Cuts" gives root "D:\"; only that root must exist, and the full
            // folder is then created if missing.
            var rootPath = CaptureConfig.CutVideoPath.Length < 3 ? CaptureConfig.CutVideoPath : CaptureConfig.CutVideoPath.Substring(0, 3);
            if (!Directory.Exists(rootPath))
            {
                CMessageBox.Show(string.Format(MsgTextCom.MsgContentFormatStr1, rootPath), MsgTextCom.MsgCaptionStr2, CMessageBoxButton.OK, CMessageBoxImage.Information);
                return false;
            }
            if (!Directory.Exists(CaptureConfig.CutVideoPath)) Directory.CreateDirectory(CaptureConfig.CutVideoPath);
            // Either failed name check shows its own message and stops the save before any output
            // is written.
            if (ConfigCom.IsBadString(TargetfileName))
            {
                CMessageBox.Show(MsgTextCom.MsgContentStr3, MsgTextCom.MsgCaptionStr2, CMessageBoxButton.OK, CMessageBoxImage.Information);
                return false;
            }
            if (!Directory.Exists(CaptureConfig.CutVideoPath)) Directory.CreateDirectory(CaptureConfig.CutVideoPath);
            if (string.IsNullOrEmpty(TargetfileName))
            {
                CMessageBox.Show(MsgTextCom.MsgContentStr2, MsgTextCom.MsgCaptionStr2, CMessageBoxButton.OK, CMessageBoxImage.Information);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Estimates output size as the source file size scaled by the selected share of frames.
        /// Example: a 900 MB source with _totalFrame 3000 and a 1000-frame span is estimated at 300
        /// MB; with _totalFrame 0 the full source size is used.
        /// </summary>
        private bool CheckTrancoderFileLength()
        {
            var root = Path.GetPathRoot(CaptureConfig.CutVideoPath);
            if (root != null)
            {
                var diskDriverInfo = new DriveInfo(root);
                var fi = new FileInfo(this._sourceUrl);
                var len = fi.Length;
                if (_totalFrame > 0)
                {
                    // len is a long, so the multiplication runs in 64 bits before the division.
                    len = len * (_endPosition - _startPosition) / _totalFrame;
                }
                if (len > diskDriverInfo.TotalFreeSpace)
                {
                    CMessageBox.Show(MsgTextCom.MsgContentStr42, MsgTextCom.MsgCaptionStr2, CMessageBoxButton.OK, CMessageBoxImage.Information);
                    return false;
                }
                // 1024 cubed fits in an int; times 4L gives 4 GiB as a long. An estimate above
                // that fails only when the drive format equals ttt(1277).
                const long oneG = 1024 * 1024 * 1024;
                if (len > oneG * 4L && diskDriverInfo.DriveFormat == ttt(1277))
                {
                    CMessageBox.Show(MsgTextCom.MsgContentStr43, MsgTextCom.MsgCaptionStr2, CMessageBoxButton.OK, CMessageBoxImage.Information);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The extension is added only when the entered name has none: "clip" becomes "clip" plus
        /// the given extension, while "clip.mov" stays as is.
        /// </summary>
        private string GetTargetFilePath(string extension)
        {
            var targetfyilename = _targetfileName;
            if (String.IsNullOrEmpty(Path.GetExtension(targetfyilename)))
            {
                targetfyilename = _targetfileName + extension;
            }
            var path = Path.Combine(CaptureConfig.CutVideoPath, targetfyilename);
            return path;
        }

        /// <summary>
        /// 启动转码
        /// </summary>
        private bool Start()
        {
            // The disk check runs first for all three types. Convert and Gif start on the calling
            // thread, Cut on a new thread, and the result is true even when the chosen start
            // method fails.
            if (!CheckTrancoderFileLength())
                return false;
            switch (_operaterType)
            {
                case OperaterType.Convert:
                    TargetUrl = GetTargetFilePath(ttt(1266));
                    StartConvert();
                    break;
                case OperaterType.Cut:
                    TargetUrl = GetTargetFilePath(Path.GetExtension(this.SourceUrl));
                    var startCutVideo = new Thread(StartCut);
                    startCutVideo.Start();
                    break;
                case OperaterType.Gif:
                    TargetUrl = GetTargetFilePath(ttt(1267));
                    StartSaveGif();
                    break;
            }
            return true;
        }

        /// <summary>
        /// Locks the dialog for the job: inputs off, save button off, name editing off, button text
        /// back to save.
        /// </summary>
        private void SetUiInteraction()
        {
            this.IsEnable = false;
            ButtonText = _saveStr;
            SaveBtnEnable = false;
            _captureConfig.IsModifyFileName = false;
        }

        /// <summary>
        /// 启动剪切
        /// </summary>
        private void StartCut()
        {
            // Runs on the thread made by Start. If no cutter can be created for the source, a
            // message is shown and the UI stays unlocked, since SetUiInteraction has not run yet.
            _cutVideo = CutVideoAbstract.Create(this.SourceUrl);
            if (_cutVideo == null)
            {
                CMessageBox.Show(LanguageCom.GetText(ttt(1278)), MsgTextCom.MsgCaptionStr2,
                     CMessageBoxButton.OK, CMessageBoxImage.Information);
                return;
            }
            SetUiInteraction();
            var param = new CutVideoAbstract.CutVideoParam();
            param.EndFrame = this._endPosition;
            param.FileName = this._sourceUrl;
            param.StartFrame = this._startPosition;
            param.SaveFileName = this._targetUrl;
            // Example: start 250 and end 750 with _originalTotalFrame 1000 give percents 0.25 and
            // 0.75.
            if (this._totalFrame > 0)
            {
                param.StartPercent = (float)this._startPosition / this._originalTotalFrame;
                param.EndPercent = (float)this._endPosition / this._originalTotalFrame;
            }
            _cutVideo.SetCutParam(param);
            _cutVideo.SetCutVideoOverEvent(VideoCut_Completed);
            _cutVideo.SetCutVideoProgressEvent(VideoCut_ProgressChanged);
            _cutVideo.Start();
            // Uses the flag left by the previous cut's completion.
            if (_isSupportSpeedCut)
            {
                _thumbCutVideoPicPath = GetViodeInfo.GetVideoThumbFirstBitmap(this._sourceUrl);
            }
        }

        /// <summary>
        /// Forwards the cutter's progress value unchanged to Percent.
        /// </summary>
        private void VideoCut_ProgressChanged(int process)
        {
            this.Percent = process;
        }

        private void VideoCut_Completed(bool result)
        {
            this._isSupportSpeedCut = result;
            // Three outcomes: failure shows the finish text, deletes the output and reports an
            // error; success at Percent 100 shows the finish text; success below 100 only deletes
            // the output and leaves the button text unchanged.
            if (!result)
            {
                ButtonText = _finishStr;
                try
                {
                    File.Delete(this._targetUrl);
                }
                catch (Exception ex)
                {
                    SoftLogger.Logger.ErrorFormat(ttt(1279) + ex.Message);
                }
                CMessageBox.Show(LanguageCom.GetText(ttt(1278)), MsgTextCom.MsgCaptionStr2,
                       CMessageBoxButton.OK, CMessageBoxImage.Information);
            }
            else if (this.Percent == 100)
            {
                ButtonText = _finishStr;
            }
            else
            {
                try
                {
                    File.Delete(this._targetUrl);
                }
                catch (Exception ex)
                {
                    SoftLogger.Logger.ErrorFormat(ttt(1279) + ex.Message);
                }
            }
        }

        /// <summary>
        /// Spans shorter than two seconds of frames are refused. Example: at 25 fps the minimum is
        /// 50 frames, so a span of 0 to 40 is rejected; with no frame rate the minimum is a fixed
        /// 50 frames.
        /// </summary>
        private bool StartConvert()
        {
            if (_endPosition - _startPosition < (this._frameRate > 0 ? this._frameRate * 2 : 50))
            {
                CMessageBox.Show(string.Format(LanguageCom.GetText(ttt(1281)), 2), MsgTextCom.MsgCaptionStr2,
                      CMessageBoxButton.OK, CMessageBoxImage.Information);
                return false;
            }
            SetUiInteraction();
            if (_isSoftEncode)
            {
                try
                {
                    // The index is shifted by one to skip the localized entry. Example: index 2
                    // with "1280*720;640*480" parses "640*480" into width 640 and height 480.
                    if (_selectIndexResolution > 0 && _selectIndexResolution - 1 < _setResolution.Length)
                    {
                        var temp = _setResolution[_selectIndexResolution - 1].Split('*');
                        var width = int.Parse(temp[0]);
                        var height = int.Parse(temp[1]);
                        _videoCoder = new VideoTranscoder(this.SourceUrl, this.TargetUrl, Soft.VideoBase.TranscoderType.Mpeg2, width, height);
                    }
                }
                catch (Exception)
                {
                    // A parse failure resets the resolution config to GlobalConfig.ResolutionStr,
                    // rebuilds the list, reports the error and closes the dialog.
                    GlobalConfig.Transcodeini[ttt(1272), false] = GlobalConfig.ResolutionStr;
                    GetResolution();
                    CMessageBox.Show(LanguageCom.GetText(ttt(1282)), MsgTextCom.MsgCaptionStr2,
                       CMessageBoxButton.OK, CMessageBoxImage.Information);
                    _owerControl.Close();
                    return false;
                }
            }
            else
            {
                #region 硬编码转码
                _videoCoder = new VideoTranscoder(this.SourceUrl, this.TargetUrl, Soft.VideoBase.TranscoderType.Mpeg2, true);
                #endregion
            }
            // The span is handed to the transcoder before it starts, and both events are attached
            // before Start.
            _videoCoder.StartPosition = this.StartPosition;
            _videoCoder.EndPosition = this.EndPosition;
            _videoCoder.ProgressChanged += VideoCoder_ProgressChanged;
            _videoCoder.Completed += VideoCoder_Completed;
            var ret = _videoCoder.Start();
            // The thumbnail is taken whatever Start returned, so the output can be listed on
            // close.
            _thumbCutVideoPicPath = GetViodeInfo.GetVideoThumbFirstBitmap(this._sourceUrl);
            return ret;
        }

        /// <summary>
        /// Needs a thumbnail; if none was taken and the last cut reported success, one is made from
        /// the source now, and if there is still none nothing is listed.
        /// </summary>
        private void AddCutVideoToList(string cutVideoPath)
        {
            if (string.IsNullOrEmpty(_thumbCutVideoPicPath))
            {
                if (_isSupportSpeedCut)
                {
                    _thumbCutVideoPicPath = GetViodeInfo.GetVideoThumbFirstBitmap(this._sourceUrl);
                }
                if (string.IsNullOrEmpty(_thumbCutVideoPicPath)) return;
            }
            var recOper = this._mainOper.RecordOper;
            // Switches the record view to tab index 1 before the entry is added.
            recOper.TabSelectIndex = 1;
            // The thumbnail path must be absolute, or the Uri constructor throws.
            var picDetailData = new PicDetailData(recOper)
            {
                IsCutVideo = true,
                PicPath = this._targetUrl,
                VideoPath = this._sourceUrl,
                CutVideoPath = cutVideoPath,
                ImageUri = new Uri(_thumbCutVideoPicPath, UriKind.Absolute),
                PicTime = string.Format(ttt(1283), this._startSeconds, this._endSeconds)
            };
            // Entries are grouped by source video: the new entry goes to the top of an existing
            // group, or a new group is created at the top of the list.
            var picListControl = recOper.PicControls.FirstOrDefault(p => p.VideoPath == this._sourceUrl);
            if (picListControl != null)
            {
                picListControl.IsOpen = true;
                picListControl.ListBoxData.Insert(0, picDetailData);
            }
            else
            {
                var nPicListControl = new PicListControl(recOper)
                {
                    VideoPath = this._sourceUrl,
                    VideoName = Path.GetFileName(this._sourceUrl),
                    IsOpen = true
                };
                nPicListControl.ListBoxData.Insert(0, picDetailData);
                recOper.PicControls.Insert(0, nPicListControl);
            }
            // Cleared so the same thumbnail is not reused for a later entry.
            _thumbCutVideoPicPath = "";
        }
        /// <summary>
        /// Sets the finish text first, which re-enables saving, then Percent 100, so a later close
        /// lists the output.
        /// </summary>
        private void VideoCoder_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            ButtonText = _finishStr;
            Percent = 100;
        }

        private void VideoCoder_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.Percent = e.ProgressPercentage;
        }

        #region BuildGif

        /// <summary>
        /// Prepares the GIF writer and the queue, opens the decoder, moves it to StartPosition and
        /// starts AddGifPicture on a new thread to drain the queue. If the source cannot be opened,
        /// it returns before any thread starts.
        /// </summary>
        private void StartSaveGif()
        {
            SetUiInteraction();
            _gifOperator = new BuildGIFOperator();
            _gifOperator.Init(this._targetUrl);
            // Only every second frame in the span is queued, so the expected picture count is half
            // the span length. This count is the denominator for progress, so it is kept at 1 or
            // more.
            _totalPicNum = Math.Max(1, (_endPosition - _startPosition) / 2);
            _videoDec = new VideoDecoder();
            _frameQueue = Queue.Synchronized(new Queue());
            var ret = _videoDec.Open(this.SourceUrl);
            if (!ret)
            {
                return;
            }
            FrameDataDecodedCallback frameCallback = FrameDataDecodedCallback;
            // Only the frame-data callback is registered.
            _videoDec.SetCallback(null, frameCallback, null);
            _videoDec.Start();
            _videoDec.SetPosition(this._startPosition);
            var endThread = new Thread(AddGifPicture);
            endThread.Start();
        }

        /// <summary>
        /// Reports a stall: seconds count from the first call, a position snapshot is taken at each
        /// multiple of 5 above 5, and a call exactly 5 seconds after it with the same position
        /// returns true. Example: snapshot 300 at second 10 and still 300 at second 15 gives true;
        /// before the first snapshot both values are 0, so position 0 at second 5 also counts.
        /// </summary>
        private bool IsTimeout(int pos)
        {
            var result = false;
            // dtStart starts as default(DateTime), year 1, so the first call sets it; timing also
            // restarts when the year changes.
            if (dtStart.Year != DateTime.Now.Year)
            {
                dtStart = DateTime.Now;
            }
            var timeSpan = DateTime.Now - dtStart;
            var second = (int)timeSpan.TotalSeconds;
            if (second - _lastRecord == 5 && _initial == pos)
            {
                result = true;
            }
            if (second > 5 && second % 5 == 0)
            {
                _lastRecord = second;
                _initial = pos;
            }
            return result;
        }

        /// <summary>
        /// Runs on the decoder's callback thread. Frames are dropped when there is no GIF writer,
        /// no data, or YV12 or YUY2 data.
        /// </summary>
        private void FrameDataDecodedCallback(int index, FrameData data)
        {
            if (_gifOperator == null)
            {
                return;
            }
            if (data == null || data.ChromaType == ChromaType.Yv12 || data.ChromaType == ChromaType.Yuy2)
            {
                return;
            }
            // Throttles the decoder by 200 ms per frame while more than five bitmaps wait.
            if (_frameQueue.Count > 5)
                Thread.Sleep(200);
            var frameBitmap = data.ToBitmap();
            if (frameBitmap == null) return;
            // The position updates before the range check, so AddGifPicture sees the decoder pass
            // EndPosition even though those frames are not queued.
            _curPosition = index;
            if (index < _startPosition || index > _endPosition)
            {
                return;
            }
            // Example: frames 100 to 110 are 11 in-range frames; counts 2, 4, 6, 8 and 10 are
            // queued, five frames, matching _totalPicNum of 10 / 2 = 5.
            _recPicNum++;
            if (_recPicNum % 2 != 0)
            {
                return;
            }
            _frameQueue.Enqueue(frameBitmap);
        }

        /// <summary>
        /// Consumer thread: it leaves when the stop event is set, when the decoder passes
        /// EndPosition, or when IsTimeout reports a stall; the last two finish the GIF and stop
        /// every worker.
        /// </summary>
        private void AddGifPicture()
        {
            while (true)
            {
                if (_stopGifEvent.WaitOne(0, false)) break;
                // Ends on reaching EndPosition or on a stall. OnStoped calls Stop before setting
                // Percent to 100. Stop also sets _stopGifEvent.
                if (_curPosition >= _endPosition || IsTimeout(_curPosition))
                {
                    if (_gifOperator != null)
                    {
                        _gifOperator.FinishBuildGif();
                    }
                    OnStoped();
                    break;
                }
                if (_frameQueue == null)
                {
                    Thread.Sleep(500);
                    continue;
                }
                // Each bitmap is disposed after it is added to the GIF. Example: 3 of 5 expected
                // pictures gives 60 percent, and the value is held between 1 and 100.
                for (var i = 0; i < _frameQueue.Count; i++)
                {
                    if (_stopGifEvent.WaitOne(0, false))
                    {
                        if (_gifOperator != null)
                        {
                            _gifOperator.FinishBuildGif();
                        }
                        break;
                    }
                    using (var bt = (Bitmap)(_frameQueue.Dequeue()))
                    {
                        if (bt == null) continue;
                        _gifPicNum++;
                        if (_gifOperator != null) _gifOperator.AddGIFPic(bt);
                    }
                    var percent = _gifPicNum * 100 / _totalPicNum;
                    if (percent == 0)
                    {
                        percent = 1;
                    }
                    if (percent >= 100)
                    {
                        percent = 100;
                    }
                    Percent = percent;
                }
            }
            // Runs on every loop exit, including a stop from Stop, so the dialog ends with the
            // finish text and full progress.
            ButtonText = _finishStr;
            Percent = 100;
        }

        /// <summary>
        /// Releases only the stop event; call it after every GIF job has ended, since Stop and
        /// AddGifPicture both use that event.
        /// </summary>
        public void Dispose()
        {
            _stopGifEvent.Dispose();
        }
        #endregion
    }
}
