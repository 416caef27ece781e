/*
 * Keeps the user's chosen UI language code in an XML file beside the executing assembly. The
 * constructor reads that file. When the file is missing or cannot be parsed, it falls back to the
 * default code and writes a fresh file. ChangeLanguageCode accepts only supported codes and saves
 * right away.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Linq;
namespace Soft.Language
{
    public class UserSettingModel
    {
        string _fullConfigPath = "";
        string _LanguageCode = "";

        public UserSettingModel()
        {
            _fullConfigPath = System.IO.Path.Combine(
            System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), 
            Constants.UserSettingsConfigFileName);

            if (!LoadXmlFile(_fullConfigPath))
            {
                    _LanguageCode = Constants.DefaultLanguageCode;
                    SaveXmlFile(_fullConfigPath);
            }
        }

        public string LanguageCode
        {
            get { return _LanguageCode; }
        }
        public bool ChangeLanguageCode(string LanguageCode)
        {
            if (Constants.SupportedLanguageCodes.Contains(LanguageCode))
            {

                _LanguageCode = LanguageCode;
                // The save result is ignored, so true means the code changed in memory even if
                // writing the file failed.
                SaveXmlFile(_fullConfigPath);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns false only when the file cannot be loaded. A parsed file with a missing or
        /// unsupported code still returns true after falling back to the default.
        /// </summary>
        public bool LoadXmlFile(string FullFileName)
        {
            var xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.XmlResolver = null;

            try
            {
                xmlDoc.Load(FullFileName);
            }
            catch (Exception)
            {
                return false;
            }
            Boolean result = true;
            // GetTextValue gives an empty string when UILanguage is missing, and that fails the
            // supported-code check below.
            string LanguageCode = xmlDoc.DocumentElement.GetTextValue(Constants.CurrentLanguageXPath);
            if (Constants.SupportedLanguageCodes.Contains(LanguageCode))
            {
                _LanguageCode = LanguageCode;
            }
            else
            {
                _LanguageCode = Constants.DefaultLanguageCode;
            }

            return result;
        }
        public bool SaveXmlFile(string FullFileName)
        {
            var xmlDoc = new System.Xml.XmlDocument();
            // Builds UserSettings/LanguageSettings/UILanguage, so the saved file matches
            // CurrentLanguageXPath when it is read back from the root.
            var root = xmlDoc.CreateElement(Constants.UserSettingsRootNodeName);
            xmlDoc.AppendChild(root);
            var LangElement = root.AppendElement(xmlDoc, Constants.LangSettingsNodeName);
            LangElement.AppendElement(xmlDoc, Constants.CurrentLanguageNodeName, _LanguageCode);
            try
            {
                xmlDoc.Save(FullFileName);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
