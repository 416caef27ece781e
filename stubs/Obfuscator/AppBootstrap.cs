// Stand-in for the obfuscator's runtime initializer that ScreenCaptureLib's ScreenCaptureFrm calls before it reads its
// hidden strings; the initializer is not in the repo. It does nothing.
namespace AppBootstrap
{
    internal static class Bootstrap
    {
        internal static void Initialize()
        {
        }
    }
}
