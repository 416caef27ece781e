namespace TalvaFen
{
    /// <summary>
    /// 程序启动参数
    /// </summary>
    public class StartUpArgs
    {
        /// <summary>
        /// Starts empty rather than null; any code may overwrite it.
        /// </summary>
        public static string ImagePath = "";
    }
}
