/*
 * Backs a video-marking screen: it opens a video, turns drawings made on the current frame into
 * frame marks, and hands those marks to a merge window that writes an output file. Marks are kept
 * in the first piece of _frameMarkCollection and sorted after each add or delete, and the mark
 * view's BitsSource holds a thumbnail entry for each mark. Adding a mark depends on the picture
 * box from the display control already holding drawn figures and on the video control's current
 * position. Saving uses the marks to work out a frame range, and the play and open-location
 * commands use the TargetUrl that saving sets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using BraviVel.Model.Common;
using BraviVel.Ui.Controls;
using Soft.Core;
using Soft.Drawings;
using QuabeFen.Views;

namespace QuabeFen
{/// <summary>
 /// 主界面线
 /// </summary>
    public class OperationViewModel : ViewModelBase
    {
        #region Fields

        private IWindow _window;
        private IDisplayControl _displayControl;
        private IVideoControl _videoControl;
        private IFigureControl _figureControl;
        private IMarkView _markViewControl;

        /// <summary>
        /// Thumbnail JPEGs for marks are written to this folder, which is "edit\origin\" under the
        /// system temp path.
        /// </summary>
        private string _tempDir;
        /// <summary>
        /// Full-size PNG copies of the frame background are written to this folder, which is
        /// "edit\temp\" under the system temp path.
        /// </summary>
        private string _tempOriDir;
        /// <summary>
        /// Base time for mark timestamps; while it holds DateTime.MinValue the DateTimer getter
        /// replaces it with the current time.
        /// </summary>
        private DateTime _dateTimer;
        /// <summary>
        /// Output path of the last save; empty until SaveCommand runs, and read by PlayCommand and
        /// OpenFileCommand.
        /// </summary>
        private string _targetUrl = "";

        /// <summary>
        /// Holds the marks to merge; only FPiece[0] is written by this class, and the constructor
        /// creates it with one piece.
        /// </summary>
        FrameMarkCollection _frameMarkCollection;

        #endregion

        #region Properties

        /// <summary>
        /// Setting this raises a change notification under the name "targeturl".
        /// </summary>
        public string TargetUrl
        {
            get { return _targetUrl; }
            set
            {
                _targetUrl = value;
                NotifyChange("targeturl");
            }
        }

        /// <summary>
        /// This and the next four properties are computed from the video control each time they are
        /// read; RefreshFeature raises their change notifications.
        /// </summary>
        public string FileName
        {
            get { return Path.GetFileName(_videoControl.Url); }
        }

        public string FilePath
        {
            get { return Path.GetDirectoryName(_videoControl.Url); }
        }

        /// <summary>
        /// Returns an empty string when no video is loaded; otherwise it formats the file's byte
        /// length through ConfigCom.FileCountSize.
        /// </summary>
        public string FileSize
        {
            get
            {
                if (string.IsNullOrEmpty(_videoControl.Url))
                {
                    return "";
                }
                FileInfo info = new FileInfo(_videoControl.Url);
                string fileSizeWithUnit = ConfigCom.FileCountSize(info.Length);
                return fileSizeWithUnit;
            }
        }

        public string FileVideoTime
        {
            get
            {
                if (string.IsNullOrEmpty(_videoControl.Url))
                {
                    return "";
                }
                // A total time of exactly "00:00:00:000" is shown as one second.
                if(_videoControl.TotalTime=="00:00:00:000")
                {

                    return "00:00:01:000";
                }
                return _videoControl.TotalTime;
                
            }
        }

        public string FileResolution
        {
            get
            {
                if (string.IsNullOrEmpty(_videoControl.Url))
                {
                    return "";
                }
                // An empty video size is shown as "320x240".
                if (_videoControl.VideoSize == System.Drawing.Size.Empty)
                {
                    return "320x240";
                }
                return string.Format("{0}x{1}", _videoControl.VideoSize.Width, _videoControl.VideoSize.Height);
            }
        }

        public string FrameRate
        {
            get
            {
                if (string.IsNullOrEmpty(_videoControl.Url))
                {
                    return "";
                }
                // A frame rate of 0 or less is shown as "25.00".
                if (_videoControl.FrameRate > 0)
                {
                    return _videoControl.FrameRate.ToString();
                }
                return "25.00";
            }
        }

        /// <summary>
        /// The first read with no value set fixes the time to the current moment, so every later
        /// mark time counts from that same base.
        /// </summary>
        public DateTime DateTimer
        {
            set { _dateTimer = value; }
            get
            {
                if (_dateTimer == DateTime.MinValue)
                {
                    _dateTimer = DateTime.Now;
                }
                return _dateTimer;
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



        #endregion

        #region Ctor

        /// <summary>
        /// Throws NoNullAllowedException when window, displayControl, videoControl or figureControl
        /// is null. markView is dereferenced when ItemDeleted is subscribed.
        /// </summary>
        public OperationViewModel(IWindow window, IDisplayControl displayControl, IVideoControl videoControl, IFigureControl figureControl, IMarkView markView)
        {
            if (displayControl == null)
            {
                throw new NoNullAllowedException(@"displayControl 不允许为null对象");
            }
            if (videoControl == null)
            {
                throw new NoNullAllowedException(@"videoControl 不允许为null对象");
            }
            if (figureControl == null)
            {
                throw new NoNullAllowedException(@"figureControl 不允许为null对象");
            }
            if (window == null)
            {
                throw new NoNullAllowedException(@"window 不允许为null对象");
            }
            _window = window;
            _displayControl = displayControl;
            // Events are wired up before the fields are stored, so the handlers read fields that
            // the rest of the constructor fills in.
            videoControl.UpdateDetailFeatureEventHandle += videoControl_UpdateDetailFeatureEventHandle;
            videoControl.ClearViewMarkInfoEventHandle += videoControl_ClearViewMarkInfoEventHandle;
            _videoControl = videoControl;//文件控制器
            _figureControl = figureControl;
            _markViewControl = markView;
            _markViewControl.ItemDeleted += MarkViewControl_ItemDeleted;
            _frameMarkCollection = new FrameMarkCollection();
            FramePiece piece = new FramePiece();
            // The first piece is named "1", which is the piece count before the add plus one.
            piece.PieceName = (_frameMarkCollection.FPiece.Count + 1).ToString();
            _frameMarkCollection.FPiece.Add(piece);
            InitCommand();
            // Both temp folders are created here so AddMarkCommand can save images into them
            // without checking first.
            _tempDir = Path.Combine(Path.GetTempPath(), "edit\\origin\\");
            _tempOriDir = Path.Combine(Path.GetTempPath(), "edit\\temp\\");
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
        /// Resets all mark state together: view entries, drawn figures and the stored marks of
        /// piece 0. It then refreshes the file details.
        /// </summary>
        void videoControl_ClearViewMarkInfoEventHandle(object sender, EventArgs e)
        {
            _markViewControl.BitsSource.Clear();
            //清空图片框绘制标记的对象
            Pic.GetFigureObject().Items.Clear();
            _frameMarkCollection.FPiece[0].FMarks.Clear();
            // Called with null arguments only to reach the dispatcher-based refresh.
            videoControl_UpdateDetailFeatureEventHandle(null, null);
        }

        void videoControl_UpdateDetailFeatureEventHandle(object sender, EventArgs e)
        {
            // Invoke runs RefreshFeature synchronously on the window's dispatcher, so the change
            // notifications are raised on that thread whichever thread raised the event.
            _window.Dispatcher.Invoke(new Action(RefreshFeature));
        }

        private void RefreshFeature()
        {
            NotifyChange("FileName");
            NotifyChange("FilePath");
            NotifyChange("FileVideoTime");
            NotifyChange("FileSize");
            NotifyChange("FileResolution");
            NotifyChange("FrameRate");
        }

        /// <summary>
        /// The sender is the deleted MarkViewInfo. The FrameMark at the same frame number is
        /// removed so the stored marks stay in step with the view.
        /// </summary>
        void MarkViewControl_ItemDeleted(object sender, EventArgs e)
        {
            MarkViewInfo info = sender as MarkViewInfo;
            if (sender == null)
            {
                return;
            }
            // Only the first mark with a matching frame is removed; the break also stops the loop
            // before it can continue over a list changed by Remove.
            for (int i = 0; i < _frameMarkCollection.FPiece[0].FMarks.Count; i++)//删除单个意见
            {
                FrameMark markitem = _frameMarkCollection.FPiece[0].FMarks[i];
                if (markitem.FrameNumber == info.FrameNum)
                {
                    _frameMarkCollection.FPiece[0].FMarks.Remove(markitem);
                    break;
                }
            }

            // Sorting again keeps the order that GetStartPosition and GetEndPosition read from the
            // ends of the list.
            _frameMarkCollection.FPiece[0].FMarks.Sort(new FrameMarkCompare());
        }

        #endregion

        #region Methods

        /// <summary>
        /// Must run before any command property is read; the constructor calls it before anything
        /// is bound.
        /// </summary>
        private void InitCommand()
        {
            _addfileCmd = new DelegateCommand(p => AddfileCommand());
            _addmarkCmd = new DelegateCommand(p => AddMarkCommand());
            _deleteCmd = new DelegateCommand(p => DeleteCommand());
            _saveCmd = new DelegateCommand(p => SaveCommand());
            _playCmd = new DelegateCommand(p => PlayCommand());
            _openFileCmd = new DelegateCommand(p => OpenFileCommand());
        }

        /// <summary>
        /// Opens Explorer at the last output file, or at Local.Videofolder when there is none yet.
        /// Any failure to start the process is swallowed.
        /// </summary>
        private void OpenFileCommand()
        {
            try
            {

                ProcessStartInfo pro = new ProcessStartInfo("explorer.exe");
                string filepath = TargetUrl;
                if (string.IsNullOrEmpty(filepath))
                {
                    pro.Arguments = @"/e " + Local.Videofolder;
                }
                else
                {
                    // The "/select," switch makes Explorer open the folder with the target file
                    // highlighted.
                    pro.Arguments = @"/e, /select, " + TargetUrl;
                }

                pro.WindowStyle = ProcessWindowStyle.Normal;

                Process.Start(pro);
            }
            catch
            {

            }
        }

        /// <summary>
        /// 添加要编辑 的文件
        /// </summary>
        private void AddfileCommand()
        {
            OpenFileDialog dialog = new OpenFileDialog()
            {
                Filter = "(*.asf;*.mp4;*.avi;*.hlv;*.Slypre;*.exb;*.flv)|*.asf;*.mp4;*.avi;*.hlv;*.slypre;*.exb;*.flv",
                Multiselect = false,
            };
            // The start folder comes from the saved config key, falling back to the desktop when
            // nothing is stored.
            string dictionary = CustomConfig.CustomModle[NodeNames.Node_AnaLoadFileDir, true];
            if (string.IsNullOrEmpty(dictionary))
            {
                dictionary = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            }
            dialog.InitialDirectory = dictionary;
            bool? ret = dialog.ShowDialog();
            if (ret != null && ret.Value)
            {
                // The chosen folder is written back so the next dialog opens there. OpenPlay then
                // loads the file.
                CustomConfig.CustomModle[NodeNames.Node_AnaLoadFileDir, false] = Path.GetDirectoryName(dialog.FileName);
                _videoControl.OpenPlay(dialog.FileName);
            }
        }

        /// <summary>
        /// Turns the drawings on the current frame into a mark. A frame with no drawn items is
        /// refused. When CanAdd rejects the frame, the user may replace the existing mark's shapes
        /// instead. Otherwise a FrameMark, a PNG of the background, an 80x80 JPEG thumbnail and a
        /// timed MarkViewInfo are created.
        /// </summary>
        private void AddMarkCommand()
        {
            #region 情景1 Pic中为绘图的情景下点击添加。 没有绘制时不允许添加标记
            try
            {
                if (Pic.GetFigureObject() == null || (Pic.GetFigureObject().Items.Count <= 0))
                {
                    CMessageBox.Show("当前帧没有绘图，不允许添加编辑标记", "警告", CMessageBoxButton.OK, CMessageBoxImage.Information);
                    return;
                }
                LogPrinter.Write("进入添加标记绘图功能");
                int curPostion = _videoControl.Position;//当前帧号
                // CanAdd fails both for a frame that already has a mark and for a range that would
                // overlap another piece; the Yes branch updates the mark at this frame.
                if (CanAdd(0, curPostion) == false)
                {
                    CMessageBoxResult result = CMessageBox.Show("由于插入引起分段，非法编辑范围，是否删除有重复的片段？", "警告", CMessageBoxButton.YesNo, CMessageBoxImage.Question);
                    if (result == CMessageBoxResult.Yes)
                    {
                        UpdateFrameMarkInfo(curPostion);
                        return;
                    }
                    else
                    {
                        return;
                    }
                }
                //获取画笔颜色
                //获取画笔线宽
                _frameMarkCollection.LineColor = _figureControl.DrawColor;
                _frameMarkCollection.LineWidth = _figureControl.DrawLineWidth;
                #region 转化图形绘制元素

                List<FigurePaintInfo> listFigure = new List<FigurePaintInfo>();
                // Copying into a new list means clearing the picture's figure items later does not
                // empty this mark's ShapeList.
                listFigure.AddRange(Pic.GetFigureObject().Items);
                #endregion
                FrameMark fmark = new FrameMark();
                fmark.FrameNumber = curPostion;
                fmark.ShapeList = listFigure;


                // The list is re-sorted after each add so marks added in any order stay in
                // FrameMarkCompare order.
                _frameMarkCollection.FPiece[0].FMarks.Add(fmark);
                _frameMarkCollection.FPiece[0].FMarks.Sort(new FrameMarkCompare());
                #region 缩略图
                //原始图地址
                string oriImagePath = Path.Combine(_tempOriDir, Guid.NewGuid() + ".png");
                // The unscaled background is kept as a PNG under a GUID name; its path goes into
                // MarkViewInfo.OrignalImagePath.
                Pic.BackgroundImage.Save(oriImagePath, ImageFormat.Png);

                //生成缩略图
                string path = Path.Combine(_tempDir, Guid.NewGuid() + ".jpg");
                // The thumbnail is taken from Pic.GetFigures() and saved as JPEG; GetImage then
                // reads it back.
                using (Image thumbnailImage = Pic.GetFigures().GetThumbnailImage(80, 80, null, IntPtr.Zero))
                {
                    thumbnailImage.Save(path, ImageFormat.Jpeg);
                }
                #endregion

                //缩略图
                BitmapImage pic = GetImage(path);

                //计算绝对时间
                DateTime markTime = GetCurFrameDateTimer(curPostion, _videoControl.FrameRate);

                MarkViewInfo info = new MarkViewInfo(_markViewControl) { FrameNum = curPostion, OrignalImagePath = oriImagePath, MarkSource = pic, FigureInfoList = Pic.GetFigureStruct(), DateTimer = markTime };
                _markViewControl.AddItem(info);
                // Once the view holds two or more entries, Wizard.RunSave is called after each
                // add.
                if (_markViewControl.BitsSource.Count >= 2)
                {
                    Wizard.RunSave();
                }

                Application.Current.MainWindow.Focus();
            }
            catch (Exception ex)
            {
                // Any failure only logs whether the picture box has a background image, along with
                // the stack trace; the marks added before the failure stay in place.
                LogPrinter.Write(string.Format("图片控件无图片信息编辑权限是否存在：{0}", Pic.BackgroundImage == null));
                LogPrinter.Write(ex.StackTrace.ToString());
            }
            #endregion
        }
        /// <summary>
        /// 计算当前帧在视频时间轴上的位置
        /// </summary>
        /// <param name="curFrame">当前帧</param>
        /// <param name="FrameRate">该视频的总帧率</param>
        /// <returns></returns>
        private DateTime GetCurFrameDateTimer(int curFrame, float FrameRate)
        {
            // A rate of 0 or less is treated as 25.
            if (FrameRate <= 0)
            {
                FrameRate = 25;
            }
            // Rounds the frame up to whole seconds using the integer part of the rate. At 25 fps
            // frame 50 gives 2 s and frame 51 gives 3 s; a rate of 29.97 is cut to 29.
            int curSecond = curFrame % (int)FrameRate == 0 ? curFrame / (int)FrameRate : curFrame / (int)FrameRate + 1;
            // The result is DateTimer plus those seconds, so all marks share one base time.
            DateTime markTime = DateTimer;
            markTime = markTime.AddSeconds(curSecond);
            return markTime;
        }

        /// <summary>
        /// Used when the user agrees to replace an existing mark. It sets the shapes of the
        /// FrameMark at this frame and swaps the thumbnail of the matching view entry. No new mark
        /// is added.
        /// </summary>
        private void UpdateFrameMarkInfo(int frameNum)
        {
            //获取画笔颜色
            //获取画笔线宽
            _frameMarkCollection.LineColor = _figureControl.DrawColor;
            _frameMarkCollection.LineWidth = _figureControl.DrawLineWidth;
            #region 转化图形绘制元素

            List<FigurePaintInfo> listFigure = new List<FigurePaintInfo>();
            listFigure.AddRange(Pic.GetFigureObject().Items);
            #endregion

            // Only the first mark with this frame number is updated.
            foreach (FrameMark item in _frameMarkCollection.FPiece[0].FMarks)
            {
                if (item.FrameNumber == frameNum)
                {
                    item.ShapeList = listFigure;
                    break;
                }
            }
            #region 缩略图
            //生成缩略图
            string path = Path.Combine(_tempDir, Guid.NewGuid() + ".jpg");
            using (Image thumbnailImage = Pic.GetFigures().GetThumbnailImage(80, 80, null, IntPtr.Zero))
            {
                thumbnailImage.Save(path, ImageFormat.Jpeg);
            }

            //缩略图
            BitmapImage pic = GetImage(path);
            // The temporary thumbnail is deleted here because GetImage has already read its bytes
            // into memory.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            foreach (MarkViewInfo info in _markViewControl.BitsSource)
            {
                if (info.FrameNum == frameNum)
                {
                    info.MarkSource = pic;
                    break;
                }
            }
            #endregion

        }

        /// <summary>
        /// Reads the whole file into a byte array and builds the BitmapImage from a MemoryStream
        /// over it, so the image does not keep the file open. Returns null if any step throws.
        /// </summary>
        private BitmapImage GetImage(string tempath)
        {
            BitmapImage bmp = null;
            //赋值图片
            try
            {
                //赋值
                using (BinaryReader reader = new BinaryReader(File.Open(tempath, FileMode.Open)))
                {
                    FileInfo fileInfo = new FileInfo(tempath);
                    byte[] byteArr = reader.ReadBytes((int)fileInfo.Length);
                    reader.Close();
                    bmp = new BitmapImage();
                    bmp.BeginInit();
                    bmp.StreamSource = new MemoryStream(byteArr);
                    bmp.EndInit();
                    bmp.CacheOption = BitmapCacheOption.OnLoad;
                }

            }
            catch (Exception)
            {
            }
            return bmp;
        }

        /// <summary>
        /// Removes the selected view entry; the matching FrameMark is removed in
        /// MarkViewControl_ItemDeleted when the view raises ItemDeleted.
        /// </summary>
        private void DeleteCommand()
        {
            _markViewControl.DeleteCurrentItem();
        }
        /// <summary>
        /// 根据编辑的帧集合 执行编辑操作
        /// </summary>
        private void SaveCommand()
        {
            #region 加载输入 保存路径 ，编辑帧

            // Nothing is saved without a loaded video.
            if (string.IsNullOrEmpty(_videoControl.Url))
            {
                CMessageBox.Show("无待编辑的视频文件", "提示", CMessageBoxButton.OK, CMessageBoxImage.Information);
                return;
            }
            //输入暂定
            int startPosition = GetStartPosition();
            int endPosition = GetEndPosition();
            // Start and end of -1 ask for the whole video. This happens when section editing is
            // off, or when it is on with no marks and the user confirms a full save.
            if (!Local.IsSectionViodeEdit)//全部保存 不需要进行控制
            {
                startPosition = endPosition = -1;
            }
            else if (_frameMarkCollection.FPiece[0].FMarks.Count <= 0)
            {
                CMessageBoxResult result = CMessageBox.Show("当前无截取片段，是否全保存？", "截段保存提醒", CMessageBoxButton.YesNo, CMessageBoxImage.Question);
                if (result != CMessageBoxResult.Yes)
                {
                    return;
                }
                startPosition = endPosition = -1;
            }
            // A new timestamped target path is made on every save and kept for the play and
            // open-location commands.
            TargetUrl = GetTargetUrl(_videoControl.Url);
            #endregion
            #region 参数
            // The arguments carry the source and target paths, the video size, the on-screen
            // picture size, the mark collection and the render parameters.
            VideoMarkMergerEventArgs arg = new VideoMarkMergerEventArgs(_videoControl.Url,
                TargetUrl,
                    _videoControl.VideoSize.Width,
                    _videoControl.VideoSize.Height,
                    _displayControl.Image.Width,
                    _displayControl.Image.Height,
                _frameMarkCollection, _videoControl.RenderParams)
            {
                StartPosition = startPosition,

                EndPosition = endPosition,
            };
            #endregion

            // The merge window is shown modally and owned by the main window, so SaveCommand
            // returns only after it closes.
            VideoMarkWindow mywindow = new VideoMarkWindow(arg);
            mywindow.Owner = Application.Current.MainWindow;
            mywindow.ShowDialog();
        }

        private int GetStartPosition()
        {
            List<FrameMark> listMark = _frameMarkCollection.FPiece[0].FMarks;
            if (listMark.Count > 0)
            {
                // Takes the first mark in sort order and goes back by the preview length, stopping
                // at 0. At 25 fps with 2 preview seconds, a first mark at frame 100 gives 50 and
                // one at frame 30 gives 0. Returns 0 when there are no marks.
                return Math.Max(listMark[0].FrameNumber - (int)(_videoControl.FrameRate * Local.PreviewSeconds), 0);
            }
            return 0;
        }

        private int GetEndPosition()
        {
            List<FrameMark> listMark = _frameMarkCollection.FPiece[0].FMarks;
            if (listMark.Count > 0)
            {
                // Takes the last mark plus the preview length, capped at FrameRate times
                // FrameCount. At 25 fps with 2 preview seconds, a last mark at 300 gives 350
                // unless the cap is lower.
                int endPosition = Math.Min(listMark[listMark.Count - 1].FrameNumber + (int)(_videoControl.FrameRate * Local.PreviewSeconds), (int)(_videoControl.FrameRate * _videoControl.FrameCount));
                return endPosition;

            }
            return 0;
        }
        /// <summary>
        /// 输出路径是固定的
        /// </summary>
        /// <param name="sourceUrl"></param>
        /// <returns></returns>
        private string GetTargetUrl(string sourceUrl)
        {
            // The output folder is read from the "pc_video_dir" config entry.
            string dir = Local.Config["pc_video_dir", false];
            string filename = Path.GetFileNameWithoutExtension(sourceUrl);

            // The name is the source name with the current file time added and an .exb extension,
            // for example "clip.mp4" becomes "clip_<filetime>.exb".
            return string.Format(@"{0}\{1}_{2}.exb", dir, filename,DateTime.Now.ToFileTime().ToString());
        }

        private void PlayCommand()
        {
            try
            {

                ProcessStartInfo pro = new ProcessStartInfo(@"ExtendedPlayerSrv.exe");
                // A non-empty path is wrapped in quotes so a path with spaces reaches
                // ExtendedPlayerSrv.exe as one argument; an empty path is passed unchanged.
                pro.Arguments = string.IsNullOrEmpty(TargetUrl) ? TargetUrl : "\"" + TargetUrl + "\"";
                pro.WindowStyle = ProcessWindowStyle.Normal;

                Process.Start(pro);
            }
            catch
            {

            }

        }

        #endregion

        #region Commands

        private ICommand _addfileCmd;
        public ICommand AddfileCmd { get { return _addfileCmd; } }

        private ICommand _addmarkCmd;
        public ICommand AddMarkCmd { get { return _addmarkCmd; } }

        private ICommand _deleteCmd;
        public ICommand DeleteCmd { get { return _deleteCmd; } }

        private ICommand _saveCmd;
        public ICommand SaveCmd { get { return _saveCmd; } }

        private ICommand _playCmd;
        public ICommand PlayCmd { get { return _playCmd; } }


        /// <summary>
        /// The WinForms PictureBox from the display control acts as the drawing surface; mark
        /// figures and images are read from it.
        /// </summary>
        private System.Windows.Forms.PictureBox Pic
        {
            get
            {
                return _displayControl.Image;
            }
        }


        private ICommand _openFileCmd;//打开文件位置命令
        /// <summary>
        /// Unlike the other commands, this one has a setter, which raises a change notification.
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
        #endregion
        /// <summary>
        /// 不允许出现重叠
        /// </summary>
        /// <param name="nodeIndex">当前段信息</param>
        /// <param name="num">添加点</param>
        /// <returns></returns>
        private bool CanAdd(int nodeIndex, int num)
        {
            // Accepts a frame only when it is not already marked in the piece at nodeIndex. The
            // first piece, widened to include the frame, must also not overlap any other piece.
            // Piece bounds come from GetMinFrame and GetMaxFrame.
            bool result = true;
            FramePiece piece = _frameMarkCollection.FPiece[0];//将截取 模式的帧保存下来
            // With no marks yet, the only check is that the frame does not lie inside another
            // piece's closed range.
            if (piece.FMarks.Count == 0)
            {
                foreach (FramePiece item in _frameMarkCollection.FPiece)
                {
                    if (item.Equals(piece))
                    {
                        continue;
                    }
                    int min = item.GetMinFrame();
                    int max = item.GetMaxFrame();
                    // A piece whose minimum frame is 0 is skipped in both loops.
                    if (min == 0)
                    {
                        continue;
                    }
                    if (num >= min && num <= max)
                    {
                        result = false;

                        break;
                    }
                }
                return result;
            }
            //判断标点合法性
            int minPieceFrame = piece.GetMinFrame();
            int maxPieceFrame = piece.GetMaxFrame();
            // A frame that is already marked fails; AddMarkCommand then offers to update that
            // mark.
            foreach (FrameMark item in _frameMarkCollection.FPiece[nodeIndex].FMarks)
            {
                if (num == item.FrameNumber)
                {
                    result = false;
                    break;
                }
            }
            // Widens the first piece's range to take in the new frame. For example, marks at 100
            // and 200 plus a new frame at 250 give 100 to 250.
            if (num < minPieceFrame)
            {
                minPieceFrame = num;
            }
            else if (num > maxPieceFrame)
            {
                maxPieceFrame = num;
            }
            foreach (FramePiece item in _frameMarkCollection.FPiece)
            {
                if (item.Equals(piece))
                {
                    continue;
                }
                int min = item.GetMinFrame();
                int max = item.GetMaxFrame();
                if (min == 0)
                {
                    continue;
                }
                // Closed ranges overlap when each one starts no later than the other ends. In the
                // 100 to 250 example, another piece covering 240 to 300 overlaps, so the add is
                // refused.
                if (minPieceFrame <= max && maxPieceFrame >= min)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }
    }
}
