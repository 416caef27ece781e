/*
 * States a task moves through, from creation and running to completion, cancellation or fault.
 */
namespace Soft.Core.Tasks
{
    public enum TaskStatus
    {
        Created,

        WaitingToRun,

        Running,

        RanToCompletion,

        Canceled,

        Faulted
    }
}
