/*
 * Imports the chosen files into the shared video list on a worker thread, while this window shows
 * the progress. The constructor prepares the cover folder, takes the list from MainOperator and
 * starts ImportFiles. ImportFiles probes each file, saves a first-frame cover or a fallback image,
 * and adds a VideoFile through the Dispatcher. Names of rejected files are gathered in
 * _notSuppportFiles. After the last file, updateProcessBar runs on the UI thread to report them,
 * close the window and move the wizard on if one is running.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using BraviVel.Model.Common;
using Soft.Controls.Wpf;
using Soft.Logging;
using Soft.SDK;
using Soft.Utils;
using Soft.VideoBase;
using VideoJoin.Properties;
using Button = System.Windows.Controls.Button;
using Screen = System.Windows.Forms.Screen;


namespace VideoJoin
{
    /// <summary>
    /// GetVideoInfoWindow.xaml 的交互逻辑
    /// </summary>
    public partial class GetVideoInfoWindow : Window
    {
        /// <summary>
        /// The paths given to the constructor; their count is the denominator of the progress
        /// percentage, so skipped files count too.
        /// </summary>
        private readonly List<string> names;
        /// <summary>
        /// Same collection instance as MainOperator.ListVideoFiles, so items added here appear in
        /// the main list; the worker changes it only inside Dispatcher.Invoke.
        /// </summary>
        private ObservableCollection<VideoFile> _listVideoFiles;
        public ObservableCollection<VideoFile> ListVideoFiles
        {
            get { return _listVideoFiles; }
            set { _listVideoFiles = value; }
        }

        /// <summary>
        /// Fixed folder VideoCover\VideoImageBack under the application base directory, where
        /// covers and the fallback image are written.
        /// </summary>
        private readonly string _videoImagebackPath;
        /// <summary>
        /// 视频封面保存位置
        /// </summary>
        public string VideoImagebackPath
        {
            get
            {
                return _videoImagebackPath;
            }
        }

        /// <summary>
        /// 保存未支持的视频
        /// </summary>
        private string _notSuppportFiles;


        /// <summary>
        /// Replaced with a new instance for every file in ImportFiles, and only that loop uses it.
        /// </summary>
        private FileDetailCapture _filedetail;

        /// <summary>
        /// 导入视频
        /// </summary>
        /// <param name="name"></param>
        /// <param name="oper"></param>
        public GetVideoInfoWindow(List<string> name, MainOperator oper)
        {
            _videoImagebackPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VideoCover", "VideoImageBack");
            InitializeComponent();
            Owner = Application.Current.MainWindow;
            names = name;
            // Created before the worker starts, because ImportFiles saves covers straight into
            // this folder.
            if (!Directory.Exists(VideoImagebackPath))
            {
                Directory.CreateDirectory(VideoImagebackPath);
            }
            this._listVideoFiles = oper.ListVideoFiles;
            // The import runs off the UI thread so the window can draw progress; every UI change
            // it makes goes through the Dispatcher.
            Thread _importVideoFile = new Thread(ImportFiles);
            _importVideoFile.Start(names);
        }
        private void ImportFiles(object obj)
        {

            List<string> liststrings = obj as List<string>;
            // Reset at the start of each run; every rejected file name is appended with a newline,
            // and an empty string at the end means nothing was rejected.
            _notSuppportFiles = "";
            for (int i = 0; i < liststrings.Count; i++)
            {
                // Copy of the loop counter, captured by the Dispatcher delegate below to compute
                // progress.
                int index = i;
                FileInfo finfo = new FileInfo(liststrings[i]);
                _filedetail = new FileDetailCapture(); 
                // Picture files are rejected at once, without probing them as video.
                if (PicUtil.IsPicture(finfo.FullName))
                {
                    _notSuppportFiles += finfo.Name + "\n";
                }
                else
                {
                    VideoTypeSDK eType = FileDecodeSDK.FDC_GetVideoType(finfo.FullName);
                    FileDetailCaptured fileDetail = _filedetail.GetFileDetailBlock(finfo.FullName, false);
                    // A file with no detail block is skipped silently: it is not listed as
                    // unsupported and does not move the progress bar.
                    if (fileDetail == null)
                        continue;
                    // A duration of zero or less, or an unknown video type, marks the file as
                    // unsupported.
                    if (fileDetail.TotalSecond <= 0 || eType == VideoTypeSDK.VT_UNKNOWN)
                    {
                        _notSuppportFiles += finfo.Name + "\n";
                        continue;
                    }


                    VideoFile vf = new VideoFile
                    {                       
                        FileName = finfo.Name,
                        VideoSize = ConfigCom.FileCountSize(finfo.Length),
                        Resolution = fileDetail.ImageSize.Width + "×" + fileDetail.ImageSize.Height
                    };
                    vf.FullName = finfo.FullName;
                    vf.TimeLength = StringUtil.SecondsChangeTohhmmss(fileDetail.TotalSecond);
                    vf.FilePath = Path.GetDirectoryName(finfo.FullName);
                    // Extension without its dot, e.g. ".mp4" gives "mp4"; a file with no extension
                    // is labelled "avi".
                    vf.VType = finfo.Extension != string.Empty ? finfo.Extension.Substring(1) : "avi";
                    vf.DecodeType = eType.ToString();
                    vf.JoinData.VideoPath = liststrings[i];
                    // Name built from the time to the second plus the file name, e.g.
                    // 2024-5-3-9-7-2-clip-imageback.jpg; two same-named files in one second
                    // share a cover.
                    string picName = string.Format("{0}-{1}-{2}-{3}-{4}-{5}-{6}-{7}.jpg", DateTime.Now.Year,
                        DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, Path.GetFileNameWithoutExtension(finfo.Name), "imageback");
                    //保存视频第一帧封面图片
                    if (!GetVideoFirstBitmap(finfo.FullName, VideoImagebackPath, picName))
                    {
                        // When no cover could be made, the file uses a shared nophoto.jpg, written
                        // once from the embedded resource if it is missing; a failed write is only
                        // logged, and the name is still used.
                        string savePath = Path.Combine(VideoImagebackPath, "nophoto.jpg");
                        if (!File.Exists(savePath))
                        {
                            try
                            {
                                VideoJoin.Properties.Resources.nophoto.Save(savePath);
                            }
                            catch (Exception e)
                            {
                                SoftLogger.Logger.Info(e.Message);
                            }                               
                        }
                        picName = "nophoto.jpg";
                    }
                    // Absolute path to either the saved cover or the shared fallback image.
                    vf.JoinData.ImageUri = new Uri(Path.Combine(VideoImagebackPath, picName),
                        UriKind.RelativeOrAbsolute);
                    // Invoke blocks the worker until the UI thread has added the item, so reading
                    // Count and adding happen together on one thread.
                    this.Dispatcher.Invoke((Action)delegate
                    {
                        // Numbering continues from the list, e.g. with 2 items already present the
                        // new item gets 3.
                        vf.JoinData.IndexNum = _listVideoFiles.Count + 1;
                        vf.IndexNum = _listVideoFiles.Count + 1;
                        this._listVideoFiles.Add(vf);
                        // Integer percentage of names handled, e.g. the second of 4 files gives
                        // (1+1)*100/4 = 50; skipped files leave the bar unchanged.
                        progressBar1.Value = (index + 1) * 100 / names.Count;
                        lblPercent.Content = progressBar1.Value + "%";
                    });
                }
            }
            // Runs the wrap-up on the UI thread once the loop has finished.
            Dispatcher.Invoke((Action)updateProcessBar);
        }

        private void updateProcessBar()
        {

            // Forced to 100 because rejected and skipped files never advance the bar.
            progressBar1.Value = 100;
            lblPercent.Content = progressBar1.Value + "%";
            // Pauses the UI thread for 200 ms with the bar at 100% before the message or the
            // close.
            Thread.Sleep(200);
            
            if (!string.IsNullOrEmpty(_notSuppportFiles))
            {
                CMessageBox.Show(true, false, string.Format(NpLanguage.GetText("GetVideo_Str_MsgUnSupport"), _notSuppportFiles), NpLanguage.GetText("Main_Str_Info"), "", CMessageBoxButton.OK, CMessageBoxImage.Information);
            }
            // The window closes before the wizard is moved on.
            Close();

            // In wizard mode, fewer than two files in the list reruns the wizard's import step
            // with its script file; otherwise the import is marked complete and right-click step 1
            // runs.
            if (Wizard.IsWizard)
            {
                if (_listVideoFiles.Count < 2)
                {
                    Wizard.RunImportFiles("Wizard\\pgssx.xml");
                }
                else
                {
                    Wizard.RunImport_Completed();
                    Wizard.RunRightClick(1);
                }
            }
        }

        /// <summary>
        /// 通过播放视频帧保存一张视频的第一帧
        /// </summary>
        /// <param name="videoPath">视频文件路径</param>
        /// <param name="imgPath">保存路径</param>
        /// <param name="picName">保存图片名称</param>
        /// <returns></returns>
        private bool GetVideoFirstBitmap(string videoPath, string imgPath, string picName)
        {
            // Returns true only when a frame was captured and saved as imgPath\picName; a null
            // frame or any logged exception gives false, and the caller then uses nophoto.jpg.
            bool IsAuto = false;
            try
            {
                FirstFrameCapturer ffc = new FirstFrameCapturer();
                System.Drawing.Bitmap imgBackground = ffc.GetFirstFrame(videoPath);
                if (imgBackground != null)
                {
                    // The bitmap is saved under the caller's time-stamped name and then disposed.
                    imgBackground.Save(Path.Combine(imgPath, picName));
                    imgBackground.Dispose();
                    IsAuto = true;
                }
                else
                {
                    IsAuto = false;
                }
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Info(ex.Message);
            }

            return IsAuto;
        }

        /// <summary>
        /// 窗口移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GetVideoInfoWindow_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Dragging with the left button pressed moves this borderless-style window.
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }
    }
}
