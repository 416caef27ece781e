using Soft.Language;

namespace CaseAssistant
{
    class NpLanguage
    {
        /// <summary>
        /// The language is always "zh-cn"; no other culture is looked up.
        /// </summary>
        public static string GetText( string key )
        {
            return LanguageManager.GetInstance( "zh-cn" ).GetLanguageText( key ); 
        }
        public static LanguageManager GetInstance()
        {
            return LanguageManager.GetInstance( "zh-cn" );
        }
    }
}
