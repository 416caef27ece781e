/*
 * Event data carrying the single Task an event concerns, set once at construction.
 */
using System;

namespace Soft.Core.Tasks
{
	public class TaskEventArgs : EventArgs
	{
		private Task mTask;

		public TaskEventArgs(Task task)
		{
			this.mTask = task;
		}

		public Task Task
		{
			get { return this.mTask; }
		}
	}
}
