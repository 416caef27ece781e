/*
 * Names the byte values 0 and 1 as constants that are inlined into callers.
 */
namespace BoolFlags
{
    internal static class BoolValues
    {
        public const byte Value0 = 0;

        public const byte Value1 = 1;
    }
}
