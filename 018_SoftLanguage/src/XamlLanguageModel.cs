/*
 * Loads a WPF ResourceDictionary for one language from a XAML file in a named resource library,
 * and returns typed values from it by key. Load must run before GetValue or GetResourceDic return
 * any language content.
 */
using System;
using System.Linq;
using System.Windows;

namespace Soft.Language
{
    public class XamlLanguageModel 
    {
        private string _LanguageCode;
        private ResourceDictionary _ResourceDictionary = new ResourceDictionary();
        private string _ResourceLibrary; 
        private string _SourceTemp;


        public XamlLanguageModel(string ResourceLibrary){
            _ResourceLibrary = ResourceLibrary;
            // Load fills this with the library name and the upper-cased code: "App" and "en" give
            // "\App;component\LanguageData\AppLangEN.xaml".
            _SourceTemp = "\\" + ResourceLibrary + @";component\LanguageData\{0}Lang{1}.xaml";
        }

        public string LanguageCode
        { get { return _LanguageCode; } }
        public void Load(string LanguageCode){

            _LanguageCode = LanguageCode;
            string FullFileName = string.Format(_SourceTemp,_ResourceLibrary,LanguageCode.ToUpper());
            // A new dictionary replaces the old one, so references taken earlier from
            // GetResourceDic keep the previous language.
            _ResourceDictionary = new ResourceDictionary();
            _ResourceDictionary.Source = new Uri(FullFileName, UriKind.Relative);
        }
        public T GetValue<T>(string key){
            T result;
            if (_ResourceDictionary.Contains(key))
            {
                object value = _ResourceDictionary[key];
                try
                {
                    // A missing key and a value of another type both give default(T).
                    result = (T)value;
                }
                catch (Exception)
                {
                    result = default(T);
                }
            }
            else
            {
                result = default(T);
            }
            return result;

        }
        public ResourceDictionary GetResourceDic(){
            return _ResourceDictionary;
        }

    }
}
