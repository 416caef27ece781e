/*
 * Event data for a status change, carrying the Task and the status it held before.
 */
namespace Soft.Core.Tasks
{
	public class TaskStatusChangedEventArgs : TaskEventArgs
	{
		private TaskStatus mPrevStatus;

		public TaskStatusChangedEventArgs(Task task, TaskStatus prevStatus) : base(task)
		{
			this.mPrevStatus = prevStatus;
		}

		public TaskStatus PreviousStatus
		{
			get { return this.mPrevStatus; }
		}
	}
}
