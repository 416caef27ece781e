/*
 * Reads and writes appSettings entries in the executable's configuration file. Reads go through
 * ConfigurationManager.AppSettings, which is loaded once and cached. Each write opens the file,
 * adds or updates keys, saves, and then refreshes the section so later reads see the new values.
 * The setters report any failure as false instead of throwing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Configuration;

namespace BraviVel.Model.Common
{
    /// <summary>
    /// 获取、处理配置文件辅助类
    /// </summary>
    public class ConfigHelper
    {
        /// <summary>
        /// 设置静态类型构造函数
        /// </summary>
        protected ConfigHelper()
        {

        }

        /// <summary>
        /// 获取配置项配置值
        /// </summary>
        /// <param name="key">配置项节点名称</param>
        /// <returns>配置项值</returns>
        public static string GetConfig(string key)
        {
            string result = string.Empty;

            // A missing key gives an empty string, not null; the LINQ Contains check compares key
            // strings exactly, case included.
            if (ConfigurationManager.AppSettings.AllKeys.Contains(key)) result = ConfigurationManager.AppSettings[key];

            return result;
        }

        /// <summary>
        /// 获取所有配置项
        /// </summary>
        /// <returns>所有配置项</returns>
        public static Dictionary<string, string> GetConfig()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();

            // Values are copied into a new dictionary, so it is a snapshot that later SetConfig
            // calls do not change.
            foreach (string key in ConfigurationManager.AppSettings.AllKeys) dict.Add(key, ConfigurationManager.AppSettings[key]);

            return dict;
        }

        /// <summary>
        /// 获取某个配置项中的值
        /// </summary>
        /// <param name="key">节点名称</param>
        /// <param name="defaultValue">节点名称不存在时，返回默认值</param>
        /// <returns></returns>
        public static string GetConfig(string key, string defaultValue)
        {
            string result = defaultValue;

            if (ConfigurationManager.AppSettings.AllKeys.Contains(key)) result = ConfigurationManager.AppSettings[key];

            // Covers a key that is present but whose value reads back as null, so the caller still
            // gets defaultValue.
            if (result == null) result = defaultValue;

            return result;
        }

        /// <summary>
        /// 添加修改某配置项中的配置值
        /// </summary>
        /// <remarks>如果指定的节点不存在，则会添加；如果节点存在，则会修改该节点的值。</remarks>
        /// <param name="key">节点名称</param>
        /// <param name="value">节点值</param>
        /// <returns></returns>
        public static bool SetConfig(string key, string value)
        {
            try
            {
                // Opens the executable's own .config file for writing.
                System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                // A new key is appended and an existing key is overwritten, so one call serves
                // both cases.
                if (!config.AppSettings.Settings.AllKeys.Contains(key)) config.AppSettings.Settings.Add(key, value);
                else config.AppSettings.Settings[key].Value = value;

                // Save writes the file, but AppSettings still holds the cached copy until
                // RefreshSection runs; without it GetConfig would keep returning the old value.
                config.Save();
                ConfigurationManager.RefreshSection("appSettings");

                return true;
            }
            catch
            {
                // Any exception, for example a configuration file that cannot be written, is
                // swallowed and reported only as false.
                return false;
            }
        }

        /// <summary>
        /// 修改多个key的值
        /// </summary>
        /// <param name="dict">Key集合</param>
        /// <returns></returns>
        public static bool SetConfig(Dictionary<string, string> dict)
        {
            try
            {
                // A null or empty dictionary returns false and leaves the file untouched.
                if (dict == null || dict.Count == 0) return false;

                System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                // All keys are changed in memory and saved once, so an exception before Save
                // leaves the file as it was.
                foreach (string key in dict.Keys)
                {
                    if (!config.AppSettings.Settings.AllKeys.Contains(key)) config.AppSettings.Settings.Add(key, dict[key]);
                    else config.AppSettings.Settings[key].Value = dict[key];
                }

                config.Save();
                ConfigurationManager.RefreshSection("appSettings");

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
