/*
 * Checks for a program update on a worker thread, downloads any files it needs, and starts a
 * separate updater program. The view binds to the message, button text, progress and content
 * visibility properties. The constructor routes the service's progress callback into ProcessEvent,
 * and StartUpdateLib runs UpdateFileRequest on a new thread unless one is already running.
 * UpdateFileRequest sets Msg and BtnMsg for each outcome and clears the running flag when it
 * finishes. Destroy aborts the worker and disposes the service.
 */
using Microsoft.VisualBasic;
using BraviVel.Client.INet;
using BraviVel.Client.INet.V2;
using BraviVel.Model.Data;
using Soft.Controls.Wpf;
using log4net;
using Soft.Logging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Soft.Utils;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Resources;
using Size = System.Windows.Size;
using ListView = System.Windows.Controls.ListView;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Soft.Core;

namespace BraviVel.ViewModel
{
    public class UpdateLibrary : ViewModelBase
    {
        private readonly UpdateLibService _service;
        private UpdateContent _updateText;
        private Thread _thUpdate;
        /// <summary>
        /// Set by StartUpdateLib and cleared at the end of UpdateFileRequest or by Destroy; while
        /// it is true, further start requests are ignored.
        /// </summary>
        private bool _isRunnig;
        private bool _isReplace;
        private string _updateContent;
        private Visibility _contentVis;
        private string _msg;
        private string _btnMsg;
        private Visibility _progressbarVisiable;
        private int _progressBarValue;

        public UpdateLibrary()
        {
            _service = new UpdateLibService();
            _isRunnig = false;
            _isReplace = false;
            _updateContent = "";
            _contentVis = Visibility.Hidden;
            _msg = "";
            _btnMsg = Resources.GetString("TEXT_CLOSE");//"关闭";
            _progressbarVisiable = Visibility.Collapsed;
            _progressBarValue = 0;
            // Wiring the callback here means any progress the service reports during a run reaches
            // Msg and ProgressBarValue.
            _service.ProcessEvent = ProcessEvent;
        }

        private void ProcessEvent(int pro, string msg)
        {
            // Only a non-empty message that differs from the current one replaces Msg. For
            // example, ProcessEvent(40, "") moves the bar to 40 and keeps the current text.
            if (Msg != msg && !string.IsNullOrEmpty(msg))
                Msg = msg;
            // A value of zero or less is ignored, so a callback never moves the bar back to 0.
            if (ProgressBarValue != pro && pro > 0)
                ProgressBarValue = pro;
        }

        public bool IsRuning => _isRunnig;

        public void StartUpdateLib(bool isReplace)
        {
            // The flag is stored before the running check, so a call made while a worker is busy
            // still changes the mode that the running worker reads later in UpdateFileRequest and
            // RunUpdateExe.
            _isReplace = isReplace;
            if (_isRunnig) return;
            _isRunnig = true;
            _thUpdate = new Thread(UpdateFileRequest);
            _thUpdate.Start(_isReplace);
        }

        public string UpdateContent
        {
            get => _updateContent;
            set
            {
                _updateContent = value;
                RaisePropertyChanged(() => UpdateContent);
            }
        }


        public Visibility ContentVis
        {
            get => _contentVis;
            set
            {
                _contentVis = value;
                NotifyChange("ContentVis");
            }
        }

