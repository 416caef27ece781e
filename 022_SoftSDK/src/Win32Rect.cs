using System.Runtime.InteropServices;

namespace Soft.SDK
{
    /// <summary>
    /// A Win32 RECT passed by value to the capture-card preview (left, top, right, bottom).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Win32Rect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
