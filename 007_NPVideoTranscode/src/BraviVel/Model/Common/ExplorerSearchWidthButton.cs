/*
 * Writes Windows shell file-type registrations into the registry and removes them again.
 * Register.RegistryApp builds a ProgID tree under HKEY_CLASSES_ROOT with display text, DefaultIcon
 * and shell\open\command. It then writes a matching entry under HKEY_CURRENT_USER\Software\Classes
 * and calls the inherited SHChangeNotity; UnRegistryApp deletes the HKCR tree and notifies again.
 * FileRegistrationHelper maps an extension to a ProgID for the running assembly through a shared
 * SetValue helper that creates a subkey, writes one value and closes it, then calls SHChangeNotify
 * itself. TaskBarRegister writes one display string into the shell's MuiCache key, and errors in
 * Register and TaskBarRegister are logged rather than thrown.
 */
using Microsoft.Win32;
using Soft.Logging;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.AccessControl;

namespace BraviVel.Model.Common
{
    public class Register : ShellChangeNotity
    {
        /// <summary>
        /// Associate a File Extension to a specific File Type.
        /// </summary>
        /// <param name="keyName">Example: MyApp.Document</param>
        /// <param name="appPath">File Name (and path) of the program that will execute, Example: c:\program files\MyApp.exe </param> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegistryApp(string keyName, string appPath)
        {
            // Any exception from the registry writes is logged and swallowed, so keys written
            // before the failure stay in place and SHChangeNotity is not reached.
            try
            {
                using (RegistryKey RootKey = Registry.ClassesRoot)
                {
                    // CreateSubKey opens the key when it already exists, so a repeat call
                    // overwrites the same values instead of failing.
                    using (RegistryKey OpenKey = RootKey.CreateSubKey(keyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
                    {
                        if (OpenKey != null)
                        {
                            // The default value is keyName with dots turned into spaces plus
                            // Resources.Shell; for "MyApp.Document" it begins "MyApp Document".
                            OpenKey.SetValue("", keyName.Replace('.', ' ') + Resources.Shell, RegistryValueKind.String);
                            OpenKey.SetValue("FriendlyTypeName", keyName);
                            using (RegistryKey defaultIconKey = OpenKey.CreateSubKey("DefaultIcon", RegistryKeyPermissionCheck.ReadWriteSubTree))
                            {
                                if (appPath != null)
                                {
                                    // The icon is looked up in an Icons folder beside the
                                    // executable: appPath c:\MyApp\MyApp.exe gives
                                    // c:\MyApp\Icons\Play2.ico,0, where ,0 selects the first icon
                                    // in the file. With a null appPath DefaultIcon is created but
                                    // gets no value.
                                    string tmpStr = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(appPath), "Icons\\Play2.ico");
                                    defaultIconKey.SetValue("", tmpStr + ",0", RegistryValueKind.String);
                                }
                                if (defaultIconKey != null) defaultIconKey.Close();
                            }
                            using (RegistryKey shellKey = OpenKey.CreateSubKey("Shell", RegistryKeyPermissionCheck.ReadWriteSubTree))
                            {
                                using (RegistryKey openKey = shellKey.CreateSubKey("open", RegistryKeyPermissionCheck.ReadWriteSubTree))
                                {
                                    using (RegistryKey commandKey = openKey.CreateSubKey("command", RegistryKeyPermissionCheck.ReadWriteSubTree))
                                    {
                                        if (commandKey != null)
                                        {
                                            // Both parts are quoted so paths with spaces survive:
                                            // c:\MyApp\MyApp.exe becomes "c:\MyApp\MyApp.exe"
                                            // "%1", and the shell puts the opened file's path in
                                            // place of %1.
                                            commandKey.SetValue("", @"""" + appPath + @""" ""%1""", RegistryValueKind.String);
                                            commandKey.Close();
                                        }
                                    }
                                    openKey.Close();
                                }
                                shellKey.Close();
                            }
                            OpenKey.Close();
                        }
                    }
                    RootKey.Close();
                }
                // The per-user key under Software\Classes is opened with full rights if present
                // and created otherwise, so first and repeat calls reach the same key.
                using (RegistryKey RootKey = Registry.CurrentUser.OpenSubKey(@"Software\Classes" + "\\" + keyName, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl) ??
                    Registry.CurrentUser.CreateSubKey(@"Software\Classes" + "\\" + keyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    if (RootKey != null)
                    {
                        RootKey.SetValue("", keyName);
                        RootKey.SetValue("FriendlyTypeName", keyName);
                        RootKey.SetValue("AppUserModelID", keyName);
                        //添加程序保存到任务栏
                        RootKey.DeleteSubKey("TaskbarPins", false);
                        using (RegistryKey subKey = RootKey.CreateSubKey("TaskbarPins"))
                        {
                            if (subKey != null)
                            {
                                subKey.SetValue("TaskbarPins", keyName, RegistryValueKind.String);
                                subKey.Close();
                            }
                        }
                        RootKey.Close();
                    }
                }
                // The shell notification comes only after both the HKCR tree and the per-user tree
                // are written.
                SHChangeNotity();
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Error(ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnRegistryApp(string keyName)
        {
            try
            {
                using (RegistryKey RootKey = Registry.ClassesRoot)
                {
                    // The tree is deleted only when HKCR\keyName opens; the per-user
                    // Software\Classes entry written by RegistryApp is not touched here.
                    if (RootKey.OpenSubKey(keyName, RegistryKeyPermissionCheck.ReadWriteSubTree) != null)
                        RootKey.DeleteSubKeyTree(keyName, false);
                    RootKey.Close();
                }
                SHChangeNotity();
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Error(ex);
            }
        }
    }

    public class FileRegistrationHelper
    {
        [DllImport("Shell32.dll")]
        public static extern void SHChangeNotify(int eventID, int flag, IntPtr p1, IntPtr p2);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetFileAssociation(string extension, string progID)
        {
            // Sets the extension key's default value to progID, for example .mp4 gets MyApp.Video.
            SetValue(Registry.ClassesRoot, extension, progID);
            // Path of the running assembly; the Replace strips a file:\ prefix if one is present.
            string appExePath = System.Reflection.Assembly.GetExecutingAssembly().Location.Replace(@"file:\", "");
            System.Text.StringBuilder t = new System.Text.StringBuilder();//设定默认图标
            t.AppendFormat("{0},0", appExePath);
            // DefaultIcon points at the first icon inside the executable itself, for example
            // c:\App\App.exe,0.
            SetValue(Registry.ClassesRoot, progID + "\\DefaultIcon", t.ToString());

            System.Text.StringBuilder s = new System.Text.StringBuilder(); //定制右键菜单
            s.AppendFormat(@"""{0}"" ""%1""", appExePath);
            SetValue(Registry.ClassesRoot, progID + @"\shell\open\command", s.ToString());

            // Creates Applications\<exe file name> and stores an empty string under a value whose
            // name is a single space.
            SetValue(Registry.ClassesRoot, @"Applications\" + System.IO.Path.GetFileName(appExePath), "", @" ");
            // Sends a shell notification with event id 0x08000000, flags 0 and no item pointers
            // after all keys are written.
            SHChangeNotify(0x08000000, 0, IntPtr.Zero, IntPtr.Zero);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetValue(RegistryKey root, string subKey, object keyValue)
        {
            SetValue(root, subKey, keyValue, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetValue(RegistryKey root, string subKey, object keyValue, string valueName)
        {
            // A null or empty subKey means writing straight into root, which is then left open;
            // only a key this method creates is closed in the finally block.
            bool needClose = !string.IsNullOrEmpty(subKey);
            RegistryKey key = root;

            try
            {
                if (needClose)
                {
                    key = root.CreateSubKey(subKey);
                }
                // A null valueName writes the key's default value; if CreateSubKey returns null,
                // nothing is written.
                if (key != null) key.SetValue(valueName, keyValue);
            }
            finally
            {
                if (needClose && key != null)
                {
                    key.Close();
                }
            }
        }
    }

    public class TaskBarRegister
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateMuiCache(string appExe, string appText)
        {
            try
            {
                // The key is opened writable, and nothing is written when it is missing; appExe is
                // the value name and appText its data. Failures are logged by message only.
                RegistryKey regValue = Registry.ClassesRoot.OpenSubKey(@"Local Settings\Software\Microsoft\Windows\Shell\MuiCache", true);
                if (regValue != null)
                {
                    regValue.SetValue(appExe, appText);
                }
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Error(ex.Message);
            }
        }
    }
}
