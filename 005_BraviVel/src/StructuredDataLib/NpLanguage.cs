/*
 * Thin static wrappers over the language manager instance named IBP.UI, for text lookup and
 * current-language checks.
 */
using Soft.Language;

namespace StructuredDataLib
{
    public class NpLanguage 
    {
        /// 获取指定关键词文本
        public static string GetText(string key)
        {
            return LanguageManager.GetInstance("IBP.UI").GetLanguageText(key);
        }

        /// 静态方法GetInstance
        public static LanguageManager GetInstance()
        {
            return LanguageManager.GetInstance("IBP.UI");
        }

        /// 判断当前语言类型是否为中文
        public static bool IsLanguageZh => LanguageManager.CurrentLanguageCode.ToLower() == "zh";
    }
}
