using System;


namespace BraviVel.Model.Common
{
    /// <summary>
    /// ini文件类
    /// </summary>
    public class IniFileCom
    {
        static string _filePath;
        static IniFile _iniFile;

        /// <summary>
        /// ini文件类
        /// </summary>
        public static IniFile IniFile
        {
            // Assigning here replaces the shared instance for every caller.
            get { return IniFileCom._iniFile; }
            set { IniFileCom._iniFile = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public IniFileCom()
        {

        }

        /// <summary>
        /// 静态构造函数
        /// </summary>
        static IniFileCom()
        {
            // Built once by the static constructor, before first use: Common.ini in the
            // application base directory.
            _filePath = AppDomain.CurrentDomain.BaseDirectory + "\\Common.ini";
            _iniFile = new IniFile(_filePath);
        }
    }
}
