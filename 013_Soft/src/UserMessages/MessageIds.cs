/*
 * Int constants from 1025 to 1052, each 1024 plus a small offset, above a private base of 1024;
 * for example, Value1052 is 1024 + 28.
 */
namespace UserMessages
{
    internal static class MessageIds
    {
        /// <summary>
        /// Being private, only code inside this class can name this base; the public values are
        /// literals rather than expressions built from it.
        /// </summary>
        private const int Value1024 = 1024;

        public const int Value1025 = 1025;

        public const int Value1026 = 1026;

        public const int Value1027 = 1027;

        public const int Value1028 = 1028;

        public const int Value1029 = 1029;

        public const int Value1030 = 1030;

        public const int Value1031 = 1031;

        public const int Value1032 = 1032;

        public const int Value1033 = 1033;

        public const int Value1034 = 1034;

        public const int Value1035 = 1035;

        public const int Value1036 = 1036;

        /// <summary>
        /// Value1037 is absent, so the run jumps from Value1036 to Value1038.
        /// </summary>
        public const int Value1038 = 1038;

        public const int Value1039 = 1039;

        public const int Value1040 = 1040;

        public const int Value1041 = 1041;

        public const int Value1042 = 1042;

        public const int Value1043 = 1043;

        public const int Value1044 = 1044;

        public const int Value1045 = 1045;

        public const int Value1046 = 1046;

        public const int Value1047 = 1047;

        public const int Value1048 = 1048;

        public const int Value1049 = 1049;

        public const int Value1050 = 1050;

        public const int Value1051 = 1051;

        public const int Value1052 = 1052;
    }
}
