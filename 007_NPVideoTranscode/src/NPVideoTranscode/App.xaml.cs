/*
 * Starts the application as a single instance. The first process loads the language resources,
 * initializes the decoding SDK and opens the main window. A later process signals the named wait
 * handle and ends itself. Language switches swap the merged resource dictionary while the
 * application runs.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using Soft.VideoBase;
using System.IO;
using System.Diagnostics;
using Soft.Core;
using Soft.SDK;
using log4net;
using Microsoft.Win32;
using Soft.Logging;
using TransCodeBase;

namespace NPVideoTranscode
{
    public partial class App : Application
    {
        public static EventWaitHandle ProgramStarted;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            bool createdNew;
            // The handle is named and system-wide, which is what tells the instances apart:
            // createdNew is true only for the process that first creates that name.
            ProgramStarted = new EventWaitHandle(false, EventResetMode.AutoReset, "NPVideoConvert", out createdNew);

            if (createdNew)
            {
                InitLanguage();
                //提前初始化解码器
                InitSDK();

                MainWindow mainwindow;
                // Only the first argument is checked, and the comparison ignores case, so
                // "/AutoClose" also turns on auto-close mode.
                if (e.Args.Length != 0 && e.Args[0].ToLower() == "/autoclose")
                {
                    mainwindow = new MainWindow(true);
                }
                else
                {
                    mainwindow = new MainWindow(false);
                }
                string muikey = NpLanguage.GetText("name");
                BraviVel.Model.Common.TaskBarRegister.UpdateMuiCache(Process.GetCurrentProcess().MainModule.FileName, muikey);

                // The handed-over files are taken once the window has loaded: its Loaded handler makes the operator
                // that lists them, and WPF raises Loaded at the first render, after Show has returned.
                mainwindow.Loaded += (s, a) => mainwindow.AcceptVideoMessage();
                mainwindow.Show();
            }
            else
            {
                // Signals the running instance through the shared handle, waits 200 ms, then ends
                // this process.
                ProgramStarted.Set();
                Thread.Sleep(200);
                Process.GetCurrentProcess().Kill();
            }
        }

        private void InitSDK()
        {
            Win32API.AddAtom("NPDownloadStart");
            Win32API.AddAtom("NPDownloadTranscodeStart");
            FileDecodeSDK.Initialize("NPDownload1.0", 4216425249);
            // Working files go in a subfolder of the user's temp directory.
            VideoBaseConfig.RefFilePath = Path.Combine(Path.GetTempPath(), "NPVideoConvert");
            string subkey = @"SOFTWARE\NPPlayer\NPDownload\Config";
            // CreateSubKey opens the key if it exists and creates it otherwise. The int value is
            // stored as a DWORD.
            RegistryKey regkey = Registry.CurrentUser.CreateSubKey(subkey);
            if (regkey != null)
            {
                regkey.SetValue("AutoCloseTimer", 50);
            }
        }

        private void InitLanguage()
        {
            NpLanguage.GetInstance().LanguageChanged += new EventHandler(App_LanguageChanged);
            // The first language dictionary is merged before any window is built, so resource
            // lookups in the main window find their texts.
            Application.Current.Resources.MergedDictionaries.Add(NpLanguage.GetInstance().GetResourceDic());
        }

        void App_LanguageChanged(object sender, EventArgs e)
        {
            int index = -1;
            // After the loop, index holds the last dictionary whose Source contains the marker, or
            // -1. For example, with a theme at 0 and the language at 1, index is 1, and only that
            // entry is removed before the new one is appended.
            for (int i = 0; i < Application.Current.Resources.MergedDictionaries.Count; ++i)
            {
                Uri uri = Application.Current.Resources.MergedDictionaries[i].Source;
                if (uri != null && uri.ToString().Contains("xdtrancoder;"))
                {
                    index = i;
                }
            }
            if (index >= 0)
            {
                Application.Current.Resources.MergedDictionaries.RemoveAt(index);
            }
            var resource = NpLanguage.GetInstance().GetResourceDic();
            Application.Current.Resources.MergedDictionaries.Add(resource);
            SoftLogger.Logger.Info(resource.Source.ToString());
        }
    }
}
