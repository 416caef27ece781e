// Stand-in for the obfuscator's runtime string table (StringTable.Strings), which is not in the repo.
// The obfuscated assemblies (Soft.Core, Soft.Utils) call it for their hidden strings; nothing here is
// decoded or guessed: every lookup returns an empty string.
namespace StringTable
{
    internal static class Strings
    {
        internal static string Get(int index)
        {
            return string.Empty;
        }

        internal static string xYnkN0vvKj(int index)
        {
            return string.Empty;
        }
    }
}
