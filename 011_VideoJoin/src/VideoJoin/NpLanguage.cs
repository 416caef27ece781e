namespace VideoJoin
{
    using System;
    using System.Windows.Controls;
    using System.Windows;
    using Soft.Language;

    public class NpLanguage
    {
        /// <summary>
        /// Every lookup goes to the "UI" language set.
        /// </summary>
        public static String GetText(String key)
        {
            return LanguageManager.GetInstance("UI").GetLanguageText(key);
        }
        public static LanguageManager GetInstance()
        {
            return LanguageManager.GetInstance("UI");
        }

        public static bool IsLanguageZh
        {
            get
            {
                // The code is compared in lower case, so any casing of zh counts as Chinese.
                return LanguageManager.CurrentLanguageCode.ToLower() == "zh";
            }
        }
    }
}
