/*
 * Adapts delegates to ICommand so a view model can expose actions to WPF bindings. Execute calls
 * the stored action, CanExecute asks the optional predicate, and CanExecuteChanged is tied to
 * CommandManager.
 */
using System;
using System.Windows.Input;

namespace NPVideoTranscode
{
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="execute"></param>
        public DelegateCommand(Action<object> execute)
            : this(execute, null) { }

        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="execute"></param>
        /// <param name="canExecute"></param>
        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // An action is required. The text is passed as the exception's parameter name.
            if (execute == null)
                throw new ArgumentNullException("<命令执行内容不能为空>");
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// 获取是否可执行
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            // With no predicate, the command is always executable.
            return _canExecute == null || _canExecute(parameter);
        }

        /// <summary>
        /// 命令执行是否改变
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Handlers are forwarded to CommandManager.RequerySuggested, so WPF re-queries
            // CanExecute after its own input and focus changes and no manual raise is needed.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// 获取执行
        /// </summary>
        /// <param name="parameter"></param>
        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
