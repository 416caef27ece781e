/*
 * Lazily builds a log4net logger named "SoftLogger" from a config file kept beside the executing
 * assembly. On first use, Logger calls GetLogConfig, which writes the default XML there if no file
 * exists, then reads it back, inserts the process name and configures log4net. For a process
 * "MyApp" in C:\app, the log goes to C:\app\logs\MyApp\MyApp.log.
 */
namespace Soft.Logging
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Xml;
    using log4net;
    using log4net.Config;

    public class SoftLogger
    {
        #region 配置

        // 配置文件名称
        private static string _LogConfigName = "log4net.cfg";

        // 配置文件路径
        private static string _LogConfigFolder = "logs";


        // 缺省配置
        private static readonly string _ConfigXML =
            @"<?xml version=""1.0"" encoding=""utf-8"" ?>
<log4net>
  <root>
    <level value=""ALL"" />
  </root>

  <logger name=""SoftLogger"">
    <level value=""ALL"" />
    <appender-ref ref=""SoftLoggerAppender"" />
  </logger>
  <appender name=""SoftLoggerAppender"" type=""log4net.Appender.RollingFileAppender,log4net"" >
    <param name=""File"" value=""{path}/{fileName}/{fileName}.log""/>
    <param name=""AppendToFile"" value=""true"" />
    <param name=""RollingStyle"" value=""Date"" />
    <param name=""DatePattern"" value=""yyyy_MM_dd.log"" />
    <Encoding value=""UTF-8"" />
    <param name=""StaticLogFileName"" value=""true"" />
    <lockingModel type=""log4net.Appender.FileAppender+MinimalLock"" />
    <layout type=""log4net.Layout.PatternLayout,log4net"">
      <param name=""ConversionPattern"" value=""%n＝＝＝＝＝＝＝＝＝＝ 
%n【级  别】%-5level 
%n【时  间】%date ms
%n【线程号】[%thread] 
%n【时  间】[%r]
%n【文  件】%F 
%n【行  号】%L 
%n【描  述】%message 
%n【详  情】%newline"" />
    </layout>
  </appender>
</log4net>
";

        #endregion 配置

        /// <summary>
        /// Only the first access with _Logger unset runs the file work and log4net configuration;
        /// later reads return the cached instance.
        /// </summary>
        public static ILog Logger
        {
            get
            {
                if (_Logger == null)
                {
                    _Logger = GetLogConfig("SoftLogger");
                }
                return _Logger;
            }
        }

        /// <summary>
        /// Stays null if GetLogConfig throws, so the next Logger access tries again.
        /// </summary>
        private static ILog _Logger;

        /// <summary>
        /// 通过调用方法加载log4net配置信息
        /// </summary>
        private static ILog GetLogConfig(string LoggerName)
        {
            // 获取文件路径
            string DllPath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            // 生成配置文件路径
            string LogConfigPath = Path.Combine(DllPath, _LogConfigName);
            // An existing file is used as it is, so {path} is filled in only when the file is
            // first written, and any edits to the file take effect.
            if (!File.Exists(LogConfigPath))
            {
                // 目录路径不存在新建目录
                if (!Directory.Exists(Path.GetDirectoryName(LogConfigPath)))
                {
                    // Only the folder holding the config file is created here, not the logs output
                    // folder.
                    Directory.CreateDirectory(Path.GetDirectoryName(LogConfigPath));
                }
                //日志输出路径
                string LogConfigFolder = Path.Combine(DllPath, _LogConfigFolder);
                // 在路径加载变量
                string configXML = _ConfigXML.Replace("{path}", LogConfigFolder);
                // 写配置文件
                File.AppendAllText(LogConfigPath, configXML);
            }
            //获取当前进程信息
            Process proc = Process.GetCurrentProcess();
            //获取配置文件信息
            string log4netConfigInput = File.ReadAllText(LogConfigPath);
            //替换文件夹名称
            log4netConfigInput = log4netConfigInput.Replace("{fileName}", proc.ProcessName);
            //转换为XMLDoc
            XmlDocument log4netDoc = new XmlDocument();
            // Malformed XML in an edited file throws here, and the exception leaves through the
            // Logger getter.
            log4netDoc.LoadXml(log4netConfigInput);
            //加载配置信息
            XmlConfigurator.Configure(log4netDoc.DocumentElement);
            // Configure above applies to the default repository, so it affects every logger in the
            // process.
            return LogManager.GetLogger(LoggerName);
        }
    }
}
