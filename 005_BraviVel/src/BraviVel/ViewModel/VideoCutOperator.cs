/*
 * View model that cuts a frame range out of a source video into a target file on a worker thread
 * while a window shows the progress. Start first checks the target drive's free space. StartCut
 * then runs on a new thread: it fills a CutVideoParam from the path and frame fields, registers
 * the completion and progress callbacks on CutVideo and starts it. Progress callbacks set Percent,
 * which raises change notices for both Percent and Msg. On completion the code either sets
 * ButtonText or deletes the unfinished target. CutVideo and the path and frame values need to be
 * set before Start, because StartCut uses them without checks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Soft.Controls.Wpf;
using Soft.Core;
using Soft.VideoBase;
using BraviVel.Model.Data;

namespace BraviVel.ViewModel
{
    /// <summary>
    /// 视频剪切转化
    /// </summary>
    public class VideoCutOperator : ViewModelBase
    {
        private string _sourceUrl;            //待转化的文件
        private string _targetUrl;            //转化后的文件
        private int _startPosition;          //起始帧数
        private int _endPosition;            //终止帧数
        private int _totalFrame;             //总帧数
        private int _percent;                //当前进度
        private string _buttonText;
        private string _FormTitle;

        /// <summary>
        /// The control that CloseCmd closes; it is set once, in the constructor.
        /// </summary>
        private IControlBase owerControl;

        /// <summary>
        /// 待转化的文件
        /// </summary>
        public string SourceUrl
        {
            get { return _sourceUrl; }
            set { _sourceUrl = value; }
        }

        /// <summary>
        /// 转化后的文件
        /// </summary>
        public string TargetUrl
        {
            get { return _targetUrl; }
            set
            {
                // Null or empty values are ignored, so the target path set earlier is kept.
                if (string.IsNullOrEmpty(value))
                    return;
                _targetUrl = value;
            }
        }

        /// <summary>
        /// 起始帧数
        /// </summary>
        public int StartPosition
        {
            get { return _startPosition; }
            set { _startPosition = value; }
        }

        /// <summary>
        /// 终止帧数
        /// </summary>
        public int EndPosition
        {
            get { return _endPosition; }
            set { _endPosition = value; }
        }

        /// <summary>
        /// 总帧数
        /// </summary>
        public int TotalFrame
        {
            get { return _totalFrame; }
            set { _totalFrame = value; }
        }

        /// <summary>
        /// 当前转化进度
        /// </summary>
        public int Percent
        {
            get { return _percent; }
            set 
            {
                _percent = value;
                NotifyChange("Percent");
                // Msg is computed from _percent, so its change notice is raised together with
                // Percent.
                NotifyChange("Msg");
            }
        }

        /// <summary>
        /// 按钮文本
        /// </summary>
        public string ButtonText
        {
            get { return _buttonText; }
            set
            {
                _buttonText = value;
                NotifyChange("ButtonText");
            }
        }

        /// <summary>
        /// 窗体标题
        /// </summary>
        public string FormTitle
        {
            get { return _FormTitle; }
            set
            {
                _FormTitle = value;
                NotifyChange("FormTitle");
            }
        }

        public string Msg
        {
            // For example, _percent 45 gives "45%已转换完成".
            get { return _percent+"%" +"已转换完成"; }
        }

        public VideoCutOperator(IControlBase control)
        {
            // The backing field is set directly, so no change notice is raised while the object is
            // being built.
            _buttonText = "开始";
            owerControl = control;
        }

        private ICommand _browserCmd;
        public ICommand BrowserCmd
        {
            get
            {
                // The command is created on first read and then reused; its parameter is ignored.
                return _browserCmd ?? (_browserCmd = new DelegateCommand(x => OnBrowsered()));
            }
        }

        /// <summary>
        /// 打开文件所在目录
        /// </summary>
        private void OnBrowsered() {
            try {
                ProcessStartInfo processStartInfo = new ProcessStartInfo("explorer.exe");

                // When the target file exists, Explorer opens with that file selected; otherwise
                // its folder is selected. Any failure to start Explorer is swallowed.
                if (File.Exists(_targetUrl))
                    processStartInfo.Arguments = @"/e,/select," + _targetUrl;
                else
                    processStartInfo.Arguments = @"/e,/select," + Path.GetDirectoryName(_targetUrl);

                processStartInfo.WindowStyle = ProcessWindowStyle.Normal;
                Process.Start(processStartInfo);
            }
            catch {
            }
        }

        /// <summary>
        /// 开始转化
        /// </summary>
        public bool Start()
        {
            // The space check runs on the calling thread and may show a message box. The cut runs
            // on a new foreground thread, so Start returns true before the cut ends.
            if (!CheckTrancoderFileLength())
                return false;
            Thread thread = new Thread(new ThreadStart(StartCut));
            thread.Start();

            return true;
        }

        /// <summary>
        /// 视频转化
        /// </summary>
        private void StartCut()
        {
            CutVideoAbstract.CutVideoParam param = new CutVideoAbstract.CutVideoParam();

            param.EndFrame = _endPosition;
            param.FileName = _sourceUrl;
            param.StartFrame = _startPosition;
            param.SaveFileName = _targetUrl;

            // The percents are fractions of the whole video and are set only when TotalFrame is
            // known; for example, frames 250 to 750 of 1000 give 0.25 and 0.75.
            if (_totalFrame > 0)
            {
                param.StartPercent = (float)_startPosition / (float)_totalFrame;
                param.EndPercent = (float)_endPosition / (float)_totalFrame;
            }

            CutVideo.SetCutParam(param);

            CutVideo.SetCutVideoOverEvent(new CutVideoAbstract.CutVideoOverEventHandler(VideoCut_Completed));

            CutVideo.SetCutVideoProgressEvent(new CutVideoAbstract.CutVideoProgressEventHandler(VideoCut_ProgressChanged));

            CutVideo.Start();
        }

        /// <summary>
        /// 视频转化结束事件
        /// </summary>
        private void VideoCut_Completed(bool result)
        {
            // A failed cut resets the button to 开始, deletes the partial target (logging a failed
            // delete) and shows a warning box.
            if (!result)
            {
                ButtonText = "开始";
                try {
                    File.Delete(_targetUrl);
                }
                catch (Exception ex) {
                    LogPrinter.WriteWithDate("删除文件出错：" + ex.Message);
                }
                CMessageBox.Show("视频进行了格式转化，\n\r因此转换花费了较长的时间，请耐心等待。", "警告消息", CMessageBoxButton.OK, CMessageBoxImage.Warning);
                return;
            }

            // A successful run counts as finished only if the last progress value was exactly 100;
            // otherwise the output is deleted and ButtonText is left unchanged.
            if (Percent == 100)
            {
                ButtonText = "完成";
            }
            else
            {
                try {
                    File.Delete(_targetUrl);
                }
                catch (Exception ex) {
                    LogPrinter.WriteWithDate("删除文件出错：" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 视频转化进度事件
        /// </summary>
        /// <param name="process"></param>
        private void VideoCut_ProgressChanged(int process)
        {
            // Each progress report goes through the Percent setter, so bound views update Percent
            // and Msg.
            Percent = process;
        }

        /// <summary>
        /// 转化前检查硬盘剩余空间是否足够。
        /// </summary>
        /// <returns></returns>
        private bool CheckTrancoderFileLength()
        {
            // Exceptions from these path and file lookups, such as a missing source file, are not
            // caught here and reach the caller of Start.
            string root = Path.GetPathRoot(_targetUrl);  //获取指定目录所在硬盘的根目录；  
            DriveInfo driverInfo = new DriveInfo(root);
            FileInfo fileInf = new FileInfo(_sourceUrl);

            long fileMaxLength = fileInf.Length;
            if (TotalFrame > 0)
                fileMaxLength = (long)((double)(_endPosition - _startPosition) / _totalFrame * fileInf.Length);

            if (fileMaxLength > driverInfo.TotalFreeSpace)  //判断剩余空间是否足够转换该文件  
            {
                CMessageBox.Show("硬盘剩余空间不足！", "提示", CMessageBoxButton.OK, CMessageBoxImage.Information);
                return false;
            }

            // sizeG is 1,073,741,824; the L suffix makes it long, so 4 * sizeG (4,294,967,296)
            // does not overflow int.
            const long sizeG = 1024 * 1024 * 1024L;
            // FAT32 does not allow files of 4 GiB or more, so a larger estimated output on a FAT32
            // drive is refused.
            if (fileMaxLength > 4 * sizeG && driverInfo.DriveFormat == "FAT32")  //如果格式为FAT32且文件大于4G则不可以转化该文件  
            {
                CMessageBox.Show("\n硬盘类型为FAT32，该类型仅支持小于4G的文件！", "提示", CMessageBoxButton.OK, CMessageBoxImage.Information);
                return false;
            }

            return true;
        }

        private ICommand _closeCmd;
        public ICommand CloseCmd
        {
            get
            {
                // The command parameter is passed on unchanged as the close flag.
                return _closeCmd ?? (_closeCmd = new DelegateCommand(x => OnClosed(x)));
            }
        }

        /// <summary>
        /// 窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        private void OnClosed(object sender)
        {
            string flag = sender as string;
            // "X" asks for confirmation, aborts an unfinished cut and closes; "N" closes without
            // asking or stopping; any other value, or a parameter that is not a string, does
            // nothing.
            if(flag == "X")
            {
                CMessageBoxResult cbr = CMessageBox.Show("退出窗口视频转化过程将停止\n\r确定要退出吗 ?","退出提示",CMessageBoxButton.YesNo,CMessageBoxImage.Question);

                // Only an explicit No cancels; any other result goes on to stop and close.
                if (cbr == CMessageBoxResult.No) return;
               
                OnStoped();

                owerControl.Close();
            }

            if (flag == "N")
                owerControl.Close();
        }

        /// <summary>
        /// 转化停止
        /// </summary>
        private void OnStoped()
        {
            Stop();
        }

        /// <summary>
        /// 停止视频转化
        /// </summary>
        /// <returns></returns>
        private bool Stop()
        {
            try
            {
                // Abort is requested only while CutVideo exists and progress is below 100; a
                // failed abort returns false, which OnStoped ignores.
                if (CutVideo != null && Percent < 100)
                    CutVideo.Abort();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The cutter instance, assigned from outside; StartCut, Stop and the callbacks all use it.
        /// </summary>
        public CutVideoAbstract CutVideo;
    }
}
