/*
 * Contract for strategies that execute an action for the CommandBehaviorBinding held in Behavior,
 * given a parameter.
 */
namespace AttachedCommandBehavior
{
    public interface IExecutionStrategy
    {
        CommandBehaviorBinding Behavior { get; set; }

        void Execute(object parameter);
    }
}
