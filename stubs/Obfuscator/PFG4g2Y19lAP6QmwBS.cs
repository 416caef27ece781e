// Stand-in for the obfuscator's runtime string table that the old Service client (BraviVel.Client.INet) reads its default
// Url and SOAP operation names from; the table is not in the repo. The hidden strings stay hidden: every lookup answers "".
namespace PFG4g2Y19lAP6QmwBS
{
    internal static class HvkCscCWENClqYOAn7
    {
        internal static string v1GczuVkYu(int index)
        {
            return string.Empty;
        }
    }
}
