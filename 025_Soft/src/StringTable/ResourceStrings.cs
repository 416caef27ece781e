/*
 * Holds eight strings fetched from StringTable2 by numeric key in the static constructor, which
 * runs before the class's first use. The keys are passed as they stand to StringTable2.GetString.
 */
using System.Runtime.CompilerServices;

namespace StringTable
{
    internal class ResourceStrings
    {
        public static string ResourceText1;

        public static string ResourceText2;

        public static string ResourceText3;

        public static string ResourceText4;

        public static string ResourceText5;

        public static string ResourceText6;

        public static string ResourceText7;

        public static string ResourceText8;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ResourceStrings()
        {
            ResourceText1 = StringTable2.StringTable2.GetString(1882);
            ResourceText2 = StringTable2.StringTable2.GetString(94736);
            ResourceText3 = StringTable2.StringTable2.GetString(155680);
            ResourceText4 = StringTable2.StringTable2.GetString(207714);
            ResourceText5 = StringTable2.StringTable2.GetString(242800);
            ResourceText6 = StringTable2.StringTable2.GetString(304718);
            ResourceText7 = StringTable2.StringTable2.GetString(347206);
            ResourceText8 = StringTable2.StringTable2.GetString(381506);
        }
    }
}
