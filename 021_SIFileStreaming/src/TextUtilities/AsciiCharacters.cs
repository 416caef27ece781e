/*
 * Provides ASCII helpers for parsing text at the byte and char level. It offers named byte
 * constants, range checks and case conversions on raw bytes, and routines that reduce a string to
 * its hex digits plus at most one marker character. Every extraction method ends in
 * ExtractNumberSpanWithSign, which does the scanning; the other extraction methods only add a
 * whitespace check or supply the full string range. A shared ASCIIEncoding instance is created
 * once by the static constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace TextUtilities
{
    internal sealed class AsciiCharacters
    {
        public static readonly Encoding AsciiEncoding;

        /// <summary>
        /// Each constant holds the ASCII code of the character it names, so callers can compare raw
        /// byte buffers without decoding them first.
        /// </summary>
        public const byte Space = 32;

        public const byte LineFeed = 10;

        public const byte CarriageReturn = 13;

        public const byte Equals = 61;

        public const byte Minus = 45;

        public const byte Comma = 44;

        public const byte Period = 46;

        public const byte Slash = 47;

        public const byte Colon = 58;

        public const byte Semicolon = 59;

        public const byte At = 64;

        public const byte LetterR = 82;

        public const byte Backslash = 92;

        public const byte DoubleQuote = 34;

        public const byte SingleQuote = 39;

        public const byte Asterisk = 42;

        public const byte Dollar = 36;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsHexDigit(char value)
        {
            return IsHexDigitRef(ref value);
        }

        [CLSCompliant(false)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsHexDigitRef(ref char value)
        {
            // Uppercase letters and digits are matched by explicit cases, and lowercase 'a' to 'f'
            // by the range test in default; any other char returns false.
            switch (value)
            {
            default:
                return value >= 'a' && value <= 'f';
            case 'A':
            case 'B':
            case 'C':
            case 'D':
            case 'E':
            case 'F':
            case '0':
            case '1':
            case '2':
            case '3':
            case '4':
            case '5':
            case '6':
            case '7':
            case '8':
            case '9':
                return true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ExtractNumber(string value, char separator = '.')
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new InvalidOperationException(SdpStrings.SdpFormatStrings.GetString(0));
            }
            // The separator is passed as the marker character, so only its first occurrence is
            // kept and later ones are dropped: "1.2.3" gives "1.23".
            return ExtractNumberSpan(value, 0, value.Length, separator);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ExtractNumberSpan(string value, int start, int end, char separator = '.')
        {
            // The whitespace check runs in the callee; this wrapper only converts the separator to
            // a nullable marker.
            return ExtractNumberSpanWithSign(value, start, end, separator);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ExtractNumberWithSign(string value, char? sign = null)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new InvalidOperationException(SdpStrings.SdpFormatStrings.GetString(106));
            }
            return ExtractNumberSpanWithSign(value, 0, value.Length, sign);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ExtractNumberSpanWithSign(string value, int start, int end, char? sign = null)
        {
            // Only the whole string is checked, not the start to end span; an empty span such as
            // start == end returns "".
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new InvalidOperationException(SdpStrings.SdpFormatStrings.GetString(212));
            }
            // The whole string length is an upper bound on the output, so the builder never has to
            // grow even when the span is shorter.
            StringBuilder stringBuilder = new StringBuilder(value.Length);
            // With no marker given, the flag starts true, but the marker branch below is never
            // entered because it also requires sign.HasValue.
            bool signSeen = !sign.HasValue;
            while (start < end)
            {
                char current = value[start];
                // Only the first marker is appended and later ones are skipped: with sign '-',
                // "-12-ab" becomes "-12ab".
                if (sign.HasValue && current == sign)
                {
                    if (signSeen)
                    {
                        start++;
                        continue;
                    }
                    signSeen = true;
                    stringBuilder.Append(current);
                }
                else if (IsHexDigitRef(ref current))
                {
                    stringBuilder.Append(current);
                }
                start++;
            }
            return stringBuilder.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte ToLowerAscii(byte value)
        {
            // 65 to 90 is the 'A' to 'Z' range, and adding 32 maps each letter to its lowercase
            // code, so 'A' (65) becomes 97; all other bytes pass through unchanged.
            if (value >= 65 && value <= 90)
            {
                return (byte)(value + 32);
            }
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte ToUpperAscii(byte value)
        {
            // 97 to 122 is the 'a' to 'z' range, and subtracting 32 gives the uppercase code, so
            // 'z' (122) becomes 90.
            if (value >= 97 && value <= 122)
            {
                return (byte)(value - 32);
            }
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsLowerAscii(byte value)
        {
            if (value >= 97 && value <= 122)
            {
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsUpperAscii(byte value)
        {
            if (value >= 65 && value <= 90)
            {
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsLetterAscii(byte value)
        {
            // A byte is treated as a letter only if it is ASCII a to z or A to Z; bytes 128 and
            // above are never letters.
            if (!IsLowerAscii(value))
            {
                return IsUpperAscii(value);
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsEndOfFileAscii(byte value)
        {
            // Returns true only for the byte value 26.
            if (value == 26)
            {
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsDigitAscii(byte value)
        {
            // 48 to 57 is the '0' to '9' range; hex letters are not counted here.
            if (value >= 48 && value <= 57)
            {
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsWhitespaceAscii(byte value)
        {
            // Tab (9), line feed through carriage return (10 to 13) and space (32) count as
            // whitespace; every other byte returns false.
            switch (value)
            {
            default:
                if (value == 32)
                {
                    return true;
                }
                break;
            case 10:
            case 11:
            case 12:
            case 13:
                return true;
            case 9:
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static AsciiCharacters()
        {
            // Runs once before the class is first used, so AsciiEncoding is assigned by then.
            AsciiEncoding = new ASCIIEncoding();
        }
    }
}
