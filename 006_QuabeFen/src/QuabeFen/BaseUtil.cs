using System;
using System.Windows.Media;

namespace QuabeFen
{
    public class BaseUtil
    {
        /// <summary>
        /// The pressed thumb uses the same colour as ThumbColor, with alpha lowered to 225.
        /// </summary>
        public static Color ThumbColor = Color.FromArgb(255, 250, 161, 45);
        public static Color ThumbDownColor = Color.FromArgb(225, 250, 161, 45);
        public static Color ConcernColor = Color.FromArgb(255, 250, 161, 45);
        public static string VideoEditTxt = String.Empty;
    }
}
