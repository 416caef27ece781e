/*
 * Checks an update server for a newer client, works out which DLLs differ from the installed ones,
 * and downloads them over FTP into an "Update" folder under the application directory. CheckUpdate
 * must succeed first, because the server reply it stores supplies the file list, the FTP account
 * and the remote folder that the later calls read. After that, GetUpdateFileList compares the list
 * against installed DLLs, and CheckDownloadFiles compares it against files already staged in the
 * update folder. DownloadFilesFromFtp then fetches what remains, reports progress through
 * ProcessEvent, and can be stopped by Dispose.
 */
using BraviVel.Client.INet.V2;
using BraviVel.Model.Common;
using Soft.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;


namespace BraviVel.Client.INet
{

    public class UpdateLibService
    {
        /// <summary>
        /// Server addresses are read once in the constructor, and only the first two are ever
        /// tried.
        /// </summary>
        private List<string> urls;
        /// <summary>
        /// Holds the last server reply. GetUpdateText, GetUpdateFileList and DownloadFilesFromFtp
        /// all read it, so it stays null until a CheckUpdate call reaches the server.
        /// </summary>
        private UserUpdataSoftwareResponseV2 serviceLib;
        private readonly ServiceV2 ServiceV2;
        /// <summary>
        /// Kept after CheckUpdate because its Version names the remote FTP folder each file is
        /// fetched from.
        /// </summary>
        private UserUpdataSoftwareRequestV2 loginRequestV2;

        public Action<int, string> ProcessEvent;
        public string UpdateDir;
        string hashErrorName;
        private FtpControler ftpControler;

        public UpdateLibService()
        {
            ServiceV2 = new ServiceV2();
            UpdateDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Update");
            hashErrorName = "BraviVel.Client.INet.dll".ToLower();          
            urls = BraviVelUpdateService.GetVeriyfyServerV2();
            
        }
        bool controlCancel;
        long totalFileSize;
        long sumLenght;

        int tryFtpOpen;
        int fileIndex;
        /// <summary>
        /// Tries the second server only when the first one threw (errId 2). A reply of "no update"
        /// from the first server ends the search with errId 1. On success errId keeps whatever
        /// value the caller passed in.
        /// </summary>
        public bool CheckUpdate(ref int errId)
        {
            bool b = false;
            if (urls.Count > 0)
                b = CheckUpdate(urls[0], ref errId);
            if (errId == 2 && !b && urls.Count > 1)
            {
                b = CheckUpdate(urls[1], ref errId);
            }
            return b;
        }
        public UpdateContent GetUpdateText()
        {
            return serviceLib==null?null:serviceLib.UpdateItems;
        }

        /// <summary>
        /// Returns true for any non-null reply whose state is anything other than SoftNoUpdate; a
        /// null reply counts the same as "no update".
        /// </summary>
        private bool CheckUpdate(string url,ref int errId)
        {
            try
            {
                loginRequestV2 = new UserUpdataSoftwareRequestV2() { SoftId = 0, DeviceSerial = HardwareIDCom.GetHardWareID(), Version = ConfigCom.GetVersionString(), VersionEx = ConfigCom.GetAppVersion(), Req1 = "", Req2 = "" };
                ServiceV2.Url = url;
                serviceLib = ServiceV2.UpdateFileRequest(loginRequestV2);
                if (serviceLib != null && serviceLib.VerifyState != VerifyUpdateState.SoftNoUpdate)
                {
                    return true;
                }
                errId = 1;
            }
            catch (Exception ex)
            {
                errId = 2;
                SoftLogger.Logger.Error(ex);
            }
            return false;
        }

