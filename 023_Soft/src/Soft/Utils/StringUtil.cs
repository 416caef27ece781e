/*
 * Helpers for text shown in the UI: they turn a count of seconds into an h:m:s string, shorten
 * text to a character count or a pixel width with a trailing "...", compare two strings for
 * similarity, and read every timestamp embedded in a file name. The pixel-based ShowString
 * overload measures text with the given font and calls WarpString only when the text is too wide.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
namespace Soft.Utils
{
    public class StringUtil
    {
        /// <summary>
        /// The time text shown while no time is known.
        /// </summary>
        public const string DefaultValue = "00:00:00";

        /// <summary>
        /// 把秒换算成时分秒几小时几分几秒
        /// </summary>
        /// <param name="seconds"></param>
        /// <returns></returns>
        public static string SecondsChangeTohhmmss(int seconds)
        {
            int qzb = seconds;
            // Worked example: 3725 seconds gives 1 hour, a remainder of 125 seconds, then 2
            // minutes and 5 seconds, so the result is "1:2:5" because parts are not zero-padded.
            int xs = qzb / 3600;//求得小时
            int qzb_fz = qzb % 3600;//求小时以外秒的部分
            int fz = qzb_fz / 60;//求得分钟
            int mz = qzb_fz % 60;//求得分钟以外的秒
            // ShowString cuts each part to at most two characters and the Replace drops the added
            // "...", so an hour count of 100 or more keeps only its first two digits.
            return string.Format("{0}:{1}:{2}", ShowString(xs.ToString(), 2).Replace("...", ""), ShowString(fz.ToString(), 2).Replace("...", ""), ShowString(mz.ToString(), 2).Replace("...", ""));
        }
        /// <summary>
        /// 把超过最大长度的字符换成省略号("...")
        /// </summary>
        /// <param name="str"></param>
        /// <param name="maxLen"></param>
        /// <returns></returns>
        public static string ShowString(string str, int maxLen)
        {
            // Null or empty input is returned unchanged, as is any string of at most maxLen
            // characters.
            if (!string.IsNullOrEmpty(str) && str.Length > maxLen)
                return str.Substring(0, maxLen) + "...";
            else
                return str;
        }

        /// <summary>
        /// 把超过某个字符串长度转成像素长度，再比较
        /// </summary>
        /// <param name="str"></param>
        /// <param name="pixLength"></param>
        /// <param name="font"></param>
        /// <returns></returns>
        public static string ShowString(string str, int pixLength, Font font)
        {
            if (!string.IsNullOrEmpty(str))
            {
                if (TextRenderer.MeasureText(str, font).Width > pixLength)
                    return WarpString(str, pixLength, font);
                else
                    return str;

            }
            else
            {
                return str;
            }
        }

        private static string WarpString(string str, int maxlen, Font font)
        {
            // Walks from the longest proper prefix downward and stops at the first one narrower
            // than maxlen.
            for (int i = str.Length - 1; i >= 0; i--)
            {
                if (TextRenderer.MeasureText(str.Substring(0, i), font).Width < maxlen)
                {
                    // One more character is dropped from the fitting prefix before "..." is
                    // appended.
                    return str.Substring(0, Math.Max(i - 1, 0)) + "...";
                }

            }
            // Reached only when no prefix, not even the empty one, measures narrower than maxlen.
            return null;
        }
        /// <summary>
        /// 计算两个字符相似度
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public static float Leven(string value1, string value2)
        {
            return TextUtilities.TextUtils.GetSimilarity(value1, value2);
        }
        //传入一个文件名
        public static List<DateTime> GetFileTimeFromNameString(string fileName)
        {
            //定义一个正则
            List<DateTime> logTimeList = new List<DateTime>();
            Regex r = new Regex(@"\d{4}-\d{2}-\d{2}_\d{2}-\d{2}-\d{2}");
            Match m = r.Match(fileName);
            // Returns an empty list when the name holds no match.
            while (m.Success)//当匹配不到的时候为False
            {
                DateTime date = DateTime.Now;
                try
                {
                    date = DateTime.ParseExact(m.ToString(), "yyyy-MM-dd_HH-mm-ss", System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException e)
                {
                    Debug.WriteLine(e.Message);
                    Debug.WriteLine("按照\"yyyy-MM-dd_HH-mm-ss\"格式解析 " + m.ToString() + " 失败.");
                    // A match that fits the pattern but is not a real time, such as month 13,
                    // makes the whole call return null rather than a partial list.
                    return null;
                }
                logTimeList.Add(date);
                m = m.NextMatch();
            }
            return logTimeList;
        }
    }
}
