/*
 * Consecutive ints from 0 to 3; because 3 equals 1 | 2, they are not independent bits.
 */
namespace OptionValues
{
    internal static class ModeValues
    {
        public const int Value0 = 0;

        public const int Value1 = 1;

        public const int Value2 = 2;

        public const int Value3 = 3;
    }
}
