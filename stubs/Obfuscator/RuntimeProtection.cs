// Stand-in for the obfuscator's runtime loader that ProtectApp's Service client starts before it reads its hidden strings;
// the loader is not in the repo. It does nothing.
namespace RuntimeProtection
{
    internal static class Loader
    {
        internal static void Initialize()
        {
        }
    }
}
