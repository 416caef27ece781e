/*
 * Wraps one image file path for display and for two buttons. FileSource reads the file into memory
 * on every get and builds a fresh bitmap from that copy, or returns null when the file is missing.
 * Both commands are created in the constructor and first close the window that holds the element
 * passed as command parameter. The image command then raises ShowImageEvent. The file command
 * shows a message and stops if the file no longer exists, otherwise it hands the path to
 * MethodsCom.OpenFilePath.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using BraviVel.Model.Common;
using Soft.Controls.Wpf;


namespace BraviVel.ViewModel
{
    /// <summary>
    /// 图片浏览模型
    /// </summary>
    public class ImageExplorerData
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageExplorerData(string filename)
        {
            // The path is fixed for the object's lifetime, but FileSource re-reads it on each get,
            // so a re-bound view picks up a replaced file.
            _fileName = filename;
            _imageExplorerCmd = new DelegateCommand(ExImageExplorerCmd);
            _fileBrowserCmd=new DelegateCommand(ExFileBrowserCmd);
        }
        private readonly string _fileName;
        /// <summary>
        /// 文件路径
        /// </summary>
        public string FileName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return _fileName;}
        }

        /// <summary>
        /// 图片数据源
        /// </summary>
        public System.Windows.Media.ImageSource FileSource
        {
            // Each read loads the whole file again and returns a new image, or null if the file
            // does not exist.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get{return CreatBitmapImage(_fileName);}
        }

        private readonly ICommand _imageExplorerCmd;
        /// <summary>
        /// 浏览图片按钮事件
        /// </summary>
        public ICommand ImageExplorerCmd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _imageExplorerCmd; }
        }

        /// <summary>
        /// 浏览图片时发生
        /// </summary>
        public event System.EventHandler ShowImageEvent;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExImageExplorerCmd(object param)
        {
            // The host window closes before the event fires, so handlers run after it has gone.
            CloseHostWindw(param);
            // With no subscribers nothing happens; handlers receive null as the event args.
            if (ShowImageEvent!=null)
                ShowImageEvent(this,null);
        }

        private readonly ICommand _fileBrowserCmd; 
        /// <summary>
        /// 浏览文件按钮事件
        /// </summary>
        public ICommand FileBrowserCmd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _fileBrowserCmd; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExFileBrowserCmd(object param)
        {
            CloseHostWindw(param);
            // The existence check comes after the close, so on a missing file the window still
            // closes and only then is the message shown.
            if (!File.Exists(_fileName))
            {
                CMessageBox.Show(MsgTextCom.MsgContentStr17 + Environment.NewLine + _fileName, MsgTextCom.MsgCaptionStr1, CMessageBoxButton.OK, CMessageBoxImage.Asterisk);
                return;
            }
            MethodsCom.OpenFilePath(_fileName);
        }
        /// <summary>
        /// 关闭主窗口
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseHostWindw(object obj)
        {
            var source = obj as DependencyObject;
            // A null parameter or one that is not a DependencyObject closes nothing.
            if (source == null)
                return;
            // GetWindow returns the Window containing the element, or null if it is not inside
            // one.
            var parentWindow = Window.GetWindow(source);
            if (parentWindow!=null)
                parentWindow.Close();
        }

        /// <summary>
        /// 用文件路径创建BitmapImage。
        /// <remarks>这样处理可以避免文件被锁定</remarks>
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Windows.Media.Imaging.BitmapImage CreatBitmapImage(string path)
        {
            if (!File.Exists(path))
                return null;
            // If the file disappears or is locked between the check and this read, the exception
            // escapes the FileSource getter.
            var bgBytes=File.ReadAllBytes(path);
            var image = new System.Windows.Media.Imaging.BitmapImage();
            image.BeginInit();
            image.StreamSource = new MemoryStream(bgBytes, 0, bgBytes.Length);
            image.EndInit();
            image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;//图片加载完毕后释放相应的Bitmap资源
            return image;
        }
    }
}
