/*
 * Small values 1 to 4, and the bit 65536 both alone and OR-ed with each of them.
 */
namespace ControlNotifications
{
    internal static class CommonFlags
    {
        public const int Value1 = 1;

        public const int Value2 = 2;

        public const int Value3 = 3;

        public const int Value4 = 4;

        public const int Value65536 = 65536;

        /// <summary>
        /// 65537 is 65536 | 1; shifting it right by 16 gives 1, and &amp; 0xFFFF gives 1.
        /// </summary>
        public const int Value65537 = 65537;

        public const int Value65538 = 65538;

        public const int Value65539 = 65539;

        public const int Value65540 = 65540;
    }
}