        public List<UpdateFileDetail> GetUpdateFileList()
        {
            // The server list is copied here, so the matching below does not change serviceLib.
            List<UpdateFileDetail> list = new List<UpdateFileDetail>(serviceLib.UpdateFileCollection.SystemFileDetailList);
            DirectoryInfo fInfo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            var flist = new List<FileInfo>(fInfo.GetFiles("*.dll", SearchOption.AllDirectories));
            List<FileInfo> dList;
            // The leftover local files come back through dList, which this caller discards.
            return GetUpdateFileList2(list, flist, out dList);
        }
        /// <summary>
        /// Each server entry is queued when it has no local match, when its version is higher, or
        /// when the versions are equal but the byte lengths differ. Matched local files are removed
        /// from fList, which is the caller's own list, so dList ends up holding the local DLLs the
        /// server did not mention. Names are compared exactly after the base directory prefix is
        /// stripped.
        /// </summary>
        private List<UpdateFileDetail> GetUpdateFileList2(List<UpdateFileDetail> list, List<FileInfo> fList, out List<FileInfo> dList)
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            List<UpdateFileDetail> returnflist = new List<UpdateFileDetail>();
            for (int i = 0; i < list.Count; i++)
            {
                bool exists = true;
                for (int j = 0; j < fList.Count; j++)
                {
                    string s = fList[j].FullName.Replace(baseDir, "");
                    if (list[i].FileName == s)
                    {
                        exists = false;
                        string version = FileVersionInfo.GetVersionInfo(fList[j].FullName).FileVersion;
                        string version2 = list[i].Version;
                        long version2c = ToVersionInt(version2);
                        long versionc = ToVersionInt(version);
                        if (version2c > versionc)
                        {
                            returnflist.Add(list[i]);
                        }
                        else if (version2c == versionc && list[i].Length != fList[j].Length)
                        {
                            returnflist.Add(list[i]);
                        }
                        fList.Remove(fList[j]);
                        break;
                    }
                }
                if (exists)
                {
                    returnflist.Add(list[i]);
                }
            }
            dList = fList;
            return returnflist;
        }
        private long ToVersionInt(string version)
        {
            if (version == null)
            {
                return 0;
            }
            string[] parts = version.Split(new char[] { '.' });
            int major = 0;
            int minor = 0;
            int build = 0;
            int revision = 0;
            if (parts.Length >= 1)
            {
                int.TryParse(parts[0], out major);
            }
            if (parts.Length >= 2)
            {
                int.TryParse(parts[1], out minor);
            }
            if (parts.Length >= 3)
            {
                int.TryParse(parts[2], out build);
            }
            if (parts.Length >= 4)
            {
                int.TryParse(parts[3], out revision);
            }
            return ((long)major << 48) + ((long)minor << 32) + ((long)build << 16) + revision;
        }
        /// <summary>
        /// Returns true only when every requested file is already in the update folder with the
        /// same length and, where the server gives a version, the same version string. Mismatches
        /// are appended to returnflist, so the caller must pass in a list. If the folder does not
        /// exist, returnflist is replaced by the whole request and the method returns false.
        /// </summary>
        public bool CheckDownloadFiles(List<UpdateFileDetail> listItems, ref List<UpdateFileDetail> returnflist)
        {

            List<UpdateFileDetail> list = listItems;

            if (!Directory.Exists(UpdateDir))
            {
                returnflist = list;
                return false;
            }

            DirectoryInfo fInfo = new DirectoryInfo(UpdateDir);
            var fList = new List<FileInfo>(fInfo.GetFiles("*.dll", SearchOption.AllDirectories));

            for (int i = 0; i < list.Count; i++)
            {
                bool exists = true;
                for (int j = 0; j < fList.Count; j++)
                {
                    // The update folder prefix and the leading separator are stripped so the path
                    // lines up with the server's relative FileName.
                    if (list[i].FileName == fList[j].FullName.Replace(UpdateDir, "").TrimStart(Path.DirectorySeparatorChar))
                    {
                        exists = false;
                        string version = FileVersionInfo.GetVersionInfo(fList[j].FullName).FileVersion;
                        string version2 = list[i].Version;

                        if (list[i].Length != fList[j].Length)
                        {
                            returnflist.Add(list[i]);
                        }
                        else if (version2 != null && !version2.Equals(version))
                        {
                            returnflist.Add(list[i]);
                        }

                        fList.Remove(fList[j]);
                        break;
                    }
                }
                if (exists)
                {
                    returnflist.Add(list[i]);
                }
            }
            return returnflist.Count == 0;
        }

        public bool DownloadFilesFromFtp(List<UpdateFileDetail> fList)
        {
            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(UpdateDir))
            {
                Directory.CreateDirectory(UpdateDir);
            }
            try
            {
                // This reads serviceLib, so a failed or skipped CheckUpdate makes the constructor
                // throw here, which is reported as false.
                ftpControler = new FtpControler(serviceLib.FtpUser, serviceLib.FtpPass);
                ftpControler.Address = string.Format("ftp://{0}:{1}/{2}", serviceLib.FtpIp, serviceLib.FtpPort, serviceLib.DirName);
                ftpControler.GetDownloadLengthEvent = OntbElement;
            }
            catch
            {
                SoftLogger.Logger.Info("ftpControler.Address CAN NOT USING");
                return false;
            }

