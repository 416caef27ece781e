/*
 * Uploads a list of clue files to a remote service under a case picked from a paged case list that
 * is fetched from the server. Case pages are fetched on a worker task through PostData and turned
 * into DisplayClue items on the UI dispatcher by JsonDataToCaseInfo; the paging commands run the
 * same query again with a new page number. The upload command takes the files not yet marked as
 * sent and passes them one by one to a shared UpLoadViewLib on a worker task, then posts a case
 * summary through UpdateCaseInfo and PutResponseData. A successful summary post records the case
 * and its files in the static UploadAllCase list, which CheckListClueState reads to mark files as
 * sent. The isStartUpload flag stops that check from resetting file states while an upload runs.
 */
using BraviVel.Model;
using BraviVel.ViewModel.UploadAllResult;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Soft.Controls.Wpf;
using System.Threading.Tasks;
using Soft.Logging;
using System.Windows.Threading;
using Newtonsoft.Json;

namespace BraviVel.ViewModel
{
    /// <summary>
    /// 基础库上传界面
    /// </summary>
    public class UploadLibViewModel : ViewModelBase
    {
        /// <summary>
        /// 静态变量存储已上传的案件信息
        /// </summary>
        public static List<UploadCaseClues> UploadAllCase = new List<UploadCaseClues>();

        /// <summary>
        /// Set in the constructor and used in MatchSearchCases as a composite format string whose
        /// arguments are, in order, the current page, the page size 15, the user id and the search
        /// text.
        /// </summary>
        string serviceUrl = "";//查询服务的ULR
        private readonly Dispatcher _dispatcher;
        private readonly IcpLoginViewModel _loginViewModel;
        private string _txtSearch = "";
        //案件下拉列表字段
        private ObservableCollection<DisplayClue> _listCase = new ObservableCollection<DisplayClue>();
        private string _userName;
        private Visibility _userVis = Visibility.Collapsed;
        private Visibility _statisticVis = Visibility.Collapsed;
        private int _totalCount = 0;
        private int _currentPage = 0;
        private int _totalPage = 0;
        //上传列表字段
        private ObservableCollection<UpLoadCules> _listClues = new ObservableCollection<UpLoadCules>();
        private string _msg;
        private Visibility _msgVis = Visibility.Collapsed;
        /// <summary>
        /// Holds the rows parsed from the latest case response; ListCase is then refilled with the
        /// result of Clone() for each entry here.
        /// </summary>
        ObservableCollection<DisplayClue> _loadlistCase = new ObservableCollection<DisplayClue>();
        //翻页按钮
        private ICommand _prevCmd;
        /// <summary>
        /// Blocks a second page command while a page query is pending. It is set right after
        /// MatchSearchCases starts and is reset only at the end of the branch in JsonDataToCaseInfo
        /// that handles a parsed response with a non-zero record count.
        /// </summary>
        bool _isPageTurn = false;
        private ICommand _nextCmd;
        //取消按钮
        private ICommand _upCancelCmd;
        /// <summary>
        /// The one uploader used by both the upload task and the cancel command; its IsStop flag is
        /// how a cancel reaches the upload loop.
        /// </summary>
        private readonly UpLoadViewLib _upLoadFun = new UpLoadViewLib();
        private ICommand _uploadCmd;
        private bool _isCancelBtnEnable;
        private bool _isUploadBtnEnable = true;
        /// <summary>
        /// Set to SelectItem.Clone() when an upload starts; UpdateCaseInfo reads the case id, name
        /// and creation time from it rather than from the current selection.
        /// </summary>
        DisplayClue _upCase = null;
        /// <summary>
        /// 正在上传标志
        /// </summary>
        bool isStartUpload = false;
        public UploadLibViewModel(IcpLoginViewModel loginViewModel, ObservableCollection<UpLoadCules> listClue, Dispatcher dispatcher)
        {
            serviceUrl = EnvironmentDec.GetString(21488);
            _loginViewModel = loginViewModel;
            _dispatcher = dispatcher;
            // Sets page 1 and starts the query on a worker task; ListCase is filled later through
            // the dispatcher.
            InitCase();//初始化案件 仅案件编号

            ListClues = listClue;
            // Returns at once unless some case in ListCase is marked selected; entries built by
            // JsonDataToCaseInfo start unselected.
            CheckListClueState();
            if (UploadConfig.IsOnline)
            {
                UserVis = Visibility.Visible;
            }

        }


