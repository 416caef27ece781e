// Stand-in for the obfuscator's runtime string table that ProtectApp's Service client reads its default Url and SOAP
// operation names from; the table is not in the repo. The hidden strings stay hidden: every lookup answers "".
namespace StringProtection
{
    internal static class Strings
    {
        internal static string Get(int index)
        {
            return string.Empty;
        }
    }
}
