using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using Microsoft.Win32;
using BraviVel.Model.Common;
using Soft.Core;
using Soft.SDK;
using Soft.VideoBase;

namespace VideoJoin
{
    /// <summary>
    ///     Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// A named, system-wide event. The first instance creates it; later launches open the same
        /// one and set it to signal that instance.
        /// </summary>
        public static EventWaitHandle ProgramStarted;

        #region Private Methods

        [STAThread]
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            bool createByMe;
            // createByMe tells whether this call created the event or opened an existing one, so
            // only the first copy of the program gets past this point.
            ProgramStarted = new EventWaitHandle(false, EventResetMode.AutoReset, EventWaitHandleConfig.AppStarted,
                out createByMe);
            if (createByMe)
            {
                // The language dictionary must be merged before MainWindow is built so that its
                // resource lookups resolve.
                InitLanguage();
                InitSDK();
                MainWindow mainWindow;
                // The PlayList argument is compared without regard to case. Any other argument, or
                // none, opens the normal window.
                if (e.Args.Length > 0 && e.Args[0].ToLower() == "PlayList".ToLower())
                {
                    mainWindow = new MainWindow(true);
                }
                else
                {
                    mainWindow = new MainWindow(false);
                }
                TaskBarRegister.UpdateMuiCache(Process.GetCurrentProcess().MainModule.FileName, "VideoJoin");             
                // The handed-over files are taken once the window has loaded: its Loaded handler makes the operator
                // that lists them, and WPF raises Loaded at the first render, after Show has returned.
                mainWindow.Loaded += (s, a) => mainWindow.AcceptVideoMessage();
                mainWindow.Show();               
            }
            else
            {
                // A second launch signals the running instance, waits 200 ms, and then kills
                // itself instead of shutting down normally.
                ProgramStarted.Set();
                Thread.Sleep(200);
                Process.GetCurrentProcess().Kill();
            }
        }

        private void InitSDK()
        {
            Win32API.AddAtom(AtomStrings.SupportedOutFile);
            Win32API.AddAtom(AtomStrings.ErrorLogProController);
            FileDecodeSDK.Initialize(Bige.SDKvv, 4216425249);
            VideoBaseConfig.IsVidoRenderInspect = true;
            VideoBaseConfig.PlayDecodeFlag = 0;
            // The reference file goes in the temp folder for the current user.
            VideoBaseConfig.RefFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "VEF_PF_USE_REF.yuv");
            const string keyName = StringsUtil.HKCU_PlayerSet_Root + "VIDEO_DISPLAY";
            // CreateSubKey opens the key, creating it if it is missing. The value 50 is written
            // again on every start.
            RegistryKey myKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyName);
            if (myKey != null)
            {
                myKey.SetValue(VideoBaseConfig.ISREFTIMEOUT_KEY_NAME, 50);
            }
        }

        private void InitLanguage()
        {
            NpLanguage.GetInstance().LanguageChanged += App_LanguageChanged;
            Application.Current.Resources.MergedDictionaries.Add(NpLanguage.GetInstance().GetResourceDic());
        }

        /// <summary>
        /// Swaps the language dictionary. The last merged dictionary whose Source contains
        /// "UI;" (the UI library's \UI;component\LanguageData\UILang<CODE>.xaml) is removed, then the current one is added. If no dictionary matches, the
        /// new one is added on top of the others.
        /// </summary>
        private void App_LanguageChanged(object sender, EventArgs e)
        {
            int index = -1;
            for (int i = 0; i < Application.Current.Resources.MergedDictionaries.Count; i++)
            {
                Uri temp = Application.Current.Resources.MergedDictionaries[i].Source;
                if (temp != null && temp.ToString().Contains("UI;"))
                {
                    index = i;
                }
            }
            if (index >= 0)
            {
                Application.Current.Resources.MergedDictionaries.RemoveAt(index);
            }
            Application.Current.Resources.MergedDictionaries.Add(NpLanguage.GetInstance().GetResourceDic());
        }

        #endregion
    }
}
