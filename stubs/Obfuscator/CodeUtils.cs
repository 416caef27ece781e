// Stand-in for the obfuscator's runtime string decoder CodeUtils (not in the repo). Soft.VideoBase passes it the
// encoded rule markers; nothing is decoded or guessed here: it returns an empty string.
internal static class CodeUtils
{
    internal static string StringNew(string encoded)
    {
        return string.Empty;
    }
}
