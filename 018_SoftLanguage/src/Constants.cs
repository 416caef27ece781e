/*
 * Holds the shared names, resource paths and language codes that the language models use to find
 * resource files, read entry attributes and save the chosen UI language.
 */
using System.Collections.Generic;
namespace Soft.Language
{
	public class Constants
	{
		internal const string DefaultLanguageCode = "zh";
		internal const string UserSettingsConfigFileName = "UserLanguageConfig.xml";
		/// <summary>
		/// Added to a caller's resource path, with the upper-cased code filling the slot: "en"
		/// gives ".LanguageData.LangEN.xml".
		/// </summary>
		internal const string LanguageTemplate = ".LanguageData.Lang{0}.xml";
		internal const string XamlLanguageTemplate = @";component\LanguageData\{0}Lang{1}.xaml";
		internal const string TextEntryXPath = @"//UIText/Entry";
		internal const string TextEntryKeyAttr = "key";
		internal const string IsRtlAttr	= "isrtl";
		/// <summary>
		/// Any parsed isrtl value other than this counts as right-to-left.
		/// </summary>
		internal const int	IsNotRtlValue = 0;
		internal const string LanguageCodeAttr = "code";
		internal const string FontAttr = "font";
		internal const string FontSizeAttr = "fontsize";
		
		 //User Settings
		internal const string UserSettingsRootNodeName = "UserSettings";
		internal const string CurrentLanguageXPath = @"LanguageSettings/UILanguage";
		internal const string LangSettingsNodeName = "LanguageSettings";
		internal const string CurrentLanguageNodeName = "UILanguage";
		/// <summary>
		/// Codes are matched case-sensitively against this list before anything is loaded or saved.
		/// </summary>
		internal static string[] SupportedLanguageCodes = {"zh","en","ti"};
		internal static Dictionary<string,string> SupportedLanguageCodeNames = new Dictionary<string,string>(){{"zh","中文"},{"en","英文"},{"ti","泰语"}};
	}
}
