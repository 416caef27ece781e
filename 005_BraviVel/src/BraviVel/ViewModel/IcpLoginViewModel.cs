/*
 * Defines JSON shapes for a paged case-list reply and a login reply, plus the view model behind a
 * login window. The login command disables the start button, which shows the busy state, then
 * calls the shared static IcpService synchronously. It copies the result into UploadConfig and the
 * bound properties and saves the remember-me settings to GlobalConfig on success. Finally it
 * closes the window through its dispatcher. The close command asks for confirmation only while a
 * login is running, when the start button is disabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows;
using Soft.Controls.Wpf;
using Newtonsoft.Json;
using BraviVel.Model.Data;

namespace BraviVel.ViewModel
{
    /// <summary>
    /// Top-level reply for a case download: a success flag and message, the paged rows under Data,
    /// and a numeric code under Items.
    /// </summary>
    public class DownloadCase
    {
        [JsonProperty("Data")]
        public Data Data { get; set; }

        [JsonProperty("IsSucceed")]
        public bool IsSucceed { get; set; }
        
           [JsonProperty("Message")]
        public string Message { get; set; }
        
             [JsonProperty("Items")]
        public Items Items { get; set; }
    }

    public class JsonRow
    {
        [JsonProperty("CaseId")]
        public string CaseId { get; set; }

        [JsonProperty("CaseName")]
        public string CaseName { get; set; }

        [JsonProperty("CaseNum")]
        public string CaseNum { get; set; }

        [JsonProperty("PlaceFullAddress")]
        public string PlaceFullAddress { get; set; }

        [JsonProperty("CoverPictureUrl")]
        public string CoverPictureUrl { get; set; }

        [JsonProperty("CreateTime")]
        public string CreateTime { get; set; }
    }
    /// <summary>
    /// Paging envelope whose JSON keys are lower-case, unlike the other types here, so each key is
    /// mapped explicitly.
    /// </summary>
    public class Data
    {
        [JsonProperty("rows")]
        public JsonRow[] Rows { get; set; }

        [JsonProperty("total")]
        public int Total { get; set; }

        [JsonProperty("page")]
        public int Page { get; set; }
        
         [JsonProperty("size")]
        public int Size { get; set; }

        [JsonProperty("records")]
        public int Records { get; set; }
    }

    public class Items
    {
        [JsonProperty("Code")]
        public int Code { get; set; }
    }
    /// <summary>
    /// Login reply whose Items is an open key/value map; the login command reads only its "UserId"
    /// entry.
    /// </summary>
    public class IcpLoginResponse
    {
        [JsonProperty("IsSucceed")]
        public bool IsSucceed { get; set; }

        [JsonProperty("Message")]
        public string Message { get; set; }

        [JsonProperty("Items")]
        public Dictionary<string, object> Items { get; set; }
    }
    /// <summary>
    /// Binds a login window: the UI sets UserName, PassWord and IsRememberUser, then triggers
    /// IcpLoginCmd or WndCloseCmd.
    /// </summary>
    public class IcpLoginViewModel : ViewModelBase
    {
        private readonly IWindowBase _loginWnd;
        private readonly ICommand _icpLoginCmd;
        private readonly ICommand _wndCloseCmd;
        private bool _isClose;
        public static bool IsLogged;
        public static IcpService IcpService;
        private string _loginMessage;
        private string _password;
        private bool _isExistLogMethod;
        private string _userName;
        private bool _isRememberUser;
        private bool _isLoginSuccess;
        private bool _isEnableBtnStart = true;
        private Visibility _loginState = Visibility.Collapsed;

        /// <summary>
        /// Runs once per AppDomain, so every login view model shares the same service instance.
        /// </summary>
        static IcpLoginViewModel()
        {
            IcpService = new IcpService();
        }
        public IcpLoginViewModel(IWindowBase wnd)
        {
            this._loginWnd = wnd;
            this._icpLoginCmd = new DelegateCommand(IcpLoginCmdExcute);
            this._wndCloseCmd = new DelegateCommand(WndCloseCmdExcute);
            // If the stored value is missing or not a valid bool, TryParse leaves the field false,
            // so no user name is restored.
            bool.TryParse(GlobalConfig.NomalConfig["IsRememberUser", "false", false], out _isRememberUser);
            // Reassigns through the property so NotifyChange runs for the initial value.
            IsRememberUser = _isRememberUser;
            if (IsRememberUser)
                UserName = GlobalConfig.NomalConfig["Username", "", false];
        }

        private void WndCloseCmdExcute(object obj)
        {
            // A disabled start button means a login is in progress; closing then needs a Yes, and
            // a No leaves the window open.
            if (!_isEnableBtnStart)
            {
                var result = CMessageBox.Show("确认是否退出登录并退出当前进程？", "提示信息", CMessageBoxButton.YesNo,
                    CMessageBoxImage.Question);
                if (result == CMessageBoxResult.Yes)
                {
                    // Marks the upload side offline before the window closes.
                    UploadConfig.IsOnline = false;
                }
                else
                    return;
            }
            if (_loginWnd != null)
            {
                _loginWnd.Close();
            }
            IsClose = true;
        }

        private void IcpLoginCmdExcute(object obj)
        {
            IsEnableBtnStart = false;

            var res = IcpService.LoginIcp(_userName, PassWord);
            // One result sets both the global online flag and the bound success flag, so they
            // always agree after a login.
            UploadConfig.IsOnline = IsLoginSuccess = res.IsSucceed;
            LoginMessage = res.Message;
            // This message marks a connection failure: the button is re-enabled and the window
            // stays open so the user can retry.
            if (LoginMessage.Contains("无法远程登录服务器"))
            {
                IsEnableBtnStart = true;
                CMessageBox.Show("网络不稳定等原因导致无法登陆，请稍后重试或联系技术支持人员！", "提示信息", CMessageBoxButton.OK, CMessageBoxImage.Information);
            }
            else
            {

                if (IsLoginSuccess)
                {
                    // Equivalent to a key lookup: with Items {"UserId": 42}, UserId becomes "42";
                    // if the key is absent, UserId is left unchanged.
                    foreach (var item in res.Items)
                    {
                        if (item.Key == "UserId")
                        {
                            UploadConfig.UserId = res.Items["UserId"].ToString();
                            break;
                        }
                    }

                    // The user name is stored only when remember-me is checked, but the flag
                    // itself is saved after every successful login, so unchecking it is persisted
                    // too.
                    if (IsRememberUser)
                    {
                        GlobalConfig.NomalConfig["Username", false] = UserName;
                    }
                    GlobalConfig.NomalConfig["IsRememberUser", false] = _isRememberUser.ToString();
                }
                // Reached for success and for any failure other than the connection message, so
                // the window closes in both cases.
                if (_loginWnd != null)
                {
                    // Invoke runs the re-enable and Close on the window's UI thread.
                    _loginWnd.Dispatcher.Invoke(new Action(() =>
                      {
                          IsEnableBtnStart = true;
                          _loginWnd.Close();
                      }));
                }
            }
        }
        public ICommand IcpLoginCmd
        {
            get { return _icpLoginCmd; }
        }

        public ICommand WndCloseCmd
        {
            get { return _wndCloseCmd; }
        }
        /// <summary>
        /// Plain field with no change notification; the close command sets it after closing the
        /// window.
        /// </summary>
        public bool IsClose
        {
            get { return _isClose; }
            set { _isClose = value; }
        }

        public string LoginMessage
        {
            get { return _loginMessage; }
            set { _loginMessage = value; }
        }

        /// <summary>
        /// Kept as a plain property without notification; only the login command reads it.
        /// </summary>
        public string PassWord
        {
            get { return _password; }
            set { _password = value; }
        }

        public bool IsExistLogMethod
        {
            get { return _isExistLogMethod; }
            set { _isExistLogMethod = value; }
        }

        public bool IsLoginSuccess
        {
            get { return _isLoginSuccess; }
            set
            {
                _isLoginSuccess = value;
                NotifyChange("IsLoginSuccess");
            }
        }

        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                NotifyChange("UserName");
            }
        }

        public bool IsRememberUser
        {
            get { return _isRememberUser; }
            set
            {
                _isRememberUser = value;
                NotifyChange("IsRememberUser");
            }
        }

        public Visibility LoginState
        {
            get { return _loginState; }
            set
            {
                _loginState = value;
                NotifyChange("LoginState");
            }
        }

        public bool IsEnableBtnStart
        {
            get { return _isEnableBtnStart; }
            set
            {
                _isEnableBtnStart = value;
                // The busy indicator is the inverse of the button: disabling it makes LoginState
                // Visible, and enabling it collapses the indicator again.
                LoginState = _isEnableBtnStart ? Visibility.Collapsed : Visibility.Visible;
                NotifyChange("IsEnableBtnStart");
            }
        }
    }
}
