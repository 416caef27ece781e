/*
 * A self-updating tool for another program. On load it stops the running program named by AppName
 * and backs up the application files that the update folder will replace. It then copies the
 * update folder's files over the application directory, keeping their sub-paths. If any copy
 * fails, it restores the backup; if all succeed and the program had been running, it restarts it.
 * Finally it deletes both the backup and update folders and closes. AppName, DirUpdate and DirTemp
 * are shared by every step and must be set before the form loads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Update
{
    public partial class frmUpdate : Form
    {
        /// <summary>
        /// 您的应用程序名称
        /// </summary>
        string _appName;
        /// <summary>
        /// 升级目录
        /// </summary>
        string _dirUpdate;

        /// <summary>
        /// 备份目录
        /// </summary>
        string _dirTemp;

        public string AppName
        {
            get { return _appName; }
            set { _appName = value; }
        }

        public string DirUpdate
        {
            get { return _dirUpdate; }
            set { _dirUpdate = AppDomain.CurrentDomain.BaseDirectory + "\\" + value; }
        }

        public string DirTemp
        {
            get { return _dirTemp; }
            set { _dirTemp = AppDomain.CurrentDomain.BaseDirectory + "\\" + value; }
        }

        public frmUpdate()
        {
            InitializeComponent();
        }

        private void frmUpdate_Load(object sender, EventArgs e)
        {
            // All three values must be set before the form loads; a missing one closes the form
            // without updating.
            if (string.IsNullOrEmpty(_appName) || string.IsNullOrEmpty(_dirUpdate) || string.IsNullOrEmpty(_dirTemp))
            {
                Close();
            }
            else
            {
                UpdateFile();
            }
            //延迟一秒
            Thread.Sleep(1000);
            // Both branches reach this Close, so the window closes about one second after the
            // update finishes, or after the Close above on the invalid-input branch.
            Close();
        }

        private void frmUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        private void UpdateFile()
        {
            // This runs first so the program's files are not locked while they are copied over.
            // The result records only whether a process with that name was found, which decides
            // the restart below.
            bool blRestart = KillProcess(_appName);
            // KillProcess waits for the program to exit (under Mono only for one it started); the
            // pause lets it release its files.
            Thread.Sleep(1000);
            CreatTempFolder();
            List<System.IO.FileInfo> updateFiles = GetUpdatedFile();
            // If any backup copy fails, nothing is copied into the application folder and the
            // update is abandoned.
            if (MoveFileToTempFolder(updateFiles))
            {
                if (MoveUpdateFileToAppFolder(updateFiles))
                {
                    if (blRestart)
                    {
                        // This is reached only after every file copied without error.
                        System.Diagnostics.Process.Start(AppDomain.CurrentDomain.BaseDirectory + _appName + ".exe");
                    }
                }
                else
                {
                    // The backup succeeded, so the files overwritten so far can be put back from
                    // it.
                    RolledBackFile(updateFiles);
                }
            }
            // This runs on every path, including failure, so the downloaded update folder is
            // removed whether or not it was applied.
            DeleteTempFolder();
        }

        private List<System.IO.FileInfo> GetUpdatedFile()
        {
            DirectoryInfo info = new DirectoryInfo(_dirUpdate);
            if (!info.Exists)
            {
                // With no update folder the list is empty, so both copy loops do nothing and
                // return true, and a program that was stopped is still restarted.
                return new List<FileInfo>();
            }

            return new List<FileInfo>(info.GetFiles("*.*", SearchOption.AllDirectories));
            
            
        }

        private void RolledBackFile(List<System.IO.FileInfo> updateFiles)
        {
            string dirApp = AppDomain.CurrentDomain.BaseDirectory;
            foreach (FileInfo fileinfo in updateFiles)
            {
                // The same relative name maps each file to its application path and its backup
                // path.
                string filePathTarget = string.Format(@"{0}\{1}", dirApp, RelativeName(fileinfo));
                string filePathSource = string.Format(@"{0}\{1}", _dirTemp, RelativeName(fileinfo));
                if (File.Exists(filePathTarget))
                {
                    try
                    {
                        // Each file's error is swallowed, so one failure does not stop the rest
                        // from being restored.
                        File.Copy(filePathSource, filePathTarget, true);
                    }
                    catch (Exception ex)
                    {
                       
                    }
                }
            }
        }

        private void DeleteTempFolder()
        {
            if (Directory.Exists(_dirTemp))
            {
                DirectoryInfo dir = new DirectoryInfo(_dirTemp);
                // This loop removes only the folder's top-level files; the recursive
                // Directory.Delete below removes subfolders.
                foreach (FileInfo fileinfo in dir.GetFiles())
                {
                    try
                    {
                       File.Delete(fileinfo.FullName);
                    }
                    catch
                    {
                       
                    }
                }

                try
                {
                    Directory.Delete(_dirTemp, true);
                }
                catch(Exception ex)
                {
                    
                }
            }

            // The update folder is removed as well, so a failed update is not retried from it.
            if (Directory.Exists(_dirUpdate))
            {
                DirectoryInfo dir = new DirectoryInfo(_dirUpdate);
                foreach (FileInfo fileinfo in dir.GetFiles())
                {
                    try
                    {
                        File.Delete(fileinfo.FullName);
                    }
                    catch
                    {

                    }
                }

                try
                {
                    Directory.Delete(_dirUpdate, true);
                }
                catch (Exception ex)
                {
                    
                }
            }
        }

        private bool MoveUpdateFileToAppFolder(List<System.IO.FileInfo> updateFiles)
        {
            bool blResult = true;
            string dirApp = AppDomain.CurrentDomain.BaseDirectory;
            // Every file is attempted even after a failure, so the app folder can be left partly
            // updated; the caller then rolls back.
            foreach (FileInfo fileinfo in updateFiles)
            {
                
                // Files keep their place below the update folder; the backup and rollback paths
                // follow the same rule.
                string filePathTarget = string.Format(@"{0}\{1}", dirApp, RelativeName(fileinfo));  
                try
                {
                    // This creates any subfolder that exists in the update but not yet in the
                    // application folder.
                    Directory.CreateDirectory(Path.GetDirectoryName(filePathTarget));
                    File.Copy(fileinfo.FullName, filePathTarget, true);
                }
                catch (Exception ex)
                {
                    // One failed file makes the whole result false.
                    blResult = false;
                }              
            }

            return blResult;
        }

        /// <summary>
        /// 移动现有文件父目录中的文件到临时文件夹中
        /// </summary>
        /// <param name="updateFiles"></param>
        /// <returns></returns>
        private bool MoveFileToTempFolder(List<System.IO.FileInfo> updateFiles)
        {
            bool blResult = true;
            string dirApp = AppDomain.CurrentDomain.BaseDirectory;
            foreach (FileInfo fileinfo in updateFiles)
            {
                string filePathApp = string.Format(@"{0}\{1}", dirApp, RelativeName(fileinfo));
                string filePathBackup = string.Format(@"{0}\{1}", _dirTemp, RelativeName(fileinfo));
                // Only files that already exist are backed up. They are copied, not moved, so the
                // originals stay until the update overwrites them.
                if (File.Exists(filePathApp))
                {
                    try
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(filePathBackup));
                        File.Copy(filePathApp, filePathBackup, true);
                    }
                    catch (Exception ex)
                    {
                        blResult = false;
                    }
                }                
            }

            return blResult;
        }

        /// <summary>
        /// The file's path below the update folder.
        /// </summary>
        private string RelativeName(FileInfo fileinfo)
        {
            return fileinfo.FullName.Substring(new DirectoryInfo(_dirUpdate).FullName.Length).TrimStart('\\', '/');
        }

        private void CreatTempFolder()
        {
            if (!Directory.Exists(_dirTemp))
            {
                Directory.CreateDirectory(_dirTemp);
                
            }
            else
            {
                // An existing backup folder has only its top-level files cleared; older files in
                // subfolders are overwritten later because each copy uses overwrite true.
                DirectoryInfo dir = new DirectoryInfo(_dirTemp);
                foreach (FileInfo fileinfo in dir.GetFiles())
                {
                    try
                    {
                        File.Delete(fileinfo.FullName);
                    }
                    catch
                    {

                    }
                }

            }
        }


        private bool KillProcess(string processName)
        {
            bool blRestart = false;
            try
            {
                Process[] shipProcesses;
                // This matches processes by name without the .exe extension, which is why AppName
                // is also used to build the restart path.
                shipProcesses = Process.GetProcessesByName(processName);
                if (shipProcesses.Length > 0)
                {
                    for (int i = 0; i < shipProcesses.Length; i++)
                    {
                        // False means there is no main window or the message could not be sent, so
                        // the process is killed outright; so is one that has not exited in time. One
                        // that exits meanwhile needs no kill (Mono's WaitForExit returns at once for a
                        // process it did not start, and Kill then finds it gone: InvalidOperationException,
                        // or Win32Exception for one that is exiting or already reaped).
                        if (shipProcesses[i].CloseMainWindow() == false || !shipProcesses[i].WaitForExit(5000))
                        {
                            try { shipProcesses[i].Kill(); } catch (InvalidOperationException) { } catch (System.ComponentModel.Win32Exception) { }
                        }
                    }
                    // Set once any process was found, whatever the outcome of closing or killing
                    // it.
                    blRestart = true;
                }

            }
            catch
            {
               
            }
            // This is false if no process matched or if the lookup threw, because the outer catch
            // swallows the exception.
            return blRestart;          
        }
    }
}
