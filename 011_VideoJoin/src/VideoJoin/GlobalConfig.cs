/*
 * Keeps one shared ConfigManager, built from Setting\Config.xml under the application's base
 * directory. The static constructor creates it the first time any GlobalConfig member is used, and
 * Param supplies the string keys for its settings.
 */
namespace VideoJoin
{
    using System;
    using BraviVel.Model.Common;

    public class GlobalConfig
    {
        private readonly static String _configPath = AppDomain.CurrentDomain.BaseDirectory + "\\Setting\\Config.xml";
        public static ConfigManager NomalConfig { get; set; }

        static GlobalConfig()
        {
            NomalConfig = new ConfigManager(_configPath);
        }

        /// <summary>
        /// Protected, so the class can be derived from but not created directly from outside.
        /// </summary>
        protected GlobalConfig()
        {
        }

        /// <summary>
        /// 设置项的键：也是 ConfigOperator 中对应属性的名称（改动时以它通知绑定）
        /// </summary>
        public static class Param
        {
            /// <summary>
            /// The stored key is "VideoPath", not the constant's name.
            /// </summary>
            public const string VideoSavePath = "VideoPath";
            public const string IsWizard = "IsWizard";
            public const string IsResolution = "IsResolution";
        }
    }
}
