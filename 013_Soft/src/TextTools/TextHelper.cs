/*
 * Formats and shortens strings for display and scores how alike two strings are. FormatSeconds and
 * Truncate take their format and suffix strings from StringTable. TruncateToWidth measures with
 * TextRenderer and trims one character at a time until the text fits. GetSimilarity builds a full
 * edit-distance table and uses Min3 for each cell.
 */
namespace TextTools {
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    internal class TextHelper {
        /// <summary>
        /// Converts the seconds to a TimeSpan and formats it with a custom format string taken from
        /// StringTable.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatSeconds(int seconds) {
            string text = System.TimeSpan.FromSeconds(((double) (seconds))).ToString(StringTable.Strings.xYnkN0vvKj(34740));
            return text;
        }
        
        /// <summary>
        /// Text no longer than maxLength is returned unchanged; otherwise the first maxLength
        /// characters get a StringTable suffix, so the result is longer than maxLength by that
        /// suffix.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string Truncate(string text, int maxLength) {
            if ((text.Length <= maxLength))
            {
                return text;
            }
            string result = (text.Substring(0, maxLength) 
                        + StringTable.Strings.xYnkN0vvKj(34746));
            return result;
        }
        
        /// <summary>
        /// Text of three characters or fewer is returned unchanged without measuring, as is text
        /// whose measured width already fits.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string TruncateToWidth(string text, int maxWidth, System.Drawing.Font font) {
            if ((text.Length <= 3))
            {
                return text;
            }
            if ((System.Windows.Forms.TextRenderer.MeasureText(text, font).Width > maxWidth))
            {
                int length = text.Length;
                string candidate = text;
                System.Drawing.Size size;
                // Each pass drops one more character and re-appends the suffix; the loop stops
                // when the candidate fits or when only one character plus suffix remains, which
                // may still be wider than maxWidth.
                do
                {
                    if ((length <= 1))
                    {
                        break;
                    }
                    candidate = (text.Substring(0, (length = (length - 1))) 
                                + StringTable.Strings.xYnkN0vvKj(34756));
                    size = System.Windows.Forms.TextRenderer.MeasureText(candidate, font);
                }
                while ((size.Width > maxWidth));
                return candidate;
            }
            return text;
        }
        
        /// <summary>
        /// Scores two strings from 0 to 1 as one minus the Levenshtein distance divided by the
        /// longer length; for example "kitten" and "sitting" are at distance 3, giving 1 - 3/7,
        /// about 0.571.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static float GetSimilarity(string first, string second) {
            int firstLength = first.Length;
            int secondLength = second.Length;
            // The table is (first length + 1) by (second length + 1), with its first row and
            // column set to the cost of deleting or inserting every character.
            int[,] distances = new int[(firstLength + 1), (secondLength + 1)];
            for (int i = 0; (i <= firstLength); i++)
            {
                distances[i, 0] = i;
            }
            for (int j = 0; (j <= secondLength); j++)
            {
                distances[0, j] = j;
            }
            int cost = 0;
            for (int i = 1; (i <= firstLength); i++)
            {
                for (int j = 1; (j <= secondLength); j++)
                {
                    if ((first[(i - 1)] == second[(j - 1)]))
                    {
                        cost = 0;
                    }
                    else
                    {
                        cost = 1;
                    }
                    distances[i, j] = Min3(((distances[(i - 1), (j - 1)] + cost) 
                                    + 0), ((distances[i, (j - 1)] + 1) 
                                    + 0), ((distances[(i - 1), j] + 1) 
                                    + 0));
                }
            }
            // When both strings are empty this is 0/0 in float, which gives NaN rather than an
            // exception, and the next check replaces it with 1.
            float similarity = (1 - ((float) (distances[firstLength, secondLength])) 
                        / ((float) (System.Math.Max(firstLength, secondLength))));
            if (((firstLength == 0) && (secondLength == 0)))
            {
                similarity = 1;
            }
            return similarity;
        }
        
        /// <summary>
        /// Returns the smallest of the three candidate edit costs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int Min3(int first, int second, int third) {
            int smaller = ((first < second) 
                        ? first : second);
            int result = ((smaller < third) 
                        ? smaller : third);
            return result;
        }
    }
}
