/*
 * Supplies a fixed dark-gray look, through the ISystemStyle properties, for a dialog with buttons,
 * a close button and message icons. The constructor scales three font sizes by the screen DPI once
 * and fixes a Style folder under the startup directory. Every other property is a constant or an
 * image lookup. Each image getter loads the named PNG from that folder when it exists and
 * otherwise returns the embedded resource of the same name, so a file placed in the folder
 * replaces the built-in picture without a rebuild.
 */
using System;
using System.Security.Cryptography;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Soft.Utils
{
    public class CapeSystemStyle : ISystemStyle
    {
        /// <summary>
        /// Base point sizes, which the constructor overwrites with DPI-scaled values; only the
        /// three font-size properties read them.
        /// </summary>
        public float _buttonFontSize;
        float _colorFontSize;
        float _fontSize;

        string path;
        public CapeSystemStyle()
        {
            _buttonFontSize = 10.5f;
            _colorFontSize = 12.5f;
            _fontSize = 11f;
            // Ends with a backslash so the image file names can be appended directly.
            path = Application.StartupPath + @"\Style\";
            // A Graphics from the zero window handle reports the screen's DPI. Sizes are
            // multiplied by 96/DPI: at 96 DPI the 11 stays 11, while at 120 DPI it becomes 8.8,
            // 10.5 becomes 8.4 and 12.5 becomes 10.
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                float dpiX = g.DpiX;
                _fontSize = 96f / dpiX * _fontSize;
                _buttonFontSize = 96f / dpiX * _buttonFontSize;
                _colorFontSize = 96f / dpiX * _colorFontSize;
            }
        }
        public float Opacity
        {
            // 1 means fully opaque.
            get { return 1; }
        }

        public int ButtonWidth
        {
            get { return 80; }
        }

        public int ButtonHeight
        {
            get { return 30; }
        }

        public int ButtonPadding
        {
            get { return 12; }
        }

        public int ButtonBottom
        {
            get { return 12; }
        }

        public float ButtonFontSize
        {
            get { return _buttonFontSize; }
        }

        public int IconSize
        {
            get { return 40; }
        }

        public Color HintBackColor
        {
            get { return Color.FromArgb(130, 130, 130); }
        }

        public Color HintForeColor
        {
            get { return Color.White; }
        }

        public FontStyle HintFontStyle
        {
            get { return FontStyle.Regular; }
        }

        public float ColorFontSize
        {
            get { return _colorFontSize; }
        }

        public float FontSize
        {
            get { return _fontSize; }

        }

        public string FontFamily
        {
            get { return "微软雅黑"; }

        }

        public FlatStyle ButtonFlatStyle
        {
            get { return FlatStyle.Flat; }
        }

        public Color ButtonBackColor
        {
            get { return Color.FromArgb(86, 86, 86); }
        }

        /// <summary>
        /// Hover (100) is lighter than the normal button gray (86) and pressed (78) is darker, so
        /// the three states stay distinguishable on the 94 body background.
        /// </summary>
        public Color ButtonOverColor
        {
            get { return Color.FromArgb(100, 100, 100); }
        }

        public Color ButtonDownColor
        {
            get { return Color.FromArgb(78, 78, 78); }
        }

        public Color ButtonForeColor
        {
            get { return Color.White; }
        }

        public Color BodyBackColor
        {
            get { return Color.FromArgb(94, 94, 94); }
        }

        public Color BodyForeColor
        {
            get { return Color.White; }
        }

        public Image CloseNoraml
        {
            get
            {
                // The file is checked and loaded anew on every read, so each access returns a
                // separate Image; without the file the embedded resource is returned.
                if (File.Exists(path + "MsgClose_Normal.png"))
                {
                    return (Image.FromFile(path + "MsgClose_Normal.png"));
                }
                else
                {
                    return Properties.Resources.MsgClose_Normal;
                }
            }
        }

        public Image CloseHover
        {
            get
            {
                if (File.Exists(path + "MsgClose_Hover.png"))
                {
                    return (Image.FromFile(path + "MsgClose_Hover.png"));
                }
                else
                {
                    return Properties.Resources.MsgClose_Hover;
                }
            }
        }

        public Image ClosePressed
        {
            get
            {
                if (File.Exists(path + "MsgClose_Pressed.png"))
                {
                    return (Image.FromFile(path + "MsgClose_Pressed.png"));
                }
                else
                {
                    return Properties.Resources.MsgClose_Pressed;
                }
            }
        }

        public int CloseWidth
        {
            // These pixel sizes are fixed and not DPI-scaled, unlike the font sizes.
            get { return 21; }
        }

        public int CloseHeight
        {
            get { return 18; }
        }

        public Color ButtonBorderColor
        {
            // The only non-gray color in the style; all other backgrounds are grays between 78 and
            // 130, with white text.
            get { return Color.FromArgb(0, 188, 82); }
        }

        public Image IconError
        {
            get
            {
                if (File.Exists(path + "Msg_Error.png"))
                {
                    return (Image.FromFile(path + "Msg_Error.png"));
                }
                else
                {
                    return Properties.Resources.Msg_Error;
                }
            }
        }

        public Image IconInformation
        {
            get
            {
                if (File.Exists(path + "Msg_Information.png"))
                {
                    return (Image.FromFile(path + "Msg_Information.png"));
                }
                else
                {
                    return Properties.Resources.Msg_Information;
                }
            }
        }

        public Image IconWarning
        {
            get
            {
                if (File.Exists(path + "Msg_Warning.png"))
                {
                    return (Image.FromFile(path + "Msg_Warning.png"));
                }
                else
                {
                    return Properties.Resources.Msg_Warning;
                }
            }
        }

        public Image IconQuestion
        {
            get
            {
                if (File.Exists(path + "Msg_Question.png"))
                {
                    return Image.FromFile(path + "Msg_Question.png");
                }
                else
                {
                    return Properties.Resources.Msg_Question;
                }
            }
        }
    }
}
