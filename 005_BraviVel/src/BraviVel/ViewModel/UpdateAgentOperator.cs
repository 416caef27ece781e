/*
 * Runs a background software update and exposes its progress and messages as bound properties for
 * a WPF view. StartUpdateSoft starts a thread running UpdateSoft, which asks an update service for
 * the newest version and compares the server's file list with the installed files. It then reuses
 * files already staged in the Update folder and downloads the rest over FTP into that folder.
 * Finally it launches PEFastUpdata.exe, either at once or after the user agrees. The worker thread
 * and the UI share _runout, _updatedCount, _outTime and _ftpOper, and Destroy resets them to stop
 * a run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using BraviVel.Client.INet;
using BraviVel.Client.INet.V2;
using BraviVel.Model.Common;
using Soft.Controls.Wpf;
using Soft.Logging;

namespace BraviVel.ViewModel
{
    public class UpdateAgentOperator : ViewModelBase
    {
        public UpdateAgentOperator()
        {
            // The private notice event is wired once here, so the Yes/No box shown by
            // ReminderRunUpdate can start the updater through this handler.
            NoticeWndCloseEvent += UpdateAgentOperator_NoticeWndCloseEvent;
            LanguageCom.GetInstance("Lang").LanguageChanged +=
                UpdateAgentOperator_LanguageChanged;
            // Loads the localized texts once at construction; the handler above reloads them
            // whenever the language changes.
            LanguageChanged();
        }

        private void UpdateAgentOperator_LanguageChanged(object sender, EventArgs e)
        {
            LanguageChanged();
        }

        /// <summary>
        /// Refreshes the cached texts used to build and recognize status messages. It also resets
        /// BtnMsg, so a language switch puts the button label back to its default.
        /// </summary>
        private void LanguageChanged()
        {
            _fileDownloadStr =
                LanguageCom.GetText("update_fileDownloadStr");
            _fileDownloadFomatStr1 =
                LanguageCom.GetText("update_fileDownloadFomatStr1");
            _fileDownloadFomatStr2 =
                LanguageCom.GetText("update_fileDownloadFomatStr2");
            _checkUpdateStr =
                LanguageCom.GetText("update_checkUpdateStr");
            _fileUpdate =
                LanguageCom.GetText("update_fileUpdate");
            BtnMsg = LanguageCom.GetText("update_btnMsg");
            _serivceMsg1 = LanguageCom.GetText("update_serivceMsg1");
            _serivceMsg2 = LanguageCom.GetText("update_serivceMsg2");
        }


        #region 界面约束值

        private string _fileDownloadStr;
        private string _fileDownloadFomatStr1;
        private string _fileDownloadFomatStr2;
        private string _checkUpdateStr;
        private string _fileUpdate;
        private string _serivceMsg1;
        private string _serivceMsg2;

        private int _progressBarValue;

        public int ProgressBarValue
        {
            get => _progressBarValue;
            set
            {
                _progressBarValue = value;
                NotifyChange("ProgressBarValue");
            }
        }

        private string _msg = "";

        public string Msg
        {
            get => _msg;
            set
            {
                _msg = value ?? "";
                NotifyChange("Msg");
            }
        }

        private string _btnMsg;

        //按钮文本,下载中就转放弃更新
        public string BtnMsg
        {
            get => _btnMsg;
            set
            {
                _btnMsg = value;
                NotifyChange("BtnMsg");
            }
        }

        private Visibility _progressbarVisiable = Visibility.Collapsed;

        public Visibility ProgressbarVisiable
        {
            get => _progressbarVisiable;
            set
            {
                _progressbarVisiable = value;
                NotifyChange("ProgressbarVisiable");
            }
        }

        private TextAlignment _msgAlign = TextAlignment.Center;

        public TextAlignment MsgAlign
        {
            get => _msgAlign;
            set
            {
                _msgAlign = value;
                NotifyChange("MsgAlign");
            }
        }

        #endregion

        #region 功能模块

        /// <summary>
        /// Set by StartUpdateSoft and cleared when UpdateSoft ends or Destroy runs. It allows only
        /// one update thread at a time.
        /// </summary>
        private bool _isRunnig;
        private bool _isReplace;

        /// <summary>
        /// 开始更新
        /// </summary>
        public void StartUpdateSoft(bool isReplace)
        {
            // These resets happen before the running check, so a repeated call made during a run
            // still clears the stop flag and changes _isReplace for the thread already working.
            _outTime = 0;
            _runout = false;
            _isReplace = isReplace;
            if (_isRunnig)
            {
                SoftLogger.Logger.Info("Log_StartUpdateRepeat");
                return;
            }

            _isRunnig = true;
            _thUpdate = new Thread(UpdateSoft);
            _thUpdate.Start(_isReplace);
        }

        /// <summary>
        /// 主更新方法,先检查更新,在比对更新文件,然后是替换文件和更新
        /// </summary>
        /// <param name="obj">是否开始替换 true 替换 </param>
        private void UpdateSoft(object obj)
        {
            // Runs on the worker thread; the bound properties set below raise NotifyChange from
            // this thread.
            List<UpdateFileDetail> fileList = new List<UpdateFileDetail>();
            // A true result means there is nothing to download: the check failed, no response came
            // back, the server sent an alert, or no file differs.
            bool nomessage = CheckVersion(ref fileList);
            if (!nomessage)
            {
                MsgAlign = TextAlignment.Right;
                ProgressbarVisiable = Visibility.Visible;
                //检查旧文件是否有部分存储,如果有就不必再下载解压
                List<UpdateFileDetail> downFlist = new List<UpdateFileDetail>();
                // A true result means every needed file is already staged in the Update folder.
                // The || below then skips the FTP download.
                bool haveExeFile = CheckDownloadFiles(ref downFlist);
                //新增需要下载的部分
                haveExeFile = haveExeFile || DownloadFilesFromFtp(downFlist);
                if (haveExeFile)
                {
                    // Both branches below need the full file set. Replace mode launches the
                    // updater at once, and otherwise the user is notified first.
                    ProgressBarValue = 100;
                    Thread.Sleep(1000);
                    //从按钮处开始启动,或者直接启动
                    if (_isReplace)
                    {
                        RunUpdateEXE();
                    }
                    else
                    {
                        ReminderRunUpdate();
                    }
                }
            }
            else
            {
                BtnMsg = "update_btnMsgOk";
            }

            // Clearing the flag here lets a later StartUpdateSoft start a new thread, even after
            // an early stop.
            SoftLogger.Logger.Info("Log_stopUpdateSoft");
            _isRunnig = false;
        }

        //当更新完成了后提示是否运行
        private void ReminderRunUpdate()
        {
            // Listeners are told that the download finished before any dialog is shown.
            if (UpdateCompleteFiles != null)
            {
                UpdateCompleteFiles(null, null);
            }

            // A large version gap skips the question: an information box is shown and the updater
            // starts. A smaller gap asks Yes/No, and the answer comes back through
            // NoticeWndCloseEvent.
            if (CompareDifferNum())
            {
                CMessageBox.Show(LanguageCom.GetText("update_FileDownloadSucess"),
                    MsgTextCom.MsgCaptionStr1, CMessageBoxButton.OK,
                    CMessageBoxImage.Information);
                RunUpdateEXE();
            }
            else
            {
                CMessageBox.ShowNotice(
                    string.Format(LanguageCom.GetText("update_UpdateAuto"), _rspDataNew.Version),
                    MsgTextCom.MsgCaptionStr1, CMessageBoxButton.YesNo,
                    CMessageBoxImage.Question, NoticeWndCloseEvent);
            }
        }

        //接收警告框的回调来运行更新
        private void UpdateAgentOperator_NoticeWndCloseEvent(Object sender)
        {
            // A sender that is not a CMessageBoxResult becomes the default value, so only an
            // explicit Yes starts the updater.
            CMessageBoxResult result = sender as CMessageBoxResult? ?? default(CMessageBoxResult);
            if (result == CMessageBoxResult.Yes)
            {
                RunUpdateEXE();
            }
        }

        private event Action<Object> NoticeWndCloseEvent;

        public event EventHandler UpdateCompleteFiles;

        //是否需要启动更新程序
        private bool CompareDifferNum()
        {
            //本地的版本号
            string verNum = ConfigCom.GetVersionString().Replace("V", "");
            int localNum = 0, serverNum = 0;
            int.TryParse(verNum, out localNum);

            verNum = _rspDataNew.Version.Replace("V", "");
            int.TryParse(verNum, out serverNum);

            int differ = Math.Abs(localNum - serverNum);
            return differ >= 5 ? true : false;
        }

        //更新程序相关
        private bool DownloadFilesFromFtp(List<UpdateFileDetail> fList)
        {
            // Downloads write into _dirUpdate, so the folder must exist before the FTP client is
            // used.
            if (!Directory.Exists(_dirUpdate))
            {
                Directory.CreateDirectory(_dirUpdate);
            }

            try
            {
                // The FTP address is built from the server response: host, port and the remote
                // folder. The per-file paths added later are relative to that folder.
                _ftpOper = new FtpControler(_rspDataNew.FtpUser, _rspDataNew.FtpPass)
                {
                    Address =
                        $"ftp://{_rspDataNew.FtpIp}:{_rspDataNew.FtpPort}/{_rspDataNew.DirName}"
                };
            }
            catch
            {
                SoftLogger.Logger.Info("Err_ConnectUpdateServer");
                return false;
            }


            // The result of the download loop becomes this method's result. The marker file below
            // is written whatever that result is.
            bool t = DownEveryFile(fList);

            Msg = string.Format(_fileDownloadFomatStr2, _updatedCount);
            try
            {
                // When the response asks for deletion, a marker file named PEDELETENEWFILE is
                // written in the temp folder, with its own path as its content.
                if (_rspDataNew.IsNeedDelete)
                {
                    string filePath = Path.Combine(Path.GetTempPath(), "PEDELETENEWFILE");
                    File.WriteAllText(filePath, filePath);
                }
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Info(ex.Message);
            }


            return t;
        }

        //检查应用更新程序的版本
        private bool CheckVersion(ref List<UpdateFileDetail> fList)
        {
            // At most two endpoints are tried: the first, then the second if the first throws.
            List<string> urlList = ClientNet.MatchService.UpdateServices();
            Msg = _checkUpdateStr;
            bool keeprun;
            // The server list may hold fewer than two endpoints; a missing one is an empty address,
            // which fails like an unreachable one.
            string url = urlList.Count > 0 ? urlList[0] : "";
            try
            {
                keeprun = CheckUpdate(url);
            }
            catch (Exception)
            {
                url = urlList.Count > 1 ? urlList[1] : "";
                try
                {
                    keeprun = CheckUpdate(url);
                }
                catch (Exception exception)
                {
                    // Both endpoints failed: the network check runs and the exception text is
                    // shown to the user.
                    ClientNet.MatchService.CheckNetWork();
                    Msg = exception.Message;
                    keeprun = false;
                }
            }

            if (keeprun)
            {
                string btnmsg = LanguageCom.GetText("update_btnMsg");
                // A successful check with no response data is treated as "nothing to update".
                if (_rspDataNew == null)
                {
                    BtnMsg = btnmsg;
                    return true;
                }

                // Only this path fills fList and returns false, which tells UpdateSoft to continue
                // downloading.
                fList = GetUpdateFileList();
                if (fList.Count == 0)
                {
                    Msg = _serivceMsg2;
                    BtnMsg = btnmsg;
                    return true;
                }

                return false;
            }

            return true;
        }

        //一点一点的下载文件
        private bool DownEveryFile(List<UpdateFileDetail> fList)
        {
            int filenum = fList.Count;
            foreach (UpdateFileDetail updateFile in fList)
            {
                // Destroy sets _runout, so the loop stops before the next file starts. A file
                // already downloading is not interrupted here.
                if (_runout)
                {
                    return false;
                }

                Msg = string.Format(_fileDownloadStr + "(" + updateFile.ExactSizeString + ")",
                    _updatedCount, filenum);
                // Integer percentage of files finished before this one. For example, 3 of 8 gives
                // 300 / 8 = 37.
                ProgressBarValue = _updatedCount * 100 / filenum;
                string localPath = $"{_dirUpdate}{updateFile.FileName}";
                // The server-supplied relative name is resolved against the Update folder. A name
                // like "..\x.dll" resolves outside it, so the run stops without downloading.
                if (!IsInsideUpdateDir(localPath))
                {
                    SoftLogger.Logger.Info("Log_downloadUpdateFileError");
                    Msg = _serivceMsg1;
                    BtnMsg = LanguageCom.GetText("update_btnMsg");
                    return false;
                }

                if (!Directory.Exists(Path.GetDirectoryName(localPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(localPath));
                }

                // Remote files sit under a folder named after the new version, inside the FTP base
                // directory.
                string filePath = $"{_rspDataNew.Version}/{updateFile.FileName}";
                if (!DownLoadFile(filePath, localPath))
                {
                    Msg = _serivceMsg1;
                    BtnMsg = LanguageCom.GetText("update_btnMsg");
                    return false;
                }

                // The retry counter restarts after each file succeeds, so the retry limit applies
                // to each file separately.
                _outTime = 0;
                // The updater executable is placed straight into the application folder,
                // overwriting the old one, and removed from the staging folder. A failed copy is
                // only logged, and the loop continues.
                if (Path.GetFileName(localPath).ToLower() == "pefastupdata.exe")
                {
                    string agentDomain =
                        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PEFastUpdata.exe");
                    try
                    {
                        File.Copy(localPath, agentDomain, true);
                        File.Delete(localPath);
                        SoftLogger.Logger.Info("Log_CopyUpdateFileManual");
                    }
                    catch
                    {
                        SoftLogger.Logger.Info("Log_CopyUpdateFileManualException");
                    }
                }

                Msg = string.Format(_fileDownloadFomatStr1, filenum);
            }

            // Only when every file has been counted is the bar set to 100.
            if (filenum == _updatedCount)
            {
                ProgressBarValue = 100;
            }

            if (_ftpOper != null)
            {
                _ftpOper.Close();
            }

            return true;
        }

        //判断本地路径是否位于更新文件夹内
        private bool IsInsideUpdateDir(string path)
        {
            try
            {
                // The resolved path must be strictly longer than the base and start with it,
                // ignoring case. The Update folder itself, or a path elsewhere, returns false, and
                // so does a path that cannot be resolved.
                string baseDir = Path.GetFullPath(_dirUpdate);
                string fullPath = Path.GetFullPath(path);
                return fullPath.Length > baseDir.Length &&
                       fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        //如果检查更新网址有问题,就用备用网址
        private bool CheckUpdate(string url)
        {
            try
            {
                // Replace mode uses the plain request. Otherwise the auto request is tried first
                // and the plain request is used if it fails.
                if (_isReplace)
                {
                    _rspDataNew = ClientNet.MatchService.UpdateSoftWareRequest(url);
                }
                else
                {
                    try
                    {
                        _rspDataNew = ClientNet.MatchService.UpdateSoftWareAutoRequest(url);
                    }
                    catch
                    {
                        _rspDataNew = ClientNet.MatchService.UpdateSoftWareRequest(url);
                    }
                }
            }
            catch (Exception e)
            {
                // The URL and mode are logged, and the exception is rethrown so CheckVersion can
                // move on to the backup endpoint.
                SoftLogger.Logger.Info(url + _isReplace + e.Message);
                throw;
            }

            // MsgAlert means the server stops the update. The server's message is shown, or a
            // default text if it is empty, and false ends the run.
            if (_rspDataNew != null && _rspDataNew.VerifyState == VerifyUpdateState.MsgAlert)
            {
                Msg = string.IsNullOrEmpty(_rspDataNew.UpdateResponseMsg)
                    ? _serivceMsg2
                    : _rspDataNew.UpdateResponseMsg;
                //接收到要强制撤销更新的信息.
                return false;
            }


            return true;
        }

        //下载完成,启动EXE
        private void RunUpdateEXE()
        {
            Process p = new Process();
            // Starts the updater from the application folder with the "autorun" argument. The
            // download step placed the new executable in that folder.
            var proStartInfo = new ProcessStartInfo
                { FileName = "PEFastUpdata.exe", WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, Arguments = "autorun" };
            p.StartInfo = proStartInfo;
            p.Start();
        }

        //下载某一个文件
        private bool DownLoadFile(string filePath, string localPath)
        {
            // The method retries itself after each exception, sleeping one second each time.
            // _outTime starts at 0 for each file, so a file gets at most 30 attempts, about 30
            // seconds of retries, before false is returned.
            if (_outTime >= 30)
            {
                return false;
            }

            if (_ftpOper == null)
            {
                return false;
            }

            try
            {
                bool result = _ftpOper.DownLoadFile(filePath, localPath);
                // The count rises whenever the FTP call returns without throwing, including when
                // it returns false. It feeds the progress and status texts.
                _updatedCount++;
                return result;
            }
            catch (Exception e)
            {
                SoftLogger.Logger.ErrorFormat("Log_downloadUpdateFileError",
                    e.Message);
                Thread.Sleep(1000);
                _outTime++;
                return DownLoadFile(filePath, localPath);
            }
        }

        //使用本地文件和服务器上的比较取得需要更新的文件列表
        private List<UpdateFileDetail> GetUpdateFileList()
        {
            // The server's file list is compared with every file under the application folder,
            // subfolders included.
            List<UpdateFileDetail> oldfilelist = new List<UpdateFileDetail>(_rspDataNew.UpdateFileCollection.SystemFileDetailList);
            DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            List<FileInfo> newfilelist =
                new List<FileInfo>(d.GetFiles("*", SearchOption.AllDirectories));
            List<FileInfo> unuse;
            // Leftover local files are returned through the out parameter and ignored here.
            return CompareUpdateFile(oldfilelist, newfilelist, out unuse);
        }

        //比较升级文件夹和另一个文件夹,删除没有升级多余的文件,删除相同的文件,然后返回比较后需要下载更新的文件
        private List<UpdateFileDetail> CompareUpdateFile(List<UpdateFileDetail> newFile,
            List<FileInfo> oldFile,
            out List<FileInfo> uselessFile)
        {
            string newdir = AppDomain.CurrentDomain.BaseDirectory;

            List<UpdateFileDetail> updtlist = new List<UpdateFileDetail>();
            for (int i = 0; i < newFile.Count; i++)
            {
                bool isnotfind = true;
                for (int j = 0; j < oldFile.Count; j++)
                {
                    // The application base directory is removed from the full path to get a
                    // relative name, which is compared with FileName exactly (case matters).
                    if (newFile[i].FileName == oldFile[j].FullName.Replace(newdir, ""))
                    {
                        isnotfind = false;
                        string olsfile =
                            FileVersionInfo.GetVersionInfo(oldFile[j].FullName).FileVersion;
                        string newfile = newFile[i].Version;
                        if (newFile[i].Length != oldFile[j].Length)
                        {
                            updtlist.Add(newFile[i]);
                        }
                        else
                        {
                            if (newfile != null && !newfile.Equals(olsfile))
                            {
                                updtlist.Add(newFile[i]);
                            }
                        }

                        // A matched local file is removed from the caller's list. It cannot match
                        // twice, and the list ends up holding only unmatched files.
                        oldFile.Remove(oldFile[j]);
                        break;
                    }
                }

                if (isnotfind)
                {
                    updtlist.Add(newFile[i]);
                }
            }

            uselessFile = oldFile;
            return updtlist;
        }

        /// <summary>
        /// Uses the same comparison rules as CompareUpdateFile, this time against the staging
        /// folder. Only files that are missing or stale there are added to returnflist.
        /// </summary>
        private bool CheckDownloadFiles(ref List<UpdateFileDetail> returnflist)
        {
            List<UpdateFileDetail> fList = GetUpdateFileList();
            string localDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Update");
            if (!Directory.Exists(localDir))
            {
                // When no staging folder exists, every differing file must be downloaded.
                returnflist = fList;
                return false;
            }

            DirectoryInfo d = new DirectoryInfo(localDir);
            List<FileInfo> thefilelist =
                new List<FileInfo>(d.GetFiles("*", SearchOption.AllDirectories));
            for (int i = 0; i < fList.Count; i++)
            {
                bool isnotfind = true;
                for (int j = 0; j < thefilelist.Count; j++)
                {
                    // localDir has no trailing separator, so the leading separator is trimmed to
                    // get the relative form that FileName is compared with.
                    if (fList[i].FileName == thefilelist[j].FullName.Replace(localDir, "").TrimStart(Path.DirectorySeparatorChar))
                    {
                        isnotfind = false;
                        string olsfile =
                            FileVersionInfo.GetVersionInfo(thefilelist[j].FullName).FileVersion;
                        string newfile = fList[i].Version;
                        if (fList[i].Length != thefilelist[j].Length)
                        {
                            returnflist.Add(fList[i]);
                        }
                        else
                        {
                            if (newfile != null && !newfile.Equals(olsfile))
                            {
                                returnflist.Add(fList[i]);
                            }
                        }

                        thefilelist.Remove(thefilelist[j]);
                        break;
                    }
                }

                if (isnotfind)
                {
                    returnflist.Add(fList[i]);
                }
            }

            // True only when every differing file is already staged, meaning no download is
            // needed.
            return returnflist.Count == 0;
        }

        public void Destroy()
        {
            if (_thUpdate != null)
            {
                // Aborting the worker stops it mid-step. _runout also stops the download loop if
                // the thread keeps running.
                _thUpdate.Abort();
                _thUpdate = null;
            }

            _runout = true;
            _updatedCount = 0;
            if (_ftpOper != null)
            {
                _ftpOper.Close();
                _ftpOper = null;
            }

            _isRunnig = false;
        }

        public bool CheckIsUpdating()
        {
            // Infers whether a run is active from the current status text. Msg is compared with
            // the download, check and update texts cached by LanguageChanged.
            bool keep = Msg.Contains(_fileDownloadStr) ||
                        Msg == _checkUpdateStr ||
                        Msg == _fileUpdate;
            return keep;
        }

        #endregion

        #region 字段

        /// <summary>
        /// Ends with a backslash, so file names are appended by plain concatenation in
        /// DownEveryFile.
        /// </summary>
        private readonly string _dirUpdate =
            string.Format("{0}Update\\", AppDomain.CurrentDomain.BaseDirectory);
        private FtpControler _ftpOper;
        private int _updatedCount;
        private Thread _thUpdate;

        private UserUpdataSoftwareResponseV2 _rspDataNew;

        #endregion

        /// <summary>
        /// Stop flag set by Destroy and checked before each file. StartUpdateSoft clears it.
        /// </summary>
        private bool _runout;


        //检查是否发生网络错误的计数器
        private int _outTime;
    }
}
