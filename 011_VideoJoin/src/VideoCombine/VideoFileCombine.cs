/*
 * Joins several video files into one output file on a background thread and reports progress as an
 * integer to the callbacks registered with AddCombinePosEvent. A StartConmbine call first gathers
 * per-file details into a SynthesisVideo, either read from disk by ImportFiles or taken from the
 * caller. It then picks one of three join routines. The first is a plain byte concatenation with
 * an optional join header. The second is a concatenation that rewrites frame heads, used for
 * HikVideo input. The third is a transcode through ConvertToFile whose temporary AVI pieces are
 * merged at the end. The worker threads and the ConvertToFile callback share _isCancel, which
 * EndCombine sets to stop any running loop. The string-based overloads always take the transcode
 * route, whatever join type they are given.
 */
using Soft.Logging;
using Soft.Utils;
using Soft.VideoBase;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using VideoCombine;

namespace VideoCombine
{
    /// <summary>
    /// 视频合并处理辅助类
    /// </summary>
    public partial class VideoFileCombine
    {
        /// <summary>
        /// 添加合并成功和失败的委托
        /// </summary>
        /// <param name="combinPos">合并进度</param>
        public delegate void CombinPosEventHandler(int combinPos);

        /// <summary>
        /// 线程
        /// </summary>
        private Thread _thread;

        /// <summary>
        /// 是否取消
        /// </summary>
        private bool _isCancel = false;

        /// <summary>
        /// 临时文件
        /// </summary>
        private string _tempFile = string.Empty;

        /// <summary>
        /// 文件名称
        /// </summary>
        private string[] _names;

        /// <summary>
        /// 输出文件名称
        /// </summary>
        private string _outFileName;

        /// <summary>
        /// 视频格式
        /// </summary>
        private JoinTypeEnum _jointype;

        /// <summary>
        /// Passed as the last argument of Method.CombineAVIFiles once a transcode finishes; each
        /// StartConmbine overload overwrites it, directly or through IninData.
        /// </summary>
        private bool _isDeleteResouceFile = true;

        /// <summary>
        /// 委托事件
        /// </summary>
        private CombinPosEventHandler _combinPosEvent;

        /// <summary>
        /// 用于处理时间戳异常视频
        /// </summary>
        private List<FrameEncoder> _frameEncoders;

        /// <summary>
        /// 输出分辨率
        /// </summary>
        public static bool IsResulotion = true;

        /// <summary>
        /// AVI 文件名
        /// </summary>
        private string _aviFileName;

        /// <summary>
        /// 合并类
        /// </summary>
        private readonly ConvertToFile _convertjoint;

        /// <summary>
        /// 创建合并对象
        /// </summary>
        public VideoFileCombine()
        {
            // One converter serves every transcode join on this instance, and EndCombine stops it
            // on every call, whichever route was chosen.
            _convertjoint = new ConvertToFile();
        }

        /// <summary>
        /// 增加合并事件
        /// </summary>
        /// <param name="CombinePosEvent"></param>
        public void AddCombinePosEvent(CombinPosEventHandler CombinePosEvent)
        {
            // Handlers are multicast: every registered handler receives each progress value, and
            // registering the same handler twice makes it run twice per report.
            _combinPosEvent += CombinePosEvent;
        }

        /// <summary>
        /// 合并文件
        /// </summary>
        /// <param name="vf">视频信息</param>
        /// <param name="OutFilePath">输出路径</param>
        /// <param name="Jointype">合并方式</param>
        /// <param name="isdelSource">是否删除源文件</param>
        public void StartConmbine(List<VideoFile> vf, string OutFilePath, JoinTypeEnum Jointype = JoinTypeEnum.Tolerate, bool isdelSource = false)
        {
            // Unlike the other overloads, this one runs GetVideoInfo on the caller's thread, so
            // the caller's VideoFile details are used as given instead of being read again from
            // disk.
            _isDeleteResouceFile = isdelSource;
            var syVideo = GetVideoInfo(vf, OutFilePath, Jointype);
            // SetCombinInfo picks the join routine from syVideo.JoinType and starts it on _thread;
            // this call returns once that thread has started.
            SetCombinInfo(syVideo);
        }

        /// <summary>
        /// 合并文件
        /// </summary>
        /// <param name="names">文件名列表</param>
        /// <param name="OutFilePath">输出路径</param>
        /// <param name="Jointype">合并方式</param>
        /// <param name="isdelSource">是否删除源文件</param>
        public void StartConmbine(string[] names, string OutFilePath, JoinTypeEnum Jointype = JoinTypeEnum.Tolerate, bool isdelSource = false)
        {
            // The names are only stored here; reading file details and the join itself both happen
            // on the new thread, so this call does not wait on disk access.
            IninData(names, OutFilePath, Jointype, isdelSource);
            // The parameterless Combine ends in SetCombinInfoEx, so this overload always
            // transcodes, whatever Jointype is passed.
            _thread = new Thread(new ThreadStart(Combine));
            _thread.Start();
        }

        /// <summary>
        /// 合并文件
        /// </summary>
        /// <param name="namelist">文件名列表</param>
        /// <param name="OutFilePath">输出路径</param>
        /// <param name="Jointype">合并方式</param>
        /// <param name="isdelSource">是否删除源文件</param>
        public void StartConmbine(List<string> namelist, string OutFilePath, JoinTypeEnum Jointype = JoinTypeEnum.Tolerate, bool isdelSource = false)
        {
            // Copies the list into an array so the string[] overload can be reused; an empty list
            // is carried through to the worker thread as an empty array.
            var names = new string[namelist.Count];
            for (int i = 0; i < namelist.Count; i++)
            {
                names[i] = namelist[i];
            }

            StartConmbine(names, OutFilePath, Jointype, isdelSource);
        }

        /// <summary>
        /// 合并文件
        /// </summary>
        /// <param name="namelist">文件名列表</param>
        /// <param name="OutFilePath">输出路径</param>
        /// <param name="Jointype">合并方式</param>
        /// <param name="isdelSource">是否删除源文件</param>
        public void StartConmbine(List<VideoFile> namelist, List<FrameEncoder> encoders, string OutFilePath, JoinTypeEnum Jointype = JoinTypeEnum.Tolerate,bool isdelSource = false)
        {
            // The encoders are stored by position, matching namelist; Combine(object) later
            // rebuilds this list so it lines up with the files that ImportFiles keeps.
            _frameEncoders = encoders;
            var names = new string[namelist.Count];
            for (int i = 0; i < namelist.Count; i++)
            {
                // Only the paths go to IninData; the full VideoFile items are handed to the thread
                // below so their StartPosition and EndPosition can be copied onto the re-imported
                // entries.
                names[i] = namelist[i].FullName;
            }

            IninData(names, OutFilePath, Jointype, isdelSource);
            _thread = new Thread(new ParameterizedThreadStart(Combine));
            // The namelist passed here is what Combine(object) receives as its obj argument.
            _thread.Start(namelist);
        }

