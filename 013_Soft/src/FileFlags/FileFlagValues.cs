/*
 * Int single-bit values that skip 4 and 8; OR-ing all seven gives 499, so any combination stays
 * below 512.
 */
namespace FileFlags
{
    internal static class FileFlagValues
    {
        public const int Value1 = 1;

        public const int Value2 = 2;

        public const int Value16 = 16;

        public const int Value32 = 32;

        public const int Value64 = 64;

        public const int Value128 = 128;

        public const int Value256 = 256;
    }
}
