/*
 * Contract for turning Chinese text into pinyin; the Convert overloads let callers leave out the
 * separator, the initial-capital option, or both.
 */
namespace ICommon
{
    /// <summary>
    /// 汉字转拼音
    /// </summary>
    public interface ICHSPinYin
    {
        string GetPym(string SourceStr);
        string Convert(string chs, string separator, bool initialCap);
        string Convert(string chs, string separator);
        string Convert(string chs, bool initialCap);
        string Convert(string chs);
    }
}
