/*
 * Int single-bit values from 1 up to 32768, which is bit 15; OR-ing all nine gives 37303, which
 * stays within 16 bits.
 */
namespace WindowFlags
{
    internal static class WindowFlagValues
    {
        public const int Value1 = 1;

        public const int Value2 = 2;

        public const int Value4 = 4;

        public const int Value16 = 16;

        public const int Value32 = 32;

        public const int Value128 = 128;

        public const int Value256 = 256;

        public const int Value4096 = 4096;

        public const int Value32768 = 32768;
    }
}
