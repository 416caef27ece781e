/*
 * Adapts a pair of delegates to WPF's ICommand. Execute passes the parameter to the stored action,
 * and CanExecute asks the optional predicate, answering true when none was given. The command
 * raises no change notifications itself. They come from CommandManager.RequerySuggested, so bound
 * controls re-query whenever WPF signals that command state may have changed.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace VideoEditCommon
{
    /// <summary>
    /// 委托命令实现类
    /// </summary>
    public class DelegateCommand : ICommand
    {
        /// <summary>
        /// 执行函数
        /// </summary>
        private readonly Action<object> _execute;
        /// <summary>
        /// 执行过程中不可用检测函数
        /// </summary>
        private readonly Predicate<object> _canExecute;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="execute">执行函数</param>
        public DelegateCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="execute">执行函数</param>
        /// <param name="canExecute">执行过程中不可用检测函数</param>
        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // The action is required; the predicate may be null.
            if (execute == null)
            { throw new ArgumentNullException("\"execute\"不能为null"); }

            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// 是否能够执行，启用控件
        /// </summary>
        /// <param name="parameter">源对象</param>
        /// <returns>判断标志，false：不能执行，控件不可用；true：控件可用</returns>
        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            return _canExecute == null ? true : _canExecute(parameter);
        }

        /// <summary>
        /// 是否能够执行状态改变通知
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Subscribing here subscribes to the global requery event, so
            // CommandManager.InvalidateRequerySuggested re-checks every command built this way.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// 执行函数实现
        /// </summary>
        /// <param name="parameter">参数</param>       
        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
