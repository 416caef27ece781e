/*
 * Runs queued work items one at a time, in order, on a single dedicated thread. Invoke enqueues
 * under a lock and signals an auto-reset event. The worker takes items and passes each to the
 * supplied delegate, and it waits on the event when the queue is empty. Start must run before
 * Stop, which sets the isRunning flag, wakes the worker, joins it and closes the event.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Soft.Core
{
	public sealed class BackgroundInvoker<T> : IDisposable
	{
		private object syncLock = new object();

		/// <summary>
		/// Set to true by Stop, and the worker loop exits once it sees true.
		/// </summary>
		private bool isRunning;

		private Queue<T> taskQueue = new Queue<T>();
		private EventWaitHandle waitHandle = new AutoResetEvent(false);
		private Thread invokerThread;
		private BackgroundMethodInvoker<T> methodInvoker;

		public BackgroundInvoker(BackgroundMethodInvoker<T> methodInvoker)
		{
			this.methodInvoker = methodInvoker;
		}

		public void Invoke(T task)
		{
			bool lockTaken = false;
			object @this = null;
			try
			{
				Monitor.Enter(@this = syncLock, ref lockTaken);
				this.taskQueue.Enqueue(task);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(@this);
				}
			}
			// The signal is sent outside the lock. Because the event auto-resets, several Invoke
			// calls made before the worker wakes merge into one signal. That is enough, since the
			// worker checks the queue again before every wait.
			this.waitHandle.Set();
		}

		public void Start()
		{
			this.invokerThread = new Thread(InvokeThreadHandler);
			this.invokerThread.Start();
		}

		public void Stop()
		{
			// A second Stop, or Dispose after Stop, returns here, so the join and the close happen
			// only once.
			if (this.isRunning)
			{
				return;
			}
			this.isRunning = true;
			this.waitHandle.Set();
			// Waits for the item in progress to finish. Items still queued are not run once the
			// flag is set.
			this.invokerThread.Join();
			this.waitHandle.Close();
		}

		public void Dispose()
		{
			this.Stop();
		}

		private void InvokeThreadHandler()
		{
			object @this = null;
			while (!this.isRunning)
			{
				T task = default(T);
				bool hasTask = false;
				bool lockTaken = false;
				try
				{
					Monitor.Enter(@this = this.syncLock, ref lockTaken);
					if (this.taskQueue.Count > 0)
					{
						task = this.taskQueue.Dequeue();
						hasTask = true;
					}
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(@this);
					}
				}
				if (hasTask)
				{
					// The delegate runs outside the lock, so Invoke can keep enqueuing while an
					// item is being handled.
					this.methodInvoker(task);
				}
				else
				{
					this.waitHandle.WaitOne();
				}
			}
		}
	}
}
