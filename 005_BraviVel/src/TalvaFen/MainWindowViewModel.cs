/*
 * Drives the main image-annotation window: it opens picture files into an image viewer, mirrors
 * the viewer's current picture onto the display control and a marking panel, and exports the
 * picture with its drawn figures. Opening goes through AddFiles into the viewer, whose
 * ImageChanged event loads the image, replaces the figure list and keeps the picture info, while
 * ImageClear undoes that. The status text property also stores the current file path, which both
 * save commands check first. SaveCommand renders figures onto a full-colour copy and asks for a
 * target file, while SaveLibCommand writes a timestamped JPEG and a serialized sample file, then
 * starts an external viewer on it.
 */
using BraviVel.Model.Common;
using BraviVel.Model.Data;
using Soft.Controls.Wpf;
using Soft.Drawings;
using Soft.Logging;
using Soft.Utils;
using StructuredDataLib;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace TalvaFen
{
    internal class MainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing value for IsMaxState; it changes only through that setter, so a minimize through
        /// MinCommand leaves it as it was.
        /// </summary>
        bool _isMax = false;
        /// <summary>
        /// Last picture info received from ImageChanged; SaveLibCommand reads its sample object to
        /// write the sample file, and ImageClear does not reset it.
        /// </summary>
        TalvaFen.Model.PictureInfoEventArgs _pictureInfo = null;

        IDisplayControl _displayCtl;
        IWindowBase _windowBase;

        public ShapeCommandViewModel ShapeCommandModel { get; private set; }
        private readonly TalvaFen.Model.IImagesViewer _imagesViewer;
        UCMarkType _ucMarkType;

        /// <summary>
        /// Path of the shown picture, written only through the TextState setter; null or empty
        /// means there is no image for the save commands.
        /// </summary>
        string _currentFile;

        /// <summary>
        /// Both managers open the same path: _configManager is built in the constructor for
        /// SaveCommand, while _localConfig is created by LocalConfig on first read for
        /// SaveLibCommand.
        /// </summary>
        BraviVel.Model.Common.ConfigManager _localConfig;
        BraviVel.Model.Common.ConfigManager _configManager;
        string _configPath = AppDomain.CurrentDomain.BaseDirectory + Consts.LOCALCONFIGPATH;
        /// <summary>
        /// Formats in this list make GetNoIndexImage redraw the picture onto a 24bpp RGB bitmap
        /// before figures are rendered; matching is by equality, so the repeated entry has no
        /// effect.
        /// </summary>
        readonly PixelFormat[] _indexedPixelFormats = {
            PixelFormat.Undefined,
            PixelFormat.Undefined,
            PixelFormat.Format16bppArgb1555,
            PixelFormat.Format16bppGrayScale,
            PixelFormat.Format1bppIndexed,
            PixelFormat.Format4bppIndexed,
            PixelFormat.Format8bppIndexed
        };

        public MainWindowViewModel(IWindowBase windowBase, IDisplayControl displayControl, TalvaFen.Model.IImagesViewer imagesViewer)
        {
            ShapeCommandModel = new ShapeCommandViewModel(displayControl, this);
            _displayCtl = displayControl;
            _windowBase = windowBase;
            _imagesViewer = imagesViewer;
            _imagesViewer.ImageChanged += ImagesViewer_ImageChanged;
            _imagesViewer.ImageClear += ImagesViewer_ImageClear;

            this.CloseCmd = new DelegateCommand(x => this.CloseCommand(x));
            this.MinCmd = new DelegateCommand(x => this.MinCommand(x));
            this.OpenCmd = new DelegateCommand(x => this.OpenCommand(x));
            this.SaveCmd = new DelegateCommand(x => this.SaveCommand(x));
            this.SaveLibCmd = new DelegateCommand(x => this.SaveLibCommand(x));
            // Resize tracking is attached only when the window base is a WPF Window; otherwise
            // figure sizes are reset only after saves.
            var window = windowBase as System.Windows.Window;
            if (window != null)
                window.SizeChanged += Window_SizeChanged;

            _configManager = new ConfigManager(_configPath);
        }

        void Window_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // Every resize recalculates each figure's size through ResetFigurePosition.
            ResetFigurePosition();
        }

        void ImagesViewer_ImageClear(object sender, EventArgs e)
        {
            // Figures and editing are turned off and the image dropped; the empty TextState makes
            // the status fall back to the default prompt text.
            _displayCtl.PictureBox.FigureClear();
            _displayCtl.PictureBox.FigureEdit(false);
            if (_displayCtl.DisplayImage != null)
                _displayCtl.DisplayImage = null;

            _displayCtl.IsShowBackImage = true;
            this.TextState = "";
        }

        void ImagesViewer_ImageChanged(object sender, TalvaFen.Model.PictureInfoEventArgs e)
        {
            // Throws if UcMarkType has not been assigned before the first image change, because
            // the panel is used without a null check.
            _ucMarkType.SampleInfo = e.SampleInfoOperator;
            var fb = _displayCtl.PictureBox.GetFigureObject();
            // The figure object's list is replaced, not merged, by the picture's figures; without
            // a figure object the incoming figures are dropped.
            if (fb != null)
                fb._items = e.FigureStructList;
            // Kept for SaveLibCommand; TextState is set after DisplayImage so the refreshed status
            // shows the new image's size.
            _pictureInfo = e;
            _displayCtl.DisplayImage = PicUtil.GetImage(e.PicturePath);
            _displayCtl.IsShowBackImage = false;
            this.TextState = e.PicturePath;
        }

        public ICommand CloseCmd { get; private set; }
        public ICommand MinCmd { get; private set; }
        public ICommand OpenCmd { get; private set; }
        public ICommand SaveCmd { get; private set; }
        public ICommand SaveLibCmd { get; private set; }

        /// <summary>
        /// The setter maximizes the window for true and restores it for false.
        /// </summary>
        public bool IsMaxState
        {
            get
            {
                return _isMax;
            }
            set
            {
                _isMax = value;
                if (_windowBase != null)
                {
                    // Only maximize and restore are mapped here; any other window state is never
                    // set through this property.
                    _windowBase.WindowState = value ? System.Windows.WindowState.Maximized : System.Windows.WindowState.Normal;
                }
                this.NotifyChange("IsMaxState");
            }
        }

        public string TextState
        {
            get
            {
                // The text is rebuilt on each read from the stored path and the current image
                // size, e.g. a 1024 by 768 image fills the localized info text with the path, 1024
                // and 768; with no image both stay 0, and with no path the default prompt is
                // returned instead of the stored value.
                int width = 0;
                int hight = 0;
                if (_displayCtl.DisplayImage != null)
                {
                    width = _displayCtl.DisplayImage.Width;
                    hight = _displayCtl.DisplayImage.Height;
                }

                if (!string.IsNullOrEmpty(_currentFile))
                {
                    var txt = NpLanguage.GetText("Text_MainWindow_ImageInfo");
                    return string.Format(txt, _currentFile, width, hight);
                }
                else
                    return NpLanguage.GetText("Text_MainWindow_ShowText");
            }
            set
            {
                // Only the path is stored; NotifyChange makes bindings read the getter again,
                // which composes the text.
                _currentFile = value;
                this.NotifyChange("TextState");
            }
        }

        public UCMarkType UcMarkType
        {
            get { return _ucMarkType; }
            set { _ucMarkType = value; }
        }

        public ConfigManager LocalConfig
        {
            get
            {

                // Created on first read and reused afterwards.
                if (_localConfig == null)
                {
                    var localPath = AppDomain.CurrentDomain.BaseDirectory + Consts.LOCALCONFIGPATH;
                    _localConfig = new ConfigManager(localPath);
                }
                return _localConfig;
            }
        }

        void CloseCommand(object sender)
        {
            if (_windowBase != null)
            {
                _windowBase.Close();
            }
        }

        void MinCommand(object sender)
        {
            if (_windowBase != null)
            {
                _windowBase.WindowState = System.Windows.WindowState.Minimized;
            }
        }
        void OpenCommand(object sender)
        {
            // The localized filter text is formatted with four resource strings and ends with one
            // pattern covering jpg, bmp, tiff and png.
            var filter = NpLanguage.GetText("Text_MainWindow_FileFormart");
            var fileDlg = new System.Windows.Forms.OpenFileDialog();
            fileDlg.Multiselect = true;
            fileDlg.Filter = string.Format(filter + "|*.jpg;*.bmp;*.tiff;*.png", Properties.Resources.Filter_ImageFiles, Properties.Resources.Filter_JPGFiles, Properties.Resources.Filter_BMPFiles, Properties.Resources.Filter_PNGFiles);

            var openDialog = fileDlg;
            // The last folder used is read from CustomConfig, with the desktop used when nothing
            // is stored.
            var defaultDir = CustomConfig.CustomModle[TalvaFen.Properties.Resources.Folder_SelectFiles, true];
            if (string.IsNullOrEmpty(defaultDir))
                defaultDir = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            openDialog.InitialDirectory = defaultDir;
            if (openDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // FileName is the first selected file, so its folder becomes the next default.
                CustomConfig.CustomModle[TalvaFen.Properties.Resources.Folder_SelectFiles, false] = System.IO.Path.GetDirectoryName(openDialog.FileName);
                this.AddFiles(openDialog.FileNames, openDialog.FileName);
            }
        }

        public void AddFiles(string[] fileList, string filename)
        {
            var itemSources = new List<TalvaFen.Model.ImageDataBase>();
            foreach (var newfile in fileList)
            {
                // Files that PicUtil does not recognize as pictures are skipped without notice.
                if (!PicUtil.IsPicture(newfile))
                {
                    continue;
                }

                var info = new TalvaFen.Model.ImageDataBase();
                info.BitImage = ImageCom.FileToBitmapImage(newfile);
                var pic = new TalvaFen.Model.PictureInfoEventArgs(newfile)
                {
                    PictureIndex = _imagesViewer.Sources.Count
                };
                // The list shows the first picture added, so the panel takes its sample.
                if (_ucMarkType != null && itemSources.Count == 0)
                    _ucMarkType.SampleInfo = pic.SampleInfoOperator;
                info.PictureInfoProp = pic;
                itemSources.Add(info);
            }

            _imagesViewer.AddImage(itemSources);
            // The status path is set even when every file was skipped.
            this.TextState = filename;
        }


        private float GetFontSize(float size)
        {
            // Scales a font size from screen to image pixels by image width over box width, e.g. a
            // 2000-pixel image in a 500-pixel box gives rate 4, so 12 becomes 48; with no image
            // the rate stays 1.
            float rate = 1.0f;
            if (_displayCtl.DisplayImage != null)
            {
                var width = _displayCtl.DisplayImage.Width;
                var width1 = _displayCtl.PictureBox.Width;
                rate = (float)width / (float)width1;
            }

            var fontsize = rate * size;
            // A non-positive result, such as from a zero-width image, falls back to the unscaled
            // size.
            if (fontsize <= 0.0f)
            {
                fontsize = size;
            }
            return fontsize;
        }

        private bool IsPixelFormatIndexed(PixelFormat imgPixelFormat)
        {
            // Linear scan over the list; any match counts.
            foreach (var i in _indexedPixelFormats)
            {
                if (i.Equals(imgPixelFormat)) return true;
            }
            return false;
        }

        void SaveCommand(object sender)
        {
            // A null or empty path stops the save with a warning before any rendering.
            if (string.IsNullOrEmpty(_currentFile))
            {
                CMessageBox.Show(NpLanguage.GetText("Text_MainWindow_NoImage"), NpLanguage.GetText("Text_MainWindow_Warring"), CMessageBoxButton.OK, CMessageBoxImage.Warning);
                return;
            }

            var figures = _displayCtl.PictureBox.GetFigureStruct();
            List<FigurePaintInfo> infolist = new List<FigurePaintInfo>();
            // Figures are cloned and text fonts rescaled on the clones through GetFontSize, so
            // text keeps its on-screen proportion in the full-size output.
            foreach (var f in figures)
            {
                var item = f.Clone();
                if (item.IsFigureText)
                {
                    var font = item.GetTextFont();
                    var fontFamily = font.FontFamily.Name;
                    item.SetTextFont(fontFamily, GetFontSize(font.Size));
                }
                infolist.Add(item);
            }

            // The copy from GetNoIndexImage is owned here and disposed as soon as GetFigures has
            // produced image1.
            var sourcImg = GetNoIndexImage(_currentFile);

            var image1 = _displayCtl.PictureBox.GetFigures(sourcImg, infolist);
            sourcImg.Dispose();
            
            if (image1 == null)
                return;

            var defaultPath = _configManager["DefaultDestDir", AppDomain.CurrentDomain.BaseDirectory + @"\Results", false];
            var title = NpLanguage.GetText("Text_MainWindow_Save"); 

            // OverwritePrompt is off, so picking an existing file replaces it without asking when
            // Save writes.
            var openDialog = new System.Windows.Forms.SaveFileDialog
            {
                Filter = "Jpg files(*.jpg)|*.jpg|Png files(*.png)|*.png|Bmp files(*.bmp)|*.bmp",
                Title = title,
                OverwritePrompt = false,
                InitialDirectory = defaultPath
            };
            var dlgResult = openDialog.ShowDialog();
            if (dlgResult != System.Windows.Forms.DialogResult.OK)
                return;

            // FilterIndex is 1-based in filter order: 1 gives JPEG, 2 PNG, and 3 or higher BMP.
            var imformat = (openDialog.FilterIndex > 1) ? ((openDialog.FilterIndex == 2) ? ImageFormat.Png : ImageFormat.Bmp) : ImageFormat.Jpeg;

            try
            {
                image1.Save(openDialog.FileName, imformat);
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Info(ex.Message);
                // A failed write tells the user and leaves the figures marked modified.
                CMessageBox.Show(ex.Message, NpLanguage.GetText("Text_MainWindow_Warring"), CMessageBoxButton.OK, CMessageBoxImage.Warning);
                ResetFigurePosition();
                return;
            }
            // ResetFigurePosition also runs on the failure path, so figure sizes are reset
            // whichever way the write ends.
            ResetFigurePosition();
            _displayCtl.PictureBox.GetFigureObject().IsModiffy = false;
        }

        Image GetNoIndexImage(string fileName)
        {
            var sourcImg = PicUtil.GetImage(fileName);
            // Listed formats are drawn onto a new 24bpp bitmap with high-quality settings and the
            // original is disposed, so the caller gets one image it must dispose in either case.
            if (IsPixelFormatIndexed(sourcImg.PixelFormat))
            {
                var image = new Bitmap(sourcImg.Width, sourcImg.Height, PixelFormat.Format24bppRgb);
                using (var graphic = Graphics.FromImage(image))
                {
                    graphic.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    graphic.SmoothingMode = SmoothingMode.HighQuality;
                    graphic.CompositingQuality = CompositingQuality.HighQuality;
                    graphic.DrawImage(sourcImg, 0, 0);
                }
                sourcImg.Dispose();
                return image;
            }
            return sourcImg;
        }

        public void ResetFigurePosition()
        {
            //Reset图像坐标位置
            foreach (var f in _displayCtl.PictureBox.GetFigureStruct())
                _displayCtl.PictureBox.GetFigureObject().ResetFigureSize(f);
        }

        void SaveLibCommand(object sender)
        {

            // File.Exists is false for a null or empty path as well as a missing file, so each of
            // these shows the no-image warning.
            if (!System.IO.File.Exists(_currentFile))
            {
                CMessageBox.Show(NpLanguage.GetText("Text_MainWindow_NoImage"), NpLanguage.GetText("Text_MainWindow_Warring"), CMessageBoxButton.OK, CMessageBoxImage.Warning);
                return;
            }

            // Output goes to an Image subfolder of the configured destination, created when
            // missing.
            var saveDir = LocalConfig["DefaultDestDir", AppDomain.CurrentDomain.BaseDirectory + @"\Results", false] + @"\Image";
            if (!System.IO.Directory.Exists(saveDir))
            {
                System.IO.Directory.CreateDirectory(saveDir);
            }

            // The name is a timestamp to the second, an underscore and the source name without
            // extension, always ending in .jpg, e.g. photo.png gives <timestamp>_photo.jpg.
            var filename = string.Format(@"{0}\{1}_{2}.jpg", saveDir, DateTime.Now.ToString("yyyyMMddHHmmss"), System.IO.Path.GetFileNameWithoutExtension(_currentFile));

            var sourcImg = GetNoIndexImage(_currentFile);

            // The rendered result is disposed by using and the copy inside the block; a null
            // result skips only the JPEG write, while the sample file and viewer launch still
            // follow.
            using (var sImg = _displayCtl.PictureBox.GetFigures(sourcImg))
            {
                if (sImg != null)
                {
                    sImg.Save(filename, ImageFormat.Jpeg);
                }
                sourcImg.Dispose();
            }
            if (_pictureInfo != null)
            {
                if (_pictureInfo.SampleInfoOperator != null)
                {
                    // The sample file shares the JPEG's name with the result extension, and
                    // SourceFileName is pointed at the JPEG before serializing so the file refers
                    // to the saved image.
                    var infopath = System.IO.Path.ChangeExtension(filename, Consts.RESULT_EXTENSION);

                    _pictureInfo.SampleInfoOperator.SampleObject.SourceFileName = filename;
                    Soft.Core.Serializer.PackFullPathFile(infopath, _pictureInfo.SampleInfoOperator.SampleObject);
                }
            }

            try
            {
                // Any failure to start the external viewer is only logged and never reaches the
                // user.
                System.Diagnostics.Process tmpProcess = new System.Diagnostics.Process();
                ProcessStartInfo tmpInfo = new ProcessStartInfo();
                tmpInfo.FileName = TalvaFen.EnvVariables.NextViewPath;
                try
                {
                    // The path is also written to NextViewFile.txt in the temp folder; a failure
                    // there is logged and the launch still proceeds.
                    var tempFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "NextViewFile.txt");
                    System.IO.File.WriteAllText(tempFile, filename);
                }
                catch (Exception ex)
                {
                    SoftLogger.Logger.Info(ex.Message);
                }
                // Quoted so a path with spaces arrives as one argument.
                tmpInfo.Arguments = "\"" + filename + "\"";
                tmpInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                tmpProcess.StartInfo = tmpInfo;
                tmpProcess.Start();
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Info(ex.Message);
            }
        }
    }

    public class ViewModelBase : INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// A null property name tells WPF bindings that every property changed.
        /// </summary>
        public virtual void NotifyChange()
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs((string)null));
            }
        }

        public virtual void NotifyChange(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises the event with a caller-given sender instead of this object.
        /// </summary>
        public virtual void NotifyChange(object sender, string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(sender, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
