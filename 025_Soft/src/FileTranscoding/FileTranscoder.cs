/*
 * Converts a source file to a target format through a port of the native transfer SDK, and passes
 * the SDK's progress and file-end callbacks on to the handlers given to SetCallback. PrepareSource
 * stores the source with its reference path and checks the pair. Start reuses that pair when the
 * source matches and works it out again otherwise. SetPosition must come before Start for its
 * range to apply, while the handlers are read only when a callback fires. Pause and Stop act on
 * the port that Start gets, and Dispose frees it.
 */
using System;
using System.ComponentModel;

using Soft.SDK;
using Soft.Configuration;
using Soft.VideoBase;
using MediaTasks;

namespace FileTranscoding
{
    //格式转换
    internal class FileTranscoder : ITranscoder, IDisposable
    {
        /// <summary>
        /// Set to true once Start has a port, and cleared by the file-end callback or by Stop.
        /// </summary>
        public bool IsRunning { get; set; }
        /// <summary>
        /// -1 means no SDK port is held, which makes Pause and Stop return false and Dispose do
        /// nothing.
        /// </summary>
        private int _port;

        /// <summary>
        /// Stays -1 unless SetPosition is called, and is passed unchanged to the SDK in Start.
        /// </summary>
        int _startTime;
        int _endTime;

        ProgressChangedEventHandler _processHandle;
        RunWorkerCompletedEventHandler _completedHandle;
        /// <summary>
        /// The delegates are kept in fields so they stay reachable while native code holds them,
        /// which stops the garbage collector from freeing a callback the SDK will still call.
        /// </summary>
        FileDecodeSDK.Transfer_ProgressChangeCallback cbTransfer_ProgressChange;//进度回调
        FileDecodeSDK.Transfer_FileEndCallback cbTransfer_FileEnd;  //转换完成回调

        public FileTranscoder()
        {
            _port = -1;
            _startTime = -1;
            _endTime = -1;
        }

        string _Source;
        string _Reference;

        public bool PrepareSource(string source)
        {
            _Source = source;
            _Reference = VideoBaseConfig.GetRefFullPath(source);

            return FileDecodeSDK.Transfer_CheckWithRef(source, _Reference);
        }

        public bool Start(string source, string target, TranscoderType ttype)
        {
            // A port left from an earlier Start is freed first, so repeated starts do not pile up
            // ports.
            if (_port >= 0)
            {
                FileDecodeSDK.Transfer_FreePort(_port);
                _port = -1;
            }

            int port = -1;
            if (FileDecodeSDK.Transfer_GetPort(ref port) == false)
            {
                return false;
            }
            // A port below zero is a failure even when the call returned true.
            if (port < 0)
            {
                return false;
            }

            this._port = port;

            IsRunning = true;

            cbTransfer_ProgressChange = new FileDecodeSDK.Transfer_ProgressChangeCallback(Transfer_ProgressChange);
            cbTransfer_FileEnd = new FileDecodeSDK.Transfer_FileEndCallback(Transfer_FileEnd);

            // Both callbacks are registered before the transfer starts, so its events reach the
            // handlers.
            FileDecodeSDK.Transfer_SetFileEndCallback(_port, cbTransfer_FileEnd, IntPtr.Zero);
            FileDecodeSDK.Transfer_SetProgressChangeCallback(_port, cbTransfer_ProgressChange, IntPtr.Zero);

            // For example, PrepareSource("a") followed by Start("b") works out the reference again
            // for "b".
            if (string.IsNullOrEmpty(_Reference) || _Source != source)
            {
                _Source = source;
                _Reference = VideoBaseConfig.GetRefFullPath(source);
            }

            return FileDecodeSDK.Transfer_StartWithRef(_port, source, _Reference, target, ttype, _startTime, _endTime);
        }

        void Transfer_ProgressChange(int port, int process, IntPtr user)
        {
            if (_processHandle != null)
            {
                _processHandle(this, new ProgressChangedEventArgs(process, 0));
            }
        }

        void Transfer_FileEnd(int port, IntPtr user)
        {
            if (_completedHandle != null)
            {
                // The completion handler gets null args and still sees IsRunning as true, because
                // the flag is cleared after it returns.
                _completedHandle(this, null);
            }

            IsRunning = false;
        }

        public bool Pause(bool bPause)
        {
            if (_port < 0)
            {
                return false;
            }
            return FileDecodeSDK.Transfer_Pause(_port, bPause);
        }

        public bool Stop()
        {
            if (_port < 0)
            {
                return false;
            }
            // The flag is cleared whether or not the SDK stop call succeeds.
            IsRunning = false;

            return FileDecodeSDK.Transfer_Stop(_port);
        }

        public void SetPosition(int start, int end)
        {
            this._startTime = start;
            this._endTime = end;
        }

        public void SetCallback(ProgressChangedEventHandler progressHandle, RunWorkerCompletedEventHandler completedHandle)
        {
            _processHandle = progressHandle;
            _completedHandle = completedHandle;
        }

        void IDisposable.Dispose()
        {
            if (_port >= 0)
            {
                FileDecodeSDK.Transfer_FreePort(_port);
                _port = -1;
            }
        }
    }
}
