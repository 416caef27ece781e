/*
 * Finds .lnk shortcuts on the desktop and in the all-users and current-user Start menu Programs
 * folders, and opens each one through the WSH COM shortcut object to read its target. Shortcuts
 * whose target equals the running executable are renamed to a given product name or get a new
 * icon. DetectingLnkByProductName does the desktop first and then the Start menu. In the Start
 * menu it also renames the uninstaller shortcut, and the path returned for that shortcut decides
 * which folder ModifyFolderName may rename. One WshShell is created on first use and kept in a
 * static field for all later calls, and the shortcut lists are rescanned from disk on every
 * property read.
 */
using System;
using System.IO;
using System.Linq;
using IWshRuntimeLibrary;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Com.Environment
{
    public class ShortcutDetector
    {
        #region Private Field
        /// <summary>
        /// Created by the first CreateShortCut call and reused afterwards, so it stays null until a
        /// shortcut is first opened.
        /// </summary>
        private static WshShell shell = null;
        #endregion
        #region Private Properties

        #region Desktop
        /// <summary>
        /// 桌面lnk文件集合
        /// </summary>
        private static List<string> DeskTopFiles
        {
            get
            {
                string desktop = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                if(!Directory.Exists(desktop))
                    return new List<string>();
                // AllDirectories means shortcuts in subfolders of the desktop are returned too.
                return Directory.GetFiles(desktop, "*.lnk",SearchOption.AllDirectories).ToList();
            }
        }
        #endregion
        #region Start

        /// <summary>
        /// 开始菜单lnk文件集合(VISTA以上版本)
        /// </summary>
        private static List<string> StartAppFiles
        {
            get
            {
                List<string> files = new List<string>();
                // CommonPrograms is the all-users Start menu Programs folder, while
                // StartAppFiles_Xp reads the current user's Programs folder; callers join both
                // lists, so one list can hold shortcuts from either place.
                string start = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonPrograms);
                if(Directory.Exists(start))
                {
                    files=Directory.GetFiles(start, "*.lnk", SearchOption.AllDirectories).ToList();
                }
                return files;
            }
        }
        /// <summary>
        /// 开始菜单lnk文件集合(windows XP)
        /// </summary>
        private static List<string> StartAppFiles_Xp
        {
            get
            {
                List<string> files = new List<string>();
                string start = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Programs);
                if(Directory.Exists(start))
                {
                    files = Directory.GetFiles(start, "*.lnk", SearchOption.AllDirectories).ToList();
                }
                return files;
            }
        }
        #endregion

        #region AppPath
        private static string AppFullPath
        {
            // Compared with each shortcut's TargetPath by plain string equality, so a difference
            // in case or path form means the shortcut is treated as not pointing at this program.
            get { return Path.ChangeExtension(Application.ExecutablePath, "exe"); }
        }
        private static string UninstAppFullPath
        {
            get { return string.Format(@"{0}\{1}", Path.GetDirectoryName(Application.ExecutablePath), "uninst.exe"); }
        }
        #endregion
        #endregion

        #region public method
        /// <summary>
        /// Runs the desktop pass and then the Start menu pass; a null or empty productName makes
        /// both return without doing anything.
        /// </summary>
        public static void DetectingLnkByProductName(string productName)
        {
            StartDetectDeskTop(productName);
            StartDetectAppMenu(productName);
        }


        /// <summary>
        /// Sets the icon on the first shortcut in desktop, common and user Start menu order whose
        /// target is this program and whose icon differs, then returns, so at most one shortcut
        /// changes per call; a missing or empty icon path does nothing.
        /// </summary>
        public static void DetectingIcoByIcoName(string proIcoPath)
        {
            if (string.IsNullOrEmpty(proIcoPath))
                return;
            if (!File.Exists(proIcoPath))
                return;
            List<string> files=new List<string>();
            #region  ShortCuts

            files.AddRange(DeskTopFiles);
            files.AddRange(StartAppFiles);
            files.AddRange(StartAppFiles_Xp);
            for (int i = 0; i < files.Count; i++)
            {
                IWshShortcut lnkPath = CreateShortCut(files[i]);
                if(lnkPath!=null)
                #region  IconLocation

                {
                    // An icon location is a file path plus an index after a comma, so the value
                    // compared is, for example, "C:\App\a.ico,0", meaning the icon at index 0 of
                    // that file.
                    string ico = proIcoPath+",0";
                    if (AppFullPath == lnkPath.TargetPath)
                    {
                        if (ico != lnkPath.IconLocation)
                        {
                            // Save writes the new icon location back into the .lnk file on disk.
                            lnkPath.IconLocation = proIcoPath;
                            lnkPath.Save();
                            lnkPath = null;
                            return;
                        }
                    }
                }
                #endregion
            }
            #endregion
        }
        #endregion

        #region Private Method
        #region Detect
        /// <summary>
        /// 检测并修改桌面快捷方式
        /// </summary>
        private static void StartDetectDeskTop(string productName)
        {
            if (string.IsNullOrEmpty(productName))
                return;
            ModifyAppLnk(DeskTopFiles, productName, AppFullPath);
        }
        /// <summary>
        /// 检测并修改开始菜单快捷方式
        /// </summary>
        private static void StartDetectAppMenu(string productName)
        {
            if (string.IsNullOrEmpty(productName))
                return;
            // The uninstaller shortcut name is the product name with the prefix "卸载", for example
            // "卸载Foo" for product "Foo".
            string uninstProductName =string.Format("{0}{1}","卸载",productName);
            //检测产品快捷方式
            List<string> files = new List<string>();
            files.AddRange(StartAppFiles);
            files.AddRange(StartAppFiles_Xp);
            // This call's return value is discarded; only the uninstaller pass below returns the
            // path that ModifyFolderName uses.
            ModifyAppLnk(files, productName, AppFullPath);
            //检测卸载程序快捷方式
            string uninstAppDic = ModifyAppLnk(files,uninstProductName,UninstAppFullPath);
            //检测程序所属目录，属于产品的独立目录则检测更改产品名称
            ModifyFolderName(productName,uninstAppDic);
        }


        /// <summary>
        /// 修改程序快捷方式名称
        /// </summary>
        /// <param name="arrays"></param>
        /// <param name="productName"></param>
        /// <param name="appPath"></param>
        private static string ModifyAppLnk(List<string> arrays, string productName, string appPath)
        {            
            // Handles only the first shortcut, in list order, whose target equals appPath and
            // whose file name is not already productName, and returns that shortcut's original
            // path; it returns "" when none qualifies, including when the only match is already
            // named correctly.
            for (int i = 0; i < arrays.Count; i++)
            {
                IWshShortcut lnkPath = CreateShortCut(arrays[i]);
                if(lnkPath==null)
                {
                    continue;
                }
                if (appPath != lnkPath.TargetPath)
                    continue;
                //获取启动名称
                string shortcutname = Path.GetFileNameWithoutExtension(arrays[i]);
                if (shortcutname == productName)
                {
                    continue;
                }
                //名称不一致
                string dstFile = string.Format(@"{0}\{1}", Path.GetDirectoryName(arrays[i]), productName + ".lnk");
                //指定文件不存在
                if (!File.Exists(dstFile))
                {
                    try
                    {
                        // A failed move, such as a locked file or denied access, is ignored, and
                        // the original path is still returned below.
                        File.Move(arrays[i],dstFile);
                    }
                    catch
                    {
                    }
                }           
                else
                {
                    //存在则删除快捷方式
                    IWshShortcut chshortcut = CreateShortCut(dstFile);
                    // When a shortcut with the wanted name already exists, it is pointed at
                    // appPath if needed and the old shortcut is deleted, leaving a single one; if
                    // the existing file cannot be opened, both files stay.
                    if(chshortcut!=null)
                    {
                        if (appPath != chshortcut.TargetPath)
                        {
                            chshortcut.TargetPath = appPath;
                            chshortcut.Save();
                        }
                        File.Delete(arrays[i]);
                    }
                }
                // The file at this path may have been moved or deleted by now; ModifyFolderName
                // only uses its directory.
                return arrays[i];
            }
            return "";
        }

        /// <summary>
        /// 修改独立文件夹名
        /// </summary>
        /// <param name="productName">产品名称</param>
        /// <param name="dst">快捷方式绝对路径</param>
        private static void ModifyFolderName(string productName,string dst)
        {
            // An empty dst means ModifyAppLnk found no uninstaller shortcut to handle, so no
            // folder is renamed.
            if (string.IsNullOrEmpty(dst))
                return;
            //获取文件夹绝对路径
            string folderFill =Path.GetDirectoryName(dst);
            // A shortcut lying directly in either Programs root has no folder of its own, so
            // nothing is renamed.
            if (string.Equals(folderFill, System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonPrograms), StringComparison.OrdinalIgnoreCase)
                || string.Equals(folderFill, System.Environment.GetFolderPath(System.Environment.SpecialFolder.Programs), StringComparison.OrdinalIgnoreCase))
                return;
            //获取文件夹名称
            string name = Path.GetFileNameWithoutExtension(folderFill);
            //是否完全匹配
            string changeFolderName = string.Format(@"{0}\{1}", Path.GetDirectoryName(folderFill), productName);
            // Renames the folder only when its name differs from productName, it is not a Startup
            // folder (named "Startup" or "启动"), and no sibling folder named productName exists;
            // for example ...\Programs\OldName becomes ...\Programs\Foo.
            if (name !=productName)
            {
                if (name != "Startup" &&name != "启动")
                    //存在则跳出
                    if (Directory.Exists(changeFolderName))
                    {
                        return;
                    }
                    else
                    {
                        //更改文件夹名         
                        try
                        {
                            // A failed rename, such as a folder in use or denied access, ends the
                            // method without reporting anything.
                            Directory.Move(folderFill,changeFolderName);
                        }
                        catch (Exception)
                        {
                            return;
                        }
                    }
            }
        }
        #endregion



        /// <summary>
        /// 创建快捷方式以检查程序是否存在
        /// </summary>
        /// <param name="link">快捷方式路径</param>
        /// <returns></returns>
        private static  IWshShortcut CreateShortCut(string link)
        {
            // An exception while creating the shell or opening the link returns null, and every
            // caller then skips that file.
            try
            {
                if (shell == null)
                    shell = new WshShell();
                IWshShortcut lnkPath = (IWshShortcut)shell.CreateShortcut(link);
                return lnkPath;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
    }
}
