/*
 * Keeps one process-wide application state for tasks: a created flag, a static collection of
 * registered tasks and three static events. Run sets the flag under staticLock and refuses a
 * second Run until Exit clears it. AddTask requires the flag, subscribes to the task's
 * StatusChanged and ProgressChanged and stores the task by Id, and UnregisterTask undoes both.
 * Events from registered tasks are re-raised through TaskStatusChanged and TaskProgressChanged
 * with the task as sender, while OnThreadException lets worker threads report failures through
 * ThreadException.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;

namespace Soft.Core.Tasks
{
    public sealed class TaskApplication
    {
        /// <summary>
        /// Written only by Run and Exit, each time under staticLock; AddTask throws while it is
        /// false.
        /// </summary>
        static bool created = false;
        static readonly object staticLock = new object();

        /// <summary>
        /// One collection for the whole process; Exit does not clear it, so tasks registered
        /// earlier stay listed until UnregisterTask removes them.
        /// </summary>
        static TaskCollection tasks = new TaskCollection();
        public static TaskCollection Tasks
        {
            get
            {
                return tasks;
            }
        }

        public static TaskCollection RunningTasks
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Backing delegate for TaskStatusChanged; the custom accessors replace it atomically
        /// instead of taking a lock.
        /// </summary>
        static EventHandler<TaskStatusChangedEventArgs> handlerTaskStatusChanged;
        public static event EventHandler<TaskStatusChangedEventArgs> TaskStatusChanged
        {
            add
            {
                // Lock-free update: read the delegate, build the combined one and publish it with
                // CompareExchange only if the field still holds what was read, otherwise retry
                // from the newer value it returns. Example: two threads adding A and B to an empty
                // field both read null; one stores A, the other's exchange fails and returns A,
                // and its retry stores A+B, so no subscription is lost.
                EventHandler<TaskStatusChangedEventArgs> oldHandler, currentHandler, newHandler;
                currentHandler = handlerTaskStatusChanged;
                do
                {
                    oldHandler = currentHandler;
                    newHandler = (EventHandler<TaskStatusChangedEventArgs>)Delegate.Combine(oldHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref handlerTaskStatusChanged, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
            remove
            {
                // Same retry loop with Delegate.Remove; removing a handler that was never added
                // leaves the list unchanged.
                EventHandler<TaskStatusChangedEventArgs> oldHandler, currentHandler, newHandler;
                currentHandler = handlerTaskStatusChanged;
                do
                {
                    oldHandler = currentHandler;
                    newHandler = (EventHandler<TaskStatusChangedEventArgs>)Delegate.Remove(oldHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref handlerTaskStatusChanged, newHandler, oldHandler);
                }
                while (currentHandler != oldHandler);
            }
        }

        /// <summary>
        /// Backing delegate for TaskProgressChanged, updated by the same CompareExchange loop.
        /// </summary>
        static EventHandler<TaskProgressChangedEventArgs> handlerTaskProgressChanged;
        public static event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged
        {
            add
            {
                EventHandler<TaskProgressChangedEventArgs> oldHandler, currentHandler, newHandler;
                currentHandler = handlerTaskProgressChanged;
                do
                {
                    oldHandler = currentHandler;
                    newHandler = (EventHandler<TaskProgressChangedEventArgs>)Delegate.Combine(oldHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref handlerTaskProgressChanged, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
            remove
            {
                EventHandler<TaskProgressChangedEventArgs> oldHandler, currentHandler, newHandler;
                currentHandler = handlerTaskProgressChanged;
                do
                {
                    oldHandler = currentHandler;
                    newHandler = (EventHandler<TaskProgressChangedEventArgs>)Delegate.Remove(oldHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref handlerTaskProgressChanged, newHandler, oldHandler);
                }
                while (currentHandler != oldHandler); 
            }
        }

        /// <summary>
        /// Backing delegate for ThreadException, invoked only from OnThreadException.
        /// </summary>
        static ThreadExceptionEventHandler handlerThreadException;
        public static event ThreadExceptionEventHandler ThreadException
        {
            add
            {
                ThreadExceptionEventHandler oldHandler, currentHandler, newHandler;
                currentHandler = handlerThreadException;
                do
                {
                    oldHandler = currentHandler;
                    newHandler = (ThreadExceptionEventHandler)Delegate.Combine(oldHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref handlerThreadException, newHandler, oldHandler);
                } while (currentHandler != oldHandler);
            }
            remove
            {
                ThreadExceptionEventHandler oldHandler, currentHandler, newHandler;
                currentHandler = handlerThreadException;
                do
                {
                    oldHandler = currentHandler;
                    newHandler = (ThreadExceptionEventHandler)Delegate.Remove(oldHandler, value);
                    currentHandler = Interlocked.CompareExchange(ref handlerThreadException, newHandler, oldHandler);
                }
                while (currentHandler != oldHandler); 
            }
        }

        /// <summary>
        /// Throws InvalidOperationException if the application is already marked created, so only
        /// one Run succeeds between calls to Exit.
        /// </summary>
        public static void Run()
        {
            // Monitor.Enter with a ref flag sets it only once the lock is actually taken, so the
            // finally releases the monitor only when this thread owns it.
            bool needReleaseLock = false;
            try
            {
                Monitor.Enter(staticLock, ref needReleaseLock);

                if (created)
                {
                    throw new InvalidOperationException("cannot create multiple TaskScheduler in current process.");
                }
                else
                {
                    created = true;
                }
            }
            finally
            {
                if (needReleaseLock)
                {
                    Monitor.Exit(staticLock);
                }
            }
        }

        /// <summary>
        /// Run() executes before the background check, so a background task makes this throw while
        /// the application is already marked created; only a foreground task gets started.
        /// </summary>
        public static void Run(Task task)
        {
            Run();

            if (task.IsBackground)
            {
                throw new InvalidOperationException("application task cannot be treated as background task");
            }

            task.Start();
        }

        /// <summary>
        /// Clears the flag so Run can succeed again; with no application it does nothing.
        /// Registered tasks and event subscribers are kept.
        /// </summary>
        public static void Exit()
        {
            bool needReleaseLock = false;
            try
            {
                Monitor.Enter(staticLock, ref needReleaseLock);

                if (created)
                {
                    created = false;
                }
            }
            finally
            {
                if (needReleaseLock)
                {
                    Monitor.Exit(staticLock);
                }
            }
        }

        /// <summary>
        /// Raises ThreadException with a null sender; with no subscribers nothing happens.
        /// TaskWorker calls this for every exception other than a thread abort.
        /// </summary>
        public static void OnThreadException(Exception e)
        {
            if (handlerThreadException != null)
                handlerThreadException(null, new ThreadExceptionEventArgs(e));
        }

        /// <summary>
        /// The check comes first, so a call without an application leaves the task unsubscribed and
        /// unregistered.
        /// </summary>
        internal static void AddTask(Task task)
        {
            if (!created)
            {
               throw new InvalidOperationException("Please Create an Application First");
            }

            task.StatusChanged += HandleTaskStatusChanged;
            task.ProgressChanged += HandleTaskProgressChanged;
            tasks.AddTask(task);
        }

        /// <summary>
        /// Called by Task.Start for a foreground task: registers it, so its changes are reported.
        /// </summary>
        internal static void IncreaseForegroundJobCount(Task task)
        {
            AddTask(task);
        }

        /// <summary>
        /// Messages of the tasks' exceptions. Their resource file is not in the repo, so the key
        /// itself is the message.
        /// </summary>
        internal static class SR
        {
            internal static string GetString(string name)
            {
                return name;
            }
        }

        /// <summary>
        /// Reverses AddTask; detaching handlers that were never attached and removing an absent Id
        /// are both no-ops, so unregistered tasks are tolerated.
        /// </summary>
        internal static void UnregisterTask(Task task)
        {
            task.StatusChanged -= HandleTaskStatusChanged;
            task.ProgressChanged -= HandleTaskProgressChanged;
            tasks.RemoveTask(task);
        }

        /// <summary>
        /// Forwards the same args object, passing e.Task as sender rather than the original sender.
        /// </summary>
        private static void HandleTaskStatusChanged(object sender, TaskStatusChangedEventArgs e)
        {
            if (handlerTaskStatusChanged != null)
            {
                handlerTaskStatusChanged(e.Task, e);
            }
        }

        private static void HandleTaskProgressChanged(object sender, TaskProgressChangedEventArgs e)
        {
            if (handlerTaskProgressChanged != null)
            {
                handlerTaskProgressChanged(e.Task, e);
            }
        }

        /// <summary>
        /// Registered tasks keyed by Id, so each Id appears at most once; enumeration, Count and
        /// CopyTo all work over the dictionary's values.
        /// </summary>
        public class TaskCollection : System.Collections.Generic.IEnumerable<Task>, System.Collections.ICollection
        {
            private Dictionary<int, Task> runningTasks;

            public TaskCollection()
            {
                this.runningTasks = new Dictionary<int, Task>();
            }

            /// <summary>
            /// Returns null for an unregistered Id instead of throwing, since TryGetValue leaves
            /// the out value at its default.
            /// </summary>
            public Task this[int id]
            {
                get
                {
                    Task runningTask;
                    this.runningTasks.TryGetValue(id, out runningTask);
                    return runningTask;
                }
            }

            public int Count
            {
                get { return this.runningTasks.Count; }
            }

            bool System.Collections.ICollection.IsSynchronized
            {
                get { return false; }
            }

            object System.Collections.ICollection.SyncRoot
            {
                get { return null; }
            }

            void System.Collections.ICollection.CopyTo(Array array, int index)
            {
                ((System.Collections.ICollection)this.runningTasks.Values).CopyTo(array, index);
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }

            #region > Custom Methods <
            /// <summary>
            /// Searches the values by equality rather than looking up the Id, so its cost grows
            /// with the number of tasks.
            /// </summary>
            public bool Contains(Task Task)
            {
                return this.runningTasks.Values.Contains(Task);
            }
            #endregion

            #region > GetEnumerator < 
            public IEnumerator<Task> GetEnumerator()
            {
                return this.runningTasks.Values.GetEnumerator();
            }
            #endregion

            /// <summary>
            /// Dictionary.Add throws ArgumentException when a task with the same Id is already
            /// present.
            /// </summary>
            internal void AddTask(Task runningTask)
            {
                this.runningTasks.Add(runningTask.Id, runningTask);
            }

            internal void RemoveTask(Task runningTask)
            {
                this.runningTasks.Remove(runningTask.Id);
            }
        }
    }
}
