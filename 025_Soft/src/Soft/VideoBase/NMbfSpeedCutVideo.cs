/*
 * Cuts a file through the MbfSdk_nj file-cut API, which reports back by callbacks. Start keeps the
 * three callbacks in fields, fills param and opens a cut session. It waits up to 30 seconds for
 * the ref-done callback, which sets waitEvent, before starting processing. The progress callback
 * copies the native percent into _progress and raises the progress event. The end callback sets
 * finishEvent, after which Start closes the session and raises CutVideoOverEvent.
 */
using Soft.Logging;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using static Soft.SDK.MbfSdk_nj;

namespace Soft.VideoBase
{
    public class NMbfSpeedCutVideo : CutVideoAbstract
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            // The delegates are stored in fields so they stay reachable while native code holds
            // them.
            processCallBack = NProcessCallBack;
            fileCutEndCallBack = NEndCallBack;
            refDonCallBack = NDonCallback;
            param.srcFilePath = _fileName;
            param.dstFilePath = _saveFileName;
            param.processCallBack = processCallBack;
            param.RefDoneCallBack = refDonCallBack;
            param.FileCutEndCallBack = fileCutEndCallBack;
            param.cutProcessData = IntPtr.Zero;
            param.refDoneData = IntPtr.Zero;
            param.fileEndData = IntPtr.Zero;

            MBF_SDK_Init();
            MBF_SDK_FileCut_Open(ref _port, param);
            // Waits up to 30000 ms for NDonCallback.
            bool opened = waitEvent.WaitOne(30000);
            if (opened)
            {
                MBF_SDK_FileCut_Process(_port, _startFrame, _endFrame);
            }
            else
            {
                // On timeout it logs, closes the session and skips processing; _result is left
                // unchanged.
                SoftLogger.Logger.Info(StringTable2.StringTable2.GetString(1866));
                MBF_SDK_FileCut_Close(_port);
            }

            // Raises a field value above 90 to 100 without raising an event.
            if (_progress > 90)
            {
                _progress = 100;
            }

            // Once processing has started, waits with no timeout for the end callback; if it never
            // fires, this call never returns.
            if (opened && finishEvent.WaitOne())
            {
                MBF_SDK_FileCut_Close(_port);
            }

            // Completion is reported once, after the cut has finished.
            if (CutVideoOverEvent != null)
            {
                CutVideoOverEvent(_result);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NEndCallBack(IntPtr a)
        {
            finishEvent.Set();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NDonCallback(IntPtr a)
        {
            waitEvent.Set();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private unsafe void NProcessCallBack(IntPtr a, IntPtr b)
        {
            MBF_FILE_PROCESS* ptr = (MBF_FILE_PROCESS*)(void*)a;
            int nProcess = ptr->nProcess;
            _progress = nProcess;
            if (CutVideoProgressEvent != null)
            {
                CutVideoProgressEvent(_progress);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NMbfSpeedCutVideo()
        {
            waitEvent = new AutoResetEvent(false);
            finishEvent = new AutoResetEvent(false);
        }

        private MBF_FileCutProcessCallBack processCallBack;

        private MBF_FileRefDoneCallBack refDonCallBack;

        private MBF_FileCutEndCallBack fileCutEndCallBack;

        /// <summary>
        /// Hides the base int _port; this class's SDK calls use this handle.
        /// </summary>
        private IntPtr _port;

        private MBF_FILE_CUT_PARAM param;

        /// <summary>
        /// Auto-reset, so each Set releases one WaitOne.
        /// </summary>
        private readonly AutoResetEvent waitEvent;

        private readonly AutoResetEvent finishEvent;
    }
}