        /// <summary>
        /// Runs on the worker thread, so every property set here raises its change notification
        /// from that thread.
        /// </summary>
        private void UpdateFileRequest(object obj)
        {
            int errCode = 0;
            Msg = Resources.GetString("TEXT_CHECK_UPDATE");//"正在检查更新...";
            if (_service.CheckUpdate(ref errCode))
            {
                var result = _service.GetUpdateFileList();
                // An empty file list means there is nothing to fetch, and the user is told the
                // installed version is current.
                if (result.Count > 0)
                {
                    ProgressbarVisiable = Visibility.Visible;
                    _updateText = _service.GetUpdateText();
                    // The update description is optional; the content panel is shown only when the
                    // service returns one.
                    if (_updateText != null)
                    {
                        ContentVis = Visibility.Visible;
                        UpdateContent = _updateText.UpdateDetails;
                    }
                    var needDownloadFileList = new List<UpdateFileDetail>();
                    bool isOk = _service.CheckDownloadFiles(result, ref needDownloadFileList);
                    // Short-circuit evaluation: the download runs only when CheckDownloadFiles
                    // returns false, and it uses the list that call filled.
                    if (isOk || _service.DownloadFilesFromFtp(needDownloadFileList))
                    {
                        // Replace mode launches the updater at once; otherwise the user is asked
                        // first, and answering No leaves the downloaded files in place and ends
                        // the run.
                        if (_isReplace)
                        {
                            Msg = Resources.GetString("TEXT_UPDATA_EXE");//"正在启动更新...";
                            RunUpdateExe();
                        }
                        else
                        {
                            string msg = Resources.GetString("TEXT_UPDATA_ASK");//"已下载最新版本的文件，需要关闭BraviVel4星眸并运行更新程序，是否现在关闭BraviVel4星眸并运行?";
                            var result1 = CMessageBox.Show(msg, CMessageBoxButton.YesNo);
                            if (result1 == CMessageBoxResult.Yes)
                            {
                                RunUpdateExe();
                            }
                        }
                    }
                    else
                    {
                        Msg = Resources.GetString("TEXT_UPDATE_ERROR");//"更新文件，请点击关闭按钮后检查更新。";
                        BtnMsg = Resources.GetString("TEXT_CLOSE");
                    }

                }
                else
                {
                    Msg = Resources.GetString("TEXT_ALREADLY_LAST"); //已安装的版本是最新版本。
                    BtnMsg = Resources.GetString("TEXT_CLOSE");
                }
            }
            else
            {
                // Codes other than 1 and 2 leave Msg showing the checking text, but the button
                // still changes to Close.
                if (errCode == 1)
                {
                    Msg = Resources.GetString("TEXT_ALREADLY_LAST");//"已安装的版本是最新版本。";
                }
                else if (errCode == 2)
                {
                    Msg = Resources.GetString("TEXT_SERVICE_UNAVAILABLE");//"服务器不可用。";
                }
                BtnMsg = Resources.GetString("TEXT_CLOSE");
            }
            // Reached on every path that returns normally, so StartUpdateLib can start a new run
            // afterwards.
            _isRunnig = false;
        }

        /// <summary>
        /// The thread is aborted before the service is disposed, so the worker does not go on
        /// with a disposed service.
        /// </summary>
        public void Destroy()
        {
            if (_thUpdate != null)
            {
                _thUpdate.Abort();
                _thUpdate = null;
            }
            // _service is readonly and is not recreated here.
            _service.Dispose();
            _isRunnig = false;
        }

        public string Msg
        {
            get => _msg;
            set
            {
                // Null is stored as an empty string, so the binding never receives null.
                _msg = value ?? "";
                NotifyChange("Msg");
            }
        }

        public string BtnMsg
        {
            get => _btnMsg;
            set
            {
                _btnMsg = value;
                NotifyChange("BtnMsg");
            }
        }

        public Visibility ProgressbarVisiable
        {
            get => _progressbarVisiable;
            set
            {
                _progressbarVisiable = value;
                NotifyChange("ProgressbarVisiable");
            }
        }


        public int ProgressBarValue
        {
            get => _progressBarValue;
            set
            {
                _progressBarValue = value;
                NotifyChange("ProgressBarValue");
            }
        }
        /// <summary>
        /// Starts the updater from the application base directory with argument "1" in replace mode
        /// and "-1" otherwise. It does not wait for the updater or close this application.
        /// </summary>
        private void RunUpdateExe()
        {
            System.Diagnostics.Process updateProcess = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo updateProcessInfo = new System.Diagnostics.ProcessStartInfo
            {
                FileName = "BraviVelUpdate.exe",
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                Arguments = this._isReplace ? "1" : "-1"
            };
            updateProcess.StartInfo = updateProcessInfo;
            updateProcess.Start();
        }
    }
}
