using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Soft.Core.Tasks
{
	/// <summary>
	/// Represents the application that manages the <see cref="Task"/> objects.
	/// </summary>
	public sealed class TaskApplication
	{
		#region Collection classes

		/// <summary>
		/// Represents a collection of <see cref="Task"></see> objects.
		/// </summary>
		public class TaskCollection : IEnumerable<Task>, ICollection
		{
			/// <summary>
			/// Keyed by Task.Id, so two tasks with the same id cannot both be registered;
			/// Dictionary.Add throws on the second.
			/// </summary>
			private Dictionary<Int32, Task> mTasks;

			/// <summary>
			/// Initializes a new instance of the <see cref="TaskCollection"/> class.
			/// </summary>
			public TaskCollection()
			{
				this.mTasks = new Dictionary<Int32, Task>();
			}

			/// <summary>
			/// Gets the <see cref="Task"/> with the specified id.
			/// </summary>
			/// <param name="id">The id of the task.</param>
			/// <returns></returns>
			public Task this[Int32 id]
			{
				get
				{
					Task task;
					// An unknown id returns null instead of throwing, because TryGetValue leaves
					// the out value at its default.
					this.mTasks.TryGetValue(id, out task);
					return task;
				}
			}

			/// <summary>
			/// Gets the number of elements contained in the <see cref="TaskCollection"/>.
			/// </summary>
			/// <value>The count.</value>
			public Int32 Count
			{
				get { return this.mTasks.Count; }
			}

			#region ICollection Members

			Boolean ICollection.IsSynchronized
			{
				get { return false; }
			}

			Object ICollection.SyncRoot
			{
				get { return null; }
			}

			void ICollection.CopyTo(Array array, Int32 index)
			{
				((ICollection)this.mTasks.Values).CopyTo(array, index);
			}

			#endregion

			#region IEnumerable Members

			IEnumerator IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}

			#endregion

			/// <summary>
			/// Determines whether the specified task is contained in this collection.
			/// </summary>
			/// <param name="Task">The task.</param>
			/// <returns>
			/// 	<c>true</c> if the specified task is contained in this collection; otherwise, <c>false</c>.
			/// </returns>
			public Boolean Contains(Task Task)
			{
				// This is a linear scan over the values that compares tasks, not ids, so its cost
				// grows with the number of registered tasks.
				return this.mTasks.Values.Contains(Task);
			}

			#region IEnumerable<Task> Members

			/// <summary>
			/// Returns an enumerator that iterates through the collection.
			/// </summary>
			/// <returns>A <see cref="IEnumerator"/> that can be used to iterate through the collection.</returns>
			public IEnumerator<Task> GetEnumerator()
			{
				return this.mTasks.Values.GetEnumerator();
			}

			#endregion

			/// <summary>
			/// Throws ArgumentException if a task with the same id is already present.
			/// </summary>
			internal void AddTask(Task Task)
			{
				this.mTasks.Add(Task.Id, Task);
			}

			internal void RemoveTask(Task Task)
			{
				// Removing an id that is not present does nothing, and the false result is
				// ignored.
				this.mTasks.Remove(Task.Id);
			}
		}

		#endregion

		#region Sigleton

		static Boolean mInitialized;
		static readonly Object mLock = new Object();
		static TaskCollection mTasks;

		/// <summary>
		/// Initializes the <see cref="TaskApplication"/> class.
		/// </summary>
		static TaskApplication()
		{
			mTasks = new TaskApplication.TaskCollection();
		}

		/// <summary>
		/// Initiates the application's task handling.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// Thrown if a task queue has already been initiated for the application.
		/// </exception>
		/// <example>The following example illustrates how to initiate the application pending task queue on which is run a task queue.
		/// <code>
		/// using System;
		/// using Soft.Core.Tasks;
		/// 
		/// class Example
		/// {
		///		static void Main(String[] args)
		///		{
		///			Task task = new TaskQueue();
		///			TaskApplication.Run();
		///			Console.WriteLine("Start to execute queue.");
		///			task.Start();
		///			Console.WriteLine("Return from Queue.Execute() method.");
		///		}
		/// }
		/// </code>
		/// </example>
		public static void Run()
		{
			// The check and the set happen under one lock, so only one of several concurrent
			// callers succeeds and the others throw.
			lock (mLock)
			{
				if (mInitialized)
				{
					throw new InvalidOperationException(StringResolver.Deobfuscate(3102));
				}

				mInitialized = true;
			}
		}

		/// <summary>
		/// Initiates the application's task handling and starts the specified task.
		/// </summary>
		/// <param name="task">The task.</param>
		/// <exception cref="InvalidOperationException">
		/// Thrown if a task queue has already been initiated for the application.
		/// </exception>
		/// <example>The following example illustrates how to initiate the application pending task queue on which is run a task queue.
		/// <code>
		/// using System;
		/// using Soft.Core.Tasks;
		/// 
		/// class Example
		/// {
		///		static void Main(String[] args)
		///		{
		///			Task task = new TaskQueue();
		///			Console.WriteLine("Start to execute queue.");
		///			TaskApplication.Run(task);
		///			Console.WriteLine("Return from Queue.Execute() method.");
		///		}
		/// }
		/// </code>
		/// </example>
		public static void Run(Task task)
		{
			// Run() is called first, so a second call throws before the task is examined. If the
			// task is a background task, the application stays marked as initiated even though
			// this method throws.
			Run();

			if (task.IsBackground)
			{
				throw new InvalidOperationException(StringResolver.Deobfuscate(3180));
			}

			task.Start();
		}

		/// <summary>
		/// Marks the application's task handling as stopped.
		/// </summary>
		public static void Exit()
		{
			lock (mLock)
			{
				// Calling this when not initiated does nothing. Afterwards Run may be called
				// again.
				if (mInitialized)
				{
					mInitialized = false;
				}
			}
		}

		#endregion

		#region Static members

		public static TaskCollection Tasks
		{
			get { return mTasks; }
		}

		public static TaskCollection RunningTasks
		{
			get { return null; }
		}

		public static event EventHandler<TaskStatusChangedEventArgs> TaskStatusChanged;

		public static event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;

		public static event ThreadExceptionEventHandler ThreadException;

		/// <summary>
		/// The event is raised with a null sender. With no subscribers the exception is not passed
		/// on anywhere.
		/// </summary>
		public static void OnThreadException(Exception e)
		{
			if (ThreadException != null)
			{
				ThreadException(null, new ThreadExceptionEventArgs(e));
			}
		}

		internal static void RegisterTask(Task task)
		{
			// Tasks can only be registered between Run and Exit.
			if (!mInitialized)
			{
				throw new InvalidOperationException(StringResolver.Deobfuscate(3244));
			}

			// Handlers are attached before the task is added. If AddTask throws on a duplicate id,
			// these handlers stay attached.
			task.StatusChanged += OnTaskStatusChanged;
			task.ProgressChanged += OnTaskProgressChanged;
			mTasks.AddTask(task);
		}

		internal static void UnregisterTask(Task task)
		{
			// Detaching a handler that was never attached is allowed for C# events and has no
			// effect.
			task.StatusChanged -= OnTaskStatusChanged;
			task.ProgressChanged -= OnTaskProgressChanged;

			mTasks.RemoveTask(task);
		}

		/// <summary>
		/// Raised again with the task as sender instead of the original sender, so
		/// application-level subscribers get the task directly.
		/// </summary>
		static void OnTaskStatusChanged(object sender, TaskStatusChangedEventArgs e)
		{
			if (TaskStatusChanged != null)
			{
				TaskStatusChanged(e.Task, e);
			}
		}

		/// <summary>
		/// Same as for status changes: the task becomes the sender.
		/// </summary>
		static void OnTaskProgressChanged(object sender, TaskProgressChangedEventArgs e)
		{
			if (TaskProgressChanged != null)
			{
				TaskProgressChanged(e.Task, e);
			}
		}

		#endregion
	}
}
