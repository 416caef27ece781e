using System;
using BraviVel.Model.Common;

namespace NPVideoTranscode
{
    public class GlobalConfig
    {
        private static readonly string _configPath;
        protected GlobalConfig()
        {
        }

        /// <summary>
        /// Loads config.xml from res/config under the application folder the first time
        /// GlobalConfig is used.
        /// </summary>
        static GlobalConfig()
        {
            _configPath = AppDomain.CurrentDomain.BaseDirectory + "/res/config/config.xml";
            NomalConfig = new ConfigManager(_configPath);
        }

        /// <summary>
        /// Key of the output sizes offered for conversion in config.xml: a ';'-separated list of "width*height".
        /// </summary>
        public static readonly string NPXmlName = "Resolution";

        public static ConfigManager NomalConfig
        {
            get;
            set;
        }
    }
}
