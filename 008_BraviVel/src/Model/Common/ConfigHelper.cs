/*
 * Reads and writes appSettings entries of the application's configuration. Getters read the loaded
 * section through ConfigurationManager. Setters open the executable's config file, add or update
 * keys, save it, and refresh the section so that later getter calls see the new values. Setters
 * report any failure as false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace BraviVel.Model.Common
{
 public class ConfigHelper
 {
  protected ConfigHelper()
  {
  }

  public static string GetConfig(string key)
  {
   var settingValue = string.Empty;
   if (ConfigurationManager.AppSettings.AllKeys.Contains(key))
   {
    settingValue = ConfigurationManager.AppSettings[key];
   }
   return settingValue;
  }

  public static Dictionary<string, string> GetConfig()
  {
   var result = new Dictionary<string, string>();

   var keys = ConfigurationManager.AppSettings.AllKeys;
   foreach (var key in keys)
   {
    result.Add(key, ConfigurationManager.AppSettings[key]);
   }

   return result;
  }

  public static string GetConfig(string key, string defaultValue)
  {
   var settingValue = defaultValue;
   if (ConfigurationManager.AppSettings.AllKeys.Contains(key))
   {
    settingValue = ConfigurationManager.AppSettings[key];
   }

   // If the lookup yields null, the caller still gets defaultValue.
   if (settingValue == null)
   {
    settingValue = defaultValue;
   }
   return settingValue;
  }

  public static bool SetConfig(string key, string value)
  {
   try
   {
    var configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
    if (!configFile.AppSettings.Settings.AllKeys.Contains(key))
    {
     configFile.AppSettings.Settings.Add(key, value);
    }
    else
    {
     configFile.AppSettings.Settings[key].Value = value;
    }
    configFile.Save();
    // Without this refresh, the getters keep returning values cached before the save.
    ConfigurationManager.RefreshSection("appSettings");
    return true;
   }
   catch
   {
    return false;
   }
  }

  public static bool SetConfig(Dictionary<string, string> dict)
  {
   try
   {
    // A null or empty dictionary counts as failure and leaves the file untouched.
    if (dict == null || dict.Count == 0)
    {
     return false;
    }
    var configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
    foreach (var key in dict.Keys)
    {
     if (!configFile.AppSettings.Settings.AllKeys.Contains(key))
     {
      configFile.AppSettings.Settings.Add(key, dict[key]);
     }
     else
     {
      configFile.AppSettings.Settings[key].Value = dict[key];
     }
    }
    // All keys are written in one save, so an exception inside the loop skips the save and writes
    // none of them.
    configFile.Save();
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
