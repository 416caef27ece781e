using System;
using Soft.Language;
namespace VideoEditCommon
{
    /// <summary>
    /// Text lookup through the "common" language instance.
    /// </summary>
    public class NpLanguage
    {
        public static string GetText(string key)
        {
           return LanguageManager.GetInstance("common").GetLanguageText(key);
        }
        public static LanguageManager GetInstance()
        {
            return LanguageManager.GetInstance("common");
        }
        public static bool IsLanguageZh
        {
            get
            {
                // The comparison is exact, so a regional code such as "zh-CN" does not count as
                // Chinese.
                return LanguageManager.CurrentLanguageCode.ToLower() == "zh";
            }
        }
    }
}
