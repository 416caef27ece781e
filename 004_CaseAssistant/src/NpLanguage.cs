using Soft.Language;

namespace CaseAssistant
{
    class NpLanguage
    {
        /// <summary>
        /// The texts come from this program's own language library (LanguageData/CaseAssistantLang&lt;CODE&gt;.xaml) in the
        /// current language.
        /// </summary>
        public static string GetText( string key )
        {
            return LanguageManager.GetInstance( "CaseAssistant" ).GetLanguageText( key ); 
        }
        public static LanguageManager GetInstance()
        {
            return LanguageManager.GetInstance( "CaseAssistant" );
        }
    }
}
