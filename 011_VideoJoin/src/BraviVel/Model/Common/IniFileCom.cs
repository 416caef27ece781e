/*
 * Keeps one shared IniFile, opened at type initialisation from the configured path under the
 * application base directory and replaceable through the property.
 */
using System;
namespace BraviVel.Model.Common
{
  public class IniFileCom
  {
    private static string _filePath = AppDomain.CurrentDomain.BaseDirectory + Language.Strings.ConfigIniPath;
    private static IniFile _iniFile = new IniFile(IniFileCom._filePath);

    public static IniFile IniFile
    {
      get => IniFileCom._iniFile;
      set => IniFileCom._iniFile = value;
    }
  }
}
