/*
 * Event arguments that carry the Task an event concerns and are read-only after construction. The
 * status form adds the status held before the change, and the progress form adds a percentage.
 * TaskApplication forwards them unchanged, with their Task as sender.
 */
using System;

namespace Soft.Core.Tasks
{
    public class TaskEventArgs : EventArgs
    {
        Task task;
        public Task Task
        {
            get
            {
                return task;
            }
        }

        public TaskEventArgs(Task task)
        {
            this.task = task;
        }
    }

    public class TaskStatusChangedEventArgs : TaskEventArgs
    {
        TaskStatus prevStatus;
        public TaskStatus PreviousStatus
        {
            get
            {
                return prevStatus;
            }
        }

        public TaskStatusChangedEventArgs(Task task, TaskStatus prevStatus) : base(task)
        {
            this.prevStatus = prevStatus;
        }
    }

    public class TaskProgressChangedEventArgs : TaskEventArgs
    {
        int progressPercentage;
        public int ProgressPercentage
        {
            get
            {
                return progressPercentage;
            }
        }

        public TaskProgressChangedEventArgs(Task task, int progressPercentage) : base(task)
        {
            // Stored exactly as passed; nothing here limits it to the range 0 to 100.
            this.progressPercentage = progressPercentage;
        }
    }
}
