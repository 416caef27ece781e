using System;
using System.IO;

namespace QuabeFen
{
    /// <summary>
    /// The window logo that replaces the program's own: on when CustomConfig.ini (BraviVel.Model.Common's CustomConfig)
    /// holds IsUseVideoscopeLogo=True, the picture being LogoName. Written from its caller (MainWindow).
    /// </summary>
    public class ExInfoConfig
    {
        public const string IsUseVideoscopeLogo = "IsUseVideoscopeLogo";

        public static readonly string LogoName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logo.png");
    }
}