        #region ==============下拉案件列表==================
        /// <summary>
        /// 检查线索列表状态是不是已经上传成功
        /// </summary>
        private void CheckListClueState()
        {
            // With no case selected, or during an upload, file states are left untouched, so the
            // progress of a running upload is not overwritten.
            if (SelectItem == null||isStartUpload) return;
            // Every file is first reset to not sent; then the files remembered for the selected
            // case are marked as sent.
            foreach (var item1 in _listClues)
            {
                item1.UploadProgress = 0;
                item1.VisBar = Visibility.Collapsed;
                item1.UploadResult = EnvironmentDec.GetString(21762);
                item1.IsSuccess = false;
            }
            // Only the first UploadAllCase entry with the selected case id is used, because of the
            // return below. Paths are compared with string Equals, which is exact and
            // case-sensitive. Example: if case A recorded files x and y and the list holds x, y
            // and z, then x and y get progress 100 and success, while z stays reset and is later
            // returned by GetUploadFiles.
            foreach (var item in UploadAllCase)
            {
                if (item.CaseId == SelectItem.CaseId)
                {
                    foreach (var f in item.UploadFiles)
                    {
                        foreach (var c in ListClues)
                        {
                            if (c.FilePath.Equals(f))
                            {
                                c.UploadProgress = 100;
                                c.UploadResult = EnvironmentDec.GetString(21752);
                                c.IsSuccess = true;
                            }
                        }
                    }
                    return;
                }
            }
        }

        public void SelectItemChange()
        {
            CheckListClueState();
        }


        /// <summary>
        /// 获取需要上传的文件
        /// </summary>
        private ObservableCollection<UpLoadCules> GetUploadFiles()
        {
            ObservableCollection<UpLoadCules> uploadfiles = new ObservableCollection<UpLoadCules>();
            // Refreshes states first, so files already recorded for the selected case are left
            // out. The returned collection holds the same item objects as _listClues, so changes
            // made to them during the upload show in the bound list.
            CheckListClueState();//检查是否可以下传
            foreach (var item in _listClues)
            {
                if (!item.IsSuccess)
                {
                    uploadfiles.Add(item);
                }
            }
            return uploadfiles;
        }

        /// <summary>
        /// 案件列表属性
        /// </summary>
        public ObservableCollection<DisplayClue> ListCase
        {
            get { return _listCase; }
            set {
                this._listCase = value;
                NotifyChange(EnvironmentDec.GetString(21772));

            }
        }

        public string UserName
        {
            get
            {
                //这种情况，本不该到这个界面的
                if (_loginViewModel != null) _userName = _loginViewModel.UserName;
                return _userName;
            }
        }
        public Visibility UserVis
        {
            get { return _userVis; }
            set
            {
                _userVis = value;
                NotifyChange(EnvironmentDec.GetString(21792));
            }
        }
        public Visibility StatisticVis
        {
            get { return _statisticVis; }
            set
            {
                _statisticVis = value;
                NotifyChange(EnvironmentDec.GetString(21810));
            }
        }
        /// <summary>
        /// 结果总数
        /// </summary>
        public int TotalCount
        {
            get { return _totalCount; }
            set
            {
                this._totalCount = value;
                // Also toggles StatisticVis: visible only for a count above zero.
                StatisticVis = (_totalCount > 0) ? Visibility.Visible : Visibility.Collapsed;
                NotifyChange(EnvironmentDec.GetString(21838));

            }
        }

        /// <summary>
        /// 页数
        /// </summary>
        public int CurrentPage
        {
            get { return _currentPage; }
            set
            {
                this._currentPage = value;
                NotifyChange(EnvironmentDec.GetString(21862));

            }
        }

        /// <summary>
        /// 总页数
        /// </summary>
        public int TotalPage
        {
            get { return _totalPage; }
            set
            {
                this._totalPage = value;
                NotifyChange(EnvironmentDec.GetString(21888));

            }
        }

        /// <summary>
        /// 下拉选项被选中的项
        /// </summary>
        private DisplayClue SelectItem { get { return ListCase.FirstOrDefault(item => item.IsSelected); } }
        #endregion
        #region ==========线索列表属性===============

