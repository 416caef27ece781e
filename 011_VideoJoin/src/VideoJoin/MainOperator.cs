/*
 * Keeps two bound collections for a video-joining window: the imported files in ListVideoFiles,
 * and the ordered join queue in ListJoinData, whose entries are each file's JoinData object. Paths
 * arrive from the open-file dialog or from VideoControlViewModel's AddListViewEvent.
 * AddFileToListView filters out paths that are already imported and passes the rest through
 * GetVideoInfoWndEvent instead of adding them here. AddJoinListData and the ListJoinDataRemove
 * methods add and remove queue entries, keeping each file's IsSelected flag, IsSelectAll and the
 * shared row MaxHeight in step. Exporting hands the queued paths, in queue order, to a new
 * VideoFileCombine, whose progress callback drives Progress, Procent and IsComplete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Soft.Logging;
using System.Windows;
using System.Windows.Input;
using VideoCombine;
using Soft.Language;
using Soft.Controls.Wpf;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using Soft.Core;
using log4net;

namespace VideoJoin
{
    public class MainOperator : ViewModelBase
    {
        /// <summary>
        /// The display control given to the constructor; the same instance is also passed to
        /// VideoControlViewModel.
        /// </summary>
        IDisplayControl _displayControl;
        readonly VideoControlViewModel _videoControlModel;
        private string _procent;
        private int _progress;
        private bool _isComplete;
        /// <summary>
        /// Starts true; once a join is running or finished, IsComplete's setter keeps it as the
        /// opposite of IsComplete.
        /// </summary>
        private bool _isCancel = true;
        private string _dstFileName;
        /// <summary>
        /// -1 means no row is selected; the add-to-queue and delete-selected commands do nothing
        /// while it is negative.
        /// </summary>
        private int _selectIndex = -1;
        private ConfigOperator _configProgram;
        ObservableCollection<VideoFile> _listVideoFiles = new ObservableCollection<VideoFile>();
        ObservableCollection<VideoJoinBackData> _listJoinData = new ObservableCollection<VideoJoinBackData>();
        /// <summary>
        /// Output name pattern: source name, year, month, day, hour, minute and second, then the
        /// extension; the numbers are not zero-padded, so minute 5 appears as 5, not 05.
        /// </summary>
        readonly string CaptureFileFormat = "{0}_{1}_{2}_{3}_{4}_{5}_{6}{7}";

        public MainOperator(IDisplayControl displayControl)
        {
            _displayControl = displayControl;
            _configProgram = new ConfigOperator();
            _videoControlModel = new VideoControlViewModel(displayControl);
            // Paths reported by the video control go through the same duplicate check as paths
            // picked in the dialog.
            _videoControlModel.AddListViewEvent += new System.Action<IEnumerable<string>>(_videoControlModel_AddListViewEvent);
        }

        void _videoControlModel_AddListViewEvent(IEnumerable<string> obj)
        {
            // If the sequence is not a string array, the cast gives null and AddFileToListView
            // returns without doing anything.
            var file = obj as string[];
            AddFileToListView(file);
        }

        public VideoControlViewModel VideoControlModel
        {
            get { return _videoControlModel; }
        }

        public bool IsCancel
        {
            get { return _isCancel; }
            set { _isCancel = value; NotifyChange("IsCancel"); }
        }

        public bool IsComplete
        {
            get { return _isComplete; }
            // Setting IsComplete also flips IsCancel, so after the setter runs a bound view sees
            // exactly one of the two as true.
            set { _isComplete = value; IsCancel = !_isComplete; NotifyChange("IsComplete"); }
        }

        public string Procent
        {
            get { return _procent; }
            set { _procent = value; NotifyChange("Procent"); }
        }

        public int Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                NotifyChange("Progress");
                // Each progress update also rewrites the text form; for example, 42 becomes "42%".
                Procent = _progress + "%";
            }
        }

        public int SelectIndex
        {
            get { return _selectIndex; }
            set { _selectIndex = value; NotifyChange("SelectIndex"); }
        }

        public ConfigOperator ConfigProgram
        {
            get { return _configProgram; }
            set { _configProgram = value; }
        }

        /// <summary>
        /// 队列集合
        /// </summary>
        public ObservableCollection<VideoJoinBackData> ListJoinData
        {
            get
            { return _listJoinData; }
            set
            { _listJoinData = value; }
        }

        /// <summary>
        /// 视频列表
        /// </summary>
        public ObservableCollection<VideoFile> ListVideoFiles
        {
            get { return _listVideoFiles; }
            set { _listVideoFiles = value; NotifyChange("ListVideoFiles"); }
        }

        ICommand _exportJoinFileCmd;
        /// <summary>
        /// 导出合并文件
        /// </summary>
        public ICommand ExportJoinFileCmd
        {
            // Each command is built on first read, and the same instance is returned afterwards.
            get
            { return _exportJoinFileCmd ?? (_exportJoinFileCmd = new DelegateCommand(FunExportJoinFileCmd)); }
        }

        ICommand _addVideoCmd;
        /// <summary>
        /// 添加视频命令
        /// </summary>
        public ICommand AddVideoCmd
        {
            get
            { return _addVideoCmd ?? (_addVideoCmd = new DelegateCommand(p => { ExAddVideoCmd(); })); }
        }

        ICommand _addVideJoinQueueCmd;
        /// <summary>
        /// 添加合并队列
        /// </summary>
        public ICommand AddVideJoinQueueCmd
        {
            get
            { return _addVideJoinQueueCmd ?? (_addVideJoinQueueCmd = new DelegateCommand(ExAddVideJoinQueueCmd)); }
        }

        ICommand _deleVideoCmd;
        /// <summary>
        /// 移除视频命令
        /// </summary>
        public ICommand DeleVideoCmd
        {
            get
            { return _deleVideoCmd ?? (_deleVideoCmd = new DelegateCommand(p => { ExDeleVideoCmd(); })); }
        }

        ICommand _deleSelectCmd;
        /// <summary>
        /// 移除单个视频命令
        /// </summary>
        public ICommand DeleSelectCmd
        {
            get
            { return _deleSelectCmd ?? (_deleSelectCmd = new DelegateCommand(p => { ExDeleSelectCmd(); })); }
        }

        public string DstFileName
        {
            get { return _dstFileName; }
            set { _dstFileName = value; NotifyChange("DstFileName"); }
        }

        private bool _isSelectAll;

        public bool IsSelectAll
        {
            get
            {
                return _isSelectAll;
            }
            set
            {
                _isSelectAll = value;
                NotifyChange("IsSelectAll");
            }
        }

        /// <summary>
        /// 添加视频
        /// </summary>
        void ExAddVideoCmd()
        {
            var dialog = new OpenFileDialog { Multiselect = true, Filter = "*All Videos |*.3gp;*.3g2;*.flv;*.mpeg;*.avi;*.mpg;*.mp4;*.mkv;*.ts;*.m2t;*.rmvb;*.mov;*.vob;*.264|支持格式 *.ts;*.m2t|其他格式 *.mov;*.vob;*.264" };
            // The start folder is the last import folder stored under the CaptureWindow key,
            // falling back to the desktop; a folder that no longer exists leaves the start folder
            // empty.
            string filePath = BraviVel.Model.Common.CustomConfig.CustomModle["CaptureWindow", true] ;
            if (string.IsNullOrEmpty(filePath)) filePath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            if (!Directory.Exists(filePath)) filePath = "";
            dialog.InitialDirectory = filePath;
            if (dialog.ShowDialog() == true)
            {
                var videoFiles = dialog.FileNames;


                // Only the first chosen file's folder is remembered for the next dialog.
                BraviVel.Model.Common.CustomConfig.CustomModle["CaptureWindow", false] = System.IO.Path.GetDirectoryName(videoFiles[0]);
                AddFileToListView(videoFiles);
            }
        }

        /// <summary>
        /// True only while the duplicate warning is on screen; AddFileToListView returns at once
        /// during that time, so paths arriving then are dropped.
        /// </summary>
        bool _isShowMessageBox = false;
        /// <summary>
        /// 添加文件到列表中
        /// </summary>
        /// <param name="files">文件全路径名</param>
        public bool AddFileToListView(string[] files)
        {
            // The return value reports whether any path was already imported; this early return
            // reports true although nothing was compared.
            if (files == null||_isShowMessageBox) return true;
            var newList = files.ToList();
            string remVideos = "";
            bool isRem = false;
            // Paths are compared by exact, case-sensitive string equality with FullName. A path
            // given twice in files but not yet imported is not filtered here.
            for (int i = 0; i < files.Length; i++)
            {
                for (int j = 0; j < ListVideoFiles.Count; j++)
                {
                    if (files[i] == ListVideoFiles[j].FullName)
                    {
                        remVideos += System.IO.Path.GetFileName(files[i]) + ";";
                        isRem = true;
                        newList.Remove(files[i]);
                    }
                }
            }

            if (isRem&&!_isShowMessageBox)
            {
                _isShowMessageBox = true;
                // The warning lists every duplicate file name followed by a semicolon, e.g.
                // a.mp4;b.ts;.
                CMessageBox.Show(string.Format(NpLanguage.GetText("Prompt9"), remVideos), NpLanguage.GetText("Prompt21"), CMessageBoxButton.OK, CMessageBoxImage.Warning);
                _isShowMessageBox = false;
            }
            // Remaining paths go to the GetVideoInfoWndEvent handler as the sender; nothing is
            // added to ListVideoFiles here, and without a handler the paths are discarded.
            if (GetVideoInfoWndEvent != null && newList.Count > 0)
            {
                IsSelectAll = false;
                GetVideoInfoWndEvent(newList, null);
            }

            return isRem;
        }

        /// <summary>
        /// 导出合并文件
        /// </summary>
        /// <param name="obj">命令参数</param>
        void FunExportJoinFileCmd(object obj)
        {

            // Paths are taken in queue order, which is the order in which they are passed to the
            // combiner.
            List<string> listFilePath = new List<string>();
            for (int i = 0; i < ListJoinData.Count; i++)
            {
                listFilePath.Add(ListJoinData[i].VideoPath);
            }

            // At least two queued files are needed; zero and one each show their own message and
            // stop.
            if (listFilePath.Count <= 1)
            {
                if (listFilePath.Count == 0)
                {
                    CMessageBox.Show(NpLanguage.GetText("Prompt13"), NpLanguage.GetText("Prompt21"), CMessageBoxButton.OK, CMessageBoxImage.Information);
                }
                else if (listFilePath.Count == 1)
                {
                    CMessageBox.Show(NpLanguage.GetText("Prompt14"), NpLanguage.GetText("Prompt21"), CMessageBoxButton.OK, CMessageBoxImage.Information);
                }

                return;
            }

            // The output is named after the first queued file; for example, a.ts exported at
            // 9:05:07 gives a_<year>_<month>_<day>_9_5_7.mp4 in the configured VideoPath.
            string myJion = System.IO.Path.GetFileNameWithoutExtension(listFilePath[0]);
            DstFileName = string.Format(CaptureFileFormat, myJion, DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, ".mp4");
            string dstPath = System.IO.Path.Combine(_configProgram.VideoPath, DstFileName);
            if (!Directory.Exists(_configProgram.VideoPath))
            {
                // When VideoPath is missing, its first three characters are taken as the drive
                // root (D:\ for D:\Videos\Out), and the folder is created only if that root
                // exists.
                var root = _configProgram.VideoPath.Substring(0, 3);
                if (!Directory.Exists(root))
                {
                    CMessageBox.Show(string.Format(NpLanguage.GetText("Prompt15"), root), NpLanguage.GetText("Prompt21"), CMessageBoxButton.OK, CMessageBoxImage.Information);
                    return;
                }
                Directory.CreateDirectory(_configProgram.VideoPath);
            }

            // A new combiner is made on every export and kept in _videoCombine so
            // CloseVideoCombine can end it; IsResulotion is static, so it is set on the class
            // before starting.
            _videoCombine = new VideoCombine.VideoFileCombine();
            VideoCombine.VideoFileCombine.IsResulotion = _configProgram.IsResolution;
            // GetPos is registered before StartConmbine so that progress reported by the combiner
            // reaches Progress.
            _videoCombine.AddCombinePosEvent(new VideoCombine.VideoFileCombine.CombinPosEventHandler(GetPos));
            _videoCombine.StartConmbine(listFilePath, dstPath, JoinTypeEnum.Tolerate, true);


            // The output path is stored in the config before ExportVideoJoinWndEvent is raised.
            _configProgram.VideoFilePath = dstPath;
            if (ExportVideoJoinWndEvent != null)
            {
                ExportVideoJoinWndEvent(null, null);
            }
        }

        /// <summary>
        /// 添加合并队列
        /// </summary>
        /// <param name="obj"></param>
        void ExAddVideJoinQueueCmd(object obj)
        {
            if (_selectIndex < 0) return;
            VideoFile file = ListVideoFiles[_selectIndex];
            // The file is marked selected before queuing; AddJoinListData may still reject it as a
            // duplicate, in which case IsSelected stays true.
            file.IsSelected = true;
            AddJoinListData(file.JoinData);
        }

        /// <summary>
        /// Row height for queue entries: 82 normally, 73 once the queue holds more than MaxCount
        /// items.
        /// </summary>
        int _maxHeight = 82;
        public int MaxCount = 8;
        VideoCombine.VideoFileCombine _videoCombine;
        /// <summary>
        /// 从右键菜单添加进队列
        /// </summary>
        /// <param name="vj"></param>
        public void AddJoinListData(VideoJoinBackData vj)
        {
            // In wizard mode, the Wizard steps are driven from the counts before the add, and
            // again at the end using the count after the add.
            if (Wizard.IsWizard)
            {
                if (ListVideoFiles.Count >= 2)
                {
                    Wizard.Index = 1;
                    Wizard.RunRightClick(2);
                }
                else
                {
                    Wizard.RunRightClickt_Completed();
                    Wizard.RunImportFiles("");
                }
                if (ListJoinData.Count >= 2)
                {
                    Wizard.RunRightClickt_Completed();
                    Wizard.JoinClick();
                }
            }
            // Height is chosen from the count before adding: with MaxCount 8 and 8 items queued,
            // the ninth item and all existing ones get 73.
            _maxHeight = ListJoinData.Count >= MaxCount ? 73 : 82;
            for (int i = 0; i < ListJoinData.Count; i++)
            {
                // Existing items are updated as the loop goes, so when a duplicate is found, the
                // entries before it already have the new height.
                if (vj.VideoPath == ListJoinData[i].VideoPath)
                {
                    CMessageBox.Show(string.Format(NpLanguage.GetText("Prompt16"), vj.VideoPath), NpLanguage.GetText("Prompt21"), CMessageBoxButton.OK, CMessageBoxImage.Warning);
                    return;
                }
                ListJoinData[i].MaxHeight = _maxHeight;
            }
            vj.MaxHeight = _maxHeight;
            ListJoinData.Add(vj);
            // IsSelectAll is true only when the queue and the file list have equal counts.
            IsSelectAll = ListJoinData.Count == ListVideoFiles.Count;
            if (Wizard.IsWizard && ListJoinData.Count >= 2)
            {
                Wizard.RunRightClickt_Completed();
                Wizard.JoinClick();
            }
        }

        /// <summary>
        /// 从内容菜单移除合并队列
        /// </summary>
        /// <param name="index">index</param>
        public void ListJoinDataRemoveAt(int index)
        {
            try
            {
                // Only an upper bound on index is checked; any exception in the body is logged
                // with its message at Info level and not rethrown.
                if (ListJoinData != null && ListJoinData.Count > index)
                {
                    // The matching file is looked up by path so its IsSelected flag can be
                    // cleared.
                    VideoFile file = JoinDataMatchVideoFile(ListJoinData[index]);
                    if (file != null)
                    {
                        file.IsSelected = false;
                        IsSelectAll = false;
                    }
                    ListJoinData.RemoveAt(index);
                    // Height uses the count after removal: 9 items left stays 73, and 8 left
                    // returns to 82, which matches the rule in AddJoinListData.
                    _maxHeight = ListJoinData.Count > MaxCount ? 73 : 82;
                    foreach (var item in ListJoinData)
                    {
                        item.MaxHeight = _maxHeight;
                         
                    }
                }
              
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Info(ex.Message);
            }
        }
       

        /// <summary>
        /// 从内容菜单移除合并队列
        /// </summary>
        /// <param name="vjd">VideoJoinBackData</param>
        public void ListJoinDataRemove(VideoJoinBackData vjd)
        {
            try
            {
                if (ListJoinData != null)
                {
                    VideoFile file = JoinDataMatchVideoFile(vjd);
                    if (file != null)
                    {
                        file.IsSelected = false;
                        IsSelectAll = false;
                    }
                    // The file lookup and height refresh still run when vjd is not in the queue.
                    ListJoinData.Remove(vjd);
                    _maxHeight = ListJoinData.Count > MaxCount ? 73 : 82;
                    foreach (var item in ListJoinData)
                    {
                        item.MaxHeight = _maxHeight;

                    }
                }

            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Info(ex.Message);
            }
        }

        /// <summary>
        /// 队列集合等于视频集合返回视频 VideoJoinBackData视频集合
        /// </summary>
        /// <param name="vjd">VideoJoinBackData</param>
        /// <returns>VideoFile</returns>
        VideoFile JoinDataMatchVideoFile(VideoJoinBackData vjd)
        {
            // Linear search by path; returns the first file with an equal FullName, or null if
            // there is none.
            for (int i = 0; i < ListVideoFiles.Count; i++)
            {
                if (vjd.VideoPath == ListVideoFiles[i].FullName)
                {
                    return ListVideoFiles[i];
                }
            }
            return null;
        }

        void ExDeleVideoCmd()
        {
            // Selected files are collected first because removing from a collection while
            // enumerating it with foreach throws.
            ObservableCollection<VideoFile> toDelete = new ObservableCollection<VideoFile>();
            foreach (var item in ListVideoFiles)
            {
                if (item.IsSelected)
                {
                    toDelete.Add(item);
                }
            }

            foreach (var item in toDelete)
            {
                if (item.IsSelected && ListVideoFiles.Contains(item))
                {
                    ListVideoFiles.Remove(item);
                    // Each removed file's JoinData object is also taken out of the queue, so no
                    // queue entry outlives its file.
                    if (ListJoinData.Contains(item.JoinData))
                    {
                        ListJoinData.Remove(item.JoinData);
                    }
                }
            }

            SortIndexNum();
            IsSelectAll = false;
            toDelete.Clear();
        }

        public void SortIndexNum()
        {
            for (int i = 0; i < ListVideoFiles.Count; i++)
            {
                // Numbers are 1-based and copied to the JoinData; after deleting the second of
                // three files, the rest read 1 and 2.
                ListVideoFiles[i].IndexNum = i + 1;
                ListVideoFiles[i].JoinData.IndexNum = ListVideoFiles[i].IndexNum;
            }
        }

        void ExDeleSelectCmd()
        {
            if (_selectIndex >= 0)
            {
                // The queue entry is removed while ListVideoFiles still holds the file at
                // _selectIndex, because ListJoinDataRemove finds it by path there; after RemoveAt,
                // the index would point to another file.
                ListJoinDataRemove(ListVideoFiles[_selectIndex].JoinData);
                ListVideoFiles.RemoveAt(_selectIndex);
                if (ListVideoFiles.Count > 0)
                {
                    // With no files left, IsSelectAll is not recomputed here.
                    IsSelectAll = ListJoinData.Count == ListVideoFiles.Count;
                }
            }
            SortIndexNum();
        }

        public void CloseVideoCombine()
        {
            if (_videoCombine != null)
            {
                // Only the combiner from the latest export is ended.
                _videoCombine.EndCombine();
            }
        }

        /// <summary>
        /// 视频合成进度获取
        /// </summary>
        /// <param name="value">进度值</param>
        void GetPos(int value)
        {
            Progress = value;
            // At 100 or above the join counts as finished, which also sets IsCancel to false.
            if (Progress >= 100)
            {
                IsComplete = true;
            }
        }
        /// <summary>
        /// Raised with the list of new paths as sender and null event arguments.
        /// </summary>
        public EventHandler GetVideoInfoWndEvent;
        /// <summary>
        /// Raised after an export starts, with a null sender and null arguments.
        /// </summary>
        public EventHandler ExportVideoJoinWndEvent;
    }
}
