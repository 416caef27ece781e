using System.Diagnostics;

namespace BraviVel.Model.Common
{
    /// <summary>
    /// 常用方法: shows a saved file or folder in Explorer, as the cut, transcode, record and join
    /// screens ask after a result is written.
    /// </summary>
    public class MethodsCom
    {
        /// <summary>
        /// 常量
        /// </summary>
        public class Constants
        {
            /// <summary>
            /// Folder under the user's documents that holds the programs' output by default.
            /// </summary>
            public const string CompanyFilesName = @"\BraviVel";
        }

        protected MethodsCom()
        {
        }

        /// <summary>
        /// 打开文件所在目录, with the file selected
        /// </summary>
        public static void OpenFilePath(string fileName)
        {
            ProcessStartInfo processStartInfo = new ProcessStartInfo("explorer.exe");
            processStartInfo.Arguments = @"/e,/select," + fileName;
            processStartInfo.WindowStyle = ProcessWindowStyle.Normal;
            Process.Start(processStartInfo);
        }

        /// <summary>
        /// 打开目录
        /// </summary>
        public static void OpenPath(string path)
        {
            ProcessStartInfo processStartInfo = new ProcessStartInfo("explorer.exe");
            processStartInfo.Arguments = path;
            processStartInfo.WindowStyle = ProcessWindowStyle.Normal;
            Process.Start(processStartInfo);
        }
    }
}
