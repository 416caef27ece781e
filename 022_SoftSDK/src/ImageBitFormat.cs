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
        RGB32FORMAT = 4
    }
}
