/*
 * Provides localized text lookups and the shared state model for one video transcoding task.
 * NpLanguage routes every lookup through the LanguageManager instance named "xdtrancoder".
 * TransCoderAbstract is a bindable view model holding a task's source and destination paths, type,
 * state, progress and elapsed time; only ProgressStr, CoderStateStr and TimeComplete raise change
 * notifications. Its static Create maps a parameter set to a TransCoderAvi wrapping a configured
 * VideoTranscoder. Start, Stop, Pause, Countinue and WaitTask are empty virtuals left for
 * subclasses to override.
 */
using Soft.VideoBase;
using Soft.Controls;
using Soft.Language;
using System;
using System.Runtime.CompilerServices;

namespace TransCodeBase
{
    public class NpLanguage
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetText(string key)
        {
            // Fetches the manager by name on every call instead of caching it.
            return LanguageManager.GetInstance("xdtrancoder").GetLanguageText(key);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LanguageManager GetInstance()
        {
            return LanguageManager.GetInstance("xdtrancoder");
        }
        public static bool IsLanguageZh
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Soft.Language's codes are "zh", "en" and "ti"; ToLower makes the check
                // case-insensitive. It throws if the current code is null.
                return LanguageManager.CurrentLanguageCode.ToLower() == "zh";
            }
        }
    }
    public class TransCoderAbstract : ViewModelBase
    {
        private string _progressStr = "";

        /// <summary>
        /// This is the initial text shown until a caller sets CoderStateStr; the CoderState setter
        /// never updates it.
        /// </summary>
        private string _coderStateStr = "等转码";

        /// <summary>
        /// Written only by subclasses; Progress exposes it read-only and raises no change
        /// notification for it.
        /// </summary>
        protected int _progress;

        private string _timeComplete = "";

        private string _srcUrl;

        private string _dstUrl;

        private TransCoderState _coderState;

        protected int _timeSecond;

        /// <summary>
        /// Elapsed-time clock for the task. This class never starts it and only stops it when
        /// CoderState becomes Complete, so TimeSecond stays 0 unless a subclass starts it.
        /// </summary>
        protected System.Diagnostics.Stopwatch Watchtime = new System.Diagnostics.Stopwatch();

        private TranscoderType _coderType;

        private string _coderTypeStr;

        /// <summary>
        /// The engine is set by Create; an instance made with new instead of Create leaves it null.
        /// </summary>
        public VideoTranscoder VideoCoder;

        private bool _isSupport;

        /// <summary>
        /// The pause, complete and start flags are protected so subclasses can set them; IsPause
        /// and IsComplete expose them read-only, and this class never writes them itself.
        /// </summary>
        protected bool _isPause;

        protected bool _isComplete;

        private bool _isStop;

        public Action<TransCoderAbstract> CompleteTaskEventhandle;

        protected bool _isStart;

        public string ProgressStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._progressStr;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._progressStr = value;
                base.NotifyChange("ProgressStr");
            }
        }

        public string CoderStateStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._coderStateStr;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._coderStateStr = value;
                base.NotifyChange("CoderStateStr");
            }
        }

        public int Progress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._progress;
            }
        }

        public string TimeComplete
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._timeComplete;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._timeComplete = value;
                base.NotifyChange("TimeComplete");
            }
        }

        public string SrcUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._srcUrl;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._srcUrl = value;
            }
        }

        public string DstUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._dstUrl;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._dstUrl = value;
            }
        }

        public string SrcFileName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns only the file-name part of SrcUrl, so d:\in\clip.avi gives clip.avi and
                // a null SrcUrl gives null.
                return System.IO.Path.GetFileName(this.SrcUrl);
            }
        }

        public TransCoderState CoderState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._coderState;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Reaching Complete freezes the stopwatch so TimeSecond keeps the final duration;
                // other states leave it as it was. No change notification is raised.
                if (value == TransCoderState.Complete)
                {
                    this.Watchtime.Stop();
                }
                this._coderState = value;
            }
        }

        public int TimeSecond
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Gives whole seconds, truncated: 2,999 ms reads as 2. Each read refreshes the
                // cached _timeSecond.
                this._timeSecond = (int)(this.Watchtime.ElapsedMilliseconds / 1000L);
                return this._timeSecond;
            }
        }

        public TranscoderType CoderType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._coderType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._coderType = value;
                // XDSO, FFmpeg and Copy all show as "XDSO" and MPEG2 shows as "MPEG2"; any other
                // type keeps the previous CoderTypeStr, which starts as null.
                switch (this._coderType)
                {
                    case TranscoderType.XDSO:
                    case TranscoderType.FFmpeg:
                    case TranscoderType.Copy:
                        this.CoderTypeStr = "XDSO";
                        break;
                    case TranscoderType.MPEG2:
                        this.CoderTypeStr = "MPEG2";
                        break;
                }
            }
        }

        public string CoderTypeStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._coderTypeStr;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._coderTypeStr = value;
            }
        }

        public bool IsSupport
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isSupport;
            }
        }

        public bool IsPause
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isPause;
            }
        }

        public bool IsComplete
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isComplete;
            }
        }

        public bool IsStop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isStop;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isStop = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TransCoderAbstract Create(TransCoderParamType paramType)
        {
            // FFmpeg settings are copied from the parameter set; EncodeQualityType is cast
            // straight to FFEncodeQuality. They are not used in the Copy case with Angle 0 below.
            FFmpegEncodeParam ffmpegCoderParam = new FFmpegEncodeParam
            {
                ModifyHeight = paramType.Height,
                ModifyWidth = paramType.Width,
                BitRateOrQuantificatio = paramType.BitRateOrQuantificatio,
                FfEncodeQuality = (Soft.SDK.FFmpegEncoder.FFEncodeQuality)paramType.EncodeQualityType,
                Angle = paramType.Angle
            };
            TransCoderAbstract result = null;
            // Every listed type builds the same TransCoderAvi; a type outside the listed cases
            // makes Create return null.
            switch (paramType.CoderType)
            {
                case TranscoderType.XDSO:
                case TranscoderType.FFmpeg:
                case TranscoderType.MPEG2:
                case TranscoderType.Copy:
                case TranscoderType.Efficeo4MP4:
                case TranscoderType.NPMp4Ver:
                case TranscoderType.KylinFlv:
                case TranscoderType.SoftMp4:
                    // The initializer sets members in order, and the CoderType setter fills
                    // CoderTypeStr. _isSupport is reachable because the initializer runs inside
                    // this class.
                    result = new TransCoderAvi
                    {
                        SrcUrl = paramType.SrcUrl,
                        DstUrl = paramType.DstUrl,
                        CoderState = paramType.State,
                        CoderType = paramType.CoderType,
                        _isSupport = paramType.IsSupport
                    };
                    // Copy with Angle 0 gets an XDSO engine with no FFmpeg settings. Copy with any
                    // other angle, for example 90, and every other type pass their own type
                    // together with ffmpegCoderParam.
                    if (paramType.CoderType == TranscoderType.Copy && paramType.Angle == 0)
                    {
                        result.VideoCoder = new VideoTranscoder(paramType.SrcUrl, paramType.DstUrl, TranscoderType.XDSO);
                    }
                    else
                    {
                        result.VideoCoder = new VideoTranscoder(paramType.SrcUrl, paramType.DstUrl, paramType.CoderType, ffmpegCoderParam);
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Start returns false, and Stop, Pause, Countinue and WaitTask do nothing until
        /// overridden; Stop's isdel defaults to true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Start()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Stop(bool isdel = true)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Pause()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Countinue()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void WaitTask()
        {
        }
    }
}
