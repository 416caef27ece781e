/*
 * Runs one background thread that repeatedly takes a task from the scheduler's TaskQueue and
 * executes it. Start resets the stop flag and launches DispatchTask, Stop only sets the flag, and
 * Join blocks until the thread ends. The queue and ActiveThreads are touched only while holding
 * the monitor of the Scheduler object, and the task itself runs after that monitor is released.
 */
using System;
using System.Threading;
using Soft.Core.Tasks;

namespace Workers
{
    /// <summary>
    /// 工作线程
    /// </summary>
    internal sealed class TaskWorker
    {
        Thread thread;
        TaskScheduler Scheduler;
        /// <summary>
        /// Volatile, so a write by Stop on another thread is seen by the loop without a lock.
        /// </summary>
        volatile bool stopWorking;

        public TaskWorker(TaskScheduler Scheduler)
        {
            this.Scheduler = Scheduler;
        }

        public void Start()
        {
            this.stopWorking = false;
            this.thread = new System.Threading.Thread(DispatchTask);
            // A background thread does not keep the process alive once the foreground threads end.
            this.thread.IsBackground = true;
            this.thread.Start();
        }


        public void Stop()
        {
            this.stopWorking = true;
        }


        public void Join()
        {
            this.thread.Join();
        }

        /// <summary>
        /// 工作线程分发Task的主过程
        /// </summary>
        void DispatchTask()
        {
            while (true)
            {
                try
                {
                    while (!this.stopWorking)
                    {
                        Task task = null;
                        bool obtainLock = false;

                        try
                        {
                            System.Threading.Monitor.Enter(Scheduler, ref obtainLock);
                            // Either break leaves the inner loop; the finally still releases the
                            // monitor, and the outer loop then ends at its final break.
                            if (this.stopWorking)
                            {
                                break;
                            }
                            if (this.Scheduler.TaskQueue.Count == 0)
                            {
                                ++Scheduler.ActiveThreads;
                                // Wait releases the monitor and returns only after the Scheduler
                                // object is pulsed; Stop does not pulse it, so a waiting worker
                                // notices the flag on the next pulse.
                                System.Threading.Monitor.Wait(Scheduler);
                                --Scheduler.ActiveThreads;
                            }

                            if (this.stopWorking)
                            {
                                break;
                            }

                            // Rechecked because the wait can end with the queue empty, for
                            // instance when another worker already took the task; task then stays
                            // null for this pass.
                            if (this.Scheduler.TaskQueue.Count > 0)
                            {
                                task = this.Scheduler.TaskQueue.Pop();
                            }
                        }
                        finally
                        {
                            if (obtainLock)
                            {
                                System.Threading.Monitor.Exit(Scheduler);
                            }
                        }

                        if (task != null)
                        {
                            Scheduler.TryExecuteTask(task);
                        }
                        // A one-second pause after every pass, whether or not a task ran.
                        Thread.Sleep(1000);
                    }
                }
                catch (ThreadAbortException)
                {
                    // The abort is cancelled with ResetAbort, and the thread leaves through the
                    // break below.
                    Stop();
                    Thread.ResetAbort();
                }
                catch (Exception e)
                {
                    // Any other exception is reported, and the outer loop restarts the dispatch
                    // loop.
                    TaskApplication.OnThreadException(e);
                    continue;
                }
                break;
            }
        }
    }
}
