using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.IO;
using Object = System.Object;


namespace Soft.Core
{
    /// <summary>
    /// KeyValueConfig键值对锁需求的文件配置存储帮助类
    /// </summary>
	public class KeyValueConfig
	{
		/// <summary>
		/// Comment and blank lines are kept here under generated keys "#0", "#1", ... so
		/// WriteSettings can write them back in place.
		/// </summary>
		Dictionary<string, string> dictSettings = new Dictionary<string, string>();
		public string Filename;
		/// <summary>Set while the last write of the table failed, so the finalizer has something to save.</summary>
		bool unsaved;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="filename">配置文件的全称，路径+文件名</param>
		public KeyValueConfig(string filename)
		{
			Filename = filename;
			CreateEmptyConfig();
		}

		/// <summary>
		/// Rewrites the file on finalization only when the last write failed; every setter has
		/// already written, and an older table must not overwrite what another instance saved.
		/// </summary>
		~KeyValueConfig()
		{
			if (unsaved)
				WriteSettings();
		}

        /// <summary>
        /// 访问此配置集合的方式
        /// </summary>
        /// <param name="name">要访问的键的名字</param>
        /// <returns>返回此名字对应的值</returns>
        public string this[string name]
		{
			get
			{
				string _Result;
				if (dictSettings.TryGetValue(name, out _Result))
				{
					return _Result;
				}
				else
				{
					return "";
				}
			}
			set
			{
				insert(name, value);
				// Every set rewrites the whole file immediately.
				WriteSettings();
			}
		}

        /// <summary>
        /// 访问此配置集合的方式
        /// </summary>
        /// <param name="name">要访问的建的名字</param>
        /// <param name="def">没有在配置文件中找到该key时，要写入的默认值</param>
        /// <returns>返回key对应的值</returns>
		public string this[string name, string def]
		{
			get
			{
				string _Result;
				if (dictSettings.TryGetValue(name, out _Result))
				{
					return _Result;
				}
				else
				{
					// A missing key is stored with the default and persisted, so later reads
					// without a default see it.
					insert(name, def);
					WriteSettings();
					return def;
				}
			}
			set
			{
				insert(name, value);
				WriteSettings();
			}
		}

        /// <summary>
        /// 删除配置文件的某个键
        /// </summary>
        /// <param name="key">要删除的key</param>
		public void DeleteKey(string key)
		{
			if (IsExit(key))
			{
				dictSettings.Remove(key);
			}
			WriteSettings();
		}

        /// <summary>
        /// 判断某个key是否存在
        /// </summary>
        /// <param name="key">要判断的key</param>
        /// <returns>true——存在，false——不存在</returns>
		public bool IsExit(string key)
		{
			if (dictSettings.ContainsKey(key))
				return true;
			return false;
		}

		/// <summary>
		/// Never throws: errors are only logged and the object starts with whatever settings were
		/// read.
		/// </summary>
		private void CreateEmptyConfig()
		{
			try {
				if (!File.Exists(Filename)) {

					var fileInfo = System.IO.Path.GetDirectoryName(Filename);
					if (!string.IsNullOrEmpty(fileInfo)) {
						if (!Directory.Exists(fileInfo))
							Directory.CreateDirectory(fileInfo);
					}
					FileStream fs = File.Create(Filename);
					fs.Close();
				} else {
					FileStream fs = File.OpenRead(Filename);
					ReadSettings(fs);
					fs.Close();
				}
			} catch (Exception e) {
				LogPrinter.Write(e.Message);
			}

		}

        /// <summary>
        /// 将数据写入到配置文件中
        /// </summary>
		private void WriteSettings()
		{
			try
			{
				unsaved = true;
				// File.Create truncates, so a failure part way through leaves the file shorter
				// than the in-memory settings.
				FileStream fs = File.Create(Filename);
				WriteSettings(fs);
				fs.Close();
				unsaved = false;
			}
			catch (Exception ex)
			{
				LogPrinter.Write(ex.Message);
			}
		}

