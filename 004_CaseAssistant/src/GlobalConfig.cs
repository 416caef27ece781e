/*
 * Loads CaseAssistant.xml from the application base directory into NomalConfig and derives the
 * local data folder from its LocalPath entry.
 */
using System;
using BraviVel.Model.Common;

namespace CaseAssistant
{
    public class GlobalConfig
    {
        static private readonly string _configPath;
        protected GlobalConfig() { }

        static GlobalConfig()
        {
            _configPath = AppDomain.CurrentDomain.BaseDirectory + "CaseAssistant.xml";
            NomalConfig = new ConfigManager(_configPath);
        }

        public static string LocalPath
        {
            get
            {
                string localPath = NomalConfig["LocalPath", Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\CaseAssistant", false];
                // The first three characters are the drive root, e.g. "D:\" from
                // "D:\Data\CaseAssistant". If that drive does not exist, the Documents default is
                // used instead and saved back to the config.
                if (!System.IO.Directory.Exists(localPath.Substring(0, 3)))
                {
                    localPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\CaseAssistant";
                    NomalConfig["LocalPath", false] = localPath;
                }
                return localPath;
            }
        }

        public static ConfigManager NomalConfig { get; set; }
    }
}