        public ObservableCollection<UpLoadCules> ListClues
        {
            get { return _listClues; }
            set
            {
                this._listClues = value;
                NotifyChange(EnvironmentDec.GetString(21910));
            }
        }
        #endregion

        /// <summary>
        /// 初始化案件查询
        /// </summary>
        private void InitCase()
        {
            // Sets the field directly, so no change notification is raised here.
            _currentPage = 1;

            MsgVis = Visibility.Collapsed;
            MatchSearchCases("");
        }

        /// <summary>
        /// 模糊查询案件列表
        /// </summary>
        public void MatchSearchCases(string search)
        {

            // Runs on the thread pool; _currentPage is read when the task runs. The fixed page
            // size 15 matches the paging arithmetic in JsonDataToCaseInfo.
            Task.Factory.StartNew(() =>
            {
                string url = string.Format(serviceUrl, _currentPage, 15, UploadConfig.UserId, search);
                string data = EnvironmentDec.GetString(24066);
                bool isSuccess = false;
                string responseResult = PostData(url, data, out isSuccess);
                JsonDataToCaseInfo(responseResult, isSuccess);

            });

        }
        /// <summary>
        /// 将返回的json数据转化为实体
        /// </summary>
        private void JsonDataToCaseInfo(string jsonResult,bool isSuccess)
        {
            // Without a dispatcher the response is dropped. Invoke makes the worker wait until the
            // UI-thread handler finishes.
            if (_dispatcher == null) return;
            _dispatcher.Invoke(new Action(() =>
            {
                _loadlistCase.Clear();
                // PostData also returns an empty string when the reply has Content-Length 0, so
                // such a reply takes this branch even when isSuccess is true.
                if (String.IsNullOrEmpty(jsonResult)|| !isSuccess)
                {

                    Msg = EnvironmentDec.GetString(24076);
                    MsgVis = Visibility.Visible;
                    CurrentPage = 0;
                    ListCase.Clear();
                }
                else
                {
                    DownloadCase jsonObj = JsonConvert.DeserializeObject<DownloadCase>(jsonResult);
                    // A parsed response with IsSucceed false returns here; _loadlistCase has
                    // already been cleared, but ListCase is left as it was.
                    if (!jsonObj.IsSucceed) return;
                    JsonRow[] queryresult = jsonObj.Data.Rows;
                    TotalCount = jsonObj.Data.Records;
                    if (_totalCount == 0)
                    {
                        Msg = EnvironmentDec.GetString(24076);
                        MsgVis = Visibility.Visible;
                        CurrentPage = 0;
                        ListCase.Clear();
                        return;
                    }
                    MsgVis = Visibility.Collapsed;
                    // Example: page 3 gives start 30. A response of at most 15 rows is taken as
                    // the requested page itself and read from 0. A longer response is read from
                    // (page-1)*15 to its end; with 40 rows on page 2 that is rows 15 to 39, 25
                    // items.
                    int startPosition = _currentPage == 0 ? 0 : (_currentPage - 1) * 15;
                    if (queryresult.Length <= 15) { startPosition = 0; }
                    // If the start lies past the last row, nothing is added and ListCase ends up
                    // empty.
                    if (queryresult.Length > startPosition)
                    {

                        for (int i = startPosition; i < queryresult.Length; i++)
                        {
                            DisplayClue item = new DisplayClue
                            {
                                IsSelected = false,
                                CaseId = queryresult[i].CaseId,
                                CaseName = queryresult[i].CaseName
                            };
                            _loadlistCase.Add(item);
                        }
                    }
                    ListCase.Clear();
                    foreach (DisplayClue d in _loadlistCase)
                    {
                        ListCase.Add(d.Clone());

                    }
                    // Covers a non-zero record count with no rows: the message is shown and the
                    // page is set to 0. ListCase has already been cleared above.
                    if (!queryresult.Any())
                    {
                        Msg = EnvironmentDec.GetString(24076);
                        MsgVis = Visibility.Visible;
                        CurrentPage = 0;
                    }
                    // Rounds up: 31 records give 31/15 = 2 plus 1 for the remainder, so 3 pages;
                    // 30 records give 2 pages.
                    TotalPage = _totalCount % 15 == 0 ? _totalCount / 15 : (_totalCount / 15) + 1;
                    _isPageTurn = false;
                }
            }));
        }




