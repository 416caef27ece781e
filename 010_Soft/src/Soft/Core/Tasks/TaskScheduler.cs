using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Soft.Core.Tasks
{
	/// <summary>
	/// Represents the abstract base class that all the schedulers must implement.
	/// </summary>
	public abstract class TaskScheduler
	{
		/// <summary>
		/// The task scheduler id count
		/// </summary>
		internal static Int32 idCounter = 0;
		/// <summary>
		/// Shared instance, created once in the static constructor with a concurrency limit of 100.
		/// </summary>
		private static readonly TaskScheduler mDefaultInstance;
		private ITaskQueue mTaskQueue;
		private Int32 mId;
		internal Int32 freeThreadCount;

		#region PriorityTaskQueue class

		/// <summary>
		/// The default queue. It wraps PriorityQueue and raises TaskAdded and TaskRemoved, which
		/// the scheduler uses to set task status.
		/// </summary>
		private class PriorityTaskQueue : ITaskQueue, IEnumerable<Task>, System.Collections.IEnumerable, System.Collections.ICollection
		{
			private readonly PriorityQueue<Task> mTasks;

			#region ITaskQueue Members

			void ITaskQueue.Clear()
			{
				this.mTasks.Clear();
			}

			Boolean ITaskQueue.Contains(Task item)
			{
				return this.mTasks.Contains(item);
			}

			void ITaskQueue.Push(Task item)
			{
				this.mTasks.Push(item);
				// Raised after the push, so handlers already see the task in the queue.
				this.OnTaskAdded(new TaskEventArgs(item));
			}

			Task ITaskQueue.Peek()
			{
				return this.mTasks.Peek();
			}

			Task ITaskQueue.Pop()
			{
				// Pop raises no event, so a task taken out for execution keeps WaitingToRun and is
				// not marked Canceled.
				return this.mTasks.Pop();
			}

			Boolean ITaskQueue.Remove(Task item)
			{
				// The event fires only if the task was actually queued, so removing an absent task
				// leaves its status unchanged.
				if (this.mTasks.Remove(item))
				{
					this.OnTaskRemoved(new TaskEventArgs(item));
					return true;
				}
				else
				{
					return false;
				}
			}

			#endregion

			#region IEnumerable<Task> Members

			IEnumerator<Task> IEnumerable<Task>.GetEnumerator()
			{
				return this.mTasks.GetEnumerator();
			}

			#endregion

			#region IEnumerable Members

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<Task>)this).GetEnumerator();
			}

			#endregion

			#region ICollection Members

			void System.Collections.ICollection.CopyTo(Array array, Int32 index)
			{
				this.mTasks.CopyTo(array, index);
			}

			Int32 System.Collections.ICollection.Count
			{
				get { return this.mTasks.Count; }
			}

			Boolean System.Collections.ICollection.IsSynchronized
			{
				get { return this.mTasks.IsSynchronized; }
			}

			Object System.Collections.ICollection.SyncRoot
			{
				// The wrapped queue itself serves as the lock object.
				get { return this.mTasks; }
			}

			#endregion

			public event EventHandler<TaskEventArgs> TaskAdded;

			public event EventHandler<TaskEventArgs> TaskRemoved;

			private void OnTaskAdded(TaskEventArgs e)
			{
				if (this.TaskAdded != null)
				{
					this.TaskAdded(this, e);
				}
			}

			private void OnTaskRemoved(TaskEventArgs e)
			{
				if (this.TaskRemoved != null)
				{
					this.TaskRemoved(this, e);
				}
			}

			public PriorityTaskQueue()
			{
				this.mTasks = new PriorityQueue<Task>();
			}
		}

		#endregion

		static TaskScheduler()
		{
			TaskScheduler.idCounter = 0;
			TaskScheduler.mDefaultInstance = new LimitedConcurrencyTaskScheduler(100);
		}

		#region Public members

		public static TaskScheduler Default
		{
			get { return TaskScheduler.mDefaultInstance; }
		}

		public Int32 Id
		{
			get
			{
				// A value of 0 means no id has been assigned yet, so the id is assigned lazily on
				// first read.
				if (this.mId == 0)
				{
					Int32 id;
					do
					{
						id = Interlocked.Increment(ref TaskScheduler.idCounter);
					}
					while (id == 0);
					// If two threads race, only the first CompareExchange wins and the other id is
					// discarded. This can leave gaps in the sequence, but each scheduler keeps a
					// single id.
					Interlocked.CompareExchange(ref this.mId, id, 0);
				}

				return this.mId;
			}
		}

		#endregion

		#region Protecred members

		protected abstract IEnumerable<Task> GetScheduledTasks();

		protected internal abstract void NotityTermination();

		public virtual Int32 MaximumConcurrency
		{
			get { return Int32.MaxValue; }
		}

		protected internal abstract void QueueTask(Task task);

		protected internal ITaskQueue TaskQueue
		{
			get
			{
				// The queue is created lazily, so the status handlers are attached only once per
				// scheduler.
				if (this.mTaskQueue == null)
				{
					this.mTaskQueue = this.CreateTaskQueue();
					// A queued task becomes WaitingToRun. A task removed through Remove becomes
					// Canceled, but Pop does not trigger this.
					this.mTaskQueue.TaskAdded += (sender, e) => e.Task.Status = TaskStatus.WaitingToRun;
					this.mTaskQueue.TaskRemoved += (sender, e) => e.Task.Status = TaskStatus.Canceled;
				}

				return this.mTaskQueue;
			}
		}

		/// <summary>
		/// Creates the task queue that this scheduler will use for storing 
		/// queued tasks for execution.
		/// </summary>
		/// <returns>
		/// An instance of <see cref="ITaskQueue"/> that implements futher the collection engine for this scheduler.
		/// </returns>
		/// <remarks>
		/// Override this method to custumize the task collection used by the scheduler.
		/// </remarks>
		protected virtual ITaskQueue CreateTaskQueue()
		{
			return new PriorityTaskQueue();
		}

		/// <summary>
		/// Check if the ThreadPool is free.
		/// Note : This method must be called in redefinition of the QueueTask method.
		/// </summary>
		/// <returns>true if ThreadPool is free, false otherwise</returns>
		protected Boolean CheckThreadPoolIsFree()
		{
			// freeThreadCount is not changed in this class. Derived schedulers are expected to
			// keep it current.
			return this.freeThreadCount > 0;
		}

		/// <summary>
		/// Attempts to remove a previously scheduled task from the scheduler.
		/// Note : This method must be called in redefinition of the TryDequeue method.
		/// </summary>
		/// <param name="task"></param>
		/// <returns>return true if task has execution has been canceled</returns>
		protected internal virtual Boolean TryDequeue(Task task)
		{
			// Locks on the scheduler instance. Overrides that touch the queue should take the same
			// lock.
			lock (this)
			{
				return this.TaskQueue.Remove(task);
			}
		}

		/// <summary>
		/// Determines whether the provided <see cref="Task"/> can be executed synchronously
		/// in this call, and if it can, executes it.
		/// </summary>
		/// <param name="task">The to task be executed.</param>
		/// <returns>
		/// A Boolean value indicating whether the task was executed inline.
		/// </returns>
		/// <remarks>
		/// This is an advanced method that is typically used to target synchronous completion
		/// of a given task that has not yet started execution asynchronously.
		/// </remarks>
		/// <exception cref="InvalidOperationException">Thrown when <paramref name="task"/> is not associated to the scheduler.</exception>
		protected internal Boolean TryExecuteTask(Task task)
		{
			// Only a task bound to this scheduler may run inline here. Any other task throws.
			if (task.GetScheduler() != this)
			{
				throw new InvalidOperationException(StringResolver.Deobfuscate(3314));
			}

			return task.TryExecute();
		}

		#endregion
	}
}
