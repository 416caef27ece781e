// Stand-in for the obfuscator's runtime initializer that the old Service client (BraviVel.Client.INet) calls before it
// reads its hidden strings; the initializer is not in the repo. It does nothing.
namespace bN0mVPkmEiLJMb2q9k
{
    internal static class jrLnvMf8bm1tkM6fy9
    {
        internal static void Ys2Z1SHzMCltn()
        {
        }
    }
}
