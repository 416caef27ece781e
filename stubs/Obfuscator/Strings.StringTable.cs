// Stand-in for the obfuscator's runtime string table (namespace Strings), which is not in the repo. The hidden strings stay
// hidden: every lookup answers an empty string. Compiled into each assembly whose code calls it (it is internal there).
namespace Strings
{
    internal static class StringTable
    {
        internal static string W7wsSjZ3Zq(int index)
        {
            return string.Empty;
        }

        internal static string I39sVA895b(int index)
        {
            return string.Empty;
        }
    }
}
