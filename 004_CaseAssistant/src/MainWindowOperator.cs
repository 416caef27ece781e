/*
 * View model for the main window's chrome, acting on the control passed to its constructor. The
 * close, minimize and settings commands are created on first access and cached, so bindings always
 * receive the same ICommand instance. IsMaxState switches the window between maximized and normal
 * and raises a change notification. The settings command opens a modal SystemConfig dialog.
 */
using System.Windows;
using System.Windows.Input;
using BraviVel.Model.Data;
using Soft.Language;

namespace CaseAssistant
{
    public class MainWindowOperator : ViewModelBase
    {
        #region 字段

        private readonly IControlBase _owerControl;

        #endregion

        #region 构造函数

        public MainWindowOperator(IControlBase control)
        {
            _owerControl = control;
        }

        #endregion

        #region 属性

        private ICommand _closeCmd;
        public ICommand CloseCmd
        {
            get
            {
                // The ?? operator builds the command only on the first get, and OnClosed ignores
                // the command parameter.
                return _closeCmd ?? (_closeCmd = new DelegateCommand(p => OnClosed(p)));
            }
        }

        private void OnClosed(object sender)
        {
            _owerControl.Close();
        }

        private ICommand _minimizedCmd;
        public ICommand MinimizedCmd
        {
            get
            {
                return _minimizedCmd ?? (_minimizedCmd = new DelegateCommand(p => OnMinimized(p)));
            }
        }

        private void OnMinimized(object sender)
        {
            _owerControl.WindowState = WindowState.Minimized;
        }

        private bool _isMaxState = false;
        public bool IsMaxState
        {
            get
            {
                return _isMaxState;
            }
            // True maximizes the window, false restores it to Normal.
            set
            {
                _isMaxState = value;
                // Without an owner control only the flag changes, and the notification still
                // fires.
                if (_owerControl != null)
                {
                    _owerControl.WindowState = value ? WindowState.Maximized : WindowState.Normal;
                }

                NotifyChange("IsMaxState");
            }
        }

        private ICommand _sytemSettingCmd;
        public ICommand SytemSettingCmd
        {
            get
            {
                return _sytemSettingCmd ?? (_sytemSettingCmd = new DelegateCommand(p => OnSetting(p)));
            }
        }

        private void OnSetting(object obj)
        {
            // A new dialog is built on each invocation, and ShowDialog blocks until it closes.
            SystemConfig config = new SystemConfig();
            config.ShowDialog();
        }

        #endregion
    }
}
