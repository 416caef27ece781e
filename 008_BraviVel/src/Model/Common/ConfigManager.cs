using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Soft.Logging;

namespace BraviVel.Model.Common
{

 public class ConfigManager
 {
                
  private readonly Dictionary<string,string> _readConfigs; //配置参数
  public string Filename;    //配置文件名
  private bool _readFailed;  //配置文件读取失败时不保存，以免覆盖原有键值


  public ConfigManager(string filename)
  {
   //读取配置文件
   _readConfigs=new Dictionary<string, string>();
   Filename = filename;
   Read();
  }

  /// <summary>
  /// 配置文件设置的释放具有即时性，因此当这个类被释放的时候去保存这些键值
  /// </summary>
  ~ConfigManager()
  {
   Save();
  }

  public string this[string name, bool isreload = false]
  {
   get
   {
    if (isreload)
    {
     Read();
    }
    string value;
    // A missing key gives an empty string here; the overload with a default stores that default
    // instead.
    return _readConfigs.TryGetValue(name, out value) ? value : "";
   }
   set
   {
    SetValue(name, value);
    // Every assignment rewrites the whole file immediately.
    Save();
   }
  }

  /// <summary>
  /// 获取key对应的Value，不存在这个key时默认选用def
  /// </summary>
  /// <param name="name"></param>
  /// <param name="def"></param>
  /// <param name="isreload"></param>
  /// <returns></returns>
  public string this[string name, string def, bool isreload = false]
  {
   get
   {
    if (isreload)
    {
     Read();
    }

    string value;
    //1 key已在Key集合_readConfigs中，直接返回其值
    if (_readConfigs.TryGetValue(name, out value))
    {
     return value;
    }
    // Reading a missing key adds it with the default and saves, so lookups can create file
    // entries.
    SetValue(name, def);
    Save();
    return def;
   }
   set
   {
    SetValue(name, value);
    Save();
   }
  }


  /// <summary>
  /// 删除配置参数
  /// </summary>
  /// <param name="key">键</param>
  public void DeleteKey(string key)
  {
   if (IsExit(key))
   {
    _readConfigs.Remove(key);
   }
   Save();
  }

  /// <summary>
  /// 判断某Key是否存在
  /// </summary>
  /// <param name="key">键</param>
  /// <returns></returns>
  public bool IsExit(string key)
  {
   if (_readConfigs.ContainsKey(key))
   {
    return true;
   }
   return false;
  }

  /// <summary>
  /// 读取配置文件
  /// </summary>
  private void Read()
  {
   try
   {
    _readFailed = false;
    if (!File.Exists(Filename))
    {
     // A missing file is created empty together with its directory, so the first run starts with
     // no keys. Any error is logged and blocks saving until a later read succeeds.
     if (!Directory.Exists(Path.GetDirectoryName(Filename)))
     {
      Directory.CreateDirectory(Path.GetDirectoryName(Filename));
     }
     // ReSharper disable once UnusedVariable
     using (var tempFile = File.Create(Filename)) { }
     return;
    }
    using (var stream= File.OpenRead(Filename))
    {
     ReadStream(stream);
     stream.Close();
    }
   }
   catch (Exception ex)
   {
    _readFailed = true;
    SoftLogger.Logger.Error(ex);
   }
  }

  /// <summary>
  /// 写入配置文件
  /// </summary>
  private void Save()
  {
   if (_readFailed)
   {
    return;
   }
   try
   {
    using (var stream = File.Create(Filename))
    {
     WriteStream(stream);
     stream.Close();
    }
   }
   catch (Exception ex)
   {
    SoftLogger.Logger.Error(ex);
   }
  }

  private void ReadStream(Stream stream)
  {
   StreamReader reader = null;
   try
   {
    // Clearing first means a reload drops values set in memory but never saved.
    _readConfigs.Clear();
    // The file is read and written as UTF-16, so both sides must use the same encoding.
    reader = new StreamReader(stream, Encoding.Unicode);

    var line = reader.ReadLine();
    var nIndex = 0;
    while (line != null)
    {
     // Lines in square brackets are kept under generated Commit keys so they are written back
     // unchanged in their place.
     var m = Regex.Match(line, @"^([\s]*)(\[)(.+)(\]$)");

     //文本注释读取 [注释1]  #注释1
     if (m.Success)
     {
      // One counter numbers both comment and blank lines, which keeps their keys unique within a
      // read.
      var value = string.Format(@"Commit{0}", nIndex++);
      SetValue(value, line);
     }

     //换行读取
     else if (line.Length == 0)
     {
      var value = string.Format(@"Enter{0}", nIndex++);
      SetValue(value, @"");
     }
     else
     {
      // A line with no '=' gives one match and is dropped; a line starting with '=' loses its
      // first '=' in the value. A "key=" line keeps its key with an empty value.
      var mc = Regex.Matches(line, @"[^=]+");
      if (mc.Count == 1 && line.IndexOf('=') > 0)
      {
       SetValue(mc[0].Value.TrimEnd(), @"");
      }
      else if (mc.Count >= 2)
      {
       if (mc.Count == 2)
       {
        SetValue(mc[0].Value.TrimEnd(), mc[1].Value.TrimStart());
       }
       else
       {
        // Values that contain '=' are taken whole after the first '=', so "a=b=c" gives key "a"
        // and value "b=c".
        var eValue = line.Substring(line.IndexOf('=') + 1).Trim();
        SetValue(mc[0].Value.TrimEnd(), eValue);
       }
      }
     }
     line = reader.ReadLine();
    }
   }
   catch (Exception e)
   {
    SoftLogger.Logger.Error(e);
   }
   finally
   {
    if (reader != null)
    {
     reader.Close();
    }
   }
  }

  private void WriteStream(Stream stream)
  {
   try
   {
    var writer = new StreamWriter(stream, Encoding.Unicode);
    foreach (var kv in _readConfigs)
    {
     // Keys that start with Commit or Enter are written as raw lines, so a real key with such a
     // prefix loses its name on save.
     if (kv.Key.IndexOf("Commit", StringComparison.Ordinal) == 0)
     {
      writer.WriteLine(kv.Value);
     }
     else if (kv.Key.IndexOf("Enter", StringComparison.Ordinal) == 0)
     {
      writer.WriteLine(@"");
     }
     else
     {
      // Entries are written in dictionary order, which preserves file order only while keys are
      // added and never removed.
      writer.WriteLine("{0}={1}", kv.Key, kv.Value);
     }
    }
    writer.Flush();
    writer.Close();
   }
   catch (Exception)
   {
   }
  }

  private void SetValue(string key, string value)
  {
   string val;
   if (_readConfigs.TryGetValue(key, out val))
   {
    _readConfigs[key] = value;
   }
   else
   {
    _readConfigs.Add(key, value);
   }
  }
 }
}
