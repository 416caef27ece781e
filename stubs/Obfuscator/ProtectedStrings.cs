// Stand-in for the obfuscator's runtime string table that ServiceV2 (BraviVel.Client.INet.V2) reads its default Url and
// SOAP operation names from; the table is not in the repo. The hidden strings stay hidden: every lookup answers "".
internal static class ProtectedStrings
{
    internal static void Initialize()
    {
    }

    internal static string Get(int index)
    {
        return string.Empty;
    }
}
