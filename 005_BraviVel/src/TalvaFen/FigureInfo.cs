/*
 * Carries the settings for drawing one figure: which ImageType to draw, the text font, line width,
 * text width and two colours. Each starts from a fixed default and has a plain get/set property.
 */
using System.Drawing;
using System.Text;

namespace TalvaFen
{
    /// <summary>
    /// 图形操作信息
    /// </summary>
    public class FigureInfo
    {
        private ImageType _imageType = ImageType.Ellipse;
        public ImageType ImageType
        {
            get { return _imageType; }
            set { _imageType = value; }
        }
        /// <summary>
        /// The font family name is decoded from UTF-8 bytes as each instance is built, so every
        /// FigureInfo creates its own Font, at size 20.
        /// </summary>
        private Font _font = new Font(Encoding.UTF8.GetString(new byte[] { 229, 190, 174, 232, 189, 175, 233, 155, 133, 233, 187, 145, 228, 189, 147 }), 20);
        public Font Font
        {
            get { return _font; }
            set { _font = value; }
        }
        private int _lineWidth = 3;
        public int LineWidth
        {
            get { return _lineWidth; }
            set { _lineWidth = value; }
        }
        /// <summary>
        /// Fully opaque: alpha 255, red 255, green and blue 39 each.
        /// </summary>
        private Color _tempColor = Color.FromArgb(255, 255, 39, 39);
        public Color TempColor
        {
            get { return _tempColor; }
            set { _tempColor = value; }
        }

        private Color _fontColor = Color.Red;
        public Color FontColor
        {
            get { return _fontColor; }
            set { _fontColor = value; }
        }
        private int _fontWidth = 1;
        public int FontWidth
        {
            get { return _fontWidth; }
            set { _fontWidth = value; }
        }
    }

}
