using System.Drawing.Imaging;

namespace Soft.SDK
{
    /// <summary>
    /// Starts at one, so a default zero value matches no member.
    /// </summary>
    public enum ImageBitFormat
    {
        RGB8FORMAT = 1,
        RGB16FORMAT = 2,
        RGB24FORMAT = 3,
        RGB32FORMAT = 4,
        // The names Soft.VideoBase's ImageFilters uses for the same formats.
        Gray8 = RGB8FORMAT,
        Gb16 = RGB16FORMAT,
        Bgr24 = RGB24FORMAT,
        Bgra32 = RGB32FORMAT
    }
}
