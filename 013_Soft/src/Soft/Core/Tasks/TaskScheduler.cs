namespace Soft.Core.Tasks
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Threading;

    /// <summary>
    /// Represents an object that handles the queuing of tasks onto threads.
    /// </summary>
    public abstract class TaskScheduler
    {
        /// <summary>
        /// Created on first access to TaskQueue rather than in the constructor, so a
        /// CreateTaskQueue override is not called during construction.
        /// </summary>
        private ITaskQueue taskQueue;
        /// <summary>
        /// Shared by all schedulers, and each Id draws the next value from it.
        /// </summary>
        internal static int lastId;
        private int uniqueId;
        private static readonly TaskScheduler defaultScheduler;
        internal int ActiveThreads;
        /// <summary>
        /// Cached once and shared by every scheduler's queue. The handlers are static and touch
        /// only the task in the event arguments.
        /// </summary>
        private static EventHandler<TaskEventArgs> taskAddedHandler;
        private static EventHandler<TaskEventArgs> taskRemovedHandler;

        /// <summary>
        /// Gets the <see cref="Soft.Core.Tasks.TaskScheduler"/> that is the default scheduler.
        /// </summary>
        public static TaskScheduler Default
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return defaultScheduler;
            }
        }

        /// <summary>
        /// Gets the unique ID for this <see cref="Soft.Core.Tasks.TaskScheduler"/>.
        /// </summary>
        public int Id
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Zero means not yet assigned, so the Id is created on first read. For example,
                // with lastId at 5, the first read stores and returns 6.
                if (uniqueId == 0)
                {
                    int id;
                    do
                    {
                        // Zero is skipped because it marks the unassigned state. The counter
                        // reaches zero again only after wrapping past int.MaxValue.
                        id = Interlocked.Increment(ref lastId);
                    } while (id == 0);

                    // Stores the id only if no other thread stored one first. A racing thread's id
                    // is used up and discarded, and both callers return the stored value.
                    Interlocked.CompareExchange(ref uniqueId, id, 0);
                }

                return uniqueId;
            }
        }
        /// <summary>
        /// When implemented in a derived class, gets the maximum concurrency level supported by this scheduler.
        /// </summary>
        public virtual int MaximumConcurrency
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The base class sets no cap; LimitedConcurrencyTaskScheduler overrides this.
                return int.MaxValue;
            }
        }

        /// <summary>
        /// Gets the <see cref="Soft.Core.Tasks.ITaskQueue"/> associated with the current <see cref="Soft.Core.Tasks.TaskScheduler"/>.
        /// </summary>
        protected internal ITaskQueue TaskQueue
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
            // Not locked here. Every shown caller reaches this getter while holding lock(this),
            // which keeps it to one queue per scheduler.
            if (taskQueue == null)
            {
                taskQueue = CreateTaskQueue();

                // Handlers are subscribed only when the queue is created, so each queue receives
                // them exactly once.
                taskQueue.TaskAdded += taskAddedHandler ?? (taskAddedHandler = HandleTaskAdded);
                taskQueue.TaskRemoved += taskRemovedHandler ?? (taskRemovedHandler = HandleTaskRemoved);
            }

            return taskQueue;
            }
        }

        /// <summary>
        /// Creates an <see cref="Soft.Core.Tasks.ITaskQueue"/> for the current <see cref="Soft.Core.Tasks.TaskScheduler"/>.
        /// </summary>
        /// <returns>An <see cref="Soft.Core.Tasks.ITaskQueue"/> instance.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual ITaskQueue CreateTaskQueue()
        {
            // Subclasses may override this to supply another ITaskQueue. The event wiring in
            // TaskQueue applies to whatever is returned.
            return new DefaultTaskQueue();
        }
        /// <summary>
        /// Checks whether the scheduler has any active threads.
        /// </summary>
        /// <returns>True if the active thread count is greater than zero, otherwise false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected bool CheckThreadPoolIsFree()
        {
            // True means at least one thread is counted active. QueueTask starts a new worker only
            // when this returns false.
            return ActiveThreads > 0;
        }
        /// <summary>
        /// Attempts to dequeue the specified task.
        /// </summary>
        /// <param name="task">The task to dequeue.</param>
        /// <returns>True if the task was queued and dequeued, otherwise false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal virtual bool TryDequeue(Task task)
        {
            // Locks the same monitor that QueueTask and worker shutdown use, so a removal cannot
            // interleave with a push.
            lock (this)
                return TaskQueue.Remove(task);
        }
        /// <summary>
        /// Executes the specified task.
        /// </summary>
        /// <param name="task">The task to execute.</param>
        /// <returns>True if the task was executed, otherwise false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal bool TryExecuteTask(Task task)
        {
            // A task can be run only by the scheduler it is assigned to; any other scheduler gets
            // InvalidOperationException.
            if (task.GetScheduler() != this)
                throw new InvalidOperationException(StringTable.Strings.Get(24078));
                
            return task.TryExecute();
        }
        /// <summary>
        /// When implemented in a derived class, provides an array of all queued <see cref="Soft.Core.Tasks.Task">task</see> instances currently assigned to the current <see cref="Soft.Core.Tasks.TaskScheduler"/>.
        /// </summary>
        /// <returns>An <code>IEnumerable</code> that contains all queued <see cref="Soft.Core.Tasks.Task"/> instances currently assigned to the current <see cref="Soft.Core.Tasks.TaskScheduler"/>.</returns>
        protected abstract IEnumerable<Task> GetScheduledTasks();
        /// <summary>
        /// When implemented in a derived class, is called by the <see cref="Soft.Core.Tasks.Task"/> instance when it has successfully completed; used for cleanup operations by the relevant scheduler.
        /// </summary>
        protected internal abstract void NotityTermination();
        /// <summary>
        /// When implemented in a derived class, queues a <see cref="Soft.Core.Tasks.Task"/> to a specific <see cref="Soft.Core.Tasks.TaskScheduler"/>.
        /// </summary>
        /// <param name="task">The queued <see cref="Soft.Core.Tasks.Task">Task</see> to queue.</param>
        protected internal abstract void QueueTask(Task task);
        #region Constructor
        /// <summary>
        /// Initializes a new <code>TaskScheduler</code> default instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected TaskScheduler()
        {         
        }
        #endregion //#Constructor
        #region #Static_CTOR
        /// <summary>
        /// Initializes the default <see cref="Soft.Core.Tasks.TaskScheduler"/>.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static TaskScheduler()
        {
            // Runs once, before the first static member is used. The default scheduler allows at
            // most 100 worker threads.
            lastId = 0;
            defaultScheduler = new LimitedConcurrencyTaskScheduler(100);
        }
        #endregion //#Static_CTOR
        #region Event_Handlers
        /// <summary>
        /// Called when a <see cref="Soft.Core.Tasks.Task"/> is added to a <see cref="Soft.Core.Tasks.TaskScheduler"/>.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void HandleTaskAdded(object sender, TaskEventArgs e)
        {
            // Every push raises the queue's TaskAdded event, so a queued task is always marked
            // WaitingToRun.
            e.Task.Status = TaskStatus.WaitingToRun;
        }
        /// <summary>
        /// Called when a <see cref="Soft.Core.Tasks.Task"/> is removed from a <see cref="Soft.Core.Tasks.TaskScheduler"/>.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void HandleTaskRemoved(object sender, TaskEventArgs e)
        {
            // Raised only for a successful Remove, never for Pop. A task taken off the queue to
            // run keeps its status, while a removed one is marked Canceled.
            e.Task.Status = TaskStatus.Canceled;
        }
        #endregion //#Event_Handlers
        #region Class_TaskQueue
        /// <summary>
        /// Represents an object that handles a task queue.
        /// </summary>
        private class DefaultTaskQueue : IEnumerable<Task>, ITaskQueue, ICollection
        {
            /// <summary>
            /// All queue operations and the ICollection members forward to this one instance.
            /// </summary>
            private readonly PriorityQueue<Task> priorityQueue;
            private EventHandler<TaskEventArgs> taskAdded;
            private EventHandler<TaskEventArgs> taskRemoved;

            /// <summary>
            /// Occurs when a <see cref="Soft.Core.Tasks.Task"/> is added to a <see cref="Soft.Core.Tasks.ITaskQueue"/>.
            /// </summary>
            public event EventHandler<TaskEventArgs> TaskAdded
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                add
                {
                    // Lock-free subscribe: build the combined delegate and swap it in only if no
                    // other thread changed the field meanwhile, retrying otherwise.
                    EventHandler<TaskEventArgs> original;
                    EventHandler<TaskEventArgs> value2;
                    do
                    {
                        original = taskAdded;
                        value2 = (EventHandler<TaskEventArgs>)Delegate.Combine(original, value);
                    }
                    while ((object)
                        Interlocked.CompareExchange<EventHandler<TaskEventArgs>>(ref taskAdded, value2, original) != (object)
                        original);
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                remove
                {
                    // Same retry loop for unsubscribing. Removing a handler that is not subscribed
                    // leaves the list unchanged.
                    EventHandler<TaskEventArgs> original;
                    EventHandler<TaskEventArgs> value2;
                    do
                    {
                        original = taskAdded;
                        value2 = (EventHandler<TaskEventArgs>)Delegate.Remove(original, value);
                    }
                    while ((object)
                        Interlocked.CompareExchange<EventHandler<TaskEventArgs>>(ref taskAdded, value2, original) != (object)
                        original);
                }
            }
            /// <summary>
            /// Occurs when a <see cref="Soft.Core.Tasks.Task"/> is removed from a <see cref="Soft.Core.Tasks.ITaskQueue"/>.
            /// </summary>
            public event EventHandler<TaskEventArgs> TaskRemoved
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                add
                {
                    // Same compare-and-swap pattern as TaskAdded, applied to the removal event.
                    EventHandler<TaskEventArgs> original;
                    EventHandler<TaskEventArgs> value2;
                    do
                    {
                        original = taskRemoved;
                        value2 = (EventHandler<TaskEventArgs>)Delegate.Combine(original, value);
                    }
                    while (Interlocked.CompareExchange(ref taskRemoved,
                                                       value2,
                                                       original) != (object)
                        original);
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                remove
                {
                    EventHandler<TaskEventArgs> original;
                    EventHandler<TaskEventArgs> value2;
                    do
                    {
                        original = taskRemoved;
                        value2 = (EventHandler<TaskEventArgs>)Delegate.Remove(original, value);
                    }
                    while (Interlocked.CompareExchange(ref taskRemoved,
                                                       value2,
                                                       original) != (object)
                        original);
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            void ITaskQueue.Clear()
            {
                priorityQueue.Clear();
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            bool ITaskQueue.Contains(Task task)
            {
                return priorityQueue.Contains(task);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            void ITaskQueue.Push(Task task)
            {
                priorityQueue.Push(task);

                // The event fires after the push, so handlers already see the task in the queue.
                OnTaskAdded(new TaskEventArgs(task));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            Task ITaskQueue.Peek()
            {
                return priorityQueue.Peek();
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            Task ITaskQueue.Pop()
            {
                // Raises no event, unlike Push and Remove.
                return priorityQueue.Pop();
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            bool ITaskQueue.Remove(Task task)
            {
                // Returns false and raises nothing when the task is not in the queue.
                if (priorityQueue.Remove(task))
                {
                    OnTaskRemoved(new TaskEventArgs(task));

                    return true;
                }

                return false;
            }

            /// <summary>
            /// Called when a <see cref="Soft.Core.Tasks.Task"/> is added to the queue.
            /// </summary>
            /// <param name="e"></param>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void OnTaskAdded(TaskEventArgs e)
            {
                if (taskAdded != null)
                    taskAdded(this, e);
            }
            /// <summary>
            /// Called when a <see cref="Soft.Core.Tasks.Task"/> is removed from the queue.
            /// </summary>
            /// <param name="e"></param>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void OnTaskRemoved(TaskEventArgs e)
            {
                if (taskRemoved != null)
                    taskRemoved(this, e);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public DefaultTaskQueue()
            {
                priorityQueue = new PriorityQueue<Task>();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            IEnumerator<Task> IEnumerable<Task>.GetEnumerator()
            {
                return priorityQueue.GetEnumerator();
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                // The non-generic enumerator forwards to the generic one, so both walk the same
                // inner queue.
                return ((IEnumerable<Task>)this).GetEnumerator();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            void ICollection.CopyTo(System.Array array, int offset)
            {
                priorityQueue.CopyTo(array, offset);
            }

            int ICollection.Count
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return priorityQueue.Count;
                }
            }

            bool ICollection.IsSynchronized
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return priorityQueue.IsSynchronized;
                }
            }

            object ICollection.SyncRoot
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    // The sync root is the inner queue, not the scheduler. Locking it does not
                    // coordinate with the lock(this) used by the schedulers.
                    return priorityQueue;
                }
            }
        }
        #endregion //#Class_TaskQueue
    }
}
