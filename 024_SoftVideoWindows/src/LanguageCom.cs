/*
 * Gives static access to the Soft.Language text lookup and instance, and treats the language as
 * Chinese when its lowercased code equals "zh".
 */
using System;
using Soft.Language;

namespace Soft.Video.Windows
{
    class LanguageCom
    {
        public static string GetText(string key)
        {
            return Language.Language.GetText(key);
        }

        public static Language.Language GetInstance()
        {
            return Language.Language.GetInstance();
        }

        public static bool IsChinese
        {
            get
            {
                string l = Language.Language.CurrentLanguageCode;
                return l.ToLower() == "zh";
            }
        }
    }
}
