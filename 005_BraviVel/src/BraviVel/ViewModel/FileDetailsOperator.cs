/*
 * FileDetailsOperator holds the display properties for one file, and its constructor fills in the
 * name and size from the file system. VideoParameterCapture fills in the video properties
 * asynchronously. StartDetecting runs CheckFileDetails on a new thread, which shows placeholder
 * text, registers FileDetailBack as the callback and issues a non-blocking detail request.
 * FileDetailBack then writes the resolution, duration, frame count and frame rate, and it marks
 * the work complete so that StopDetecting no longer sends a stop request. The string properties
 * notify the view when they change, but Width, Height and TotalFrame do not.
 */
using System;
using System.IO;
using System.Threading;
using BraviVel.Model.Common;
using BraviVel.Model;
using Soft.VideoBase;

namespace BraviVel.ViewModel
{
    /// <summary>
    /// 文件详细操作类
    /// </summary>
    public class FileDetailsOperator : ViewModelBase
    {
        
        /// <summary>
        /// Width and Height reach the view only through the Resolution string that FileDetailBack
        /// builds from them.
        /// </summary>
        private int _width;
        private int _height;
        private int _totalFrame;
        private string _totalTime;
        private string _fileSize;
        private string _frameRate;
        private string _fileName;
        private string _filePath;
        private string _resolution;


        /// <summary>
        /// 视频总帧数
        /// </summary>
        public int TotalFrame
        {
            get { return _totalFrame; }
            set { _totalFrame = value; }
        }


       /// <summary>
       /// 图片高度
       /// </summary>
        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }


        /// <summary>
        /// 图片宽度
        /// </summary>
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }


        /// <summary>
        /// 视频总时间
        /// </summary>
        public string TotalTime
        {
            get { return  _totalTime; }
            set { _totalTime = value; NotifyChange("TotalTime"); }
        }


        /// <summary>
        /// 文件大小
        /// </summary>
        public string FileSize
        {
            get {return _fileSize; }
            set {_fileSize = value; NotifyChange("FileSize"); }
        }


        /// <summary>
        /// 视频播放速率
        /// </summary>
        public string FrameRate
        {
            get { return _frameRate; }
            set { _frameRate = value; NotifyChange("FrameRate"); }
        }


        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; NotifyChange("FileName"); }
        }


        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; NotifyChange("FilePath"); }
        }


        /// <summary>
        /// 播放时分辨率
        /// </summary>
        public string Resolution
        {
            get { return _resolution; }
            set { _resolution = value; NotifyChange("Resolution"); }
        }
        

        /// <summary>
        /// With a null or empty path, only FilePath is set. With a path to a file that does not
        /// exist, FileName is set but FileSize stays null. Otherwise the file's byte length is
        /// passed to ConfigCom.FileCountSize to produce the size text.
        /// </summary>
        public FileDetailsOperator(string filePath)
        {
            this.FilePath = filePath;

            if (string.IsNullOrEmpty(FilePath))
                return;

            FileName = Path.GetFileName(_filePath);
            System.IO.FileInfo fileInfo = new FileInfo(_filePath);
            if (!fileInfo.Exists)
                return;
            this.FileSize = BraviVel.Model.Common.ConfigCom.FileCountSize(fileInfo.Length);
        }
        
    }

    /// <summary>
    /// 获取视频信息
    /// </summary>
    public class VideoParameterCapture
    {
        private readonly FileDetailsOperator fdOperator;
        private readonly Soft.VideoBase.FileDetailCapture detail;
        /// <summary>
        /// Set to false here and set to true only at the end of FileDetailBack, including the case
        /// where the callback receives null.
        /// </summary>
        private bool _isCompele;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="Operator">操作参数</param>
        public VideoParameterCapture(FileDetailsOperator Operator)
        {
            _isCompele = false;
            this.detail = new Soft.VideoBase.FileDetailCapture();
            this.fdOperator = Operator;
        }

        /// <summary>
        /// 开始检测视频文件详细
        /// </summary>
        public void StartDetecting()        
        {
            // The thread only issues the request; the results arrive later through FileDetailBack.
            Thread thdCheck = new Thread(CheckFileDetails);
            thdCheck.Start();
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void StopDetecting()
        {
            // Once the callback has run, no stop is requested. Before that, the library is asked
            // to stop without blocking the caller.
            if (!_isCompele)
            {
                detail.StopGetFileDetailNonBlock();
            }
        }

        /// <summary>
        /// 检测文件详细
        /// </summary>
        private void CheckFileDetails()
        {
            string doing = LanguageCom.GetText("DoingText");
            string unknow = LanguageCom.GetText("UnknowText");

            // The placeholder text stays on screen until either the callback or the failure branch
            // below replaces it.
            fdOperator.TotalTime = doing;
            fdOperator.Resolution = doing;
            fdOperator.FrameRate = doing;

            //设置事件
            Soft.VideoBase.FileDetailCapture.FileDetailBackEvent backEvent =
                new Soft.VideoBase.FileDetailCapture.FileDetailBackEvent(FileDetailBack);
            // The callback is registered before the request is made, so FileDetailBack is in place
            // when the request reports back.
            detail.SetFileDetailEvent(backEvent);
            //检测文件
            if (!detail.GetFileDetailNonBlock(fdOperator.FilePath))
            {
                //检测失败
                fdOperator.TotalTime = unknow;
                // Only the three display strings are reset. TotalFrame, Width and Height keep
                // their previous values, and _isCompele stays false.
                fdOperator.Resolution = unknow;
                fdOperator.FrameRate = unknow;
            }
        }

        /// <summary>
        /// If fileDetail is null, the placeholder text stays in place, but the work is still marked
        /// complete.
        /// </summary>
        private void FileDetailBack(Soft.VideoBase.FileDetailCaptured fileDetail)
        {
            if (fileDetail != null)
            {
                fdOperator.Width = fileDetail.ImageSize.Width;
                fdOperator.Height = fileDetail.ImageSize.Height;

                // For example, 1920 and 1080 produce "1920 × 1080".
                fdOperator.Resolution = string.Format("{0} × {1}", fdOperator.Width, fdOperator.Height);
                // When the frame rate is positive, the duration is TotalFrame divided by
                // FrameRate, cut to whole seconds; for example, 7500 frames at 25 give 300
                // seconds, which prints as "00:05:00". Otherwise the duration falls back to
                // TotalSecond.
                fdOperator.TotalTime =
                    fileDetail.FrameRate > 0 ?
                    new TimeSpan(0,0,(int)(fileDetail.TotalFrame/fileDetail.FrameRate)).ToString() :
                    new TimeSpan(0, 0, fileDetail.TotalSecond).ToString() ;
                fdOperator.TotalFrame = fileDetail.TotalFrame;
                // The value is the frame rate's default ToString text, with no unit added.
                fdOperator.FrameRate = fileDetail.FrameRate.ToString();
            }

            // Set even when fileDetail is null, so any later StopDetecting call skips the stop
            // request.
            _isCompele = true;
        }
    }
}
