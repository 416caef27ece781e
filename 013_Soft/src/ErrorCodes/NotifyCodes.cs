/*
 * Zero and the consecutive negatives -1 to -8, each named by its magnitude; a check for value < 0
 * sets Value0 apart from all the others.
 */
namespace ErrorCodes
{
    internal static class NotifyCodes
    {
        public const int Value0 = 0;

        public const int ValueMinus1 = -1;

        public const int ValueMinus2 = -2;

        public const int ValueMinus3 = -3;

        public const int ValueMinus4 = -4;

        public const int ValueMinus5 = -5;

        public const int ValueMinus6 = -6;

        public const int ValueMinus7 = -7;

        public const int ValueMinus8 = -8;
    }
}
