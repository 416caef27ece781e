namespace VideoJoin
{
    using System;
    using BraviVel.Model.Common;

    public class GlobalConfig
    {
        /// <summary>
        /// The path is built from the application's base folder, so the settings file is found
        /// beside the executable whatever the working directory.
        /// </summary>
        private readonly static String _configPath = AppDomain.CurrentDomain.BaseDirectory + "\\Setting\\Config.xml";
        public static ConfigManager NomalConfig { get; set; }

        /// <summary>
        /// Loads the shared settings once, on first use of this type.
        /// </summary>
        static GlobalConfig()
        {
            NomalConfig = new ConfigManager(_configPath);
        }

        protected GlobalConfig()
        {
        }
    }
}
