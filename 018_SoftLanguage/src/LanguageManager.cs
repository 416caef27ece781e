/*
 * Keeps one localization manager per resource library name, each holding a model for the current
 * language and a model fixed to "zh", and answers text, typed value, font-size and image lookups
 * by trying the current language first and then the "zh" model. A language switch goes through the
 * shared user setting; when it is accepted, every cached manager reloads its current model and
 * raises its own event, then one global notification follows. The constructor creates a shared
 * ElementHost once, before either model loads. Two static helpers convert between WinForms Bitmap
 * and WPF BitmapImage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Forms.Integration;

namespace Soft.Language
{
    public class LanguageManager
    {
        #region 静态成员
        /// <summary>
        /// 语言包管理器集合
        /// </summary>
        private static Dictionary<string, LanguageManager> _LanguageManagerDic = new Dictionary<string, LanguageManager>();
        /// <summary>
        /// 支持语言集合
        /// </summary>
        private static Dictionary<string, string> _SupportedLanguages = new Dictionary<string, string>();
        /// <summary>
        /// 用户设置内容
        /// </summary>
        private static UserSettingModel _UserSetting = Language.UserSetting;
        /// <summary>
        /// 为使用Element控件而创建的Host
        /// </summary>
        private static ElementHost _host;
        /// <summary>
        /// 获取语言管理器实例。根据语言资源库的完整名称创建，若之前已创建则直接返回该实例
        /// </summary>
        /// <param name="ResourceLibrary"></param>
        /// <returns></returns>
        public static LanguageManager GetInstance(string ResourceLibrary)
        {
            // The same library name always yields the same instance, so both language models are
            // loaded only on the first request for that name.
            if (!_LanguageManagerDic.ContainsKey( ResourceLibrary ))
            {
                _LanguageManagerDic.Add( ResourceLibrary, new LanguageManager( ResourceLibrary ) );
            }
            return _LanguageManagerDic[ResourceLibrary];
        }

        public static string CurrentLanguageCode
        {
            get { return _UserSetting.LanguageCode; }
        }
        /// <summary>
        /// 更改当前语言
        /// </summary>
        /// <param name="Code"></param>
        /// <returns></returns>
        public static bool ChangeCurrentLanguage(string Code)
        {
            // If the setting refuses the code, no manager reloads and no event fires.
            if (!_UserSetting.ChangeLanguageCode(Code))
            {
                return false;
            }

            foreach (KeyValuePair<string, LanguageManager> value in _LanguageManagerDic)
            {
                // Reloading comes before the event so that handlers reading text already see the
                // new language.
                value.Value.Load();
                value.Value.OnLanguageChanged();
            }
            // The global notification runs only after every cached manager has been updated.
            Language.OnCurrentLanguageChanged();
            return true;
        }

        /// <summary>
        /// 获取支持语言集合
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetSupportedLanguageCodes()
        {
            return Constants.SupportedLanguageCodeNames;
        }

        public static void InitWinFromSupported()
        {
            // Later calls leave the existing host in place, so all managers share one host.
            if (_host == null)
            {
                _host = new ElementHost();
            }
        }

        /// <summary>
        /// Bitmap转BitmapImage
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        public static BitmapImage BitmapToBitmapImage( Bitmap bitmap )
        {
            BitmapImage bitmapImage = new BitmapImage();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                // PNG is lossless and can be encoded for any bitmap, including one drawn in memory.
                bitmap.Save( ms, System.Drawing.Imaging.ImageFormat.Png );
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = ms;
                // OnLoad decodes the pixels during EndInit, so the image stays valid after the
                // stream is disposed at the end of the using block; Freeze makes it read-only and
                // usable from other threads.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                bitmapImage.Freeze();
            }
            return bitmapImage;
        }

        /// <summary>
        /// BitmapImage转Bitmap
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public static Bitmap BitmapImageToBitmap( BitmapImage image )
        {
            // The buffer size is Height times Stride; for a 100x50 image at 4 bytes per pixel the
            // stride is 400, so 20000 bytes are copied, and Int32Rect.Empty selects the whole
            // image.
            Bitmap bitmap = new Bitmap( image.PixelWidth, image.PixelHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb );
            System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits( new Rectangle( System.Drawing.Point.Empty, bitmap.Size ),
                System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppPArgb );

            image.CopyPixels( Int32Rect.Empty, bitmapData.Scan0, bitmapData.Height * bitmapData.Stride, bitmapData.Stride );
            bitmap.UnlockBits( bitmapData );
            return bitmap;
        }
        #endregion

        #region member
        private XamlLanguageModel _Language;
        private XamlLanguageModel _DefaultLanguage;
        private string _ResourceLibraryName;

        private LanguageManager(string ResourceLibrary)
        {
            InitWinFromSupported();

            _ResourceLibraryName = ResourceLibrary;
            //加载资源
            _Language = new XamlLanguageModel( ResourceLibrary );
            _DefaultLanguage = new XamlLanguageModel( ResourceLibrary );

            // The "zh" model is loaded once here and is not reloaded when the language changes.
            _DefaultLanguage.Load( "zh" );
            Load();
        }

        public event EventHandler LanguageChanged;

        public string GetLanguageText(string key)
        {
            // A null result means the key is missing in the current language; the result can still
            // be null if "zh" lacks it too.
            var value = _Language.GetValue<string>(key);
            if (value == null)
            {
                value =_DefaultLanguage.GetValue<string>(key);
            }
            return value;
        }

        public T GetValue<T>(string key)
        {
            // For a non-nullable value type T the null test is never true, so the "zh" fallback
            // only applies to reference or nullable types.
            var value = _Language.GetValue<T>(key);
            if (value == null)
            {
                value = _DefaultLanguage.GetValue<T>(key);
            }
            return value;
        }

        public Bitmap GetBitmap(string key)
        {
            BitmapImage Image1 = GetBitmapImage(key);
            // Each call copies the pixels into a new Bitmap that belongs to the caller.
            Bitmap image = BitmapImageToBitmap(Image1);
            return image;
        }

        public BitmapImage GetBitmapImage(string key)
        {
            return GetValue<BitmapImage>(key);
        }

        public double GetFontSizeToDouble(string key)
        {
            double value = _Language.GetValue<double>(key);
            // Zero counts as missing: 0 in the current language and 16 in "zh" gives 16, and 0 in
            // both gives 14.
            if (value == 0)
            {
                value = _DefaultLanguage.GetValue<double>(key);
            }
            if (value == 0)
            {
                //如果该方法返回值为0,会导致初始化出现错误
                return 14;
            }
            return value;
        }

        public ResourceDictionary GetResourceDic()
        {
            // Only the current language's dictionary is returned; "zh" entries are not merged in.
            return _Language.GetResourceDic();
        }

        
        private void Load()
        {
            _Language.Load(CurrentLanguageCode);
        }

        private void OnLanguageChanged()
        {
            // Only this manager's subscribers are notified, with the manager as the sender.
            if (LanguageChanged != null)
            {
                LanguageChanged( this, new EventArgs() );
            }
        }
        #endregion

    }
}
