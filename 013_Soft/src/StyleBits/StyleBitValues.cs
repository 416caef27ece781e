/*
 * Int single-bit values from 1 up to bit 27, with Value2 absent, plus three zero constants and two
 * combined masks.
 */
namespace StyleBits
{
    internal static class StyleBitValues
    {
        public const int Value1 = 1;

        public const int Value4 = 4;

        public const int Value8 = 8;

        public const int Value16 = 16;

        public const int Value32 = 32;

        public const int Value64 = 64;

        public const int Value128 = 128;

        public const int Value256 = 256;

        public const int Value512 = 512;

        public const int Value1024 = 1024;

        public const int Value4096 = 4096;

        /// <summary>
        /// Value0, Value0Alt and Value0Alt2 are all zero, so OR-ing one in changes nothing and (x
        /// &amp; Value0) is never nonzero.
        /// </summary>
        public const int Value0 = 0;

        public const int Value8192 = 8192;

        public const int Value0Alt = 0;

        public const int Value16384 = 16384;

        public const int Value0Alt2 = 0;

        public const int Value65536 = 65536;

        public const int Value131072 = 131072;

        public const int Value262144 = 262144;

        /// <summary>
        /// 768 is Value256 | Value512.
        /// </summary>
        public const int Value768 = 768;

        /// <summary>
        /// 392 is Value256 | Value128 | Value8, so (x &amp; Value392) != 0 is true when any of
        /// those three bits is set.
        /// </summary>
        public const int Value392 = 392;

        public const int Value524288 = 524288;

        public const int Value1048576 = 1048576;

        public const int Value4194304 = 4194304;

        public const int Value33554432 = 33554432;

        public const int Value134217728 = 134217728;
    }
}
