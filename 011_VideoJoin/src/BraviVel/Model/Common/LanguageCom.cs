using Soft.Language;

namespace BraviVel.Model.Common
{
    /// <summary>
    /// 语言资源: the main program's texts and the language-changed notice, from its language library
    /// (BraviVel, LanguageData/BraviVelLangZH.xaml in BraviVel.exe).
    /// </summary>
    public class LanguageCom
    {
        private const string Library = "BraviVel";

        protected LanguageCom()
        {
        }

        /// <summary>
        /// The library's manager; the name tells which screen asks, all share the one library.
        /// </summary>
        public static LanguageManager GetInstance(string name)
        {
            return LanguageManager.GetInstance(Library);
        }

        public static string GetText(string key)
        {
            return LanguageManager.GetInstance(Library).GetLanguageText(key);
        }

        /// <summary>
        /// True for the language code "zh" in any case.
        /// </summary>
        public static bool IsLanguageZh
        {
            get { return LanguageManager.CurrentLanguageCode.ToLower() == "zh"; }
        }
    }
}