        /// <summary>
        /// 从文件流中读取数据，并将其解析到内存中
        /// </summary>
        /// <param name="msInput">要读取的文件流</param>
		private void ReadSettings(System.IO.Stream msInput)
		{
			System.IO.StreamReader sr = null;
			try
			{
				dictSettings.Clear();
				// Reads and writes both use Encoding.Unicode; a file saved in another encoding
				// parses incorrectly.
				sr = new System.IO.StreamReader(msInput, Encoding.Unicode);
				string strLine = sr.ReadLine();
				int iLines = 0;
				while (strLine != null)
				{
					if (Regex.Match(strLine, "^ *#").Success)
					{
						// Blank lines get the same "#n" keys with an empty value, so they write
						// back as empty lines.
						string strKey = string.Format("#{0}", iLines++);
						insert(strKey, strLine);
					}
					else if (strLine.Length == 0)
					{
						string strKey = string.Format("#{0}", iLines++);
						insert(strKey, "");
					}
					else
					{
						// The first match is the key (a run of characters other than spaces and
						// '=') with the spaces and '=' after it. For "width=800" and
						// "width = 800" the matches are "width=" or "width =" and "800", giving
						// key "width" and value "800", as WriteSettings writes them.
						var mches = Regex.Matches(strLine, @"([^\s=]+) *=*");

						if (mches.Count >= 2)
						{
							if (mches.Count == 2)
								insert(mches[0].Groups[1].Value, mches[1].Value.TrimStart());
							else
							{
								// More than two tokens: the value is everything after the first
								// '=', trimmed, so values may contain spaces.
								string lValue = strLine.Substring(strLine.IndexOf('=') + 1).Trim();
								insert(mches[0].Groups[1].Value, lValue);
							}
						}
					}
					strLine = sr.ReadLine();
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				if (sr != null) {
					sr.Close();
				}
			}
		}

        /// <summary>
        /// 将内存中的数据写入到文件流
        /// </summary>
        /// <param name="msOutput">要写入的文件流</param>
		private void WriteSettings(System.IO.Stream msOutput)
		{
			try
			{
				System.IO.StreamWriter sw = new System.IO.StreamWriter(msOutput, Encoding.Unicode);
				foreach (KeyValuePair<string, string> kvp in dictSettings)
				{
					// Keys starting with "#" are written as their raw value, restoring comment and
					// blank lines.
					if (kvp.Key.IndexOf("#") == 0)
					{
						sw.WriteLine(kvp.Value);
					}
					else if (kvp.Key.IndexOf("$") == 0)
					{
						sw.WriteLine("");
					}
					else
					{
						// Entries come out in dictionary enumeration order.
						sw.WriteLine("{0}={1}", kvp.Key, kvp.Value);
					}
				}
				sw.Flush();
				sw.Close();
			}
			catch (Exception)
			{
			}
		}

        /// <summary>
        /// 插入key，value对
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="val">val</param>
		private void insert(string key, string val)
		{
			string lValue;
			if (dictSettings.TryGetValue(key, out lValue))
			{
				dictSettings[key] = val;
			}
			else
			{
				dictSettings.Add(key, val);
			}
		}
	}

    /// <summary>
    /// 日志打印助手类
    /// </summary>
	public static class LogPrinter
	{
        /// <summary>
        /// 输出日志到日志文件
        /// </summary>
        /// <param name="str">日志内容</param>
		public static void Write(string str)
		{
			// Frame 1 is the method that called Write, so the log is tagged with the caller's
			// class and method names.
			StackTrace stackTrace = new StackTrace();          
			StackFrame stackFrame = stackTrace.GetFrame(1);     
			string methodName = stackFrame.GetMethod().Name;    
			string className = stackFrame.GetMethod().DeclaringType.Name;
			FileLogging.FileLogger.LogEntry(className, methodName, str);
		}

        /// <summary>
        /// 提供带时间的记录方法
        /// </summary>
		public static void WriteWithDate(string str)
		{
			FileLogging.FileLogger.LogText(str);
		}

        /// <summary>
        /// 往日志文件输出日志
        /// </summary>
        /// <param name="logLine">带有格式化的字符串</param>
        /// <param name="args">格式化参数</param>
		public static void Write(string logLine, params Object[] args)
		{
			StackTrace stackTrace = new StackTrace();           //创建栈帧
			StackFrame stackFrame = stackTrace.GetFrame(1);     //调用者的栈桢
			string methodName = stackFrame.GetMethod().Name;    //根据栈桢获取方法名
			string className = stackFrame.GetMethod().DeclaringType.Name;//根据栈桢获取方法所在类
			FileLogging.FileLogger.LogFormattedEntry(className, methodName, logLine, args);
		}

        /// <summary>
        /// 往日志文件输出日志，带时间的日志
        /// </summary>
        /// <param name="logLine">要输入的日志</param>
        /// <param name="path">日志文件</param>
		public static void WriteWithDate(string logLine, string path)
		{
			FileLogging.FileLogger.LogToDirectory(logLine, path);
		}


		/// <summary>
		/// Only one handler is kept; each AddLogEvent call replaces the previous one.
		/// </summary>
		private static LogPrintConsoleEventHandler _console;

		public static void AddLogEvent(LogPrintConsoleEventHandler console)
		{
			_console = console;
		}

		public static void WriteConsole(string msg)
		{
			if (_console != null)
			{
				_console(msg);
			}
		}
	}
}
