/*
 * Starts the application as a single instance by using a named auto-reset wait handle. The first
 * process sets the marker colors, initializes the decoding SDK, writes a registry value and loads
 * the language dictionary, then shows the main window. A later launch signals that handle and ends
 * itself. When the language changes, the merged string dictionary is swapped.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Microsoft.Win32;
using Soft.Core;
using Soft.VideoBase;

namespace QuabeFen
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		/// <summary>
		/// Created at startup under a system-wide name, so a second launch opens the same handle
		/// and sets it.
		/// </summary>
		public static System.Threading.EventWaitHandle ProgramStarted;

		private const string licenseFolderPath = "SDK_LICENSE_PLACEHOLDER";

		private const uint sdkLicenseKey = 0x00000000u;

		#region 构造函数

		/// <summary>
		/// 应用程序启动
		/// </summary>
		/// <param name="e">窗体启动时的参数</param>
		private void Application_Startup(object sender, StartupEventArgs e)
		{
			// This must be set before InitSDK, because SetDotColor switches on UseId; 0 selects
			// the first color set.
			VideoEditCommon.Common.UseId = 0;
			bool flag;
			// flag is true only when this call created the named handle, meaning no other process
			// already holds it.
			ProgramStarted = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.AutoReset,
				ProcessInfo.CutterWindowName, out flag);

			if (flag)
			{
				InitSDK();

				InitLanguage();

				MainWindow mainWindow = null;
				// A first argument of "-e", in any letter case, builds MainWindow(true); no
				// argument or any other argument builds MainWindow(false).
				if (e.Args.Length > 0 && e.Args[0].ToLower() == "-e")
				{
					mainWindow = new MainWindow(true);
				}
				else
				{
					mainWindow = new MainWindow(false);
				}
				Application.Current.MainWindow = mainWindow;

				VideoEditCommon.Common.UpdateMuiCache(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName,
					VideoEditCommon.NpLanguage.GetText("ApplicationDesc"));

				mainWindow.Show();
				mainWindow.AcceptVideoMessage();
			}
			else
			{
				// This is the second-instance path: it sets the shared handle, pauses 200 ms, then
				// ends this process without opening a window.
				ProgramStarted.Set();
				System.Threading.Thread.Sleep(200);
				System.Diagnostics.Process.GetCurrentProcess().Kill();
			}
		}

		#endregion

		#region 辅助方法

		/// <summary>
		/// 初始化SDK
		/// </summary>
		void InitSDK()
		{
			// Runs first so that the BaseUtil colors are set before any MarkerSlider template
			// reads them.
			SetDotColor();
			Win32API.AddAtom(ProcessInfo.CutterWindowName);
			Win32API.AddAtom(ProcessInfoedit.CutterWindowName);
			Soft.SDK.FileDecodeSDK.Initialize(licenseFolderPath, sdkLicenseKey);
			VideoBaseConfig.IsVidoRenderInspect = true;
			VideoBaseConfig.PlayDecodeFlag = 0;
			VideoBaseConfig.RefFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sp1.raw");

			//设置屏幕亮度注册表项
			string regKey = @"SOFTWARE\ValviDor\QuabeFen";
			// CreateSubKey opens the key or creates it, and the brightness is rewritten as 50 on
			// every first-instance start.
			RegistryKey key = Registry.CurrentUser.CreateSubKey(regKey);
			if (key != null)
			{
				key.SetValue("TouchbarBrightness", 50);
			}
		}

		/// <summary>
		/// 初始化多语言方案
		/// </summary>
		void InitLanguage()
		{
			VideoEditCommon.NpLanguage.GetInstance().LanguageChanged += App_LanguageChanged;
			// App_LanguageChanged later finds this dictionary by looking for "String.xaml" in its
			// Source.
			Current.Resources.MergedDictionaries.Add(VideoEditCommon.NpLanguage.GetInstance().GetResourceDic());
		}

		/// <summary>
		/// 监听多语言改变的事件方法
		/// </summary>	
		void App_LanguageChanged(object sender, EventArgs e)
		{
			//remove old dictionary
			int removeIndex = -1;
			// Keeps the last index whose Source contains "String.xaml" and skips dictionaries
			// without a Source; if none matches, the new dictionary is only appended.
			for (int i = 0; i < Current.Resources.MergedDictionaries.Count; i++)
			{
				Uri temp = Current.Resources.MergedDictionaries[i].Source;
				if (temp != null)
				{
					if (temp.ToString().Contains("String.xaml"))
					{
						removeIndex = i;
					}
				}
			}

			if (removeIndex >= 0)
			{
				Current.Resources.MergedDictionaries.RemoveAt(removeIndex);
			}

			//add new
			Current.Resources.MergedDictionaries.Add(VideoEditCommon.NpLanguage.GetInstance().GetResourceDic());
		}

		#endregion

		/// <summary>
		/// 设置打点时的颜色
		/// </summary>
		void SetDotColor()
		{
			// Only ids 0, 1 and 2 assign colors, and any other id leaves the BaseUtil colors as
			// they were. Ids 1 and 2 use the same orange, with the pressed color at alpha 225.
			switch (VideoEditCommon.Common.UseId)
			{
				case 0:    //混搭
					BaseUtil.ThumbColor = Color.FromArgb(255, 30, 33, 45);
					BaseUtil.ThumbDownColor = Color.FromArgb(255, 251, 41, 92);
					BaseUtil.ConcernColor = Color.FromArgb(255, 53, 129, 189);
					break;
				case 1:    //V2.7
					BaseUtil.ThumbColor = Color.FromArgb(255, 250, 161, 45);
					BaseUtil.ThumbDownColor = Color.FromArgb(225, 250, 161, 45);
					BaseUtil.ConcernColor = Color.FromArgb(255, 250, 161, 45);
					break;
				case 2:   //V.100
					BaseUtil.ThumbColor = Color.FromArgb(255, 250, 161, 45);
					BaseUtil.ThumbDownColor = Color.FromArgb(225, 250, 161, 45);
					BaseUtil.ConcernColor = Color.FromArgb(255, 250, 161, 45);
					break;
			}
		}
	}
}
