using System;
using Soft.Language;
using Xunit;

namespace BraviVel.Tests.Controls
{
    public class LanguageTests
    {
        /// <summary>
        /// LanguageManager.ChangeCurrentLanguage needs WPF, which Mono lacks; the test does what it does for the WinForms
        /// table: it changes the shared user setting and tells Language.
        /// </summary>
        private static void ChangeLanguage(string code)
        {
            Assert.True(Language.UserSetting.ChangeLanguageCode(code));
            Language.OnCurrentLanguageChanged();
        }

        [Fact]
        public void WinFormsCaptionsComeInTheCurrentLanguageAndFallBackToChinese()
        {
            int changes = 0;
            Language.GetInstance().LanguageChanged += (s, e) => changes++;
            try
            {
                ChangeLanguage("en");
                Assert.Equal("Tip", Language.GetText("S_Tip"));
                Assert.Equal("Saved to: {0}", Language.GetText("S_OutputFolder"));
                Assert.Equal("微软雅黑", Language.GetText("screencapture_font_name"));
                Assert.Null(Language.GetText("no such key"));
                Assert.False(Language.UserSetting.ChangeLanguageCode("EN"));

                ChangeLanguage("zh");
                Assert.Equal("提示", Language.GetText("S_Tip"));
                Assert.Equal(2, changes);
            }
            finally
            {
                ChangeLanguage("zh");
            }
        }
    }
}
