/*
 * Consecutive int constants from 0 through 6, each named after its value and inlined into callers.
 */
namespace SequenceFlags
{
    internal static class SequenceValues
    {
        public const int Value0 = 0;

        public const int Value1 = 1;

        public const int Value2 = 2;

        public const int Value3 = 3;

        public const int Value4 = 4;

        public const int Value5 = 5;

        public const int Value6 = 6;
    }
}
