/*
 * Associates a file extension with this application in the Windows registry and removes that
 * association again. RegistryApp writes a class key named by keyName under HKEY_CLASSES_ROOT, with
 * a description, an icon taken from beside the executable and a shell\open\command that starts the
 * app with the file as its argument. It then rewrites the per-user Explorer FileExts entry for the
 * extension and deletes any UserChoice subkey there. Both methods end by calling SHChangeNotity
 * from the base class to announce that associations have changed. RegistryApp logs any exception
 * it catches, and UnRegistryApp ignores them.
 */
using System.IO;
using System.Windows;
using Microsoft.Win32;
using Soft.Core;

namespace BraviVel.ViewModel
{
    /// <summary>
    /// 文件注册管理工具
    /// </summary>
    public class Register:ShellChangeNotity
    {
        /// <summary>
        /// 关联注册文件
        /// </summary>
        /// <param name="keyName"></param>
        /// <param name="appPath"></param>
        public void RegistryApp(string keyName, string appPath)
        {
            try
            {
                RegistryKey root = Registry.ClassesRoot;
                // CreateSubKey opens the key when it already exists, so registering again
                // overwrites the values instead of failing.
                RegistryKey subkey = root.CreateSubKey(keyName);

                if (subkey == null)
                {
                    root.Close();
                    return;
                }

                // The dot becomes a space; for example, keyName ".avi" gives the description " avi
                // 类型文件".
                subkey.SetValue("", keyName.Replace('.', ' ') + " 类型文件", RegistryValueKind.String);
                subkey.SetValue("EditFlags", keyName);
                RegistryKey sublog = subkey.CreateSubKey("DefaultIcon");
                if (sublog == null)
                {
                    subkey.Close();
                    root.Close();
                    return;
                }
                
                // For example, appPath C:\App\a.exe gives
                // C:\App\Skins/December/Pictures/syslogo.ico; the ",0" suffix selects the first
                // icon in that file.
                string exePath = Path.Combine(Path.GetDirectoryName(appPath), "Skins/December/Pictures/syslogo.ico");
                sublog.SetValue("", exePath + ",0", RegistryValueKind.String);
                sublog.Close();
                RegistryKey shellReg = subkey.CreateSubKey("shell");
                if (shellReg == null)
                {
                    subkey.Close();
                    root.Close();
                    return;
                }

                RegistryKey openReg = shellReg.CreateSubKey("open");
                if (openReg == null)
                {
                    shellReg.Close();
                    subkey.Close();
                    root.Close();
                    return;
                }

                RegistryKey commandKey = openReg.CreateSubKey("command");
                if (commandKey == null)
                {
                    openReg.Close();
                    shellReg.Close();
                    subkey.Close();
                    root.Close();
                    return;
                }

                // The command is the quoted executable path followed by "%1", which the shell
                // replaces with the path of the file being opened.
                commandKey.SetValue("", "\"" + appPath + "\" \"%1\"", RegistryValueKind.String);
                commandKey.Close();
                openReg.Close();
                subkey.Close();
                root.Close();

                // The per-user key is opened writable, or created when it is absent, so the
                // SetValue calls that follow always have a key to write to.
                RegistryKey extKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\" + keyName, true);
                if (extKey == null)
                {
                    extKey = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\" + keyName);
                }
                extKey.SetValue("", keyName);
                extKey.SetValue("NoOpenWith", keyName);
                extKey.SetValue("NoStaticDefaultVerb", keyName);
                // Passing false means no exception is thrown when UserChoice does not exist.
                extKey.DeleteSubKey("UserChoice", false);
                RegistryKey extOpenWithKey = extKey.CreateSubKey("OpenWithProgIds");
                extOpenWithKey.SetValue(keyName, keyName, RegistryValueKind.String);
                extOpenWithKey.Close();

                SHChangeNotity();
            }
            catch (System.Exception ex)
            {
                LogPrinter.Write(ex.Message);
            }
        }

        /// <summary>
        /// 删除注册删除已注册的文件
        /// </summary>
        /// <param name="keyName"></param>
        public void UnRegistryApp(string keyName)
        {
            try
            {
                RegistryKey root = Registry.ClassesRoot;

                // The key is opened only to test that it exists; DeleteSubKeyTree then removes the
                // class key together with DefaultIcon, shell\open\command and every other subkey.
                RegistryKey subKey = root.OpenSubKey(keyName);
                if (subKey != null)
                    root.DeleteSubKeyTree(keyName);

                SHChangeNotity();
            }
            catch (System.Exception) { }

        }
    }
}
