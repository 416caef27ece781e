/*
 * Zero plus six single-bit values; OR-ing Value0 in adds nothing, and (x & Value0) is always zero.
 */
namespace PointerFlags
{
    internal static class StyleFlags
    {
        public const int Value0 = 0;

        public const int Value2 = 2;

        public const int Value4 = 4;

        public const int Value16 = 16;

        public const int Value32 = 32;

        public const int Value64 = 64;

        public const int Value128 = 128;
    }
}
