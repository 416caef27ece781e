/*
 * Appends timestamped lines to a dated text file, opening and closing the file around every write.
 * Each public log call takes the shared lock, reaches OpenLog, writes one entry and then calls
 * CloseLog. OpenLog picks the file inside a folder named after the log name, switches to a new
 * file once the current one reaches 512 KB, and writes a system-info header whenever it creates a
 * file. The static fs/sw pair, the cached date in now and Filename are shared by every call, and
 * the lock serialises them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Text;

namespace FileLogging
{
    class FileLogger
    {
        /// <summary>
        /// Used by OpenLog as a folder name, not as the file name; OpenLog overwrites it with
        /// whatever name it is given.
        /// </summary>
        static string Filename = "log.txt";
        /// <summary>
        /// The stream and writer stay open only between OpenLog and CloseLog within one log call.
        /// </summary>
        static FileStream fs;
        static StreamWriter sw;
        /// <summary>
        /// C# locks are re-entrant, so OpenLog and CloseLog can lock again while a log method
        /// already holds this lock.
        /// </summary>
        static object lockObject = new object();

        /// <summary>
        /// Set once by the static constructor to the folder of the executing assembly;
        /// OpenDefaultLog compares against it.
        /// </summary>
        static string _CurrentDirectory = null;
        static List<string> logInfo = new List<string>();

        static bool isCreateNewLog = false;
        static int RollLogSize = 1024 * 512; //大于512k 创建新文件存储
        /// <summary>
        /// The date that names the log file. It stays cached across calls so that later calls reuse
        /// the same file until it rolls over. MinValue means no file has been chosen yet.
        /// </summary>
        static DateTime now = DateTime.MinValue;

        /// <summary>
        /// Rebuilds the header lines: OS version, CPU name and fixed-disk sizes. Any exception from
        /// the registry or drive queries reaches OpenLog's catch, because this runs inside its try.
        /// </summary>
        static void logSysInfo()
        {
            logInfo = new List<string>();
            string disk = "Version:" + Environment.OSVersion;
            logInfo.Add(disk);
            disk = GetMachineCpuId(0);
            logInfo.Add(disk);
            logInfo.Add(GetDiskInfo(0));
        }

        /// <summary>
        /// Reads the processor name string of processor 0 from the local-machine registry hardware
        /// description.
        /// </summary>
        static string GetMachineCpuId(int a)
        {
            string machinestring = "";

            Microsoft.Win32.RegistryKey RegCpu = Microsoft.Win32.Registry.LocalMachine;
            RegCpu = RegCpu.OpenSubKey(@"HARDWARE\DESCRIPTION\System", false);
            RegCpu = RegCpu.OpenSubKey("CentralProcessor", false);
            RegCpu = RegCpu.OpenSubKey("0", false);

            RegCpu = RegCpu.OpenSubKey("", false);
            return machinestring += "ID:" + RegCpu.GetValue("ProcessorNameString").ToString();
        }

        /// <summary>
        /// Builds one line listing each fixed drive. Size is added only for ready drives, as whole
        /// gigabytes by integer division; for example 536870912000 bytes / 1024 / 1024 / 1024 gives
        /// 500.
        /// </summary>
        static string GetDiskInfo(int a)
        {
            string disk;
            disk = "磁盘:";
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType == DriveType.Fixed)
                {
                    disk = disk + drive.Name + ":共";
                    if (drive.IsReady)
                    {
                        disk = disk + drive.TotalSize / 1024 / 1024 / 1024 + "G|";
                    }
                }
            }
            return disk;
        }

        /// <summary>
        /// Writes the header block into the file that is already open, prefixing each line with the
        /// time; it does nothing if no writer is open.
        /// </summary>
        static void WriteModuleLogStart()
        {
            lock (lockObject)
            {
                if (sw != null)
                {
                    sw.Write("\r\n");
                    sw.Write(DateTime.Now.ToString("[HH:mm:ss]"));
                    sw.Write("================================ SYSTEM INFO BEGIN ================================\r\n");
                    for (int i = 0; i < logInfo.Count; i++)
                    {
                        sw.Write(DateTime.Now.ToString("[HH:mm:ss]") + logInfo[i] + "\r\n");
                    }
                    sw.Write(DateTime.Now.ToString("[HH:mm:ss]"));
                    sw.Write("================================ SYSTEM INFO END ================================\r\n");
                }
            }
        }

        /// <summary>
        /// Uses the application base directory when its directory part matches the assembly folder,
        /// and the user temp folder otherwise.
        /// </summary>
        public static bool OpenDefaultLog(string fileName)
        {
            string currentDir = AppDomain.CurrentDomain.BaseDirectory;
            if (Path.GetDirectoryName(currentDir) != _CurrentDirectory)
            {
                currentDir = Path.GetTempPath();
            }
            return OpenLog(fileName, currentDir);
        }

        public static bool EnsureLogOpen()
        {
            return OpenDefaultLog(Filename);
        }

        static bool IsExistFile(string file)
        {
            return File.Exists(file);
        }

        /// <summary>
        /// Closes the writer before its stream and returns true only if a stream was open.
        /// </summary>
        public static bool CloseLog()
        {
            bool closeFlag = false;
            lock (lockObject)
            {
                if (sw != null)
                {
                    sw.Close();
                    sw = null;
                }
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                    closeFlag = true;
                }
            }
            return closeFlag;
        }
        public static void LogFormatted(string fmt, params object[] args)
        {
            // Frame 1 is the method that called LogFormatted, so the entry carries the caller's
            // class and method names.
            StackFrame sf = new StackTrace().GetFrame(1);
            string funcName = sf.GetMethod().Name;
            string clsName = sf.GetMethod().DeclaringType.Name;
            lock (lockObject)
            {
                EnsureLogOpen();
                if (sw != null)
                {
                    sw.Write(DateTime.Now.ToString("[HH:mm:ss]") + "[" + clsName + "]" + "[" + funcName + "]" + "  " + string.Format(fmt, args) + "\r\n");
                }
                CloseLog();
            }
        }

        public static void LogMessage(string str)
        {
            StackFrame sf = new StackTrace().GetFrame(1);
            string funcName = sf.GetMethod().Name;
            string clsName = sf.GetMethod().DeclaringType.Name;
            lock (lockObject)
            {
                EnsureLogOpen();
                // A write failure is swallowed here so that CloseLog still runs and the file is
                // not left open.
                try
                {
                    if (sw != null)
                    {
                        sw.Write(DateTime.Now.ToString("[HH:mm:ss]") + "[" + clsName + "]" + "[" + funcName + "]" + "  " + str + "\r\n");
                    }
                }
                catch
                {
                }
                CloseLog();
            }
        }

        /// <summary>
        /// Same layout as LogFormatted, but the caller supplies the two bracketed labels instead of
        /// taking them from the stack.
        /// </summary>
        public static void LogFormattedEntry(string module, string ext, string fmt, params object[] args)
        {
            lock (lockObject)
            {
                EnsureLogOpen();
                try
                {
                    if (sw != null)
                    {
                        sw.Write(DateTime.Now.ToString("[HH:mm:ss]") + "[" + module + "]" + "[" + ext + "]" + "  " + string.Format(fmt, args) + "\r\n");
                    }
                }
                catch { }
                CloseLog();
            }
        }

        public static void LogEntry(string module, string ext, string fmt)
        {
            lock (lockObject)
            {
                EnsureLogOpen();
                try
                {
                    if (sw != null)
                    {
                        sw.Write(DateTime.Now.ToString("[HH:mm:ss]") + "[" + module + "]" + "[" + ext + "]" + "  " + fmt + "\r\n");
                    }
                }
                catch { }
                CloseLog();
            }
        }

        /// <summary>
        /// Writes the text as given after the time prefix, with no brackets and no line break, so
        /// the caller supplies any newline.
        /// </summary>
        public static void LogText(string str)
        {
            lock (lockObject)
            {
                EnsureLogOpen();
                if (sw != null)
                {
                    sw.Write(DateTime.Now.ToString("[HH:mm:ss]") + str);
                }
                CloseLog();
            }
        }

        /// <summary>
        /// Writes to the given directory instead of the default one, reusing the current Filename
        /// as the folder name.
        /// </summary>
        public static void LogToDirectory(string str, string dir)
        {
            lock (lockObject)
            {
                OpenLog(Filename, dir);
                if (sw != null)
                {
                    sw.Write(DateTime.Now.ToString("[HH:mm:ss]") + str);
                }
                CloseLog();
            }
        }

        /// <summary>
        /// create log file
        /// </summary>
        public static bool OpenLog(string fileName, string dir)
        {
            // The name is stored before the lock is taken, so it also becomes the default for
            // later calls to EnsureLogOpen.
            Filename = fileName;
            bool rtn = false;
            lock (lockObject)
            {
                dir = dir.TrimEnd("\\".ToCharArray()); ;
                // A directory path built from the name. For example, dir "C:\app\" and name
                // "log.txt" give the folder "C:\app\log.txt\".
                string logFullName = string.Format("{0}\\{1}\\",dir, fileName);
                try
                {
                    if (!Directory.Exists(logFullName))
                    {
                        Directory.CreateDirectory(logFullName);
                    }
                    // If a stream is already open, nothing is reopened and the method returns
                    // false.
                    if (fs == null)
                    {
                        // The first open recovers the date from the newest file by creation time,
                        // so a restart keeps appending to the same day's file.
                        if (now == DateTime.MinValue)
                        {
                            var directory = new DirectoryInfo(logFullName);
                            var files = directory.GetFiles();
                            if (files.Length > 0)
                            {
                                var lastFileInfo = files.ToList().OrderBy(x => x.CreationTime).LastOrDefault();
                                if (lastFileInfo != null)
                                {
                                    // Twelve characters means an eight-character stem plus ".txt",
                                    // which is what ParseExact "yyyyMMdd" needs. A stem that
                                    // cannot be parsed throws, and the catch below returns false.
                                    if (lastFileInfo.Name.Length == 12)
                                    {
                                        now = DateTime.ParseExact(Path.GetFileNameWithoutExtension(lastFileInfo.FullName), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                                        // The parsed date is replaced by today only when both its
                                        // day and its month differ from today's. Otherwise the
                                        // parsed date is kept.
                                        if (now.Day != DateTime.Now.Day)
                                        {
                                            if (now.Month != DateTime.Now.Month)
                                            {
                                                now = DateTime.Now;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        now = DateTime.Now;
                                    }
                                }
                                else
                                {
                                    now = DateTime.Now;
                                }
                            }
                            else
                            {
                                now = DateTime.Now;
                            }
                        }
                        // Only year, month and day are used, with no zero padding; the extra
                        // arguments are ignored. Single-digit months or days therefore give stems
                        // shorter than eight characters.
                        string Ext = string.Format("{0}{1}{2}", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
                        string filenameFull = string.Format(@"{0}\{1}.txt", logFullName, Ext);
                        // Rollover: once the file reaches RollLogSize (524288 bytes), today's stem
                        // is used instead. If that file is also full, _1, _2 and so on are tried
                        // until one is missing or below the limit.
                        if (IsExistFile(filenameFull) && new FileInfo(filenameFull).Length >= RollLogSize)
                        {
                            now = DateTime.Now;
                            Ext = string.Format("{0}{1}{2}", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
                            filenameFull = string.Format(@"{0}\{1}.txt", logFullName, Ext);
                            for (int index = 1; IsExistFile(filenameFull) && new FileInfo(filenameFull).Length >= RollLogSize; index++)
                            {
                                filenameFull = string.Format(@"{0}\{1}_{2}.txt", logFullName, Ext, index);
                            }
                        }
                        isCreateNewLog = false;
                        // A file that does not exist yet will be created below, so it gets the
                        // system-info header.
                        if (!IsExistFile(filenameFull))
                        {
                            isCreateNewLog = true;
                        }

                        // OpenOrCreate, followed by the seek to the end, appends to an existing
                        // file instead of truncating it. AutoFlush writes each entry straight to
                        // disk.
                        fs = new FileStream(filenameFull, FileMode.OpenOrCreate);
                        sw = new StreamWriter(fs, Encoding.UTF8);
                        sw.AutoFlush = true;
                        sw.BaseStream.Seek(0, SeekOrigin.End);
                        if (isCreateNewLog)
                        {
                            logSysInfo();
                            WriteModuleLogStart();
                        }
                        rtn = true;
                    }
                }
                catch { }
            }
            return rtn;
        }

        /// <summary>
        /// Runs once before the class is first used, so _CurrentDirectory is set before
        /// OpenDefaultLog compares against it.
        /// </summary>
        static FileLogger()
        {
            _CurrentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }
    }
}
