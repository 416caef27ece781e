// Stand-in for the obfuscator's runtime string table EnvironmentDec (not in the repo), which the main program's
// case-library upload screen (UploadLibViewModel) reads its service address, query texts and messages from. Nothing
// is decoded or guessed here: every hidden string reads as an empty string.
internal static class EnvironmentDec
{
    internal static string GetString(int index)
    {
        return string.Empty;
    }
}
