/*
 * Gathers five configuration objects behind one dialog: the upload view library, capture, file
 * association, system and hot-key settings. The constructor creates all five, and it also builds
 * the OK and Cancel commands that act on them. OK saves the objects in a fixed order, and the
 * hot-key save can stop it before the system settings are saved and before CloseEvent is raised,
 * which leaves the view open. Cancel calls Cancel on every object and then always raises
 * CloseEvent. TabSelectedIndex is the only property that raises a change notification, so the view
 * is not told when another property's setter swaps in a new object.
 */
using BraviVel.Model;
using BraviVel.Model.Common;
using System;
using System.Windows;
using System.Windows.Input;

namespace BraviVel.ViewModel
{
    /// <summary>
    /// 配置工具总操作类逻辑
    /// </summary>
    public class ConfigOperator : ViewModelBase
    {
        /// <summary>
        /// Starts at 0 from the constructor, so the first tab is selected when the view opens.
        /// </summary>
        private int _tabSelectedIndex;
        private UploadViewLibConfig _viewLibCfg;
        private FileAssociateOperator _fileAssociateOper;
        private CaptureConfigOperator _captureConfigOper;
        private SysConfig _sysConfigCfg;
        private PlayHotKeyConfig _playHotKeyConfigCfg;

        /// <summary>
        /// Tab页选中index
        /// </summary>
        public int TabSelectedIndex
        {
            get { return _tabSelectedIndex; }
            set { _tabSelectedIndex = value; NotifyChange("TabSelectedIndex");  }
        }


        /// <summary>
        /// 上传图片库配置
        /// </summary>
        public UploadViewLibConfig ViewLibCfg
        {
            get { return _viewLibCfg; }
            set { _viewLibCfg = value; }
        }

        /// <summary>
        /// 文件关联操作类
        /// </summary>
        public FileAssociateOperator FileAssociateOper
        {
            get { return _fileAssociateOper; }
            set { _fileAssociateOper = value; }
        }


        /// <summary>
        /// 截图配置操作类
        /// </summary>
        public CaptureConfigOperator CaptureConfigOper
        {
            get { return _captureConfigOper; }
            set { _captureConfigOper = value; }
        }

        /// <summary>
        /// 系统设置配置算类
        /// </summary>
        public SysConfig SysConfigCfg
        {
            get { return _sysConfigCfg; }
            set { _sysConfigCfg = value; }
        }


        /// <summary>
        /// 系统热键配置类
        /// </summary>
        public PlayHotKeyConfig PlayHotKeyConfigCfg
        {
            get { return _playHotKeyConfigCfg; }
            set { _playHotKeyConfigCfg = value; }
        }

        public ConfigOperator()
        {
            this._tabSelectedIndex = 0;
            this._fileAssociateOper = new FileAssociateOperator();
            this._captureConfigOper = new CaptureConfigOperator();
            this._sysConfigCfg = new SysConfig();
            this._playHotKeyConfigCfg = new PlayHotKeyConfig();
            this._viewLibCfg = new UploadViewLibConfig();
            // The commands are built once here into readonly fields, so they stay bound to this
            // instance's sub-objects even if those sub-objects are later replaced through the
            // setters.
            this._okCmd = new DelegateCommand(OKCmdExecute);
            this._cancleCmd = new DelegateCommand(CancleCmdExecute);
        }


        //-----ok command
        private readonly ICommand _okCmd;
        public ICommand OKCmd
        {
            get
            {
                return _okCmd;
            }
        }
        private void OKCmdExecute(object p)
        {
            ExOKCmd();
        }
        /// <summary>
        /// The view library, capture and file association saves run with no check on their outcome,
        /// and they happen before the hot-key save, so a later hot-key failure does not undo them.
        /// </summary>
        private void ExOKCmd()
        {
            // The view library is saved through its SaveCmd command with a null parameter rather
            // than by a direct method call.
            if (_viewLibCfg != null) _viewLibCfg.SaveCmd.Execute(null);
            if (_captureConfigOper != null) _captureConfigOper.Save();
            if (_fileAssociateOper != null) _fileAssociateOper.Save();

            // When the hot-key Save returns false, the method returns at once: the system settings
            // are not saved and CloseEvent is not raised, so the dialog stays open.
            if (_playHotKeyConfigCfg != null)
                if (!_playHotKeyConfigCfg.Save())
                    return;

            if (_sysConfigCfg != null) _sysConfigCfg.Save();

            // The sender and the args are both passed as null, so handlers must not depend on
            // them.
            if (CloseEvent != null) CloseEvent(null, null);
        }

        //------cancle command
        private readonly ICommand _cancleCmd;
        public ICommand CancleCmd
        {
            get
            {
                return _cancleCmd;
            }
        }
        private void CancleCmdExecute(object p)
        {
            ExCancleCmd();
        }

        /// <summary>
        /// Unlike OK, nothing here can stop the sequence: every non-null object is cancelled, and
        /// then the close is raised.
        /// </summary>
        private void ExCancleCmd()
        {
            if (_viewLibCfg != null) _viewLibCfg.CancelCmd.Execute(null);
            if (_captureConfigOper != null) _captureConfigOper.Cancel();
            if (_fileAssociateOper != null) _fileAssociateOper.Cancel();
            if (_playHotKeyConfigCfg != null) _playHotKeyConfigCfg.Cancel();
            if (_sysConfigCfg != null) _sysConfigCfg.Cancel();
            if (CloseEvent != null) CloseEvent(null, null);   
        }

        /// <summary>
        /// 关闭视图事件
        /// </summary>
        public event EventHandler CloseEvent;
    }
}
