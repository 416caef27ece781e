/*
 * Appends timestamped text entries to a daily UTF-8 file in a named log folder, using static state
 * guarded by one lock. Each logging method opens the file through Initialize or OpenLog, writes
 * one entry and closes it again, so the file stays open only for a single write. When an open
 * creates that day's file, a block of system details is written first; these come from
 * Environment, the registry and the fixed drives. The lock is reentrant for the same thread, so
 * the logging methods can call the open and close methods while already holding it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Text;
using Microsoft.Win32;
namespace Logging
{
    class FileLogger
    {
        /// <summary>
        /// Folder name from the last Initialize or OpenLog call; EnsureLogOpen reopens under it.
        /// </summary>
        private static string logName;
        private static FileStream logStream;
        private static StreamWriter logWriter;
        /// <summary>
        /// The single lock for all stream and writer access; the static constructor creates it
        /// before any method can lock on it.
        /// </summary>
        private static object syncRoot;
        private static List<string> systemInfo;
        private static bool isNewFile;
        /// <summary>
        /// Builds a new list on every call, so only this call's OS, CPU and disk lines are written.
        /// </summary>
        private static void CollectSystemInfo()
        {
            systemInfo = new List<string>();
            string e = "OS Version :" + Environment.OSVersion;
            systemInfo.Add(e);
            e = GetCpuInfo(0);
            systemInfo.Add(e);
            e = GetDiskInfo(0);
            systemInfo.Add(e);
        }
        private static string GetCpuInfo(int e)
        {
            string h = "";
            // Reads the name of processor 0 from the registry. Each OpenSubKey result is used
            // without a null check, so a missing key raises an exception that reaches the catch in
            // Initialize or OpenLog.
            RegistryKey o = Registry.LocalMachine;
            o = o.OpenSubKey("HARDWARE", false);
            o = o.OpenSubKey("DESCRIPTION", false);
            o = o.OpenSubKey("System", false);
            o = o.OpenSubKey("CentralProcessor", false);
            o = o.OpenSubKey("0", false);
            h = h + "CPU:" + o.GetValue("ProcessorNameString").ToString();
            return h;
        }
        private static string GetDiskInfo(int e)
        {
            string h = "";
            h += "Hard Disks: ";
            DriveInfo[] o = DriveInfo.GetDrives();
            foreach (DriveInfo v in o)
            {
                if (v.DriveType == DriveType.Fixed)
                {
                    h = h + v.Name + " ";
                    if (v.IsReady)
                    {
                        // Integer division by 2^30 gives whole GiB, truncated: a
                        // 500,107,862,016-byte drive shows as 465GB. No separator follows GB, so
                        // two drives read as "C:\ 465GBD:\ 931GB". A drive that is not ready shows
                        // its name only.
                        h = h + (v.TotalSize/1073741824L) + "GB";
                    }
                }
            }
            return h;
        }
        private static void WriteSystemInfo()
        {
            int e;
            // Reached from Initialize or OpenLog while they already hold syncRoot; it returns
            // without writing if no writer is open.
            lock (syncRoot)
            {
                if (logWriter == null)
                    return;
                logWriter.Write("---以下为硬件信息---");
                logWriter.Write("时间：" + DateTime.Now.ToString(" yyyy-MM-dd HH:mm:ss") + "\r\n=");
                for (e = 0; e < systemInfo.Count; e++)
                {
                    logWriter.Write("【" + DateTime.Now.ToString("HH:mm:ss") + "】" + systemInfo[e] + "\r\n");
                }
                logWriter.Write("---硬件信息完毕---" + DateTime.Now.ToString(" yyyy-MM-dd HH:mm:ss") + "\r\n");
                // The block ends with a ">" line that carries the current date.
                logWriter.Write(">" + DateTime.Now.ToString("yyyy-MM-dd") + "\r\n");
            }
        }
        public static bool EnsureLogOpen()
        {
            return Initialize(logName);
        }
        private static bool FileExists(string e)
        {
            return File.Exists(e);
        }
        /// <summary>
        /// Builds "log\&lt;name&gt;" under the application base directory, creating it if needed,
        /// and opens year-month-day.txt with no zero padding. Returns true only when it opens a new
        /// stream. If a stream is already open, nothing changes and it returns false; any exception
        /// also yields false.
        /// </summary>
        public static bool Initialize(string e)
        {
            logName = e;
            bool h = false;
            lock (syncRoot)
            {
                string o = string.Format("{0}log\\{1}", AppDomain.CurrentDomain.BaseDirectory, e);
                try
                {
                    if (!Directory.Exists(o))
                        Directory.CreateDirectory(o);
                    if (logStream == null)
                    {
                        string v = string.Format("{0}-{1}-{2}.txt", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                        string e2 = string.Format("{0}\\{1}", o, v);
                        isNewFile = false;
                        // This is checked before opening because OpenOrCreate makes the file
                        // exist; the flag decides whether the system block is written.
                        if (!FileExists(e2))
                            isNewFile = true;
                        logStream = new FileStream(e2, FileMode.OpenOrCreate);
                        logWriter = new StreamWriter(logStream, Encoding.UTF8);

                        logWriter.AutoFlush = true;
                        // Seeking to the end makes new entries append instead of overwriting the
                        // start of an existing file.
                        logWriter.BaseStream.Seek(0, SeekOrigin.End);
                        if (isNewFile)
                        {
                            CollectSystemInfo();
                            WriteSystemInfo();
                        }
                        h = true;
                    }
                }
                catch
                {
                }
            }
            return h;
        }
        /// <summary>
        /// Returns true only if an open stream was closed. Nulling both fields lets the next open
        /// create fresh ones.
        /// </summary>
        public static bool Close()
        {
            bool e = false;
            lock (syncRoot)
            {
                if (logWriter != null)
                {
                    logWriter.Close();
                    logWriter = null;
                }
                if (logStream != null)
                {
                    logStream.Close();
                    logStream = null;
                    e = true;
                 }
            }
            return e;
        }
        public static void LogFormatted(string e, params object[] args)
        {
            StackTrace h = new StackTrace();
            // Frame 1 is the method that called LogFormatted; its declaring type and name form the
            // "Type.Method:" prefix of the entry.
            StackFrame o = h.GetFrame(1);
            string v = o.GetMethod().Name;
            string e2 = o.GetMethod().DeclaringType.Name;
            lock (syncRoot)
            {
                bool ss = EnsureLogOpen();
                if (logWriter != null)
                    logWriter.Write("【" + DateTime.Now.ToString("HH:mm:ss") + "】" + e2 + "." + v + ":" + string.Format(e, args) + "\r\n");
                // Closing after every entry means the next call reopens the file and seeks to its
                // end again.
                Close();
            }
        }
        public static void LogWithCaller(string e)
        {
            StackTrace h = new StackTrace();
            StackFrame o = h.GetFrame(1);
            string v = o.GetMethod().Name;
            string e2 = o.GetMethod().DeclaringType.Name;
            lock (syncRoot)
            {
                bool ss = EnsureLogOpen();
                if (logWriter != null)
                    logWriter.Write("【" + DateTime.Now.ToString("HH:mm:ss") + "】" + e2 + "." + v + ":" + e + "\r\n");
                Close();
            }
        }
        /// <summary>
        /// Works like LogFormatted, but the caller passes both prefix parts instead of having them
        /// read from the stack.
        /// </summary>
        public static void LogCategory(string e, string h, string o, params object[] args)
        {
            lock (syncRoot)
            {
                bool ss = EnsureLogOpen();
                if (logWriter != null)
                    logWriter.Write("【" + DateTime.Now.ToString("HH:mm:ss") + "】" + e + "." + h + ":" + string.Format(o, args) + "\r\n");
                Close();
            }
        }
        public static void LogDetailed(string e, string h, string o)
        {
            lock (syncRoot)
            {
                bool ss = EnsureLogOpen();
                if (logWriter != null)
                    logWriter.Write("【" + DateTime.Now.ToString("HH:mm:ss") + "】" + e + "." + h + ":" + o + "\r\n");
                Close();
            }
        }
        /// <summary>
        /// Unlike the methods above, no line break is appended, so consecutive messages run
        /// together unless the text ends with one.
        /// </summary>
        public static void LogMessage(string e)
        {
            lock (syncRoot)
            {
                bool h = EnsureLogOpen();
                if (logWriter != null)
                    logWriter.Write("【" + DateTime.Now.ToString("HH:mm:ss") + "】" + e);
                Close();
            }
        }
        /// <summary>
        /// Reuses the last folder name but places it under root h rather than the base directory;
        /// no line break is appended.
        /// </summary>
        public static void LogInDirectory(string e, string h)
        {
            lock (syncRoot)
            {
                OpenLog(logName, h);
                if (logWriter != null)
                    logWriter.Write("【" + DateTime.Now.ToString("HH:mm:ss") + "】" + e);
                Close();
            }
        }
        /// <summary>
        /// Returns true only when it opens a new stream. If a stream is already open, the given
        /// root has no effect for that call.
        /// </summary>
        public static bool OpenLog(string e, string h)
        {
            logName = e;
            bool o = false;
            lock (syncRoot)
            {
                // Unlike Initialize, the folder sits under the given root rather than the base
                // directory.
                string v = string.Format("{0}\\{1}", h, e);
                try
                {
                    if (!Directory.Exists(v))
                        Directory.CreateDirectory(v);
                    if (logStream == null)
                    {
                        string h2 = string.Format("{0}-{1}-{2}.txt", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                        string e2 = string.Format("{0}\\{1}", v, h2);
                        isNewFile = false;
                        if (!FileExists(e2))
                            isNewFile = true;
                        logStream = new FileStream(e2, FileMode.OpenOrCreate);
                        logWriter = new StreamWriter(logStream, Encoding.UTF8);

                        logWriter.AutoFlush = true;
                        logWriter.BaseStream.Seek(0, SeekOrigin.End);
                        if (isNewFile)
                        {
                            CollectSystemInfo();
                            WriteSystemInfo();
                        }
                        o = true;
                    }
                }
                catch
                {
                }
            }
            return o;
        }
        /// <summary>
        /// Runs before any static member is used, so syncRoot exists before the first lock is
        /// taken.
        /// </summary>
        static FileLogger()
        {
            logName = "";
            syncRoot = new object();
            systemInfo = new List<string>();
            isNewFile = false;
        }
    }
}
