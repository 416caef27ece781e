/*
 * Holds the application's settings for a settings view. On construction it reads each flag from
 * GlobalConfig.NomalConfig and opens the Windows Run registry key. Setters change the in-memory
 * fields and raise change notifications; only AutoRenderEnabled and ShowThumbnailEnabled also push
 * the value to the player at once. Save writes the flags back, updates the Run entry, applies the
 * favorites, toolbar and decoder settings, and handles an interface switch with prompts and a
 * relaunch. Cancel re-reads the stored values and re-applies the visible settings, discarding
 * edits made through the properties.
 */
using System;
using System.Diagnostics;
using BraviVel.Model.Common;
using Microsoft.Win32;
using Soft.Controls.Wpf;
using Soft.Logging;
using System.Windows.Forms;
using System.IO;
using Application = BraviVel.Ui.Application;

namespace BraviVel.ViewModel
{
    /// <summary>
    /// 系统配置
    /// </summary>
    public class SysConfig : ViewModelBase
    {
        /// <summary>
        /// Taken from GlobalConfig.NomalConfig; InitData and Cancel read from it and Save writes to
        /// it.
        /// </summary>
        private readonly ConfigManager _configManager;

        /// <summary>
        /// Writable handle to the per-machine Run key; it stays null if opening failed, in which
        /// case OpenAutoRun calls InitSystem again.
        /// </summary>
        private RegistryKey _regKey;
        private bool _isOpenAutoRun;
        private bool _isMinPause;
        private bool _isMinTray;
        private bool _isExitOrTray;
        private bool _autoRenderEnabled;
        private bool _isShowConcentration;
        private bool _isUseNewUi;
        private bool _isShowToolBar;
        private bool _isHardDecoder;
        private bool _showThumbnailEnabled;
        private ConfigPlayHotkey _hotkeyConfig;

        /// <summary>
        /// 系统配置
        /// </summary>
        public SysConfig()
        {
            //默认值
            _autoRenderEnabled = true;
            _isShowConcentration = false;
            _isUseNewUi = false;
            _isShowToolBar = true;
            _isHardDecoder = true;

            //初始化数据
            _configManager = GlobalConfig.NomalConfig;
            // InitData runs after the assignments above and sets every one of those fields from
            // the store, so the parsed values are the ones that remain.
            InitData();
            InitSystem();
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            // bool.TryParse accepts only "True" or "False" (any case), which is the text Save
            // stores via ToString; for "0" or any other text it outputs false, so a key that
            // yields "0" reads as false.
            bool.TryParse(_configManager["AutoRun", "0", false], out _isOpenAutoRun);
            bool.TryParse(_configManager["IsMinPause", "0", false], out _isMinPause);
            bool.TryParse(_configManager["IsMinTray", "0", false], out _isMinTray);
            bool.TryParse(_configManager["IsExitOrTray", "0", false], out _isExitOrTray);
            bool.TryParse(_configManager["AutoRender", "0", false], out _autoRenderEnabled);
            bool.TryParse(_configManager["ShowThumbnailEnabled", "0", false], out _showThumbnailEnabled);
            bool.TryParse(_configManager["IsShowConcentration", "0", false], out _isShowConcentration);
            bool.TryParse(_configManager["IsUseNewUi", "0", false], out _isUseNewUi);
            bool.TryParse(_configManager["IsShowToolBar", "0", false], out _isShowToolBar);
            bool.TryParse(_configManager["IsHardDecoder", "0", false], out _isHardDecoder);
        }

        /// <summary>
        /// 初始化系统
        /// </summary>
        private void InitSystem()
        {
            try
            {
                // Opens the Run key under HKEY_LOCAL_MACHINE for writing, creating it if absent;
                // writing there normally needs administrator rights, so without them this can
                // throw.
                _regKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true) ??
                          Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
            }
            catch (Exception e)
            {
                // The exception is only logged; _regKey keeps its previous value, null on first
                // run, and construction continues.
                SoftLogger.Logger.Info(e.Message);
            }
        }
        #region 属性

