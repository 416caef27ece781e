// Stand-in for the obfuscator's runtime string table StringTable2 (not in the repo). Soft.VideoBase calls it for
// its hidden strings (decoder rule markers, log texts, SDK keys, DLL names); nothing is decoded or guessed here:
// every lookup returns an empty string.
namespace StringTable2
{
    internal static class StringTable2
    {
        internal static string Get(int index)
        {
            return string.Empty;
        }

        internal static string GetString(int index)
        {
            return string.Empty;
        }

        internal static string HdUKTelkHL(int index)
        {
            return string.Empty;
        }
    }
}
