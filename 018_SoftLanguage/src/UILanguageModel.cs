/*
 * Loads one language's UI texts from an XML file embedded in a given assembly and serves them by
 * key. The constructor fixes the resource-name pattern. Each Load call picks the file for a
 * supported code and reads the default font, font size and text direction from the root element.
 * It then replaces the entry table with one EntryItem per Entry element. GetText and GetEntry only
 * read that table, so they return null until Load has run for a supported code.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
	
namespace Soft.Language
{
	///<summary>The item of language</summary>
	
	public class UILanguageModel
	{
		#region Private Fields
		
		private Assembly _Assembly;
		private int _DefaultFontSize = 0;
		private int _IsRtl = Constants.IsNotRtlValue;
		private Dictionary<string, EntryItem> _LanguageItems = new Dictionary<string, EntryItem>();
		private string _XmlFullPathTemp = "";
		private string _XmlFullPath = "";
		private string _DefaultFont = "";
		
		
		#endregion
		
		#region Constructor
		public UILanguageModel (Assembly assembly, string ResourcePath)
		{
			_Assembly = assembly;
			// Leaves the {0} slot open for Load to fill: "My.Res" with code "en" gives
			// "My.Res.LanguageData.LangEN.xml".
			_XmlFullPathTemp = ResourcePath + Constants.LanguageTemplate;
		}
		#endregion
		#region Properties
		public string DefaultFont { get { return _DefaultFont; } }
		public int DefaultFontSize { get { return _DefaultFontSize; } }
		public bool IsRtl { get { 
				if(_IsRtl != Constants.IsNotRtlValue){
					return true;
				}
				return false;
			} }
		#endregion
		
		#region Public Function
		
		///<summary>
		///Get text value to the corresponding key
		///</summary>
		///<value>
	 	///<param name="key"> key </param>
	 	///</value>
	 	///<remarks>If not find the key return null</remarks>
		///<returns>String</returns>
		
		public string GetText(string key){
			
			if(!_LanguageItems.ContainsKey(key)){
				return null;
			}
			return _LanguageItems[key].TextValue;
		}

		///<summary>
		///Get EntryItem to the corresponding key
		///</summary>
		///<value>
		///<param name="key"> key </param>
		///</value>
		///<remarks>If not find the key return null</remarks>
		///<returns>EntryItem</returns>
		
		public EntryItem GetEntry(string key){
			
			if(!_LanguageItems.ContainsKey(key)){
				return null;
			}
			return _LanguageItems[key];
		}
		
		///<summary>
		///Load the UI element from specified xml file 
		///</summary>
		public void Load(string Code){
			// An unsupported code returns without changing any state, so the previously loaded
			// language stays active.
			if(!Constants.SupportedLanguageCodes.Contains(Code))
			{
				return;
			}
			
			_XmlFullPath = string.Format(_XmlFullPathTemp,Code.ToUpper());
			

			var xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			var stream = _Assembly.GetManifestResourceStream(_XmlFullPath);
			xmlDoc.Load(stream);
			XmlAttribute attrDefaultFont = xmlDoc.DocumentElement.Attributes[Constants.FontAttr];
 			XmlAttribute attrDefaultFontSize = xmlDoc.DocumentElement.Attributes[Constants.FontSizeAttr];
			XmlAttribute attrIsRtl = xmlDoc.DocumentElement.Attributes[Constants.IsRtlAttr];
			
			if(attrDefaultFont != null && !string.IsNullOrEmpty(attrDefaultFont.Value)){
				_DefaultFont = attrDefaultFont.Value;
			}else{
				_DefaultFont = "";
			}
			
			int fs;
			if(attrDefaultFontSize != null && !string.IsNullOrEmpty(attrDefaultFontSize.Value)){
				fs = 0;
				// Sizes that are not numbers fall back to 0: "12" gives 12, but "large" gives 0.
				if(int.TryParse(attrDefaultFontSize.Value,out fs)){
					_DefaultFontSize = fs;
				}else{
					_DefaultFontSize = 0;
				}
				
			}else{
				_DefaultFontSize = 0;
			}
			
			int rtl;
			if(attrIsRtl != null && !string.IsNullOrEmpty(attrIsRtl.Value)){
				rtl = Constants.IsNotRtlValue;
				// Any integer other than 0 marks the language as right-to-left, such as "1" or
				// "-1". Text that fails to parse means left-to-right.
				if(int.TryParse(attrIsRtl.Value,out rtl)){
					_IsRtl = rtl;
				}else{
					_IsRtl = Constants.IsNotRtlValue;
				}
				
			}else{
				_IsRtl = Constants.IsNotRtlValue;
			}
			
			
			
			// The XPath starts with //, so it matches UIText/Entry anywhere in the document, not
			// only below the root.
			var enties = xmlDoc.DocumentElement.SelectNodes(Constants.TextEntryXPath);
			// The table is cleared only after the new file has parsed, so a load that throws
			// earlier keeps the old entries.
			_LanguageItems.Clear();
			foreach(XmlNode entry in enties){
				XmlAttribute attrKey = entry.Attributes[Constants.TextEntryKeyAttr];
				XmlAttribute attrFont = entry.Attributes[Constants.FontAttr];
				XmlAttribute attrFontSize= entry.Attributes[Constants.FontSizeAttr];
				
				EntryItem item = new EntryItem();
				if(attrKey != null && !string.IsNullOrEmpty(attrKey.Value)){
					item.Key = attrKey.Value;
				}
				
				if(attrFont != null && !string.IsNullOrEmpty(attrFont.Value)){
					item.Font = attrFont.Value;
				}
				
				// A missing size leaves FontSize at 0, the same as a size that cannot be parsed.
				if(attrFontSize != null && !string.IsNullOrEmpty(attrFontSize.Value)){
					int fs2 = 0;
					if(int.TryParse(attrFontSize.Value,out fs2)){
						item.FontSize = fs2;
					}else{
						item.FontSize = 0;
					}
				}
	
				item.TextValue = entry.InnerText;
				
				// Dictionary.Add throws on a repeated key, and also on a null key, which is what
				// an Entry without a key attribute produces.
				_LanguageItems.Add(item.Key, item);
			} //End foreach
		}
		#endregion
	}
	//End LanguageModel define
	
	#region Entry Class
	
	public class EntryItem{
		public string Key {get;set;}
		public string TextValue {get;set;}
		public string Font {get;set;}
		public int FontSize {get;set;}
	}
	#endregion
}
