/*
 * Int bit values from 1 to 1024, plus the mask 255, which is Value1 through Value128 OR-ed
 * together.
 */
namespace ByteMasks
{
    internal static class ByteMaskValues
    {
        public const int Value1 = 1;

        public const int Value2 = 2;

        public const int Value4 = 4;

        public const int Value8 = 8;

        public const int Value16 = 16;

        public const int Value32 = 32;

        public const int Value64 = 64;

        public const int Value128 = 128;

        /// <summary>
        /// x &amp; Value255 keeps only the low byte; for example, 0x1234 &amp; 255 is 0x34.
        /// </summary>
        public const int Value255 = 255;

        public const int Value256 = 256;

        public const int Value512 = 512;

        public const int Value1024 = 1024;
    }
}
