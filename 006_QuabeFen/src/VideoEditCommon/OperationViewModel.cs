/*
 * Coordinates a WPF video-marking editor. It combines a video control, a display control whose
 * PictureBox holds the current frame and the drawn figures, a figure control that supplies line
 * colour and width, and a list view of marks. A mark stores the drawn shapes under the current
 * frame number in the first frame piece's list, which is kept sorted. Each mark also saves a PNG
 * of the frame and adds a thumbnail item to the mark view. GetVideoMarkMergerArgs turns the marks
 * into an export range with a preview margin and picks an output name. Events from the video
 * control refresh the detail properties on the UI thread or wipe all marks.
 */
using Microsoft.Win32;
using Soft;
using Soft.Controls.Wpf;
using Soft.Logging;
using Soft.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Soft.Drawings;

namespace VideoEditCommon
{
    public class OperationViewModel : ViewModelBase
    {
        /// <summary>
        /// Shown when the video or mark commands need a dialog parent and used for its Dispatcher,
        /// so property notifications raised from video events run on the UI thread.
        /// </summary>
        private readonly IWindow _window;
        private readonly IDisplayControl _displayControl;
        private readonly IVideoControl _videoControl;
        private readonly IFigureControl _figureControl;
        private readonly IMarkView _markViewControl;
        /// <summary>
        /// Holds thumbnails only briefly: each is written here, loaded into memory and deleted at
        /// once.
        /// </summary>
        private readonly string _tempDir;
        /// <summary>
        /// Holds the full frame PNGs saved for each mark; their paths stay in
        /// MarkViewInfo.OrignalImagePath so a later overwrite can rebuild the thumbnail from them.
        /// </summary>
        private readonly string _tempOriDir;
        /// <summary>
        /// MinValue means "not set yet"; the DateTimer getter replaces it with the current time on
        /// first read.
        /// </summary>
        private DateTime _dateTimer;

        /// <summary>
        /// Output path of the last export request; set only by GetVideoMarkMergerArgs and read by
        /// OpenFileCommand and PlayCommand.
        /// </summary>
        private string _targetUrl = "";
        /// <summary>
        /// 目标文件
        /// </summary>
        public string TargetUrl
        {
            get { return _targetUrl; }
            private set
            {
                _targetUrl = value;
                NotifyChange("TargetUrl");
            }
        }

        /// <summary>
        /// 视频名
        /// </summary>
        public string FileName
        {
            get
            {
                // Read from the video control's Url on every get, so a NotifyChange from the
                // update handler is enough to refresh it.
                return Path.GetFileName(_videoControl.Url);
            }
        }

        /// <summary>
        /// 视频路径
        /// </summary>
        public string FilePath
        {
            get
            {
                return Path.GetDirectoryName(_videoControl.Url);
            }
        }

        /// <summary>
        /// 视频大小
        /// </summary>
        public string FileSize
        {
            get
            {
                if (string.IsNullOrEmpty(_videoControl.Url))
                {
                    return "";
                }
                // The length is read from disk at each get and formatted by Common.FileCountSize.
                var fi = new FileInfo(_videoControl.Url);
                return Common.FileCountSize(fi.Length);
            }
        }

        /// <summary>
        /// 视频时长
        /// </summary>
        public string FileVideoTime
        {
            get
            {
                if (string.IsNullOrEmpty(_videoControl.Url))
                {
                    return "";
                }
                // A zero duration counts as not loaded yet, so the localized placeholder is shown
                // instead.
                if (_videoControl.TotalTime == "00:00:00")
                {
                    return _gettingStr;
                }
                return _videoControl.TotalTime;
            }
        }

        /// <summary>
        /// 视频分辨率
        /// </summary>
        public string FileResolution
        {
            get
            {
                if (string.IsNullOrEmpty(_videoControl.Url))
                {
                    return "";
                }
                // Size.Empty counts as not loaded yet; otherwise the text is "width*height", e.g.
                // "1920*1080".
                if (_videoControl.VideoSize == Size.Empty)
                {
                    return _gettingStr;
                }
                return string.Format("{0}*{1}", _videoControl.VideoSize.Width, _videoControl.VideoSize.Height);
            }
        }

