/*
 * Int constants, each named after its own value, laid out mostly in ascending runs such as 123 to
 * 136 and 160 to 169, with gaps between runs; one value appears twice and a few are declared out
 * of order.
 */
namespace KeyCodes
{
    internal static class KeyCodeValues
    {
        /// <summary>
        /// Because these are const, every value is copied into calling code at compile time, so a
        /// changed value reaches callers only when they are rebuilt.
        /// </summary>
        public const int Value0 = 0;

        public const int Value1 = 1;

        public const int Value2 = 2;

        public const int Value3 = 3;

        public const int Value5 = 5;

        public const int Value6 = 6;

        public const int Value7 = 7;

        public const int Value8 = 8;

        public const int Value10 = 10;

        public const int Value11 = 11;

        public const int Value12 = 12;

        public const int Value13 = 13;

        public const int Value14 = 14;

        public const int Value15 = 15;

        public const int Value16 = 16;

        public const int Value18 = 18;

        public const int Value20 = 20;

        public const int Value21 = 21;

        public const int Value24 = 24;

        public const int Value28 = 28;

        public const int Value32 = 32;

        public const int Value33 = 33;

        public const int Value36 = 36;

        public const int Value48 = 48;

        public const int Value70 = 70;

        public const int Value71 = 71;

        /// <summary>
        /// Value123 through Value136 are consecutive, so the test value &gt;= Value123 &amp;&amp;
        /// value &lt;= Value136 covers all fourteen of them.
        /// </summary>
        public const int Value123 = 123;

        public const int Value124 = 124;

        public const int Value125 = 125;

        public const int Value126 = 126;

        public const int Value127 = 127;

        public const int Value128 = 128;

        public const int Value129 = 129;

        public const int Value130 = 130;

        public const int Value131 = 131;

        public const int Value132 = 132;

        public const int Value133 = 133;

        public const int Value134 = 134;

        public const int Value135 = 135;

        public const int Value136 = 136;

        /// <summary>
        /// Value160 through Value169 form another unbroken run of ten.
        /// </summary>
        public const int Value160 = 160;

        public const int Value161 = 161;

        public const int Value162 = 162;

        public const int Value163 = 163;

        public const int Value164 = 164;

        public const int Value165 = 165;

        public const int Value166 = 166;

        public const int Value167 = 167;

        public const int Value168 = 168;

        public const int Value169 = 169;

        /// <summary>
        /// From here on the values exceed 255 and no longer fit in a byte; a byte cast drops the
        /// high bits, so (byte)Value257 is 1.
        /// </summary>
        public const int Value256 = 256;

        public const int Value257 = 257;

        public const int Value258 = 258;

        public const int Value274 = 274;

        public const int Value276 = 276;

        public const int Value277 = 277;

        public const int Value278 = 278;

        public const int Value279 = 279;

        public const int Value287 = 287;

        public const int Value288 = 288;

        public const int Value289 = 289;

        public const int Value290 = 290;

        public const int Value291 = 291;

        public const int Value292 = 292;

        public const int Value293 = 293;

        public const int Value294 = 294;

        public const int Value295 = 295;

        public const int Value296 = 296;

        public const int Value297 = 297;

        /// <summary>
        /// Value512Alt equals Value512, so a switch that uses both as case labels fails to compile
        /// with a duplicate case.
        /// </summary>
        public const int Value512 = 512;

        public const int Value512Alt = 512;

        public const int Value513 = 513;

        public const int Value514 = 514;

        public const int Value515 = 515;

        public const int Value516 = 516;

        public const int Value517 = 517;

        public const int Value518 = 518;

        public const int Value519 = 519;

        public const int Value520 = 520;

        public const int Value521 = 521;

        public const int Value522 = 522;

        /// <summary>
        /// Value523 and Value524 are absent, so the run that starts at Value513 breaks after
        /// Value522.
        /// </summary>
        public const int Value525 = 525;

        public const int Value528 = 528;

        public const int Value529 = 529;

        public const int Value530 = 530;

        public const int Value531 = 531;

        public const int Value532 = 532;

        public const int Value533 = 533;

        public const int Value534 = 534;

        public const int Value546 = 546;

        public const int Value561 = 561;

        public const int Value562 = 562;

        /// <summary>
        /// Value672 to Value675 are declared out of numeric order; a const value does not depend on
        /// where it is declared, so reordering these changes nothing.
        /// </summary>
        public const int Value675 = 675;

        public const int Value673 = 673;

        public const int Value672 = 672;

        public const int Value674 = 674;

        public const int Value770 = 770;

        /// <summary>
        /// Value793 is absent, so 791 to 794 is not a full run.
        /// </summary>
        public const int Value791 = 791;

        public const int Value792 = 792;

        public const int Value794 = 794;
    }
}