        #region =============翻页=============
        public ICommand PrevCmd
        {
            // Each read builds a new DelegateCommand unless _prevCmd holds one; the same holds for
            // NextCmd with _nextCmd.
            get { return _prevCmd ?? (new DelegateCommand(p => PrevCmdExcute())); }
        }
        public ICommand NextCmd
        {
            get { return _nextCmd ?? (new DelegateCommand(p => NextCmdExcute())); }
        }

        /// <summary>
        /// 上翻一页
        /// </summary>
        private void PrevCmdExcute()
        {
            if (_isPageTurn) return;
            if (CurrentPage > 1)
            {
                // The page changes before the query, so MatchSearchCases uses the new page. Search
                // text containing the string from EnvironmentDec.GetString(21932) is sent as an
                // empty search.
                CurrentPage--;
                MatchSearchCases(_txtSearch.Contains(EnvironmentDec.GetString(21932)) ? "" : _txtSearch);
                _isPageTurn = true;

            }

        }

        /// <summary>
        ///下翻一页
        /// </summary>
        private void NextCmdExcute()
        {
            if (_isPageTurn) return;
            // Forward paging stops at TotalPage, which is 0 after an empty result, so no further
            // page is requested then.
            if (CurrentPage < TotalPage)
            {
                CurrentPage++;
                MatchSearchCases(_txtSearch.Contains(EnvironmentDec.GetString(21932)) ? "" : _txtSearch);
                _isPageTurn = true;

            }
        }
        #endregion


        #region ==============上传请求和响应==============

        /// <summary>
        /// 请求案件列表和文件列表的json数据并解析
        /// </summary>
        internal string PostData(string url, string content,out bool isSuccess)
        {
            // isSuccess is cleared only by an exception. If WebRequest.Create does not give an
            // HttpWebRequest, the method returns an empty string while still reporting success.
            isSuccess = true;
            string result = string.Empty;
            // The base address is the upload IP and port set between fixed fragments; the caller's
            // relative url is appended to it.
            string baseUrl = EnvironmentDec.GetString(21168) + UploadConfig.UploadIp + EnvironmentDec.GetString(15530) + UploadConfig.UploadPort + EnvironmentDec.GetString(10896);
            HttpWebRequest request = WebRequest.Create(baseUrl + url) as HttpWebRequest;

            byte[] byteContent = Encoding.UTF8.GetBytes(content);
            if (request != null)
            {
                request.Method = EnvironmentDec.GetString(21360);
                request.Headers.Add(EnvironmentDec.GetString(21372), UploadConfig.UploadPlatformId);
                request.Headers.Add(EnvironmentDec.GetString(21950), "");
                request.Headers.Add(EnvironmentDec.GetString(21962), "");
                // The length is declared before the body is written; HttpWebRequest expects
                // exactly that many bytes on the request stream.
                request.ContentLength = byteContent.Length;
                try
                {
                    using (Stream writer = request.GetRequestStream())
                    {
                        writer.Write(byteContent, 0, byteContent.Length);
                    }
                    HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                    // A reply without a Content-Length header reports -1, and its body is still
                    // read.
                    if (response != null && response.ContentLength != 0)
                    {
                        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                        {
                            result = reader.ReadToEnd();
                        }
                    }
                }
                catch (Exception eMessage)
                {
                    // Reached for any failure in writing, in GetResponse (which throws
                    // WebException for error HTTP statuses) or in reading. result is assigned only
                    // after a complete read, so it is empty here.
                    isSuccess = false;
                    SoftLogger.Logger.Info(EnvironmentDec.GetString(21984) + eMessage.Message);
                }
            }
            return result;
        }
        #endregion


        #region ==============取消上传动作==============
        /// <summary>
        /// 取消按钮命令
        /// </summary>
        public ICommand UpCancelCmd
        {
            get
            {
                if (_upCancelCmd == null)
                {
                    _upCancelCmd = new DelegateCommand(UpCanceCmdExecute);
                }
                return _upCancelCmd;
            }
        }
        private void UpCanceCmdExecute(object obj)
        {
            // Cancel only acts while an upload is running, which is when the upload button is
            // disabled. It disables itself and asks the uploader to stop; the upload button comes
            // back when the upload task ends.
            if (!IsUploadBtnEnable)
            {
                // Disabling itself first stops repeated cancel requests while the uploader winds
                // down.
                IsCancelBtnEanable = false;
                _upLoadFun.StopUplaod();
            }
        }
        #endregion
        #region ===============上传动作===============
        /// <summary>
        /// 上传按钮命令
        /// </summary>
        public ICommand UploadCmd
        {
            get
            {
                if (_uploadCmd == null)
                {
                    _uploadCmd = new DelegateCommand(UploadCmdExecute);
                }
                return _uploadCmd;
            }
        }

