/*
 * Drives an image-marking view: it loads pictures into a list and a drawing box, sizes the box to
 * each picture's aspect ratio, lets the user draw figures, and saves the marked result either to a
 * chosen file or to a sample folder with an XML record. The constructor wires the box's
 * drag-and-drop and mouse-up events, the grid's resize event and the list's reset and load events
 * to private handlers. Loading runs through the PicFullName setter, which clears the figures,
 * draws a scaled copy of the picture and reapplies the current figure style. Each picture keeps
 * its own figure list in its PictureInfo: LoadFigureStruct attaches that list to the drawing
 * object, and the mouse-up handler copies the edited list back. Both save paths compose the
 * figures onto the full-size image and then call ResetFigurePosition.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Microsoft.Win32;
using Soft.Drawings;
using Soft.Controls.Wpf;
using BraviVel.ViewModel;
using BraviVel.Model.Common;
using Image = System.Drawing.Image;
using DragEventArgs = System.Windows.Forms.DragEventArgs;
using DataFormats = System.Windows.Forms.DataFormats;
using DragDropEffects = System.Windows.Forms.DragDropEffects;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace TalvaFen
{
    /// <summary>
    /// 图画标注器业务类。
    /// </summary>
    class MarkOperator : ViewModelBase
    {
        #region 需要，初步封装的数据
        /// <summary>
        /// 图片保存提示。
        /// </summary>
        const string SaveImageHint = "是否保存标注图片?";
        /// <summary>
        /// 退出程序提示。
        /// </summary>
        const string QuitHint = "确定退出图片标注工具?";
        /// <summary>
        /// 绘图界面。
        /// </summary>
        PictureBox picImageMark;
        /// <summary>
        /// 图片网格显示界面。
        /// </summary>
        Grid _gridPicture;
        /// <summary>
        /// 图片路径显示文本。
        /// </summary>
        TextBlock _txtbPicPath;
        /// <summary>
        /// 图片列表。
        /// </summary>
        MarkImageList _markImageList;
        /// <summary>
        /// 样本信息。
        /// </summary>
        UCMarkType _ucMarkType;
        /// <summary>
        /// 绘图界面的Min宽度。
        /// </summary>
        int _picMinWidth;
        /// <summary>
        /// 绘图界面Min的高度。
        /// </summary>
        int _picMinHeight;
        /// <summary>
        /// 图片序号。
        /// </summary>
        int _imageIndex;
        #endregion

        #region 多个界面的数据属性
        /// <summary>
        /// Window whose state IsMaxState switches; it may be null, and then only the flag and the
        /// change notice are updated.
        /// </summary>
        IWindowBase _windowBase;
        /// <summary>
        /// 工具最大化或恢复数据属性。
        /// </summary>
        public bool IsMaxState
        {
            // Setting the property stores the value and then switches the window: Normal becomes
            // Maximized, Maximized becomes Normal, and any other state such as Minimized becomes
            // Normal.
            set
            {
                _isMaxState = value;

                if (_windowBase != null)
                {
                    if (_windowBase.WindowState == System.Windows.WindowState.Normal)
                        _windowBase.WindowState = System.Windows.WindowState.Maximized;
                    else if (_windowBase.WindowState == System.Windows.WindowState.Maximized)
                        _windowBase.WindowState = System.Windows.WindowState.Normal;
                    else
                        _windowBase.WindowState = System.Windows.WindowState.Normal;
                }

                // Raised even when there is no window, so bindings always see the new flag.
                NotifyChange("IsMaxState");
            }
            get
            { return _isMaxState; }
        }
        /// <summary>
        /// Backing flag for IsMaxState; reading the property returns this flag, not the window's
        /// current state.
        /// </summary>
        bool _isMaxState;
        #endregion

        #region 工具栏动态按钮数据属性
        /// <summary>
        /// 撤消单个对象命令。
        /// </summary>
        public ICommand UndoCmd
        {
            set { _undoCmd = value; }
            // The command is created on first read and reused. Both undo commands call
            // UndoCommand, and the command parameter ("btnUndo" or "btnUndoAll") picks the action.
            get { return _undoCmd ?? (_undoCmd = new DelegateCommand(p => UndoCommand(p))); }
        }
        ICommand _undoCmd;
        /// <summary>
        /// 撤消所有对象命令。
        /// </summary>
        public ICommand UndoAllCmd
        {
            // Same handler as UndoCmd; only the parameter passed by the bound button tells the two
            // apart.
            get { return _undoAllCmd ?? (_undoAllCmd = new DelegateCommand(p => UndoCommand(p))); }
            set { _undoAllCmd = value; }
        }
        ICommand _undoAllCmd;
        /// <summary>
        /// 打开图片命令。
        /// </summary>
        public ICommand OpenImgCmd
        {
            // Opens the file dialog through OpenImageCmd; the command parameter is ignored.
            get { return _openImgCmd ?? (_openImgCmd = new DelegateCommand(p => OpenImageCmd())); }
            set { _openImgCmd = value; }
        }
        ICommand _openImgCmd;
        /// <summary>
        /// 保存到图片命令。
        /// </summary>
        public ICommand SaveAsImg
        {
            // The DialogResult returned by SaveAsConfigCmd is discarded here; only IsSavePicture
            // uses it.
            get { return _saveAsImg ?? (_saveAsImg = new DelegateCommand(p => SaveAsConfigCmd())); }
            set { _saveAsImg = value; }
        }
        ICommand _saveAsImg;
        /// <summary>
        /// 保存到医学库命令。
        /// </summary>
        public ICommand SaveLibararyCmd
        {
            // Saves the marked image and its sample XML into the sample folder, then starts an
            // external program on the saved image.
            get { return _saveLibarary ?? (_saveLibarary = new DelegateCommand(p => SaveLibarary())); }
            set { _saveLibarary = value; }
        }
        ICommand _saveLibarary;
        void SaveLibarary()
        {
            // Folder under the configured media path. If that path's drive root does not exist,
            // the fixed folder on drive D is used instead.
            string desPath = string.Format("{0}\\PlayerSample\\Medical\\AddedSample\\", GlobalConfig.NomalConfig["MediaSrcLocalPath", false]);
            // The first three characters give a drive root such as "E:\", which is tested for
            // existence before the configured folder is trusted.
            string driverName = desPath.Substring(0, 3);
            if (!Directory.Exists(driverName))
                desPath = @"D:\PlayerSample\Medical\AddedSample\";
            if (!Directory.Exists(desPath))
                Directory.CreateDirectory(desPath);

            // Figures are composed onto the full-size picture, not onto the scaled copy shown in
            // the box.
            Image img = picImageMark.GetFigures(CommonMethods.GetImage(_picFullName));
            // Called right after composing, as in SaveAsConfigCmd, so the figures on screen are
            // sized for the box again.
            ResetFigurePosition();
            // The name is the folder, then a timestamp with a four-digit year and two digits each
            // for month, day, hour, minute and second, then the picture's name without extension,
            // then "_v.jpg". For a picture named scan.png this gives the folder followed by
            // fourteen digits and "scan_v.jpg".
            string imgPath = string.Format(CaptureFileFormat, desPath, DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, Path.GetFileNameWithoutExtension(PicFullName), "_v");
            if (img != null)
                img.Save(imgPath, ImageFormat.Jpeg);
            // The XML record uses the same path and name as the image, with only the extension
            // changed.
            string xmlPath = Path.ChangeExtension(imgPath, ".xml");
            if (_pictureInfo != null && _pictureInfo.SampleInfoOperator != null)
            {
                // The sample record points at the newly saved image before it is serialized beside
                // it.
                _pictureInfo.SampleInfoOperator.SampleObject.SourceFileName = imgPath;
                Soft.Core.Serializer.PackFullPathFile(xmlPath, _pictureInfo.SampleInfoOperator.SampleObject);
            }

            //打开图片
            try
            {
                System.Diagnostics.Process pro = new System.Diagnostics.Process();
                System.Diagnostics.ProcessStartInfo proInfo = new System.Diagnostics.ProcessStartInfo();

                // A relative executable name; the working directory set below is the application's
                // base directory.
                proInfo.FileName = @"CydeZa.exe";
                string path;
                try
                {
                    // The saved image path is also written to a file in the temp folder; if that
                    // write fails, the program is still started.
                    path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "playlistpath.cfg");
                    System.IO.File.WriteAllText(path, imgPath);
                }
                catch (System.Exception)
                {
                }

                // The path is quoted so folders or names with spaces arrive as a single argument.
                proInfo.Arguments = "\"" + imgPath + "\"";

                proInfo.WorkingDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
                pro.StartInfo = proInfo;
                pro.Start();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 关闭工具命令。
        /// </summary>
        public ICommand Close
        {
            // Asks for confirmation through CloseMark before the process ends.
            get { return _close ?? (_close = new DelegateCommand(p => CloseMark())); }
            set { _close = value; }
        }
        ICommand _close;
        #endregion

        #region 业务操作方法
        /// <summary>
        /// 需要标注图片容器大小操作
        /// </summary>
        void _gridPicture_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // Passing null makes ChangePictureBox reload the current picture from _picFullName, so
            // the box follows the grid's new size.
            ChangePictureBox(null);
            // Figure sizes are reset after the box size changes.
            ResetFigurePosition();
        }

        /// <summary>
        /// 重置PictureBox。
        /// </summary>
        void ResetPictureBox()
        {
            // Clears figures and the background, and then sets the placeholder background again
            // below, so the empty box shows the placeholder at its original size.
            ClearPicture();
            picImageMark.FigureEdit(false);
            picImageMark.Image = null;
            picImageMark.Width = _picMinWidth;
            picImageMark.Height = _picMinHeight;
            picImageMark.BackgroundImage = Properties.Resources.ImageMarkBG;
            // Setting null only stores the name: the setter skips loading for null or empty, so
            // the path text is cleared separately on the next line.
            PicFullName = null;
            _txtbPicPath.Text = "";
        }

        /// <summary>
        /// 是否需要保存图片。
        /// </summary>
        CMessageBoxResult IsSavePicture()
        {
            // OK is returned when nothing is modified or no figure is drawn, so callers go on
            // without a prompt.
            CMessageBoxResult result = CMessageBoxResult.OK;
            if (picImageMark.GetFigureModdifyFlag())
            {
                if (!IsDrawFigure())
                    return result;

                result = CMessageBox.Show(
                    SaveImageHint, "图片标注工具",
                    CMessageBoxButton.YesNoCancel,
                    CMessageBoxImage.Question);

                // Cancel or a closed box (None) stops the caller; PictureBoxDragDropCmd returns on
                // either.
                if (result == CMessageBoxResult.Cancel || result == CMessageBoxResult.None)
                    return result;

                if (result == CMessageBoxResult.Yes)
                {
                    // Yes saves through the Save As dialog; if that dialog is cancelled or the
                    // write fails, the result becomes Cancel so the caller still stops. No is
                    // returned unchanged and the caller goes on without saving.
                    DialogResult dr = SaveAsConfigCmd();
                    if (dr != DialogResult.OK)//不保存、取消保存需要标注的图片
                        result = CMessageBoxResult.Cancel;
                }
            }
            return result;
        }

        /// <summary>
        /// 打开图片。
        /// </summary>
        void OpenImageCmd()
        {
            var dlg = new OpenFileDialog();
            // Several files may be chosen; FileNames holds all of them, and FileName is the first
            // one.
            dlg.Multiselect = true;
            dlg.Filter = string.Format("{0}|{1}|{2}|{3}", "图片(*.bmp,*.gif,*.jpeg,*.jpg,*.png，*.tif，*.tiff)", "*.bmp;*.gif;*.jpeg;*.jpg;*.png;*.tif;*.tiff", "视频截取图片(*.jpg)", "*.jpg");
            // Starts in the last folder used, read from the user's configuration, or on the
            // desktop when none is stored.
            string initDir = CustomConfig.CustomModle["DefultDataDir", true];
            if (string.IsNullOrEmpty(initDir))
                initDir = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            dlg.InitialDirectory = initDir;
            var dlgResult = dlg.ShowDialog();
            // The dialog is shown before this check, so without a list a choice is made but
            // discarded.
            if (_markImageList == null)
                return;
            if (dlgResult.HasValue && (bool)dlgResult)
            {
                // The chosen file's folder is stored as the next starting folder.
                CustomConfig.CustomModle["DefultDataDir", false] = Path.GetDirectoryName(dlg.FileName);
                AddPictureItem(dlg.FileNames, dlg.FileName);
            }
        }

        /// <summary>
        /// 通过列表窗口添加图片。
        /// </summary>
        public void AddPictureItem(string[] filenames, string filename)
        {
            try
            {
                // Collects one capture entry for each picture file among filenames.
                List<TalvaFen.Model.VideoCaptureData> imageList = new List<TalvaFen.Model.VideoCaptureData>();

                foreach (string picPath in filenames)
                {
                    // Files that CommonMethods.IsPicture rejects are skipped without a message.
                    if (!CommonMethods.IsPicture(picPath))
                        continue;

                    TalvaFen.Model.VideoCaptureData temp = new TalvaFen.Model.VideoCaptureData();
                    temp.ImageUri = new Uri(picPath, UriKind.RelativeOrAbsolute);
                    // _imageIndex only increases, so every picture added by this method or by a
                    // drop gets a distinct index.
                    TalvaFen.Model.PictureInfo pInfo = new TalvaFen.Model.PictureInfo { PicturePath = picPath, PictureIndex = _imageIndex++ };
                    //绑定样本信息
                    _ucMarkType.SampleInfo = pInfo.SampleInfoOperator;
                    // Each new picture's sample info is bound to the sample panel in turn, so
                    // after the loop the panel shows the last picture's sample info.
                    temp.PictureInfoProp = pInfo;
                    imageList.Add(temp);
                }

                _markImageList.AddImage(imageList);

                // Loads filename into the box through the PicFullName setter after the list has
                // been updated.
                PicFullName = filename;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// 拖拽进入图片编辑框事件。
        /// </summary>
        void PictureBoxDragEnterCmd(object sender, DragEventArgs e)
        {
            try
            {
                // Only the first dropped item is checked. Missing file-drop data or a non-picture
                // path ends in the catch, which refuses the drop.
                string path = ((Array)e.Data.GetData(DataFormats.FileDrop)).GetValue(0).ToString();
                if (!CommonMethods.IsPicture(path))
                    throw new Exception();

                //拖拽图片到图片编辑框
                e.Effect = DragDropEffects.Copy;
            }
            catch (Exception)
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// 拖拽图片到图片编辑框事件。
        /// </summary>
        void PictureBoxDragDropCmd(object sender, DragEventArgs e)
        {
            // Offers to save the current marks first; a cancelled prompt or save drops nothing.
            CMessageBoxResult result = IsSavePicture();

            if (result == CMessageBoxResult.Cancel || result == CMessageBoxResult.None)
                return;

            Array arr = (Array)e.Data.GetData(DataFormats.FileDrop);

            // Each file is added to the list as a one-item batch. Unlike AddPictureItem,
            // PicFullName is not changed here.
            foreach (Object obj in arr)
            {
                string path = obj.ToString();
                // Items after the first were not checked by DragEnter; here they must exist as
                // files and be pictures.
                if (string.IsNullOrEmpty(path) || !File.Exists(path) || !CommonMethods.IsPicture(path))
                    continue;

                TalvaFen.Model.VideoCaptureData temp = new TalvaFen.Model.VideoCaptureData();
                temp.ImageUri = new Uri(path, UriKind.RelativeOrAbsolute);
                TalvaFen.Model.PictureInfo pInfo = new TalvaFen.Model.PictureInfo { PicturePath = path, PictureIndex = _imageIndex++ };

                //绑定样本信息
                _ucMarkType.SampleInfo = pInfo.SampleInfoOperator;
                temp.PictureInfoProp = pInfo;
                List<TalvaFen.Model.VideoCaptureData> images = new List<TalvaFen.Model.VideoCaptureData>();
                images.Add(temp);
                _markImageList.AddImage(images);
            }
        }

        /// <summary>
        /// 撤消命令。
        /// </summary>
        public void UndoCommand(object button)
        {
            // Nothing is done when the box holds no figures, so the confirmation below is not
            // shown for an empty picture.
            if (!IsDrawFigure())//没有需要撤消的操作
                return;

            string curButton = button.ToString();
            if (string.IsNullOrEmpty(curButton))
                return;

            //撤消
            switch (curButton)
            {
                case "btnUndo":
                    // Handled by the drawing control; it is used as the single-step undo.
                    picImageMark.RestoreFigure();
                    break;
                case "btnUndoAll":
                    CMessageBoxResult result = CMessageBox.Show(
                        "确定要撤销所有标注的对象?", "图片标注工具",
                        CMessageBoxButton.YesNo,
                        CMessageBoxImage.Question);

                    if (result != CMessageBoxResult.Yes)
                        return;
                    // Clears both the control's figures and the stored list of the current
                    // picture, so reloading that picture does not bring the figures back.
                    picImageMark.FigureClear();
                    if (_pictureInfo != null)
                    {
                        _pictureInfo.FigureStructList.Clear();
                    }
                    break;
            }
        }

        /// <summary>
        /// 另存为命令。
        /// </summary>
        DialogResult SaveAsConfigCmd()
        {
            // Without a loaded picture there is nothing to compose; Cancel makes IsSavePicture
            // treat the save as not done.
            if (string.IsNullOrEmpty(_picFullName))
            {
                CMessageBoxResult result = CMessageBox.Show("请先选择打开的图片，再进行标注!", "图片标注工具",
                    CMessageBoxButton.OK,
                    CMessageBoxImage.Information);
                return DialogResult.Cancel;
            }

            // Composes the figures onto the full-size picture; a null result ends the save with
            // Cancel.
            Image img = picImageMark.GetFigures(CommonMethods.GetImage(_picFullName));

            if (img == null)
                return DialogResult.Cancel;

            // Figure sizes are reset before the dialog opens and again after the write below.
            ResetFigurePosition();

            var dlg = new SaveFileDialog();
            dlg.Filter = "JPEG(*.jpg)|*.jpg;*.jpeg|PNG(*.png)|*.png|位图(*.bmp)|*.bmp";
            dlg.Title = "图片另存为";
            // With the prompt off, an existing file with the chosen name is written over without
            // asking.
            dlg.OverwritePrompt = false;
            DialogResult result2 = dlg.ShowDialog();
            if (result2 != DialogResult.OK)
                return result2;
            try
            {
                ImageFormat format = ImageFormat.Jpeg;
                // FilterIndex starts at 1: 1 is JPEG, 2 is PNG and 3 is BMP, following the order
                // of the filter string.
                if (dlg.FilterIndex > 1)
                    format = dlg.FilterIndex == 2 ? ImageFormat.Png : ImageFormat.Bmp;

                // A failed write returns Cancel and leaves the marks flagged as modified.
                img.Save(dlg.FileName, format);
            }
            catch (Exception)
            {
                CMessageBox.Show("图片保存失败!", "图片标注工具",
                    CMessageBoxButton.OK,
                    CMessageBoxImage.Information);
                return DialogResult.Cancel;
            }
            ResetFigurePosition();
            // Clearing the modified flag makes IsSavePicture skip its prompt until the figures
            // change again.
            picImageMark.GetFigureObject().IsModiffy = false;
            return result2;
        }

        /// <summary>
        /// 重置图片的位置
        /// </summary>
        public void ResetFigurePosition()
        {
            // ResetFigureSize is applied to every figure in the control's list. It runs after each
            // composition onto the full-size image and after each resize.
            foreach (FigurePaintInfo figure in picImageMark.GetFigureStruct())
                picImageMark.GetFigureObject().ResetFigureSize(figure);
        }

        /// <summary>
        /// 关闭命令。
        /// </summary>
        void CloseConfigCmd()
        {
            // Ends the whole process with exit code 0; CloseMark asks for confirmation first.
            Environment.Exit(0);
        }

        /// <summary>
        /// 是否绘画图标。
        /// </summary>
        bool IsDrawFigure()
        {
            // True when the control holds at least one figure; undo and the save prompt depend on
            // this.
            if (picImageMark.GetFigureStruct().Count > 0)
                return true;
            return false;
        }
        /// <summary>
        /// 获取同名标记图片。
        /// </summary>
        string GetPicMarkName(string picName)
        {
            // Counter placed in brackets before the extension, starting at 0.
            int num = 0;
            string fileName = "";

            if (picName == null)
                return fileName;

            string fileExt = Path.GetExtension(picName);
            while (true)
            {
                // The first free name wins. For "photo.jpg" this tries "photo(0).jpg", then
                // "photo(1).jpg", and so on until no file with that name exists.
                fileName = picName.Insert(picName.LastIndexOf('.'),
                                    string.Format("({0})", num));
                if (!File.Exists(fileName))
                    break;
                num++;
            }
            return fileName;
        }
        #endregion

        #region 图片数据操作

        /// <summary>
        /// Format used by SaveLibarary: {0} is the folder, {1} to {6} are the timestamp fields
        /// padded to 4 and 2 digits, {7} is the picture name and {8} a suffix.
        /// </summary>
        const string CaptureFileFormat = "{0}{1:D4}{2:D2}{3:D2}{4:D2}{5:D2}{6:D2}{7}{8}.jpg";
        /// <summary>
        /// 图片标注业务类构造函数。
        /// </summary>
        public MarkOperator(IWindowBase wbase, PictureBox pic,
                                Grid gridPicture, TextBlock txtbPicPath,
                                MarkImageList markImageList, UCMarkType ucMarkType)
        {
            // Kept for IsMaxState.
            _windowBase = wbase;

            // The figure object is set up before its pens are set to red with a width of 1.
            pic.FigureActive();
            pic.GetFigureObject().SetPiecesPen = new Pen(Color.Red, 1);
            pic.GetFigureObject().SetBorderPen = new Pen(Color.Red, 1);

            // The placeholder background must be set before the lines below read its size as the
            // box's minimum size.
            pic.BackgroundImage = TalvaFen.Properties.Resources.ImageMarkBG;
            picImageMark = pic;
            #region 拖拽事件绑定
            picImageMark.DragEnter += PictureBoxDragEnterCmd;
            picImageMark.DragDrop += PictureBoxDragDropCmd;
            // The mouse-up handler copies the control's figures into the current picture's stored
            // list.
            picImageMark.MouseUp += picImageMark_MouseUp;
            #endregion

            _picMinWidth = pic.BackgroundImage.Width;
            _picMinHeight = pic.BackgroundImage.Height;

            _gridPicture = gridPicture;
            _gridPicture.SizeChanged += _gridPicture_SizeChanged;

            _txtbPicPath = txtbPicPath;

            #region 列表事件注册
            // The list clears the box through ResetPictureBox and asks for a picture to be loaded
            // through LoadFigureStruct.
            markImageList.ResetPictureboxEvent += ResetPictureBox;
            markImageList.LoadCurrentImageEvent += LoadFigureStruct;
            #endregion
            _markImageList = markImageList;
            _ucMarkType = ucMarkType;
        }

        /// <summary>
        /// 随着窗口大小变化，改变PictureBox大小的值。
        /// </summary>
        /// <param name="im">图片。</param>
        public void ChangePictureBox(Image im)
        {
            // A null image reloads the current file; if that also gives null, for example with no
            // picture loaded, the box is left as it is.
            if (im == null)
                im = CommonMethods.GetImage(_picFullName);

            if (im == null)
                return;

            // The picture is fitted inside the grid with its aspect ratio kept. An 800x600 picture
            // (1.33) in a 1000x500 grid (2.0) fills the height: 500 high and 666 wide. In a
            // 600x600 grid (1.0) it fills the width: 600 wide and 450 high.
            double imRatio = (double)im.Width / im.Height;
            double gridRatio = _gridPicture.ActualWidth / _gridPicture.ActualHeight;
            if (imRatio < gridRatio)
            {
                picImageMark.Height = (int)_gridPicture.ActualHeight;
                picImageMark.Width = (int)(picImageMark.Height * imRatio);
            }
            else
            {
                picImageMark.Width = (int)_gridPicture.ActualWidth;
                picImageMark.Height = (int)(picImageMark.Width / imRatio);
            }
        }

        /// <summary>
        /// 关闭工具。
        /// </summary>
        void CloseMark()
        {
            // Only OK goes on to end the process; any other answer leaves the tool open.
            CMessageBoxResult result = CMessageBox.Show("确定关闭工具?", "图片标注工具",
                    CMessageBoxButton.OKCancel,
                    CMessageBoxImage.Question);
            if (result != CMessageBoxResult.OK)
                return;

            CloseConfigCmd();
        }

        /// <summary>
        /// 当前图片绘制集合。
        /// </summary>
        public void SetCurrentFigureStruct()
        {
            bool isFull = false;
            FigurePaintInfo info = new FigurePaintInfo();
            // The figure style comes from the last FigureInfo received; _figureInfo starts as a
            // new FigureInfo, so a style exists before any event has arrived.
            info.StyleOfFigure = ChangeToFigure(_figureInfo.ImageType, ref isFull);
            info.SetDrawPen(_figureInfo.TempColor, (float)_figureInfo.LineWidth);
            info.SetTextFont(_figureInfo.Font.Name, _figureInfo.Font.Size);
            // The style is pushed to the control and applies to the next figure drawn.
            info.IfPaintOverflow = true;
            picImageMark.SetCurrentFigureStruct(info);
        }

        /// <summary>
        /// 图片标注器属性变化委托处理函数。
        /// </summary>
        public void DelegateClass_FigureInfoEvent(FigureInfo figureInfo)
        {
            // Each change from the property panel replaces the stored style and applies it right
            // away.
            _figureInfo = figureInfo;
            SetCurrentFigureStruct();
        }
        /// <summary>
        /// FigureType转FigureEnum。
        /// </summary>
        FigureEnum ChangeToFigure(ImageType imageType, ref bool isFull)
        {
            // Kinds without a matching figure, such as Point, Eraser or People, stay FigureNull.
            FigureEnum figureType = FigureEnum.FigureNull;
            switch (imageType)
            {
                case ImageType.Empty:
                    break;
                case ImageType.Point:
                    break;
                case ImageType.Line:
                    figureType = FigureEnum.FigureLine;
                    break;
                case ImageType.Path:
                    figureType = FigureEnum.FigurePoint;
                    break;
                case ImageType.Eraser:
                    break;
                case ImageType.Text:
                    figureType = FigureEnum.FigureText;
                    break;
                case ImageType.ArrowLine:
                    figureType = FigureEnum.FigurePolygon;
                    break;
                case ImageType.ArrowMiddleLine:
                    figureType = FigureEnum.FigureArrowLine;
                    break;
                case ImageType.MoveBox:
                    break;
                case ImageType.Ellipse:
                    figureType = FigureEnum.FigureEclipse;
                    break;
                case ImageType.Rectangle:
                    figureType = FigureEnum.FigureRect;
                    break;
                // Filled kinds map to the same figure as the outline kinds and set isFull to true;
                // for example FillEllipse gives FigureEclipse with isFull true.
                case ImageType.FillRectangle:
                    figureType = FigureEnum.FigureRect;
                    isFull = true;
                    break;
                case ImageType.FillEllipse:
                    figureType = FigureEnum.FigureEclipse;
                    isFull = true;
                    break;
                case ImageType.People:
                    break;
                case ImageType.CaseSite:
                    break;
                case ImageType.Compass:
                    break;
                // Mosaic is mapped to the spray figure.
                case ImageType.Mosaic:
                    figureType = FigureEnum.FigureSpray;
                    break;
            }
            return figureType;
        }


        /// <summary>
        /// 加载图片数据。
        /// </summary>
        /// <param name="pictureInfo">图片实体数据。</param>
        void LoadFigureStruct(TalvaFen.Model.PictureInfo pictureInfo)
        {
            // Reached from the list's load event; with null the current picture and figures stay
            // as they are.
            if (pictureInfo == null)
                return;

            //绑定样本信息
            _ucMarkType.SampleInfo = pictureInfo.SampleInfoOperator;
            // The setter loads the picture and clears the drawing first, so the clear happens
            // before the stored figures are attached below.
            PicFullName = pictureInfo.PicturePath;

            Soft.Drawings.Figure figureObj = picImageMark.GetFigureObject();
            if (figureObj == null) return;

            // The control now uses the picture's own figure list, so figures drawn on another
            // picture do not carry over.
            figureObj._items = pictureInfo.FigureStructList;
            // Kept so the undo-all and mouse-up handlers and SaveLibarary work on this picture.
            _pictureInfo = pictureInfo;
        }

        /// <summary>
        /// 更新数据到图片实体中。
        /// </summary>
        void picImageMark_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Before any picture is loaded through the list there is no record to update.
            if (_pictureInfo == null)
                return;
            if (_pictureInfo.FigureStructList == null)
                return;

            // The control's figure list is copied back after each mouse release, so switching
            // pictures keeps the latest marks.
            _pictureInfo.FigureStructList = picImageMark.GetFigureObject().Items;
        }

        #endregion
        /// <summary>
        /// Current drawing style; replaced by DelegateClass_FigureInfoEvent and read by
        /// SetCurrentFigureStruct.
        /// </summary>
        FigureInfo _figureInfo = new FigureInfo();
        /// <summary>
        /// Record of the picture loaded through the list; it holds that picture's figures and
        /// sample info.
        /// </summary>
        TalvaFen.Model.PictureInfo _pictureInfo;
        /// <summary>
        /// 图片地址属性。
        /// </summary>
        public string PicFullName
        {
            set
            {
                // The name is stored even when it is null or empty; in that case nothing is loaded
                // or cleared.
                _picFullName = value;
                if (!string.IsNullOrEmpty(_picFullName))
                {
                    // Removes the old figures and the placeholder background before the new
                    // picture is drawn.
                    ClearPicture();
                    // An unreadable image returns null here, and nothing more is drawn.
                    Image img = CommonMethods.GetImage(_picFullName);
                    // The name stays set, but the path text and the box keep their previous
                    // content.
                    if (img == null)
                        return;
                    // Shows the full path followed by the picture's width and height in pixels.
                    _txtbPicPath.Text = string.Format("{0}  尺寸：{1} * {2}",
                        _picFullName, img.Width, img.Height);


                    // Sizes the box first, because the bitmap below is made at the box's new size.
                    ChangePictureBox(img);

                    // A scaled copy at box size with an alpha channel is drawn and shown, so the
                    // displayed image matches the box size.
                    Bitmap bp = new Bitmap(picImageMark.Width, picImageMark.Height, PixelFormat.Format32bppArgb);
                    Graphics g = Graphics.FromImage(bp);
                    g.DrawImage(img, new Rectangle(0, 0, picImageMark.Width, picImageMark.Height));

                    picImageMark.Image = bp;

                    // Reapplies the current figure style after the drawing was cleared.
                    SetCurrentFigureStruct();
                }
            }
            get { return _picFullName; }
        }
        string _picFullName;
        /// <summary>
        /// 清除图画。
        /// </summary>
        void ClearPicture()
        {
            // Removes all figures from the control; it is used both when resetting and when a new
            // picture is loaded.
            picImageMark.FigureClear();

            // The placeholder background is removed so it does not show around or behind the
            // loaded picture.
            if (picImageMark.BackgroundImage != null)
                picImageMark.BackgroundImage = null;
        }
    }
}
