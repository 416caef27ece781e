/*
 * Backs the settings window by building a ParamConfig from the given AddConvertTaskOperator and
 * exposing it with two commands. OK saves the edited values through ParamConfig.Save, and Cancel
 * reverts them through ParamConfig.Cancel. Both then raise CloseEvent with null sender and
 * arguments, so handlers must not rely on either.
 */
using System;
using System.Windows.Input;

namespace NPVideoTranscode
{
    public class ConfigOperator
    {
        public event EventHandler CloseEvent;
        private ParamConfig _paramConfigOper;
        private readonly ICommand _okCmd;
        private readonly ICommand _cancleCmd;

        public ParamConfig ParamConfigOper
        {
            get { return _paramConfigOper; }
            set { _paramConfigOper = value; }
        }

        public ConfigOperator(AddConvertTaskOperator ato)
        {
            _paramConfigOper = new ParamConfig(ato);
            //初始化相关数据
            _okCmd = new DelegateCommand(para => ExOKCmd());
            _cancleCmd = new DelegateCommand(para => ExCancleCmd());
        }

        public ICommand OKCmd
        {
            get { return _okCmd; }
        }

        private void ExOKCmd()
        {
            if (_paramConfigOper != null)
            {
                _paramConfigOper.Save();
            }
            if (CloseEvent != null)
            {
                // Raised only after Save has finished, so listeners see the committed values.
                CloseEvent(null, null);
            }
        }

        public ICommand CancleCmd
        {
            get { return _cancleCmd; }
        }

        private void ExCancleCmd()
        {
            if (_paramConfigOper != null)
            {
                _paramConfigOper.Cancel();
            }
            if (CloseEvent != null)
            {
                CloseEvent(null, null);
            }
        }
    }
}
