/*
 * Writes timestamped diagnostic entries to a log file inside a named folder, reopening the file
 * for every entry and closing it again straight after. Each public logging method takes the shared
 * lock and opens the file, through EnsureLogFile or directly through OpenLogFile. It then writes
 * one entry through the shared StreamWriter and calls CloseLogFile, so no handle stays open
 * between calls. OpenLogFile names files from currentFileDate, reuses that timestamp across calls,
 * and moves to a new file once the current one reaches maxFileSize bytes. A newly created file
 * first gets a header built from the OS version, a registry value and the sizes of fixed drives.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace DiagnosticLog
{
	internal class FileLogger
	{
		/// <summary>
		/// Folder name last passed to OpenLogFile. EnsureLogFile reuses it, and the static
		/// constructor sets its starting value.
		/// </summary>
		private static string logFolderName;

		/// <summary>
		/// Null between calls, because every logging method ends by calling CloseLogFile.
		/// </summary>
		private static FileStream logStream;

		private static StreamWriter logWriter;

		/// <summary>
		/// Lock shared by writes, opens and closes. C# locks are reentrant, so a logging method
		/// that holds it can still call OpenLogFile and CloseLogFile, which take it again.
		/// </summary>
		private static object syncRoot;

		/// <summary>
		/// Set once in the static constructor. ResolveLogFolder compares the application base
		/// directory against it.
		/// </summary>
		private static string assemblyDirectory;

		private static List<string> systemInfoLines;

		private static bool isNewFile;

		/// <summary>
		/// Size in bytes (524288, 512 KiB) at or above which OpenLogFile switches to a new file.
		/// </summary>
		private static int maxFileSize;

		/// <summary>
		/// Timestamp that names the current file. DateTime.MinValue means no file has been chosen
		/// yet, which makes OpenLogFile inspect the folder's existing files.
		/// </summary>
		private static DateTime currentFileDate;

		/// <summary>
		/// Rebuilds systemInfoLines with three entries in a fixed order: an OS version line,
		/// GetHardwareInfo's text and GetDriveInfo's text. WriteSystemInfo writes them in that
		/// order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void CollectSystemInfo()
		{
			FileLogger.systemInfoLines = new List<string>();
			string item = string.Concat(new object[]
			{
				StringTable.Strings.xYnkN0vvKj(25218),
				Environment.OSVersion
			});
			FileLogger.systemInfoLines.Add(item);
			item = FileLogger.GetHardwareInfo(0);
			FileLogger.systemInfoLines.Add(item);
			item = FileLogger.GetDriveInfo(0);
			FileLogger.systemInfoLines.Add(item);
		}

		/// <summary>
		/// Descends through five nested subkeys of HKEY_LOCAL_MACHINE, each opened read-only, and
		/// returns a fixed prefix followed by one value of the innermost key converted to text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetHardwareInfo(int reserved)
		{
			string info = "";
			Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine;
			registryKey = registryKey.OpenSubKey(StringTable.Strings.xYnkN0vvKj(25274), false);
			registryKey = registryKey.OpenSubKey(StringTable.Strings.xYnkN0vvKj(25294), false);
			registryKey = registryKey.OpenSubKey(StringTable.Strings.xYnkN0vvKj(25320), false);
			registryKey = registryKey.OpenSubKey(StringTable.Strings.xYnkN0vvKj(25336), false);
			registryKey = registryKey.OpenSubKey(StringTable.Strings.xYnkN0vvKj(25372), false);
			info += StringTable.Strings.xYnkN0vvKj(25378) + registryKey.GetValue(StringTable.Strings.xYnkN0vvKj(25414)).ToString();
			return info;
		}

		/// <summary>
		/// Appends each fixed drive's name, then its total size when the drive is ready. A drive
		/// that is not ready contributes only its name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetDriveInfo(int reserved)
		{
			string info = "";
			info += StringTable.Strings.xYnkN0vvKj(25456);
			DriveInfo[] drives = DriveInfo.GetDrives();
			foreach (DriveInfo driveInfo in drives)
			{
				if (driveInfo.DriveType == DriveType.Fixed)
				{
					info = info + driveInfo.Name + StringTable.Strings.xYnkN0vvKj(25478);
					if (driveInfo.IsReady)
					{
						// Integer division by 1073741824 (2^30) truncates to whole gigabytes, e.g.
						// 500107862016 bytes gives 465.
						info = info + driveInfo.TotalSize / 1073741824L + StringTable.Strings.xYnkN0vvKj(25484);
					}
				}
			}
			return info;
		}

		/// <summary>
		/// Writes the header of a new file: leading text, one timestamped line per systemInfoLines
		/// entry, then closing timestamped lines. It writes nothing while logWriter is null, so it
		/// has to run after OpenLogFile has created the writer.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void WriteSystemInfo()
		{
			object obj = FileLogger.syncRoot;
			lock (obj)
			{
				if (FileLogger.logWriter != null)
				{
					FileLogger.logWriter.Write(StringTable.Strings.xYnkN0vvKj(25498));
					FileLogger.logWriter.Write(StringTable.Strings.xYnkN0vvKj(25506) + DateTime.Now.ToString(StringTable.Strings.xYnkN0vvKj(25512)) + StringTable.Strings.xYnkN0vvKj(25518));
					for (int i = 0; i < FileLogger.systemInfoLines.Count; i++)
					{
						FileLogger.logWriter.Write(StringTable.Strings.xYnkN0vvKj(25690) + DateTime.Now.ToString(StringTable.Strings.xYnkN0vvKj(25696)) + StringTable.Strings.xYnkN0vvKj(25702) + FileLogger.systemInfoLines[i] + StringTable.Strings.xYnkN0vvKj(25710));
					}
					FileLogger.logWriter.Write(StringTable.Strings.xYnkN0vvKj(25718) + DateTime.Now.ToString(StringTable.Strings.xYnkN0vvKj(25724)) + StringTable.Strings.xYnkN0vvKj(25730));
					FileLogger.logWriter.Write(StringTable.Strings.xYnkN0vvKj(25904) + DateTime.Now.ToString(StringTable.Strings.xYnkN0vvKj(25910)) + StringTable.Strings.xYnkN0vvKj(25916));
				}
			}
		}

		/// <summary>
		/// Reopens the log in the folder used last, with ResolveLogFolder choosing the base
		/// directory. Returns true only when this call opened a new stream.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool EnsureLogFile()
		{
			return FileLogger.ResolveLogFolder(FileLogger.logFolderName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool FileExists(string path)
		{
			return File.Exists(path);
		}

		/// <summary>
		/// Closes the writer before the stream. Returns true only if a stream was open, so a second
		/// call in a row returns false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool CloseLogFile()
		{
			bool result = false;
			object obj = FileLogger.syncRoot;
			lock (obj)
			{
				if (FileLogger.logWriter != null)
				{
					FileLogger.logWriter.Close();
					FileLogger.logWriter = null;
				}
				if (FileLogger.logStream != null)
				{
					FileLogger.logStream.Close();
					FileLogger.logStream = null;
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Records the direct caller's class and method names beside the formatted text. This
		/// method has no try/catch around the write, so a format or write exception propagates to
		/// the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void LogFormatted(string format, params object[] args)
		{
			StackTrace stackTrace = new StackTrace();
			// Frame 0 is this method, so frame 1 is the method that called it.
			StackFrame frame = stackTrace.GetFrame(1);
			string methodName = frame.GetMethod().Name;
			string className = frame.GetMethod().DeclaringType.Name;
			object obj = FileLogger.syncRoot;
			lock (obj)
			{
				FileLogger.EnsureLogFile();
				if (FileLogger.logWriter != null)
				{
					FileLogger.logWriter.Write(StringTable.Strings.xYnkN0vvKj(25928) + DateTime.Now.ToString(StringTable.Strings.xYnkN0vvKj(25934)) + StringTable.Strings.xYnkN0vvKj(25940) + className + StringTable.Strings.xYnkN0vvKj(25950) + methodName + StringTable.Strings.xYnkN0vvKj(25960) + string.Format(format, args) + StringTable.Strings.xYnkN0vvKj(25968));
				}
				// Closing after every entry forces the next call to reopen the file, which is
				// where the size-based switch to a new file is checked.
				FileLogger.CloseLogFile();
			}
		}

		/// <summary>
		/// Same stack lookup as LogFormatted but takes a finished string. Write exceptions are
		/// swallowed and the file is still closed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void LogMessage(string message)
		{
			StackTrace stackTrace = new StackTrace();
			StackFrame frame = stackTrace.GetFrame(1);
			string methodName = frame.GetMethod().Name;
			string className = frame.GetMethod().DeclaringType.Name;
			object obj = FileLogger.syncRoot;
			lock (obj)
			{
				FileLogger.EnsureLogFile();
				try
				{
					if (FileLogger.logWriter != null)
					{
						FileLogger.logWriter.Write(StringTable.Strings.xYnkN0vvKj(25976) + DateTime.Now.ToString(StringTable.Strings.xYnkN0vvKj(25982)) + StringTable.Strings.xYnkN0vvKj(25988) + className + StringTable.Strings.xYnkN0vvKj(25998) + methodName + StringTable.Strings.xYnkN0vvKj(26008) + message + StringTable.Strings.xYnkN0vvKj(26016));
					}
				}
				catch
				{
				}
				FileLogger.CloseLogFile();
			}
		}

		/// <summary>
		/// The caller passes the class and method names instead of having them read from the stack.
		/// Formatting and write exceptions are swallowed before the close.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void LogTaggedFormatted(string className, string methodName, string format, params object[] args)
		{
			object obj = FileLogger.syncRoot;
			lock (obj)
			{
				FileLogger.EnsureLogFile();
				try
				{
					if (FileLogger.logWriter != null)
					{
						FileLogger.logWriter.Write(StringTable.Strings.xYnkN0vvKj(26024) + DateTime.Now.ToString(StringTable.Strings.xYnkN0vvKj(26030)) + StringTable.Strings.xYnkN0vvKj(26036) + className + StringTable.Strings.xYnkN0vvKj(26046) + methodName + StringTable.Strings.xYnkN0vvKj(26056) + string.Format(format, args) + StringTable.Strings.xYnkN0vvKj(26064));
					}
				}
				catch
				{
				}
				FileLogger.CloseLogFile();
			}
		}

		/// <summary>
		/// Takes the tagged names like LogTaggedFormatted but writes the message unformatted.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void LogTaggedMessage(string className, string methodName, string message)
		{
			object obj = FileLogger.syncRoot;
			lock (obj)
			{
				FileLogger.EnsureLogFile();
				try
				{
					if (FileLogger.logWriter != null)
					{
						FileLogger.logWriter.Write(StringTable.Strings.xYnkN0vvKj(26072) + DateTime.Now.ToString(StringTable.Strings.xYnkN0vvKj(26078)) + StringTable.Strings.xYnkN0vvKj(26084) + className + StringTable.Strings.xYnkN0vvKj(26094) + methodName + StringTable.Strings.xYnkN0vvKj(26104) + message + StringTable.Strings.xYnkN0vvKj(26112));
					}
				}
				catch
				{
				}
				FileLogger.CloseLogFile();
			}
		}

		/// <summary>
		/// Writes the timestamped prefix and the text with nothing appended after it, unlike the
		/// other logging methods.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void LogPartial(string text)
		{
			object obj = FileLogger.syncRoot;
			lock (obj)
			{
				FileLogger.EnsureLogFile();
				if (FileLogger.logWriter != null)
				{
					FileLogger.logWriter.Write(StringTable.Strings.xYnkN0vvKj(26120) + DateTime.Now.ToString(StringTable.Strings.xYnkN0vvKj(26126)) + StringTable.Strings.xYnkN0vvKj(26132) + text);
				}
				FileLogger.CloseLogFile();
			}
		}

		/// <summary>
		/// Opens the log under the given base directory, skipping ResolveLogFolder, and keeps the
		/// folder name already in use.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void LogAndPrepareFile(string message, string baseDirectory)
		{
			object obj = FileLogger.syncRoot;
			lock (obj)
			{
				FileLogger.OpenLogFile(FileLogger.logFolderName, baseDirectory);
				if (FileLogger.logWriter != null)
				{
					FileLogger.logWriter.Write(StringTable.Strings.xYnkN0vvKj(26140) + DateTime.Now.ToString(StringTable.Strings.xYnkN0vvKj(26146)) + StringTable.Strings.xYnkN0vvKj(26152) + message);
				}
				FileLogger.CloseLogFile();
			}
		}

		/// <summary>
		/// Keeps the application base directory when its parent, as returned by
		/// Path.GetDirectoryName, equals the assembly directory. Otherwise the temp path is used.
		/// For example, base "C:\App\" yields "C:\App", which matches an assembly located in
		/// C:\App.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ResolveLogFolder(string folderName)
		{
			string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
			if (Path.GetDirectoryName(baseDirectory) != FileLogger.assemblyDirectory)
			{
				baseDirectory = Path.GetTempPath();
			}
			return FileLogger.OpenLogFile(folderName, baseDirectory);
		}

		/// <summary>
		/// Stores folderName for later EnsureLogFile calls, creates the folder if needed and, only
		/// when no stream is open, picks the file, opens it for appending and writes a header if it
		/// is new. Returns true only when it opened a stream. Any exception is swallowed, leaving
		/// the result false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool OpenLogFile(string folderName, string baseDirectory)
		{
			FileLogger.logFolderName = folderName;
			bool result = false;
			object obj = FileLogger.syncRoot;
			lock (obj)
			{
				// Trailing backslashes are trimmed before the base is combined with folderName,
				// e.g. "C:\App\" becomes "C:\App".
				baseDirectory = baseDirectory.TrimEnd(new char[]
				{
					'\\'
				});
				string folderPath = string.Format(StringTable.Strings.xYnkN0vvKj(26160), baseDirectory, folderName);
				try
				{
					if (!Directory.Exists(folderPath))
					{
						Directory.CreateDirectory(folderPath);
					}
					if (FileLogger.logStream == null)
					{
						// Only the first open in the process inspects existing files. Later opens
						// reuse currentFileDate.
						if (FileLogger.currentFileDate == DateTime.MinValue)
						{
							DirectoryInfo directoryInfo = new DirectoryInfo(folderPath);
							FileInfo[] files = directoryInfo.GetFiles();
							if (files.Length > 0)
							{
								// Chooses the existing file with the latest creation time.
								FileInfo fileInfo = (from fm in files.ToList<FileInfo>()
								orderby fm.CreationTime
								select fm).LastOrDefault<FileInfo>();
								// Only a name of exactly 12 characters is parsed as a timestamp.
								// Any other name makes the current time the new file's date.
								if (fileInfo != null && fileInfo.Name.Length == 12)
								{
									FileLogger.currentFileDate = DateTime.ParseExact(Path.GetFileNameWithoutExtension(fileInfo.FullName), StringTable.Strings.xYnkN0vvKj(26178), CultureInfo.CurrentCulture);
									// The parsed date is kept unless both the day and the month
									// differ from today. For example, parsed 3 March with now 20
									// March keeps the old file, while parsed 28 February with now
									// 1 March starts a new one.
									if (FileLogger.currentFileDate.Day != DateTime.Now.Day)
									{
										if (FileLogger.currentFileDate.Month != DateTime.Now.Month)
										{
											FileLogger.currentFileDate = DateTime.Now;
										}
									}
								}
								else
								{
									FileLogger.currentFileDate = DateTime.Now;
								}
							}
							else
							{
								FileLogger.currentFileDate = DateTime.Now;
							}
						}
						// The name uses all six parts of currentFileDate, so reusing that date
						// reopens the same file.
						string fileName = string.Format(StringTable.Strings.xYnkN0vvKj(26210), new object[]
						{
							FileLogger.currentFileDate.Year,
							FileLogger.currentFileDate.Month,
							FileLogger.currentFileDate.Day,
							FileLogger.currentFileDate.Hour,
							FileLogger.currentFileDate.Minute,
							FileLogger.currentFileDate.Second
						});
						string filePath = string.Format(StringTable.Strings.xYnkN0vvKj(26298), folderPath, fileName);
						if (FileLogger.FileExists(filePath))
						{
							FileInfo existingFile = new FileInfo(filePath);
							// A file of 524288 bytes or more switches to a name built from the
							// current time. That time stays in currentFileDate for later opens.
							if (existingFile.Length >= (long)FileLogger.maxFileSize)
							{
								FileLogger.currentFileDate = DateTime.Now;
								fileName = string.Format(StringTable.Strings.xYnkN0vvKj(26324), new object[]
								{
									FileLogger.currentFileDate.Year,
									FileLogger.currentFileDate.Month,
									FileLogger.currentFileDate.Day,
									FileLogger.currentFileDate.Hour,
									FileLogger.currentFileDate.Minute,
									FileLogger.currentFileDate.Second
								});
								filePath = string.Format(StringTable.Strings.xYnkN0vvKj(26412), folderPath, fileName);
							}
						}
						FileLogger.isNewFile = false;
						// Checked before the FileStream is created, since FileMode.OpenOrCreate
						// makes the file exist.
						if (!FileLogger.FileExists(filePath))
						{
							FileLogger.isNewFile = true;
						}
						FileLogger.logStream = new FileStream(filePath, FileMode.OpenOrCreate);
						FileLogger.logWriter = new StreamWriter(FileLogger.logStream, Encoding.UTF8);
						FileLogger.logWriter.AutoFlush = true;
						// Seeking to the end makes writes append after the existing bytes instead
						// of overwriting them.
						FileLogger.logWriter.BaseStream.Seek(0L, SeekOrigin.End);
						if (FileLogger.isNewFile)
						{
							// Header lines are collected fresh and written before any entry,
							// because the writer has just been created.
							FileLogger.CollectSystemInfo();
							FileLogger.WriteSystemInfo();
						}
						result = true;
					}
				}
				catch
				{
				}
			}
			return result;
		}

		/// <summary>
		/// Runs before any member is first used, so syncRoot exists before any lock is taken.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static FileLogger()
		{
			FileLogger.logFolderName = StringTable.Strings.xYnkN0vvKj(26438);
			FileLogger.syncRoot = new object();
			FileLogger.assemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			FileLogger.systemInfoLines = new List<string>();
			FileLogger.isNewFile = false;
			FileLogger.maxFileSize = 524288;
			FileLogger.currentFileDate = DateTime.MinValue;
		}
	}
}