        /// <summary>
        /// 开机自动运行
        /// </summary>
        public bool IsOpenAutoRun
        {
            get { return _isOpenAutoRun; }
            set
            {
                _isOpenAutoRun = value;
                NotifyChange("IsOpenAutoRun");
            }
        }
        /// <summary>
        /// 最小化是暂停播放
        /// </summary>
        public bool IsMinPause
        {
            get { return _isMinPause; }
            set
            {
                _isMinPause = value;
                NotifyChange("IsMinPause");
            }
        }
        /// <summary>
        /// 最小化到托盘
        /// </summary>
        public bool IsMinTray
        {
            get { return _isMinTray; }
            set
            {
                _isMinTray = value;
                NotifyChange("IsMinTray");
            }
        }
        /// <summary>
        /// 关闭主窗口退出或托盘
        /// </summary>
        public bool IsExitOrTray
        {
            get { return _isExitOrTray; }
            set
            {
                _isExitOrTray = value;
                NotifyChange("IsExitOrTray");
            }
        }
        /// <summary>
        /// 关闭主窗口退出或托盘
        /// </summary>
        public bool IsTray
        {
            // Inverse view of IsExitOrTray over the same field, e.g. setting IsTray to true stores
            // false; each setter raises only its own property name.
            get { return !_isExitOrTray; }
            set
            {
                _isExitOrTray = !value;
                NotifyChange("IsTray");
            }
        }
        /// <summary>
        /// 多旋光异显动态D3D加速
        /// </summary>
        public bool AutoRenderEnabled
        {
            get { return _autoRenderEnabled; }
            set
            {
                _autoRenderEnabled = value;
                // Takes effect immediately rather than on Save; Cancel reloads the field but does
                // not call AutoD3dEnable again.
                ConfigD3d.AutoD3dEnable(value);
                NotifyChange("AutoRenderEnabled");
            }
        }
        /// <summary>
        /// 是否显示收藏夹
        /// </summary>
        public bool IsShowConcentration
        {
            get { return _isShowConcentration; }
            set
            {
                _isShowConcentration = value;
                NotifyChange("IsShowConcentration");
            }
        }

        /// <summary>
        /// 是否启用新界面
        /// </summary>
        public bool IsUseNewUi
        {
            get { return _isUseNewUi; }
            set
            {
                _isUseNewUi = value;
                NotifyChange("IsUseNewUi");
            }
        }

        /// <summary>
        /// 是否显示工具条
        /// </summary>
        public bool IsShowToolBar
        {
            get { return _isShowToolBar; }
            set
            {
                _isShowToolBar = value;
                NotifyChange("IsShowToolBar");
            }
        }

        /// <summary>
        /// 是否使用硬解码
        /// </summary>
        public bool IsHardDecoder
        {
            get { return _isHardDecoder; }
            set
            {
                _isHardDecoder = value;
                NotifyChange("IsHardDecoder");
            }
        }
        
