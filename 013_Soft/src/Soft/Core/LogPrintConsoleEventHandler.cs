namespace Soft.Core
{
    /// <summary>
    /// 日志打印
    /// </summary>
    /// <param name="log">日志内容</param>
    public delegate void LogPrintConsoleEventHandler(string log);
}
