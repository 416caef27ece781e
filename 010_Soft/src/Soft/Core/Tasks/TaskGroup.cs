/*
 * Declares a Task subclass whose constructor accepts a sequence of child tasks.
 */
using System.Collections.Generic;

namespace Soft.Core.Tasks
{
	public class TaskGroup : Task
	{
		public TaskGroup(IEnumerable<Task> childTasks)
		{
		}

		protected override void Execute()
		{
		}
	}
}
