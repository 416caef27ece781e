/*
 * Unsigned single-bit constants from 1 to 1024, each a distinct power of two, so they can be OR-ed
 * into one mask and tested with &.
 */
namespace AccessBits
{
    internal static class AccessBitValues
    {
        public const uint Value1 = 1u;

        public const uint Value2 = 2u;

        public const uint Value4 = 4u;

        public const uint Value8 = 8u;

        public const uint Value16 = 16u;

        public const uint Value32 = 32u;

        public const uint Value64 = 64u;

        public const uint Value128 = 128u;

        public const uint Value256 = 256u;

        public const uint Value512 = 512u;

        public const uint Value1024 = 1024u;

        /// <summary>
        /// Same value as Value32, and Value512Alt matches Value512, so neither pair can be told
        /// apart.
        /// </summary>
        public const uint Value32Alt = 32u;

        public const uint Value512Alt = 512u;
    }
}
