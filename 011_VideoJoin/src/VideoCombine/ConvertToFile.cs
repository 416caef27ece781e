/*
 * Splits a list of video files among several ToSameResolutionVideo converters, so that each
 * converter writes its share into one temporary AVI with the same width, height and frame rate.
 * The parameters must be set first, through Init or the property setters and above all TotalFrame.
 * After that, StartToAvi creates the converters, names their temporary files, hands out the work
 * and starts them one after another. The converters report back through two events: each position
 * event adds to a shared frame counter whose percentage goes to ToAviCombineEvent, and each end
 * event adds to a file count that forces 100 once every file is reported. Stop, StopAll and Abort
 * are passed on to each created converter, and Abort also removes the temporary AVIs unless
 * DebugMode is on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Soft.Logging;
using Soft.VideoBase;
using System.Runtime.CompilerServices;

namespace VideoCombine
{
    /// <summary>
    /// 将视频文件转换为指定帧率分辨率的AVI文件
    /// </summary>
    public class ConvertToFile
    {
        /// <summary>
        /// 每次转换器
        /// </summary>
        private ToSameResolutionVideo[] _converters;

        /// <summary>
        /// 多线程转换AVI数量
        /// </summary>
        private int _threadCount;

        /// <summary>
        /// 帧采更率（间隔）
        /// 1、2、3、4、5...分别在20FPS视频中对应选取20、10、7、5、4帧。
        /// </summary>
        private int _step;

        /// <summary>
        /// 压缩采样率(1-6)
        /// </summary>
        private int _quantizer;

        /// <summary>
        /// 高。
        /// </summary>
        private int _height_Max;

        /// <summary>
        /// 宽。
        /// </summary>
        private int _width_Max;

        /// <summary>
        /// 目标帧数。
        /// </summary>
        private int _frameRate;

        /// <summary>
        /// 总计帧数。
        /// </summary>
        private int _totalFrame;

        /// <summary>
        /// 文件锁。
        /// </summary>
        private readonly Object _lockObj;

        /// <summary>
        /// 临时存放转换文件。
        /// </summary>
        private string[] _tempAviFiles;

        /// <summary>
        /// 调试模式，如果开始调试模式，则生成的临时文件不会释放。
        /// </summary>
        private bool _debugMode;

        /// <summary>
        /// 参本合成的事件代理。
        /// </summary>
        /// <param name="pos"></param>
        public delegate void ToAviCombineEventHandle(int pos);

        /// <summary>
        /// 到合成事件。
        /// </summary>
        public ToAviCombineEventHandle ToAviCombineEvent;

        /// <summary>
        /// 到合成进度。
        /// </summary>
        public int Progress;

        /// <summary>
        /// 转换文件总数目。
        /// </summary>
        private int _totalFileCounts;

        /// <summary>
        /// 帧计数。
        /// </summary>
        private int _frameCount = 0;

        /// <summary>
        /// 计数锁。
        /// </summary>
        private readonly object _posmutext;

        /// <summary>
        /// 已经完成转换计数。
        /// </summary>
        private int _calcHaveCombineCount;

        #region 属性

        /// <summary>
        /// 多线程转换AVI数量。
        /// </summary>
        public int ThreadCount
        {
            get { return _threadCount; }
            set { _threadCount = value; }
        }

        /// <summary>
        /// 帧采更率（间隔）。
        /// 1、2、3、4、5...分别在20FPS视频中对应选取20、10、7、5、4帧。
        /// </summary>
        public int Step
        {
            get { return _step; }
            set { _step = value; }
        }

        /// <summary>
        /// 压缩采样率(1-6)。
        /// </summary>
        public int Quantizer
        {
            get { return _quantizer; }
            set { _quantizer = value; }
        }

        /// <summary>
        /// 高。
        /// </summary>
        public int Height_Max
        {
            get { return _height_Max; }
            set { _height_Max = value; }
        }

        /// <summary>
        /// 宽。
        /// </summary>
        public int Width_Max
        {
            get { return _width_Max; }
            set { _width_Max = value; }
        }

        /// <summary>
        /// 目标帧数
        /// </summary>
        public int FrameRate
        {
            get { return _frameRate; }
            set { _frameRate = value; }
        }

        /// <summary>
        /// 总计帧数。
        /// </summary>
        public int TotalFrame
        {
            get { return _totalFrame; }
            set { _totalFrame = value; }
        }

        /// <summary>
        /// 临时AVI文件。
        /// </summary>
        /// <returns></returns>
        public string[] GetTempAviFiles()
        {
            return _tempAviFiles;
        }

        /// <summary>
        /// 调试模式。
        /// </summary>
        public bool DebugMode
        {
            get { return _debugMode; }
            set { _debugMode = value; }
        }

        #endregion

        /// <summary>
        /// FrameRate and TotalFrame are not set here and stay 0 until Init or their setters run.
        /// TotalFrame is the divisor in the progress calculation, so it must be set before any
        /// converter reports a frame. The two lock objects are created once and shared by every
        /// later StartToAvi call.
        /// </summary>
        public ConvertToFile()
        {
            this._threadCount = 2;
            this._step = 1;
            this._quantizer = 6;
            this._height_Max = 352;
            this._width_Max = 288;
            this._lockObj = new Object();
            this._posmutext = new Object();
        }

        /// <summary>
        /// 初始化转换参数。
        /// </summary>
        /// <param name="argu">参数。</param>
        public void Init(ArguParam argu)
        {
            // Copies every conversion setting from argu through the properties. It only stores
            // values, so they take effect on the converters created by the next StartToAvi call,
            // not on ones already running.
            this.ThreadCount = argu.MaxThread;
            this.Quantizer = argu.Quantizer;
            this.Step = argu.Step;
            this.Width_Max = argu.Width;
            this.Height_Max = argu.Height;
            this.FrameRate = argu.FrameRate;
            this.TotalFrame = argu.TotalFrame;
        }

        /// <summary>
        /// 终止合成（在视频处理完成之后执行）。
        /// </summary>
        public void Abort()
        {
            // Stops each converter created by the last StartToAvi, then deletes the temporary AVIs
            // named in _tempAviFiles. Before any StartToAvi both arrays are null and nothing
            // happens.
            if (_converters != null)
            {
                for (int i = 0; i < _converters.Length; i++)
                {
                    if (_converters[i] != null)
                    {
                        _converters[i].Abort();
                    }
                }
            }

            // With DebugMode on, the temporary files stay on disk. Each failed delete is logged
            // and skipped, so one locked or missing file does not stop the rest.
            if (_debugMode == false && _tempAviFiles != null)
            {
                foreach (var tempAviFile in _tempAviFiles)
                {
                    try
                    {
                        File.Delete(tempAviFile);
                    }
                    catch (Exception ex)
                    {

                        SoftLogger.Logger.Info(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// 终止合成：在视频处理过程中执行。
        /// </summary>
        public void Stop()
        {

            // Passes Stop to each converter held, but unlike Abort it leaves the temporary files
            // alone.
            if (_converters != null)
            {
                for (int i = 0; i < _converters.Length; i++)
                {
                    if (_converters[i] != null)
                    {
                        _converters[i].Stop();
                    }
                }
            }


        }

        /// <summary>
        /// 终止合成线程：退出软件时执行，调用Process对象的CloseMainWindow()和kill()方法关闭未执行完毕的线程和进程。
        /// </summary>
        public void StopAll()
        {
            if (_converters != null)
            {
                for (int i = 0; i < _converters.Length; i++)
                {
                    if (_converters[i] != null)
                    {
                        _converters[i].StopAll();
                    }
                }
            }
        }

        /// <summary>
        /// 转换为目标格式的AVI文件。
        /// </summary>
        /// <param name="videoFiles">待转换视频文件集合。</param>
        public void StartToAvi(List<string> videoFiles, List<FrameEncoder> listEncoders = null, List<VideoFile> videoList = null)
        {
            // An empty list returns before any field is touched, so converters and temporary paths
            // from an earlier call stay in place.
            if (videoFiles.Count == 0)
            {
                return;
            }
            // The counters are reset because the same instance can be reused. CombineEnd compares
            // its running file count against _totalFileCounts.
            this._totalFileCounts = videoFiles.Count;
            this._frameCount = 0;
            this._calcHaveCombineCount = 0;
            // There are never more converters than files: 2 threads with 1 file give 1 converter.
            int threadCount = _threadCount > videoFiles.Count ? videoFiles.Count : _threadCount;     //启动线程的数量

            //创建若干个位置转换器。（此对象的个数，依据线程的数量的大小而定）
            _converters = new ToSameResolutionVideo[threadCount];
            //创建若干个临时转换文件
            _tempAviFiles = new string[threadCount];

            //创建高级转换器
            for (int i = 0; i < _converters.Length;
                 i++)
            {
                // Every converter gets the same target width, height and frame rate, which is what
                // makes all temporary outputs match for the later join.
                _converters[i] = new ToSameResolutionVideo(_width_Max, _height_Max, _frameRate);
            }

            //数组每个元素中，代表存储待合并文件的一个集合。依次向其中添加待转换的视频文件。
            //集合的数量，与启动线程的数量相关。
            List<string>[] fileParams = new List<string>[threadCount];
            // These per-thread lists stay null when the matching optional argument is null, and
            // are then passed to Start as null.
            List<VideoFile>[] tempFileInfos = new List<VideoFile>[threadCount];
            List<FrameEncoder>[] tempFileParams = new List<FrameEncoder>[threadCount];

            for (int i = 0; i < fileParams.Length; i++)
            {
                fileParams[i] = new List<string>();
                if (listEncoders != null)
                {
                    tempFileParams[i] = new List<FrameEncoder>();
                }

                if (videoList != null)
                {
                    tempFileInfos[i] = new List<VideoFile>();
                }
            }

            //为临时参数数组赋值
            for (int i = 0; i < _converters.Length; i++)
            {
                // Each converter's temporary file is named after the input at its own index, in
                // the same folder: with i = 1 and D:\v\b.mp4 the path becomes D:\v\b_temp_1.avi.
                string ext = Path.GetExtension(videoFiles[i]);
                _tempAviFiles[i] = videoFiles[i].Replace(ext, string.Format(@"_temp_{0}.avi", i));
            }

            //为每个线程分配任务
            int remainder = videoFiles.Count % threadCount;
            // Work is handed out in input order as contiguous runs, so each converter keeps the
            // original order of its files. listEncoders and videoList are read at the same
            // positions as videoFiles, so when given they need at least as many entries.
            int quotient = videoFiles.Count / threadCount;
            if (remainder == 0)
            {
                //把工作量平均分配给各个线程运行
                for (int i = 0; i < _converters.Length; i++)
                {
                    // For an even split, converter i gets positions i*quotient through
                    // i*quotient+quotient-1, so 6 files on 3 converters give {0,1}, {2,3} and
                    // {4,5}.
                    for (int j = 0; j < quotient; j++)
                    {
                        int location = i * quotient + j;
                        fileParams[i].Add(videoFiles[location]);
                        if (listEncoders != null)
                        {
                            tempFileParams[i].Add(listEncoders[location]);
                        }
                        if (videoList != null)
                        {
                            tempFileInfos[i].Add(videoList[location]);
                        }
                    }
                }
            }
            else
            {
                // For an uneven split, every converter takes quotient files and the first
                // remainder converters take one more. temp counts the extras handed out, and
                // filesIndex is the next unassigned position. For 7 files on 3 converters,
                // quotient is 2 and remainder is 1, giving {0,1,2}, {3,4} and {5,6}.
                int temp = 0;
                int filesIndex = 0;
                //把工作量平均分配给各个线程运行。
                for (int i = 0; i < _converters.Length; i++)
                {
                    //每个线程要转换的视频个数
                    for (int j = 0; j < quotient; j++)
                    {
                        if (filesIndex < videoFiles.Count)
                        {
                            fileParams[i].Add(videoFiles[filesIndex]);
                            if (listEncoders != null)
                            {
                                tempFileParams[i].Add(listEncoders[filesIndex]);
                            }
                            if (videoList != null)
                            {
                                tempFileInfos[i].Add(videoList[filesIndex]);
                            }
                            filesIndex++;
                        }

                    }
                    if (temp < remainder && filesIndex < videoFiles.Count)
                    {
                        fileParams[i].Add(videoFiles[filesIndex]);
                        if (listEncoders != null)
                        {
                            tempFileParams[i].Add(listEncoders[filesIndex]);
                        }
                        if (videoList != null)
                        {
                            tempFileInfos[i].Add(videoList[filesIndex]);
                        }
                        filesIndex++;
                        temp++;
                    }

                }
            }

            //设置参数并开始执行
            for (int i = 0; i < _converters.Length; i++)
            {
                // Each converter gets the shared file lock and both handlers before Start, so no
                // report from a running converter is missed. The handlers go onto freshly created
                // converters, so a repeat call does not attach them twice.
                if (_converters[i] != null)
                {
                    SoftLogger.Logger.InfoFormat("线程{0}处理的文件数为{1}", i, fileParams[i].Count);
                    _converters[i].LockObj = this._lockObj;
                    _converters[i].Quantizer = this._quantizer;
                    _converters[i].ToAviCombinPosEvent += ToAviCombinPosDec;
                    _converters[i].ToCombineEndEvent += this.CombineEnd;
                    // When either optional list is given, both per-thread lists are passed, and
                    // one of them may be null. Otherwise Start gets null for both.
                    if (listEncoders != null || videoList != null)
                    {
                        _converters[i].Start(fileParams[i], _tempAviFiles[i], tempFileParams[i], tempFileInfos[i]);
                    }
                    else
                    {
                        _converters[i].Start(fileParams[i], _tempAviFiles[i], null, null);
                    }
                    // A two-second pause follows each Start, so 3 converters add about six seconds
                    // before this method returns.
                    Thread.Sleep(2000);
                }
            }
        }

        /// <summary>
        /// 视频转换的位置。
        /// </summary>
        private void ToAviCombinPosDec()
        {
            //进度
            lock (_posmutext)
            {
                // This is called by each converter's position event, and every call counts one
                // more unit against TotalFrame.
                _frameCount++;
                // This runs on converter threads. The lock serializes the shared counter and the
                // event raise, and handlers run while it is held. TotalFrame must be non-zero.
                // Example: TotalFrame 200 and _frameCount 50 give 50 * 100 / 200 = 25; 100 comes with
                // the last frame. The result is not clamped to 100.
                Progress = _frameCount * 100 / TotalFrame;

                if (ToAviCombineEvent != null)
                {
                    ToAviCombineEvent(Progress);
                }
            }

        }

        /// <summary>
        /// 合成结束。
        /// </summary>
        private void CombineEnd(int count)
        {
            //计算当前完成转换计数。
            this._calcHaveCombineCount += count;
            // count comes from a converter's end event and is added to the files finished so far.
            // Once that reaches the number of input files, Progress is forced to 100 whatever the
            // frame count gave. This handler runs without taking _posmutext.
            if (this._calcHaveCombineCount >= this._totalFileCounts)
            {
                Progress = 100;
                if (ToAviCombineEvent != null)
                {
                    ToAviCombineEvent(Progress);
                }
            }
        }
    }
}
