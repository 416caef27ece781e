/*
 * Logging contract: Write takes a class name, a function name and a line, with optional extra
 * arguments; WriteWithDate takes a line and optionally a run path.
 */
namespace ICommon
{
    /// <summary>
    /// 日志输出
    /// </summary>
    public interface ILogPrinter
    {
        void Write(string className, string functionName, string logLine, params object[] args);
        void Write(string className, string functionName, string logLine);
        void WriteWithDate(string logLine);
        void WriteWithDate(string logLine, string runPath);
    }

    /// <summary>
    /// Handler type that receives one log string.
    /// </summary>
    public delegate void LogPrintEventHandler(string log);
}
