/*
 * Supplies a fixed default look for message-style dialogs through ISystemStyle: sizes, colours,
 * fonts, close-button images and system icons. Most members return constants or system colours.
 * Only the three font sizes and the font path are stored in fields, all set once in the
 * constructor. The font sizes start at 10.5 and are rescaled by the screen DPI relative to 96, so
 * their getters report the adjusted values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Soft.Utils
{
    public class DefaultSystemStyle : ISystemStyle
    {
        private float buttonFontSize;
        private float colorFontSize;
        private float fontSize;
        private String fontFamily;

        public DefaultSystemStyle()
        {
            this.buttonFontSize = 10.5f;
            this.colorFontSize = 10.5f;
            this.fontSize = 10.5f;
            // This holds a path to a font file in the application's start folder, not a family
            // name, so callers must treat FontFamily as a file location.
            this.fontFamily = Application.StartupPath + @"\mshei.ttf";

            // A Graphics for window handle zero reads the screen DPI, and the using block disposes
            // it once the sizes are computed.
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                float dpiX = graphics.DpiX;
                // Each size is multiplied by 96 / dpiX: at 96 DPI it stays 10.5, while at 144 DPI
                // it becomes 96 / 144 × 10.5 = 7.0.
                fontSize = 96.0f / dpiX * fontSize;
                buttonFontSize = 96.0f / dpiX * buttonFontSize;
                colorFontSize = 96.0f / dpiX * colorFontSize;
            }
        }

        public float Opacity
        {
            get
            {
                return 1.0f;
            }
        }

        public int ButtonWidth { get { return 80; } }

        public int ButtonHeight { get { return 30; } }

        public int ButtonPadding { get { return 10; } }

        public int ButtonBottom { get { return 10; } }

        /// <summary>
        /// Returns the DPI-adjusted value from the constructor rather than the 10.5 starting value.
        /// </summary>
        public float ButtonFontSize { get { return this.buttonFontSize; } }

        public int IconSize
        {
            get
            {
                return 32;
            }
        }

        /// <summary>
        /// The hint colours are fixed RGB values and do not follow the Windows colour scheme.
        /// </summary>
        public Color HintBackColor { get { return Color.FromArgb(54, 178, 230); } }

        public Color HintForeColor { get { return Color.White; } }

        public FontStyle HintFontStyle { get { return FontStyle.Bold; } }

        public float ColorFontSize { get { return this.colorFontSize; } }

        public float FontSize { get { return this.fontSize; } }

        public string FontFamily { get { return this.fontFamily; } }

        public FlatStyle ButtonFlatStyle {
            get { return FlatStyle.Standard; }
        }

        /// <summary>
        /// The default style keeps the system's standard button colours.
        /// </summary>
        public Color ButtonBackColor
        {
            get { return SystemColors.Control; }
        }

        /// <summary>
        /// The hover and pressed colours use the lighter and darker system control shades, so they
        /// change with the current Windows colour scheme.
        /// </summary>
        public Color ButtonOverColor
        {
            get { return SystemColors.ControlLight; }
        }

        public Color ButtonDownColor
        {
            get { return SystemColors.ControlDark; }
        }

        public Color ButtonForeColor
        {
            get { return Color.Black; }
        }

        public Color BodyBackColor
        {
            get
            {
                return Color.FromArgb(248, 248, 248);
            }
        }

        public Color BodyForeColor
        {
            get
            {
                return Color.Black;
            }
        }

        /// <summary>
        /// The close-button images come from the project's embedded resources and are meant to be
        /// drawn at CloseWidth by CloseHeight, 16 by 16.
        /// </summary>
        public Image CloseNoraml
        {
            get
            {
                return global::Soft.Utils.Properties.Resources.MsgClose_Normal;
            }
        }

        public Image CloseHover
        {
            get
            {
                return global::Soft.Utils.Properties.Resources.MsgClose_Hover;
            }
        }

        public Image ClosePressed
        {
            get
            {
                return global::Soft.Utils.Properties.Resources.MsgClose_Pressed;
            }
        }

        public int CloseWidth
        {
            get
            {
                return 16;
            }
        }

        public int CloseHeight
        {
            get
            {
                return 16;
            }
        }

        public Color ButtonBorderColor
        {
            get
            {
                return Color.FromArgb(0, 188, 82);
            }
        }

        /// <summary>
        /// Each read builds a new IconSize by IconSize (32 by 32) Bitmap from the stock system
        /// icon, so every call returns a separate image owned by the caller.
        /// </summary>
        public Image IconError
        {
            get
            {
                return new Bitmap(SystemIcons.Error.ToBitmap(), IconSize, IconSize);
            }
        }

        public Image IconInformation
        {
            get
            {
                return new Bitmap(SystemIcons.Information.ToBitmap(), IconSize, IconSize);
            }
        }

        public Image IconWarning
        {
            get
            {
                return new Bitmap(SystemIcons.Warning.ToBitmap(), IconSize, IconSize);
            }
        }

        public Image IconQuestion
        {
            get
            {
                return new Bitmap(SystemIcons.Question.ToBitmap(), IconSize, IconSize);
            }
        }
    }
}
