/*
 * Wraps pinyin conversion of Chinese strings in static helpers. The Convert overloads fill in
 * separator and capitalization defaults before delegating to PinYinConverter. IsSame combines the
 * initials and the joined spelling to test whether an input appears in a target. No state is held,
 * so calls need no order.
 */
namespace Soft.Utils
{
  using System;
  using System.Text;

  /// <summary>
  /// 中文字符串转拼音
  /// </summary>
  public class PinYinUtil
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public PinYinUtil()
    {
    }

    #region 取得汉字的拼音

    /// <summary>
    /// 获取汉字拼音 的首字母
    /// </summary>
    /// <param name="SourceStr">源字符串</param>
    /// <returns></returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string GetPym(string SourceStr)
    {
      return PinyinInitials.PinyinInitialConverter.ToPinyinInitials(SourceStr);
    }

    #endregion
    #region 将汉字转换为拼音

    /// <summary>
    /// 转换汉字为拼音
    /// </summary>
    /// <param name="chs">源字符串</param>
    /// <param name="separator">拼音问的分割符,如果为null则不分割</param>
    /// <param name="initialCap">是否首字母大写</param>
    /// <returns></returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string Convert(string chs, string separator, bool initialCap)
    {
      return PinYinConverter.Convert(chs, separator, initialCap);
    }

    /// <summary>
    /// 转换汉字为拼音
    /// </summary>
    /// <param name="chs">源字符串</param>
    /// <param name="separator">拼音问的分割符,如果为null则不分割</param>
    /// <returns></returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string Convert(string chs, string separator)
    {
      return PinYinConverter.Convert(chs, separator, false);
    }

    /// <summary>
    /// 转换汉字为拼音
    /// </summary>
    /// <param name="chs">源字符串</param>
    /// <param name="initialCap">是否首字母大写</param>
    /// <returns></returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string Convert(string chs, bool initialCap)
    {
      // The empty separator joins syllables together; IsSame relies on this for its full-spelling
      // form.
      return PinYinConverter.Convert(chs, "", initialCap);
    }

    /// <summary>
    /// 转换汉字为拼音
    /// </summary>
    /// <param name="chs">源字符串</param>
    /// <returns></returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string Convert(string chs)
    {
      // Unlike the other overloads, this goes through ToPinyin with an empty separator and no
      // capitalization flag.
      return PinYinConverter.ToPinyin(chs, "");
    }

    #endregion
    #region 是否相同

    /// <summary>
    /// 是否相同
    /// </summary>
    /// <param name="inputSource"></param>
    /// <param name="target"></param>
    /// <param name="isCap"></param>
    /// <returns></returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool IsSame(string inputSource, string target,bool isCap)
    {
      // Builds both alternate forms first; the input is then checked against the original, the
      // initials and the joined spelling, and any one match is enough.
      string pym = GetPym(target);
      string spell = Convert(target, false);
      // True compares case-sensitively; false upper-cases both sides, so input "abc" matches a
      // target containing "xABCy".
      if (isCap)
      {
        return target.Contains(inputSource) || pym.Contains(inputSource) || spell.Contains(inputSource);
      }
      // An empty input always matches, since every string contains the empty string; a null input
      // throws when ToUpper is called on it.
      return target.ToUpper().Contains(inputSource.ToUpper()) || pym.ToUpper().Contains(inputSource.ToUpper()) || spell.ToUpper().Contains(inputSource.ToUpper());
    }

    #endregion

  }
}
