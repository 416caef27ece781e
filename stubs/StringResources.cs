// Stand-in for the obfuscator's second runtime string table (StringResources.StringLookup), which is not in the repo.
// Soft.Controls.UC's IpInputTextbox calls it for its hidden strings; nothing is decoded or guessed: every lookup is empty.
namespace StringResources
{
    internal static class StringLookup
    {
        internal static string xYnkN0vvKj(int index)
        {
            return string.Empty;
        }
    }
}
