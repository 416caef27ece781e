/*
 * Looks in the machine registry for Visual C++ runtime uninstall entries. If none is found, it
 * asks with a Yes/No dialog and runs an installer shipped in the application base directory.
 * Install blocks until that process exits and then raises InstallCompleted. IsInstalled checks
 * each entry of the static map, whose values are subkey names under the Uninstall path. On a
 * 64-bit OS the 64-bit registry view is tried first and then the 32-bit view. InstallInfo builds a
 * default on first read, and its setter ignores null.
 */
namespace Com.Environment
{
    using Microsoft.Win32;
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows.Forms;

    internal class VCInstallProcess
    {
        private VCInstallInfo _installInfo;
        private static readonly string VC_RegPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        /// <summary>
        /// Only two entries exist, one x86 and one x64, and IsInstalled accepts either one whatever
        /// the OS bitness.
        /// </summary>
        private static readonly NameValueCollection VC_VersonMD5Maps;
        public  event VCInstallCompletedEventHandler InstallCompleted;

        static VCInstallProcess()
        {            
            VC_VersonMD5Maps = new NameValueCollection();
            VC_VersonMD5Maps.Add("X86_2008_SP1_ATL", "{1F1C2DFC-2D24-3E06-BCB8-725134ADF989}");
            VC_VersonMD5Maps.Add("X64_2008_SP1_ATL", "{4B6C7001-C7D6-3710-913E-5BC23FCE91E6}");
        }

        public VCInstallInfo InstallInfo
        {
            get
            {
                // Default built on first read; for example, on a 64-bit OS the installer path is
                // the base directory plus "vcredist_x64.exe".
                if (_installInfo == null)
                {
                    _installInfo = new VCInstallInfo();
                    if (System.Environment.Is64BitOperatingSystem)
                    {
                        _installInfo.Verson = "Microsoft Visual C++ 2008 Redistributable X64";
                        _installInfo.InstallFileName = AppDomain.CurrentDomain.BaseDirectory + "vcredist_x64.exe";
                    }
                    else
                    {
                        _installInfo.Verson = "Microsoft Visual C++ 2008 Redistributable X86";
                        _installInfo.InstallFileName = AppDomain.CurrentDomain.BaseDirectory + "vcredist_x86.exe";
                    }
                    _installInfo.ShowConfirm = true;
                }
                return _installInfo;
            }
            set
            {
                // Null is ignored, so the getter never returns null.
                if (value != null)
                {
                    _installInfo = value;
                }
            }
        }

        /// <summary>
        /// 检测当前计算机是否安装VC运行库,未安装则提示安装
        /// </summary>
        public  void CheckAndInstall()
        {
            if(!IsInstalled)
            {
                string str = "系统检测到您没有安装 Visual C++ 运行环境，这可能引起本产品的部分功能无法使用，是否立即安装？";
                if (DialogResult.Yes == MessageBox.Show(str, "提示",MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    Install();
                }
            }
        }

        public void Install()
        {
            // Install can also be called directly, without the prompt in CheckAndInstall.
            string fileName = this.InstallInfo.InstallFileName;
            try
            {
                Process p=new Process();
                p.StartInfo.FileName=fileName;
                p.Start();
               
                try
                {
                    p.WaitForInputIdle();
                }
                catch (InvalidOperationException)
                {
                    // No message loop or already exited; just wait for the process to end.
                }
                // This blocks the calling thread, which is the UI thread when called from
                // CheckAndInstall, until the installer exits; the event fires whatever the
                // installer's exit code is.
                p.WaitForExit();
                VCInstallCompletedEventArgs args = new VCInstallCompletedEventArgs(fileName);
                this.OnInstallCompleted(args);
            }
            catch (Win32Exception)
            {
                // Only Win32Exception is caught, which Process.Start throws when the file is
                // missing or cannot be started; any other exception reaches the caller.
                MessageBox.Show("软件安装目录中没有包含 Visual C++ 的安装程序，请手动下载安装！", "安装失败", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        public bool CheckInstalled(string verson)
        {
            // A name that is not in the map gives null and throws; IsInstalled passes only keys
            // from the map, so it never throws here.
            string md5 = VC_VersonMD5Maps[verson];
            if (md5==null)
            {
                throw new InvalidOperationException("verson is invalid.");
            }
            // The result is the Uninstall path followed by a backslash and the braced subkey name
            // from the map.
            string regKey = string.Format(@"{0}\{1}", VC_RegPath, md5);
            return ExistsRegKey(regKey);
        }

        /// <summary>
        /// 是否安装过VC运行库
        /// </summary>
        public bool IsInstalled
        {
            get
            {
                // Keys come in insertion order, and the first one found returns true.
                foreach (string key in VC_VersonMD5Maps.Keys)
                {
                    if (CheckInstalled(key))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        internal static bool ExistsRegKey(string regKey)
        {
            RegistryKey uninstallKey = null;
            RegistryKey view = Registry.LocalMachine;
            bool is64OS = System.Environment.Is64BitOperatingSystem;
            // Registry.LocalMachine in a 32-bit process sees the redirected 32-bit view, so on a
            // 64-bit OS both views are opened explicitly.
            if (is64OS)
            {
                view = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);//X64注册表
                uninstallKey = view.OpenSubKey(regKey);
                if (uninstallKey == null)
                {
                    view = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);//X86注册表
                    uninstallKey = view.OpenSubKey(regKey);                   
                }
            }
            else
            {
                uninstallKey = view.OpenSubKey(regKey);                
            }
            return (null == uninstallKey) ? false : true;
            
        }        
    
        protected virtual void OnInstallCompleted(VCInstallCompletedEventArgs args)
        {
            // With no subscribers the event is null and nothing is raised.
            if(InstallCompleted!=null)
            {
                InstallCompleted(this, args);
            }
        }
    }
}
