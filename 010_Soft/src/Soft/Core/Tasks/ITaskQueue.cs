/*
 * Contract for a queue of Task objects that can be enumerated, counted, searched and edited,
 * raising an event whenever a task is added or removed.
 */
using System;
using System.Collections.Generic;

namespace Soft.Core.Tasks
{
    public interface ITaskQueue : IEnumerable<Task>, System.Collections.ICollection
    {
        void Clear();

        Boolean Contains(Task task);

        void Push(Task task);

        Task Peek();

        Task Pop();

        Boolean Remove(Task task);

        event EventHandler<TaskEventArgs> TaskAdded;
        event EventHandler<TaskEventArgs> TaskRemoved;
    }
}
