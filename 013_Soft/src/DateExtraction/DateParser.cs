/*
 * Pulls dates out of a name string and returns them sorted ascending. ExtractDates tries the
 * separators '-', '_', '~' and '.' in turn and keeps the first non-empty result.
 * ExtractBySeparator picks out segments that pass a length and pattern test and hands them, or the
 * whole name as a fallback, to ParseCandidates. ParseCandidates rewrites the text with regex
 * replacements and PadDateParts, splits it on '_', and tries each piece against eight formats
 * through TryParseDate, which also rejects years before 1970. Parse failures are dropped silently,
 * so unparseable input yields an empty list rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DateExtraction
{
    internal class DateParser
    {
        /// <summary>
        /// Results from a later separator are never merged with an earlier one: the first separator
        /// that produces any date decides the whole result, and an empty list comes back when all
        /// four fail.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<DateTime> ExtractDates(string name)
        {
            List<DateTime> dates = ExtractBySeparator(name, '-');
            if (dates.Count == 0)
            {
                dates = ExtractBySeparator(name, '_');
            }
            if (dates.Count == 0)
            {
                dates = ExtractBySeparator(name, '~');
            }
            if (dates.Count == 0)
            {
                dates = ExtractBySeparator(name, '.');
            }

            if (dates.Count > 0)
            {
                // Ascending order puts the earliest date first, so a name holding a 2021 and a
                // 2019 date returns the 2019 one at index 0.
                dates.Sort();
            }

            return dates;
        }

        /// <summary>
        /// Applies six regex rewrites, then splits on '-' and prefixes each part that matches a
        /// pattern and is shorter than two characters. It joins the parts with no separator, so
        /// every '-' vanishes from the result: parts "ab", "c", "de" become "ab" + prefix + "c" +
        /// "de" when "c" matches.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string PadDateParts(string text)
        {
            text = Regex.Replace(text, StringTable.Strings.Get(27854), StringTable.Strings.Get(27860));
            text = Regex.Replace(text, StringTable.Strings.Get(27866), StringTable.Strings.Get(27872));
            text = Regex.Replace(text, StringTable.Strings.Get(27878), StringTable.Strings.Get(27884));
            text = Regex.Replace(text, StringTable.Strings.Get(27890), StringTable.Strings.Get(27896));
            text = Regex.Replace(text, StringTable.Strings.Get(27902), StringTable.Strings.Get(27908));
            text = Regex.Replace(text, StringTable.Strings.Get(27914), StringTable.Strings.Get(27920));

            string[] parts = text.Split('-');
            for (int index = 0; index < parts.Length; index++)
            {
                string part = parts[index];
                bool isMatch = Regex.IsMatch(part, StringTable.Strings.Get(27926));
                if (isMatch && part.Length < 2)
                {
                    parts[index] = StringTable.Strings.Get(27950) + part;
                }
            }

            string joined = parts.Aggregate("", (result, part) => { return result + part; });
            return joined;
        }

        /// <summary>
        /// Segments are tested only when the split yields more than one. A segment qualifies when
        /// it is at least 14 characters long after a regex strip and matches a pattern, and the
        /// unstripped segment is the one parsed. If nothing parses, the whole name is parsed
        /// instead, so this fallback also runs for a separator the name does not contain.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<DateTime> ExtractBySeparator(string name, char separator)
        {
            string[] segments = name.Split(separator);
            List<string> candidates = new List<string>();
            if (segments.Length > 1)
            {
                for (int index = 0; index < segments.Length; index++)
                {
                    string cleaned = Regex.Replace(segments[index], StringTable.Strings.Get(27956), "");
                    if (cleaned.Length >= 14)
                    {
                        bool isMatch = Regex.IsMatch(cleaned, StringTable.Strings.Get(27970));
                        if (isMatch)
                        {
                            candidates.Add(segments[index]);
                        }
                    }
                }
            }

            List<DateTime> dates = new List<DateTime>();
            if (candidates.Count > 0)
            {
                foreach (string candidate in candidates)
                {
                    List<DateTime> parsed = ParseCandidates(candidate);
                    if (parsed.Count > 0)
                    {
                        dates.AddRange(parsed);
                    }
                }
            }

            if (dates.Count == 0)
            {
                List<DateTime> parsedWhole = ParseCandidates(name);
                if (parsedWhole.Count > 0)
                {
                    dates.AddRange(parsedWhole);
                }
            }

            return dates;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<DateTime> ParseCandidates(string text)
        {
            List<DateTime> dates = new List<DateTime>();
            string cleaned = Regex.Replace(text, StringTable.Strings.Get(27994), "");
            cleaned = cleaned.Replace(StringTable.Strings.Get(28000), "");
            cleaned = Regex.Replace(cleaned, StringTable.Strings.Get(28006), "");
            cleaned = PadDateParts(cleaned);
            cleaned = Regex.Replace(cleaned, StringTable.Strings.Get(28012), StringTable.Strings.Get(28026));
            // Each '_'-separated piece is parsed on its own, so one text can add several dates;
            // empty pieces from adjacent or trailing underscores are skipped.
            string[] pieces = cleaned.Split('_');
            foreach (string piece in pieces)
            {
                if (!string.IsNullOrEmpty(piece))
                {
                    try
                    {
                        string value = piece;
                        // Only one character is trimmed, so a 15-character piece becomes 14 but a
                        // 16-character piece stays at 15.
                        if (value.Length > 14)
                        {
                            value = value.Substring(0, value.Length - 1);
                        }

                        // Formats are tried in a fixed order and the first that parses wins, so
                        // reordering them can change the date an ambiguous piece yields.
                        bool parsed = TryParseDate(value, StringTable.Strings.Get(28032), out DateTime date);
                        if (!parsed)
                        {
                            parsed = TryParseDate(value, StringTable.Strings.Get(28064), out date);
                        }

                        if (!parsed)
                        {
                            parsed = TryParseDate(value, StringTable.Strings.Get(28092), out date);
                        }

                        if (!parsed)
                        {
                            parsed = TryParseDate(value, StringTable.Strings.Get(28124), out date);
                        }

                        if (!parsed)
                        {
                            parsed = TryParseDate(value, StringTable.Strings.Get(28152), out date);
                        }

                        if (!parsed)
                        {
                            parsed = TryParseDate(value, StringTable.Strings.Get(28184), out date);
                        }

                        if (!parsed)
                        {
                            parsed = TryParseDate(value, StringTable.Strings.Get(28212), out date);
                        }

                        if (!parsed)
                        {
                            parsed = TryParseDate(value, StringTable.Strings.Get(28244), out date);
                        }

                        if (parsed)
                        {
                            dates.Add(date);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return dates;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsValidYearMonth(int year, int month)
        {
            // A year of 1969 is rejected and 1970 is accepted; months must fall in 1 to 12.
            if (year < 1970 || month <= 0 || month > 12)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The null provider means the current culture is used. NoCurrentDateDefault makes a
        /// time-only format land on 0001-01-01 instead of today, which the 1970 check then rejects.
        /// On an exception the date is reset to its default and false is returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool TryParseDate(string text, string format, out DateTime date)
        {
            bool parsed = false;
            try
            {
                parsed = DateTime.TryParseExact(text, format, null, System.Globalization.DateTimeStyles.NoCurrentDateDefault, out date);
                if (parsed && !IsValidYearMonth(date.Year, date.Month))
                {
                    parsed = false;
                }
            }
            catch
            {
                date = new DateTime();
            }
            return parsed;
        }
    }
}
