/*
 * Drives login, logout and playback requests for two meeting platforms as a WPF view model, with
 * the platform chosen by PlatIndex. A login command stores the trimmed address in UrlLogin and
 * starts a BackgroundWorker. Its DoWork hides the login window and calls the platform's login. Its
 * completion handler merges the result into the user list of LoginUserAssist, saves it and
 * refreshes the per-platform IP collections. Islogin, LoginBtnTxt, LoginState and WaitVisibility
 * are shared by both platforms, and the Islogin setter builds its texts from the stored login
 * info, so that info must be stored before Islogin is set.
 */
using Soft.Controls.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Soft.Core;
using Soft.Language;
using Soft.Logging;
using BraviVel.Model.Common;
using BraviVel.Model.Data;
using BraviVel.ViewModel;
using System.Threading.Tasks;
using Soft.SDK;

namespace BraviVel.ViewModel
{
	public class PlatformPlayOperator : ViewModelBase
	{
		#region Pfs platform

		private readonly IPfsPlatformInfo _pfsPlatform = new PfsPlatformInfo();
        /// <summary>
        /// Replaced by each Pfs login with whatever Login returns; the public PfsLoginInfo reads
        /// this field on every access.
        /// </summary>
        private PfsLoginInfo _pfsLoginInfo = new PfsLoginInfo();
                
        /// <summary>
        /// IP 集合
        /// </summary>
        public ObservableCollection<string> PfsIpCollection { get; private set; }

        public PfsLoginInfo PfsLoginInfo { get { return _pfsLoginInfo; } }
        int _selectIndexIpPfs = 0;
        public int SelectIndexIpPfs
        {
            get { return _selectIndexIpPfs; }
            // Raises a change notification on every set, even when the value is unchanged, as do
            // the other notifying setters here.
            set { _selectIndexIpPfs = value; NotifyChange("SelectIndexIpPfs"); }
        }

        /// <summary>
        /// /登录
        /// </summary>
        private void LoginPfs()
        {
            // A new worker is made for each login and stored in the shared _bgMeet, replacing any
            // earlier one. ShowWndCmd and LogOutCmd check WaitVisibility, not this worker, to
            // refuse actions while a login runs.
            _bgMeet = new BackgroundWorker();
            _bgMeet.WorkerReportsProgress = true;
            _bgMeet.DoWork += new DoWorkEventHandler(bgMeetPfs_DoWork);
            _bgMeet.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgMeetPfs_RunWorkerCompleted);
            _bgMeet.RunWorkerAsync();
        }

