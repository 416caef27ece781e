// Stand-in for CSJ2K, the JPEG 2000 codec that ImageLoader (Soft.Utils) falls back on when GDI+
// cannot read a file. No package served here decodes JPEG 2000 for .NET Framework, and a decoder
// would outgrow its one caller, so this one decodes nothing: every file is refused, and
// ImageLoader's fallback returns null as for any other unreadable file.
using System;

namespace CSJ2K
{
    internal static class J2kImage
    {
        internal static PortableImage FromFile(string filename, object parameters)
        {
            throw new NotSupportedException("JPEG 2000 decoding is not available: " + filename);
        }
    }

    internal sealed class PortableImage
    {
        internal T As<T>()
        {
            throw new NotSupportedException();
        }
    }
}
