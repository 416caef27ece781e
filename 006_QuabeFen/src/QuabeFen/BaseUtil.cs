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
        /// <summary>
        /// The hand-off file in the temp folder: a program that opens a video in the running editor writes the video's
        /// path into it and starts the editor, whose second instance wakes the first to read it.
        /// </summary>
        public static string VideoEditTxt = "VideoEdit.txt";

        /// <summary>
        /// The style dictionaries WindowDormevan.LoadStyleResource merges (relative to the program, in the order it
        /// lists them). Nothing calls that method, and the dictionaries are not in the repo.
        /// </summary>
        public const string GeneralName = "Resource/General.xaml";
        public const string StyleProgressWindowName = "Resource/ProgressWindowStyle.xaml";
        public const string StyleButtonName = "Resource/ButtonStyle.xaml";
        public const string StyleTrackName = "Resource/TrackStyle.xaml";
        public const string StyleFontFamilyName = "Resource/FontFamilyStyle.xaml";
        public const string StyleCheckBoxName = "Resource/CheckBoxStyle.xaml";
        public const string StyleScrollBarName = "Resource/ScrollBarStyle.xaml";
        public const string StyleComboBoxName = "Resource/ComboBoxStyle.xaml";
        public const string StyleWindowName = "Resource/WindowStyle.xaml";
        public const string StyleCustomControlName = "Resource/CustomControlStyle.xaml";
        public const string StyleSliderName = "Resource/SliderStyle.xaml";
        public const string StyleTextBoxName = "Resource/TextBoxStyle.xaml";
        public const string StyleToggleButtonName = "Resource/ToggleButtonStyle.xaml";
        public const string StyleProgressName = "Resource/ProgressStyle.xaml";
        public const string StyleDateTimeName = "Resource/DateTimeStyle.xaml";
    }
}
