/*
 * Extracts timestamps from a file name by trying a fixed list of compact date layouts, from
 * yyyyMMddHHmmssfff down to yyyy. ParseDates tries separators in turn and stops at the first one
 * that yields dates. TestName either tests each long all-digit piece or falls back to the whole
 * name. TestFileName strips the name to digits and separators, zero-pads dash-separated fields,
 * and tests each underscore-separated piece through CheckCode, which also refuses years before
 * 1970 and months outside 1 to 12. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Globalization;
/*
 1、yyyyMMddHHmmssfraction
 2、yyyyMMddHHmmss
 3、yyyyMMddHHmm
 4、yyyyMMddHH
 5、yyyyMMdd
 6、yyyyMM
 7、yyyy
 8、MM/dd/yyyy HH:mm:ss
*/
namespace FileDateParsing
{
    /// <summary>
    /// Holds no fields, so one instance can parse any number of names in turn.
    /// </summary>
    internal class DateStampParser
    {

        /// <summary>
        /// 通过文件名推断日期
        /// </summary>
        /// <param name="filename">文件名</param>
        /// <returns></returns>
        public List<DateTime> ParseDates(string filename)
        {
            // The separators are tried in this order and the first that gives any date wins: for
            // "photo-20160709232953-x.jpg" the dash split yields the 14-digit piece, parsed as
            // 2016-07-09 23:29:53, and the other separators are never tried.
            List<DateTime> list = TestName(filename, '-');
            if (list.Count == 0) list = TestName(filename, '_'); //如果不包含，则以下划线拆分
            if (list.Count == 0) list = TestName(filename, '~'); //如果不包含，则以波浪线拆分
            if (list.Count == 0) list = TestName(filename, '.');         //如果不包含，则以小数点拆分 

            // Sorting puts the earliest date first when a name holds several stamps; an empty list
            // is returned when nothing parses.
            if (list.Count > 0) list.Sort();//这里检测到了日期
            return list;
        }
        /// <summary>
        /// 替换非带补零数据，如：2015-1-8补为2015-01-08
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private string ReplaceExceptionDateTime(string filename)
        {
            // Runs of spaces become one, and spaces around ~, -, _, / and : are dropped, with ~
            // rewritten as a dash, so those marks join the fields they sit between.
            filename = Regex.Replace(filename, @"[ ]+", " ");
            filename = Regex.Replace(filename, @"[ ]*~[ ]*", "-");
            filename = Regex.Replace(filename, @"[ ]*-[ ]*", "-");
            filename = Regex.Replace(filename, @"[ ]*_[ ]*", "_");
            filename = Regex.Replace(filename, @"[ ]*/[ ]*", "/");
            filename = Regex.Replace(filename, @"[ ]*:[ ]*", ":");

            // Each dash-separated field that is one digit long gets a leading zero, and the fields
            // are then joined with no separator: "2015-1-8" becomes "2015", "01", "08" and then
            // "20150108", which the yyyyMMdd layout can read.
            string[] strs = filename.Split('-');
            for (int i = 0; i < strs.Length; i++)
            {
                if (Regex.IsMatch(strs[i], @"^(\d)*$") && strs[i].Length < 2)//为2015-6-9 因此要加0
                    strs[i] = "0" + strs[i];
            }
            return strs.Aggregate("", (current, str) => current + str);
        }
        /// <summary>
        /// 检测给定的字符串，是否包含日期
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="splitChar"></param>
        /// <returns></returns>
        private List<DateTime> TestName(string FileName, char splitChar)
        {
            // A piece is kept only when the split gives more than one piece and the piece, after
            // the replacement below, is at least 14 characters of digits only; shorter pieces such
            // as "2016" or "07" are not tested on their own.
            var def = FileName.Split(splitChar); //按照指定的分隔符分隔
            List<string> list = new List<string>();
            if (def.Length > 1)
            {
                for (int i = 0; i < def.Length; i++)  //循环拆分
                {
                    var temp = Regex.Replace(def[i], "D", "");
                    if (temp.Length >= 14 && Regex.IsMatch(temp, @"^[\d]+$"))
                        list.Add(def[i]);
                }
            }
            //按照日期格式拆分（只拆分具有n>=14的长度的字符）多节特别：2016-07-09-23-29-53-199.xml.str
            List<DateTime> listDef = new List<DateTime>();
            if (list.Count > 0)
            {
                //这里的认为存在多个时间
                foreach (var item in list)
                {
                    // Each kept piece may add its own dates, so a name with two 14-digit stamps
                    // yields two entries.
                    List<DateTime> pendings = TestFileName(item);
                    if (pendings.Count > 0)
                        listDef.AddRange(pendings);//这里检测到了日期
                }
            }
            //这里认为只含有一个时间日期
            if (listDef.Count == 0)
            {
                // When no piece yields a date, or the split kept none, the whole name is parsed
                // instead, so a name without this separator still gets parsed on the first call
                // from ParseDates.
                List<DateTime> pendings = TestFileName(FileName);
                if (pendings.Count > 0)
                    listDef.AddRange(pendings);//这里检测到了日期
            }
            return listDef;
        }
        /// <summary>
        /// 检查y +M+部分
        /// </summary>
        /// <param name="y"></param>
        /// <param name="M"></param>
        /// <returns></returns>
        private bool CheckY(int y, int M)
        {
            // A digit run such as 123456 read as yyyyMM is refused here because its year is 1234.
            if (y < 1970 || M <= 0 || M > 12)
                return false;
            return true;
        }
        /// <summary>
        /// 检查给定的字符串是否是指定的日期格式
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private bool CheckCode(string filename, string code, out DateTime data)
        {
            bool flag = false;
            try
            {
                // Every layout here contains yyyy, so missing month and day default to 1: a lone
                // "2020" parses as 1 January 2020.
                flag = DateTime.TryParseExact(filename, code, null,  // 不需要文化特定格式信息  
                     DateTimeStyles.NoCurrentDateDefault, out data);
                if (flag && !CheckY(data.Year, data.Month))
                    flag = false;
            }
            catch
            {
                // On an exception the out value is set to the default DateTime and false is
                // returned.
                data = new DateTime();
            }
            return flag;
        }
        /// <summary>
        /// 判断文件名是否满足格式，满足格式则带出日期
        /// </summary>
        /// <param name="filename">文件名</param>
        /// <returns>日期</returns>
        private List<DateTime> TestFileName(string filename)
        {
            List<DateTime> returnDate = new List<DateTime>();
            //首先先替换非0补全的数据	
            var wait = Regex.Replace(filename, @"[^年月日时分秒毫微纳\-._/0-9]+", "");
            wait = wait.Replace(@"Year", "");
            wait = Regex.Replace(wait, @"[年月日时分秒毫微纳]", ""); //如：2015年11月3日
            wait = ReplaceExceptionDateTime(wait);
            // Remaining dots are removed, so "2017.06.09" becomes "20170609" before the
            // split on underscores.
            wait = Regex.Replace(wait, @"([.])", @""); //替换 如：屏幕截图2017.06.09.18.36.50.594
            // Each underscore-separated piece is tested on its own and adds at most one date, so
            // "20170609_20170610" yields two.
            foreach (string item in wait.Split('_'))
            {
                if (!string.IsNullOrEmpty(item))
                {
                    // An exception while testing one piece is swallowed, so the remaining pieces
                    // are still tested.
                    try
                    {
                        string pending = item;
                        // Pieces longer than 17 characters lose their last character: an
                        // 18-character piece is tried as 17. The formats run longest first and the
                        // first that parses is kept.
                        if (pending.Length > 17) pending = pending.Substring(0, pending.Length - 1);
                        // TryParseExact needs the exact length, so the piece length picks the
                        // layout: 20170609183650594 (17 digits) matches yyyyMMddHHmmssfff, while
                        // 201706091836 (12 digits) falls through to yyyyMMddHHmm.
                        if (CheckCode(pending, "yyyyMMddHHmmssfff", out DateTime date_))
                            returnDate.Add(date_);
                        else if (CheckCode(pending, "yyyyMMddHHmmss", out date_))
                            returnDate.Add(date_);
                        else if (CheckCode(pending, "yyyyMMddHHmm", out date_))
                            returnDate.Add(date_);
                        else if (CheckCode(pending, "yyyyMMddHH", out date_))
                            returnDate.Add(date_);
                        else if (CheckCode(pending, "yyyyMMdd", out date_))
                            returnDate.Add(date_);
                        else if (CheckCode(pending, "yyyyMM", out date_))
                            returnDate.Add(date_);
                        else if (CheckCode(pending, "yyyy", out date_))
                            returnDate.Add(date_);
                        else if (CheckCode(pending, "MM/dd/yyyyHH:mm:ss", out date_))
                            returnDate.Add(date_);

                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return returnDate;
        }
        
    }
}
