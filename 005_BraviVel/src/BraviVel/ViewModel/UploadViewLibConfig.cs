/*
 * Edits the upload server ip, port and platform id: the constructor loads them from
 * GlobalConfig.NomalConfig, the properties hold edits with change notification, SaveCmd writes
 * back changed keys and then calls UploadConfig.LoadConfig, and CancelCmd restores any value that
 * differs from the store.
 */
using System.Windows.Input;

namespace BraviVel.ViewModel
{
    /// <summary>
    /// 上传图片配置
    /// </summary>
    public class UploadViewLibConfig : ViewModelBase
    {
        private ICommand _saveCmd;
        private ICommand _cancelCmd;
        private string _ip;
        private string _port;
        private string _platId;

        /// <summary>
        /// 上传图片配置构造方法
        /// </summary>
        public UploadViewLibConfig()
        {
            // Each key is read with a second argument, and the save and cancel comparisons below
            // repeat the same arguments, so they compare against the same reads the constructor
            // made.
            Ip = GlobalConfig.NomalConfig["ip", "", false];
            Port = GlobalConfig.NomalConfig["port", "", false];
            PlatId = GlobalConfig.NomalConfig["platid", "015112512182005870106001DFDC60", false];

        }
        #region 方法

        /// <summary>
        /// 保存命令
        /// </summary>
        public ICommand SaveCmd
        {
            // _saveCmd is never assigned in this class, so each read of SaveCmd builds a new
            // DelegateCommand; CancelCmd works the same way.
            get { return _saveCmd ?? new DelegateCommand(SaveCmdExcute); }
        }
        /// <summary>
        /// 保存执行方法
        /// </summary>
        /// <param name="obj"></param>
        private void SaveCmdExcute(object obj)
        {
            // String != compares by value, so a key is written only when its text differs from the
            // stored one.
            if (GlobalConfig.NomalConfig["ip", "", false] != _ip)
            {
                GlobalConfig.NomalConfig["ip", false] = _ip;
            }
            if (GlobalConfig.NomalConfig["port", "", false] != _port)
            {
                GlobalConfig.NomalConfig["port", false] = _port;
            }
            if (GlobalConfig.NomalConfig["platid", "015112512182005870106001DFDC60", false] != _platId)
            {
                GlobalConfig.NomalConfig["platid", false] = _platId;
            }
            // Called after the writes, whether or not any key changed.
            UploadConfig.LoadConfig();
        }

        /// <summary>
        /// 取消命令
        /// </summary>
        public ICommand CancelCmd
        {
            get { return _cancelCmd ?? new DelegateCommand(CancelCmdExcute); }
        }

        /// <summary>
        /// 取消执行方法
        /// </summary>
        /// <param name="obj"></param>
        private void CancelCmdExcute(object obj)
        {
            // Only fields that differ are reset, through the properties so the view is notified;
            // the reads inside use the indexer form without the second argument.
            if (GlobalConfig.NomalConfig["ip", "", false] != _ip)
            {
                Ip = GlobalConfig.NomalConfig["ip", false];
            }
            if (GlobalConfig.NomalConfig["port", "", false] != _port)
            {
                Port = GlobalConfig.NomalConfig["port", false];
            }
            if (GlobalConfig.NomalConfig["platid", "015112512182005870106001DFDC60", false] != _platId)
            {
                PlatId = GlobalConfig.NomalConfig["platid", false];
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// IP
        /// </summary>
        public string Ip
        {
            get { return _ip; }
            set
            {
                _ip = value;
                NotifyChange("Ip");
            }
        }

        /// <summary>
        /// 端口号
        /// </summary>
        public string Port
        {
            get { return _port; }
            set
            {
                _port = value;
                NotifyChange("Port");
            }
        }

        /// <summary>
        /// 平台号
        /// </summary>
        public string PlatId
        {
            get { return _platId; }
            set
            {
                _platId = value;
                NotifyChange("PlatId");
            }
        }
        #endregion
    }
}
