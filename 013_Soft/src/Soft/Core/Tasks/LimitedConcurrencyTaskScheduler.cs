namespace Soft.Core.Tasks
{
    using System;
    using System.Collections.Generic;
    using System.Security;
    using System.Threading;
    using Workers;

    /// <summary>
    /// Provides a <see cref="Soft.Core.Tasks.TaskScheduler"/> that provides some control over the degree of concurrency allowed for running tasks.
    /// </summary>
    public sealed class LimitedConcurrencyTaskScheduler : TaskScheduler
    {
        private readonly List<TaskWorker> workers;
        private readonly int maximumConcurrency;

        /// <summary>
        /// Initializes an instance of the <code>LimitedConcurrencyTaskScheduler</code> class that uses generic values.
        /// </summary>
        /// <param name="maxDegreeOfParallelism">Indicates the maximum degree of concurrency to enable for this scheduler.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">The value supplied is less than 1.</exception>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public LimitedConcurrencyTaskScheduler(int maxDegreeOfParallelism)
        {
            // Values below 1 are rejected, so at least one worker can always be started.
            if (maxDegreeOfParallelism < 1)
                throw new ArgumentOutOfRangeException(StringTable.Strings.Get(24152));

            maximumConcurrency = maxDegreeOfParallelism;
            // Capacity equals the cap because QueueTask never adds workers past
            // MaximumConcurrency, so the list does not need to grow.
            workers = new List<TaskWorker>(MaximumConcurrency);
        }
        /// <summary>
        /// Gets the maximum concurrency level supported by this <see cref="Soft.Core.Tasks.TaskScheduler"/>.
        /// </summary>
        public override int MaximumConcurrency
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return maximumConcurrency;
            }
        }

        /// <summary>
        /// Provides an enumeration of all queued <see cref="Soft.Core.Tasks.Task">Task</see> instances currently assigned to the current <see cref="Soft.Core.Tasks.TaskScheduler">TaskScheduler</see>.
        /// </summary>
        /// <returns>An <code>IEnumerable</code> that contains all queued <see cref="Soft.Core.Tasks.Task">Task</see> instances currently assigned to the current <see cref="Soft.Core.Tasks.TaskScheduler">TaskScheduler</see>.</returns>
        /// <exception cref="NotSupportedException">The scheduler could not be locked.</exception>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected sealed override IEnumerable<Task> GetScheduledTasks()
        {
            bool tmp = false;
            try
            {
                // TryEnter without a timeout does not wait. If another thread holds the scheduler
                // lock, the call throws NotSupportedException instead of blocking.
                Monitor.TryEnter(this, ref tmp);
                if (tmp)
                {
                    // The live queue itself is returned, and the lock is released in finally
                    // before the caller enumerates it.
                    return TaskQueue;
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
            finally
            {
                if (tmp)
                    Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Called by the <see cref="Soft.Core.Tasks.Task">Task</see> instance when it has successfully completed; used for cleanup operations by the relevant scheduler.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override void NotityTermination()
        {
            // First pass: mark every worker killed and wake all threads waiting on this monitor,
            // so idle workers see the kill instead of waiting for a task.
            lock (this)
            {
                foreach (TaskWorker worker in workers)
                {
                    worker.Stop();
                }

                Monitor.PulseAll(this);
            }

            /*
            * First unblock consumers generally waiting for new task arrival and
            * after that block to wait for all workers to complete.
            */
            {
                {
                    // The second pass takes the last worker each round. The count is checked again
                    // under the lock because another thread may have emptied the list meanwhile.
                    while (workers.Count > 0)
                    {
                        TaskWorker worker = null;

                        lock (this)
                        {
                            if (workers.Count > 0)
                            {
                                int index = workers.Count - 1;
                                worker = workers[index];
                                worker.Stop();
                                workers.RemoveAt(index);
                                Monitor.PulseAll(this);
                            }
                        }
                        
                        if (worker != null)
                        {
                            // Join runs outside the lock, so a worker that needs this monitor to
                            // finish can still take it while this thread waits.
                            worker.Join();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Queues a <see cref="Soft.Core.Tasks.Task">Task</see> to the scheduler.
        /// </summary>
        /// <param name="task">The queued <see cref="Soft.Core.Tasks.Task">Task</see> to queue.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override void QueueTask(Task task)
        {
            lock (this)
            {
                TaskQueue.Push(task);

                // A new worker starts only when no thread is counted active and the cap is not
                // reached. For example, with MaximumConcurrency 100 and 100 workers, the task just
                // waits in the queue.
                if (!CheckThreadPoolIsFree() && workers.Count < MaximumConcurrency)
                {
                    TaskWorker newWorker = new TaskWorker(this);
                    workers.Add(newWorker);
                    newWorker.Start();
                }

                // One task was added, so one waiting thread is woken.
                Monitor.Pulse(this);
            }
        }
    }
}
