/*
 * Holds a read or write lock on one named file through FileLockManager, running every lock call on
 * a background worker thread owned by the instance. Open and Close queue a delegate and block
 * until the worker has run it, so the lock state they read afterwards is already updated. Each
 * instance is registered in a static weak-reference table under the worker's managed thread id,
 * which GetConnection uses to create or find connections. While a lock is held and no work arrives
 * for AliveTime milliseconds, the worker releases the lock itself; reading IsOpened queues an
 * empty task that restarts that idle timer.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.Collections.Generic;
using Com.Communication.Properties;

namespace Com.Communication.FileTransfer {
    internal class FileConnection : IDisposable {
        #region 内嵌类型

        #region 常数

        /// <summary>
        /// Idle limit of 30 seconds, measured from the last finished task while a lock is held.
        /// </summary>
        private const Int32 AliveTime = 30 * 1000;
        private const Int32 ReadState = 1;
        private const Int32 WriteState = 2;

        #endregion

        #endregion

        #region 字段

        /// <summary>
        /// _lockState is 0 with no lock, otherwise ReadState or WriteState; _connectID is the
        /// worker's managed thread id and becomes 0 after Dispose.
        /// </summary>
        private Int32 _connectID, _lockState;
        private Boolean _disposed;
        private String _fileName;

        private Thread _workerThread;
        /// <summary>
        /// Auto-reset event the worker sets once per finished task, waking the caller blocked in
        /// AddWork.
        /// </summary>
        private EventWaitHandle _mainWaiter;
        private Queue<ThreadStart> _callers;

        #endregion

        #region 构造、析构

        protected FileConnection() {
            _mainWaiter = new AutoResetEvent(false);
            _callers = new Queue<ThreadStart>();

            _workerThread = new Thread(RunWork);
            _workerThread.IsBackground = true;
            _workerThread.Start();
            _connectID = _workerThread.ManagedThreadId;
        }

        ~FileConnection() {
            Dispose(false);
        }

        #endregion

        #region 静态成员

        static WeakReferenceDictionary<Int32, FileConnection> _Instances = new WeakReferenceDictionary<Int32, FileConnection>();

        #region 获取连接的方法

        /// <summary>
        /// An id of 0 creates and registers a new connection; any other id is looked up in the
        /// weak-reference table.
        /// </summary>
        internal static FileConnection GetConnection(Int32 connectID) {
            lock (_Instances) {
                FileConnection instance = null;

                if (connectID == 0) {
                    instance = new FileConnection();
                    _Instances.Add(instance.ConnectID, instance);
                } else {
                    instance = _Instances[connectID];
                }
                return instance;
            }
        }

        #endregion

        #endregion

        #region 属性

        #region ConnectID

        public Int32 ConnectID {
            get { return _connectID; }
        }

        #endregion

        #region FileName

        public String FileName {
            get { return _fileName; }
            internal set {
                // The name can be set once; assigning the same name again is allowed.
                if (value != _fileName && _fileName != null)
                    throw new InvalidOperationException(Resources.FileNameCannotChange);
                _fileName = value;
            }
        }

        #endregion

        #region IsOpened

        public Boolean IsOpened {
            get {
                Boolean opened = _lockState > 0;
                // Reading this property blocks until the worker runs an empty task, which restarts
                // the idle timer and keeps the lock alive.
                if (opened) KeepOpenning();
                return opened;
            }
        }

        #endregion

        #region IsDisposed

        private Boolean IsDisposed {
            get { return _disposed; }
        }

        #endregion

        #endregion

        #region IDisposable 成员和 Dispose 方法实现

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(Boolean disposing) {
            //已经释放，不必再来
            if (!IsDisposed) {
                // The release is queued before _disposed is set, so the worker loop is still
                // running to execute it.
                if (disposing) Close();
                // Set after Close has run, so the worker loop exits with no lock held and Join
                // returns.
                _disposed = true;
                if (disposing) {
                    // Returns once the loop sees _disposed with no lock held.
                    _workerThread.Join();
                    _mainWaiter.Close();
                }
                lock (_Instances) {
                    _Instances.Remove(_connectID);
                }
                _connectID = 0;
            }
        }

        #endregion

        #region 公共方法

        #region Open

        /// <summary>
        /// 请求打开指定文件
        /// </summary>
        /// <param name="write">是否以写方式打开</param>
        public Boolean Open(Boolean write) {
            if (IsDisposed) throw new ObjectDisposedException(this.GetType().Name);
            if (String.IsNullOrEmpty(FileName)) throw new InvalidOperationException();
            if (_lockState > 0) throw new InvalidOperationException(Resources.FileConnectionAlreadyOpened);

            // Runs on the worker thread; AddWork returns only after it finishes, so the following
            // line sees the updated state.
            AddWork(delegate() {
                Boolean result = FileLockManager.AcquireLock(FileName, write);
                if (result) {
                    _lockState = write ? WriteState : ReadState;
                }
            });
            return _lockState > 0;
        }
        #endregion

        #region Close

        public void Close() {
            if (_lockState > 0) {
                AddWork(delegate() {
                    // The release mode comes from the stored state, so it matches the mode that
                    // was acquired.
                    Boolean write = _lockState == WriteState;
                    FileLockManager.ReleaseLock(FileName, write);
                    _lockState = 0;
                });
            }
        }
        #endregion

        #endregion

        #region 私有方法

        #region KeepOpenning

        private void KeepOpenning() {
            AddWork(delegate() { });
        }
        #endregion

        #region RunWork

        /// <summary>
        /// 后台执行所有方法调用
        /// </summary>
        private void RunWork() {
            Stopwatch sw = Stopwatch.StartNew();
            // After disposal the loop keeps running until any held lock has been released.
            while (!_disposed || _lockState > 0) {
                ThreadStart task = null;

                lock (_callers) {
                    if (_callers.Count > 0)
                        task = _callers.Dequeue();
                }

                if (task == null) {
                    if (_lockState > 0) {
                        // Example: with a write lock held and the queue empty, once 30000 ms have
                        // passed the lock is released, the state drops to 0 and the stopwatch is
                        // reset and stopped. It starts again on the next idle pass that finds a
                        // lock held.
                        if (sw.ElapsedMilliseconds >= AliveTime) {
                            FileLockManager.ReleaseLock(FileName, _lockState == WriteState);
                            _lockState = 0;
                            sw.Reset();
                        } else if (!sw.IsRunning) {
                            sw.Start();
                        }
                    }
                    // Polls the queue every 50 ms.
                    Thread.Sleep(50);
                } else {
                    task();
                    _mainWaiter.Set();
                    // Restarts only a running stopwatch, so one stopped by the idle release stays
                    // stopped until a lock is held again.
                    if (sw.IsRunning) sw.Restart();
                }
            }
        }
        #endregion

        #region AddWork

        /// <summary>
        /// 方法加入调用队列，并等待方法执行完成返回
        /// </summary>
        private void AddWork(ThreadStart start) {
            // The outer lock lets only one caller wait at a time, so each Set wakes the caller
            // whose task just ran.
            lock (_mainWaiter) {
                lock (_callers) {
                    _callers.Enqueue(start);
                }
                _mainWaiter.WaitOne();
            }
        }
        #endregion

        #endregion
    }
}
