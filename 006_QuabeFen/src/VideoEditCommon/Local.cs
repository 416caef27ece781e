/*
 * Serves application settings from config.xml beside the executable through static properties. The
 * static constructor opens the KeyValueConfig once. Each numeric and boolean getter reads its key
 * again on every call, passes a fallback string as the second indexer argument, and parses the
 * text it gets back. Setters write values back as text. OsdFontSize and DrawStringColor live only
 * in memory.
 */
using System;
using System.Drawing;
using Soft.Drawings;
using Soft.Core;
namespace VideoEditCommon
{
    public class Local
    {
        private static readonly KeyValueConfig Manager;
        private static float _osdfontsize;

        /// <summary>
        /// The date stamp's colour, chosen in the date-stamp preview (DateTimePreviewViewModel.DrawStringColor) and burned in by
        /// the export. Held in memory only.
        /// </summary>
        public static Color DrawStringColor = Color.FromArgb(16, 16, 16);
        static Local()
        {
                string path = AppDomain.CurrentDomain.BaseDirectory + "\\config.xml";
                string defpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\";
                Manager = new KeyValueConfig(path);
                string vfolder = Manager["VideoFolder", defpath];
                string preview_seconds = Manager["PreviewSeconds", "3"];
                string showtip = Manager["ShowTip", "True"];
                // Set through the property, so every run starts at 12 no matter what the config
                // file holds.
                OsdFontSize = 12f;
        }

        public static KeyValueConfig Config
        {
            get { return Manager; }
        }

        public static int PreviewSeconds
        {
            get
            {
                int p = 3;
                // int.TryParse writes 0 into p when parsing fails, so stored text such as "abc"
                // yields 0, not the 3 assigned above.
                int.TryParse(Manager["PreviewSeconds", "3"], out p);
                return p;
            }
        }

        public static string Videofolder
        {
            get
            {
                return Manager["VideoFolder"];
            }
        }

        public static bool ShowTip
        {
            get
            {
                bool s = true;
                // bool.TryParse ignores case, so the "True"/"False" text written by the setter
                // reads back correctly; any other text leaves s false despite its starting value.
                bool.TryParse(Manager["ShowTip", "True"], out s);
                return s;
            }
            set
            {
                Manager["ShowTip"] = value.ToString();
            }
        }

        public static bool IsSectionViodeEdit
        {
            get
            {
                bool s = true;
                bool.TryParse(Manager["IsSectionViodeEdit", "True"], out s);
                return s;
            }
            set
            {
                Manager["IsSectionViodeEdit"] = value.ToString();
            }
        }

        public static bool IsShowAdjustTime
        {
            get
            {
                bool s = true;
                // Unlike the other two flags, this one falls back to "False"; the initial true in
                // s is overwritten by TryParse either way.
                bool.TryParse(Manager["IsShowAdjustTime", "False"], out s);
                return s;
            }
            set
            {
                Manager["IsShowAdjustTime"] = value.ToString();
            }
        }

        public static int OsdHeight
        {
            get
            {
                int intHeight = 0;
                int.TryParse(Manager["OsdHeight", "0"], out intHeight);
                return intHeight;
            }
            set
            {
                Manager["OsdHeight"] = value.ToString();
            }
        }
        public static int OsdLeft
        {
            get
            {
                int intHeight = 0;
                // The fallback is -16 rather than 0, but unparsable stored text still gives 0.
                int.TryParse(Manager["OsdLeft", "-16"], out intHeight);
                return intHeight;
            }
            set
            {
                Manager["OsdLeft"] = value.ToString();
            }
        }
        public static float OsdFontSize
        {
            get
            {
                return _osdfontsize;
            }
            set
            {
                _osdfontsize = value;
            }
        }
    }
}
