namespace Soft.Utils
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;


  /// <summary>
  /// 字符串工具类
  /// </summary>
  public class StringUtil
  {
    /// <summary>
    /// 秒数变换为小时数
    /// </summary>
    /// <param name="seconds"></param>
    /// <returns></returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string SecondsChangeTohhmmss(int seconds)
    {
      return TextTools.TextHelper.FormatSeconds(seconds);
    }

    /// <summary>
    /// 字符串显示
    /// </summary>
    /// <param name="str"></param>
    /// <param name="maxLen"></param>
    /// <returns></returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string ShowString(string str, int maxLen)
    {
      // maxLen is a count, not a width. Use the Font overload to limit by drawn size.
      return TextTools.TextHelper.Truncate(str, maxLen);
    }

    /// <summary>
    /// 字符串显示
    /// </summary>
    /// <param name="str"></param>
    /// <param name="pixLength"></param>
    /// <param name="font"></param>
    /// <returns></returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string ShowString(string str, int pixLength, Font font)
    {
      // The width depends on the font passed, so the same string can be cut at different points
      // for different fonts.
      return TextTools.TextHelper.TruncateToWidth(str, pixLength, font);
    }
    #region 
    /// <summary>
    /// 比较字符串的相似度
    /// </summary>
    /// <param name="value1"></param>
    /// <param name="value2"></param>
    /// <returns></returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static float Leven(string value1, string value2)
    {
      // Returns a float score for the pair.
      return TextTools.TextHelper.GetSimilarity(value1, value2);
    }
    #endregion


    /// <summary>
    /// 返回文件的日期
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static List<DateTime> GetFileTimeFromNameString(string fileName)
    {
      // A new parser is created per call. The result is a list, so callers must handle several
      // dates or none from one file name.
      DateExtraction.DateParser ps = new DateExtraction.DateParser();
      return ps.ExtractDates(fileName);
    }
  }
}
