/*
 * Holds a read or write file lock on one named file through FileLockManager, and runs every
 * acquire and release on a dedicated background thread per connection. Callers reach instances
 * through GetConnection, which creates and registers a connection when given 0 and otherwise looks
 * one up by ID. Public calls pass a delegate to AddWork, which queues it and blocks until the
 * worker has run it and signalled back. The worker releases a held file lock on its own after 30
 * seconds without queued work, so callers keep it alive by reading IsOpened. Dispose releases the
 * file lock, waits for the worker to exit and unregisters the connection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Caching;

namespace Soft.Net.FileTransfer
{
    internal class FileConnection : IDisposable
    {
        /// <summary>
        /// Idle time in milliseconds before the worker drops a held file lock; for example, a lock
        /// with no queued work for 30000 ms is released.
        /// </summary>
        private const int AliveTime = 30000;

        /// <summary>
        /// Values of _lockState; 0 means no file lock is held.
        /// </summary>
        private const int ReadState = 1;
        private const int WriteState = 2;

        private int _connectID;
        private bool _disposed;
        private string _fileName;
        private int _lockState;
        private Thread _workerThread;
        private EventWaitHandle _mainWaiter;
        private Queue<ThreadStart> _callers;


        protected FileConnection()
        {
            _mainWaiter = new AutoResetEvent(false);
            _callers = new Queue<ThreadStart>();
            _workerThread = new Thread(RunWork);
            _workerThread.IsBackground = true;
            _workerThread.Start();
            // The worker thread's managed ID doubles as the connection ID, so it is nonzero and is
            // the key under which GetConnection registers the instance.
            _connectID = _workerThread.ManagedThreadId;
        }

        ~FileConnection()
        {
            Dispose(false);
        }

        private static WeakReferenceDictionary<int, FileConnection> _Instances =
            new WeakReferenceDictionary<int, FileConnection>();

        /// <summary>
        /// A connectID of 0 asks for a new connection; any other value looks up an existing one.
        /// </summary>
        internal static FileConnection GetConnection(int connectID)
        {
            FileConnection instance;
            lock (_Instances)
            {
                instance = null;
                if (connectID == 0)
                {
                    instance = new FileConnection();
                    _Instances.Add(instance.ConnectID, instance);
                }
                else
                {
                    instance = _Instances[connectID];
                }
                return instance;
            }
        }

        public int ConnectID
        {
            get
            {
                return _connectID;
            }
        }

        public string FileName
        {
            get
            {
                return _fileName;
            }
            internal set
            {
                // The name may be set once; assigning the same value again is allowed, but any
                // different value, including null, throws once a name exists.
                if (value != _fileName && _fileName != null)
                    throw new InvalidOperationException(Properties.Resources.FileNameCannotChange);

                _fileName = value;
            }
        }

        public bool IsOpened
        {
            get
            {
                // A read that finds the file lock held also queues an empty work item, which
                // restarts the worker's idle timer and so postpones automatic release.
                bool flag = _lockState > 0;
                if (flag)
                    KeepOpenning();
                return flag;
            }
        }

        private bool IsDisposed
        {
            get
            {
                return _disposed;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer path passes false and skips Close and Join, so the worker keeps running
        /// while a file lock is held until the idle timeout releases it.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                if (disposing)
                    Close();

                // Set after Close has run so the worker loop exits with no lock held. Join
                // then waits for that exit before the event the worker signals is closed.
                _disposed = true;

                if (disposing)
                {
                    // wait close done
                    _workerThread.Join();

                    _mainWaiter.Close();
                }

                // clear instance after worker thread closed
                lock (_Instances)
                {
                    _Instances.Remove(_connectID);
                }
                _connectID = 0;
            }
        }


        public bool Open(bool write)
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);

            if (string.IsNullOrEmpty(FileName))
                throw new InvalidOperationException();

            if (_lockState > 0)
                throw new InvalidOperationException(Properties.Resources.FileConnectionAlreadyOpened);

            // Acquisition runs on the worker thread, and AddWork returns only after it has run, so
            // the _lockState read below already reflects the outcome.
            AddWork(delegate
            {
                bool result = FileLockManager.AcquireLock(FileName, write);
                if (result)
                {
                    _lockState = write ? WriteState : ReadState;
                }
            });

            return _lockState > 0;
        }


        public void Close()
        {
            if (_lockState > 0)
            {
                // Release also runs on the worker thread, and Close blocks until it has finished.
                AddWork(delegate
                {
                    bool write = _lockState == WriteState;
                    FileLockManager.ReleaseLock(FileName, write);
                    _lockState = 0;
                });
            }
        }

        private void KeepOpenning()
        {
            AddWork(delegate { });
        }

        private void RunWork()
        {
            // The timer runs from thread start; after an idle release Reset stops it, and it
            // starts again on the next idle pass that finds a file lock held.
            Stopwatch timeout = Stopwatch.StartNew();

            // The loop keeps running after disposal while a file lock is still held, so the
            // timeout branch can still release it.
            while (!_disposed || _lockState > 0)
            {
                ThreadStart work = null;
                lock (_callers)
                {
                    if (_callers.Count > 0)
                    {
                        work = _callers.Dequeue();
                    }
                }

                if (work == null)
                {
                    if (_lockState > 0)
                    {
                        if (timeout.ElapsedMilliseconds >= AliveTime)
                        {
                            FileLockManager.ReleaseLock(FileName, _lockState == WriteState);
                            _lockState = 0;
                            timeout.Reset();
                        }
                        else
                        {
                            if (!timeout.IsRunning)
                                timeout.Start();
                        }
                    }

                    Thread.Sleep(50);
                }
                else
                {
                    work();
                    // Wakes the caller that is blocked in AddWork on this item.
                    _mainWaiter.Set();

                    // Each completed work item restarts the idle countdown, so each call on a held
                    // connection buys another 30 seconds.
                    if (timeout.IsRunning)
                        timeout.Restart();
                }
            }
        }

        private void AddWork(ThreadStart start)
        {
            // Holding _mainWaiter lets only one caller have an item queued at a time, so the
            // single Set after that item wakes the right caller; because an AutoResetEvent stays
            // signalled, a Set that comes before WaitOne is not lost.
            lock (_mainWaiter)
            {
                lock (_callers)
                {
                    _callers.Enqueue(start);
                }
                _mainWaiter.WaitOne();
            }
        }
    }
}
