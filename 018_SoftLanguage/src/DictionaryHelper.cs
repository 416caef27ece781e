using System.Windows;

namespace Soft.Language.Controls
{
    /// <summary>
    /// Text lookup in the application's merged resource dictionaries (the loaded language dictionaries),
    /// for code that has no LanguageManager of its own. Written from its callers (006 VideoEditCommon).
    /// </summary>
    public static class DictionaryHelper
    {
        /// <summary>The text that the resources hold under key, else the key itself.</summary>
        public static string Translate(string key)
        {
            string text = Application.Current == null ? null : Application.Current.TryFindResource(key) as string;
            return text ?? key;
        }
    }
}
