/*
 * Supplies display text as static read-only strings, each decoded from a UTF-8 byte array. The
 * fields are initialized inline, so all of them are decoded together, no later than the first read
 * of any one, and later reads return the same string instances. Encoding.UTF8 does not throw on
 * malformed bytes; it puts the replacement character in their place. The class has default
 * internal accessibility, so only code in this assembly can read these strings.
 */
using System.Text;

namespace TalvaFen
{
    class LanguageString
    {
        /// <summary>
        /// Readonly fixes the reference after type initialization, and strings are immutable, so no
        /// caller can alter these texts at run time.
        /// </summary>
        public readonly static string IfChangeSaveTo = Encoding.UTF8.GetString(new byte[] { 230, 152, 175, 229, 144, 166, 229, 186, 148, 232, 175, 165, 229, 156, 168, 232, 141, 137, 231, 168, 191, 229, 190, 140, 228, 191, 157, 229, 173, 152, 231, 154, 132, 230, 150, 135, 228, 187, 182, 228, 184, 189, 231, 154, 132, 229, 155, 190, 231, 137, 135, 230, 136, 144, 228, 186, 134, 66 });
        public readonly static string NullAnyProcessNotSave = Encoding.UTF8.GetString(new byte[] { 228, 189, 160, 230, 178, 161, 230, 156, 137, 229, 175, 185, 229, 155, 190, 231, 137, 135, 232, 191, 155, 232, 161, 140, 228, 187, 187, 228, 189, 149, 231, 188, 150, 232, 190, 145, 239, 188, 140, 230, 180, 187, 229, 138, 168, 230, 150, 135, 228, 187, 182, 230, 156, 170, 229, 143, 145, 231, 148, 159, 229, 143, 152, 229, 140, 150 });
        /// <summary>
        /// Fifteen bytes, each group led by a byte from 224 to 239, form five three-byte UTF-8
        /// sequences, so this text is five characters long.
        /// </summary>
        public readonly static string SaveSuccessHint = Encoding.UTF8.GetString(new byte[] { 232, 183, 175, 229, 190, 132, 228, 191, 157, 229, 173, 152, 228, 184, 186 });
        public readonly static string BrushTip = Encoding.UTF8.GetString(new byte[] { 231, 148, 187, 231, 134, 168, 239, 188, 140, 230, 145, 135, 229, 144, 145, 228, 187, 187, 230, 132, 143, 230, 136, 170, 231, 154, 132, 232, 144, 140, 231, 131, 173, 229, 140, 186, 229, 159, 159, 227, 128, 130, 229, 143, 179, 233, 148, 174, 229, 141, 179, 229, 176, 133, 233, 187, 145, 232, 137, 178, 230, 147, 166, 230, 148, 185, 230, 136, 144, 231, 153, 189, 232, 137, 178 });
        /// <summary>
        /// This array and the ones for ArrowLineTip and RectangleTip are nine bytes each, three
        /// three-byte sequences, so each decodes to three characters.
        /// </summary>
        public readonly static string StraightLineTip = Encoding.UTF8.GetString(new byte[] { 231, 148, 187, 231, 155, 180, 231, 186, 191 });
        public readonly static string ArrowLineTip = Encoding.UTF8.GetString(new byte[] { 231, 148, 187, 231, 174, 173, 229, 164, 180 });
        public readonly static string EllipseTip = Encoding.UTF8.GetString(new byte[] { 231, 148, 187, 230, 112, 147, 229, 157, 144, 231, 138, 182, 229, 140, 186, 229, 159, 159 });
        /// <summary>
        /// Each field has its own separate byte array, so editing the text of one entry leaves
        /// every paired or related entry unchanged.
        /// </summary>
        public readonly static string HollowHeartEllipseTip = Encoding.UTF8.GetString(new byte[] { 230, 178, 161, 232, 137, 178 });
        public readonly static string FullCoreEllipseTip = Encoding.UTF8.GetString(new byte[] { 229, 173, 152, 233, 146, 181, 232, 137, 178, 229, 161, 171, 229, 133, 133 });
        public readonly static string RectangleTip = Encoding.UTF8.GetString(new byte[] { 231, 148, 187, 231, 159, 169, 229, 189, 162 });
        public readonly static string HollowHeartRectangleTip = Encoding.UTF8.GetString(new byte[] { 231, 153, 189, 232, 137, 178 });
        public readonly static string FullCoreRectangleTip = Encoding.UTF8.GetString(new byte[] { 233, 187, 145, 232, 137, 178, 229, 161, 171, 229, 133, 133 });
        public readonly static string LineWidthTip = Encoding.UTF8.GetString(new byte[] { 231, 148, 187, 231, 172, 148, 231, 172, 148, 229, 174, 189, 229, 186, 166 });
        /// <summary>
        /// These three arrays share every byte except the last, and that last byte is below 128, so
        /// it decodes as a single character. The three texts therefore differ only in their final
        /// character.
        /// </summary>
        public readonly static string OneLineWidthTip = Encoding.UTF8.GetString(new byte[] { 231, 186, 191, 229, 174, 189, 229, 186, 166, 228, 184, 186, 49 });
        public readonly static string TwoLineWidthTip = Encoding.UTF8.GetString(new byte[] { 231, 186, 191, 229, 174, 189, 229, 186, 166, 228, 184, 186, 51 });
        public readonly static string ThreeLineWidthTip = Encoding.UTF8.GetString(new byte[] { 231, 186, 191, 229, 174, 189, 229, 186, 166, 228, 184, 186, 53 });
        public readonly static string TextTip = Encoding.UTF8.GetString(new byte[] { 229, 143, 150, 232, 137, 178, 239, 188, 140, 230, 150, 135, 229, 173, 151, 229, 164, 167, 229, 176, 143, 230, 148, 185, 231, 133, 167, 229, 164, 167 });
        public readonly static string MosaicTip = Encoding.UTF8.GetString(new byte[] { 233, 149, 156, 229, 131, 143, 229, 140, 186, 229, 159, 159 });
        public readonly static string FontColorTip = Encoding.UTF8.GetString(new byte[] { 230, 150, 135, 229, 173, 151, 233, 162, 156, 232, 137, 178 });
        /// <summary>
        /// This array and the one below are six bytes each, led by bytes from 224 to 239, so each
        /// decodes to two characters.
        /// </summary>
        public readonly static string RevokeTip = Encoding.UTF8.GetString(new byte[] { 230, 146, 164, 233, 148, 128 });
        public readonly static string RestoreTip = Encoding.UTF8.GetString(new byte[] { 230, 129, 162, 229, 164, 141 });
    }
}
