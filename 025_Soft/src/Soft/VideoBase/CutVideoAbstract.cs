/*
 * Base class for the video cutters. Create picks a subclass from the file type reported by
 * FileDecodeSDK and returns null for unknown and MP4 files. SetCutParam copies the caller's
 * parameters into protected fields, and the subclass Start reads them to do the cut. Start raises
 * CutVideoProgressEvent and CutVideoOverEvent. Create and SetCutParam both pass the path through
 * FileNameStrategy, which may swap in another existing file. Abort sets _killProcess, which the
 * copy loops check before each block.
 */
using DahuaCut;
using Jvs801Cut;
using JvsCut;
using PlainFileCut;
using Soft.Logging;
using Soft.SDK;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using VideoCutting;

namespace Soft.VideoBase
{
    public abstract class CutVideoAbstract
    {
        /// <summary>
        /// Parameter bag for SetCutParam; subclasses multiply the percent fields by the file
        /// length, so they are fractions.
        /// </summary>
        public class CutVideoParam
        {
            public string FileName;

            public string SaveFileName;

            public VideoTypeSDK VideoType;

            public int StartFrame;

            public int EndFrame;

            public float StartPercent;

            public float EndPercent;

            public int DecoderPort;
        }

        /// <summary>
        /// Receives _result, which is false only when a cut threw.
        /// </summary>
        public delegate void CutVideoOverEventHandler(bool result);

        /// <summary>
        /// Receives an integer percent.
        /// </summary>
        public delegate void CutVideoProgressEventHandler(int progress);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCutVideoOverEvent(CutVideoAbstract.CutVideoOverEventHandler cutVideoOverEvent)
        {
            this.CutVideoOverEvent = cutVideoOverEvent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCutVideoProgressEvent(CutVideoAbstract.CutVideoProgressEventHandler cutVideoProgressEvent)
        {
            this.CutVideoProgressEvent = cutVideoProgressEvent;
        }

        /// <summary>
        /// Builds a candidate path from a string-table format and returns it only if that file
        /// exists. Otherwise it returns the given path; any exception is logged and the given path
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string FileNameStrategy(string fileName)
        {
            try
            {
                string directoryName = Path.GetDirectoryName(fileName);
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
                string extension = Path.GetExtension(fileName);
                // The format is filled with the directory, base name and extension, in that order.
                string text = string.Format(StringTable2.StringTable2.GetString(412450), directoryName, fileNameWithoutExtension, extension);
                if (File.Exists(text))
                {
                    return text;
                }
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Error(ex.Message);
            }

            return fileName;
        }

        /// <summary>
        /// Must precede Start, which reads these fields. The file name goes through
        /// FileNameStrategy here as in Create.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCutParam(CutVideoAbstract.CutVideoParam param)
        {
            this._fileName = CutVideoAbstract.FileNameStrategy(param.FileName);
            this._startFrame = param.StartFrame;
            this._endFrame = param.EndFrame;
            this._saveFileName = param.SaveFileName;
            this._startPercent = param.StartPercent;
            this._endPercent = param.EndPercent;
            this._decoderPort = param.DecoderPort;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CutVideoAbstract Create(string videoPath)
        {
            // Resolves the path first so type detection sees the same file SetCutParam will later
            // resolve.
            videoPath = CutVideoAbstract.FileNameStrategy(videoPath);
            CutVideoAbstract result = null;
            // Unknown and MP4 types return null, so callers must check. Any type not listed falls
            // through to PlainFileCutVideo.
            VideoTypeSDK videoTypeSDK = FileDecodeSDK.FDC_GetVideoType(videoPath);
            if (videoTypeSDK == VideoTypeSDK.VIDEO_TYPE_UNKOWN)
            {
                result = null;
            }
            else if (videoTypeSDK == VideoTypeSDK.VIDEO_TYPE_HIK_JY)
            {
                result = new VIDSpeedCutVideo();
            }
            else if (videoTypeSDK == VideoTypeSDK.VIDEO_TYPE_DAHUA)
            {
                result = new DahuaCutVideo();
            }
            else if (videoTypeSDK == VideoTypeSDK.VIDEO_TYPE_JOVISION_JVS)
            {
                result = new Jvs801CutVideo();
            }
            else if (videoTypeSDK == VideoTypeSDK.VIDEO_TYPE_JOVISION_REC)
            {
                result = new JvsCutVideo();
            }
            else if (videoTypeSDK == VideoTypeSDK.VIDEO_TYPE_HIK)
            {
                result = new VideoCutter();
            }
            else if (videoTypeSDK == VideoTypeSDK.VIDEO_TYPE_HIK_MBFSDK)
            {
                result = new NMbfSpeedCutVideo();
            }
            else if (videoTypeSDK != VideoTypeSDK.VIDEO_TYPE_MP4)
            {
                result = new PlainFileCutVideo();
            }

            return result;
        }

        /// <summary>
        /// Does nothing here; subclasses do the cut.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Start()
        {
        }

        /// <summary>
        /// Only waits for the thread, if one is set; it does not set _killProcess.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Stop()
        {
            if (this._processThread != null)
            {
                this._processThread.Join();
            }
        }

        /// <summary>
        /// Sets the flag the copy loops check before each block, signals _cutStopEvent, and joins
        /// the thread if one is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Abort()
        {
            this._killProcess = true;
            this._cutStopEvent.Set();
            if (this._processThread != null)
            {
                this._processThread.Join();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnCutVideoEnd()
        {
            if (this.CutVideoOverEvent != null)
            {
                this.CutVideoOverEvent(this._result);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnProgressUpdate()
        {
            if (this.CutVideoProgressEvent != null)
            {
                this.CutVideoProgressEvent(this._progress);
            }
        }

        /// <summary>
        /// -1 marks no port yet; _result starts true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected CutVideoAbstract()
        {
            this._port = -1;
            this._cutStopEvent = new AutoResetEvent(false);
            this._result = true;
        }

        protected string _fileName;

        protected string _saveFileName;

        protected VideoTypeSDK _videoType;

        protected int _port;

        protected float _startPercent;

        protected float _endPercent;

        protected int _startFrame;

        protected int _endFrame;

        /// <summary>
        /// Filled by reference from the JVS key-frame lookups.
        /// </summary>
        protected int _startKeyPos;

        protected int _endKeyPos;

        protected bool _killProcess;

        protected Thread _processThread;

        protected AutoResetEvent _cutStopEvent;

        protected int _progress;

        protected int _decoderPort;

        protected bool _result;

        /// <summary>
        /// Public fields, settable directly or through the setters; every raise checks for null
        /// first.
        /// </summary>
        public CutVideoAbstract.CutVideoOverEventHandler CutVideoOverEvent;

        public CutVideoAbstract.CutVideoProgressEventHandler CutVideoProgressEvent;
    }
}
