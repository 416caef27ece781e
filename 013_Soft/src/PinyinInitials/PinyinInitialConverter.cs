/*
 * Turns a string into uppercase letters, one per input char. ASCII letters are uppercased. A char
 * whose two-byte GB2312 code lies between firstCode and lastCode gets a letter by finding which of
 * 26 boundary-code intervals holds that code. Any other char is returned unchanged. The boundary
 * codes are filled once, on the first ToPinyinInitials call, by encoding each boundary char
 * through GetCharCode, and every GetInitial lookup then shares them. ContainsHanCharacter does not
 * use this table.
 */
using System;
using System.Text;

namespace PinyinInitials
{
    /// <summary>
    /// Maps Chinese characters to the uppercase Latin initial of their pinyin by comparing
    /// multi-byte code values against boundary characters in the GB2312 code page.
    /// </summary>
    internal class PinyinInitialConverter
    {
        private static bool initialized;

        private static int firstCode;

        private static int lastCode;

        private static char[] boundaryChars;

        /// <summary>
        /// Indexes 0–25 hold the codes of boundaryChars and index 26 holds lastCode. Entries i and
        /// i+1 bound the half-open range [boundaryCodes[i], boundaryCodes[i+1]) that maps to
        /// initialLetters[i].
        /// </summary>
        private static int[] boundaryCodes;

        private static char[] initialLetters;

        private static void EnsureInitialized()
        {
            if (!PinyinInitialConverter.initialized)
            {
                for (int i = 0; i < 26; i++)
                {
                    PinyinInitialConverter.boundaryCodes[i] = PinyinInitialConverter.GetCharCode(PinyinInitialConverter.boundaryChars[i]);
                }
                // This sentinel upper bound lets the search read boundaryCodes[i + 1] at i = 25
                // without leaving the array.
                PinyinInitialConverter.boundaryCodes[26] = PinyinInitialConverter.lastCode;
                PinyinInitialConverter.initialized = true;
            }
        }

        public static string ToPinyinInitials(string value)
        {
            PinyinInitialConverter.EnsureInitialized();
            string text = "";
            // A null value throws here, outside the try, so the exception reaches the caller
            // instead of yielding an empty string.
            int num = value.Length;
            try
            {
                for (int i = 0; i < num; i++)
                {
                    text += PinyinInitialConverter.GetInitial(value[i]);
                }
            }
            catch (Exception)
            {
                // Letters built before the failure are discarded, so the result is either complete
                // or empty.
                text = "";
            }
            return text;
        }

        private static char GetInitial(char chr)
        {
            if (chr >= 'a' && chr <= 'z')
            {
                // Shifts by the distance between the lowercase and uppercase ASCII ranges: 'c'
                // (99) gives 99 - 97 + 65 = 67, which is 'C'.
                return (char)((int)chr - 97 + 65);
            }
            char result;
            if (chr >= 'A' && chr <= 'Z')
            {
                result = chr;
            }
            else
            {
                int num = PinyinInitialConverter.GetCharCode(chr);
                // Digits, punctuation and other single-byte chars get code 0 from GetCharCode and
                // fall below firstCode, so they pass through unchanged.
                if (num < PinyinInitialConverter.firstCode || num > PinyinInitialConverter.lastCode)
                {
                    result = chr;
                }
                else
                {
                    int num2 = 0;
                    // A linear search for the half-open interval that holds num. Repeated boundary
                    // chars give equal adjacent codes and so an empty interval, which the search
                    // passes over. Entries 7 and 8 share a code, so a code in that range stops at
                    // index 8, whose letter is also 'h'.
                    while (num2 < 26 && (num < PinyinInitialConverter.boundaryCodes[num2] || num >= PinyinInitialConverter.boundaryCodes[num2 + 1]))
                    {
                        num2++;
                    }
                    // The last interval's half-open upper bound excludes lastCode, so the search
                    // runs out at 26. This maps that code to index 25 instead of reading past the
                    // end of initialLetters.
                    if (num == PinyinInitialConverter.lastCode)
                    {
                        num2 = 25;
                    }
                    // Letters are stored in lowercase, so they are uppercased here to match the
                    // ASCII branches.
                    result = char.ToUpperInvariant(PinyinInitialConverter.initialLetters[num2]);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the first two bytes of the character in GB2312 (code page 936), whose codes the
        /// boundary table holds, as a big-endian value, or 0 if it encodes to fewer than two bytes
        /// or the encoding throws.
        /// </summary>
        private static int GetCharCode(char chr)
        {
            string text = "";
            text += chr;
            int result;
            try
            {
                byte[] bytes = Encoding.GetEncoding(936).GetBytes(text);
                if (bytes.Length < 2)
                {
                    result = 0;
                    return result;
                }
                // Combines the two bytes big-endian: bytes 0xC1 and 0xA2 give 0xC1A2 = 49570.
                result = ((int)bytes[0] << 8 & 65280) + ((int)bytes[1] & 255);
                return result;
            }
            catch (Exception)
            {
            }
            result = 0;
            return result;
        }

        public static bool ContainsHanCharacter(string text)
        {
            int num = 19968;
            int num2 = 40959;
            char[] array = text.ToCharArray();
            bool result;
            foreach (char c in array)
            {
                // Each UTF-16 char is tested on its own, so a character stored as a surrogate pair
                // is never matched. Empty text returns false and null text throws.
                int num3 = Convert.ToInt32(c);
                // Checks the CJK Unified Ideographs block, U+4E00 to U+9FFF.
                if (num3 >= num && num3 <= num2)
                {
                    result = true;
                    return result;
                }
            }
            result = false;
            return result;
        }


        static PinyinInitialConverter()
        {
            initialized = false;
            firstCode = 45217;
            lastCode = 63486;
            boundaryChars = new char[] { '啊', '芭', '擦', '搭', '蛾', '发', '噶', '哈', '哈', '击', '喀', '垃', '妈', '拿', '哦', '啪', '期', '然', '撒', '塌', '塌', '塌', '挖', '昔', '压', '匝' };
            boundaryCodes = new int[27];
            initialLetters = new char[] { 'a', 'b', 'c', 'd', 'e', 'f', 'g', 'h', 'h', 'j', 'k', 'l', 'm', 'n', 'o', 'p', 'q', 'r', 's', 't', 't', 't', 'w', 'x', 'y', 'z' };
        }
    }
}
