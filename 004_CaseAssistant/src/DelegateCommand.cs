/*
 * Wraps a delegate as a WPF command, with an optional predicate that decides whether it may run;
 * change notification is left to WPF's CommandManager.
 */
using System;
using System.Windows.Input;

namespace CaseAssistant
{
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;
        /// <summary>
        /// Null means the command can always run.
        /// </summary>
        private readonly Predicate<object> _canExecute;
        public DelegateCommand(Action<object> execute)
            : this(execute, null)
        {

        }

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute( object parameter )
        {
            return _canExecute == null || _canExecute.Invoke(parameter);
        }

        /// <summary>
        /// Handlers go straight to CommandManager.RequerySuggested, so CanExecute is asked again
        /// whenever WPF suggests a requery; the command itself never raises the event.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }
        public void Execute(object parameter)
        {
            _execute.Invoke(parameter);
        }


    }
}
