/*
 * Each name shows only the magnitude: Value4 holds -4, Value16 holds -16 and Value20 holds -20.
 */
namespace ConsoleCodes
{
    internal static class HandleConstants
    {
        public const int Value4 = -4;
        public const int Value16 = -16;
        public const int Value20 = -20;
    }
}
