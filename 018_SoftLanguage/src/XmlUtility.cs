/*
 * Extension helpers for XmlElement that build and read the small settings document. Each one
 * returns without acting, or returns null, when the element, document or name argument is null or
 * empty.
 */
using System.Xml;

namespace Soft.Language
{
	public static class XmlUtility
	{
		#region XmlElementExtension
		internal static void AddAttribute(this XmlElement targetElement,XmlDocument targetDocument,string attrName, string value){
			if(targetElement == null || targetDocument == null || string.IsNullOrEmpty(attrName)){
				return;
			}
			var attr = targetDocument.CreateAttribute(attrName);
			attr.Value = value;
			targetElement.Attributes.Append(attr);	
		}
		
		internal static XmlElement AppendElement(this XmlElement targetElement,XmlDocument targetDocument,string elementName){
			if(targetElement == null || targetDocument == null || string.IsNullOrEmpty(elementName)){
				return null;
			}
			var ele = targetDocument.CreateElement(elementName);
			targetElement.AppendChild(ele);
			return ele;	
		}
		
 		/// <summary>
 		/// The text node is created from the same document so that it can be appended, and
 		/// innerValue becomes the new element's only child.
 		/// </summary>
 		internal static XmlElement AppendElement(this XmlElement targetElement,XmlDocument targetDocument,string elementName,string innerValue){
			if(targetElement == null || targetDocument == null || string.IsNullOrEmpty(elementName)){
				return null;
			}
			var ele = targetDocument.CreateElement(elementName);
			var txt = targetDocument.CreateTextNode(innerValue);
			ele.AppendChild(txt);	
			targetElement.AppendChild(ele);
			return ele;	
		}
		
		/// <summary>
		/// Returns null for bad arguments, and an empty string when the XPath matches nothing or
		/// the node has no text child. Otherwise it returns the value of the first XmlText child.
		/// CDATA sections are not XmlText, so they are skipped.
		/// </summary>
		internal static string GetTextValue(this XmlElement sourceElement,string xPath){
			if(sourceElement == null || string.IsNullOrEmpty(xPath)){
				return null;
			}
			var ele = sourceElement.SelectSingleNode(xPath);
			string result = "";
			if(ele != null){
				var eles = ele.ChildNodes;
				foreach(XmlNode nd in eles){
					if(nd is XmlText){
						result = ((XmlText)nd).Value;
						break;
					}
				}
			}
			return result;
		}
		#endregion
	}
}
