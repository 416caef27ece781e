using System;
using Soft.Language;

namespace Soft.Video.Windows
{
    class LanguageCom
    {
        public static string GetText(string key)
        {
            return LanguageManager.GetInstance("Soft.Video.Windows").GetLanguageText(key);
        }

        public static LanguageManager GetInstance()
        {
            return LanguageManager.GetInstance("Soft.Video.Windows");
        }

        /// <summary>
        /// True only for the code "zh" in any case. Regional codes such as "zh-CN" give false.
        /// </summary>
        public static bool IsChinese
        {
            get
            {
                string l = LanguageManager.CurrentLanguageCode;
                return l.ToLower() == "zh";
            }
        }
    }
}
