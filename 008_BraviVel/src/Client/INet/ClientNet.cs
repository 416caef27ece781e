/*
 * Sends user feedback, start-up usage reports and decoder statistics to the server through the
 * static MatchService, and uploads the files attached to feedback over FTP. For feedback, FeedBack
 * first has StaFeedBackUploadFile build and send the Feedback record, which also sets the shared
 * UnDcodeFileNow timestamp. When files are attached, FeedBack then fetches FTP settings, opens the
 * shared FtpC client and lets FeedBackUseFTPUploadFile send each file. UploadProgress and isCancel
 * are static state read and changed by Progress and CancelSend while an upload runs.
 * SendUserControl and SendDecoderStatistic send one-off or daily reports and log their send errors
 * instead of throwing them.
 */
using BraviVel.Model.Common;
using ProtectApp;
using Soft.Core;
using Soft.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Timers;
using System.Web;

namespace BraviVel.Client.INet
{
    public class ClientNet
    {
        /// <summary>
        /// 未解码文件上传方式0:个别文件单个上传、个别文件打包上传、所有文件打包上传 1：所有文件单个上传
        /// </summary>
        public static int UnDecodeUploadMode = 0;
        /// <summary>
        /// 可解码不清晰文件上传方式0:个别文件单个上传、个别文件打包上传、所有文件打包上传 1：所有文件单个上传
        /// </summary>
        public static int UnClearnessUploadMode = 0;

        /// <summary>
        /// Created by FeedBack for one upload run and set back to null after it; CancelSend closes
        /// it to stop a running upload.
        /// </summary>
        private static FtpControler FtpC = null;

        public static readonly MatchService MatchService = new MatchService();

        /// <summary>
        /// Timestamp in yyyyMMddHHmmss form; StaFeedBackUploadFile resets it for each feedback, and
        /// mode 1 file descriptions and upload names both reuse it so they match.
        /// </summary>
        private static string UnDcodeFileNow = DateTime.Now.ToString("yyyyMMddHHmmss");

        /// <summary>
        /// 上传计时器
        /// </summary>
        private static System.Timers.Timer uploadTimer = new System.Timers.Timer();

