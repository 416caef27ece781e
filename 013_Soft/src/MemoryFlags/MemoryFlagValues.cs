/*
 * Int bit values for every bit from 31 down to 16, plus zero, duplicate Alt copies and a few
 * combined masks.
 */
namespace MemoryFlags
{
    internal static class MemoryFlagValues
    {
        public const int Value0 = 0;

        /// <summary>
        /// Bit 31 is the int sign bit, so this is int.MinValue; it reads as 0x80000000 only when
        /// viewed as a uint.
        /// </summary>
        public const int ValueMinus2147483648 = -2147483648;

        public const int Value1073741824 = 1073741824;

        public const int Value536870912 = 536870912;

        public const int Value268435456 = 268435456;

        public const int Value134217728 = 134217728;

        public const int Value67108864 = 67108864;

        public const int Value33554432 = 33554432;

        public const int Value16777216 = 16777216;

        /// <summary>
        /// 12582912 is Value8388608 | Value4194304, that is, bits 23 and 22 together.
        /// </summary>
        public const int Value12582912 = 12582912;

        public const int Value8388608 = 8388608;

        public const int Value4194304 = 4194304;

        public const int Value2097152 = 2097152;

        public const int Value1048576 = 1048576;

        public const int Value524288 = 524288;

        public const int Value262144 = 262144;

        public const int Value131072 = 131072;

        public const int Value65536 = 65536;

        public const int Value131072Alt = 131072;

        public const int Value65536Alt = 65536;

        public const int Value0Alt = 0;

        public const int Value536870912Alt = 536870912;

        public const int Value262144Alt = 262144;

        /// <summary>
        /// 13565952 is 12582912 | 983040, that is, bits 23 and 22 plus bits 19 through 16.
        /// </summary>
        public const int Value13565952 = 13565952;

        public const int Value13565952Alt = 13565952;

        /// <summary>
        /// -2138570752 is ValueMinus2147483648 | Value8388608 | Value524288, that is, bits 31, 23
        /// and 19.
        /// </summary>
        public const int ValueMinus2138570752 = -2138570752;

        public const int Value1073741824Alt = 1073741824;
    }
}