        /// <summary>
        /// 帧率
        /// </summary>
        public string FrameRate
        {
            get
            {
                if (string.IsNullOrEmpty(_videoControl.Url))
                {
                    return "";
                }
                // A rate of zero or below counts as unknown and shows the placeholder.
                if (_videoControl.FrameRate > 0)
                {
                    return _videoControl.FrameRate.ToString();
                }
                return _gettingStr;
            }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime DateTimer
        {
            get
            {
                // The first read fixes the base time to now unless a setter ran earlier, and every
                // later read returns that same value. Mark time stamps from one session therefore
                // share one base.
                if (_dateTimer == DateTime.MinValue)
                {
                    _dateTimer = DateTime.Now;
                }
                return _dateTimer;
            }
            set
            {
                _dateTimer = value;
                NotifyChange("DateTimer");
            }
        }

        public string TempDir
        {
            get { return _tempDir; }
        }

        public string TempOriDir
        {
            get { return _tempOriDir; }
        }

        /// <summary>
        /// Four collaborators are checked for null; markView is used straight away to subscribe
        /// ItemDeleted. One frame piece is created here, and every mark routine below reads
        /// FPiece[0], so this piece must exist before any command runs.
        /// </summary>
        public OperationViewModel(IWindow window, IDisplayControl displayControl, IVideoControl videoControl, IFigureControl figureControl, IMarkView markView)
        {
            if (displayControl == null)
            {
                throw new System.Data.NoNullAllowedException("displayControl is null");
            }
            if (videoControl == null)
            {
                throw new System.Data.NoNullAllowedException("videoControl is null");
            }
            if (figureControl == null)
            {
                throw new System.Data.NoNullAllowedException("figureControl is null");
            }
            if (window == null)
            {
                throw new System.Data.NoNullAllowedException("window is null");
            }
            // Replaces the Chinese fallback from the field initializer with the text for the
            // current language.
            _gettingStr = NpLanguage.GetText("正在获取");
            _window = window;
            _displayControl = displayControl;
            videoControl.UpdateDetailFeatureEventHandle += videoControl_UpdateDetailFeatureEventHandle;
            videoControl.ClearViewMarkInfoEventHandle += videoControl_ClearViewMarkInfoEventHandle;
            _videoControl = videoControl;
            _figureControl = figureControl;
            _markViewControl = markView;
            _markViewControl.ItemDeleted += MarkViewControl_ItemDeleted;

            _frameMarkCollection = new FrameMarkCollection();
            // Named from the piece count plus one; only this first piece ever receives marks in
            // the code here.
            var fp = new FramePiece { PieceName = (_frameMarkCollection.FPiece.Count + 1).ToString() };
            _frameMarkCollection.FPiece.Add(fp);
            InitCommand();
            // Both folders sit under the user's temp path with fixed names, so every instance
            // shares them; they are created if missing and not emptied here.
            _tempDir = Path.Combine(Path.GetTempPath(), "jalnonorVideoEditTempDir");
            _tempOriDir = Path.Combine(Path.GetTempPath(), "jalnonorVideoEditTempOriDir");
            if (!Directory.Exists(_tempDir))
            {
                Directory.CreateDirectory(_tempDir);
            }
            if (!Directory.Exists(_tempOriDir))
            {
                Directory.CreateDirectory(_tempOriDir);
            }
        }

        /// <summary>
        /// Runs when the video control asks for marks to be cleared. It wipes the thumbnails, the
        /// figures drawn on the picture box and the stored marks, then reuses the detail handler,
        /// which ignores its arguments, to refresh the bound properties.
        /// </summary>
        void videoControl_ClearViewMarkInfoEventHandle(object sender, EventArgs e)
        {
            _markViewControl.BitsSource.Clear();
            Pic.GetFigureObject().Items.Clear();
            _frameMarkCollection.FPiece[0].FMarks.Clear();
            videoControl_UpdateDetailFeatureEventHandle(null, null);
        }

        void videoControl_UpdateDetailFeatureEventHandle(object sender, EventArgs e)
        {
            // Invoke blocks the raising thread until the UI thread has sent all six notifications,
            // so bindings re-read the getters above with the new Url.
            _window.Dispatcher.Invoke(new Action(() =>
               {
                   NotifyChange("FileName");
                   NotifyChange("FilePath");
                   NotifyChange("FileSize");
                   NotifyChange("FileVideoTime");
                   NotifyChange("FileResolution");
                   NotifyChange("FrameRate");
               }));
        }

        /// <summary>
        /// Raised by the mark view with the deleted MarkViewInfo as sender. The first stored mark
        /// whose frame matches that item is removed, which keeps FMarks and the view in step.
        /// </summary>
        private void MarkViewControl_ItemDeleted(object sender, EventArgs e)
        {
            var markInfo = sender as MarkViewInfo;
            if (sender == null)
            {
                return;
            }
            // The break right after Remove ends the loop before it runs on the changed list.
            for (int i = 0; i < _frameMarkCollection.FPiece[0].FMarks.Count; i++)
            {
                var fm = _frameMarkCollection.FPiece[0].FMarks[i];
                if (markInfo == null || fm.FrameNumber == markInfo.FrameNum)
                {
                    _frameMarkCollection.FPiece[0].FMarks.Remove(fm);
                    break;
                }
            }
            // Re-sorted with FrameMarkCompare; GetStartPosition and GetEndPosition take the first
            // and last entries as the range ends.
            _frameMarkCollection.FPiece[0].FMarks.Sort(new FrameMarkCompare());
        }

        private void InitCommand()
        {
            // Each command ignores its parameter and calls the matching private method.
            _addfileCmd = new DelegateCommand(p => AddfileCommand());
            _addmarkCmd = new DelegateCommand(p => AddMarkCommand());
            _deleteCmd = new DelegateCommand(p => DeleteCommand());
            _playCmd = new DelegateCommand(p => PlayCommand());
            _openFileCmd = new DelegateCommand(p => OpenFileCommand());
        }

        private void OpenFileCommand()
        {
            try
            {
                var p = new System.Diagnostics.ProcessStartInfo("explorer");
                // With no export yet, explorer opens at the video folder as root; otherwise
                // "/select," opens the output's folder with the file highlighted. Failures such as
                // a missing explorer are only logged.
                if (string.IsNullOrEmpty(TargetUrl))
                {
                    p.Arguments = @"/root," + Local.Videofolder;
                }
                else
                {
                    p.Arguments = @"/select," + TargetUrl;
                }
                p.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                System.Diagnostics.Process.Start(p);
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Info(ex.Message);
            }
        }

        private void AddfileCommand()
        {
            var ofd = new OpenFileDialog
            {
                Filter = "AllFiles|*.mp4;*.mkv;*.mpeg;*.mpg;*.vob;*.rmvb;*.flv;*.mov;*.wmv;*.tp;*.ts;*.hdmov;*.asf;*.dav;*.avi;*.mkv;*.264",
                Multiselect = false
            };
            // ShowDialog returns a nullable bool, and only an explicit true opens the file.
            var b = ofd.ShowDialog();
            if (b != null && (bool)b)
            {
                OpenPlay(ofd.FileName);
            }
        }

        public void OpenPlay(string fileName)
        {
            // The new video is opened through the video control, whose update event then refreshes
            // the detail properties.
            _videoControl.OpenPlay(fileName);
        }

        private void AddMarkCommand()
        {
            try
            {
                // A mark needs at least one drawn figure. Common.UseId picks the message box
                // style: 1 uses MessageBoxEx and any other value uses CMessageBox, as in the other
                // prompts here.
                if (Pic.GetFigureObject() == null || Pic.GetFigureObject().Items.Count <= 0)
                {
                    if (Common.UseId == 1)
                    {
                        MessageBoxEx.Show(NpLanguage.GetText("尚未绘制任何图形!"), NpLanguage.GetText("提示"),
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                    else
                    {
                        CMessageBox.Show(NpLanguage.GetText("尚未绘制任何图形!"), NpLanguage.GetText("提示"), CMessageBoxButton.OK, CMessageBoxImage.Information);
                    }

                    return;
                }

                SoftLogger.Logger.Info("AddMarkCommand");
                // The player position serves as the frame number and is compared with
                // FrameMark.FrameNumber.
                var markFrame = _videoControl.Position;
                // CanAdd is false for a frame that is already marked or that would overlap another
                // piece. The user may then overwrite the existing mark's shapes; no second mark is
                // added.
                if (!CanAdd(0, markFrame))
                {
                    if (Common.UseId == 1)
                    {
                        if (MessageBoxEx.Show(NpLanguage.GetText("已存在此帧标记，是否覆盖?"), NpLanguage.GetText("提示"),
                            System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Information) ==
                            System.Windows.Forms.DialogResult.Yes)
                        {
                            UpdateFrameMarkInfo(markFrame);
                        }
                    }
                    else if (CMessageBox.Show(NpLanguage.GetText("已存在此帧标记，是否覆盖?"), NpLanguage.GetText("提示"),
                              CMessageBoxButton.YesNo, CMessageBoxImage.Question) == CMessageBoxResult.Yes)
                    {
                        UpdateFrameMarkInfo(markFrame);
                    }
                    return;
                }
                // Colour and width live on the whole collection, so each add or update sets them
                // from the current figure settings for all marks.
                _frameMarkCollection.LineColor = _figureControl.DrawColor;
                _frameMarkCollection.LineWidth = _figureControl.DrawLineWidth;

                // Copies the figure items into a new list, so clearing the picture box's Items
                // later does not empty the stored ShapeList.
                var figureList = new List<FigurePaintInfo>();
                figureList.AddRange(Pic.GetFigureObject().Items);
                var fm = new FrameMark
                {
                    FrameNumber = markFrame,
                    ShapeList = figureList
                };
                _frameMarkCollection.FPiece[0].FMarks.Add(fm);
                _frameMarkCollection.FPiece[0].FMarks.Sort(new FrameMarkCompare());
                // The full frame is saved as PNG under a GUID name, so marks never share a file.
                string orginalImagePath = Path.Combine(_tempOriDir, Guid.NewGuid() + ".png");
                Pic.BackgroundImage.Save(orginalImagePath, ImageFormat.Png);

                BitmapImage tmpBmp = GetThumbnailBitmapImage(orginalImagePath);

                // The display time is the session base plus whole seconds at the video's frame
                // rate.
                var dt = GetCurFrameDateTimer(markFrame, _videoControl.FrameRate);
                var info = new MarkViewInfo(_markViewControl)
                {
                    FrameNum = markFrame,
                    OrignalImagePath = orginalImagePath,
                    MarkSource = tmpBmp,
                    FigureInfoList = Pic.GetFigureStruct(),
                    DateTimer = dt
                };
                _markViewControl.AddItem(info);
                // Every add that leaves two or more items in the mark view runs Wizard.RunSave.
                if (_markViewControl.BitsSource.Count >= 2)
                {
                    Wizard.RunSave();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with whether the background image was missing, and are not
                // rethrown to the command.
                SoftLogger.Logger.Info(string.Format("Pic.BackgroundImage == null,{0}", Pic.BackgroundImage == null));
                SoftLogger.Logger.Info(ex.StackTrace);
            }
        }

        private BitmapImage GetThumbnailBitmapImage(string oripath)
        {
            // The image is written to a unique file under _tempDir and deleted before returning.
            string tempName = Path.Combine(_tempDir, Guid.NewGuid() + ".png");
            var bmp = PicUtil.GetImage(oripath);
            // The loaded frame goes through Pic.GetFigures, then shrinks to a fixed 80 by 80
            // pixels, whatever the aspect ratio.
            using (Image img = Pic.GetFigures(bmp).GetThumbnailImage(80, 80, null, IntPtr.Zero))
            {
                img.Save(tempName, ImageFormat.Jpeg);
            }
            bmp.Dispose();
            // GetImage copies the file's bytes into memory, so the temporary file can be deleted
            // right after.
            BitmapImage markBmp = GetImage(tempName);
            if (File.Exists(tempName))
            {
                File.Delete(tempName);
            }
            return markBmp;
        }

        private DateTime GetCurFrameDateTimer(int curFrame, float rate)
        {
            // An unknown rate falls back to 25 fps, so frame 100 becomes 4 seconds.
            if (rate <= 0)
            {
                rate = 25;
            }
            // Whole seconds elapsed at the real rate, as the export's time stamp counts them: at 25
            // fps, frames 50 to 74 give 2 s.
            int s = (int)(curFrame / rate);
            // Reading the property rather than the field sets the base to now if it is still
            // unset.
            DateTime dt = DateTimer;
            dt = dt.AddSeconds(s);
            return dt;
        }
        /// <summary>
        /// 更新标注
        /// </summary>
        private void UpdateFrameMarkInfo(int frameNum)
        {
            // Used when the user agrees to overwrite the mark at frameNum. It swaps in a copy of
            // the current figures as that mark's shapes and rebuilds the thumbnail from the PNG
            // saved when the mark was first added. The stored frame image itself is not saved
            // again.
            _frameMarkCollection.LineColor = _figureControl.DrawColor;
            _frameMarkCollection.LineWidth = _figureControl.DrawLineWidth;

            var figureList = new List<FigurePaintInfo>();
            figureList.AddRange(Pic.GetFigureObject().Items);
            foreach (var fm in _frameMarkCollection.FPiece[0].FMarks)
            {
                if (fm.FrameNumber == frameNum)
                {
                    fm.ShapeList = figureList;
                    break;
                }
            }
            // Returns quietly when no view item has this frame; the stored shapes are already
            // updated at that point.
            var markInfo = _markViewControl.BitsSource.FirstOrDefault(markviewinfo => markviewinfo.FrameNum == frameNum);
            if (markInfo == null)
            {
                return;
            }
            BitmapImage tmpBmp = GetThumbnailBitmapImage(markInfo.OrignalImagePath);
            markInfo.MarkSource = tmpBmp;
            markInfo.FigureInfoList = Pic.GetFigureStruct();
        }

        private BitmapImage GetImage(String tempath)
        {
            BitmapImage bmpimg = null;
            try
            {
                // The whole file is read into a byte array and the reader closed. The BitmapImage
                // then decodes from a MemoryStream and holds no file handle. On any error it logs
                // and returns null.
                using (BinaryReader Reader = new BinaryReader(File.Open(tempath, FileMode.Open)))
                {

                    FileInfo fi = new FileInfo(tempath);
                    byte[] imgeByte = Reader.ReadBytes((int)fi.Length);
                    Reader.Close();
                    bmpimg = new BitmapImage();
                    bmpimg.BeginInit();
                    bmpimg.StreamSource = new MemoryStream(imgeByte);
                    bmpimg.EndInit();
                    bmpimg.CacheOption = BitmapCacheOption.OnLoad;
                }
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Info(ex.Message);
            }
            return bmpimg;
        }

        private void DeleteCommand()
        {
            // Only the view item is removed here; the stored mark goes through the ItemDeleted
            // handler.
            _markViewControl.DeleteCurrentItem();
        }

        /// <summary>
        /// Returns null when no video is open or the user declines to go on without marks. Without
        /// section editing the range is 0 to 0. With section editing and no marks, an agreed prompt
        /// gives -1 to -1. Otherwise the range is the margin-widened span of the marks.
        /// </summary>
        public VideoMarkMergerEventArgs GetVideoMarkMergerArgs()
        {
            if (string.IsNullOrEmpty(_videoControl.Url))
            {
                if (Common.UseId == 1)
                {
                    MessageBoxEx.Show(NpLanguage.GetText("文件名为空!"), NpLanguage.GetText("提示"),
                                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    CMessageBox.Show(NpLanguage.GetText("文件名为空!"), NpLanguage.GetText("提示"), CMessageBoxButton.OK, CMessageBoxImage.Information);
                }
                return null;
            }
            // Computed before the mode check and overwritten by either special case below.
            int start = GetStartPosition();
            int end = GetEndPosition();
            if (!Local.IsSectionViodeEdit)
            {
                start = 0;
                end = 0;
            }
            else if (_frameMarkCollection.FPiece[0].FMarks.Count <= 0)
            {
                if (Common.UseId == 1)
                {
                    if (MessageBoxEx.Show(NpLanguage.GetText("是否不设置标记进行修改?"), NpLanguage.GetText("提示"),
                              System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question)
                        == System.Windows.Forms.DialogResult.Yes)
                    {
                        start = -1;
                        end = -1;
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (CMessageBox.Show(NpLanguage.GetText("是否不设置标记进行修改?"), NpLanguage.GetText("提示"),
                              CMessageBoxButton.YesNo, CMessageBoxImage.Question) == CMessageBoxResult.Yes)
                {
                    start = -1;
                    end = -1;
                }
                else
                {
                    return null;
                }
            }
            // UseId 0 gives a time-stamped name in the video folder, and any other value gives a
            // numbered "_edit" name beside the source. TargetUrl is set either way.
            if (Common.UseId == 0)
            {
                TargetUrl = GetTargetUrl(_videoControl.Url);
            }
            else
            {
                TargetUrl = GetEditVideoName(_videoControl.Url);
            }
            // The collection is passed along with the source size, the picture box size, the
            // render parameters and the frame rate, and the range rides on StartPosition and
            // EndPosition.
            return new VideoMarkMergerEventArgs(_videoControl.Url, TargetUrl, _videoControl.VideoSize.Width, _videoControl.VideoSize.Height, _displayControl.Image.Width, _displayControl.Image.Height, _frameMarkCollection, _videoControl.RenderParams, _videoControl.FrameRate) { StartPosition = start, EndPosition = end };
        }

        private int GetStartPosition()
        {
            List<FrameMark> fm = _frameMarkCollection.FPiece[0].FMarks;
            if (fm.Count > 0)
            {
                // The first mark minus the preview margin, floored at 0. At 25 fps, 2 preview
                // seconds and a first mark at frame 30, max(30 - 50, 0) gives 0.
                return Math.Max(fm[0].FrameNumber - (int)(_videoControl.FrameRate * Local.PreviewSeconds), 0);
            }
            return 0;
        }

        private int GetEndPosition()
        {
            List<FrameMark> fm = _frameMarkCollection.FPiece[0].FMarks;
            if (fm.Count > 0)
            {
                // The end is the last mark plus the preview margin, capped at the last frame.
                // Example: 25 fps, 2 preview seconds and a last mark at frame 400 of 420 frames give
                // min(450, 419).
                return Math.Min(fm[fm.Count - 1].FrameNumber + (int)(_videoControl.FrameRate * Local.PreviewSeconds), _videoControl.FrameCount - 1);
            }
            // With no marks both ends fall back to 0.
            return 0;
        }

        /// <summary>
        /// 保存文件名
        /// </summary>
        private string GetTargetUrl(string sourceUrl)
        {
            // The output always gets an .mp4 extension, whatever the source's format.
            string rootpath = Local.Videofolder;
            string file = Path.GetFileNameWithoutExtension(sourceUrl);
            // The FILETIME suffix makes each call produce a new name in the output folder.
            return string.Format("{0}\\{1}_{2}.mp4", rootpath, file, DateTime.Now.ToFileTime().ToString());
        }

        /// <summary>
        /// Save视频名称
        /// </summary>
        private string GetEditVideoName(string sourceUrl)
        {
            // An empty source gives an empty name and leaves _editVideoName and SaveVideoName
            // unchanged.
            if (string.IsNullOrEmpty(sourceUrl))
            {
                return "";
            }
            // The source's folder and name without extension; a bare file name stays in the
            // current folder.
            string tmpVideoName = Path.Combine(Path.GetDirectoryName(sourceUrl), Path.GetFileNameWithoutExtension(sourceUrl));
            int i = 0;
            string tmpName = "";
            // Counts up from 1 to the first unused name. If clip_edit(1).mp4 exists for clip.avi,
            // the result is clip_edit(2).mp4.
            do
            {
                System.Threading.Thread.Sleep(5);
                i++;
                tmpName = string.Format("{0}_edit({1}).mp4", tmpVideoName, i);
            } while (System.IO.File.Exists(tmpName));
            tmpVideoName = tmpName;
            _editVideoName = tmpName;
            // Also publishes a save name on the shared static property, built from the chosen file
            // name, e.g. clip_edit(2).aha.
            MainWindowViewModel.SaveVideoName = string.Format("{0}.aha", Path.GetFileNameWithoutExtension(_editVideoName));
            return tmpVideoName;
        }

        private void PlayCommand()
        {
            try
            {
                // Hands the output path to explorer, which opens the file with its associated
                // program. Errors are only logged.
                var p = new System.Diagnostics.ProcessStartInfo("explorer")
                {
                    Arguments = TargetUrl,
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal
                };
                System.Diagnostics.Process.Start(p);
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Info(ex.Message);
            }
        }

        /// <summary>
        /// The one store of marks; every routine here reads and writes only FPiece[0]. It is handed
        /// to VideoMarkMergerEventArgs when an export is requested.
        /// </summary>
        private readonly FrameMarkCollection _frameMarkCollection;
        private string _editVideoName = string.Empty;

        /// <summary>
        /// Fallback placeholder, replaced in the constructor by the localized text.
        /// </summary>
        private string _gettingStr = "正在获取";
        private ICommand _addfileCmd;

        /// <summary>
        /// 添加文件
        /// </summary>
        public ICommand AddfileCmd
        {
            get
            {
                return _addfileCmd;
            }
        }

        private ICommand _addmarkCmd;
        /// <summary>
        /// 标记命令
        /// </summary>
        public ICommand AddMarkCmd
        {
            get
            {
                return _addmarkCmd;
            }
        }

        private ICommand _deleteCmd;

        /// <summary>
        /// 删除命令
        /// </summary>
        public ICommand DeleteCmd
        {
            get
            {
                return _deleteCmd;
            }
        }

        private ICommand _saveCmd;
        /// <summary>
        /// 保存命令
        /// </summary>
        public ICommand SaveCmd
        {
            get
            {
                return _saveCmd;
            }
        }
        private ICommand _playCmd;
        public ICommand PlayCmd
        {
            get
            {
                return _playCmd;
            }
        }

        /// <summary>
        /// The display control's PictureBox. Mark code reads the background frame image and the
        /// drawn figures through it.
        /// </summary>
        private System.Windows.Forms.PictureBox Pic
        {
            get
            {
                return _displayControl.Image;
            }
        }

        private ICommand _openFileCmd;
        /// <summary>
        /// Unlike the other commands, this one has a public setter that raises a change
        /// notification.
        /// </summary>
        public ICommand OpenFileCmd
        {
            get { return _openFileCmd; }
            set
            {
                _openFileCmd = value;
                NotifyChange("OpenFileCmd");
            }
        }

        /// <param name="num">插入数</param>
        private bool CanAdd(int nodeIndex, int num)
        {
            // Returns false when num is already marked in piece nodeIndex, or when it collides
            // with another piece. With marks present, num widens the first piece's span, and that
            // span must not overlap any other piece's min to max range; with no marks, num alone
            // must lie outside them. Pieces whose minimum frame is 0 are skipped. With first-piece
            // marks at 100 to 200 and another piece at 250 to 300, num 260 widens the span to 100
            // to 260, which overlaps, so it returns false. With only one piece, just the duplicate
            // test can fail.
            bool flag = true;
            FramePiece fp = _frameMarkCollection.FPiece[0];
            if (fp.FMarks.Count == 0)
            {
                if (_frameMarkCollection.FPiece.Where(fp1 => !fp1.Equals(fp)).Select(fp1 => new
                {
                    fp1,
                    min = fp1.GetMinFrame()
                }).Select(b => new
                {
                    b,
                    max = b.fp1.GetMaxFrame()
                }).Where(b => b.b.min != 0).Where(b => num >= b.b.min && num <= b.max).Select(b => b.b.min).Any())
                {
                    flag = false;
                }
            }
            else
            {
                var minInt = fp.GetMinFrame();
                var maxInt = fp.GetMaxFrame();
                if (_frameMarkCollection.FPiece[nodeIndex].FMarks.Any(fm => num == fm.FrameNumber))
                {
                    flag = false;
                }
                if (num < minInt)
                {
                    minInt = num;
                }
                if (num > maxInt)
                {
                    maxInt = num;
                }
                if (_frameMarkCollection.FPiece.Where(fp1 => !fp1.Equals(fp)).Select(fp1 => new
                {
                    fp1,
                    min = fp1.GetMinFrame()
                }).Select(b => new
                {
                    b,
                    max = b.fp1.GetMaxFrame()
                }).Where(b => b.b.min != 0).Where(b => minInt <= b.max && maxInt >= b.b.min).Select(b => b.b.min).Any())
                {
                    flag = false;
                }
            }

            return flag;
        }

        /// <summary>
        /// 当前视频是否正在播放
        /// </summary>
        public bool IsPlaying()
        {
            // False when there is no video control or no provider yet.
            bool isPlaying = false;
            if (_videoControl != null && _videoControl.Provider != null)
            {
                isPlaying = _videoControl.Provider.IsPlaying;
            }
            return isPlaying;
        }

        /// <summary>
        /// 获取当前视频位图
        /// </summary>
        public Bitmap GetCurrentBmp()
        {
            // Null when there is no provider; otherwise the renderer's original bitmap for the
            // current frame.
            Bitmap b = null;
            if (_videoControl != null && _videoControl.Provider != null)
            {
                b = _videoControl.Provider.Renderer.GetOriginalBitmap();
            }
            return b;
        }
    }
}
