using System;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BraviVel.Tests")]

namespace Soft.Language
{
    /// <summary>
    /// Captions for the WinForms screens: one table for the process, read through UILanguageModel from the
    /// XML files embedded in this assembly (LanguageData/Lang{CODE}.xml), in the language that the user
    /// setting holds, with Chinese as the fallback. It shares that setting with LanguageManager, whose
    /// ChangeCurrentLanguage reloads it too, and it uses no WPF type.
    /// </summary>
    public class Language
    {
        internal static UserSettingModel UserSetting = new UserSettingModel();
        private static Language _Instance;
        private UILanguageModel _Language;
        private UILanguageModel _DefaultLanguage;

        private Language()
        {
            _Language = new UILanguageModel(typeof(Language).Assembly, "Soft.Language");
            _DefaultLanguage = new UILanguageModel(typeof(Language).Assembly, "Soft.Language");
            _DefaultLanguage.Load(Constants.DefaultLanguageCode);
            _Language.Load(UserSetting.LanguageCode);
        }

        public static Language GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new Language();
            }
            return _Instance;
        }

        public event EventHandler LanguageChanged;

        /// <summary>
        /// The code of the user's language setting (the one LanguageManager.CurrentLanguageCode gives).
        /// </summary>
        public static string CurrentLanguageCode
        {
            get { return UserSetting.LanguageCode; }
        }

        /// <summary>
        /// The text of the key in the current language, else in Chinese, else null.
        /// </summary>
        public static string GetText(string key)
        {
            Language language = GetInstance();
            return language._Language.GetText(key) ?? language._DefaultLanguage.GetText(key);
        }

        internal static void OnCurrentLanguageChanged()
        {
            if (_Instance == null)
            {
                return;
            }
            _Instance._Language.Load(UserSetting.LanguageCode);
            if (_Instance.LanguageChanged != null)
            {
                _Instance.LanguageChanged(_Instance, new EventArgs());
            }
        }
    }
}
