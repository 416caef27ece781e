/*
 * Reads and writes appSettings entries of the application configuration. Reads go through
 * ConfigurationManager.AppSettings. Writes open the executable's configuration file, add or
 * overwrite keys, save, and then refresh the appSettings section so later reads see the new
 * values. Write methods report failure as false instead of throwing.
 */
using System;
using System.Linq;
using System.Configuration;
using System.Collections.Generic;

namespace BraviVel.Model.Common
{
    public class ConfigHelper
    {
        protected ConfigHelper() { }

        /// <summary>
        /// 读取单个配置键的值
        /// </summary>
        /// <param name="key">键名</param>
        /// <returns></returns>
        public static string GetConfig(string key)
        {
            // An absent key returns an empty string, so callers cannot tell a missing key from an
            // empty value.
            string value = string.Empty;
            if (ConfigurationManager.AppSettings.AllKeys.Contains(key))
            {
                value = ConfigurationManager.AppSettings[key];
            }
            return value;
        }

        public static Dictionary<string, string> GetConfig()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (var item in ConfigurationManager.AppSettings.AllKeys)
            {
                // AllKeys yields each key once, so Dictionary.Add does not meet a repeated key
                // here.
                dic.Add(item, ConfigurationManager.AppSettings[item]);
            }

            return dic;
        }

        /// <summary>
        /// 读取单个配置键的值
        /// </summary>
        /// <param name="key">键名</param>
        /// <param name="defaultValue">值默认</param>
        /// <returns></returns>
        public static string GetConfig(string key, string defaultValue)
        {
            string value = defaultValue;
            if (ConfigurationManager.AppSettings.AllKeys.Contains(key))
            {
                value = ConfigurationManager.AppSettings[key];
            }
            // Covers a key that is present but whose lookup yields null, so the caller's default
            // is still returned.
            if (value == null)
                value = defaultValue;
            return value;
        }

        /// <summary>
        /// 保存单项配置
        /// </summary>
        /// <param name="key">配置键</param>
        /// <param name="value">配置值</param>
        /// <returns></returns>
        public static bool SetConfig(string key, string value)
        {
            try
            {
                // ConfigurationUserLevel.None opens the configuration file that belongs to the
                // executable, not a per-user file.
                var UserConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                if (!UserConfig.AppSettings.Settings.AllKeys.Contains(key))
                {
                    UserConfig.AppSettings.Settings.Add(key, value);
                }
                else
                {
                    UserConfig.AppSettings.Settings[key].Value = value;
                }
                UserConfig.Save();
                // Without the refresh, AppSettings keeps serving cached values and GetConfig would
                // not see the saved change.
                ConfigurationManager.RefreshSection("appSettings");
                return true;
            }
            catch
            {
                // Any exception while opening, editing or saving becomes false; nothing propagates
                // to the caller.
                return false;
            }
        }

        /// <summary>
        /// 字典一次保存多个配置
        /// </summary>
        /// <param name="dict">key配置键，value配置值</param>
        /// <returns></returns>
        public static bool SetConfig(Dictionary<string, string> dict)
        {
            try
            {
                // Null or empty input returns false before the file is opened.
                if (dict == null || dict.Count == 0) return false;
                var UserConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                foreach (string key in dict.Keys)
                {
                    if (!UserConfig.AppSettings.Settings.AllKeys.Contains(key))
                    {
                        UserConfig.AppSettings.Settings.Add(key, dict[key]);
                    }
                    else
                    {
                        UserConfig.AppSettings.Settings[key].Value = dict[key];
                    }
                }
                // All keys are written in a single save, so an exception raised while adding keys
                // leaves the file on disk unchanged.
                UserConfig.Save();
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