        /// <summary>
        /// 上传按钮状态
        /// </summary>
        public bool IsUploadBtnEnable
        {
            get
            { return _isUploadBtnEnable; }
            set
            {
                _isUploadBtnEnable = value;
                // Keeps the cancel button in the opposite state to the upload button, so setting
                // only this property switches both.
                IsCancelBtnEanable = !_isUploadBtnEnable;
                NotifyChange(EnvironmentDec.GetString(21998));
            }
        }
        /// <summary>
        /// 取消按钮状态
        /// </summary>
        public bool IsCancelBtnEanable
        {
            get { return _isCancelBtnEnable; }
            set
            {
                _isCancelBtnEnable = value;
                NotifyChange(EnvironmentDec.GetString(22036));
            }
        }
        public string Msg
        {
            get { return _msg; }
            set { _msg = value; NotifyChange(EnvironmentDec.GetString(18594)); }
        }


        public Visibility MsgVis
        {
            get { return _msgVis; }
            set { _msgVis = value; NotifyChange(EnvironmentDec.GetString(22076)); }
        }
        public string TxtSearch
        {
            get
            {
                return _txtSearch;
            }
            set
            {
                _txtSearch = value;
                NotifyChange(EnvironmentDec.GetString(22092));
            }
        }
        /// <summary>
        /// 正在上传标志
        /// </summary>
        public bool IsStartUpload
        {
            // Exposes the same flag that CheckListClueState checks.
            get { return isStartUpload; }
            set { isStartUpload = value; }
        }
        /// <summary>
        /// 上传动作
        /// </summary>
        private void UploadCmdExecute(object obj)
        {
            // The checks run in this order: no files, no case selected, nothing left to upload.
            // Each one shows a warning and stops.
            if (_listClues.Count == 0)
            {
                CMessageBox.Show(EnvironmentDec.GetString(22114), EnvironmentDec.GetString(7366), CMessageBoxButton.OK, CMessageBoxImage.Warning);
                return;
            }
            if (SelectItem == null)
            {
                CMessageBox.Show(EnvironmentDec.GetString(22132), EnvironmentDec.GetString(7366), CMessageBoxButton.OK, CMessageBoxImage.Warning);
                return;
            }
            // Taken before the file list is built, so the summary refers to the case selected at
            // this moment.
            _upCase = SelectItem.Clone();
            ObservableCollection<UpLoadCules> uploadfiles = GetUploadFiles();

            if (uploadfiles.Count == 0)
            {
                string msg= EnvironmentDec.GetString(22146);
                CMessageBox.Show(msg, EnvironmentDec.GetString(7366), CMessageBoxButton.OK, CMessageBoxImage.Warning);
                return;
            }
            // Through the setter this also enables the cancel button.
            IsUploadBtnEnable = false;
            
            Task.Factory.StartNew(() =>
            {
                isStartUpload = true;
                // uc is shared by every UploadRequest call in this run and then handed to
                // UpdateCaseInfo; its UploadFiles are what PutResponseData records in
                // UploadAllCase.
                UploadCaseClues uc = new UploadCaseClues();
                _upLoadFun.ClearClueStruct();
                foreach (UpLoadCules file in uploadfiles)
                {
                    _upLoadFun.UploadRequest(file, uc);
                    // Checked after each file; the flag is reset so the next run does not stop at
                    // once. The remaining files are skipped, but the case summary is still posted
                    // below.
                    if (_upLoadFun.IsStop)
                    {
                        _upLoadFun.IsStop = false;
                        break;
                    }
                }
                if (uploadfiles.Count > 0)
                {
                    string user = "";
                    // The command parameter's ToString becomes the user passed to AddUploadPersion
                    // and GetVideoList; a null parameter gives an empty string.
                    if (obj != null)
                        user = obj.ToString();
                    UpdateCaseInfo(uc, user);

                }
                IsUploadBtnEnable = true;
                // The flag is cleared before CheckListClueState; otherwise the check would return
                // early and the results of this run would not be shown.
                isStartUpload = false;
                CheckListClueState();
            }
                );
            
            }

