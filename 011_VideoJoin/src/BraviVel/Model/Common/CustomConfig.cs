/*
 * Exposes one process-wide ConfigManager, created in the static constructor for the pplive.config
 * file in the application base directory. The setter lets callers replace it with another
 * instance.
 */
using System;

namespace BraviVel.Model.Common
{
    /// <summary>
    /// 本机配置信息静态类
    /// </summary>
    public class CustomConfig
    {
        private static readonly string CustomPath = AppDomain.CurrentDomain.BaseDirectory + @"\pplive.config";
        private static ConfigManager _CustomModle;

        protected CustomConfig()
        {
        }

        static CustomConfig()
        {
            CustomModle = new ConfigManager(CustomPath);
        }

        public static ConfigManager CustomModle
        {
            get
            {
                return _CustomModle;
            }
            set
            {
                _CustomModle = value;
            }
        }
    }
}
