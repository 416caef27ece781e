/*
 * Wraps one delegate as a WPF command: Execute hands the binding's parameter straight to it, and
 * CanExecute answers true, so a bound control is never disabled by the command.
 */
using System;
using System.Windows.Input;

namespace BraviVel.ViewModel
{
    /// <summary>
    /// A command that runs the view model's method with the binding's parameter.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;

        public DelegateCommand(Action<object> execute)
        {
            _execute = execute;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        /// <summary>
        /// Handlers join CommandManager's global requery event, so WPF asks CanExecute again on its
        /// own cycle.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }
}