        /// <summary>
        /// 是否显示预览图
        /// </summary>
        public bool ShowThumbnailEnabled
        {
            get { return _showThumbnailEnabled; }
            set
            {
                _showThumbnailEnabled = value;
                // Applied immediately.
                ConfigThumbnail.ShowThumbnailEnable(value);
                NotifyChange("ShowThumbnailEnabled");
            }
        }
        /// <summary>
        /// 设置播放界面按键
        /// </summary>
        public ConfigPlayHotkey HotkeyConfig
        {
            get { return _hotkeyConfig; }
            // Plain property with no change notification; nothing in this class assigns or
            // persists it.
            set { _hotkeyConfig = value; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 保存配置文件
        /// </summary>
        public void Save()
        {
            //开机自运行
            OpenAutoRun();

            //功能配置
            _configManager["AutoRun", false] = _isOpenAutoRun.ToString();
            _configManager["IsMinPause", false] = _isMinPause.ToString();
            _configManager["IsMinTray", false] = _isMinTray.ToString();
            _configManager["IsExitOrTray", false] = _isExitOrTray.ToString();
            _configManager["AutoRender", false] = _autoRenderEnabled.ToString();
            _configManager["ShowThumbnailEnabled", false] = _showThumbnailEnabled.ToString();

            _configManager["IsShowConcentration", false] = _isShowConcentration.ToString();
            // The favorites panel, toolbar and hardware decoder are applied only here and in
            // Cancel, not in their setters.
            ConfigConcentration.ShowConcentration(_isShowConcentration);

            _configManager["IsShowToolBar", false] = _isShowToolBar.ToString();
            _configManager["IsHardDecoder", false] = _isHardDecoder.ToString();
            ConfigToolBar.ShowToolBar(_isShowToolBar);
            ConfigHardDecoder.OpenHardDecoder(_isHardDecoder);

            //修改界面效果
            var oldUseNewUi = false;
            // IsUseNewUi is not written with the keys above, so this still reads the previous
            // choice and the block below runs only when the edited flag differs from it.
            bool.TryParse(_configManager["IsUseNewUi", "0", false], out oldUseNewUi);
            if (oldUseNewUi != _isUseNewUi)
            {
                var suportSywUi = false;
                // A primary screen of at least 1280x768 counts as supported in either direction;
                // e.g. 1366x768 goes straight to the single confirmation below, while 1280x720
                // fails on height.
                if (Screen.PrimaryScreen.Bounds.Width >= 1280 && Screen.PrimaryScreen.Bounds.Height >= 768)
                {
                    suportSywUi = true;
                }
                else
                {
                    // Turning the new interface on below that size: a warning prompt, and Yes sets
                    // suportSywUi so the common confirmation below still follows.
                    if (_isUseNewUi)
                    {
                        var cMessageBoxResult = CMessageBox.Show("当前显示分辨率可能不支持该界面，请将显示设置调整为 1280x768 或更改更大分辨率后再试！\n是否立即使用新界面？", "软件提示", CMessageBoxButton.YesNo, CMessageBoxImage.Question);
                        if (cMessageBoxResult == CMessageBoxResult.Yes)
                        {
                            suportSywUi = true;
                        }
                    }
                    else
                    {
                        // Turning it off on a screen at most 1080 wide or 700 high; Yes again
                        // routes to the common confirmation.
                        if (Screen.PrimaryScreen.Bounds.Width <= 1080 || Screen.PrimaryScreen.Bounds.Height <= 700)
                        {
                            var cMessageBoxResult = CMessageBox.Show("60W用户界面需安装BraviVel exe版，是否立即启用？", "软件提示", CMessageBoxButton.YesNo, CMessageBoxImage.Question);
                            if (cMessageBoxResult == CMessageBoxResult.Yes)
                            {
                                suportSywUi = true;
                            }
                        }
                        else
                        {
                            // Middle sizes such as 1280x720: Yes writes False and relaunches here,
                            // and since suportSywUi stays false the else branch below also runs
                            // and writes False again.
                            var cMessageBoxResult = CMessageBox.Show("是否立即使用旧界面？", "软件提示", CMessageBoxButton.YesNo, CMessageBoxImage.Question);
                            if (cMessageBoxResult == CMessageBoxResult.Yes)
                            {
                                _configManager["IsUseNewUi", false] = false.ToString();
                                ReStarBraviVel();
                            }
                        }
                        
                    }

                }

                if (suportSywUi)
                {

                    // On No nothing is stored, so the store keeps the old choice while _isUseNewUi
                    // keeps the edited one until Cancel or a later Save.
                    var cMessageBoxResult = CMessageBox.Show(
                            _isUseNewUi ? "是否立即使用新界面？" : "是否立即使用旧界面？", "软件提示",
                            CMessageBoxButton.YesNo, CMessageBoxImage.Question);
                    if (cMessageBoxResult == CMessageBoxResult.Yes)
                    {
                        _configManager["IsUseNewUi", false] = _isUseNewUi.ToString();
                        ReStarBraviVel();
                    }
                }
                else
                {
                    // Going through the property resets the flag and notifies the view, then False
                    // is persisted.
                    IsUseNewUi = false;
                    _configManager["IsUseNewUi", false] = _isUseNewUi.ToString();
                }
            }
        }
        /// <summary>
        /// 切换界面后重启
        /// </summary>
        private void ReStarBraviVel()
        {
            // Launches BraviVel.exe from the application directory with the -u argument; this
            // method does not close the running process.
            var process = new Process();
            var processStartInfo = new ProcessStartInfo
            {
                FileName = "BraviVel.exe",
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                Arguments = "-u"
            };
            process.StartInfo = processStartInfo;
            process.Start();
        }

        /// <summary>
        /// 取消配置并还原
        /// </summary>
        public void Cancel()
        {
            // Re-reads every flag from the store; only the three settings below are pushed back
            // out, while the D3D and thumbnail settings applied in their setters are not
            // re-applied here.
            InitData();

            //收藏夹
            ConfigConcentration.ShowConcentration(_isShowConcentration);
            //工具条
            ConfigToolBar.ShowToolBar(_isShowToolBar);
            //硬解码
            ConfigHardDecoder.OpenHardDecoder(_isHardDecoder);
            NotifyChange();
        }

        /// <summary>
        /// 是否开机自动运行
        /// </summary>
        private void OpenAutoRun()
        {
            //修改系统路径，开启或关闭开机自运行
            var exeGuid = string.Format("\"{0}{1}\" {2}", AppDomain.CurrentDomain.BaseDirectory, Application.AppName, "-autorun");

            // The value name written to the Run key is the directory of Small.exe: with a base
            // directory of C:\App\, exePath is C:\App\Small.exe and exeName is C:\App.
            var exePath = AppDomain.CurrentDomain.BaseDirectory + "Small.exe";
            var exeName = Path.GetDirectoryName(exePath);
            try
            {
                // Retries opening the key in case the constructor failed; if it fails again the
                // entry is skipped.
                if (_regKey == null) { InitSystem(); }
                if (_regKey != null)
                {
                    // When enabled, writes the quoted executable path plus -autorun as the
                    // command; when disabled, overwrites the same value name with False instead of
                    // removing it.
                    if (_isOpenAutoRun) _regKey.SetValue(exeName, exeGuid);
                    else _regKey.SetValue(exeName, false);
                }
            }
            catch (Exception e)
            {
                SoftLogger.Logger.Info(e.Message);
            }
        }

        #endregion
    }
}
