/*
 * A Task subtype created from a sequence of child tasks that supplies its own Execute override.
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
