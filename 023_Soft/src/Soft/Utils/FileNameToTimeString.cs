/*
 * Extracts date-time values embedded in a file name. The public entry tries the separators '-',
 * '_', '~' and '.' in that order and keeps the first attempt that returns anything. Each attempt
 * splits the name, keeps pieces holding at least 14 digits, and hands those pieces to GetDateTime,
 * or the whole name when the pieces yield nothing. GetDateTime normalizes the text, pads
 * single-digit fields written with Chinese date-unit characters, and tries a fixed list of exact
 * formats on every digit run. Each parse must also pass a check that the year is 1970 or later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Soft.Utils
{
    class FileNameToTimeString
    {
        /// <summary>
        /// Returns the parsed values in ascending order, or an empty list when no attempt yields
        /// anything. A later separator is tried only when the earlier attempt, including its
        /// whole-name fallback, found nothing.
        /// </summary>
        public List<DateTime> GetDateTimeEntry(string fileName)
        {
            var result= GetDateTimeEntry(fileName, '-');
            if (result.Count==0)
                result = GetDateTimeEntry(fileName,'_');
            if (result.Count==0)
                result = GetDateTimeEntry(fileName, '~');
            if (result.Count==0)
                result = GetDateTimeEntry(fileName, '.');
            if (result.Count>0)
                result.Sort();
            return result;
        }
        #region private function

        /// <summary>
        /// Turns each Chinese year, month, day, hour, minute and second character into '-' and
        /// left-pads every single-digit field from 1 to 9 with '0'. A name written with those units
        /// thus becomes one fixed-width digit run; a lone "0" field is not padded.
        /// </summary>
        private string DateStringProcess(string file)
        {
            file = Regex.Replace(file, "年", "-");
            file = Regex.Replace(file, "月", "-");
            file = Regex.Replace(file, "日", "-");
            file = Regex.Replace(file, "时", "-");
            file = Regex.Replace(file, "分", "-");
            file = Regex.Replace(file, "秒", "-");
            var strSplit = file.Split('-');
            foreach (var str in strSplit)
            {
                if (Regex.IsMatch(str, "^[1-9]\\d*$")&& str.Length<2)
                {
                    strSplit[Array.IndexOf(strSplit, str)] = "0" + str;
                }
            }
            // The fields are joined with no separator, so padded fields line up with the
            // fixed-width formats that GetDateTime tries.
            return strSplit.Aggregate("", (current, str) => current + str);
        }

        /// <summary>
        /// A split counts only when the separator actually occurs, that is, when it gives more than
        /// one piece. A piece is kept when its digits, ignoring every other character, number at
        /// least 14, and the piece's full text is passed on. If no piece is kept or none parses,
        /// the whole unsplit name is parsed instead.
        /// </summary>
        private List<DateTime> GetDateTimeEntry(string fileName, char format)
        {
            var fileNameSplit = fileName.Split(format);
            var dataArrayString= new List<string>();
            if (fileNameSplit.Length > 1)
            {
                for (int i = 0; i < fileNameSplit.Length; i++)
                {
                    string t = Regex.Replace(fileNameSplit[i], "[^\\d]", "");
                    if (t.Length >= 14 && Regex.IsMatch(t, "^[0-9]\\d*$"))
                    {
                        dataArrayString.Add(fileNameSplit[i]);
                    }
                }
            }
            var list = new List<DateTime>();
            if (dataArrayString.Count > 0)
            {
                foreach (var str in dataArrayString)
                {
                  var t=  GetDateTime(str);
                    if (t.Count > 0)
                    {
                        list.AddRange(t);
                    }
                }
            }
            if (list.Count == 0)
            {
                var t = GetDateTime(fileName);
                if (t.Count > 0)
                {
                    list.AddRange(t);
                }
            }
            return list;
        }

        /// <summary>
        /// Strips '-', '.' and spaces and converts Chinese unit notation. It then turns every
        /// remaining non-digit into '_' and splits, so each maximal digit run is tested on its own;
        /// empty runs between adjacent non-digits are skipped.
        /// </summary>
        private List<DateTime> GetDateTime(string fileName)
        {
            var list = new List<DateTime>();
            string newFileName = Regex.Replace(fileName, "-", "");
            newFileName = newFileName.Replace(".", "");
            newFileName = Regex.Replace(newFileName, " ", "");
            newFileName = DateStringProcess(newFileName);
            newFileName = Regex.Replace(newFileName, "[^\\d]", "_");
            var nameSplit = newFileName.Split('_');
            foreach (var s in nameSplit)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    try
                    {
                        string dataString = s;
                        // A run longer than 14 digits loses only its last character. A 15-digit
                        // run thus becomes 14 digits and can match yyyyMMddHHmmss, while a
                        // 16-digit run stays at 15 and matches no format.
                        if (dataString.Length > 14)
                            dataString = dataString.Substring(0, dataString.Length - 1);
                        DateTime value;
                        // The first format that succeeds wins, so the order decides how an
                        // ambiguous run is read. For example, a 12-digit run is tried as
                        // yyyyMMddHHmm before any month-first layout.
                        var isSuccess = DateTimeTryParseExactExt(dataString, "yyyyMMddHHmmss", out value);
                        if (!isSuccess)
                            isSuccess = DateTimeTryParseExactExt(dataString, "yyyyMMddHHmm", out value);
                        if (!isSuccess)
                            isSuccess = DateTimeTryParseExactExt(dataString, "MMddHHmmyyyyss", out value);
                        if (!isSuccess)
                            isSuccess = DateTimeTryParseExactExt(dataString, "MMddHHmmyyyy", out value);
                        if (!isSuccess)
                            isSuccess = DateTimeTryParseExactExt(dataString, "MMddyyyyHHmmss", out value);
                        if (!isSuccess)
                            isSuccess = DateTimeTryParseExactExt(dataString, "MMddyyyyHHmm", out value);
                        if (!isSuccess)
                            isSuccess = DateTimeTryParseExactExt(dataString, "HHmmssyyyyMMdd", out value);
                        if (!isSuccess)
                            isSuccess = DateTimeTryParseExactExt(dataString, "HHmmssMMddyyyy", out value);
                        if (isSuccess)
                        {
                            list.Add(value);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return list;
        }
        /// <summary>
        /// Rejects years before 1970 and months outside 1 to 12.
        /// </summary>
        private bool CheckYearMonth(int year, int month)
        {
            if (year < 1970 || month <= 0 || month > 12)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Parses with the current culture (null provider) and NoCurrentDateDefault. A parse whose
        /// year or month fails CheckYearMonth is reported as false. On an exception, dt becomes the
        /// default DateTime and false is returned.
        /// </summary>
        private bool DateTimeTryParseExactExt(string dateString, string format, out DateTime dt)
        {
            var re = false;
            try
            {
                re =  DateTime.TryParseExact(dateString,format, null,
                               System.Globalization.DateTimeStyles.NoCurrentDateDefault, out dt);
                if (re && !CheckYearMonth(dt.Year, dt.Month))
                {
                    re = false;
                }
            }
            catch
            {
                dt = new DateTime();
            }
            return re;
        }
        #endregion
    }
}