        /// <summary>
        /// RunWorkerCompleted is raised through the synchronization context captured by
        /// RunWorkerAsync. When the login starts from a command on the UI thread, the dialogs,
        /// collection changes and save below run there.
        /// </summary>
        private void bgMeetPfs_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            WaitVisibility = Visibility.Collapsed;
            if (Islogin)
            {
                // The argument is false here; LogOutCmd passes true.
                if (RefreshTreeViewdHandle != null)
                {
                    RefreshTreeViewdHandle(false);
                }

                // Port is copied on the Pfs path only, where the Pvg path stores user name and
                // password instead. Version stays empty because Pfs has no target version list.
                var meetUser = new LoginUser()
                {
                    Ip = _pfsLoginInfo.Userinfo.Ip,
                    Port = _pfsLoginInfo.Userinfo.Port,
                    IsSelected = true,
                    Platform = (PlatMode )PlatIndex,
                    Version = ""
                };

                bool finded = false;
                // Every stored Pfs entry is deselected, and each entry whose Ip equals the new
                // address is updated and reselected. With no match, the new entry is appended.
                // Example: with stored Pfs entries A and B, a login to B leaves A unselected and B
                // selected, and a login to C appends C as selected.
                foreach (var user in _loginUserAssist.UserList)
                {
                    if (user.Platform == PlatMode.MeetPfs)
                    {
                        user.IsSelected = false;

                        if (user.Ip == meetUser.Ip)
                        {
                            finded = true;

                            user.Ip = _pfsLoginInfo.Userinfo.Ip;
                            user.Version = meetUser.Version;
                            user.Platform = meetUser.Platform;
                            user.Port = meetUser.Port;
                            user.IsSelected = true;
                        }
                    }
                }

                if (finded == false)
                {
                    _loginUserAssist.UserList.Add(meetUser);
                }
                // Saving comes after the merge, so the persisted list already carries the new
                // selection.
                _loginUserAssist.SaveData();

                // Adds the address to PfsIpCollection if it is new; existing items stay.
                GetIpCollection();
            }
            else
            {
                // On failure, the login window that DoWork hid is shown again as a modal dialog
                // after the message.
                WaitVisibility = Visibility.Collapsed;
                CMessageBox.Show(MsgTextCom.MsgContentStr29, MsgTextCom.MsgCaptionStr2, CMessageBoxButton.OK, CMessageBoxImage.Information);
                LoginWnd.ShowDialog();
            }
        }
        private void bgMeetPfs_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // BeginInvoke queues the UI changes on the window's dispatcher and returns at
                // once, so Login below runs without waiting for the hide or the wait overlay.
                LoginWnd.Dispatcher.BeginInvoke(new Action(() =>
                {
                    LoginWnd.Hide();
                    WaitVisibility = Visibility.Visible;
                    LoginState = LanguageCom.GetText("Logging_in");
                }), null);

                // Runs on the worker thread. The login info is replaced before Islogin is set
                // because the Islogin setter reads it.
                _pfsLoginInfo = _pfsPlatform.Login(UrlLogin);
              
                Islogin = _pfsLoginInfo.IsLoginOk;
            }
            catch (Exception ex)
            {
                // Only the message is logged. _pfsLoginInfo and Islogin keep their previous
                // values, so the completion handler decides from the last login state.
                SoftLogger.Logger.Info(ex.Message);
            }
        }

        #endregion

		#region Pvg 672补丁平台

        private readonly IPVGPlatformInfo _pvgPlatform = new PVG672PlatformInfo();
		private PVGLoginInfo _pvgLoginInfo = new PVGLoginInfo();

		/// <summary>
		/// PVG 登录信息
		/// </summary>
		public PVGLoginInfo PvgLoginInfo { get { return _pvgLoginInfo; } }

		/// <summary>
		/// 目的 版本
		/// </summary>
		public ObservableCollection<string> PvgDstVersion { get; private set; }

		/// <summary>
		/// IP 集合
		/// </summary>
		public ObservableCollection<string> PvgIpCollection { get; private set; }

		int _selectIndexVersionPvg;
		/// <summary>
		/// 选择的目的索引
		/// </summary>
		public int SelectIndexVersionPvg
		{
			get { return _selectIndexVersionPvg; }
			set { _selectIndexVersionPvg = value; NotifyChange("SelectIndexVersionPvg"); }
		}

		int _selectIndexIpPortPvg;
		/// <summary>
		/// 选择的IP索引
		/// </summary>
		public int SelectIndexIpPortPvg
		{
			get { return _selectIndexIpPortPvg; }
			set { _selectIndexIpPortPvg = value; NotifyChange("SelectIndexIpPortPvg"); }
		}

        /// <summary>
        /// /登录
        /// </summary>
        private void LoginPvg()
        {
            _bgMeet = new BackgroundWorker();
            _bgMeet.WorkerReportsProgress = true;
            _bgMeet.DoWork += new DoWorkEventHandler(bgMeetPvg_DoWork);
            _bgMeet.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgMeetPvg_RunWorkerCompleted);
            _bgMeet.RunWorkerAsync();
        }


        /// <summary>
        /// 获取目标版本
        /// </summary>
        /// <returns></returns>
		private string PvgVersion()
		{
			// With the two entries set in InitData, index 1 returns "2.4.11", while -1 or 2 fall
			// through to an empty string.
			if (_selectIndexVersionPvg >= 0
				&& _selectIndexVersionPvg < PvgDstVersion.Count)
			{
				return PvgDstVersion[_selectIndexVersionPvg];
			}
			return "";
		}


        /// <summary>
        /// 处理完 PVG登录结果
        /// </summary>
        private void bgMeetPvg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            WaitVisibility = Visibility.Collapsed;
            if (Islogin)
            {
                if (RefreshTreeViewdHandle != null)
                {
                    RefreshTreeViewdHandle(false);
                }

                // Unlike the Pfs path, Port is not set here; user name, password and the chosen
                // target version are stored instead.
                var meetUser = new LoginUser()
                {
                    Ip = PvgLoginInfo.Userinfo.Ip,
                    IsSelected = true,
                    User = PvgLoginInfo.Userinfo.User,
                    Password = PvgLoginInfo.Userinfo.PassWord,
                    Platform = (PlatMode)PlatIndex,
                    Version = PvgVersion()
                };

                bool finded = false;
                foreach (var user in _loginUserAssist.UserList)
                {
                    if (user.Platform == PlatMode.MeetPvg)
                    {
                        user.IsSelected = false;

                        // Exact address match; user name, password and target version of the
                        // match are replaced by this login's values.
                        if (user.Ip == meetUser.Ip)
                        {
                            finded = true;
                           
                            user.Ip = PvgLoginInfo.Userinfo.Ip;
                            user.User = meetUser.User;
                            user.Password = meetUser.Password;
                            user.Version = meetUser.Version;
                            user.Platform = meetUser.Platform;
                            user.IsSelected = true;
                        }
                    }
                }

                if (finded == false)
                {
                    _loginUserAssist.UserList.Add(meetUser);
                }
                _loginUserAssist.SaveData();

                GetIpCollection();

                // GetIpCollection has just added the address if it was missing, so IndexOf finds
                // it and the IP selector moves to the address just used.
                SelectIndexIpPortPvg = PvgIpCollection.IndexOf(meetUser.Ip);
            }
            else
            {
                WaitVisibility = Visibility.Collapsed;
                CMessageBox.Show(MsgTextCom.MsgContentStr29, MsgTextCom.MsgCaptionStr2, CMessageBoxButton.OK, CMessageBoxImage.Information);
                LoginWnd.ShowDialog();
            }
        }
        

        /// <summary>
        /// PVG 登录
        /// </summary>
        private void bgMeetPvg_DoWork(object sender, DoWorkEventArgs e)
        {
            // Unlike the Pfs worker, this one has no catch. An exception from LoginPvg ends the
            // worker and reaches RunWorkerCompleted as e.Error, and Islogin keeps its previous
            // value.
            LoginWnd.Dispatcher.BeginInvoke(new Action(() =>
            {
                LoginWnd.Hide();
                WaitVisibility = Visibility.Visible;
                LoginState = LanguageCom.GetText("Logging_in");
            }), null);

            _pvgLoginInfo = _pvgPlatform.LoginPvg(UrlLogin);
            
            Islogin = PvgLoginInfo.IsLoginOk;
        }

     
		/// <summary>
		/// Same steps as LoginPvg and its completion handler, but all on the calling thread: the
		/// login call blocks the caller, and the wait overlay is never shown, only collapsed on
		/// failure.
		/// </summary>
		private void LoginPvg2()
		{
			LoginWnd.Hide();
			LoginState = LanguageCom.GetText("Logging_in");
			_pvgLoginInfo = _pvgPlatform.LoginPvg(UrlLogin);

			Islogin = PvgLoginInfo.IsLoginOk;

			if (Islogin)
			{
				if (RefreshTreeViewdHandle != null)
				{
					RefreshTreeViewdHandle(false);
				}

				var meetUser = new LoginUser()
				{
					Ip = PvgLoginInfo.Userinfo.Ip,
					IsSelected = true,
					User = PvgLoginInfo.Userinfo.User,
					Password = PvgLoginInfo.Userinfo.PassWord,
					Platform = (PlatMode)PlatIndex,
					Version = PvgVersion()
				};

				bool finded = false;
                foreach (var user in _loginUserAssist.UserList)
                {
                    if (user.Platform == PlatMode.MeetPvg)
                    {
                        user.IsSelected = false;

                        if (user.Ip == meetUser.Ip)
                        {
                            finded = true;

                            user.Ip = PvgLoginInfo.Userinfo.Ip;
                            user.User = meetUser.User;
                            user.Password = meetUser.Password;
                            user.Version = meetUser.Version;
                            user.Platform = meetUser.Platform;
                            user.IsSelected = true;
                        }
                    }
                }

				if (finded == false)
				{
					_loginUserAssist.UserList.Add(meetUser);
				}
				_loginUserAssist.SaveData();

				GetIpCollection();
				SelectIndexIpPortPvg = PvgIpCollection.IndexOf(meetUser.Ip);
			}
			else
			{
				WaitVisibility = Visibility.Collapsed;
				CMessageBox.Show(MsgTextCom.MsgContentStr29, MsgTextCom.MsgCaptionStr2, CMessageBoxButton.OK, CMessageBoxImage.Information);
				LoginWnd.ShowDialog();
			}
		}

		#endregion

        #region Props

        private IWindowBase _loginWnd;
		/// <summary>
		/// 登录对话框
		/// </summary>
		public IWindowBase LoginWnd
		{
			get { return _loginWnd; }
			set { _loginWnd = value; }
		}

		private readonly MainOperator _mainOper;
		/// <summary>
		/// 主操作器
		/// </summary>
		public MainOperator MainOper { get { return _mainOper; } }

		/// <summary>
		/// Holds the most recent login worker for either platform.
		/// </summary>
		private BackgroundWorker _bgMeet;

		private Visibility _waitVisibility = Visibility.Collapsed;
		/// <summary>
		/// 等待界面是否显示
		/// </summary>
		public Visibility WaitVisibility
		{
			get { return _waitVisibility; }
			set { _waitVisibility = value; NotifyChange("WaitVisibility"); }
		}

		private Visibility _platWinPlayVis = Visibility.Collapsed;
		/// <summary>
		/// 平台窗口播放视频可见性
		/// </summary>
		public Visibility PlatWinPlayVis
		{
			get { return _platWinPlayVis; }
			set { _platWinPlayVis = value; NotifyChange("PlatWinPlayVis"); }
		}

		private bool _islogin = false;
		/// <summary>
		/// 是否已登录
		/// </summary>
		public bool Islogin
		{
			get { return _islogin; }
			// The Pvg text takes the user name from _pvgLoginInfo, so it must already hold the new
			// result. Any other mode leaves LoginBtnTxt unchanged. On success LoginState gets the
			// Logging_in text; on false both texts return to the Login text.
			set
			{
				_islogin = value;
				if (_islogin)
				{
					switch (_platMode)
					{
						case PlatMode.MeetPvg:
							LoginBtnTxt = string.Format(LanguageCom.GetText("Login_user_format"), _pvgLoginInfo.Userinfo.User);
							break;
						case PlatMode.MeetPfs:
							LoginBtnTxt = LanguageCom.GetText("Logged_in");
							break;
					}
					LoginState = LanguageCom.GetText("Logging_in");
				}
				else
				{
					LoginState = LoginBtnTxt = LanguageCom.GetText("Login");
				}
			}
		}

		private string _loginBtnTxt = "";
		/// <summary>
		/// 登录按钮文本
		/// </summary>
		public string LoginBtnTxt
		{
			get { return _loginBtnTxt; }
			set { _loginBtnTxt = value; NotifyChange("LoginBtnTxt"); }
		}

		private string _loginState = "";
		/// <summary>
		/// 登录状态
		/// </summary>
		public string LoginState
		{
			get { return _loginState; }
			set { _loginState = value; NotifyChange("LoginState"); }
		}

		private string _urlLogin;
		/// <summary>
		/// 登录地址
		/// </summary>
		public string UrlLogin
		{
			get { return _urlLogin; }
			set { _urlLogin = value; }
		}

		#endregion


		#region IP Version

		/// <summary>
		/// Cache returned by PlatformUser. It keeps the last found entry when no selected one
		/// exists for the current mode.
		/// </summary>
		private LoginUser _platformUser = null;
        
		private readonly LoginUserAssist _loginUserAssist = new LoginUserAssist();
		private int _platIndex = 0;
		public int PlatIndex
		{
			get { return _platIndex; }
			set
			{
				// The index is cast straight to PlatMode, so it must match the enum's values. The
				// mode then drives login, logout, the Islogin texts and user lookup.
				_platIndex = value; _platMode = (PlatMode)value;
				NotifyChange("PlatIndex");
			}
		}

		private PlatMode _platMode = PlatMode.MeetPvg;
		public PlatMode PlatformMode { get { return _platMode; } }

		public LoginUser PlatformUser
		{
			get
			{
				// Returns the first selected entry of the current mode. With none selected, it
				// returns the previous cached value instead: null before any match, or possibly an
				// entry of the other platform. Modes other than these two also leave the cache as
				// it is.
				switch (_platMode)
				{
					case PlatMode.MeetPvg:
						{
							foreach (var user in _loginUserAssist.UserList)
							{
								if (user.IsSelected && user.Platform == PlatMode.MeetPvg)
								{
                                    _platformUser = user;
									break;
								}
							}
                            
						}
						break;
					case PlatMode.MeetPfs:
						{
							foreach (var user in _loginUserAssist.UserList)
							{
								if (user.IsSelected && user.Platform == PlatMode.MeetPfs)
								{
                                    _platformUser = user;
									break;
								}
							}
						}
						break;
				}
				return _platformUser;
			}
		}



		// 把目标中的IP集合找出来
		private void GetIpCollection()
		{
			// Only adds: addresses are never removed, duplicates are skipped through Contains, and
			// entries of other platforms are ignored. Each call scans the whole UserList.
			foreach (var user in _loginUserAssist.UserList)
			{
				if (user.Platform == PlatMode.MeetPvg)
				{
					if (!PvgIpCollection.Contains(user.Ip))
					{
						PvgIpCollection.Add(user.Ip);
					}
				}
				else if (user.Platform == PlatMode.MeetPfs)
				{
					if (!PfsIpCollection.Contains(user.Ip))
					{
						PfsIpCollection.Add(user.Ip);
					}
				}
			}
		}

	#endregion
       
		#region 平台登录

		public PlatformPlayOperator(MainOperator oper)
		{
			_mainOper = oper;
			InitData();
			// InitData runs first, so both IP collections exist and already hold the addresses in
			// UserList before the commands are built.
			_platPlayerCmd = new DelegateCommand(new Action<object>(FunPlatPlayerCmd));
			_showWndCmd = new DelegateCommand(new Action<object>(FunShowWndCmd));
			_loginPlatCmd = new DelegateCommand(new Action<object>(FunLoginCmd));
			_logOutCmd = new DelegateCommand(new Action<object>(FunLogOutCmd));
			// Every language change resets both texts to the Login text, even while logged in.
			LanguageCom.GetInstance("Language").LanguageChanged += new EventHandler(PlatformPlayOperator_LanguageChanged);
			LanguageChanged();
		}

		private void PlatformPlayOperator_LanguageChanged(object sender, EventArgs e)
		{
			LanguageChanged();
		}

		private void LanguageChanged()
		{
			LoginState = LoginBtnTxt = LanguageCom.GetText("Login");
		}

		private void InitData()
		{
            PvgIpCollection = new ObservableCollection<string>();
            // These are the only target versions offered; SelectIndexVersionPvg indexes this list
            // and PvgVersion reads it.
            PvgDstVersion = new ObservableCollection<string>() { "2.4.10", "2.4.11" };
            PfsIpCollection = new ObservableCollection<string>();

            GetIpCollection();
		}

      
        /// <summary>
        /// 换imp6.5.1皮肤
        /// </summary>
        /// <param name="index">-1：是雪花白无页  0：白;  1：黑; 2:蓝; 3：雪花白，>3非法</param>
        public void OnSkinPeeler(int index)
        {
            if (SkinPeeler != null)
            {
                SkinPeeler(index);
            }
        }

        public event Action<int> SkinPeeler;

        /// <summary>
        /// 平台播放地址
        /// </summary>
        public event Action<string> PlatformPlayerHandle;

        /// <summary>
        /// 平台关闭
        /// </summary>
        public event Action PlatformCloseHandle;

        /// <summary>
        /// 刷新树
        /// </summary>
        public event Action<bool> RefreshTreeViewdHandle;

        /// <summary>
        /// 播放视频
        /// </summary>
        public void OnPlayVideos(IEnumerable<string> files)
        {
            // Each On method raises its event only when a listener is attached; with none, the
            // call does nothing.
            if (PlayVideosHandle != null)
            {
                PlayVideosHandle(files);
            }
        }
        public event Action<IEnumerable<string>> PlayVideosHandle;

        /// <summary>
        /// 播放视频
        /// </summary>
        public void OnPlayVideo(string file)
        {
            if (PlayVideoHandle != null)
            {
                PlayVideoHandle(file);
            }
        }
        public event Action<string> PlayVideoHandle;
        /// <summary>
        /// 暂停全部互动平台视频
        /// </summary>
        public void OnPauseAll(EventArgs e)
        {
            if (PauseAllHandle != null)
            {
                // Listeners get this operator as sender, and e is passed through unchanged.
                PauseAllHandle(this, e);
            }
        }
        public event EventHandler PauseAllHandle;

		#endregion

		#region 命令

		private ICommand _platPlayerCmd; 
        public ICommand PlatPlayerCmd
        {
            get { return _platPlayerCmd; }
            set { _platPlayerCmd = value; }
        }
        private void FunPlatPlayerCmd(object obj)
        {
            // obj is the port string from the view, trimmed. Example: UrlLogin "srv" and obj "
            // 9000 " give "IP: srv:PORT: 9000". A non-string obj makes the cast throw.
            string platPlayerAddr = string.Format("IP: {0}:PORT: {1}", _urlLogin, ((string)obj).Trim());
			if (PlatformPlayerHandle != null)
			{
				PlatformPlayerHandle(platPlayerAddr);
			}
        }

      
		private ICommand _showWndCmd;
        public ICommand ShowWndCmd { get { return _showWndCmd; } }
        private void FunShowWndCmd(object obj)
        {
            // A visible wait overlay means a login is running, so the request is refused.
            // Otherwise the dialog opens only while logged out and only when a window has been
            // assigned.
            if (WaitVisibility == Visibility.Visible)
            {
                CMessageBox.Show("登录中，请稍后再试.", "提示", CMessageBoxButton.OK, CMessageBoxImage.Information);
            }
            else
            {
                if (!Islogin)
                {
                    if (LoginWnd != null)
                    {
                        LoginWnd.ShowDialog();
                    }
                }
            }
        }

		private ICommand _logOutCmd;
		public ICommand LogOutCmd { get { return _logOutCmd; } }

		private ICommand _loginPlatCmd;
		public ICommand LoginPlatCmd { get { return _loginPlatCmd; } }
		private void FunLogOutCmd(object obj)
        {
            if (WaitVisibility == Visibility.Visible)
            {
                CMessageBox.Show("登录中，请稍后再试.", "提示", CMessageBoxButton.OK, CMessageBoxImage.Information);
                return;
            } 

            if (Islogin)
            {
				// Tree listeners are told first, with true for logout.
				if (RefreshTreeViewdHandle != null) RefreshTreeViewdHandle(true);

				// LogOut runs in a thread-pool task, and Islogin is cleared there once it returns.
				// PlatformCloseHandle below is raised right after the task starts, without waiting
				// for LogOut.
				Task.Factory.StartNew(() =>
				{
					switch (_platMode)
					{
						case PlatMode.MeetPfs:
							_pfsPlatform.LogOut();
							Islogin = false;
							return;

						case PlatMode.MeetPvg:
							_pvgPlatform.LogOut();
							Islogin = false;
							return;
					}
				});

                if (PlatformCloseHandle != null)
                {
                    PlatformCloseHandle();
                }
            }
        }
        
       
        private void FunLoginCmd(object obj)
        {
           // The command parameter is the login address and must be a string, since the cast and
           // Trim throw otherwise. Modes other than the two start no login.
           UrlLogin = ((string)obj).Trim();

           if (_platMode == PlatMode.MeetPvg) LoginPvg();
           else if (_platMode == PlatMode.MeetPfs)
           {
               LoginPfs();
           }
        }
        #endregion

		#region 其它接口和方法 => 用于外部获取相关 IP 基本信息

		/// <summary>
		/// 方法体主要用于获取传进来的ip 对应的帐号信息
		/// </summary>
		public LoginUser GetSelectIpMatchPlatUser(string ipPort)
		{
		    // Scanning stops at the first match in list order, so when an address is stored twice
		    // the earlier entry is returned.
		    LoginUser ipToLoginUser = null;
			foreach (var user in _loginUserAssist.UserList)
			{
				// Exact match on the stored address for the current platform, as when saving; null
				// if none matches.
				if (user.Platform == _platMode && ipPort == user.Ip)
				{
					ipToLoginUser = user;
					break;
				}
			}
		    return ipToLoginUser;
		}

		#endregion
	}
}
