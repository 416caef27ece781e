using System;
using System.IO;
using Soft.Configuration;


namespace BraviVel.Model.Common
{
    /// <summary>
    /// ini文件类
    /// </summary>
    public class IniFileCom
    {
        static string _filePath;
        static IniFiles _iniFile;

        /// <summary>
        /// ini文件类
        /// </summary>
        public static IniFiles IniFile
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
            // application base directory, read and written by Soft.Configuration's IniFiles.
            // Path.Combine, because the profile calls take the path as it is, with no MONO_IOMAP.
            _filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Common.ini");
            _iniFile = new IniFiles(_filePath);
        }
    }
}
