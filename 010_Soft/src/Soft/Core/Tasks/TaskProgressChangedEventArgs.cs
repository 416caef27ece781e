/*
 * Pairs a Task with an integer progress percentage; TaskApplication re-raises it through
 * TaskProgressChanged with the task as sender.
 */
using System;

namespace Soft.Core.Tasks
{
	public class TaskProgressChangedEventArgs : TaskEventArgs
	{
		private Int32 mProgressPercentage;

		public TaskProgressChangedEventArgs(Task task, Int32 progressPercentage) : base(task)
		{
			this.mProgressPercentage = progressPercentage;
		}

		public Int32 ProgressPercentage
		{
			get { return this.mProgressPercentage; }
		}
	}
}