        private void UpdateCaseInfo(UploadCaseClues uc,string user)
        {
            // With no captured case nothing is posted, and uc is never recorded in UploadAllCase.
            if (_upCase == null)
                return;

            UploadCaseInfo caseinfo = new UploadCaseInfo();
            caseinfo.CaseID = _upCase.CaseId;
            caseinfo.CaseName = _upCase.CaseName;
            caseinfo.CreateTime = _upCase.CreateTime;
            caseinfo.PersonList = _upLoadFun.AddUploadPersion(user).ToArray();
            caseinfo.MotorVehicleList = _upLoadFun.AddMotorVehicleList().ToArray();
            caseinfo.ThingList = _upLoadFun.AddThingList().ToArray();
            caseinfo.VideoList = _upLoadFun.GetVideoList(user).ToArray();
            caseinfo.SceneList = _upLoadFun.AddSceneList().ToArray();

             string jsonObj = Newtonsoft.Json.JsonConvert.SerializeObject(caseinfo);
             // The serialized case is placed between two fixed fragments from EnvironmentDec
             // before it is sent.
             jsonObj = EnvironmentDec.GetString(22170) + jsonObj + EnvironmentDec.GetString(22176);
             // The case id set here is the key PutResponseData uses to find or merge the
             // UploadAllCase entry.
             uc.CaseId = caseinfo.CaseID;
             uc.CaseName = caseinfo.CaseName;
            PutResponseData(jsonObj, uc);
        }

        /// <summary>
        /// 将上传的线索信息上传到数据库
        /// </summary>
        private void PutResponseData(string jsonData,UploadCaseClues uc)
        {
            // Same base address as PostData, with a different final fragment.
            string requestUrl = EnvironmentDec.GetString(21168) + UploadConfig.UploadIp + EnvironmentDec.GetString(15530) + UploadConfig.UploadPort + EnvironmentDec.GetString(22182);
            HttpWebRequest request = (HttpWebRequest)(WebRequest.Create(requestUrl));
            request.Method = EnvironmentDec.GetString(21360);
            request.Headers.Add(EnvironmentDec.GetString(21950), "");
            request.Headers.Add(EnvironmentDec.GetString(21962), "");
            request.Headers.Add(EnvironmentDec.GetString(22244), EnvironmentDec.GetString(11896));
            request.Headers.Add(EnvironmentDec.GetString(21372), UploadConfig.UploadPlatformId);
            byte[] requestBytes = Encoding.UTF8.GetBytes(jsonData);
            try
            {
                using (Stream requestStream = request.GetRequestStream())
                {
                    requestStream.Write(requestBytes, 0, requestBytes.Length);
                    requestStream.Close();
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                    {
                        string str = sr.ReadToEnd();

                        BraviVel.ViewModel.UploadAllResult.UploadAllResult result = JsonConvert.DeserializeObject<BraviVel.ViewModel.UploadAllResult.UploadAllResult>(str);
                        // On a reported failure a warning is shown and UploadAllCase stays
                        // unchanged, so these files still count as not sent at the next check.
                        if (!result.IsSucceed)
                        {
                            CMessageBox.Show(EnvironmentDec.GetString(22272), EnvironmentDec.GetString(7366), CMessageBoxButton.OK, CMessageBoxImage.Warning);
                            return;
                        }
                        else
                        {
                            // Keeps one entry per case id by appending new files to an existing
                            // entry. A file uploaded twice appears twice, which CheckListClueState
                            // allows because it only sets flags.
                            UploadCaseClues temp = GetCaseClue(uc.CaseId);
                            if (temp == null) UploadAllCase.Add(uc);
                            else
                            {
                                foreach (var item in uc.UploadFiles) { temp.UploadFiles.Add(item); }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Network and parse errors are only logged: no message is shown and no files are
                // recorded.
                SoftLogger.Logger.Info(EnvironmentDec.GetString(22288) + e.Message);
            }
        }

        private UploadCaseClues GetCaseClue(string caseId)
        {

            // Matches the case id exactly and returns null when the case has no entry yet.
            return UploadAllCase.FirstOrDefault(item => item.CaseId == caseId);
        }
        #endregion
    }
}
