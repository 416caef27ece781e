/*
 * Two distinct bits, 1 and 2; OR-ed together they give 3.
 */
namespace FlagPairs
{
    internal static class PairFlags
    {
        public const int Value1 = 1;

        public const int Value2 = 2;
    }
}
