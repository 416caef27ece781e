/*
 * Exposes one shared ConfigManager for Config\CustomConfig.ini under the application base
 * directory, created the first time the class is used.
 */
using System;

namespace BraviVel.Model.Common
{
 
 /// <summary>
 /// 自定义设置
 /// </summary>
 public class CustomConfig
 {        
  private static readonly string CFilename;   //配置文件名
        
  private static ConfigManager _customModle;

  protected CustomConfig()
  {
  }

  static CustomConfig()
  {
   CFilename = AppDomain.CurrentDomain.BaseDirectory + @"\Config\CustomConfig.ini";
   // ConfigManager reads the file immediately and creates it, along with its folder, when it is
   // missing.
   CustomModle = new ConfigManager(CFilename);
  }

  /// <summary>
  /// 自定义设置 参数配置
  /// </summary>
  public static ConfigManager CustomModle
  {
   get { return _customModle; }
   set { _customModle = value; }
  }
 }
}