        /// <summary>
        /// All members are static; the protected constructor stops code outside subclasses from
        /// creating instances.
        /// </summary>
        protected ClientNet() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool StaFeedBackUploadFile(Feedback_Client back, List<string> unDecodeFiles, List<string> unClearFiles, List<FileInfo> imageFiles, ref string hint)
        {
            Feedback feedback = new Feedback();

            feedback.Bureau = back.Bureau;
            feedback.City = back.City;
            feedback.District = back.District;
            feedback.Mail = back.Mail;
            feedback.Point = back.Point;
            feedback.Province = back.Province;
            feedback.Tel = back.Tel;
            feedback.UserName = back.UserName;
            feedback.UserAdvise = back.UserAdvise;
            feedback.str1 = back.str1;
            feedback.str2 = HardwareIDCom.GetHardWareID();
            feedback.str3 = ConfigCom.GetVersionString();
            feedback.str4 = string.Empty;

            StringBuilder sb = new StringBuilder();

            foreach (var img in imageFiles)
            {
                var tempBinary = GetFileStreamByte(img.FullName);
                // Each image entry is the file name, a $, then the encoded bytes; entries are
                // joined by &.
                sb.Append(img.Name + "$");
                // Each byte is written as its digit count followed by its decimal value, so 7
                // becomes "17", 42 becomes "242" and 200 becomes "3200". The leading count lets
                // the digit run be split back into bytes without separators.
                foreach (var bit in tempBinary)
                {
                    if (bit > 99)
                    {
                        sb.Append(3);
                    }
                    else if (bit > 9)
                    {
                        sb.Append(2);
                    }
                    else
                    {
                        sb.Append(1);
                    }
                    sb.Append(bit);
                }
                sb.Append("&");
            }
            if (sb.Length > 0)
            {
                // Drops the & after the last entry; with no images, str4 stays empty.
                feedback.str4 = sb.ToString().Substring(0, sb.Length - 1);
            }

            // A missing or other IsVip setting counts as false.
            if (bool.TryParse(CustomConfig.CustomModle["IsVip", false], out bool isVip) && isVip)
            {
                // str5 stays unset unless IsVip parses as true.
                feedback.str5 = CustomConfig.CustomModle["DisplayName", false];
            }
            feedback.str6 = SystemUtils.GetCurrentSystem();

            // 本次上传时间
            DateTime nowDate = DateTime.Now;
            // Set before the descriptions below and before any FTP upload, so the names built
            // later in FeedBackUseFTPUploadFile carry the same timestamp.
            UnDcodeFileNow = nowDate.ToString("yyyyMMddHHmmss");
            feedback.UploadTime = UnDcodeFileNow;

            #region 上传文件获取FTP上传所需信息

            // 上传文件描述
            string unDecodeStr = "";
            string unClearStr = "";

            // 未解码文件文件描述
            string size = "";
            foreach (var file in unDecodeFiles)
            {
                // 文件描述(文件名随机码时赋值文件大小，文件描述为文件文件上传时间&文件大小$文件类型 文件文件上传时间&文件大小$文件类型)
                if (File.Exists(file))
                {
                    var fileInfo = new FileInfo(file);
                    size = "xx" + ConfigCom.FileCountSize(fileInfo.Length);
                }
                // Mode 0 describes "name$size$ext;". Mode 1 adds "&timestamp" after the name to
                // match the name given to the copy that is uploaded.
                if (UnDecodeUploadMode == 0)
                {
                    unDecodeStr += string.Format(@"{0}${1}${2};", Path.GetFileNameWithoutExtension(file), size, Path.GetExtension(file));
                }
                else
                {
                    unDecodeStr += string.Format(@"{0}&{1}${2}${3};", new object[] { Path.GetFileNameWithoutExtension(file), UnDcodeFileNow, size, Path.GetExtension(file) });
                }
            }
            feedback.UnDecodeFiles = unDecodeStr;
            // 可解码不清晰文件文件描述
            foreach (var file in unClearFiles)
            {
                // 文件描述(文件名随机码时赋值文件大小，文件描述为文件文件上传时间&文件大小$文件类型 文件文件上传时间&文件大小$文件类型)
                if (File.Exists(file))
                {
                    var fileInfo = new FileInfo(file);
                    size = "xx" + ConfigCom.FileCountSize(fileInfo.Length);
                }
                // Same description format as the undecoded list, switched by UnClearnessUploadMode
                // instead.
                if (UnClearnessUploadMode == 0)
                {
                    unClearStr += string.Format(@"{0}${1}${2};", Path.GetFileNameWithoutExtension(file), size, Path.GetExtension(file));
                }
                else
                {
                    unClearStr += string.Format(@"{0}&{1}${2}${3};", new object[] { Path.GetFileNameWithoutExtension(file), UnDcodeFileNow, size, Path.GetExtension(file) });
                }
            }
            feedback.UnClearFiles = unClearStr;

            #endregion

            bool result = false;

            // Only an exception fills hint; a plain false from the server returns with hint still
            // empty.
            try
            {
                // 创建反馈
                result = MatchService.SendFeedBack(MatchService.UpdateServices(), feedback);
            }
            catch (Exception e)
            {
                hint = string.Format("用户反馈创建失败:请检查与服务器的链接是否故障,{0}", e.ToString());
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FeedBack(Feedback_Client back, List<string> unDecodeFiles, List<string> unClearFiles, List<FileInfo> imageFiles)
        {
            string hint = "";

            // A failed feedback record stops the request before any FTP work, so no files are sent
            // without a record.
            if (!StaFeedBackUploadFile(back, unDecodeFiles, unClearFiles, imageFiles, ref hint))
            {
                return hint;
            }

            // With no attached files nothing goes over FTP, so the feedback record alone completes
            // the request.
            if (unDecodeFiles.Count == 0 && unClearFiles.Count == 0)
            {
                UploadProgress = 100;
                SoftLogger.Logger.Error("非FTP文件上传方式用户反馈创建成功");
                return "上传完成";
            }

            UserUploadFTPInfo ftpInfo = null;

            try
            {
                // 获取FTP相关信息
                ftpInfo = MatchService.GetUserUpLoadInfo(MatchService.UpdateServices());
            }
            catch (Exception e)
            {
                SoftLogger.Logger.Error("获取FTP相关信息出错:" + e.StackTrace);
                return string.Format("获取FTP相关信息出错:请检查与服务器的链接是否故障,{0}", e.ToString());
            }

            // A null result without an exception gets its own message.
            if (ftpInfo == null)
            {
                return "无法获取FTP信息,请检查与服务器的链接是否故障";
            }

            try
            {
                // 启动FTP客户端
                FtpC = new FtpControler(ftpInfo.FtpUser, ftpInfo.FtpPass);
                FtpC.Address = string.Format(@"ftp://{0}:{1}", ftpInfo.FTPIP, ftpInfo.FTPPort);
            }
            catch (Exception e)
            {
                SoftLogger.Logger.Error("检查FTP相关信息出错:" + e.StackTrace);
                return string.Format("检查FTP相关信息出错:{0}", e.ToString());
            }

            // Clears the cancel flag just before uploading, so a cancel requested earlier does not
            // stop this run.
            isCancel = false;

            bool result = FeedBackUseFTPUploadFile(unDecodeFiles, unClearFiles, ftpInfo, ref hint);

            // The client is closed whatever the upload result. Close errors are only logged so
            // they do not replace the upload outcome.
            try
            {
                FtpC.Close();
                FtpC = null;
            }
            catch (Exception e)
            {
                SoftLogger.Logger.Error(e.Message);
            }

            if (!result)
            {
                return hint;
            }

            UploadProgress = 100;

            return "上传完成";
        }

        /// <summary>
        /// Returns false on cancel, a missing ftpInfo or an exception that ends the loops. Failed
        /// single files are skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool FeedBackUseFTPUploadFile(List<string> unDecodeFiles, List<string> unClearFiles, UserUploadFTPInfo ftpInfo, ref string hint)
        {
            if (ftpInfo == null)
            {
                hint = "无法获取FTP信息,请检查与服务器的链接是否故障";
                return false;
            }

            // totalCount is never zero when called from FeedBack, which returns earlier when both
            // lists are empty. With 2 undecoded and 2 unclear files, progress goes 1*100/4 = 25
            // raised to the 30 floor, then 50, then 75 and 100.
            int totalCount = unDecodeFiles.Count + unClearFiles.Count;
            int sucCount = 0;
            UploadProgress = 30;

            try
            {
                for (int index = 0; index < unDecodeFiles.Count; index++)
                {
                    // Checked before each file; an upload already under way is ended by CancelSend
                    // closing FtpC, and the next check then breaks out.
                    if (isCancel)
                    {
                        break;
                    }
                    if (UnDecodeUploadMode == 0)
                    {
                        try
                        {
                            // Mode 0 uploads the file unchanged under its own name; a failure is
                            // logged and the file is skipped without advancing progress.
                            FtpC.UploadFile(unDecodeFiles[index], Path.GetFileName(unDecodeFiles[index]));
                        }
                        catch (Exception)
                        {
                            SoftLogger.Logger.Error("文件上传失败");
                            continue;
                        }
                    }
                    else
                    {
                        // Mode 1 uploads a copy placed next to the source and named
                        // name&timestamp&ext, where ext keeps its dot. So a.log becomes "a&", then
                        // UnDcodeFileNow, then "&.log".
                        string destFile = string.Format(@"{0}\{1}&{2}&{3}", Path.GetDirectoryName(unDecodeFiles[index]), Path.GetFileNameWithoutExtension(unDecodeFiles[index]), UnDcodeFileNow, Path.GetExtension(unDecodeFiles[index]));
                        // continue runs only when the copy was made and its upload failed; a copy
                        // that could not be made falls through to the progress update. CopyFile
                        // trims large files to ftpInfo.UserUploadFileSize megabytes.
                        if (CopyFile(unDecodeFiles[index], destFile, ftpInfo.UserUploadFileSize) && !StaFeedBackUploadFileUseFtp(destFile))
                        {
                            continue;
                        }
                    }
                    sucCount = index + 1;
                    int newCount = sucCount * 100 / totalCount;
                    // The first loop keeps progress at or above the 30 set before uploading.
                    UploadProgress = newCount > 30 ? newCount : 30;
                }

                for (int index = 0; index < unClearFiles.Count; index++)
                {
                    if (isCancel)
                    {
                        break;
                    }

                    if (UnClearnessUploadMode == 0)
                    {
                        try
                        {
                            FtpC.UploadFile(unClearFiles[index], Path.GetFileName(unClearFiles[index]));
                        }
                        catch (Exception)
                        {
                            SoftLogger.Logger.Error("文件上传失败");
                            continue;
                        }
                    }
                    else
                    {
                        string destFile = string.Format(@"{0}\{1}&{2}&{3}", Path.GetDirectoryName(unClearFiles[index]), Path.GetFileNameWithoutExtension(unClearFiles[index]), UnDcodeFileNow, Path.GetExtension(unClearFiles[index]));
                        if (CopyFile(unClearFiles[index], destFile, ftpInfo.UserUploadFileSize) && !StaFeedBackUploadFileUseFtp(destFile))
                        {
                            continue;
                        }
                    }
                    sucCount = unDecodeFiles.Count + index + 1;
                    // Counts after all undecoded files, so reaching the last unclear file gives
                    // exactly 100.
                    UploadProgress = sucCount * 100 / totalCount;
                }
            }
            catch (Exception e)
            {
                hint = string.Format(@"FTP上传时出现异常:{0}", e.ToString());
                // An exception raised while a cancel is in effect, such as from the closed client,
                // is not reported as a failure; the cancel branch below handles it.
                if (!isCancel)
                {
                    return false;
                }
            }

            if (isCancel)
            {
                // Cleared here so the next upload starts without a pending cancel.
                isCancel = false;
                hint = "取消上传";
                return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool StaFeedBackUploadFileUseFtp(string destFile)
        {
            // FTP上传到指定目录,删除临时文件
            try
            {
                FtpC.UploadFile(destFile, Path.GetFileName(destFile));
                // Only the temporary copy is removed; the source file stays.
                File.Delete(destFile);
            }
            catch
            {
                try
                {
                    File.Delete(destFile);
                }
                catch (Exception e)
                {
                    SoftLogger.Logger.Error("FTP上传失败指定目录,删除临时文件失败" + e.Message);
                }
                SoftLogger.Logger.Error("FTP上传失败指定目录");
                return false;
            }
            return true;
        }

        // 获取文件流
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] GetFileStreamByte(string fileFullPath)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileFullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // The int cast limits the file to under 2 GB.
                int length = (int)fileStream.Length;

                byte[] bytPhoto = new byte[length];
                fileStream.Read(bytPhoto, 0, length);

                return bytPhoto;
            }
            catch (Exception ex)
            {
                SoftLogger.Logger.Error(ex.Message);
                throw;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream.Dispose();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SendUserControl()
        {
            var thread = new Thread(SendUserControlInfo);
            thread.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void SendUserControlInfo()
        {
            // Builds a SoftStart report with device ID, version, time, OS and browser version.
            // Nothing is sent when the hardware ID is "00000000" or contains "无法".
            UserControlInfo controlInfo = new UserControlInfo();
            controlInfo.ControlType = UserControlType.SoftStart;
            controlInfo.DeviceId = HardwareIDCom.GetHardWareID();
            //  控件版本
            controlInfo.SoftVersion = ConfigCom.GetVersionString();
            controlInfo.HappenTime = DateTime.Now;

            // 操作系统
            controlInfo.str1 = SystemUtils.GetCurrentSystem();

            // 电脑硬件ID
            if (controlInfo.DeviceId == "00000000" || controlInfo.DeviceId.Contains("无法"))
            {
                // 没有网卡或者无法获取网卡相关信息
                return;
            }

            // Same VIP rule as feedback: the display name is added only when IsVip parses as true.
            if (bool.TryParse(CustomConfig.CustomModle["IsVip", false], out bool isVip) && isVip)
            {
                controlInfo.str2 = CustomConfig.CustomModle["DisplayName", false];
            }

            controlInfo.str3 = SystemUtils.GetIEVersion();

            try
            {
                // Send errors are logged, not thrown; an exception left unhandled on this thread
                // would end the process.
                MatchService.SendUserControl(MatchService.UpdateServices(), controlInfo);
            }
            catch (Exception e)
            {
                SoftLogger.Logger.Error("发送使用控件信息出错:" + e.ToString());
            }

        }

        /// <summary>
        /// Because of [Conditional("Release")], calls to this method are compiled only where the
        /// Release symbol is defined and vanish elsewhere. It sends statistics once at once, then
        /// through OnUploadTimer every 24*60*60*1000 = 86,400,000 ms, which is daily.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Conditional("Release")]
        public static void SendDecoderStatistic()
        {
            SendDecoderStatisExcute();

            uploadTimer.Enabled = true;
            uploadTimer.Interval = 24*60*60 * 1000;
            uploadTimer.Start();
            uploadTimer.Elapsed += new ElapsedEventHandler(OnUploadTimer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnUploadTimer(object source, ElapsedEventArgs e)
        {
            SendDecoderStatisExcute();
        }



        /// <summary>
        /// 发送独立输出子模块统计信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SendDecoderStatisExcute(bool isAuto = true)
        {
            try
            {
                MatchService.SendDecoderStatistics(MatchService.UpdateServices(), isAuto);
            }
            catch (Exception e)
            {
                SoftLogger.Logger.Error("发送控件独立输出器统计信息出错:" + e.ToString());
            }
        }

        #region     其他

        // 上传文件进度
        private static int UploadProgress = 0;

        // 是否需要取消
        private static bool isCancel = false;

        /// <summary>
        /// 获取文件上传进度
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Progress()
        {
            // Percent from 0 to 100, set only by FeedBack and FeedBackUseFTPUploadFile; it keeps
            // its last value between uploads.
            return UploadProgress;
        }

        /// <summary>
        /// 是否取消上传
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CancelSend()
        {
            // Sets the flag checked before each file, then closes the client so a running upload
            // call fails and the loop can stop; always returns true.
            isCancel = true;
            if (FtpC != null)
            {
                // FtpC is left set here; FeedBack closes it again and nulls it after the loop,
                // logging any close error.
                FtpC.Close();
            }
            return isCancel;
        }

        #region 文件分割拷贝

        /// <summary>
        /// 文件拷贝:如果文件存在则拷贝指定的文件,文件大于指定大小,则只拷贝前X M和最后2M
        /// </summary>
        /// <param name="sourceFile"></param>
        /// <param name="destFile"></param>
        /// <param name="maxUploadSize"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool CopyFile(string sourceFile, string destFile, int maxUploadSize)
        {
            // A missing source returns false without touching destFile.
            if (!File.Exists(sourceFile))
            {
                return false;
            }
            var sourceInfo = new FileInfo(sourceFile);

            // Example with maxUploadSize 10: maxSize is 10,485,760 bytes, so a 50 MB file yields
            // its first 8 MB and its last 2 MB, 10 MB in all. A file of 10 MB or less is copied
            // whole, replacing any existing destFile.
            int tailSize = 2 * 1024 * 1024;
            int maxSize = maxUploadSize * 1024 * 1024;
            if (sourceInfo.Length <= maxSize)
            {
                try
                {
                    File.Copy(sourceFile, destFile, true);
                }
                catch (Exception e)
                {
                    SoftLogger.Logger.Error(e.Message);
                    return false;
                }
                return true;
            }

            FileStream sourceStream = new FileStream(sourceFile, FileMode.Open);
            byte[] buffer = new byte[1024 * 500];
            FileStream desStream = new FileStream(destFile, FileMode.Create);

            // 复制文件前半段
            int curCount = 0;
            while (true)
            {
                // chunkSize shrinks to what is left of the head part, so the head never exceeds
                // maxSize - tailSize bytes. Once that is reached, chunkSize is 0, Read returns 0
                // and the loop ends.
                int chunkSize = Math.Min(buffer.Length, maxSize - tailSize - curCount);
                int readCount = sourceStream.Read(buffer, 0, chunkSize);
                if (curCount >= maxSize - tailSize || readCount <= 0)
                {
                    break;
                }
                curCount += readCount;
                desStream.Write(buffer, 0, readCount);
            }

            // Skips the middle of the file: reading resumes 2 MB before the end and runs to the
            // end.
            long needSeekOffset = sourceInfo.Length - tailSize;
            sourceStream.Seek(needSeekOffset, SeekOrigin.Begin);
            // 复制后一段
            while (true)
            {
                int readCount = sourceStream.Read(buffer, 0, buffer.Length);
                if (readCount <= 0)
                {
                    break;
                }
                desStream.Write(buffer, 0, readCount);
            }

            sourceStream.Close();
            sourceStream.Dispose();
            desStream.Close();
            desStream.Dispose();

            return true;
        }

        #endregion

        #endregion

    }
}
