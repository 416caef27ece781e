/*
 * Keeps the playback record list, its saved XML copy and the screenshot tools for the main window
 * in step. Two lists are held in parallel: the persisted model list inside the MRecordAssist, and
 * the Record wrappers in the inherited ObjectControlS that the view shows. Every add, remove, sort
 * or clear changes both lists and then calls SaveData. Playback itself is handed to the main
 * operator's PlayWin, and each wrapper's FileStoped event is wired to PlayWin.OnRecordStoped when
 * it is built. The screenshot commands work on PicControls and start external tools, passing them
 * file paths through a text file in the temp folder.
 */
using BraviVel.Model.Common;
using BraviVel.Model.Data;
using BraviVel.ViewModel;
using Soft.Controls.Wpf;
using Soft.Language;
using Soft.Logging;
using Soft.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace BraviVel.ViewModel
{
    public class RecordOperator : OperatorControl
    {
        #region 重要变量
        /// <summary>
        /// Holds the persisted record list. Each entry in it should have one matching Record in
        /// ObjectControlS, and the two are changed together.
        /// </summary>
        private MRecordAssist _mRecordA;
        public Action<Record> RecordScrollViewEvent;
        private readonly MainOperator _mainOper;
        #endregion

        #region 界面绑定变量
        private int _tabSelectIndex;
        #endregion

        #region Construct
        /// <summary>
        /// Fields are set before InitData runs because InitData reads _mainOper.PlayWin. Name and
        /// time sorting start with their direction flag true, while play-time sorting starts with
        /// it false.
        /// </summary>
        public RecordOperator(MainOperator mainOper)
        {
            _tabSelectIndex = 0;
            _picControls = new ObservableCollection<PicListControl>();
            _isAscName = true;
            _isAscTime = true;
            _isAscPlayTime = false;
            // This must stay ahead of InitData. InitData subscribes every loaded record to PlayWin
            // and reads its play mode.
            _mainOper = mainOper;
            InitData();
        }
        #endregion

        #region 绑定变量的属性

        #region 截图文件选项卡
        /// <summary>
        /// Index of the selected tab. Setting it notifies the view.
        /// </summary>
        public int TabSelectIndex
        {
            get { return _tabSelectIndex; }
            set
            {
                _tabSelectIndex = value;
                NotifyChange("TabSelectIndex");
            }
        }
        private ObservableCollection<PicListControl> _picControls;
        /// <summary>
        /// Screenshot groups shown on the screenshot tab. The setter raises no change notification,
        /// so the view only sees changes made inside the existing collection.
        /// </summary>
        public ObservableCollection<PicListControl> PicControls
        {
            get
            {
                return _picControls;
            }
            set
            {
                _picControls = value;
            }
        }
        private ICommand _clearAllPicsCmd;
        public ICommand ClearAllPicsCmd
        {
            get
            {
                return _clearAllPicsCmd ?? (_clearAllPicsCmd = new DelegateCommand(ExClearAllPicsCmd));
            }
        }
        private ICommand _videoJoinCmd;
        public ICommand VideoJoinCmd
        {
            get
            {
                return _videoJoinCmd ?? (_videoJoinCmd = new DelegateCommand(ExVideoJoinCmd));
            }
        }

        private ICommand _upViewLibCmd;
        public ICommand UpViewLibCmd
        {
            get
            {
                return _upViewLibCmd ?? (_upViewLibCmd = new DelegateCommand(p =>
                {

                }));
            }
        }

        private ICommand _videoConvertCmd;
        public ICommand VideoConvertCmd
        {
            get
            {
                return _videoConvertCmd ?? (_videoConvertCmd = new DelegateCommand(ExVideoConvertCmd));
            }
        }
        #endregion
        #region 控制按钮
        /// <summary>
        /// Re-exposes the about, config and update commands of the main control operator. They are
        /// read on each access and not cached here.
        /// </summary>
        public ICommand RecordControlAboutCmd
        {
            get
            {
                return _mainOper.ControlOper.AboutCmd;
            }
        }
        public ICommand RecordControlConfigCmd
        {
            get
            {
                return _mainOper.ControlOper.ConfigCmd;
            }
        }
        public ICommand RecordControlUpdateCmd
        {
            get
            {
                return _mainOper.ControlOper.UpdateCmd;
            }
        }
        #endregion

        #region 播放列表
        /// <summary>
        /// Loads the saved list from a Record folder under the application base directory, and
        /// creates the folder first if it is missing. Each stored MRecord is wrapped in a Record,
        /// subscribed to playback-stopped notifications and flagged invalid when its file no longer
        /// exists. The play-mode check flags are then synced to the mode PlayWin already holds.
        /// </summary>
        protected sealed override void InitData()
        {
            var tempPath = AppDomain.CurrentDomain.BaseDirectory + "Record\\Recordlist.xml";
            if (!Directory.Exists(Path.GetDirectoryName(tempPath))) Directory.CreateDirectory(Path.GetDirectoryName(tempPath));
            _mRecordA = new MRecordAssist(tempPath);
            foreach (MRecord mRecord in _mRecordA.RecordList)
            {
                var record = new Record(mRecord) { ParentObject = this };
                record.FileStoped += _mainOper.PlayWin.OnRecordStoped;
                if (!File.Exists(record.RecordPath))
                {
                    record.InvalidVisable = Visibility.Visible;
                }
                ObjectControlS.Add(record);
            }

            SelectOnePlayMode((int)_mainOper.PlayWin.PlayModeType);
        }
        private Record _currentPlayLocalRecord;
        /// <summary>
        /// 当前“正在”或者说“将要”被引用的播放记录
        /// </summary>
        public Record CurrentPlayLocalRecord
        {
            // When no record is set and the list is not empty, the first list item is shown as
            // playing and returned. It is not stored in the field, so the field stays null and
            // later reads repeat this fallback until a record is assigned.
            get
            {
                if (_currentPlayLocalRecord == null && ObjectControlS.Count > 0)
                {
                    var localRecord = ObjectControlS[0] as Record;
                    if (localRecord != null)
                    {
                        localRecord.PlayStateVis = Visibility.Visible;
                        return localRecord;
                    }
                }
                return _currentPlayLocalRecord;
            }
            set
            {
                _currentPlayLocalRecord = value;
            }
        }
        private List<Record> _selectRecordS;
        /// <summary>
        /// Records from the view's multi-selection, created on first use. ExMuliteSelectedCommand
        /// rebuilds it, and the delete and deselect actions read it.
        /// </summary>
        public List<Record> SelectRecordS
        {
            get
            {
                return _selectRecordS ?? (_selectRecordS = new List<Record>());
            }
        }
        private ICommand _mulSelectedCommand;
        public ICommand MulSelectedCommand
        {
            get
            {
                return _mulSelectedCommand ?? (_mulSelectedCommand = new DelegateCommand(ExMuliteSelectedCommand));
            }
        }
        /// <summary>
        /// Replaces the selection with the Record items of the list passed by the view. Non-Record
        /// items are skipped, and a parameter that is not an IList of objects leaves the selection
        /// empty.
        /// </summary>
        private void ExMuliteSelectedCommand(object obj)
        {
            SelectRecordS.Clear();
            var selectList = obj as System.Collections.Generic.IList<object>;
            if (selectList != null)
            {
                foreach (var item in selectList)
                {
                    var record = item as Record;
                    if (record != null) SelectRecordS.Add(record);
                }
            }
        }
        private bool _isLeftHitItem;
        /// <summary>
        /// When set to false, every selected record is deselected. Setting it to true changes
        /// nothing.
        /// </summary>
        public bool IsLeftHitItem
        {
            get { return _isLeftHitItem; }
            set
            {
                _isLeftHitItem = value;
                IsLeftHitItemChanged();
            }
        }

        private void IsLeftHitItemChanged()
        {
            if (_isLeftHitItem) return;

            CancleSelect();
        }

        public void CancleSelect()
        {
            // Loops over a copy, so the loop is unaffected if the selection list changes while
            // items are deselected.
            var recordS = SelectRecordS.ToList();
            foreach (Record record in recordS)
            {
                record.IsSelected = false;
            }
        }

        private Record _rightSelectRecord;
        /// <summary>
        /// Record that was right-clicked. The context menu commands act on it and do nothing while
        /// it is null.
        /// </summary>
        public Record RightSelectRecord
        {
            get { return _rightSelectRecord; }
            set
            {
                _rightSelectRecord = value;
            }
        }
        public Action<string> MediaInfoEvent;

        private ICommand _mediaInfoCmd;
        public ICommand MediaInfoCmd
        {
            get
            {
                return _mediaInfoCmd ?? (_mediaInfoCmd = new DelegateCommand(ExMediaInfoCmd));
            }
        }
        private ICommand _addLocalCmd;
        public ICommand AddLocalCmd
        {
            get
            {
                return _addLocalCmd ?? (_addLocalCmd = new DelegateCommand(p => ExAddLocalCmd()));
            }
        }
        /// <summary>
        /// Lets the user pick one or more media files, adds any new ones to the list, then plays
        /// all the picked files in the order they were picked.
        /// </summary>
        public void ExAddLocalCmd()
        {
            var openFileDialog = new Microsoft.Win32.OpenFileDialog() { Multiselect = true, Filter = @"播放器支持的视频格式|*.xdi;*.rmvb;*.wmv;*.avi;*.mp4;*.mkv;*.mp3;*.wma;*.wav;*.m4a;*.flv;*.divx;*.mov;*.ts;*.3gp;*.mpg;*.webm;*.m2ts;*.vob;*.aac" };
            // Start folder comes from the saved InitialDirectory setting. When that is empty the
            // desktop is used, and when the folder does not exist an empty path is used instead.
            var inDir = CustomConfig.CustomModle["InitialDirectory", true];
            if (string.IsNullOrEmpty(inDir))
            {
                inDir = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            }
            if (!System.IO.Directory.Exists(inDir))
            {
                inDir = "";
            }
            openFileDialog.InitialDirectory = inDir;
            var dr = openFileDialog.ShowDialog();
            if (dr != null && dr.Value)
            {
                try
                {
                    var filePaths = openFileDialog.FileNames;
                    // Saves the folder of the first picked file so the next dialog opens there.
                    CustomConfig.CustomModle["InitialDirectory", false] = Path.GetDirectoryName(filePaths[0]);
                    if (filePaths.Length == 0)
                    {
                        return;
                    }
                    foreach (var path in filePaths)
                    {
                        AddRecordToList(path, false);
                    }
                    // Paths are matched back to their wrappers after they are added, because
                    // AddRecordToList does not return the Record it finds or creates.
                    var playRecords = GetRecordsByFiles(filePaths);
                    PlayRecords(playRecords);
                }
                catch (Exception ex)
                {
                    // Any error while adding or starting playback is only logged, and the dialog
                    // action ends without a message.
                    SoftLogger.Logger.Info(ex.Message);
                }
            }
        }

        private ICommand _playSelectCmd;
        public ICommand PlaySelectCmd
        {
            get
            {
                return _playSelectCmd ?? (_playSelectCmd = new DelegateCommand(ExPlaySelectCmd));
            }
        }
        private ICommand _clearAllFilesCmd;
        public ICommand ClearAllFilesCmd
        {
            get
            {
                return _clearAllFilesCmd ?? (_clearAllFilesCmd = new DelegateCommand(ExClearAllFilesCmd));
            }
        }
        /// <summary>
        /// Clears everything without asking. The play position file is deleted and PlayWin is told
        /// that all records stopped, and the current record is dropped. Each record's ref file is
        /// deleted, then both lists are emptied and the empty list is saved.
        /// </summary>
        private void ExClearAllFilesCmd()
        {
            if (File.Exists(GlobalConfig.RecordPlayPosPath))
            {
                File.Delete(GlobalConfig.RecordPlayPosPath);
            }
            _mainOper.PlayWin.OnRecordAllStoped(EventArgs.Empty);
            _currentPlayLocalRecord = null;
            foreach (var data in ObjectControlS)
            {
                var record = data as Record;
                if (record != null) record.DeleteRefFileCmd.Execute(null);
            }
            ObjectControlS.Clear();
            _mRecordA.RecordList.Clear();
            _mRecordA.SaveData();
        }
        /// <summary>
        /// Public entry for clearing the list before new playback. It skips the confirmation prompt
        /// used by the menu command.
        /// </summary>
        public void NewPlayClearList()
        {
            ExClearAllFilesCmd();
        }

        private ICommand _removeInvalidFileMenuCmd;
        public ICommand RemoveInvalidFileMenuCmd
        {
            get
            {
                return _removeInvalidFileMenuCmd ?? (_removeInvalidFileMenuCmd = new DelegateCommand(p => ExRemoveInvalidFileMenuCmd()));
            }
        }
        /// <summary>
        /// Removes the records flagged invalid. They are gathered into a separate list first so
        /// that removing them does not disturb the query over ObjectControlS, and the list is saved
        /// once, only if something was removed.
        /// </summary>
        private void ExRemoveInvalidFileMenuCmd()
        {
            var listRecord = ObjectControlS.Cast<Record>().Where(lr => lr.InvalidVisable == Visibility.Visible).ToList();
            if (listRecord.Count > 0)
            {
                foreach (var record in listRecord)
                {
                    record.DeleteRefFileCmd.Execute(null);
                    ObjectControlS.Remove(record);
                    _mRecordA.RecordList.Remove(record.MRecord);
                }
                _mRecordA.SaveData();
            }
        }
        private ICommand _removeXdiFilesMenuCmd;
        public ICommand RemoveXdiFilesMenuCmd
        {
            get
            {
                return _removeXdiFilesMenuCmd ?? (_removeXdiFilesMenuCmd = new DelegateCommand(p => ExRemoveXdiFilesMenuCmd()));
            }
        }
        /// <summary>
        /// Deletes every file directly inside the video base ref file folder, not in its
        /// subfolders. Files that cannot be deleted are skipped silently.
        /// </summary>
        private void ExRemoveXdiFilesMenuCmd()
        {
            var files = Directory.GetFiles(Soft.VideoBase.VideoBaseConfig.RefFilePath);
            foreach (var file in files)
            {
                if (File.Exists(file))
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch { }
                }
            }
        }
        private ICommand _delCurXdiFilesMenuCmd;
        public ICommand DelCurXdiFilesMenuCmd
        {
            get
            {
                return _delCurXdiFilesMenuCmd ?? (_delCurXdiFilesMenuCmd = new DelegateCommand(p => ExDelCurXdiFilesMenuCmd()));
            }
        }
        /// <summary>
        /// Deletes only the ref file of the right-clicked record and leaves the record in the list.
        /// </summary>
        private void ExDelCurXdiFilesMenuCmd()
        {
            if (RightSelectRecord == null) return;
            RightSelectRecord.DeleteRefFileCmd.Execute(null);
        }

        private ICommand _browserCurrentCmd;
        public ICommand BrowserCurrentCmd
        {
            get
            {
                return _browserCurrentCmd ?? (_browserCurrentCmd = new DelegateCommand(ExBrowserCurrentCmd));
            }
        }

        private ICommand _delLocalItemCmd;
        public ICommand DelLocalItemCmd
        {
            get
            {
                return _delLocalItemCmd ?? (_delLocalItemCmd = new DelegateCommand(p => ExDelLocalItemCmd()));
            }
        }
        /// <summary>
        /// Deletes every selected record. It works from a copy of the selection so that it can be
        /// changed during the loop.
        /// </summary>
        private void ExDelLocalItemCmd()
        {
            if (SelectRecordS.Count > 0)
            {
                var recordS = SelectRecordS.ToList();
                foreach (var localItem in recordS)
                {
                    DeletePlayRecord(localItem);
                }
            }
        }

        /// <summary>
        /// Removes one record completely. If it is the current record, the current record is
        /// cleared first. The record then raises FileStoped with its path, which reaches
        /// PlayWin.OnRecordStoped, and its ref file is deleted. After that it is removed from both
        /// lists. The list is saved after each call, so deleting three records writes the file
        /// three times.
        /// </summary>
        public void DeletePlayRecord(Record localRecord)
        {
            if (_currentPlayLocalRecord != null && _currentPlayLocalRecord == localRecord)
            {
                _currentPlayLocalRecord = null;
            }
            localRecord.OnFileStoped(new PlayRecordStopedEventArgs(localRecord.RecordPath));
            localRecord.DeleteRefFileCmd.Execute(null);
            _mRecordA.RecordList.Remove(localRecord.MRecord);
            ObjectControlS.Remove(localRecord);
            _mRecordA.SaveData();
        }

        private ICommand _playModeCmd;
        public ICommand PlayModeCmd
        {
            get
            {
                return _playModeCmd ?? (_playModeCmd = new DelegateCommand(p => ExPlayModeCmd(p)));
            }
        }
        /// <summary>
        /// The five play-mode flags back check marks in the view. SelectOnePlayMode keeps at most
        /// one of them true.
        /// </summary>
        private bool _singlePlayerMode;
        public bool SinglePlayerMode
        {
            get { return _singlePlayerMode; }
            set
            {
                _singlePlayerMode = value;
                NotifyChange("SinglePlayerMode");
            }
        }
        private bool _orderPlayerMode;
        public bool OrderPlayerMode
        {
            get { return _orderPlayerMode; }
            set
            {
                _orderPlayerMode = value;
                NotifyChange("OrderPlayerMode");
            }
        }
        private bool _randomPlayerMode;
        public bool RandomPlayerMode
        {
            get { return _randomPlayerMode; }
            set
            {
                _randomPlayerMode = value;
                NotifyChange("RandomPlayerMode");
            }
        }
        private bool _singleLoopPlayerMode;
        public bool SingleLoopPlayerMode
        {
            get { return _singleLoopPlayerMode; }
            set
            {
                _singleLoopPlayerMode = value;
                NotifyChange("SingleLoopPlayerMode");
            }
        }
        private bool _orderLoopPlayerMode;
        public bool OrderLoopPlayerMode
        {
            get { return _orderLoopPlayerMode; }
            set
            {
                _orderLoopPlayerMode = value;
                NotifyChange("OrderLoopPlayerMode");
            }
        }
        /// <summary>
        /// The command parameter must be a whole number as text. It is cast to PlayModeTypes for
        /// PlayWin, and the same number drives the check marks. Text that is not a number makes
        /// int.Parse throw.
        /// </summary>
        private void ExPlayModeCmd(object p)
        {
            var modeType = int.Parse(p.ToString());
            _mainOper.PlayWin.PlayModeType = (PlayModeTypes)modeType;
            SelectOnePlayMode(modeType);
        }

        /// <summary>
        /// Clears all five flags, then sets the one for the given number: 0 single, 1 order, 2
        /// random, 3 single loop, 4 order loop. Any other number leaves all flags false.
        /// </summary>
        public void SelectOnePlayMode(int type)
        {
            SinglePlayerMode = false;
            OrderPlayerMode = false;
            RandomPlayerMode = false;
            SingleLoopPlayerMode = false;
            OrderLoopPlayerMode = false;
            switch (type)
            {
                case 0:
                    SinglePlayerMode = true;
                    break;
                case 1:
                    OrderPlayerMode = true;
                    break;
                case 2:
                    RandomPlayerMode = true;
                    break;
                case 3:
                    SingleLoopPlayerMode = true;
                    break;
                case 4:
                    OrderLoopPlayerMode = true;
                    break;
                default:
                    break;
            }
        }

        private ICommand _sortModeCmd;
        public ICommand SortModeCmd
        {
            get
            {
                return _sortModeCmd ?? (_sortModeCmd = new DelegateCommand(ExSortModeCmd));
            }
        }
        /// <summary>
        /// Parses the sort column from the command parameter and passes it boxed to ListSort, which
        /// unboxes it as an int.
        /// </summary>
        private void ExSortModeCmd(object p)
        {
            var modeType = int.Parse(p.ToString());
            ListSort(modeType);
        }
        private bool _nameSort;
        public bool NameSort
        {
            get { return _nameSort; }
            set
            {
                _nameSort = value;
                NotifyChange("NameSort");
            }
        }
        private bool _timeSort;
        public bool TimeSort
        {
            get { return _timeSort; }
            set
            {
                _timeSort = value;
                NotifyChange("TimeSort");
            }
        }
        private bool _playTimeSort;
        public bool PlayTimeSort
        {
            get { return _playTimeSort; }
            set
            {
                _playTimeSort = value;
                NotifyChange("PlayTimeSort");
            }
        }
        /// <summary>
        /// Direction flag for each sort column. It is passed to the comparer and then flipped, so
        /// repeated clicks on the same column alternate direction.
        /// </summary>
        bool _isAscName;
        bool _isAscTime;
        bool _isAscPlayTime;
        /// <summary>
        /// 0 sorts by date and time, 1 by name, 2 by play time, and any other value does nothing.
        /// For example, the first time click sorts with _isAscTime true and sets it to false, so
        /// the second time click sorts the other way. The check-mark flags are updated to show the
        /// last chosen column.
        /// </summary>
        private void ListSort(object type)
        {
            if ((int)type == 0)
            {
                // The model list is sorted first, because SortSave rebuilds the view list from it.
                _mRecordA.RecordList.Sort(new DateTimeComparer(_isAscTime));
                SortSave();
                _isAscTime = !_isAscTime;
                TimeSort = true;
                NameSort = false;
                PlayTimeSort = false;
            }
            else if ((int)type == 1)
            {
                _mRecordA.RecordList.Sort(new NameComparer(_isAscName));
                SortSave();
                _isAscName = !_isAscName;
                TimeSort = false;
                NameSort = true;
                PlayTimeSort = false;
            }
            else if ((int)type == 2)
            {
                _mRecordA.RecordList.Sort(new PlayTimeComparer(_isAscPlayTime));
                SortSave();
                _isAscPlayTime = !_isAscPlayTime;
                TimeSort = false;
                NameSort = false;
                PlayTimeSort = true;
            }
        }
        /// <summary>
        /// 排序后保存
        /// </summary>
        private void SortSave()
        {
            // Invalid records are gathered before the list is cleared, because the flag would
            // otherwise be lost with the old wrappers.
            var currs = ObjectControlS.OfType<Record>().Where(lr => !File.Exists(lr.RecordPath) || lr.InvalidVisable == Visibility.Visible).ToList();
            ObjectControlS.Clear();
            // Every item gets a new wrapper in sorted order. Records that used to be invalid, and
            // records whose file is now missing, are flagged again.
            foreach (var record in _mRecordA.RecordList)
            {
                var rec = new Record(record);
                foreach (var err in currs)
                {
                    if (rec.RecordPath == err.RecordPath)
                    {
                        rec.InvalidVisable = Visibility.Visible;
                    }
                }
                // The current play record is matched by comparing its RecordPath with the new
                // wrapper's HandleString. When they match, the field points to the new wrapper,
                // which is marked playing and selected.
                if (_currentPlayLocalRecord != null && _currentPlayLocalRecord.RecordPath == rec.HandleString)
                {
                    _currentPlayLocalRecord = rec;
                    rec.PlayStateVis = Visibility.Visible;
                    rec.IsSelected = true;
                }
                if (!File.Exists(record.FilePath))
                {
                    rec.InvalidVisable = Visibility.Visible;
                }
                rec.ParentObject = this;
                // New wrappers must be given their parent and subscribed to PlayWin again, the
                // same as in InitData.
                rec.FileStoped += _mainOper.PlayWin.OnRecordStoped;
                ObjectControlS.Add(rec);
            }
            _mRecordA.SaveData();
        }

        /// <summary>
        /// Returns the list record for a path and adds it first if it is not listed. Only an
        /// existing record becomes CurrentObject. In both cases the result becomes the current play
        /// record.
        /// </summary>
        public Record GetRecordData(string recordPath)
        {
            var record = GetObjectControl(recordPath) as Record;
            if (record != null)
            {
                CurrentObject = record;
            }
            else
            {
                AddRecordToList(recordPath, false);
                record = GetObjectControl(recordPath) as Record;
            }
            NotifyChange();
            CurrentPlayLocalRecord = record;
            return record;
        }


        /// <summary>
        /// Existing paths are never added twice. For a path already in the list, only the optional
        /// selection is applied. A new path gets an MRecord stamped with the current time, is saved
        /// at once, and is then shown.
        /// </summary>
        public void AddRecordToList(string recordPath,bool isSelect)
        {
            var rc = GetObjectControl(recordPath) as Record;
            if (rc != null)
            {
                if (isSelect) rc.IsSelected = true;
            }
            else
            {
                var mRecord = new MRecord { FilePath = recordPath };
                var recordItem = new Record(mRecord);
                recordItem.FileStoped += _mainOper.PlayWin.OnRecordStoped;
                recordItem.ParentObject = this;
                mRecord.AddDateTime = DateTime.Now;
                _mRecordA.RecordList.Add(mRecord);
                _mRecordA.SaveData();
                if (isSelect) recordItem.IsSelected = true;

                ObjectControlS.Add(recordItem);
            }
        }

        /// <summary>
        /// The three play methods hand records to PlayWin, then stamp BeginDateTime with the time
        /// the call returned. Those stamps are only written to disk by a later SaveData.
        /// </summary>
        public void PlayRecord(Record playRecord)
        {
            _mainOper.PlayWin.PlayRecord(playRecord, true);
            playRecord.MRecord.BeginDateTime = DateTime.Now;
        }

        public void SegmentPlayRecord(Record playRecord)
        {
            _mainOper.PlayWin.SegmentPlayRecord(playRecord, true);
            playRecord.MRecord.BeginDateTime = DateTime.Now;
        }
        public void PlayRecords(List<Record> playRecords)
        {
            _mainOper.PlayWin.PlayRecords(playRecords);
            foreach (var playRecord in playRecords)
            {
                playRecord.MRecord.BeginDateTime = DateTime.Now;
            }
        }

        /// <summary>
        /// For each path, in the order given, finds the first listed Record with an equal
        /// RecordPath. Paths with no match are left out, so the result can be shorter than the
        /// input.
        /// </summary>
        private List<Record> GetRecordsByFiles(string[] files)
        {
            List<Record> list = new List<Record>();
            for (int j = 0; j < files.Length; j++)
            {
                Record particulars = null;
                for (int i = 0; i < ObjectControlS.Count; i++)
                {
                    var record = ObjectControlS[i] as Record;
                    if (record != null && record.RecordPath == files[j])
                    {
                        particulars = record;
                        break;
                    }
                }
                if (particulars != null) list.Add(particulars);
            }
            return list;
        }
        #endregion
        #endregion

        #region 私有方法 (关联视频源文件、影片信息、视频上墙）
        /// <summary>
        /// 清空截图文件列表
        /// </summary>
        private void ExClearAllPicsCmd(object p)
        {
            var result = CMessageBox.Show(LanguageCom.GetText("确定清空截图文件列表吗？"), MsgTextCom.MsgCaptionStr2, CMessageBoxButton.YesNo, CMessageBoxImage.Question);
            if (result == CMessageBoxResult.Yes)
            {
                PicControls.Clear();
            }
        }
        /// <summary>
        /// 视频拼接
        /// </summary>
        /// <param name="p"></param>
        private void ExVideoJoinCmd(object p)
        {
            // Scans the checked items of every screenshot group. Cut videos that exist are
            // collected, cut videos that are missing are joined into a comma-separated list, and
            // any checked item that is not a cut video sets the picture flag.
            var array = new List<string>();
            string vNoExistStr = "";
            bool isRefFilePath = false;
            foreach (var pc in PicControls)
            {
                foreach (PicDetailData pd in pc.ListBoxData)
                {
                    if (pd.IsCheckItem)
                    {
                        if (pd.IsCutVideo)
                        {
                            if (File.Exists(pd.CutVideoPath)) array.Add(pd.CutVideoPath);
                            else vNoExistStr += pd.CutVideoPath + ",";
                        }
                        else
                        {
                            isRefFilePath = true;
                        }
                    }
                }
            }
            // The picture warning shows only when at least one video was collected. The join still
            // starts after it. For example, one present video, one missing video and one picture
            // show both messages, then start the join with one file.
            if (array.Count == 0) CMessageBox.Show(LanguageCom.GetText("请先选择剪辑视频项目！"), MsgTextCom.MsgCaptionStr2, CMessageBoxButton.OK, CMessageBoxImage.Information);
            else if (isRefFilePath)
            {
                CMessageBox.Show(LanguageCom.GetText("选定的截图中，含有截取的图片，只有截取的视频文件才能拼接"), MsgTextCom.MsgCaptionStr2, CMessageBoxButton.OK, CMessageBoxImage.Information);
            }
            if (!string.IsNullOrEmpty(vNoExistStr))
            {
                CMessageBox.Show(vNoExistStr + MsgTextCom.MsgContentStr10, MsgTextCom.MsgCaptionStr2, CMessageBoxButton.OK, CMessageBoxImage.Information);
            }
            if (array.Count > 0) UseAppTool(array.ToArray(), "VideoJoin.exe", "", "VideoJoinClient.txt");
        }
        /// <summary>
        /// 转换视频
        /// </summary>
        /// <param name="p"></param>
        private void ExVideoConvertCmd(object p)
        {
            // The parameter is taken as a file path, and the transcoder starts only if that file
            // exists.
            if (p != null)
            {
                var array = p.ToString();
                if (File.Exists(array))
                {
                    UseAppTool(new string[] { array }, "NPVideoTranscode.exe", "", "defaultMsg.txt");
                }
            }
        }
        /// <summary>
        /// Appends the paths, one per line, to the keyStr file in the user's temp folder, then
        /// starts the tool from the application folder. Because lines are appended, earlier entries
        /// stay in the file until something else removes them. A failed write is logged, but the
        /// tool is still started.
        /// </summary>
        private void UseAppTool(string[] filePath, string app, string arguments, string keyStr)
        {
            Process process = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo()
            {
                FileName = app,
                Arguments = arguments,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            };
            try
            {
                var tempFile = Path.Combine(Path.GetTempPath(), keyStr);
                File.AppendAllLines(tempFile, filePath);
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Info(ex.Message);
            }
            process.StartInfo = startInfo;
            process.Start();
        }

        #region 播放列表

        /// <summary>
        /// 列表右键菜单“媒体信息”
        /// </summary>
        /// <param name="p"></param>
        private void ExMediaInfoCmd(object p)
        {
            // Raises MediaInfoEvent with the right-clicked record's path. Nothing happens when
            // there is no subscriber.
            if (RightSelectRecord == null) return;
            if (MediaInfoEvent != null)
            {
                MediaInfoEvent(RightSelectRecord.RecordPath);
            }
        }
        private void ExPlaySelectCmd(object p)
        {
            if (RightSelectRecord == null) return;
            RightSelectRecord.PlayRecrdCmd.Execute(null);
        }
        /// <summary>
        /// 左侧列表右键 清空列表
        /// </summary>
        /// <param name="p"></param>
        private void ExClearAllFilesCmd(object p)
        {
            var result = CMessageBox.Show(LanguageCom.GetText("确定清空记录列表吗？"), MsgTextCom.MsgCaptionStr2, CMessageBoxButton.YesNo, CMessageBoxImage.Question);
            if (result == CMessageBoxResult.Yes)
            {
                ExClearAllFilesCmd();
            }
        }


        private void ExBrowserCurrentCmd(object p)
        {
            if (RightSelectRecord == null) return;
            RightSelectRecord.BrowserCmd.Execute(null);
        }

        #endregion
        #endregion

        #region 公共方法

        /// <summary>
        /// 播放列表保存
        /// </summary>
        public void SaveData()
        {
            _mRecordA.SaveData();
        }
        #endregion



    }
}