            controlCancel = false;
            totalFileSize = 0;
            sumLenght = 0;

            // The declared lengths are summed into the denominator that OntbElement uses for the
            // progress percentage.
            foreach (var item in fList)
            {
                totalFileSize += item.Length;
            }

            return DownloadFilesFromFtp2(fList);
        }


        /// <summary>
        /// Receives byte counts as the FTP controller downloads and reports the overall percentage.
        /// For example, 500 of 2000 bytes sends 25 with empty text. Status messages instead use -1
        /// as the number.
        /// </summary>
        private void OntbElement(long len)
        {
            sumLenght += len;
            float progressValue = (float)sumLenght / (float)totalFileSize;
            if (ProcessEvent != null)
            {
                ProcessEvent((int)(progressValue * 100), "");
            }
        }
        bool DownloadFilesFromFtp2(List<UpdateFileDetail> fList)
        {
            int all = fList.Count;

            foreach (var item in fList)
            {
                // Dispose sets this flag, and it is checked only between files, so a download
                // already in progress runs to completion.
                if (controlCancel)
                    return false;

                if (ProcessEvent != null)
                {
                    string text = string.Format("{0}/{1} 文件下载中...", fileIndex, all);
                    ProcessEvent(-1, text);
                }
                string ftpFileName = string.Format(@"{0}\{1}", UpdateDir, item.FileName);
                // File names come from the server, so any name that resolves outside the update
                // folder stops the whole batch.
                if (!IsInsideUpdateDir(ftpFileName))
                {
                    SoftLogger.Logger.ErrorFormat("invalid update file name: {0}", item.FileName);
                    return false;
                }
                string dir = Path.GetDirectoryName(ftpFileName);

                if (dir != null && (!Directory.Exists(dir)))
                {
                    Directory.CreateDirectory(dir);
                }

                // The remote path is the client's version folder followed by the same relative
                // name.
                string remoteFileName = string.Format("{0}/{1}", loginRequestV2.Version, item.FileName);

                if (!DownLoad(remoteFileName, ftpFileName))
                {
                    return false;
                }
                // The retry counter is reset after each success, so the 30-attempt limit in
                // DownLoad applies to each file separately.
                tryFtpOpen = 0;

                // A file matching hashErrorName is not left in the staging folder. It is copied
                // over the copy in the application directory and then deleted, and a failure is
                // only logged.
                bool exists = Path.GetFileName(ftpFileName).ToLower() == hashErrorName;
                if (exists)
                {
                    string fn2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, hashErrorName);
                    try
                    {

                        File.Copy(ftpFileName, fn2, true);
                        File.Delete(ftpFileName);
                        SoftLogger.Logger.Info("覆盖 BraviVel.Client.INet.dll文件 成功");
                    }
                    catch
                    {
                        SoftLogger.Logger.Info("覆盖 BraviVel.Client.INet.dll文件 失败");
                    }
                }
            }
            if (ftpControler != null)
            {
                ftpControler.Close();
            }
            return true;
        }

        /// <summary>
        /// The root gets exactly one trailing separator, so a sibling such as "Update2" cannot pass
        /// the prefix test. Paths like "..\x.dll" are normalised by GetFullPath before the check.
        /// Any exception from path handling counts as outside.
        /// </summary>
        private bool IsInsideUpdateDir(string path)
        {
            try
            {
                string root = Path.GetFullPath(UpdateDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Retries by recursion, sleeping one second after each exception and giving up once
        /// tryFtpOpen reaches 30. A false returned by DownLoadFile is not retried, and fileIndex
        /// still advances in that case.
        /// </summary>
        bool DownLoad(string source, string dest)
        {
            if (tryFtpOpen >= 30)
            {
                return false;
            }
            // This check fails once Dispose has released the controller.
            if (ftpControler == null)
            {
                return false;
            }
            try
            {
                bool b = ftpControler.DownLoadFile(source, dest);
                fileIndex++;
                return b;
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.ErrorFormat("{0}", ex.Message);
                Thread.Sleep(1000);
                tryFtpOpen++;
                return DownLoad(source, dest);
            }
        }

        /// <summary>
        /// Stops further files in a running batch, resets the file counter shown in status text,
        /// and releases the FTP controller. A later DownloadFilesFromFtp call builds a new
        /// controller.
        /// </summary>
        public void Dispose()
        {
            controlCancel = true;
            fileIndex = 0;
            if (ftpControler != null)
            {
                ftpControler.Close();
                ftpControler = null;
            }
        }
    }

}
