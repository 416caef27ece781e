using System;
using Soft.Language;
namespace VideoEditCommon
{
    /// <summary>
    /// Text lookup through the "common" language instance.
    /// </summary>
    public class NpLanguage
    {
        /// <summary>
        /// The text of key, null when there is none. The language library is WPF (resource dictionaries): where WPF
        /// cannot load (Mono: its types fail to load) there is no text either, as for a missing key, so the export's time stamp still runs there.
        /// </summary>
        public static string GetText(string key)
        {
            try
            {
                return LanguageManager.GetInstance("common").GetLanguageText(key);
            }
            catch (Exception ex) when (ex is TypeLoadException || ex is BadImageFormatException)
            {
                return null;
            }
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
