using System.Collections.Generic;
using System.Text;
using ICU4N.Text;

namespace Soft.Utils
{
    /// <summary>
    /// Chinese characters to pinyin without tone marks, one syllable per character, through ICU's
    /// Han-Latin transliteration. Other characters are kept as they are; a run of them is one piece.
    /// The pieces are joined with the separator (none when it is null).
    /// </summary>
    internal static class PinYinConverter
    {
        private static readonly object syncRoot = new object();
        private static Transliterator transliterator;

        public static string Convert(string chs, string separator, bool initialCap)
        {
            List<string> pieces = new List<string>();
            StringBuilder others = new StringBuilder();
            foreach (char c in chs)
            {
                if (c < '\u4e00' || c > '\u9fa5')
                {
                    others.Append(c);
                    continue;
                }
                if (others.Length > 0)
                {
                    pieces.Add(others.ToString());
                    others.Clear();
                }
                string syllable = Spell(c);
                if (initialCap && syllable.Length > 0)
                    syllable = char.ToUpperInvariant(syllable[0]) + syllable.Substring(1);
                pieces.Add(syllable);
            }
            if (others.Length > 0)
                pieces.Add(others.ToString());
            return string.Join(separator ?? "", pieces);
        }

        public static string ToPinyin(string chs, string separator)
        {
            return Convert(chs, separator, false);
        }

        private static string Spell(char c)
        {
            lock (syncRoot)
            {
                if (transliterator == null)
                    transliterator = Transliterator.GetInstance("Han-Latin; Latin-ASCII");
                return transliterator.Transliterate(c.ToString()).Trim();
            }
        }
    }
}