        /// <summary>
        /// 结束合并
        /// </summary>
        public void EndCombine()
        {
            // Set before anything else so the copy loops in CombinFiles and CombinFilesHK stop at
            // their next check, and so ToAviCombineCompleteDec ignores further progress reports.
            _isCancel = true;

            if (_thread != null)
            {
                // Only the thread most recently stored in _thread is aborted; the field is then
                // cleared so a later EndCombine does not touch it again.
                _thread.Abort();
                _thread = null;
            }

            // The converter is stopped on every call, whichever join route was chosen, because the
            // transcode route hands its work to ConvertToFile.
            _convertjoint.StopAll();
            _convertjoint.Abort();
            // _tempFile is the path GetVideoInfo derived from the output name; a failed delete is
            // logged and not rethrown.
            try
            {
                // 删除临时文件
                if (File.Exists(_tempFile)) File.Delete(_tempFile);
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// 导入文件
        /// </summary>
        /// <param name="names">文件名列表</param>
        /// <returns>视频信息列表</returns>
        private List<VideoFile> ImportFiles(string[] names)
        {
            // A null array gives an empty list, which GetVideoInfo turns into a default
            // SynthesisVideo.
            if (names == null) return new List<VideoFile>();
            var videoList = new List<VideoFile>();
            for (var i = 0; i < names.Length; i++)
            {
                var fi = new FileInfo(names[i]);
                // Files that PicUtil.IsPicture accepts are skipped, as are files whose detail
                // block comes back null, so the result can be shorter than names; it keeps the
                // input order, which Combine(object) relies on when it matches entries back.
                if (!PicUtil.IsPicture(names[i]))
                {
                    var detailInfo = new FileDetailCapture().GetFileDetailBlock(names[i], false);
                    if (detailInfo != null)
                    {
                        var videoFile = new VideoFile();
                        videoFile.VideoSize = fi.Length;
                        // Stored in the "width*height" form made by SizeToString; CombinFiles
                        // splits this string on '*' to read it back.
                        videoFile.Resolution = SizeToString(detailInfo.ImageSize);
                        videoFile.FullName = fi.FullName;
                        videoFile.TimeLength = detailInfo.TotalSecond;
                        videoFile.TotalFrame = detailInfo.TotalFrame;
                        // The cast truncates, so a rate of 29.97 is stored as 29.
                        videoFile.FrameRate = (int)detailInfo.FrameRate;
                        // Extension includes the leading dot, so ".mp4" becomes "mp4"; a file with
                        // no extension is typed "Unknown".
                        videoFile.VType = fi.Extension != string.Empty ? fi.Extension.Substring(1) : "Unknown";
                        videoList.Add(videoFile);
                    }
                }
            }

            return videoList;
        }

        /// <summary>
        /// 根据临时视频列表得到合成视频信息
        /// </summary>
        /// <param name="vf">临时视频列表</param>
        /// <param name="OutFileName">输出视频路径</param>
        /// <param name="Jointype">合并方式</param>
        /// <returns>合成视频信息</returns>
        private SynthesisVideo GetVideoInfo(List<VideoFile> vf, string OutFileName, JoinTypeEnum Jointype)
        {
            // With no files a default SynthesisVideo is returned at once and _tempFile is not
            // updated.
            if (vf.Count == 0) return new SynthesisVideo();
            var resolutions = new List<string>();
            var vtypes = new List<string>();
            var filenames = new List<string>();
            var frameRates = new List<int>();
            long totalfilesize = 0;
            int totalTimeLength = 0;
            int totalframe = 0;
            // Sizes, durations and frame counts are summed over every file, for example three
            // files of 60, 90 and 30 seconds give a VideoTime of 180; durations and frames are
            // added as int.
            for (var i = 0; i < vf.Count; i++)
            {
                resolutions.Add(vf[i].Resolution);
                vtypes.Add(vf[i].VType);
                filenames.Add(vf[i].FullName);
                frameRates.Add(vf[i].FrameRate);
                totalfilesize = totalfilesize + vf[i].VideoSize;
                totalTimeLength = totalTimeLength + vf[i].TimeLength;
                totalframe = totalframe + vf[i].TotalFrame;
            }

            var syVideo = new SynthesisVideo();
            // Width_Max and Height_Max come from Method helpers over the "width*height" strings
            // and become the output size on the transcode route.
            syVideo.Width_Max = Method.GetWidthMax(resolutions);
            syVideo.Height_Max = Method.GetHeightMax(resolutions);
            syVideo.FileName = filenames;
            syVideo.TotalFrame = totalframe;
            syVideo.FrameRate = Method.GetValueClose(frameRates, 25);
            // An explicit join type is kept; only Tolerate is resolved, through
            // CheckVideoJoinType, which yields TransCode.
            syVideo.JoinType = Jointype != JoinTypeEnum.Tolerate ? Jointype : CheckVideoJoinType(vf);
            // Resolution and VideoType are taken from the first file only; CombinFiles uses this
            // Resolution to size its join header.
            syVideo.Resolution = resolutions[0];
            syVideo.VideoTime = totalTimeLength;
            syVideo.VideoType = vtypes[0];
            // The temporary path sits beside the output: for an output D:\out\a.mp4 it is D:\out,
            // then Constants.DirectorySeparator, then a_临时.avi.
            syVideo.TempFile = Path.GetDirectoryName(OutFileName) + Constants.DirectorySeparator +
                                Path.GetFileNameWithoutExtension(OutFileName) + "_临时" + ".avi";
            // Remembered so EndCombine can delete the temporary file after a cancel.
            _tempFile = syVideo.TempFile;
            syVideo.OutFile = OutFileName;
            syVideo.VideoFileList = vf;
            return syVideo;
        }

        /// <summary>
        /// 检查合并类型处理海康视频和转换的问题
        /// </summary>
        /// <param name="vf">视频文件列表</param>
        /// <returns>合并类型</returns>
        private JoinTypeEnum CheckVideoJoinType(List<VideoFile> vf)
        {
            // Compares each file's resolution with the one before it; both the mismatch exit and
            // the fall-through return TransCode, so every list resolves to TransCode.
            for (var i = 1; i < vf.Count; i++)
            {
                if (vf[i].Resolution != vf[i - 1].Resolution)
                    return JoinTypeEnum.TransCode;
            }

            return JoinTypeEnum.TransCode;
        }

        /// <summary>
        /// Formats a size as width, '*', height, for example 1920*1080; CombinFiles splits on '*'
        /// to read it back.
        /// </summary>
        private string SizeToString(Size size)
        {
            return size.Width.ToString() + "*" + size.Height.ToString();
        }

        /// <summary>
        /// 设置合并方式
        /// </summary>
        /// <param name="syVideo">合成视频信息</param>
        private void SetCombinInfo(SynthesisVideo syVideo)
        {
            // start stays null for a join type outside the three handled below, and the Thread
            // constructor then throws ArgumentNullException.
            ParameterizedThreadStart start = null;
            if (syVideo.JoinType == JoinTypeEnum.Tolerate)
            {
                // CombinFiles copies the files byte for byte and adds a join header when the first
                // file's opening bytes call for one.
                start = CombinFiles;
            }

            if (syVideo.JoinType == JoinTypeEnum.TransCode)
            {
                start = ToAviCombinFiles;
            }

            if (syVideo.JoinType == JoinTypeEnum.HikVideo)
            {
                // CheckVideoHksFrameInfoPrev also fills syVideo's per-file width, height and
                // increment lists, which CombinFilesHK indexes by file position, so the check must
                // run before that routine starts.
                if (CheckVideoHksFrameInfoPrev(syVideo))
                {
                    start = CombinFilesHK;
                }
                else
                {
                    // If the frame check fails and every file contains MKHJ, the files are joined
                    // as they are, behind the join header.
                    start = CombinFiles;
                    foreach (var VARIABLE in syVideo.FileName)
                    {
                        // GetVideoHeader returns an empty string for a missing or unreadable file,
                        // and such a file sends the join to the transcode route.
                        if (!GetVideoHeader(VARIABLE).Contains("MKHJ"))
                        {
                            start = ToAviCombinFiles;
                        }
                    }
                }
            }

            // The chosen routine receives syVideo as its object argument and runs on _thread,
            // which EndCombine aborts.
            _thread = new Thread(start);
            _thread.Start(syVideo);
        }


        /// <summary>
        /// 设置合并方式
        /// </summary>
        /// <param name="syVideo">合成视频信息</param>
        private void SetCombinInfoEx(SynthesisVideo syVideo)
        {
            // Used by both Combine overloads, so joins started from file names always take the
            // transcode route, on whichever thread calls this.
            ToAviCombinFiles(syVideo);
        }

        /// <summary>
        /// 合成完成
        /// </summary>
        /// <param name="combinPos">位置信息</param>
        private void CombineOver(int combinPos)
        {
            // With no handler registered, the progress value is dropped.
            if (_combinPosEvent != null)
            {
                _combinPosEvent(combinPos);
            }
        }

        /// <summary>
        /// 转换为模式合并文件
        /// </summary>
        /// <param name="obj">参数</param>
        private void ToAviCombinFiles(object obj)
        {
            var syVideo = (SynthesisVideo)obj;
            var files = syVideo.FileName;
            // An empty or null list returns without any progress report, so the caller never
            // receives 100.
            if (files == null || files.Count <= 0) return;
            _aviFileName = syVideo.OutFile;
            // Quantizer and Step come from the saved settings returned by ConvertParam.Load; size,
            // rate and frame count come from the values GetVideoInfo merged over all files.
            var param = ConvertParam.Load();

            var arg = new ArguParam
            {
                MaxThread = 2,
                Quantizer = param.Quantizer,
                Step = param.Step,
                Width = syVideo.Width_Max,
                Height = syVideo.Height_Max,
                FrameRate = syVideo.FrameRate,
                TotalFrame = syVideo.TotalFrame
            };

            _convertjoint.Init(arg);
            // Cleared because a previous finished transcode leaves _isCancel true, which would
            // otherwise make ToAviCombineCompleteDec ignore every report of this run.
            _isCancel = false;
            // Each call adds a further subscription to the same converter; when several
            // invocations see the same 100, only the first one merges, because it sets _isCancel
            // before merging.
            _convertjoint.ToAviCombineEvent += ToAviCombineCompleteDec;
            // The file list, encoders and VideoFile items are passed by position; after
            // Combine(object), _frameEncoders lines up with syVideo.VideoFileList.
            _convertjoint.StartToAvi(files, _frameEncoders, syVideo.VideoFileList);
        }

        /// <summary>
        /// 合并转码文件完成
        /// </summary>
        /// <param name="pos">当前位置</param>
        private void ToAviCombineCompleteDec(int pos)
        {
            // Reports that arrive after EndCombine, or after this handler has already handled 100,
            // are ignored.
            if (_isCancel)
                return;

            // Any value of 100 or above counts as completion: the converter is stopped and
            // _isCancel is set before merging, so later reports are dropped.
            if (pos >= 100)
            {
                _convertjoint.Stop();
                _isCancel = true;
                // Merges the temporary AVI pieces listed by the converter into the output path
                // stored by ToAviCombinFiles, forwarding _isDeleteResouceFile as the last
                // argument.
                Method.CombineAVIFiles(_convertjoint.GetTempAviFiles(), _aviFileName, true, _isDeleteResouceFile);
                // The completion value is reported only after CombineAVIFiles returns.
                CombineOver(pos);
                return;
            }
            

            // Values below 100 are passed on unchanged as progress.
            CombineOver(pos);
        }

        /// <summary>
        /// 检查视频帧头信息
        /// </summary>
        /// <returns>是否有帧头信息</returns>
        private bool CheckVideoHksFrameInfoPrev(SynthesisVideo syVideo)
        {
            // flag ends true only when every file yields more than 100 frame heads in its first
            // seven 1,024,000-byte chunks and CalcFrameInfo accepts them; the first file that
            // fails ends the scan, and false is returned.
            bool flag = false;
            var files = syVideo.FileName;

            // When CheckFileFormat rejects the list, false is returned before any file is opened.
            if (!CheckFileFormat(files))
            {
                return flag;
            }

            var buffer = new byte[1024000];  // 设置1M数据缓冲，每次验证分界点
            // Any missing file fails the check, which sends SetCombinInfo to its header-based
            // fallback.
            if (files.Any(x => !File.Exists(x)))
                return false;
            // hasFrameHead is not reset per file, but flag is, so each file still needs its own
            // 101 heads.
            bool hasFrameHead = false;
            foreach (var item in files)
            {
                // Fresh lists for each file: each file gets its own entry of flags and increments
                // in syVideo, appended in file order.
                var tempWidths = new List<ushort>();
                var tempHeights = new List<ushort>();
                var tempFrameNums = new List<uint>();
                var tempTimeStamps = new List<uint>();
                var tempFrameLens = new List<uint>();
                var fs = new FileStream(item, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // Ceiling division: a 2,500,000-byte file needs 3 chunks, and the last one holds
                // 452,000 bytes.
                var totalParts = fs.Length % buffer.Length == 0 ? (int)(fs.Length / buffer.Length) : (int)(fs.Length / buffer.Length) + 1;
                for (int i = 0; i < totalParts; i++)
                {
                    flag = false;
                    // Only chunks 0 to 6 are scanned, at most 7,168,000 bytes per file; a file
                    // whose 101st head lies beyond that fails the check.
                    if (i > 6)
                    {
                        flag = false;
                        break;
                    }

                    // The long cast keeps the offset from overflowing int on large files.
                    var seekPos = (long)i * buffer.Length;
                    var eachCount = buffer.Length;
                    if (seekPos + eachCount > fs.Length)
                        eachCount = (int)(fs.Length - seekPos);
                    fs.Seek(seekPos, SeekOrigin.Begin);
                    fs.Read(buffer, 0, eachCount);
                    unsafe
                    {
                        fixed (byte* p = buffer)
                        {
                            byte* hP = p;
                            // Every byte offset is tried as the start of a frame head, stopping 68
                            // bytes short of the end of the data read; chunks here do not overlap.
                            for (int j = 0; j < eachCount - 68; j++)
                            {
                                var fHead = (SynthesisVideo.HIKFrameHead*)hP;
                                // Only the tag field identifies a head here, so any offset whose
                                // tag reads 1 is counted, and its width, height, frame number,
                                // time stamp and length are collected.
                                if (fHead->tag == 1)
                                {
                                    tempWidths.Add(fHead->width);
                                    tempHeights.Add(fHead->height);
                                    tempFrameNums.Add(fHead->frameNumber);
                                    tempTimeStamps.Add(fHead->timeStamp);
                                    tempFrameLens.Add(fHead->dataLenght);
                                    hasFrameHead = true;
                                    if (tempWidths.Count > 100)     // 如果已经找到第100帧帧头了，不验证后面的帧头
                                    {
                                        // Reaching 101 heads ends both the inner scan and the
                                        // chunk loop for this file.
                                        flag = true;
                                        break;
                                    }
                                }
                                hP++;
                            }
                        }
                    }

                    if (flag)
                        break;
                    buffer.Initialize();
                }

                fs.Flush();
                fs.Close();
                // Only a file that reached 101 heads is analysed; otherwise flag is false and the
                // loop ends below.
                if (flag && hasFrameHead)
                {
                    ushort frameWidthFlag = 0;
                    ushort frameHeightFlag = 0;
                    var addFrameNumOdd = 1;
                    var addFrameNumEven = 1;
                    var addTimeStampOdd = 2;
                    var addTimeStampEven = 3;

                    // On success the six values are appended, one entry per file, to lists that
                    // CombinFilesHK and GetFrameNumTimeStamp read by file index.
                    if (CalcFrameInfo(tempWidths, tempHeights, tempFrameNums, tempTimeStamps, tempFrameLens, out frameWidthFlag,
                        out frameHeightFlag, out addFrameNumOdd, out addFrameNumEven, out addTimeStampOdd, out addTimeStampEven))
                    {
                        syVideo._frameWidthFlag.Add(frameWidthFlag);
                        syVideo._frameHeightFlag.Add(frameHeightFlag);
                        syVideo._addFrameNumOdd.Add(addFrameNumOdd);
                        syVideo._addFrameNumEven.Add(addFrameNumEven);
                        syVideo._addTimeStampOdd.Add(addTimeStampOdd);
                        syVideo._addTimeStampEven.Add(addTimeStampEven);
                    }
                    else
                    {
                        flag = false;
                        break;
                    }

                    ////if over
                }

                // A failing file stops the check at once; earlier files keep their entries in
                // syVideo's lists.
                if (!flag)
                {
                    break;
                }
            }

            ////foreach over

            return flag;
        }

        /// <summary>
        /// 扫描出关键帧的帧长Flag，然后计算全局frameNumber和timeStamp增量
        /// 该增量与最多的帧长关键帧最后一个一致，与大于最多的那一类帧长至少有一样
        /// </summary>
        /// <param name="tempW">各帧宽度list</param>
        /// <param name="tempH">各帧高度list</param>
        /// <param name="tempFrameNum">各关键帧帧号list</param>
        /// <param name="tempTimeStamp">各关键帧时间戳list</param>
        /// <param name="tempFrameLens">各关键帧帧长list</param>
        /// <param name="frameWidthFlag">帧长最多的宽度加选帧标示符</param>
        /// <param name="frameHeightFlag">帧长最多的高度加选帧标示符</param>
        /// <param name="addFrameNumOdd">奇数帧增量</param>
        /// <param name="addFrameNumEven">偶数帧增量</param>
        /// <param name="addTimeStampOdd">奇数时间戳增量</param>
        /// <param name="addTimeStampEven">偶数时间戳增量</param>
        private bool CalcFrameInfo(List<ushort> tempW, List<ushort> tempH, List<uint> tempFrameNum, List<uint> tempTimeStamp, List<uint> tempFrameLens,
            out ushort frameWidthFlag, out ushort frameHeightFlag, out int addFrameNumOdd, out int addFrameNumEven, out int addTimeStampOdd, out int addTimeStampEven)
        {
            // Defaults are set first so every exit leaves usable increments: one frame number per
            // head, and time stamp steps of 2 and 3.
            frameWidthFlag = 0;
            frameHeightFlag = 0;
            addFrameNumOdd = 1;
            addFrameNumEven = 1;
            addTimeStampOdd = 2;
            addTimeStampEven = 3;

            // Maps the index of the first head in each width and height group to the number of
            // heads in that group.
            var dicShouldContinue = new Dictionary<int, int>();
            var isSucceed = false;
            // Lists of unequal length return false with the defaults.
            if (tempW.Count == tempH.Count)
            {
                #region 计算每种关键帧的个数
                for (var i = 0; i < tempW.Count; i++)
                {
                    var shouldAdd = true;

                    if (tempFrameLens[i] != 80)     // 流畅帧忽略掉帧头的高度信息
                    {
                        // Linear search over the groups seen so far: a head joins the first group
                        // whose first head has the same width and height, or else opens a new
                        // group keyed by its own index; heads with length 80 join no group.
                        foreach (var item in dicShouldContinue)
                        {
                            var order = item.Key;
                            if (order < tempW.Count
                                && tempW[order] == tempW[i]
                                && tempH[order] == tempH[i])
                            {
                                dicShouldContinue[order] += 1;
                                shouldAdd = false;
                                break;
                            }
                        }

                        if (shouldAdd)
                        {
                            dicShouldContinue.Add(i, 1);
                        }
                    }
                }

                // Picks the largest group; on a tie, whichever comes first in the dictionary's
                // enumeration is kept, because only a strictly larger count replaces it.
                var maxFrameLen = 0;
                var shouldRemember = 0;
                foreach (var item in dicShouldContinue)
                {
                    if (item.Value > maxFrameLen)
                    {
                        maxFrameLen = item.Value;
                        shouldRemember = item.Key;
                    }
                }

                // Fewer than 11 heads in the largest group is reported as failure.
                if (maxFrameLen > 10)
                {
                    isSucceed = true;
                    // The chosen width and height become the flags CombinFilesHK uses to recognise
                    // the heads it rewrites.
                    frameWidthFlag = tempW[shouldRemember];
                    frameHeightFlag = tempH[shouldRemember];
                }
                else
                {
                    isSucceed = false;
                }
                #endregion

                #region 计算FrameNumber和TimeStamp增量
                if (isSucceed && tempFrameNum.Count == tempTimeStamp.Count)
                {
                    var otherFramesCount = 0;
                    foreach (var item in dicShouldContinue)
                    {
                        if (item.Value < maxFrameLen)
                        {
                            otherFramesCount += item.Value;
                        }
                    }

                    uint maxFrameNum = 0, lastFrameNum = 0;
                    uint maxTimeStamp = 0, lastTimeStamp = 0;
                    var shouldBreak = false;

                    // 取出最后一个比较数据
                    for (int i = tempW.Count - 1; i >= 0; i--)
                    {
                        // Scanning back from the end finds the last head of the chosen group that
                        // is not of length 80.
                        if (tempFrameLens[i] != 80 && tempW[i] == frameWidthFlag && tempH[i] == frameHeightFlag)
                        {
                            lastFrameNum = (uint)tempFrameNum[i];
                            lastTimeStamp = (uint)tempTimeStamp[i];
                            shouldBreak = true;
                            break;
                        }
                    }

                    // 再取出第一个比较数据
                    if (shouldBreak)
                    {
                        shouldBreak = false;
                        for (int i = 0; i < tempW.Count; i++)
                        {
                            // Scanning forward with the same test finds the first such head.
                            if (tempFrameLens[i] != 80 && tempW[i] == frameWidthFlag && tempH[i] == frameHeightFlag)
                            {
                                maxFrameNum = (uint)tempFrameNum[i];
                                maxTimeStamp = (uint)tempTimeStamp[i];
                                shouldBreak = true;
                                break;
                            }
                        }
                    }

                    if (shouldBreak)
                    {
                        // The spread between the first and last head is divided over maxFrameLen -
                        // 1 gaps. With 21 heads numbered 100 and 140, both frame increments are 40
                        // / 20 = 2. Time stamps of 1000 and 1810 give 810 / 20 = 40.5, so 40 for
                        // the odd step and 41 for the even step.
                        addFrameNumOdd = (int)Math.Floor(System.Convert.ToSingle(lastFrameNum - maxFrameNum) / (maxFrameLen - 1));
                        addFrameNumEven = (int)Math.Ceiling((float)(lastFrameNum - maxFrameNum) / (maxFrameLen - 1));

                        addTimeStampOdd = (int)Math.Floor((float)(lastTimeStamp - maxTimeStamp) / (maxFrameLen - 1));
                        addTimeStampEven = (int)Math.Ceiling((float)(lastTimeStamp - maxTimeStamp) / (maxFrameLen - 1));

                        // Frame number increments below 1 fall back to 1 and 1, so the numbers
                        // keep rising.
                        if (addFrameNumOdd < 1 || addFrameNumEven < 1)
                        {
                            addFrameNumOdd = 1;
                            addFrameNumEven = 1;
                        }

                        // Time stamp increments below 2 or 3 both fall back to 2 and 3 together.
                        if (addTimeStampOdd < 2 || addTimeStampEven < 3)
                        {
                            addTimeStampOdd = 2;
                            addTimeStampEven = 3;
                        }
                    }

                    // Success now also requires both end heads to have been found.
                    isSucceed = shouldBreak;
                }
                else
                {
                    isSucceed = false;
                }

                #endregion
                
            }  // if (tempW.Count == tempH.Count)

            return isSucceed;
        }

        /// <summary>
        /// 合并海康视频文件
        /// </summary>
        /// <param name="obj">参数</param>
        private void CombinFilesHK(object obj)
        {
            // Writes the files into one output stream in order. The first file is copied
            // unchanged, and each later file has its frame heads renumbered to continue from the
            // one before. After every file except the last, 160 copies of
            // SynthesisVideo.AppendData are written.
            var syVideo = (SynthesisVideo)obj;
            var files = syVideo.FileName;
            FileStream NFS = null;

            try
            {
                // FileMode.Create truncates an existing output.
                NFS = new FileStream(syVideo.OutFile, FileMode.Create);
            }
            catch (Exception ex)
            {
                // If the output cannot be opened, the routine waits up to one second on _thread,
                // clears it and returns without reporting progress.
                SoftLogger.Logger.Info(ex.Message);
                if (_thread != null)
                {
                    _thread.Join(1000);
                    _thread = null;
                }
                return;
            }

            var bw = new BinaryWriter(NFS);
            var buffer = new byte[1024000];  // 设置1M数据缓冲，每次写入1M数据，防止内存占用过高
            // lastFrameNum and lastTimeStamp carry the numbering from the end of one file into the
            // next; they are seeded from the last matching head of the first file.
            uint lastFrameNum = 0;
            uint lastTimeStamp = 0;

            for (int j = 0; j < files.Count; j++)
            {
                var fs = new FileStream(files[j], FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                var sw = new Stopwatch();
                sw.Start();
                // Reset per file: only the first matching head of each later file sets fromIndex,
                // so the bytes before it are left out of the output.
                var firstSearch = true;
                if (j == 0)
                {
                    var flag = false;
                    var tempBuffer = new byte[1024000];  // 设置1M数据缓冲，每次验证分界点
                    var totalParts = fs.Length % tempBuffer.Length == 0 ? (int)(fs.Length / tempBuffer.Length) : (int)(fs.Length / tempBuffer.Length) + 1;
                    for (int i = 0; i < totalParts; i++)
                    {
                        // 因为读取的是文件最后的数据，读取之后数据在缓冲区是倒序的，所以要倒过来遍历
                        var seekPos = i == 0 ? fs.Length - (i + 1) * tempBuffer.Length : fs.Length - (i + 1) * tempBuffer.Length +
                                                                                         68;
                        // Chunks are read from the end backwards; after the first one, each start
                        // is moved 68 bytes later, so consecutive full chunks overlap by 68 bytes.
                        var eachCount = buffer.Length;
                        // When the start falls before the file, the read begins at 0 and shrinks:
                        // a 1,500,000-byte file is read as 1,024,000 bytes from offset 476,000,
                        // then 476,000 bytes from offset 0.
                        if (seekPos < 0)
                        {
                            eachCount = (int)(fs.Length - i * tempBuffer.Length);
                            seekPos = 0;
                        }
                        fs.Seek(seekPos, SeekOrigin.Begin);
                        fs.Read(tempBuffer, 0, eachCount);
                        unsafe
                        {
                            fixed (byte* p = tempBuffer)
                            {
                                // The scan walks back from 68 bytes before the end of the data
                                // read, so the first match is the last head in the chunk with the
                                // first file's width and height flags.
                                var hP = p + eachCount - 68;
                                for (int k = 0; k < eachCount - 68; k++)
                                {
                                    var fHead = (SynthesisVideo.HIKFrameHead*)hP;
                                    if (fHead->tag == 1 && fHead->width == syVideo._frameWidthFlag[j] && fHead->height == syVideo._frameHeightFlag[j])
                                    {
                                        // These values are where the numbering of the following
                                        // file resumes.
                                        lastFrameNum = fHead->frameNumber;
                                        lastTimeStamp = fHead->timeStamp;
                                        flag = true;
                                        break;
                                    }
                                    hP--;
                                }
                            }

                            ////unsafe over
                        }

                        if (flag)
                            break;
                        tempBuffer.Initialize();

                        ////for i over
                    }
                    ////if flag over

                    if (flag)
                    {
                        // 每次写入buffer.Length大小的数据
                        var totalParts2 = fs.Length % buffer.Length == 0 ? (int)(fs.Length / buffer.Length) : (int)(fs.Length / buffer.Length) + 1;
                        // When a head is found, the whole first file is copied byte for byte in
                        // 1,024,000-byte chunks, with its heads untouched.
                        for (int i = 0; i < totalParts2; i++)
                        {
                            var seekPos = (long)i * buffer.Length;
                            var eachCount = buffer.Length;
                            if (seekPos + eachCount > fs.Length)
                                eachCount = (int)(fs.Length - seekPos);
                            fs.Seek(seekPos, SeekOrigin.Begin);
                            fs.Read(buffer, 0, eachCount);
                            bw.Write(buffer, 0, eachCount);
                            buffer.Initialize();

                            if (_isCancel)
                                break;
                        }
                        ////for i over
                    }
                    else
                    {
                        // No matching head in the first file: the partial output is closed and
                        // deleted, and the routine ends without a progress report.
                        fs.Flush();
                        fs.Close();

                        NFS.Flush();
                        NFS.Close();

                        bw.Close();
                        try
                        {
                            if (File.Exists(syVideo.OutFile))
                                File.Delete(syVideo.OutFile);
                        }
                        catch (Exception ex)
                        {
                            SoftLogger.Logger.Info(ex.Message);
                        }

                        return;
                    }

                    // A cancel during the copy skips the padding records and leaves the file loop.
                    if (_isCancel)
                        break;


                    ////if flag else over

                    ////if j==0 over
                    //// 因为第一个视频只取到最后一个关键帧帧头，在其后加上所求单位增加量
                    if (j >= 0 && j < files.Count)
                    {
                        unsafe
                        {
                            // AppendData is patched in place through a pointer with the last frame
                            // number, the time stamp and this file's width and height flags, then
                            // written 160 times. It is reached through the type, so every join
                            // shares the same array.
                            fixed (byte* p = SynthesisVideo.AppendData)
                            {
                                var fHead = (SynthesisVideo.HIKFrameHead*)p;
                                fHead->frameNumber = lastFrameNum;
                                fHead->timeStamp = lastTimeStamp;
                                fHead->width = syVideo._frameWidthFlag[j];
                                fHead->height = syVideo._frameHeightFlag[j];
                            }
                        }

                        for (int i = 0; i < 160; i++)
                        {
                            if (_isCancel)
                                break;
                            bw.Write(SynthesisVideo.AppendData, 0, SynthesisVideo.AppendData.Length);
                        }
                        ////for over
                    }
                    //// if (j >= 0 && j < files.Count) over
                }
                else
                {
                    var addFrameNumOdd = 1;
                    var addFrameNumEven = 1;
                    var addTimeStampOdd = 2;
                    var addTimeStampEven = 3;

                    // The return value is not checked: when no entry exists for index j, the
                    // defaults 1, 1, 2 and 3 are used.
                    GetFrameNumTimeStamp(j, out addFrameNumOdd, out addFrameNumEven, out addTimeStampOdd, out addTimeStampEven, syVideo);

                    // Holds the last 24 bytes of each chunk; they are held back from that chunk's
                    // write and placed in front of the next chunk, so the next scan sees them
                    // again.
                    var appandData = new byte[68];
                    var appandDataCount = 0;

                    var totalParts2 = fs.Length % buffer.Length == 0 ? (int)(fs.Length / buffer.Length) : (int)(fs.Length / buffer.Length) + 1;
                    for (int i = 0; i < totalParts2; i++)
                    {
                        var seekPos = (long)i * buffer.Length;
                        var eachCount = buffer.Length;
                        if (seekPos + eachCount > fs.Length)
                            eachCount = (int)(fs.Length - seekPos);
                        fs.Seek(seekPos, SeekOrigin.Begin);
                        fs.Read(buffer, 0, eachCount);
                        // buffer2 is the carried bytes followed by this chunk: with a 24-byte
                        // carry and a full read, it is 1,024,024 bytes long.
                        var buffer2 = new byte[eachCount + appandDataCount];
                        if (i > 0 && appandDataCount > 0 && appandDataCount <= appandData.Length)
                        {
                            Array.Copy(appandData, 0, buffer2, 0, appandDataCount);
                            Array.Copy(buffer, 0, buffer2, appandDataCount, eachCount);
                        }
                        else
                        {
                            Array.Copy(buffer, 0, buffer2, 0, eachCount);
                        }

                        var fromIndex = 0;
                        // 如果缓冲区太小则不修改帧头
                        unsafe
                        {
                            fixed (byte* p = buffer2)
                            {
                                var hP = p;
                                // k moves one byte at a time while searching, jumps past each
                                // head, and also jumps past the payload when another matching head
                                // follows it.
                                for (int k = 0; k < eachCount + appandDataCount - 24;)
                                {
                                    var fHead = (SynthesisVideo.HIKFrameHead*)hP;
                                    // Only heads whose tag is 1 and whose width and height equal
                                    // this file's flags are rewritten.
                                    if (fHead->tag == 1 && (fHead->width == syVideo._frameWidthFlag[j] && fHead->height == syVideo._frameHeightFlag[j]))
                                    {
                                        if (firstSearch)
                                        {
                                            fromIndex = k;
                                            firstSearch = false;
                                        }
                                        var frameLen = (int)fHead->dataLenght;
                                        // A head with length 80 gets the current numbering without
                                        // advancing it, and 280 is used as its length for the skip
                                        // below.
                                        if (fHead->dataLenght == 80)
                                        {
                                            frameLen = 280;
                                            fHead->frameNumber = lastFrameNum;
                                            fHead->timeStamp = lastTimeStamp;
                                        }
                                        else
                                        {
                                            // Byte 4 of the head picks the increment: an even
                                            // value selects the Odd values and an odd value the
                                            // Even ones. With steps of 2 and 3 and a time stamp of
                                            // 1000, heads whose byte 4 is 4 and then 5 get 1002
                                            // and then 1005.
                                            var addFrameNum = hP[4] % 2 == 0 ? addFrameNumOdd : addFrameNumEven;
                                            fHead->frameNumber = (uint)(lastFrameNum + addFrameNum);
                                            var addTimeStamp = hP[4] % 2 == 0 ? addTimeStampOdd : addTimeStampEven;
                                            fHead->timeStamp = (uint)(lastTimeStamp + addTimeStamp);
                                            // The rewritten values become the base for the next
                                            // head, across chunks and into the next file.
                                            lastFrameNum = fHead->frameNumber;
                                            lastTimeStamp = fHead->timeStamp;
                                        }

                                        // Skips the 68 bytes taken as the head.
                                        k = k + 68;
                                        hP += 68;
                                        var remain = eachCount + appandDataCount - k;
                                        // remain counts the bytes of buffer2 after the head; the
                                        // payload length must leave room for a whole further head
                                        // before the jump is tried.
                                        if (frameLen >= 0 && frameLen < remain - 24 && frameLen <= remain - sizeof(SynthesisVideo.HIKFrameHead))  // 验证帧头之后如果还有帧头，并且帧头是需要的帧头
                                        {
                                            var nextFrameHeadPtr = (SynthesisVideo.HIKFrameHead*)(hP + frameLen);
                                            if (nextFrameHeadPtr->tag == 1 && (nextFrameHeadPtr->width == syVideo._frameWidthFlag[j] && nextFrameHeadPtr->height == syVideo._frameHeightFlag[j]))
                                            {
                                                k = k + frameLen;
                                                hP += frameLen;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        k++;
                                        hP++;
                                    }
                                }
                            }
                        }


                        // tempCount keeps the size of the carry placed in front of this chunk,
                        // which the write length needs after appandDataCount changes.
                        var tempCount = appandDataCount;

                        if (i == totalParts2 - 1)    //最后一个块不必考察缓存数据了
                        {
                            appandDataCount = 0;
                        }
                        else
                        {
                            ////求覆盖数据缓存
                            appandDataCount = 24;
                            // The last 24 bytes of buffer2 are kept for the next chunk.
                            Array.Copy(buffer2, eachCount + tempCount - appandDataCount, appandData, 0, appandDataCount);
                        }

                        // Writes buffer2 minus the bytes before the file's first matching head and
                        // minus the new carry: a full chunk with an earlier carry, fromIndex 0 and
                        // a new carry writes 1,024,024 - 24 = 1,024,000 bytes.
                        bw.Write(buffer2, fromIndex, eachCount + tempCount - fromIndex - appandDataCount);

                        buffer2.Initialize();

                        if (_isCancel)
                            break;
                    }
                    ////for i over

                    if (j >= 0 && j < files.Count - 1)
                    {
                        unsafe
                        {
                            // After every file except the last, the padding records are written
                            // again with the numbering reached at the end of that file.
                            fixed (byte* p = SynthesisVideo.AppendData)
                            {
                                var fHead = (SynthesisVideo.HIKFrameHead*)p;
                                fHead->frameNumber = lastFrameNum;
                                fHead->timeStamp = lastTimeStamp;
                                fHead->width = syVideo._frameWidthFlag[j];
                                fHead->height = syVideo._frameHeightFlag[j];
                            }
                        }

                        for (int i = 0; i < 160; i++)
                        {
                            if (_isCancel)
                                break;
                            bw.Write(SynthesisVideo.AppendData, 0, SynthesisVideo.AppendData.Length);
                        }
                        ////for over
                    }

                    sw.Stop();
                }

                ////if j==0 else over

                fs.Flush();
                fs.Close();

                // A cancel ends the file loop after the current file is closed.
                if (_isCancel)
                    break;

                ////for j over
            }

            NFS.Flush();
            NFS.Close();

            bw.Close();

            // On cancel the partial output is deleted and _isCancel is cleared so the instance can
            // start another join; otherwise 100 is the only progress this routine reports.
            if (_isCancel)
            {
                try
                {
                    if (File.Exists(syVideo.OutFile))
                        File.Delete(syVideo.OutFile);
                }
                catch (Exception ex)
                {
                    SoftLogger.Logger.Info(ex.Message);
                }

                _isCancel = false;
            }
            else
            {
                CombineOver(100);
            }
        }

        /// <summary>
        /// 获得合并海康视频时累加帧号信息
        /// </summary>
        /// <param name="videoIndex">第几段视频</param>
        /// <param name="addFrameNumOdd">累加帧号奇数个</param>
        /// <param name="addFrameNumEven">累加帧号偶数个</param>
        /// <param name="addTimeStampOdd">累加时间戳奇数个</param>
        /// <param name="addTimeStampEven">累加时间戳偶数个</param>
        /// <returns>是否成功</returns>
        private bool GetFrameNumTimeStamp(int videoIndex, out int addFrameNumOdd, out int addFrameNumEven, out int addTimeStampOdd, out int addTimeStampEven, SynthesisVideo SynthesisVideo)
        {
            // Defaults are assigned first, so on a false return the caller still gets 1, 1, 2 and
            // 3.
            addFrameNumOdd = 1;
            addFrameNumEven = 1;
            addTimeStampOdd = 2;
            addTimeStampEven = 3;

            if (SynthesisVideo._addFrameNumOdd != null && SynthesisVideo._addTimeStampEven != null && SynthesisVideo._addTimeStampOdd != null &&
                SynthesisVideo._addTimeStampEven != null)
            {
                // An index past the end of any of the four lists returns false.
                if (SynthesisVideo._addFrameNumOdd.Count > videoIndex && SynthesisVideo._addFrameNumEven.Count > videoIndex &&
                    SynthesisVideo._addTimeStampOdd.Count > videoIndex && SynthesisVideo._addTimeStampEven.Count > videoIndex)
                {
                    // A stored value of 0 or less is replaced by the default for that slot.
                    addFrameNumOdd = SynthesisVideo._addFrameNumOdd[videoIndex] > 0 ? SynthesisVideo._addFrameNumOdd[videoIndex] : addFrameNumOdd;
                    addFrameNumEven = SynthesisVideo._addFrameNumEven[videoIndex] > 0 ? SynthesisVideo._addFrameNumEven[videoIndex] : addFrameNumEven;
                    addTimeStampOdd = SynthesisVideo._addTimeStampOdd[videoIndex] > 0 ? SynthesisVideo._addTimeStampOdd[videoIndex] : addTimeStampOdd;
                    addTimeStampEven = SynthesisVideo._addTimeStampEven[videoIndex] > 0 ? SynthesisVideo._addTimeStampEven[videoIndex] : addTimeStampEven;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 合并文件
        /// </summary>
        /// <param name="obj">参数</param>
        private void CombinFiles(object obj)
        {
            // Copies each file's bytes into the output in order, in 102,400-byte chunks,
            // optionally putting a join header built by VELVIRELJoin in front of the first file.
            var syVideo = (SynthesisVideo)obj;
            var files = syVideo.FileName;
            FileStream NFS = null;
            try
            {
                NFS = new FileStream(syVideo.OutFile, FileMode.Create);
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Info(ex.Message);
                if (_thread != null)
                {
                    _thread.Join(1000);
                    _thread = null;
                }
                return;
            }
            // Both header tests read the first file's opening 500 bytes, and a missing file makes
            // both false. They cannot both be true, since a header cannot start with both MKHJ and
            // FIMK.
            var canAdd1 = CheckIsAddDefHead(files[0]);
            var canAdd2 = UpdateIsAddDefHead(files[0]);
            var bw = new BinaryWriter(NFS);
            var buffer = new byte[1024 * 100];
            for (int j = 0; j < files.Count; j++)
            {
                var fs = new FileStream(files[j], FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // Ceiling division: a 256,000-byte file takes 3 chunks, and the last one holds
                // 51,200 bytes.
                var totalParts = fs.Length % buffer.Length == 0 ? (int)(fs.Length / buffer.Length) : (int)(fs.Length / buffer.Length) + 1;
                for (int i = 0; i < totalParts; i++)
                {
                    var seekPos = (long)i * buffer.Length;
                    var eachCount = buffer.Length;
                    if (seekPos + eachCount > fs.Length)
                        eachCount = (int)(fs.Length - seekPos);

                    var fromIndex = 0;
                    // The header is considered only once, before the first chunk of the first
                    // file.
                    if (j == 0 && i == 0 && (canAdd1 || canAdd2))
                    {
                        // Resolution is parsed back from the "width*height" form; fewer than two
                        // parts gives 0 by 0, and a non-numeric part makes Convert.ToInt32 throw
                        // FormatException.
                        var size = syVideo.Resolution.Split(new[] { '*' });
                        var width = size.Length >= 2 ? System.Convert.ToInt32(size[0]) : 0;
                        var height = size.Length >= 2 ? System.Convert.ToInt32(size[1]) : 0;
                        var headbytes = VELVIRELJoin.BuildVELVIRELJoinHead((uint)syVideo.VideoTime, width, height);
                        // A file starting with MKHJ gets the header in front and is copied whole.
                        if (canAdd1 && !canAdd2)
                        {
                            fromIndex = 0;
                            bw.Write(headbytes, 0, headbytes.Length);
                        }

                        // A file starting with FIMK and containing MKHJ gets the header, and the
                        // same number of its leading bytes are left out, so the header takes their
                        // place.
                        if (!canAdd1 && canAdd2)
                        {
                            fromIndex = headbytes.Length;
                            bw.Write(headbytes, 0, headbytes.Length);
                        }
                    }
                    fs.Seek(seekPos, SeekOrigin.Begin);
                    fs.Read(buffer, 0, eachCount);
                    // fromIndex is non-zero only for the first chunk of the first file.
                    bw.Write(buffer, fromIndex, eachCount - fromIndex);
                    buffer.Initialize();
                    // Each file gets an equal share of 100 in integer steps. With 3 files the
                    // share is 33, so chunk i=1 of 4 in file j=1 reports 2 * 33 / 4 + 33 = 49. The
                    // final 100 is sent after the loop.
                    CombineOver(((i + 1) * (100 / syVideo.FileName.Count) / totalParts) + (100 / syVideo.FileName.Count * j));
                    if (_isCancel)
                        break;
                }

                fs.Flush();
                fs.Close();
                if (_isCancel)
                    break;
            }

            NFS.Flush();
            NFS.Close();

            bw.Close();

            // Cancel deletes the partial output and clears _isCancel; otherwise a final 100 is
            // reported.
            if (_isCancel)
            {
                try
                {
                    if (File.Exists(syVideo.OutFile))
                        File.Delete(syVideo.OutFile);
                }
                catch (Exception ex)
                {
                    SoftLogger.Logger.Info(ex.Message);
                }

                _isCancel = false;
            }
            else
            {
                CombineOver(100);
            }
        }

        /// <summary>
        /// True when the file exists and its first 500 bytes, as uppercase ASCII, start with MKHJ.
        /// </summary>
        private bool CheckIsAddDefHead(string fileName)
        {
            bool IsAdd = false;
            if (!File.Exists(fileName))
            {
                return false;
            }

            string header = GetVideoHeader(fileName);
            if (header.StartsWith("MKHJ"))
            {
                IsAdd = true;
            }
            return IsAdd;
        }

        /// <summary>
        /// True when the uppercase opening starts with FIMK and contains MKHJ anywhere in the first
        /// 500 bytes.
        /// </summary>
        private bool UpdateIsAddDefHead(string fileName)
        {
            bool IsAdd = false;
            if (!File.Exists(fileName))
            {
                return false;
            }

            string header = GetVideoHeader(fileName);
            if (header.StartsWith("FIMK") && header.Contains("MKHJ"))
            {
                IsAdd = true;
            }
            return IsAdd;
        }

        /// <summary>
        /// Returns up to the first 500 bytes as uppercase ASCII; in a shorter file the rest of the
        /// buffer stays zero and decodes as NUL characters. A missing file gives an empty string,
        /// and so does a read failure, after it is logged.
        /// </summary>
        private string GetVideoHeader(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return "";
            }

            FileStream fs = null;
            var buffer = new byte[500];
            string header = "";
            try
            {
                // FileShare.Read lets other readers open the file, but not writers, while the
                // header is read.
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                fs.Read(buffer, 0, buffer.Length);
                header = Encoding.ASCII.GetString(buffer).ToUpper();
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Info(ex.Message);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
            }
            return header;
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void IninData(string[] names, string outFilePath, JoinTypeEnum jointype = JoinTypeEnum.Tolerate, bool isdelSource = false)
        {
            // Stores the arguments for Combine, which reads them on the worker thread.
            _names = names;
            _outFileName = outFilePath;
            _jointype = jointype;
            _isDeleteResouceFile = isdelSource;
        }

        private void Combine()
        {
            // Imports details from disk, builds the merged info and transcodes, all on the worker
            // thread.
            var vf = ImportFiles(_names);
            var syVideo = GetVideoInfo(vf, _outFileName, _jointype);
            SetCombinInfoEx(syVideo);
        }

        /// <summary>
        /// 合并
        /// </summary>
        private void Combine(object obj)
        {
            // obj is the namelist from the encoder overload; any argument that is not such a list
            // gives null, and the positions are left as imported.
            var list = obj as List<VideoFile>;
            var vf = ImportFiles(_names);
            // A new encoder list is built only when encoders were supplied, so it ends with one
            // entry per imported file, in the same order.
            var encoders = _frameEncoders == null ? null : new List<FrameEncoder>();
            for (int i = 0, j = 0; i < vf.Count; i++)
            {
                if (list != null)
                {
                    // ImportFiles drops pictures and unreadable files, so the item (and frame
                    // encoder) of vf[i] is the next one in list that names its file.
                    while (new FileInfo(list[j].FullName).FullName != vf[i].FullName) j++;
                    if (encoders != null) encoders.Add(_frameEncoders[j]);
                    var item = list[j++];
                    if (item != null)
                    {
                        // Start and end positions come from the caller's item, since ImportFiles
                        // creates new VideoFile objects without setting them.
                        vf[i].StartPosition = item.StartPosition;
                        vf[i].EndPosition = item.EndPosition;
                    }
                }
            }
            // Replaced so ToAviCombinFiles passes encoders aligned with syVideo.VideoFileList.
            _frameEncoders = encoders;
            var syVideo = GetVideoInfo(vf, _outFileName, _jointype);
            SetCombinInfoEx(syVideo);
        }
    }
}
